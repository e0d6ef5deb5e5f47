/*
 * Registers TSQLTimeStamp as a custom variant type on first use and keeps the returned code in
 * FVarType. VarSQLTimeStampCreate stores a timestamp in an object variable, and VarSQLTimeStamp
 * returns the code. The static tables hold signed step sizes for timestamp units.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace Elrevia.Vcl.Units
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.Units;

    public sealed class SqlTimSt
    {
        /// <summary>
        /// Index 0 steps up by one and index 1 steps down by one.
        /// </summary>
        internal static readonly int[] IncrementAmount =
        {
            1, -1
        };

        /// <summary>
        /// Each pair gives the negative and positive span of one unit: 12 months here, then 24
        /// hours, 60 minutes and 60 seconds in the tables below.
        /// </summary>
        internal static readonly int[] AdjustMonthAmt =
        {
            -12, 12
        };

        internal static readonly int[] AdjustHoursAmt =
        {
            -24, 24
        };

        internal static readonly int[] AdjustMinutesAmt =
        {
            -60, 60
        };

        internal static readonly int[] AdjustSecondsAmt =
        {
            -60, 60
        };

        /// <summary>
        /// Assigned by Initialization from the static constructor, before VarSQLTimeStamp can
        /// return it.
        /// </summary>
        internal static int FVarType;

        static SqlTimSt()
        {
            Initialization();
        }

        private struct UnitTypes
        {
            private TSQLTimeStamp TSQLTimeStamp;
        }

        public static void VarSQLTimeStampCreate([Variant] ref object aDest, [In] TSQLTimeStamp ASQLTimeStamp)
        {
            aDest = ASQLTimeStamp;
        }

        [return: Variant]
        public static object VarSQLTimeStampCreate([In] TSQLTimeStamp ASQLTimeStamp)
        {
            // Delegates to the ref overload so both forms store the timestamp the same way.
            object Result = default;
            VarSQLTimeStampCreate(ref Result, ASQLTimeStamp);
            return Result;
        }

        public static int VarSQLTimeStamp()
        {
            int Result;
            Result = FVarType;
            return Result;
        }

        public static void Initialization()
        {
            FVarType = Variants.RegisterCustomVariantType(typeof(TSQLTimeStamp));
        }
    }
}
