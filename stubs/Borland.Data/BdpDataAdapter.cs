// Stand-in for Borland's BdpDataAdapter, BdpCommandBuilder and BdpDataReader: called members only,
// on top of ADO.NET's DbDataAdapter, DbCommandBuilder and MySqlConnector's reader.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Borland.Data.Provider
{
    public class BdpDataAdapter : DbDataAdapter, ISupportInitialize
    {
        public BdpDataAdapter()
        {
        }

        public BdpDataAdapter(string ASelectText, BdpConnection AConnection)
        {
            SelectCommand = new BdpCommand(ASelectText, AConnection);
        }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public bool Active { get; set; }
        public DataSet DataSet { get; set; }
        public DataTable DataTable { get; set; }
        public int StartRecord { get; set; }

        public new BdpCommand SelectCommand
        {
            get { return (BdpCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new BdpCommand InsertCommand
        {
            get { return (BdpCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new BdpCommand UpdateCommand
        {
            get { return (BdpCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new BdpCommand DeleteCommand
        {
            get { return (BdpCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs AValue)
        {
            if (RowUpdating != null)
                RowUpdating(this, AValue);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    // Writes the inserts, updates and deletes of an adapter that has only its select command.
    public class BdpCommandBuilder : DbCommandBuilder
    {
        public BdpCommandBuilder(BdpDataAdapter AAdapter)
        {
            QuotePrefix = "`";
            QuoteSuffix = "`";
            DataAdapter = AAdapter;
        }

        private void RowUpdatingHandler(object ASender, RowUpdatingEventArgs AArgs)
        {
            RowUpdatingHandler(AArgs);
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter AAdapter)
        {
            BdpDataAdapter vAdapter = (BdpDataAdapter)AAdapter;
            if (vAdapter == DataAdapter)
                vAdapter.RowUpdating -= RowUpdatingHandler;
            else
                vAdapter.RowUpdating += RowUpdatingHandler;
        }

        protected override void ApplyParameterInfo(DbParameter AParameter, DataRow ARow, StatementType AStatementType, bool AWhereClause)
        {
        }

        protected override string GetParameterName(int AParameterOrdinal)
        {
            return "p" + AParameterOrdinal;
        }

        protected override string GetParameterName(string AParameterName)
        {
            return "@" + AParameterName;
        }

        protected override string GetParameterPlaceholder(int AParameterOrdinal)
        {
            return "?";
        }
    }

    public class BdpDataReader : DbDataReader
    {
        private readonly MySqlDataReader Inner;

        internal BdpDataReader(MySqlDataReader AInner)
        {
            Inner = AInner;
        }

        public override object this[int AOrdinal] { get { return Inner[AOrdinal]; } }
        public override object this[string AName] { get { return Inner[AName]; } }
        public override int Depth { get { return Inner.Depth; } }
        public override int FieldCount { get { return Inner.FieldCount; } }
        public override bool HasRows { get { return Inner.HasRows; } }
        public override bool IsClosed { get { return Inner.IsClosed; } }
        public override int RecordsAffected { get { return Inner.RecordsAffected; } }

        public override bool Read() { return Inner.Read(); }
        public override bool NextResult() { return Inner.NextResult(); }
        public override void Close() { Inner.Close(); }
        public override DataTable GetSchemaTable() { return Inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return ((IEnumerable)Inner).GetEnumerator(); }
        public override string GetName(int AOrdinal) { return Inner.GetName(AOrdinal); }
        public override int GetOrdinal(string AName) { return Inner.GetOrdinal(AName); }
        public override string GetDataTypeName(int AOrdinal) { return Inner.GetDataTypeName(AOrdinal); }
        public override Type GetFieldType(int AOrdinal) { return Inner.GetFieldType(AOrdinal); }
        public override object GetValue(int AOrdinal) { return Inner.GetValue(AOrdinal); }
        public override int GetValues(object[] AValues) { return Inner.GetValues(AValues); }
        public override bool IsDBNull(int AOrdinal) { return Inner.IsDBNull(AOrdinal); }
        public override bool GetBoolean(int AOrdinal) { return Inner.GetBoolean(AOrdinal); }
        public override byte GetByte(int AOrdinal) { return Inner.GetByte(AOrdinal); }
        public override long GetBytes(int AOrdinal, long AOffset, byte[] ABuffer, int ABufferOffset, int ALength) { return Inner.GetBytes(AOrdinal, AOffset, ABuffer, ABufferOffset, ALength); }
        public override char GetChar(int AOrdinal) { return Inner.GetChar(AOrdinal); }
        public override long GetChars(int AOrdinal, long AOffset, char[] ABuffer, int ABufferOffset, int ALength) { return Inner.GetChars(AOrdinal, AOffset, ABuffer, ABufferOffset, ALength); }
        public override DateTime GetDateTime(int AOrdinal) { return Inner.GetDateTime(AOrdinal); }
        public override decimal GetDecimal(int AOrdinal) { return Inner.GetDecimal(AOrdinal); }
        public override double GetDouble(int AOrdinal) { return Inner.GetDouble(AOrdinal); }
        public override float GetFloat(int AOrdinal) { return Inner.GetFloat(AOrdinal); }
        public override Guid GetGuid(int AOrdinal) { return Inner.GetGuid(AOrdinal); }
        public override short GetInt16(int AOrdinal) { return Inner.GetInt16(AOrdinal); }
        public override int GetInt32(int AOrdinal) { return Inner.GetInt32(AOrdinal); }
        public override long GetInt64(int AOrdinal) { return Inner.GetInt64(AOrdinal); }
        public override string GetString(int AOrdinal) { return Inner.GetString(AOrdinal); }

        protected override void Dispose(bool ADisposing)
        {
            if (ADisposing)
                Inner.Dispose();
            base.Dispose(ADisposing);
        }
    }
}
