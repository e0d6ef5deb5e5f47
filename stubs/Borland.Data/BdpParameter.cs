// Stand-in for Borland's BdpParameter, BdpParameterCollection and BdpType: called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Borland.Data.Common
{
    // The values that callers give: 51 (stFixed, a fixed-length string) and 11 (a date and time).
    public enum BdpType
    {
        Unknown = 0,
        String = 1,
        DateTime = 11,
        stFixed = 51
    }

    public class BdpParameter : DbParameter
    {
        public BdpParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
            ParameterName = "";
            SourceColumn = "";
        }

        public BdpParameter(string AParameterName, BdpType ABdpType, BdpType ABdpSubType, int ASize, ParameterDirection ADirection, bool AIsNullable, byte APrecision, byte AScale, int AMaxPrecision, string ASourceColumn, DataRowVersion ASourceVersion, object AValue)
        {
            ParameterName = AParameterName;
            BdpType = ABdpType;
            BdpSubType = ABdpSubType;
            Size = ASize;
            Direction = ADirection;
            IsNullable = AIsNullable;
            Precision = APrecision;
            Scale = AScale;
            MaxPrecision = AMaxPrecision;
            SourceColumn = ASourceColumn;
            SourceVersion = ASourceVersion;
            Value = AValue;
        }

        public BdpType BdpType { get; set; }
        public BdpType BdpSubType { get; set; }
        public int MaxPrecision { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public class BdpParameterCollection : DbParameterCollection
    {
        private readonly List<BdpParameter> FItems = new List<BdpParameter>();

        public new BdpParameter this[int AIndex]
        {
            get { return FItems[AIndex]; }
        }

        public override int Count
        {
            get { return FItems.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)FItems).SyncRoot; }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override int Add(object AValue)
        {
            FItems.Add((BdpParameter)AValue);
            return FItems.Count - 1;
        }

        public override void AddRange(Array AValues)
        {
            foreach (object vValue in AValues)
                Add(vValue);
        }

        public override void Clear()
        {
            FItems.Clear();
        }

        public override bool Contains(object AValue)
        {
            return FItems.Contains(AValue as BdpParameter);
        }

        public override bool Contains(string AName)
        {
            return IndexOf(AName) >= 0;
        }

        public override void CopyTo(Array AArray, int AIndex)
        {
            ((ICollection)FItems).CopyTo(AArray, AIndex);
        }

        public override IEnumerator GetEnumerator()
        {
            return FItems.GetEnumerator();
        }

        public override int IndexOf(object AValue)
        {
            return FItems.IndexOf(AValue as BdpParameter);
        }

        public override int IndexOf(string AName)
        {
            return FItems.FindIndex(p => string.Equals(p.ParameterName, AName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int AIndex, object AValue)
        {
            FItems.Insert(AIndex, (BdpParameter)AValue);
        }

        public override void Remove(object AValue)
        {
            FItems.Remove(AValue as BdpParameter);
        }

        public override void RemoveAt(int AIndex)
        {
            FItems.RemoveAt(AIndex);
        }

        public override void RemoveAt(string AName)
        {
            FItems.RemoveAt(IndexOf(AName));
        }

        protected override DbParameter GetParameter(int AIndex)
        {
            return FItems[AIndex];
        }

        protected override DbParameter GetParameter(string AName)
        {
            return FItems[IndexOf(AName)];
        }

        protected override void SetParameter(int AIndex, DbParameter AValue)
        {
            FItems[AIndex] = (BdpParameter)AValue;
        }

        protected override void SetParameter(string AName, DbParameter AValue)
        {
            FItems[IndexOf(AName)] = (BdpParameter)AValue;
        }
    }
}
