/*
 * Holds shared constants and lookup tables plus two string and reflection helpers. The static
 * constructor first forces the listed unit classes to initialize, then calls InitializeUnit, so
 * those units are ready before any member here is used. GetObjectProperty reads an object-valued
 * property by name through TypInfo. QuoteFullName wraps each dot-separated part of a name in a
 * quote string.
 */
using System;
using System.Reflection;
using System.Text;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units
{
    public sealed class Provider
    {
        /// <summary>
        /// Public, mutable and false until some caller sets it; nothing in this class reads it.
        /// </summary>
        public static bool InformixLob = false;
        /// <summary>
        /// The four option values 1, 2, 4 and 8 are each a distinct single bit, so any mix of them
        /// ORed together can be split apart again.
        /// </summary>
        public static readonly int ResetOption = 2;
        public static readonly int MetaDataOption = 1;
        public static readonly int XMLOption = 4;
        public static readonly int XMLUTF8Option = 8;
        /// <summary>
        /// A lookup table with 38 entries, so valid indexes run 0 to 37 and any other index throws
        /// IndexOutOfRangeException. Several indexes share the same value, so the table cannot be
        /// read backwards.
        /// </summary>
        internal static readonly int[] PacketTypeMap = { 0, 9, 1, 1, 1, 3, 4, 4, 5, 6, 7, 8, 11, 11, 1, 11, 11, 11, 11, 11, 11, 11, 0, 9, 10, 1, 12, 13, 14, 14, 11, 11, 0, 0, 0, 9, 17, 18 };
        /// <summary>
        /// Eleven property names, kept in a fixed order.
        /// </summary>
        internal static readonly string[] ExtraFieldProps = { "Alignment", "DisplayLabel", "DisplayWidth", "Visible", "EditMask", "DisplayFormat", "EditFormat", "MinValue", "MaxValue", "currency", "DisplayValues" };

        static Provider()
        {
            // RunClassConstructor runs a type's static constructor at most once, so these calls
            // only fix the order: each listed unit is initialized, top to bottom, before
            // InitializeUnit runs.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SqlTimSt).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBClient).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DSIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Midas).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TypInfo).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBCommon).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FMTBcd).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MidConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            InitializeUnit();
        }

        public static object GetObjectProperty(System.MarshalByRefObject Instance, [System.Runtime.InteropServices.In] string PropName)
        {
            // If no property with that name is found, the result is null instead of an exception.
            System.Reflection.MemberInfo LPropInfo = TypInfo.GetPropInfo(Instance, PropName, default(TTypeKinds));
            object _result = (LPropInfo != null) ? TypInfo.GetObjectProp(Instance, LPropInfo, null) : null;
            return _result;
        }

        internal static System.String QuoteFullName([System.Runtime.InteropServices.In] System.String FullName, [System.Runtime.InteropServices.In] System.String QuoteChar)
        {
            int I = 0;
            System.Text.StringBuilder LResult = null;
            System.Int32 LListSize = (FullName == null) ? 0 : FullName.Length;
            int LFirst = ((LListSize > 1) && (FullName[0] < '\u0002')) ? 1 : 0;
            // The capacity (LListSize + 1) * 2 is only an initial size, and the builder grows if
            // many dots need quoting.
            LResult = new StringBuilder(FullName, LFirst, LListSize - LFirst, (LListSize + 1) << 1);
            LResult.Insert(0, QuoteChar);
            LResult.Append(QuoteChar);
            // The scan runs from the end because each insert lands at or after I. Text not yet
            // scanned keeps its positions, and quote strings already inserted are never scanned
            // again. Example with QuoteChar '"' and "a.b": wrapped it is "a.b" in quotes (length
            // 5). At I=2 the dot gets a quote after it and then one before it, giving "a"."b".
            for (I = LResult.Length - 1; I >= 0; I += -1)
            {
                if (LResult[I] == '.')
                {
                    LResult.Insert(I + 1, QuoteChar);
                    LResult.Insert(I, QuoteChar);
                }
            }
            string _result = LResult.ToString();
            return _result;
        }

        /// <summary>
        /// Empty. The static constructor calls it, and calling it again does nothing.
        /// </summary>
        public static void InitializeUnit()
        {
        }
    }
}
