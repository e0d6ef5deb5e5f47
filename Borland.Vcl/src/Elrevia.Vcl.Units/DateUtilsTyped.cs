/*
 * Holds day-count constants and DaysInAMonth, which uses the leap-year row of SysUtils.MonthDays
 * only for February, the one month whose length changes.
 */
#region


#endregion

namespace Elrevia.Vcl.Units
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.Units;

    public sealed class DateUtils
    {
        /// <summary>
        /// Index 0 is a common year and index 1 a leap year.
        /// </summary>
        public static readonly ushort[] DaysPerYear =
        {
            365,
            366
        };

        /// <summary>
        /// 30.4375 is 365.25 divided by 12.
        /// </summary>
        public static double ApproxDaysPerMonth = 30.4375;

        public static double ApproxDaysPerYear = 365.25;

        // Delphi Day:    1   2   3   4   5   6    7
        // Windows Day:   0   1   2   3   4   5    6
        // ISO Day   :    1   2   3   4   5   6    7
        internal static readonly ushort[] CDayMap =
        {
            7, 1, 2, 3, 4, 5, 6
        };

        /// <summary>
        /// A Julian Date minus this offset gives the Modified Julian Date.
        /// </summary>
        internal static TDateTime CJDToMJDOffset = (TDateTime)2400000.5;

        static DateUtils()
        {
            Initialization();
        }

        /// <summary>
        /// AMonth is 1-based. Month 2 in a leap year reads row 1, giving MonthDays[1][1]; every
        /// other month reads row 0.
        /// </summary>
        public static ushort DaysInAMonth(ushort AYear, ushort AMonth)
        {
            ushort Result;
            bool valueD;
            ushort tmpY;
            bool tmpLeap;
            valueD = false;
            if (AMonth == 2)
            {
                tmpY = AYear;
                tmpLeap = TDateTime.IsLeapYear(tmpY);
                valueD = tmpLeap;
            }

            Result = SysUtils.MonthDays[valueD ? 1 : 0][AMonth - 1];
            return Result;
        }

        public static void Initialization()
        {
        }
    }
}
