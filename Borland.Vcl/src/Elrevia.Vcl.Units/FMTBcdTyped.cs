/*
 * Registers TBcd as a custom variant type when the class is first used and keeps the returned code
 * in FVarType. VarFMTBcdCreate stores a TBcd in an object variable, either through a ref parameter
 * or as a return value. VarFMTBcd reports the registered code.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace Elrevia.Vcl.Units
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.Units;

    public sealed class FMTBcd
    {
        /// <summary>
        /// Holds Currency powers of ten. Index 7 is 0.0001, and each later index is ten times
        /// larger, up to 10^14 at index 25; the slots outside that span are zero.
        /// </summary>
        internal static readonly Currency[] DValue =
        {
            (Currency)0, (Currency)0, (Currency)0, (Currency)0, (Currency)0,
            (Currency)0, (Currency)0, (Currency)0.0001, (Currency)0.001, (Currency)0.01,
            (Currency)0.1, (Currency)1, (Currency)10, (Currency)100, (Currency)1000,
            (Currency)10000, (Currency)100000, (Currency)1000000, (Currency)10000000, (Currency)100000000,
            (Currency)1000000000, (Currency)10000000000L, (Currency)100000000000L, (Currency)1000000000000L,
            (Currency)10000000000000L, (Currency)100000000000000L, (Currency)0, (Currency)0, (Currency)0,
            (Currency)0, (Currency)0
        };

        /// <summary>
        /// Set by Initialization from the static constructor, so it holds the registered code
        /// before any public member runs.
        /// </summary>
        internal static int FVarType;

        static FMTBcd()
        {
            Initialization();
        }

        private struct UnitTypes
        {
            private byte[] TBcdFraction;
            private TFormatSection TFormatSection;
            private TBcd TBcd;
            private EBcdException EBcdException;
            private EBcdOverflowException EBcdOverflowException;
            private EBcdDivByZero EBcdDivByZero;
        }

        public static void VarFMTBcdCreate([Variant] ref object ADest, [In] TBcd ABcd)
        {
            ADest = ABcd;
        }

        [return: Variant]
        public static object VarFMTBcdCreate([In] TBcd ABcd)
        {
            // Delegates to the ref overload so both forms store the value the same way.
            object Result = default;
            VarFMTBcdCreate(ref Result, ABcd);
            return Result;
        }

        public static int VarFMTBcd()
        {
            int Result;
            Result = FVarType;
            return Result;
        }

        public static void Initialization()
        {
            FVarType = Variants.RegisterCustomVariantType(typeof(TBcd));
        }
    }
}
