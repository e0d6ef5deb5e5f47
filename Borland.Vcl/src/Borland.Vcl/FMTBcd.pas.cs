/*
 * Implements TBcd, a decimal number in packed binary-coded decimal: a digit count, a byte holding
 * a sign bit and a scale, and 32 bytes with two digits each, most significant first. Comparison,
 * addition and subtraction work on the nibbles once NormalizeBcdPair has aligned both operands.
 * Multiplication, division and formatting go through decimal text: ToString builds it, string
 * routines process it digit by digit, and TryParse reads it back. Separators and currency text are
 * read from SysUtils on every call. Struct copies share one digit array until Unique clones it,
 * and a value needs an allocated array before use.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    
    
    /// <summary>
    /// Operations on TBcd types
    /// </summary>
    [StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct TBcd : IComparable, IConvertible {
        
        /// <summary>
        /// Number of BCD digits held, counted from digit 0, which is the high nibble of
        /// FFraction[0]. Outside 1..64 ToString reports overflow, except for a value equal to
        /// Empty(), whose precision is 0. TryParse writes an even count, and ReallocBcd pads odd
        /// counts to even.
        /// </summary>
        internal byte FPrecision;
        
        /// <summary>
        /// Bit 128 marks a negative value and the low six bits (mask 63) hold the scale, the number
        /// of trailing digits that lie after the decimal point. IsNegative, Scale and
        /// ReverseNegative read or flip these parts. For 12.5 stored as digits 0,1,2,5 the scale is
        /// 1, so the byte is 1, or 129 when negative.
        /// </summary>
        internal byte FSignSpecialPlaces;
        
        internal byte[] FFraction;
        
        /// <summary>
        /// Adds two digit characters and the incoming carry R, returns the single result digit and
        /// sets R to the carry out, 0 or 1. Example: '7' + '8' with R = 1 gives 16, so the method
        /// returns "6" and sets R to 1. Inputs are expected to be '0'..'9'; other characters are
        /// not rejected.
        /// </summary>
        private static string AddChars(char V, char M, ref byte R) {
            byte Temp;
            string Result;
            unchecked {
                Temp = ((byte)(((V - '0') + (M - '0')) 
                            + R));
            }
            if ((Temp > 9)) {
                Result = System.Convert.ToString(((char)(unchecked(((byte)((Temp - 10))) + '0'))));
                R = 1;
            }
            else {
                Result = System.Convert.ToString(((char)(((byte)((Temp + '0'))))));
                R = 0;
            }
            if ((TBcd.CompareStrings(Result, "") == 0)) {
                Result = "0";
            }
            return Result;
        }
        
        /// <summary>
        /// Inserts the money symbol into Output at 1-based CurrencyPos. Position 1 prefixes it, a
        /// position at or beyond the string length appends it, and anything in between puts it
        /// before the character at that position. FormatOneBcd raises CurrencyPos by one for
        /// negative values so the symbol lands after the minus sign: "-5.00" with position 2
        /// becomes "-", then the symbol, then "5.00".
        /// </summary>
        private static void AddCurrency(ref string Output, int CurrencyPos, string MoneySymbol) {
            if ((CurrencyPos == 1)) {
                Output = (MoneySymbol + Output);
            }
            else {
                if ((CurrencyPos >= Output.Length)) {
                    Output = (Output + MoneySymbol);
                }
                else {
                    Output = ((((TBcd.CopyString(Output, 1, (CurrencyPos - 1)) + MoneySymbol) 
                                + TBcd.CopyString(Output, CurrencyPos, Output.Length))));
                }
            }
        }
        
        /// <summary>
        /// Puts the literal texts that ExtractLiterals removed back into the formatted Output.
        /// Addend is how many characters Output runs longer than the stripped format, never
        /// negative. Each literal's stored position is shifted by Addend so it keeps its place
        /// relative to the end of the number. Position 0 always prefixes, a shifted position inside
        /// Output inserts before that character, and anything else appends. Free is called on every
        /// entry after use.
        /// </summary>
        private static void AddLiterals(TList LiteralList, ref string Output, string Format) {
            ex Run;
            int IOfs;
            int I;
            int Addend;
            Addend = (((Output.Length + 1) - Format.Length));
            if ((0 > Addend)) {
                Addend = 0;
            }
            {
                for (I = 0; (I <= (LiteralList.Count - 1)); I = (I + 1)) {
                    Run = ((ex)(LiteralList[I]));
                    IOfs = Run.Position;
                    if ((IOfs == 0)) {
                        Output = (Run.Value + Output);
                    }
                    else {
                        if (((IOfs + Addend) < Output.Length)) {
                            IOfs = unchecked((IOfs + Addend));
                            Output = ((((TBcd.CopyString(Output, 1, (IOfs - 1)) + Run.Value) 
                                        + TBcd.CopyString(Output, IOfs, (((Output.Length - (IOfs - 1))))))));
                        }
                        else {
                            Output = (Output + Run.Value);
                        }
                    }
                    Run.Free();
                }
            }
        }
        
        /// <summary>
        /// Digit-wise addition of two operands already aligned by NormalizeBcdPair. BcdOut receives
        /// BcdIn1's precision and the sum's nibbles but keeps its own sign and scale byte.
        /// </summary>
        private static void AddNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut) {
            TBcd.AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, false);
        }
        
        /// <summary>
        /// Adds two unsigned digit strings as whole numbers. They are right-aligned and processed
        /// from the last character leftwards through AddChars, and "1" is prefixed when a carry
        /// remains. An operand that is empty or "0" makes the other operand the result unchanged.
        /// Example: for "95" + "7", 5+7 gives digit 2 carry 1, then 9+0+1 gives digit 0 carry 1, so
        /// the result is "102". The strings must hold digits only; no separator or sign is handled.
        /// </summary>
        private static string AddStrings(string V, string M) {
            int J;
            int XDigit;
            int YDigit;
            int LV;
            int LM;
            int Longest;
            string Result;
            char VDigit;
            char MDigit;
            byte Carry;
            Carry = 0;
            if ((((TBcd.CompareStrings(V, "") == 0) 
                        || (TBcd.CompareStrings(V, "0") == 0)) 
                        == false)) {
                if ((((TBcd.CompareStrings(M, "") == 0) 
                            || (TBcd.CompareStrings(M, "0") == 0)) 
                            == false)) {
                    LV = V.Length;
                    LM = M.Length;
                    Longest = System.Math.Max(LV, LM);
                    Result = "";
                    {
                        // J counts positions from the right; positions past the start of the
                        // shorter string are read as '0'.
                        for (J = 0; (J <= (Longest - 1)); J = (J + 1)) {
                            XDigit = (LV - J);
                            YDigit = (LM - J);
                            if ((J < LV)) {
                                VDigit = V[(XDigit - 1)];
                            }
                            else {
                                VDigit = '0';
                            }
                            if ((J < LM)) {
                                MDigit = M[(YDigit - 1)];
                            }
                            else {
                                MDigit = '0';
                            }
                            Result = (TBcd.AddChars(VDigit, MDigit, ref Carry) + Result);
                        }
                    }
                    // A carry left after the leftmost position becomes a new leading digit.
                    if ((Carry > 0)) {
                        Result = ("1" + Result);
                    }
                }
                else {
                    Result = V;
                }
            }
            else {
                Result = M;
            }
            return Result;
        }
        
        /// <summary>
        /// Adds or subtracts the digit arrays of two operands that share precision and scale,
        /// writing into BcdOut. J is the last byte holding a digit: precision 7 and precision 8
        /// both give byte 3. The loop walks from there to byte 0, low nibble then high nibble, so
        /// carry or borrow flows towards more significant digits. Subtraction assumes BcdIn1 is not
        /// smaller than BcdIn2 in magnitude, which operator + arranges. A carry or borrow out of
        /// byte 0 is dropped.
        /// </summary>
        private static void AddSubtractNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut, bool Subtract) {
            byte D1;
            byte D2;
            sbyte M1;
            sbyte M2;
            sbyte Temp;
            sbyte LowDigit;
            int I;
            int J;
            byte Carry;
            BcdOut.FPrecision = BcdIn1.FPrecision;
            if (((BcdIn1.FPrecision & 1) == 0)) {
                J = ((BcdIn1.FPrecision / 2) - 1);
            }
            else {
                J = (BcdIn1.FPrecision / 2);
            }
            Carry = 0;
            {
                for (I = J; (I >= 0); I = (I - 1)) {
                    D1 = BcdIn1.FFraction[I];
                    D2 = BcdIn2.FFraction[I];
                    M1 = ((sbyte)((D1 & 15)));
                    M2 = ((sbyte)((D2 & 15)));
                    if (Subtract) {
                        // Borrow rule: for nibbles 3 and 5 with no borrow, Temp is -2, so 10 is
                        // added to give 8 and a borrow of 1 passes to the next digit.
                        Temp = ((sbyte)((M1 - (M2 + Carry))));
                        if ((Temp < 0)) {
                            Carry = 1;
                            unchecked {
                                Temp = ((sbyte)((Temp + 10)));
                            }
                        }
                        else {
                            Carry = 0;
                        }
                    }
                    else {
                        // Addition keeps the decimal carry: nibbles 7 and 8 with carry 1 give 16,
                        // stored as 6 with carry 1.
                        Temp = unchecked(((sbyte)(((M1 + M2) 
                                        + Carry))));
                        Carry = ((byte)((Temp / 10)));
                        Temp = ((sbyte)((Temp % 10)));
                    }
                    LowDigit = Temp;
                    M1 = ((sbyte)((D1 >> 4)));
                    M2 = ((sbyte)((D2 >> 4)));
                    if (Subtract) {
                        Temp = unchecked(((sbyte)((M1 - (M2 + Carry)))));
                        if ((Temp < 0)) {
                            Carry = 1;
                            unchecked {
                                Temp = ((sbyte)((Temp + 10)));
                            }
                        }
                        else {
                            Carry = 0;
                        }
                    }
                    else {
                        Temp = unchecked(((sbyte)(((M1 + M2) 
                                        + Carry))));
                        Carry = ((byte)((Temp / 10)));
                        Temp = ((sbyte)((Temp % 10)));
                    }
                    // The high digit goes into the upper nibble and the low digit into the lower
                    // nibble, matching GetBcdDigit's layout.
                    BcdOut.FFraction[I] = unchecked(((byte)(((Temp << 4) | (LowDigit & 15)))));
                }
            }
        }
        
        /// <summary>
        /// Places a decimal separator into a digit string after its leading zeros are trimmed.
        /// DecPos 0 gives "0", the separator, then the digits; a positive DecPos also puts that
        /// many zeros right after the separator. A negative DecPos keeps -DecPos digits before the
        /// separator, or appends zeros when the string is not longer than that. Examples with '.':
        /// ("125", 1) gives "0.0125", ("125", -1) gives "1.25", ("125", -5) gives "12500".
        /// </summary>
        private static string AdjustDecimalPosition(string Value, short DecPos) {
            string LValue;
            string Sep;
            Sep = SysUtils.DecimalSeparator;
            LValue = TBcd.LeftTrim(Value);
            if ((DecPos == 0)) {
                LValue = ("0" + (Sep + LValue));
            }
            else {
                if ((DecPos > 0)) {
                    LValue = ("0" 
                                + (Sep 
                                + (Borland.Delphi.Units.System.StringOfChar('0', DecPos) + LValue)));
                }
                else {
                    if ((-(DecPos) >= LValue.Length)) {
                        LValue = (LValue + Borland.Delphi.Units.System.StringOfChar('0', (-(DecPos) - LValue.Length)));
                    }
                    else {
                        if ((-(DecPos) < LValue.Length)) {
                            LValue = ((((TBcd.CopyString(LValue, 1, -(DecPos)) + Sep) 
                                        + TBcd.CopyString(LValue, (-(DecPos) + 1), LValue.Length))));
                        }
                    }
                }
            }
            return LValue;
        }
        
        /// <summary>
        /// Turns a plain number string, as ToString produces it, into fixed or grouped form. For
        /// ffNumber it inserts the thousands separator between groups of three integer digits. It
        /// then makes sure there are at least Digits decimals, adding a separator and zeros as
        /// needed, and finally rounds with RoundAt. Precision is not used. SPos walks the original
        /// positions while ThouSize tracks the matching position in the growing result. With '.'
        /// and ',' as separators, "1234.5" with ffNumber and 2 digits becomes "1,234.50".
        /// </summary>
        private static string BcdFixedOrNumberFormat(string Start, TFloatFormat Format, int Precision, int Digits) {
            string Str;
            int SPos;
            int GCount;
            int DecDigits;
            int I;
            int Decim;
            string Sep;
            string Thou;
            int ThouSize;
            int DotSize;
            Sep = SysUtils.DecimalSeparator;
            Thou = SysUtils.ThousandSeparator;
            ThouSize = 0;
            Str = Start;
            I = Str.Length;
            SPos = 1;
            // DecDigits stays -1 until the scan reaches the separator, then counts the characters
            // after it.
            DecDigits = -1;
            Decim = Borland.Delphi.Units.System.Pos(Sep, Str);
            DotSize = Sep.Length;
            // GCount starts as the number of integer characters, or all characters when there is
            // no separator; only ffNumber groups, so other formats set it to 0.
            if ((Format == TFloatFormat.ffNumber)) {
                GCount = Decim;
                if ((GCount > 0)) {
                    GCount = (GCount - 1);
                }
                else {
                    GCount = Str.Length;
                }
            }
            else {
                GCount = 0;
            }
            // A leading minus sign is skipped by the scan and not counted as an integer digit, but
            // ThouSize steps over it so insertions land after it.
            if ((Start[0] == '-')) {
                ThouSize = unchecked((ThouSize + 1));
                SPos = unchecked((SPos + 1));
                if ((GCount > 0)) {
                    unchecked {
                        GCount = (GCount - 1);
                    }
                }
            }
            if ((SPos <= I)) {
                do {
                    ThouSize = unchecked((ThouSize + 1));
                    if (((SPos >= Decim) 
                                && (SPos < (Decim + DotSize)))) {
                        DecDigits = 0;
                    }
                    else {
                        if ((DecDigits > -1)) {
                            DecDigits = (DecDigits + 1);
                        }
                    }
                    SPos = unchecked((SPos + 1));
                    // Each integer character lowers GCount while more than three remain, and
                    // whenever the remaining count is a multiple of three a separator goes in
                    // after the current character. For "1234567" separators are inserted after the
                    // 1 and after the 4.
                    if ((GCount > 3)) {
                        GCount = (GCount - 1);
                        if (((GCount % 3) == 0)) {
                            TBcd.InsertString(Thou, ref Str, (ThouSize + 1));
                            ThouSize = unchecked((ThouSize + Thou.Length));
                        }
                    }
                }
                while ((SPos <= I));
            }
            // When the value has no separator, one is appended only if decimals are requested, and
            // the decimal count starts at zero for the padding that follows.
            if ((DecDigits == -1)) {
                if ((Digits > 0)) {
                    TBcd.InsertString(Sep, ref Str, (ThouSize + 1));
                    ThouSize = unchecked((ThouSize + DotSize));
                }
                DecDigits = 0;
            }
            if ((DecDigits < Digits)) {
                Str = (Str + Borland.Delphi.Units.System.StringOfChar('0', (Digits - DecDigits)));
            }
            if ((Borland.Delphi.Units.System.Pos(Sep, Str) == ((ThouSize + 1) 
                        - DotSize))) {
                Str = Str.Substring(0, (ThouSize - DotSize));
            }
            // RoundAt cuts decimals beyond Digits, rounding up when the first dropped digit is 5
            // or more.
            Str = TBcd.RoundAt(Str, ((short)(Digits)));
            return Str;
        }
        
        /// <summary>
        /// Formats like ffNumber, then has SysUtils place CurrencyString according to
        /// CurrencyFormat, or NegCurrFormat for negative values. For negatives, the first character
        /// of the grouped text, the minus sign, is removed before the negative pattern is applied.
        /// </summary>
        private static string BcdCurrencyFormat(TBcd Bcd, string Start, int Precision, int Digits) {
            string Str;
            Str = TBcd.BcdFixedOrNumberFormat(Start, TFloatFormat.ffNumber, Precision, Digits);
            if (Bcd.IsNegative()) {
                Str = SysUtils.AddNegCurrencySymbol(TBcd.CopyString(Str, 2, Str.Length), SysUtils.CurrencyString, SysUtils.NegCurrFormat);
            }
            else {
                Str = SysUtils.AddCurrencySymbol(Str, SysUtils.CurrencyString, SysUtils.CurrencyFormat);
            }
            return Str;
        }
        
        /// <summary>
        /// Always throws EBcdDivByZero with the system divide-by-zero message, so a call to it does
        /// not return.
        /// </summary>
        private static void BcdDivZeroError() {
            throw new EBcdDivByZero(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SDivByZero"));
        }
        
        /// <summary>
        /// Always throws EBcdException; TryParse and BcdScientificFormat depend on it not
        /// returning.
        /// </summary>
        private static void BcdError(string AMessage) {
            throw new EBcdException(AMessage);
        }
        
        /// <summary>
        /// Throws EBcdException whose text is AMessage formatted with the offending string as its
        /// only argument; Parse uses it for text TryParse rejected.
        /// </summary>
        private static void BcdErrorFmt(string AMessage, string BcdAsString) {
            object[] tmp0 = new object[1];
            tmp0[0] = BcdAsString;
            throw new EBcdException(SysUtils.Format(AMessage, tmp0));
        }
        
        /// <summary>
        /// Ignores Precision and Digits and returns ToString, so trailing fractional zeros are
        /// dropped and nothing is grouped.
        /// </summary>
        private static string BcdGeneralFormat(TBcd Bcd, int Precision, int Digits) {
            TBcd tmp0;
            tmp0 = Bcd;
            return tmp0.ToString();
        }
        
        /// <summary>
        /// BcdError always throws, so asking ToString for ffExponent fails with the invalid-format
        /// message; the empty-string return is never reached.
        /// </summary>
        private static string BcdScientificFormat(TBcd Bcd, int Precision, int Digits) {
            TBcd.BcdError(Borland.Delphi.Units.System.LoadStr(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFormatType"));
            return System.String.Empty;
        }
        
        /// <summary>
        /// Reports whether a number string is zero in form: true when every character outside the
        /// decimal separator is '0', and for the empty string. Without a separator, Dot is moved to
        /// -DotLen, so the exempt range [Dot, Dot+DotLen) lies before position 1 and every
        /// character is checked. Examples: "0.00" and "" are blank, "0.01" is not, and a minus sign
        /// counts as non-zero.
        /// </summary>
        private static bool BlankArgument(string S) {
            int I;
            int Dot;
            int Len;
            bool Blank;
            string Sep;
            int DotLen;
            Blank = true;
            Sep = SysUtils.DecimalSeparator;
            Len = S.Length;
            Dot = Borland.Delphi.Units.System.Pos(Sep, S);
            DotLen = Sep.Length;
            if ((Dot == 0)) {
                unchecked {
                    Dot = (Dot - DotLen);
                }
            }
            I = 1;
            while ((I <= Len)) {
                if (((S[(I - 1)] != '0') 
                            && ((I < Dot) 
                            || (I >= (Dot + DotLen))))) {
                    Blank = false;
                    break;
                }
                I = unchecked((I + 1));
            }
            return Blank;
        }
        
        /// <summary>
        /// Derives sizes from a format already stripped of literals, commas and the money symbol.
        /// On entry Digits holds the 1-based position p of the decimal separator, or 0. With a
        /// separator: ReqIntDigits = p - 1, Precision = length - 1 and Digits = length - p. Without
        /// one, every character is an integer place and Digits becomes 0. Example: "###0.00" has p
        /// = 5, giving ReqIntDigits 4, Precision 6 and Digits 2.
        /// </summary>
        private static void CalcPrecisionAndDigits(string HoldFormat, ref int Precision, ref int Digits, ref int ReqIntDigits) {
            if ((Digits > 0)) {
                ReqIntDigits = (Digits - 1);
                unchecked {
                    Precision = ((HoldFormat.Length - 1));
                    Digits = ((HoldFormat.Length - Digits));
                }
            }
            else {
                Precision = HoldFormat.Length;
                ReqIntDigits = Precision;
                Digits = 0;
            }
        }
        
        /// <summary>
        /// Compares two unsigned digit strings as numbers: the longer one is larger, and equal
        /// lengths fall back to String.Compare. Only S1 has its leading zeros trimmed, so S2 is
        /// taken as given: "007" against "7" is equal, but "7" against "007" returns -1. NextDigit,
        /// SubtractStrings and GetValueAndMultiplyOrder use it.
        /// </summary>
        private static int CompareDigits(string S1, string S2) {
            int Result;
            S1 = TBcd.LeftTrim(S1);
            if ((S1.Length > S2.Length)) {
                Result = 1;
            }
            else {
                if ((S2.Length > S1.Length)) {
                    Result = -1;
                }
                else {
                    Result = System.String.Compare(S1, S2, false);
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Decides whether A × B may use InternalShortMultiply, which computes in 32-bit unsigned
        /// arithmetic. The first test sums both lengths; if that exceeds MaxDigits, separators are
        /// discounted, then leading '0' characters of A and then of B, one by one, stopping at the
        /// first non-zero character. Example with MaxDigits 9: "0.0005" and "12345" are 11
        /// characters, 10 without the separator, and 9 after dropping the zero before the
        /// separator, so the short path is taken.
        /// </summary>
        private static bool CanUseShort(string A, string B, sbyte MaxDigits) {
            int DecSep;
            int Digs;
            bool CanUse;
            int J;
            unchecked {
                Digs = ((A.Length + B.Length));
            }
            CanUse = (Digs <= MaxDigits);
            if ((CanUse == false)) {
                DecSep = SysUtils.DecimalSeparator.Length;
                if ((Borland.Delphi.Units.System.Pos(SysUtils.DecimalSeparator, A) > 0)) {
                    unchecked {
                        Digs = ((Digs - DecSep));
                    }
                }
                if ((Borland.Delphi.Units.System.Pos(SysUtils.DecimalSeparator, B) > 0)) {
                    unchecked {
                        Digs = ((Digs - DecSep));
                    }
                }
                CanUse = (Digs <= MaxDigits);
                if ((CanUse == false)) {
                    J = 1;
                    while (((Digs > 0) 
                                && ((A[(J - 1)] == '0') 
                                && (J <= A.Length)))) {
                        unchecked {
                            J = ((J + 1));
                            Digs = ((Digs - 1));
                        }
                    }
                    J = 1;
                    while (((Digs > 0) 
                                && ((B[(J - 1)] == '0') 
                                && (J <= B.Length)))) {
                        unchecked {
                            J = ((J + 1));
                            Digs = ((Digs - 1));
                        }
                    }
                    CanUse = (Digs <= MaxDigits);
                }
            }
            return CanUse;
        }
        
        /// <summary>
        /// Returns a copy whose leading all-zero bytes are dropped, two digits at a time, while the
        /// precision stays above MinSize. Values already within MinSize are copied unchanged. The
        /// result starts zeroed with the source's sign and scale byte, and (2 + precision + scale)
        /// / 2 bytes, at most 32, are copied from the first kept byte. Example: precision 40 with
        /// three leading zero bytes and MinSize 30 ends at precision 34.
        /// </summary>
        private static TBcd CompactBcd(TBcd ABcd, int MinSize) {
            int K;
            int J;
            int I;
            TBcd Result;
            Result = new TBcd();
            Result.__Initialize__();
            if ((ABcd.FPrecision <= MinSize)) {
                Result = ABcd;
                Result.Unique();
            }
            else {
                Result.FPrecision = ABcd.FPrecision;
                Result.FSignSpecialPlaces = ABcd.FSignSpecialPlaces;
                TBcd.ZeroBcd(ref Result, true);
                J = 0;
                while (((Result.FPrecision > MinSize) 
                            && (ABcd.FFraction[J] == 0))) {
                    Result.FPrecision = ((byte)((Result.FPrecision - 2)));
                    J = unchecked((J + 1));
                }
                K = unchecked(((int)((((uint)((2 + (Result.FPrecision + Result.Scale()))))) 
                            >> 1)));
                if ((K > 32)) {
                    K = 32;
                }
                {
                    for (I = 0; (I <= (K - 1)); I = (I + 1)) {
                        Result.FFraction[I] = ABcd.FFraction[(J + I)];
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Compares the digits of two aligned operands and returns a negative, zero or positive
        /// value. Whole bytes up to half the smaller digit count are compared in order, so for 7
        /// digits bytes 0..2 are checked. At the first differing byte the result is the difference
        /// of the high nibbles, or of the low nibbles when the high ones match, so 0x57 against
        /// 0x53 gives 4, not 1. Compare passes this value on unchanged.
        /// </summary>
        private static int CompareNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, short Digits1, short Digits2) {
            short Stop;
            int Result;
            byte D1;
            byte D2;
            short MinDigs;
            short N;
            MinDigs = unchecked(((short)(System.Math.Min(Digits1, Digits2))));
            unchecked {
                Stop = ((short)((MinDigs / 2)));
            }
            {
                for (N = 0; (N <= (Stop - 1)); N = ((short)((N + 1)))) {
                    if ((BcdIn1.FFraction[N] != BcdIn2.FFraction[N])) {
                        unchecked {
                            D1 = ((byte)((((uint)(BcdIn1.FFraction[N])) 
                                            >> 4)));
                            D2 = ((byte)((((uint)(BcdIn2.FFraction[N])) 
                                            >> 4)));
                        }
                        Result = (D1 - D2);
                        if ((Result != 0)) {
                            return Result;
                        }
                        unchecked {
                            D1 = ((byte)((BcdIn1.FFraction[N] & 15)));
                            D2 = ((byte)((BcdIn2.FFraction[N] & 15)));
                        }
                        Result = (D1 - D2);
                        return Result;
                    }
                }
            }
            // If the shared bytes match, the result defaults to the difference in digit counts and
            // is kept only when the longer operand has a non-zero byte beyond them.
            Result = unchecked((Digits1 - Digits2));
            if ((Digits1 > Digits2)) {
                {
                    for (N = Stop; (N <= ((Digits1 / 2) - 1)); N = ((short)((N + 1)))) {
                        if ((BcdIn1.FFraction[N] != 0)) {
                            return Result;
                        }
                    }
                }
            }
            else {
                {
                    for (N = Stop; (N <= ((Digits2 / 2) - 1)); N = ((short)((N + 1)))) {
                        if ((BcdIn2.FFraction[N] != 0)) {
                            return Result;
                        }
                    }
                }
            }
            Result = 0;
            return Result;
        }
        
        /// <summary>
        /// Scans one format section for literal text, meaning any character other than the
        /// placeholders '0', '#', ',' and '.', plus quoted text. Each run is recorded with its
        /// zero-based starting index in the section. Inside quotes, placeholder characters count as
        /// literal text. After the scan every recorded text is removed from HoldFormat, leaving
        /// placeholders for CalcPrecisionAndDigits. Example: in "0.00 kg" the run " kg" is recorded
        /// at index 4.
        /// </summary>
        private static void ExtractLiterals(TList LiteralList, ref string HoldFormat) {
            int I;
            bool InString;
            char Ch;
            string Run;
            int J;
            int LiteralStart;
            int Section;
            Section = 0;
            InString = false;
            Run = "";
            I = 1;
            while ((I <= HoldFormat.Length)) {
                Ch = HoldFormat[(I - 1)];
                // Quote characters only toggle InString and are never part of a recorded run.
                if (((Ch == '"') 
                            || (Ch == '\''))) {
                    InString = (InString == false);
                }
                else {
                    switch (Ch) {
                        case '0':
                        case '#':
                        case ',':
                        case '.':
                            break;
                        default:
                            unchecked { Section = ((I - 1)); }
                            LiteralStart = I;
                            while (true) {
                                if (((InString == false) 
                                            && ((Ch == '0') 
                                            || ((Ch == '#') 
                                            || ((Ch == ',') 
                                            || (Ch == '.')))))) {
                                    break;
                                }
                                unchecked { I = ((I + 1)); }
                                if ((I <= HoldFormat.Length)) {
                                    Ch = HoldFormat[(I - 1)];
                                    if (((Ch != '"') 
                                                && (Ch != '\''))) {
                                        continue;
                                    }
                                }
                                InString = false;
                                break;
                            }
                            Run = TBcd.CopyString(HoldFormat, LiteralStart, (I - LiteralStart));
                            break;
                    }
                }
                // A run is recorded only once the scan is outside quotes, and Run is cleared after
                // each record.
                if ((InString == false)) {
                    if ((TBcd.CompareStrings(Run, "") != 0)) {
                        LiteralList.Add(new ex(Run, Section));
                        Run = "";
                    }
                }
                unchecked {
                    I = ((I + 1));
                }
            }
            {
                // Removal happens after the scan, so the recorded indices refer to the section
                // before any literal was taken out.
                for (J = 0; (J <= (LiteralList.Count - 1)); J = (J + 1)) {
                    HoldFormat = SysUtils.StringReplace(HoldFormat, ((ex)(LiteralList[J])).Value, "", new TReplaceFlags());
                }
            }
        }
        
        /// <summary>
        /// Takes the '$' at 1-based CurrencyPos together with any spaces directly before and after
        /// it, removes that text from HoldFormat, and returns it with '$' replaced by
        /// SysUtils.CurrencyString. Leading spaces move CurrencyPos left so it marks where the
        /// whole symbol began. Example: "0.00 $" has '$' at 6, the space before it moves
        /// CurrencyPos to 5, " $" is removed leaving "0.00", and a space plus CurrencyString is
        /// returned.
        /// </summary>
        private static string ExtractMoneySymbol(ref int CurrencyPos, ref string HoldFormat) {
            int J;
            string MoneySymbol;
            J = CurrencyPos;
            MoneySymbol = "$";
            while (((CurrencyPos > 1) 
                        && (HoldFormat[(CurrencyPos - 2)] == ' '))) {
                CurrencyPos = ((CurrencyPos - 1));
                MoneySymbol = (" " + MoneySymbol);
            }
            while (((J < HoldFormat.Length) 
                        && (HoldFormat[J] == ' '))) {
                unchecked {
                    J = (J + 1);
                }
                MoneySymbol = (MoneySymbol + " ");
            }
            HoldFormat = SysUtils.StringReplace(HoldFormat, MoneySymbol, "", new TReplaceFlags());
            MoneySymbol = SysUtils.StringReplace(MoneySymbol, "$", SysUtils.CurrencyString, new TReplaceFlags());
            return MoneySymbol;
        }
        
        /// <summary>
        /// Formats one value with one format section. The money symbol, literals and commas are
        /// stripped from the format, and CalcPrecisionAndDigits reads integer and decimal places
        /// from what remains. Commas, forced decimal zeros, or a scale above the requested decimals
        /// select ffNumber, ffFixed or ffGeneral. The value's text, without its sign, is padded,
        /// grouped and rounded, then sign, money symbol and literals are restored in that order.
        /// LiteralList is freed in the finally block even when formatting throws.
        /// </summary>
        private static string FormatOneBcd(string Format, TBcd Bcd) {
            int I;
            int Precision;
            int Digits;
            TList LiteralList;
            bool Commas;
            bool RoundAdjust;
            string Result;
            int ReqIntDigits;
            string DecSep;
            TFloatFormat UseFormat;
            bool IFracts;
            string Sign;
            string MoneySymbol;
            string HoldFormat;
            int CurrencyPos;
            // Bcd is a by-value copy that still shares the caller's digit array; Unique detaches
            // it.
            Bcd.Unique();
            Precision = 0;
            ReqIntDigits = 0;
            MoneySymbol = "";
            Sign = "";
            DecSep = SysUtils.DecimalSeparator;
            LiteralList = new TList();
            try {
                HoldFormat = Format;
                unchecked {
                    // CurrencyPos is the 1-based position of the first '$' in the full format,
                    // later moved by ExtractMoneySymbol and by a minus sign.
                    CurrencyPos = Borland.Delphi.Units.System.Pos("$", Format);
                }
                if ((CurrencyPos > 0)) {
                    MoneySymbol = TBcd.ExtractMoneySymbol(ref CurrencyPos, ref HoldFormat);
                }
                TBcd.ExtractLiterals(LiteralList, ref HoldFormat);
                // Any comma selects grouped ffNumber output; commas are taken out before places
                // are counted.
                Commas = (Borland.Delphi.Units.System.Pos(",", HoldFormat) > 0);
                if ((Commas == true)) {
                    HoldFormat = SysUtils.StringReplace(HoldFormat, ",", "", new TReplaceFlags());
                }
                Digits = Borland.Delphi.Units.System.Pos(DecSep, HoldFormat);
                TBcd.CalcPrecisionAndDigits(HoldFormat, ref Precision, ref Digits, ref ReqIntDigits);
                I = Borland.Delphi.Units.System.Pos("0", HoldFormat);
                // RoundAdjust is set when the first '0' placeholder comes before the last integer
                // place; PadInputString then pads the integer part to ReqIntDigits places.
                RoundAdjust = ((I > 0) 
                            && (I < ReqIntDigits));
                // IFracts looks for a '0' in the Digits + 1 characters starting at the last
                // integer place: that place, the separator and all decimal places but the last.
                I = Borland.Delphi.Units.System.Pos("0", TBcd.CopyString(HoldFormat, ReqIntDigits, (Digits + 1)));
                IFracts = (I > 0);
                if ((Commas == true)) {
                    UseFormat = TFloatFormat.ffNumber;
                }
                else {
                    if (((IFracts == true) 
                                || (Digits < Bcd.Scale()))) {
                        UseFormat = TFloatFormat.ffFixed;
                    }
                    else {
                        UseFormat = TFloatFormat.ffGeneral;
                    }
                }
                // The text starts as ToString's output; a minus sign is taken off here and
                // restored only after padding and grouping, and CurrencyPos moves one place right
                // to allow for it.
                Result = TBcd.BcdGeneralFormat(Bcd, Precision, Digits);
                if ((Bcd.IsNegative() == true)) {
                    Sign = "-";
                    Result = SysUtils.StringReplace(Result, Sign, "", new TReplaceFlags());
                    unchecked {
                        CurrencyPos = (CurrencyPos + 1);
                    }
                }
                if ((RoundAdjust == true)) {
                    RoundAdjust = TBcd.PadInputString(ref Result, ref Precision, ReqIntDigits);
                }
                if ((UseFormat != TFloatFormat.ffGeneral)) {
                    Result = TBcd.BcdFixedOrNumberFormat(Result, UseFormat, Precision, Digits);
                }
                // PadInputString's padding begins with a '1'. After grouping and rounding, that
                // first character becomes '0', so with format "000.0" the value 5.25 goes "5.25",
                // "105.25", "105.3", "005.3".
                if ((RoundAdjust == true)) {
                    Result = (Sign + ("0" + TBcd.CopyString(Result, 2, (Result.Length - 1))));
                }
                else {
                    Result = (Sign + Result);
                }
                if ((TBcd.CompareStrings(MoneySymbol, "") != 0)) {
                    TBcd.AddCurrency(ref Result, CurrencyPos, MoneySymbol);
                }
                // Literals are inserted last, into text that already carries the sign and money
                // symbol.
                TBcd.AddLiterals(LiteralList, ref Result, HoldFormat);
            }
            finally {
                LiteralList.Free();
            }
            return Result;
        }
        
        /// <summary>
        /// Reads digit number Digit, counted from 0 at the most significant end. Even numbers take
        /// the high nibble of byte Digit/2, odd numbers the low nibble. For bytes 0x01, 0x25, digit
        /// 2 is 2 and digit 3 is 5. No check is made against FPrecision.
        /// </summary>
        private static byte GetBcdDigit(TBcd Bcd, int Digit) {
            int Pos;
            byte Result;
            if (((Digit % 2) == 0)) {
                unchecked {
                    Pos = unchecked(((int)((((uint)(Bcd.FFraction[(Digit / 2)])) 
                                    >> 4))));
                }
                unchecked {
                    Result = ((byte)(Pos));
                }
            }
            else {
                unchecked {
                    Pos = ((Digit / 2));
                }
                unchecked {
                    Result = ((byte)((Bcd.FFraction[Pos] & 15)));
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Counts how many times the DValue entry for position Digit can be subtracted from V,
        /// subtracting each time so V keeps the remainder for the next call. The table is indexed
        /// by Digit + 10 and Digit must lie in -10..20. Outside that range, or for a zero entry,
        /// the method returns 0 and leaves V unchanged. The Currency constructor calls it with
        /// Digit decreasing by one each time.
        /// </summary>
        private static byte GetCurrencyDigit(ref Borland.Delphi.Currency V, int Digit) {
            byte Res;
            byte Dig;
            Borland.Delphi.Currency DigitValue;
            Dig = 0;
            if (((Digit >= -10) 
                        && (Digit <= 20))) {
                DigitValue = Borland.Vcl.Units.FMTBcd.DValue[unchecked(((sbyte)((Digit + 10))))];
                if (!(DigitValue == ((Borland.Delphi.Currency)(0)))) {
                    Res = 0;
                    while ((V >= DigitValue)) {
                        V = (V - DigitValue);
                        unchecked {
                            Res = ((byte)((Res + 1)));
                        }
                    }
                    Dig = Res;
                }
            }
            return Dig;
        }
        
        /// <summary>
        /// Picks one section of Format by splitting at each occurrence of ey.Separator outside
        /// single or double quotes. The wanted section is the one whose zero-based position equals
        /// the numeric value of Section. A format without that character is returned whole. When
        /// there are fewer sections than needed, the first section is returned. Example: with two
        /// sections, index 1 yields the second and index 2 yields the first.
        /// </summary>
        private static string GetFormat(string Format, TFormatSection Section) {
            int I;
            int Pos;
            int SectIndex;
            string Result;
            string FirstSection;
            bool InString;
            FirstSection = null;
            if ((Borland.Delphi.Units.System.Pos(System.Convert.ToString(ey.Separator), Format) == 0)) {
                Result = Format;
            }
            else {
                Pos = 1;
                SectIndex = 0;
                I = Pos;
                InString = false;
                while ((I <= Format.Length)) {
                    if (((Format[(I - 1)] == '"') 
                                || (Format[(I - 1)] == '\''))) {
                        InString = (InString == false);
                    }
                    else {
                        if (((Format[(I - 1)] == ey.Separator) 
                                    && (InString == false))) {
                            // An unquoted separator reached while SectIndex equals the wanted
                            // index ends the scan, with Pos..I-1 as the section.
                            if ((((int)(Section)) == SectIndex)) {
                                break;
                            }
                            if ((SectIndex == 0)) {
                                FirstSection = TBcd.CopyString(Format, Pos, (I - Pos));
                            }
                            unchecked {
                                Pos = (I + 1);
                                SectIndex = (SectIndex + 1);
                            }
                        }
                    }
                    unchecked {
                        I = (I + 1);
                    }
                }
                if ((SectIndex == ((int)(Section)))) {
                    Result = TBcd.CopyString(Format, Pos, (I - Pos));
                }
                else {
                    Result = FirstSection;
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Prepares two unsigned operands for digit multiplication. It picks multiplicand V (width
        /// Wid) and multiplier M (length Len), strips the decimal separator from each, and returns
        /// in DecPos how many decimal places the product needs. Example with '.': "2.5" and "1.25"
        /// contribute 1 and 2 places, so DecPos is 3, and the digit product 3125 later becomes
        /// "3.125".
        /// </summary>
        private static void GetValueAndMultiplyOrder(string A, string B, ref string V, ref string M, int LA, int LB, ref int Wid, ref int Len, ref int DecPos) {
            int ADecPos;
            int BDecPos;
            int DotLen;
            DotLen = SysUtils.DecimalSeparator.Length;
            DecPos = 0;
            if ((TBcd.CompareDigits(A, B) > 1)) {
                V = A;
                M = B;
                Wid = LA;
                Len = LB;
            }
            else {
                M = A;
                V = B;
                Wid = LB;
                Len = LA;
            }
            ADecPos = Borland.Delphi.Units.System.Pos(SysUtils.DecimalSeparator, V);
            BDecPos = Borland.Delphi.Units.System.Pos(SysUtils.DecimalSeparator, M);
            // -255 marks that neither operand has a separator; both multiply routines then place
            // none.
            if ((ADecPos == 0)) {
                if ((BDecPos == 0)) {
                    DecPos = -(255);
                    return;
                }
            }
            if ((ADecPos > 0)) {
                V = SysUtils.StringReplace(V, SysUtils.DecimalSeparator, "", new TReplaceFlags());
                DecPos = (Wid - ADecPos);
                Wid = (Wid - DotLen);
            }
            if ((BDecPos > 0)) {
                M = SysUtils.StringReplace(M, SysUtils.DecimalSeparator, "", new TReplaceFlags());
                DecPos = (DecPos + ((Len - BDecPos) 
                            + (1 - DotLen)));
                Len = (Len - DotLen);
            }
        }
        
        /// <summary>
        /// Divides unsigned decimal strings. A zero-valued divisor gives "0" only when the dividend
        /// is exactly "" or "0"; otherwise it raises EBcdDivByZero. Divisors "1" and "-1" return
        /// the dividend unchanged or negated, equal strings return "1", and everything else goes to
        /// InternalLongDivide.
        /// </summary>
        private static string InternalDivide(string A, string B) {
            if (TBcd.BlankArgument(B)) {
                if (TBcd.BlankArgument(A)) {
                    if (((TBcd.CompareStrings(A, "") == 0) 
                                || (TBcd.CompareStrings(A, "0") == 0))) {
                        return "0";
                    }
                    else {
                        TBcd.BcdDivZeroError();
                    }
                }
                else {
                    TBcd.BcdDivZeroError();
                }
            }
            if ((TBcd.CompareStrings(B, "1") == 0)) {
                return A;
            }
            else {
                if ((TBcd.CompareStrings(B, "-1") == 0)) {
                    return ("-" + A);
                }
                else {
                    if ((System.String.Compare(A, B, false) == 0)) {
                        return "1";
                    }
                    else {
                        return TBcd.InternalLongDivide(A, B);
                    }
                }
            }
        }
        
        /// <summary>
        /// Computes A / B as A × (1 / B): ValueOverOne gives B's reciprocal as text and
        /// InternalMultiply scales it by A. The quotient is negative when exactly one operand
        /// starts with '-'. Signs and leading zeros are stripped first, so "0.5" becomes ".5". The
        /// result is cut, without rounding, to 20 more places than Digs. Digs is the larger count
        /// of characters after the separator, or a whole length when a string has none. Example: 3
        /// / 8 becomes 3 × "0.125" = "0.375".
        /// </summary>
        private static string InternalLongDivide(string A, string B) {
            string Sep;
            string R;
            int SignCount;
            int DecPos;
            int Digs;
            bool NegueN;
            Sep = SysUtils.DecimalSeparator;
            unchecked {
                SignCount = unchecked((Sep.Length - 1));
            }
            R = "0";
            if ((((A[0] == B[0]) 
                        || ((A[0] != '-') 
                        && (B[0] != '-'))) == false)) {
                NegueN = true;
            }
            else {
                NegueN = false;
            }
            if ((A[0] == '-')) {
                A = A.Substring(1, (A.Length - 1));
            }
            if ((B[0] == '-')) {
                B = B.Substring(1, (B.Length - 1));
            }
            // For a dividend of "0", R stays "0".
            if ((TBcd.CompareStrings(A, "0") != 0)) {
                while ((A[0] == '0')) {
                    A = A.Substring(1, (A.Length - 1));
                }
                while ((B[0] == '0')) {
                    B = B.Substring(1, (B.Length - 1));
                }
                R = TBcd.ValueOverOne(B);
                R = TBcd.InternalMultiply(A, R);
                unchecked {
                    Digs = (((A.Length - Borland.Delphi.Units.System.Pos(Sep, A)) 
                                    - SignCount));
                }
                if ((((B.Length - Borland.Delphi.Units.System.Pos(Sep, B)) 
                            - SignCount) > Digs)) {
                    unchecked {
                        Digs = (((B.Length - Borland.Delphi.Units.System.Pos(Sep, B)) 
                                        - SignCount));
                    }
                }
                unchecked {
                    DecPos = Borland.Delphi.Units.System.Pos(Sep, R);
                }
                if ((((R.Length - DecPos) 
                            - SignCount) > (Digs + 20))) {
                    R = R.Substring(0, (DecPos + (Digs + (20 + SignCount))));
                }
                if ((NegueN == true)) {
                    R = ("-" + R);
                }
            }
            return R;
        }
        
        /// <summary>
        /// Schoolbook multiplication for operands too long for InternalShortMultiply. Each
        /// multiplier digit, from the right, multiplies the whole multiplicand. The partial product
        /// gets one more trailing zero per step and is added to the running total with AddStrings.
        /// The total is trimmed of leading zeros and the separator placed LDec digits from the
        /// right. Example: multiplicand "45" and multiplier "123" add 135, 900 and 4500 to give
        /// 5535.
        /// </summary>
        private static string InternalLongMultiply(string A, string B) {
            int Shifts;
            string LA;
            string LB;
            string LResult;
            string FResult;
            string TResult;
            string Result;
            int LDec;
            int Temp;
            long Result64;
            string Sep;
            int Wid;
            int Len;
            byte Digit;
            Sep = SysUtils.DecimalSeparator;
            LA = null;
            LB = null;
            Wid = 0;
            Len = 0;
            LDec = 0;
            TBcd.GetValueAndMultiplyOrder(A, B, ref LA, ref LB, A.Length, B.Length, ref Wid, ref Len, ref LDec);
            LResult = "";
            FResult = "";
            Shifts = Len;
            if ((Shifts >= 1)) {
                do {
                    Digit = ((byte)((LB[(Shifts - 1)] - '0')));
                    // A multiplicand under 9 characters has at most 8 digits, so one digit times
                    // it stays below 900,000,000 and fits the 32-bit cast; longer ones use
                    // StringMultiplyByByte.
                    if ((Wid < 9)) {
                        unchecked {
                            Result64 = ((long)(((ulong)(((uint)((Digit * SysUtils.StrToInt64(LA))))))));
                        }
                        TResult = (System.Convert.ToString(Result64) + LResult);
                    }
                    else {
                        TResult = (TBcd.StringMultiplyByByte(LA, Digit) 
                                    + LResult);
                    }
                    // LResult supplies the trailing zeros that shift the next, more significant,
                    // partial product.
                    FResult = TBcd.AddStrings(TResult, FResult);
                    {
                        LResult = (LResult + "0");
                    }
                    Shifts = unchecked((Shifts - 1));
                }
                while ((Shifts != 0));
            }
            Result = TBcd.LeftTrim(FResult);
            if ((LDec != -(255))) {
                unchecked {
                    Temp = (Result.Length - LDec);
                }
                if ((Temp == 0)) {
                    Result = ("0" 
                                + (Sep + Result));
                }
                else {
                    if ((Temp > 0)) {
                        Result = ((TBcd.CopyString(Result, 1, Temp) 
                                    + (Sep + TBcd.CopyString(Result, (Temp + 1), LDec))));
                    }
                    else {
                        if ((Temp < 0)) {
                            unchecked {
                                Result = ((Sep + Borland.Delphi.Units.System.StringOfChar('0', (0 - Temp)) 
                                        + Result));
                            }
                        }
                    }
                }
                unchecked {
                    // When the operands had a separator and their widths together exceed 1024, the
                    // product is returned as an empty string.
                    if (((Len + Wid) > 1024)) {
                        Result = "";
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Multiplies two unsigned decimal strings. A zero-valued operand (see BlankArgument)
        /// returns "0" at once. CanUseShort, with a limit of 9, then chooses 32-bit arithmetic or
        /// string arithmetic.
        /// </summary>
        private static string InternalMultiply(string A, string B) {
            if (TBcd.BlankArgument(A)) {
                return "0";
            }
            if (TBcd.BlankArgument(B)) {
                return "0";
            }
            if (TBcd.CanUseShort(A, B, 9)) {
                return TBcd.InternalShortMultiply(A, B);
            }
            else {
                return TBcd.InternalLongMultiply(A, B);
            }
        }
        
        /// <summary>
        /// Multiplies in 32-bit unsigned arithmetic. Each multiplier digit, from the right, times
        /// the whole multiplicand (read with StrToInt64) is weighted by 1, 10, 100 and so on, then
        /// added to Sum. The separator then goes LDec digits from the right: "3125" with LDec 3
        /// becomes "3.125", "25" with LDec 2 becomes "0.25", and "25" with LDec 3 becomes ".025".
        /// </summary>
        private static string InternalShortMultiply(string A, string B) {
            int Shifts;
            string LA;
            string LB;
            string Sep;
            string Result;
            int Wid;
            int Len;
            int LDec;
            uint Multiplier;
            byte Digit;
            uint Sum;
            Sep = SysUtils.DecimalSeparator;
            LA = null;
            LB = null;
            Wid = 0;
            Len = 0;
            LDec = 0;
            TBcd.GetValueAndMultiplyOrder(A, B, ref LA, ref LB, A.Length, B.Length, ref Wid, ref Len, ref LDec);
            Multiplier = 1;
            Sum = 0;
            Shifts = Len;
            if ((Shifts >= 1)) {
                do {
                    unchecked {
                        Digit = ((byte)((LB[(Shifts - 1)] - '0')));
                    }
                    unchecked {
                        // The arithmetic is unchecked uint, so a value above 4,294,967,295 would
                        // wrap; CanUseShort sends only short operands here.
                        Sum = ((uint)((Sum + ((Digit * ((uint)(SysUtils.StrToInt64(LA)))) * Multiplier))));
                    }
                    unchecked {
                        Multiplier = ((uint)((Multiplier * 10)));
                    }
                    Shifts = unchecked((Shifts - 1));
                }
                while ((Shifts != 0));
            }
            long tmp0;
            tmp0 = unchecked(((long)(((ulong)(Sum)))));
            Result = System.Convert.ToString(tmp0);
            // Wid is how many product digits stay in front of the separator; zero or negative
            // values lead with the separator, adding zeros after it when negative.
            if ((LDec != -(255))) {
                unchecked {
                    Wid = ((Result.Length - LDec));
                }
                if ((Wid == 0)) {
                    Result = ((("0" + Sep) + Result));
                }
                else {
                    if ((Wid > 0)) {
                        Result = ((((TBcd.CopyString(Result, 1, Wid) 
                                        + Sep) 
                                        + TBcd.CopyString(Result, (Wid + 1), LDec))));
                    }
                    else {
                        if ((Wid < 0)) {
                            Result = ((Sep + Borland.Delphi.Units.System.StringOfChar('0', (0 - Wid)) 
                                    + Result));
                        }
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Reports text that TryParse must refuse. A character other than '0'..'9' and '-' is
        /// invalid unless it lies within the first occurrence of the decimal separator. Without a
        /// separator DotLow and DotHigh are both 0, so no position is exempt. A null string has
        /// length 0 and counts as valid.
        /// </summary>
        private static bool InvalidBcdString(string Value) {
            int I;
            int Len;
            int DotLow;
            int DotHigh;
            bool Result;
            string Sep;
            char Ch;
            Result = false;
            Sep = SysUtils.DecimalSeparator;
            DotLow = Borland.Delphi.Units.System.Pos(Sep, Value);
            if ((DotLow == 0)) {
                DotHigh = DotLow;
            }
            else {
                unchecked {
                    DotHigh = ((DotLow + Sep.Length));
                }
            }
            Len = ((Value == null) ? 0 : Value.Length);
            I = 1;
            while ((I <= Len)) {
                Ch = Value[(I - 1)];
                if ((Ch != '-')) {
                    if (((Ch < '0') 
                                || (Ch > '9'))) {
                        if (((I < DotLow) 
                                    || (I >= DotHigh))) {
                            Result = true;
                            break;
                        }
                    }
                }
                I = unchecked((I + 1));
            }
            return Result;
        }
        
        /// <summary>
        /// Checks whether the separator ends at 1-based position Index of S. A one-character
        /// separator is compared with that single character; a longer one with the Dot.Length
        /// characters ending at Index.
        /// </summary>
        private static bool IsDecimalSeparator(string S, string Dot, short Index) {
            int Len;
            bool Result;
            if ((Dot.Length == 1)) {
                Result = ((int)S[(Index - 1)] == (int)Dot[0]);
            }
            else {
                Len = Dot.Length;
                unchecked {
                    Index = ((short)((Index - (Len - 1))));
                }
                Result = (TBcd.CompareStrings(TBcd.CopyString(S, Index, Len), Dot) == 0);
            }
            return Result;
        }
        
        /// <summary>
        /// True when every digit within FPrecision is 0. Bytes below Precision/2 are checked, and
        /// for an odd precision the high nibble of the next byte too: with precision 5, bytes 0 and
        /// 1 and the top half of byte 2. Format and ToBoolean rely on it.
        /// </summary>
        private bool IsZero() {
            int I;
            bool Temp;
            Temp = true;
            I = 0;
            while (((Temp == true) 
                        && (I < (Precision / 2)))) {
                if ((FFraction[I] != 0)) {
                    Temp = false;
                }
                I = unchecked((I + 1));
            }
            if (((Temp == true) 
                        && ((uint)(Precision & 1)) > 0)) {
                if ((((uint)(FFraction[I])) >> 4) > 0) {
                    Temp = false;
                }
            }
            return Temp;
        }
        
        /// <summary>
        /// Removes leading '0' characters but never the last character: "007" gives "7", "000"
        /// gives "0" and "0.5" gives ".5". A null string comes back as null.
        /// </summary>
        private static string LeftTrim(string Value) {
            string Result;
            Result = Value;
            while (((Result != null) 
                        && (Result.Length > 1) 
                        && (Result[0] == '0'))) {
                unchecked {
                    Result = ((Result.Substring(1, (Result.Length - 1))));
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Shifts digits one place towards the least significant end and puts 0 in digit 0. Each
        /// output byte takes the previous input byte's low nibble as its high half and the current
        /// byte's high nibble as its low half. Size is a digit count handled two at a time, so 64
        /// rewrites all 32 bytes. Both arguments may share one array, because each byte is read
        /// before the same index is written. Example: 0x12, 0x50 becomes 0x01, 0x25.
        /// </summary>
        private static void MoveNibblesRight(ref TBcd BcdOut, TBcd BcdIn, byte Size) {
            int I;
            int J;
            int K;
            byte C1;
            byte Carry;
            K = 0;
            J = 0;
            I = 0;
            Carry = 0;
            while ((K < Size)) {
                C1 = BcdIn.FFraction[J];
                BcdOut.FFraction[I] = ((byte)((((Carry & 15) << 4) + (C1 >> 4))));
                Carry = C1;
                unchecked {
                    I = ((I + 1));
                    J = ((J + 1));
                    K = ((K + 2));
                }
            }
        }
        
        /// <summary>
        /// Finds one quotient digit by repeated subtraction. It counts how often D can be taken
        /// from V while the remainder stays at least D, returns the count as text, and leaves the
        /// remainder in R. Example: V "25" and D "7" subtract three times, returning "3" with R
        /// "4".
        /// </summary>
        private static string NextDigit(string V, string D, ref string R) {
            long Temp;
            string Result;
            R = V;
            Result = "0";
            while ((TBcd.CompareDigits(R, D) >= 0)) {
                Temp = unchecked((SysUtils.StrToInt64(Result) + 1));
                Result = System.Convert.ToString(Temp);
                R = TBcd.LeftTrim(TBcd.SubtractStrings(R, D));
            }
            return Result;
        }
        
        /// <summary>
        /// Aligns two values to one precision and scale so their digit arrays line up nibble for
        /// nibble. ReallocBcd first pads each to an even precision. The common scale is the larger
        /// scale, and the common precision grows from the larger precision until the larger integer
        /// part fits. ExtraDigits leading places are then added if the total stays within 64.
        /// Example: 12.5 and 3.25 become 00012.50 and 00003.25, precision 7 with operator +'s one
        /// extra digit.
        /// </summary>
        private static void NormalizeBcdPair(TBcd BcdIn1, TBcd BcdIn2, ref TBcd bcdOut1, ref TBcd bcdOut2, ushort ExtraDigits) {
            ushort CommonPrecision;
            ushort CommonScale;
            int P1;
            int P2;
            TBcd N1;
            TBcd N2;
            N1 = new TBcd();
            N2 = new TBcd();
            N1 = TBcd.ReallocBcd(BcdIn1);
            N1.Unique();
            N2 = TBcd.ReallocBcd(BcdIn2);
            N2.Unique();
            if (((N1.FPrecision > 32) 
                        || (N2.FPrecision > 32))) {
                P1 = TBcd.NumberOfDigits(BcdIn1);
                P2 = TBcd.NumberOfDigits(BcdIn2);
                unchecked {
                    CommonPrecision = ((ushort)(System.Math.Max(P1, P2)));
                }
                if ((CommonPrecision < N1.FPrecision)) {
                    CommonPrecision = N1.FPrecision;
                }
                if ((CommonPrecision < N2.FPrecision)) {
                    CommonPrecision = N2.FPrecision;
                }
                N1 = TBcd.CompactBcd(N1, CommonPrecision);
                N1.Unique();
                N2 = TBcd.CompactBcd(N2, CommonPrecision);
                N2.Unique();
            }
            P1 = N1.FPrecision;
            P2 = N2.FPrecision;
            unchecked {
                CommonPrecision = ((ushort)(System.Math.Max(P1, P2)));
            }
            CommonScale = System.Math.Max(N1.Scale(), N2.Scale());
            // Grows two digits at a time, keeping the precision even, until the integer places
            // (precision minus scale) cover the larger integer part of the inputs, but not past
            // 64.
            while (((CommonPrecision < 64) 
                        && (((CommonPrecision - CommonScale) < (N1.FPrecision - N1.Scale())) 
                        || ((CommonPrecision - CommonScale) < (N2.FPrecision - N2.Scale())))))
            {
                unchecked {
                    CommonPrecision = ((ushort)((CommonPrecision + 2)));
                }
            }
            // ExtraDigits is 1 from operator + and 0 from Compare; it is applied only if the total
            // stays within 64.
            if (((CommonPrecision + ExtraDigits) <= 64)) {
                CommonPrecision = ((ushort)((CommonPrecision + ExtraDigits)));
            }
            bcdOut1 = N1.Normalize(CommonPrecision, CommonScale);
            bcdOut1.Unique();
            bcdOut2 = N2.Normalize(CommonPrecision, CommonScale);
            bcdOut2.Unique();
        }
        
        /// <summary>
        /// Returns the precision minus two for each leading all-zero byte, stopping once it reaches
        /// 1 or less. Example: precision 8 with bytes 0x00, 0x00, 0x12, 0x34 gives 4.
        /// </summary>
        private static int NumberOfDigits(TBcd ABcd) {
            byte P;
            int D;
            int Result;
            unchecked {
                P = ((byte)(ABcd.FPrecision));
            }
            D = 0;
            while (((P > 1) 
                        && (ABcd.FFraction[D] == 0))) {
                P = ((byte)((P - 2)));
                D = unchecked((D + 1));
            }
            Result = P;
            return Result;
        }
        
        /// <summary>
        /// Always throws EBcdOverflowException; ToString calls it for a precision of 0 or above 64.
        /// </summary>
        private static void OverflowError(string AMessage) {
            throw new EBcdOverflowException(AMessage);
        }
        
        /// <summary>
        /// Pads the integer part of InputString towards ReqIntDigits places. The integer digit
        /// count is the separator position minus one, or the whole length without a separator. When
        /// RoundPad places are missing, "1" and RoundPad - 1 zeros go in front and Precision grows
        /// by one. Returns false, leaving the text alone, when nothing is missing. Example: "5.25"
        /// with ReqIntDigits 3 becomes "105.25"; FormatOneBcd later turns the 1 into 0.
        /// </summary>
        private static bool PadInputString(ref string InputString, ref int Precision, int ReqIntDigits) {
            int DecPos;
            int RoundPad;
            bool Result;
            Result = true;
            DecPos = Borland.Delphi.Units.System.Pos(SysUtils.DecimalSeparator, InputString);
            if ((DecPos == 0)) {
                DecPos = InputString.Length;
            }
            else {
                unchecked {
                    DecPos = ((DecPos - 1));
                }
            }
            unchecked {
                RoundPad = ((ReqIntDigits - DecPos));
            }
            if ((RoundPad > 0)) {
                unchecked {
                    InputString = ((("1" 
                                    + Borland.Delphi.Units.System.StringOfChar('0', (RoundPad - 1))) 
                                    + InputString));
                    Precision = ((Precision + 1));
                }
            }
            else {
                Result = false;
            }
            return Result;
        }
        
        /// <summary>
        /// Weights one digit by the DValue entry for position Digit, table index Digit + 10; unlike
        /// GetCurrencyDigit it makes no range check. The Currency conversion sums these products.
        /// </summary>
        private static Borland.Delphi.Currency PutCurrencyDigit(byte Value, int Digit) {
            Borland.Delphi.Currency Result;
            unchecked {
                Result = ((Borland.Vcl.Units.FMTBcd.DValue[((sbyte)((Digit + 10)))]) 
                            * ((Borland.Delphi.Currency)(((int)(Value)))));
            }
            return Result;
        }
        
        /// <summary>
        /// Packs Nibble1 into the high half and Nibble2 into the low half of byte Digit/2. Digit is
        /// the even index of the first digit, so Digit 4 writes byte 2.
        /// </summary>
        private static void PutTwoBcdDigits(byte Nibble1, byte Nibble2, ref TBcd Bcd, int Digit) {
            byte Result;
            unchecked {
                Result = ((byte)(((uint)(Nibble1)) 
                                << 4));
                Result = ((byte)((Result | (Nibble2 & 15))));
                Bcd.FFraction[(Digit / 2)] = Result;
            }
        }
        
        /// <summary>
        /// Returns the sign-and-scale byte with the sign bit flipped and the scale kept; bit 64 is
        /// cleared either way. Positive scale 2, byte 2, becomes 130, and 130 becomes 2.
        /// </summary>
        private static byte ReverseNegative(byte ASignSpecialPlaces) {
            byte Result;
            if (((ASignSpecialPlaces & 128) != 0)) {
                unchecked {
                    Result = ((byte)((ASignSpecialPlaces & 63)));
                }
            }
            else {
                unchecked {
                    Result = ((byte)(((ASignSpecialPlaces & 63) 
                                    | 128)));
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Counts significant places among the first Digits digits by subtracting two for each
        /// leading all-zero byte. It stops at the first non-zero byte or at 0, so the count moves
        /// in steps of two and a zero high nibble in a non-zero byte still counts. Example: bytes
        /// 0x00, 0x01, 0x25 with Digits 5 give 3. Compare and operator + compare these counts
        /// before comparing digits.
        /// </summary>
        private static ushort SignificantIntDigits(TBcd BcdIn, ushort Digits) {
            ushort I;
            int J;
            int K;
            byte Digit;
            unchecked {
                I = ((ushort)(Digits));
            }
            if ((I > 0)) {
                J = 0;
                do {
                    Digit = BcdIn.FFraction[J];
                    if ((Digit != 0)) {
                        break;
                    }
                    {
                        for (K = 2; (K >= 1); K = (K - 1)) {
                            if ((I > 0)) {
                                unchecked {
                                    I = ((ushort)((I - 1)));
                                }
                            }
                        }
                    }
                    if ((I == 0)) {
                        break;
                    }
                    J = unchecked((J + 1));
                }
                while ((I > 0));
            }
            return I;
        }
        
        /// <summary>
        /// Multiplies a digit string by a single digit B, from the right, carrying tens leftwards
        /// and prefixing the final carry. Example: "47" × 3: 7×3 = 21 gives 1 carry 2, then 4×3+2 =
        /// 14 gives 4 carry 1, result "141". With B at most 9 each step is at most 89, within a
        /// byte.
        /// </summary>
        private static string StringMultiplyByByte(string Value, byte B) {
            byte V;
            short L;
            byte Carry;
            string Result;
            byte currentChar;
            V = 0;
            Carry = 0;
            L = unchecked(((short)((Value.Length))));
            Result = "";
            if ((L >= 1)) {
                do {
                    unchecked {
                        V = ((byte)(((B * (Value[(L - 1)] - '0')) 
                                        + Carry)));
                    }
                    unchecked {
                        Carry = ((byte)((V / 10)));
                    }
                    unchecked {
                        if ((Carry > 0)) {
                            V = ((byte)((V % 10)));
                        }
                    }
                    unchecked {
                        currentChar = ((byte)((48 + V)));
                    }
                    Result = System.Convert.ToString(((char)(currentChar))) + Result;
                    L = unchecked((((short)((L - 1)))));
                }
                while ((L != 0));
            }
            if ((Carry > 0)) {
                currentChar = ((byte)((48 + Carry)));
                Result = System.Convert.ToString(((char)(currentChar))) + Result;
            }
            return Result;
        }
        
        /// <summary>
        /// Subtracts digit M and the incoming borrow R from digit V. A negative difference wraps in
        /// the byte to a value above 9, and adding 10 wraps it back to the correct digit. Example:
        /// 3 - 5 gives 254, 10 + 254 truncates to 8, so the result is "8" and R is set to 1.
        /// </summary>
        private static string SubtractChars(char V, char M, ref byte R) {
            byte Temp;
            string Result;
            unchecked {
                Temp = ((byte)(((V - '0') - ((M - '0') + R))));
            }
            if ((Temp > 9)) {
                Result = System.Convert.ToString(((char)(unchecked(((byte)((10 + Temp))) + '0'))));
                R = 1;
            }
            else {
                Result = System.Convert.ToString(((char)(((byte)((Temp + '0'))))));
                R = 0;
            }
            return Result;
        }
        
        /// <summary>
        /// Subtracts two unsigned digit strings, taking the smaller magnitude (by CompareDigits)
        /// from the larger, digit by digit from the right with SubtractChars. Operands equal to "0"
        /// short-cut to the other operand or to "0". Leading zeros remain: "1000" minus "7" borrows
        /// through three places to give "0993", which NextDigit trims to "993".
        /// </summary>
        private static string SubtractStrings(string Value, string Minus) {
            int J;
            int XDigit;
            int YDigit;
            int LX;
            int LY;
            int Longest;
            string Larger;
            string Smaller;
            string Result;
            char XChar;
            char YChar;
            byte Borrow;
            if ((TBcd.CompareDigits(Value, Minus) >= 0)) {
                Larger = Value;
                Smaller = Minus;
                Result = "";
            }
            else {
                Smaller = Value;
                Larger = Minus;
                Result = "-";
            }
            if (((TBcd.CompareStrings(Larger, "") == 0) 
                        || (TBcd.CompareStrings(Smaller, "") == 0))) {
                if ((TBcd.CompareStrings(Larger, "") == 0)) {
                    Result = ("-" + Smaller);
                }
                else {
                    Result = Larger;
                }
            }
            if (((TBcd.CompareStrings(Larger, "0") == 0) 
                        || (TBcd.CompareStrings(Smaller, "0") == 0))) {
                if ((TBcd.CompareStrings(Smaller, "0") == 0)) {
                    Result = Larger;
                }
                else {
                    if ((TBcd.CompareStrings(Larger, "0") == 0)) {
                        Result = "0";
                    }
                    else {
                        Result = Smaller;
                    }
                }
            }
            else {
                Borrow = 0;
                LX = ((Larger == null) ? 0 : Larger.Length);
                LY = ((Smaller == null) ? 0 : Smaller.Length);
                Longest = System.Math.Max(LX, LY);
                Result = "";
                {
                    for (J = 0; (J <= (Longest - 1)); J = (J + 1)) {
                        XDigit = (LX - J);
                        YDigit = (LY - J);
                        if ((J < LX)) {
                            XChar = Larger[(XDigit - 1)];
                        }
                        else {
                            XChar = '0';
                        }
                        if ((J < LY)) {
                            YChar = Smaller[(YDigit - 1)];
                        }
                        else {
                            YChar = '0';
                        }
                        Result = (TBcd.SubtractChars(XChar, YChar, ref Borrow) + Result);
                    }
                }
                if ((TBcd.CompareStrings(Result, "") == 0)) {
                    Result = "0";
                }
            }
            return Result;
        }
        
        private static void SubtractNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut) {
            TBcd.AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, true);
        }
        
        /// <summary>
        /// Returns 1 / D as decimal text by long division. The separator is removed from D, and
        /// ThisDec records where the quotient's separator belongs. "1" followed only by zeros needs
        /// no division: "100" gives "0.01". Otherwise NextDigit produces quotient digits, bringing
        /// down a zero each time, until the remainder is zero or 64 digits exist. Example: D "8"
        /// gives digits 1, 2, 5 from 10, 20, 40, so the result is "0.125".
        /// </summary>
        private static string ValueOverOne(string D) {
            short DecPos;
            short ThisDec;
            short OptiPos;
            string Result;
            string Remainder;
            string OptiVal;
            string Sep;
            Sep = SysUtils.DecimalSeparator;
            unchecked {
                DecPos = ((short)(Borland.Delphi.Units.System.Pos(Sep, D)));
            }
            if ((DecPos > 0)) {
                OptiVal = "10";
                unchecked {
                    ThisDec = ((short)((DecPos - 2)));
                }
                // D starts with the separator, as in ".05": its leading zeros are consumed, each
                // adding a zero to OptiVal and lowering ThisDec by one, so ".05" ends as "20".
                if ((ThisDec == -(1))) {
                    D = TBcd.CopyString(D, 2, (D.Length - 1));
                    while ((D[0] == '0')) {
                        OptiVal = (OptiVal + "0");
                        D = TBcd.CopyString(D, 2, (D.Length - 1));
                        unchecked {
                            ThisDec = ((short)((ThisDec - 1)));
                        }
                    }
                }
                else {
                    D = SysUtils.StringReplace(D, Sep, "", new TReplaceFlags());
                }
            }
            else {
                unchecked {
                    ThisDec = ((short)((D.Length - 1)));
                }
                OptiVal = "1";
            }
            // "1" or "1" followed by zeros: the reciprocal only moves the separator.
            if (((TBcd.CompareStrings(D, "1") == 0) 
                        || (TBcd.CompareStrings(D, ("1" 
                                        + Borland.Delphi.Units.System.StringOfChar('0', (D.Length - 1)))) 
                        == 0))) {
                unchecked {
                    OptiVal = TBcd.AdjustDecimalPosition(OptiVal, ((short)((ThisDec - 1))));
                }
            }
            else {
                // Result starts as "1", or "10" when D is larger, as the first partial dividend;
                // each later one is the remainder with a zero brought down.
                Result = "1";
                Remainder = Result;
                OptiPos = ((short)((Result.Length - 1)));
                Result = (Result + Borland.Delphi.Units.System.StringOfChar('0', OptiPos));
                if ((TBcd.CompareDigits(Result, D) < 0)) {
                    Result = (Result + "0");
                }
                OptiVal = "";
                // At most OptiPos + 64 quotient digits are produced, and OptiPos is 0 here, so a
                // reciprocal like 1/3 stops at 64 digits.
                while (((TBcd.CompareStrings(Remainder, "0") != 0) 
                            && (OptiVal.Length < (OptiPos + 64)))) {
                    OptiVal = (OptiVal + TBcd.NextDigit(Result, D, ref Remainder));
                    Result = (Remainder + "0");
                }
                OptiVal = TBcd.AdjustDecimalPosition(OptiVal, ThisDec);
            }
            return OptiVal;
        }
        
        /// <summary>
        /// Clears all 32 digit bytes; unless FractionOnly is set it also resets the precision to 10
        /// and the sign-and-scale byte to 2, positive with scale 2. The array must already be
        /// allocated. TryParse starts from this value, and it is what "", "0" and null yield.
        /// </summary>
        private static void ZeroBcd(ref TBcd Bcd, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool FractionOnly) {
            int I;
            if ((FractionOnly == false)) {
                Bcd.FPrecision = 10;
                Bcd.FSignSpecialPlaces = 2;
            }
            I = 0;
            do {
                Bcd.FFraction[I] = 0;
                I = unchecked((I + 1));
            }
            while ((I != 32));
        }
        
        /// <summary>
        /// Parses AValue with TryParse rules, then re-expresses it through Normalize at APrecision
        /// digits and AScale decimals, copying the 32 digit bytes into a freshly allocated array.
        /// Example: "12.5" with precision 6 and scale 2 is stored as digits 0,0,1,2,5,0, that is
        /// 0012.50.
        /// </summary>
        public TBcd(string AValue, ushort APrecision, ushort AScale) : 
                this() {
            TBcd Temp1;
            TBcd Temp;
            this.FFraction = new byte[32];
            Temp1 = new TBcd();
            Temp = new TBcd();
            Temp1 = TBcd.Parse(AValue);
            Temp1.Unique();
            Temp = Temp1.Normalize(APrecision, AScale);
            Temp.Unique();
            FPrecision = Temp.FPrecision;
            FSignSpecialPlaces = Temp.FSignSpecialPlaces;
            System.Array.Copy(Temp.FFraction, FFraction, 32);
        }
        
        public TBcd(Borland.Delphi.Currency AValue, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(32)] int APrecision, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(4)] int ADecimals) : 
                this() {
            int I;
            byte BVal;
            byte BVal2;
            Borland.Delphi.Currency CVal;
            this.FFraction = new byte[32];
            unchecked {
                FPrecision = ((byte)(APrecision));
                FSignSpecialPlaces = ((byte)(ADecimals));
            }
            I = 0;
            do {
                unchecked {
                    FFraction[I] = 0;
                }
                I = unchecked((I + 1));
            }
            while ((I != 32));
            if (!(AValue == ((Borland.Delphi.Currency)(0)))) {
                if ((AValue < ((Borland.Delphi.Currency)(0)))) {
                    unchecked {
                        CVal = -(AValue);
                    }
                }
                else {
                    unchecked {
                        CVal = AValue;
                    }
                }
                I = 0;
                // Precision is the property, already set from APrecision above, so the loop covers
                // every digit pair.
                while ((I < Precision)) {
                    unchecked {
                        BVal = TBcd.GetCurrencyDigit(ref CVal, ((APrecision - (ADecimals + I))));
                        BVal2 = TBcd.GetCurrencyDigit(ref CVal, ((APrecision - (ADecimals + (I + 1)))));
                    }
                    TBcd.PutTwoBcdDigits(BVal, BVal2, ref this, I);
                    unchecked {
                        I = ((I + 2));
                    }
                }
                if ((AValue < ((Borland.Delphi.Currency)(0)))) {
                    FSignSpecialPlaces = ((byte)(((FSignSpecialPlaces & 63) 
                                    | 128)));
                }
            }
        }
        
        /// <summary>
        /// Rebuilds a value from the 34-byte layout ToBytes writes: byte 0 is the precision, byte 1
        /// the sign and scale, bytes 2..33 the packed digits. Null or shorter input raises
        /// EConvertError, and bytes past the 34th are ignored.
        /// </summary>
        public static TBcd FromBytes(byte[] AValue) {
            TBcd ABcd;
            ABcd = new TBcd();
            ABcd.__Initialize__();
            if (((((AValue == null) ? 0 : AValue.Length)) < 34)) {
                throw new Borland.Delphi.EConvertError(Borland.Delphi.Units.System.LoadStr(typeof(DBConsts), "Borland.Vcl.DBConsts:SBufferNotBCD"));
            }
            unchecked {
                ABcd.FPrecision = AValue[0];
            }
            unchecked {
                ABcd.FSignSpecialPlaces = AValue[1];
            }
            System.Array.Copy(AValue, 2, ABcd.FFraction, 0, 32);
            return ABcd;
        }
        
        /// <summary>
        /// Writes 34 bytes: precision, sign-and-scale byte, then the 32 digit bytes; FromBytes
        /// reads the same layout.
        /// </summary>
        public static byte[] ToBytes(TBcd Value) {
            byte[] Result;
            int I;
            Result = new byte[34];
            unchecked {
                Result[0] = Value.FPrecision;
            }
            unchecked {
                Result[1] = Value.FSignSpecialPlaces;
            }
            {
                for (I = 0; (I <= 31); I = (I + 1)) {
                    unchecked {
                        Result[(I + 2)] = Value.FFraction[I];
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Converts an arbitrary object. Null gives Empty(), a TBcd is copied with its own array,
        /// and a DateTime goes through its OLE Automation date and the double conversion. Anything
        /// else becomes text through VariantHelper and is parsed; if Parse throws,
        /// op_Implicit(object) is tried, and it raises InvalidCastException when that text cannot
        /// be parsed either.
        /// </summary>
        public static TBcd FromObject(object AObject) {
            TBcd Temp;
            System.DateTime TempDate;
            Temp = new TBcd();
            Temp.__Initialize__();
            if ((AObject == null)) {
                Temp = TBcd.Empty();
                Temp.Unique();
            }
            else {
                if ((AObject is TBcd)) {
                    Temp = ((TBcd)(AObject));
                    Temp.Unique();
                }
                else {
                    if ((AObject is System.DateTime)) {
                        TempDate = ((System.DateTime)(AObject));
                        Temp = TempDate.ToOADate();
                        Temp.Unique();
                    }
                    else {
                        try {
                            Temp = TBcd.Parse(VariantHelper.op_Implicit(AObject));
                            Temp.Unique();
                        }
                        catch (System.Exception) {
                            Temp = TBcd.op_Implicit(((object)(VariantHelper.op_Implicit(AObject))));
                            Temp.Unique();
                        }
                    }
                }
            }
            return Temp;
        }
        
        /// <summary>
        /// Chooses the format section from the value: negative values take the negative section,
        /// IsZero values the zero section and all others the positive one. GetFormat falls back to
        /// the first section when the wanted one is absent.
        /// </summary>
        public string Format(string Format) {
            if (this.IsNegative()) {
                return TBcd.FormatOneBcd(TBcd.GetFormat(Format, TFormatSection.sectionNegative), this);
            }
            else {
                if (this.IsZero()) {
                    return TBcd.FormatOneBcd(TBcd.GetFormat(Format, TFormatSection.sectionZero), this);
                }
                else {
                    return TBcd.FormatOneBcd(TBcd.GetFormat(Format, TFormatSection.sectionPositive), this);
                }
            }
        }
        
        /// <summary>
        /// Compares with Empty() through Compare, so the result is true for any value Compare finds
        /// equal to it; ToString prints such values as "0".
        /// </summary>
        public bool IsEmpty() {
            return this == TBcd.Empty();
        }
        
        /// <summary>
        /// Returns a value with precision 0, sign-and-scale byte 0 and an allocated all-zero digit
        /// array.
        /// </summary>
        public static TBcd Empty() {
            TBcd EmptyBcd = new TBcd();
            EmptyBcd.__Initialize__();
            return EmptyBcd;
        }
        
        public bool IsNegative() {
            return (FSignSpecialPlaces & 128) != 0;
        }
        
        /// <summary>
        /// Re-expresses the value with APrecision digits and AScale decimals, keeping the sign.
        /// When both already match, a copy with its own array is returned. Otherwise digits shift
        /// right one nibble at a time until the precision reaches APrecision minus the scale
        /// change, which is then added to the precision. Example: 12.5 (0,1,2,5, scale 1) to
        /// precision 6 scale 2 ends as 0,0,1,2,5,0, while precision 4 scale 0 gives 0,0,1,2: 12,
        /// without rounding.
        /// </summary>
        public TBcd Normalize(ushort APrecision, ushort AScale) {
            TBcd Result;
            bool SavedIsNeg;
            short AdjScale;
            short CurrScale;
            Result = new TBcd();
            Result.__Initialize__();
            if (((FPrecision == APrecision) 
                        && ((ushort)((FSignSpecialPlaces & 63)) == AScale))) {
                Result = this;
                Result.Unique();
            }
            else {
                SavedIsNeg = (FSignSpecialPlaces & 128) != 0;
                unchecked {
                    CurrScale = ((short)(((FSignSpecialPlaces & 63))));
                    AdjScale = ((short)((AScale - CurrScale)));
                    Result.FPrecision = FPrecision;
                    System.Array.Copy(FFraction, Result.FFraction, 32);
                    Result.FSignSpecialPlaces = ((byte)(AScale));
                    while ((Result.FPrecision < (APrecision - AdjScale))) {
                        TBcd.MoveNibblesRight(ref Result, Result, 64);
                        Result.FPrecision = ((byte)((Result.FPrecision + 1)));
                    }
                    if (((Result.FPrecision < APrecision) 
                                || (AdjScale < 0))) {
                        Result.FPrecision = ((byte)((Result.FPrecision + AdjScale)));
                    }
                    // AScale replaced the whole byte above, so the saved sign bit is set again
                    // here.
                    if ((SavedIsNeg == true)) {
                        Result.FSignSpecialPlaces = ((byte)(((Result.FSignSpecialPlaces & 63) 
                                        | 128)));
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Rounds number text to Position decimals. Text with no separator, or with no more than
        /// Position decimals, comes back unchanged. A leading minus is set aside and put back. If
        /// the first dropped digit is below '5' the text is cut; otherwise CalcDecPos increments
        /// the digit before it, and a carry out of a '9' moves left past the separator, prefixing
        /// '1' if it leaves the front. Examples: "3.14159" at 2 gives "3.14"; "2.675" at 2 gives
        /// "2.68".
        /// </summary>
        public static string RoundAt(string Value, short Position) {
            ez Env;
            Env = new ez();
            bool Carry;
            char CurChar;
            short DecPos;
            short NumDecs;
            string LValue;
            short I;
            short J;
            short Stop;
            string Sep;
            short DotLen;
            unchecked {
                Sep = SysUtils.DecimalSeparator;
                DotLen = ((short)(Sep.Length));
            }
            if ((Value[0] == '-')) {
                Env.Result = TBcd.CopyString(Value, 2, int.MaxValue);
                LValue = "-";
            }
            else {
                Env.Result = Value;
                LValue = "";
            }
            unchecked {
                DecPos = ((short)(Borland.Delphi.Units.System.Pos(Sep, Env.Result)));
            }
            if ((DecPos > 0)) {
                string tmp0 = Env.Result;
                int tmp1 = (tmp0.Length - ((DecPos + DotLen) - 1));
                unchecked { NumDecs = ((short)((tmp1))); }
            }
            else {
                NumDecs = 0;
            }
            if ((((DecPos == 0) 
                        || (NumDecs <= Position)) == true)) {
                Env.Result = Value;
            }
            else {
                // For a one-character separator, Env.Result[DecPos + Position] is the first digit
                // after the kept decimals.
                if ((Env.Result[((DecPos 
                            + (Position + 1)) - 1)] < '5')) {
                    if ((Position == 0)) {
                        Env.Result = ((LValue 
                                    + TBcd.CopyString(Env.Result, DotLen, ((DecPos + (Position - 1))))));
                    }
                    else {
                        Env.Result = ((LValue 
                                    + TBcd.CopyString(Env.Result, DotLen, ((DecPos + Position)))));
                    }
                }
                else {
                    Carry = false;
                    I = 1;
                    Stop = ((short)((DecPos + (DotLen + Position))));
                    // For every position from the last character back to the first dropped digit,
                    // a digit of 5 or more, or a pending carry, increments the character to its
                    // left.
                    for (J = ((short)((DecPos + NumDecs))); (J >= Stop); J = ((short)((J - 1))))
                        {
                            CurChar = Env.Result[(J - 1)];
                            I = ((short)((J - 1)));
                            if ((TBcd.IsDecimalSeparator(Env.Result, Sep, I) == true)) {
                                I = ((short)((I - DotLen)));
                                Position = ((short)((Position - DotLen)));
                            }
                            if ((((CurChar >= '5') 
                                        || Carry) == true)) {
                                    TBcd.CalcDecPos(ref Env, I, ref Carry);
                                }
                        }
                    // A remaining carry keeps moving left and skips the separator; each step at or
                    // right of the separator shortens the kept length by one.
                    while ((Carry != false)) {
                        if ((I >= DecPos)) {
                            Position = ((short)((Position - 1)));
                        }
                        I = ((short)((I - 1)));
                        if ((I == 0)) {
                            break;
                        }
                        if ((TBcd.IsDecimalSeparator(Env.Result, Sep, I) == false)) {
                                TBcd.CalcDecPos(ref Env, I, ref Carry);
                            }
                    }
                    if ((Carry == true)) {
                        Env.Result = ((LValue 
                                    + ("1" + TBcd.CopyString(Env.Result, 1, ((DecPos + Position))))));
                    }
                    else {
                        Env.Result = ((LValue 
                                    + TBcd.CopyString(Env.Result, 1, ((DecPos + Position)))));
                    }
                }
            }
            return Env.Result;
        }
        
        public ushort Scale() {
            return ((ushort)((FSignSpecialPlaces & 63)));
        }
        
        /// <summary>
        /// Integer places, precision minus scale: 4 for 0012.50 stored with precision 6 and scale
        /// 2.
        /// </summary>
        public ushort SignificantDigits() {
            unchecked {
                return ((ushort)((FPrecision - Scale())));
            }
        }
        
        /// <summary>
        /// Divides two decimal strings and parses the quotient. A divisor of "0" or "" raises
        /// EBcdDivByZero here, and other zero forms such as "0.0" are caught by InternalDivide
        /// unless the dividend is "" or "0". Leading minus signs are removed and counted, and the
        /// result is negative only for exactly one. Dec comes from a freshly zeroed struct whose
        /// scale bits are 0, so the quotient is rounded to 10 decimal places: 1 / 3 gives
        /// 0.3333333333.
        /// </summary>
        public static TBcd StringDivide(string Left, string Right) {
            TBcd Result;
            byte Dec;
            string A;
            string B;
            int Neg;
            Neg = 0;
            if ((TBcd.CompareStrings(Right, "0") == 0) || ( 
                TBcd.CompareStrings(Right, "") == 0)) {
                TBcd.BcdDivZeroError();
            }
            Result = new TBcd();
            unchecked {
                Dec = ((byte)(((Result.FSignSpecialPlaces & 63) + 10)));
            }
            if ((Left[0] == '-')) {
                unchecked {
                    ++Neg;
                    A = ((Left.Substring(1, (Left.Length - 1))));
                }
            }
            else {
                A = Left;
            }
            if ((Right[0] == '-')) {
                unchecked {
                    ++Neg;
                    B = ((Right.Substring(1, (Right.Length - 1))));
                }
            }
            else {
                B = Right;
            }
            unchecked {
                A = TBcd.RoundAt(TBcd.InternalDivide(A, B), ((short)(Dec)));
            }
            Result = TBcd.Parse(A);
            Result.Unique();
            if ((Neg % 2 != 0)) {
                Result.FSignSpecialPlaces = ((byte)(((Result.FSignSpecialPlaces & 63) 
                                | 128)));
            }
            return Result;
        }
        
        /// <summary>
        /// Multiplies two decimal strings and parses the product. One leading '-' per operand is
        /// removed and counted, and the product is negative only when exactly one operand had one.
        /// Both strings need at least one character, since the first character is read
        /// unconditionally. Example: "-2.5" × "1.25" multiplies to "3.125" and then sets the sign,
        /// giving -3.125.
        /// </summary>
        public static TBcd StringMultiply(string Left, string Right) {
            TBcd Result;
            string A;
            string B;
            int Neg;
            Neg = 0;
            if ((Left[0] == '-')) {
                unchecked {
                    ++Neg;
                    A = ((Left.Substring(1, (Left.Length - 1))));
                }
            }
            else {
                A = Left;
            }
            if ((Right[0] == '-')) {
                unchecked {
                    ++Neg;
                    B = ((Right.Substring(1, (Right.Length - 1))));
                }
            }
            else {
                B = Right;
            }
            Result = TBcd.Parse(TBcd.InternalMultiply(A, B));
            Result.Unique();
            if ((Neg % 2 != 0)) {
                Result.FSignSpecialPlaces = ((byte)(((Result.FSignSpecialPlaces & 63) 
                                | 128)));
            }
            return Result;
        }
        
        /// <summary>
        /// Converts to Int64 through the text form. With Truncate set and a non-zero scale,
        /// Normalize to scale 0 drops the fractional digits without rounding, so 12.5 and -12.5
        /// give 12 and -12. Without Truncate the text still carries any fractional digits when
        /// StrToInt64 reads it.
        /// </summary>
        public static long ToInt64(TBcd AValue, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool Truncate) {
            long Result;
            TBcd TempBcd;
            if (((Truncate == true) 
                        && (AValue.Scale() > 0))) {
                TempBcd = AValue.Normalize(AValue.FPrecision, 0);
                TempBcd.Unique();
            }
            else {
                TempBcd = AValue;
                TempBcd.Unique();
            }
            Result = SysUtils.StrToInt64(TempBcd.ToString());
            return Result;
        }
        
        /// <summary>
        /// Raw byte Index of the digit array, holding two packed digits rather than one; Index runs
        /// 0..31.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Fraction")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte this[int Index] {
            get {
                return FFraction[Index];
            }
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte Precision {
            get {
                return FPrecision;
            }
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte SignSpecialPlaces {
            get {
                return FSignSpecialPlaces;
            }
        }
        
        public static TBcd Parse(string AText) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(AText, null);
            Result.Unique();
            return Result;
        }
        
        /// <summary>
        /// AProvider is ignored; TryParse reads the separator from SysUtils, and rejected text
        /// raises EBcdException naming that text.
        /// </summary>
        public static TBcd Parse(string AText, IFormatProvider AProvider) {
            TBcd Result;
            Result = new TBcd();
            Result.__Initialize__();
            if ((TBcd.TryParse(AText, ref Result) == false)) {
                TBcd.BcdErrorFmt(Borland.Delphi.Units.System.LoadStr(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidBcdValue"), AText);
            }
            return Result;
        }
        
        /// <summary>
        /// Parses AValue into Bcd and returns false only when InvalidBcdString rejects the text;
        /// null, "" and "0" give ZeroBcd's zero. Otherwise leading zeros, signs, spaces and a few
        /// control characters are skipped, with '-' making the value negative. Trailing blanks are
        /// trimmed, the separator removed, and a '0' prepended when needed for an even digit count.
        /// Example: "12.5" becomes "0125", precision 4 and scale 1; "-12.5" adds the sign bit.
        /// </summary>
        public static bool TryParse(string AValue, ref TBcd Bcd) {
            ushort I;
            ushort Len;
            short DecPos;
            bool Negative;
            string TempStr;
            bool Result;
            byte LDigit;
            byte RDigit;
            char Ch;
            string Sep;
            Sep = SysUtils.DecimalSeparator;
            // ZeroBcd writes into Bcd's array, so callers pass a value prepared with
            // __Initialize__.
            TBcd.ZeroBcd(ref Bcd, false);
            if ((TBcd.InvalidBcdString(AValue) == true)) {
                Result = false;
            }
            else {
                if (((TBcd.CompareStrings(AValue, "0") == 0) 
                            || (TBcd.CompareStrings(AValue, "") == 0))) {
                    Result = true;
                }
                else {
                    Result = true;
                    Negative = false;
                    unchecked {
                        DecPos = ((short)((Borland.Delphi.Units.System.Pos(Sep, AValue))));
                    }
                    if ((DecPos == 0)) {
                        DecPos = -1;
                    }
                    unchecked {
                        Len = ((ushort)((AValue.Length)));
                    }
                    I = 1;
                    while ((I <= Len)) {
                        Ch = AValue[(I - 1)];
                        // These characters are skipped before the first significant digit; each
                        // skipped character also moves a positive DecPos one place left so it
                        // stays relative to the remaining text.
                        if (((Ch != '\u0006') 
                                    && (Ch != '\n') 
                                    && (Ch != '\r') 
                                    && (Ch != '\u000e') 
                                    && (Ch != ' ') 
                                    && (Ch != '+') 
                                    && (Ch != '-') 
                                    && (Ch != '0'))) {
                            break;
                        }
                        if ((Ch == '-')) {
                            Negative = true;
                        }
                        unchecked {
                            I = ((ushort)((I + 1)));
                        }
                        if ((DecPos > 0)) {
                            unchecked {
                                DecPos = ((short)((DecPos - 1)));
                            }
                        }
                    }
                    unchecked {
                        Len = ((ushort)((((Len + 1) - I))));
                    }
                    TempStr = TBcd.CopyString(AValue, I, Len);
                    // When every character was skipped, as in "00" or "-0", the zero from ZeroBcd
                    // is kept and no sign is set.
                    if (((Len != 0) 
                                && ((TBcd.CompareStrings(AValue, "0") != 0) 
                                && (TBcd.CompareStrings(AValue, "") != 0)))) {
                        I = Len;
                        // Trailing spaces, line breaks and the same control characters are trimmed
                        // from the end.
                        while (((TempStr[(I - 1)] == '\u0006') 
                                    || (TempStr[(I - 1)] == '\n') 
                                    || (TempStr[(I - 1)] == '\r') 
                                    || (TempStr[(I - 1)] == '\u000e') 
                                    || (TempStr[(I - 1)] == ' '))) {
                            unchecked {
                                I = ((ushort)((I - 1)));
                            }
                        }
                        if ((I != Len)) {
                            TempStr = TempStr.Substring(0, I);
                            Len = I;
                        }
                        // More than 64 characters are cut to 64 when the separator lies within the
                        // first 64 positions; otherwise BcdError raises the overflow message.
                        if ((Len > 64)) {
                            if ((((DecPos >= 0) 
                                        && (DecPos <= 64)) == true)) {
                                Len = 64;
                            }
                            else {
                                TBcd.BcdError(Borland.Delphi.Units.System.LoadStr(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
                            }
                        }
                        if ((Len > 0)) {
                            unchecked {
                                if ((DecPos > 0)) {
                                    // With the separator removed, DecPos becomes the count of
                                    // digits before it.
                                    TempStr = SysUtils.StringReplace(TempStr, Sep, "", new TReplaceFlags());
                                    Len = ((ushort)((Len - 1)));
                                    DecPos = ((short)((DecPos - 1)));
                                }
                                // An odd digit count gets a leading '0' so digits fill whole
                                // bytes, and the integer count grows with it.
                                if (((TempStr.Length % 2) == 1)) {
                                    TempStr = ("0" + TempStr);
                                    Len = ((ushort)((Len + 1)));
                                    if ((DecPos >= 0)) {
                                        DecPos = ((short)((DecPos + 1)));
                                    }
                                }
                            }
                            I = 1;
                            while ((I <= Len)) {
                                unchecked {
                                    LDigit = ((byte)((TempStr[(I - 1)] - '0')));
                                    RDigit = ((byte)((TempStr[I] - '0')));
                                    RDigit = ((byte)((RDigit & 15)));
                                    TBcd.PutTwoBcdDigits(LDigit, RDigit, ref Bcd, ((I - 1)));
                                    I = ((ushort)((I + 2)));
                                }
                            }
                            unchecked {
                                // Scale is Len minus the integer count in DecPos: "0125" with
                                // DecPos 3 has scale 1; no separator means scale 0.
                                Bcd.FPrecision = ((byte)(Len));
                                if ((DecPos >= 0)) {
                                    Bcd.FSignSpecialPlaces = ((byte)((Len - DecPos)));
                                }
                                else {
                                    Bcd.FSignSpecialPlaces = 0;
                                }
                            }
                        }
                        else {
                            Bcd.FPrecision = 10;
                            Bcd.FSignSpecialPlaces = 2;
                        }
                        if ((Negative == true)) {
                            unchecked {
                                Bcd.FSignSpecialPlaces = ((byte)(((Bcd.FSignSpecialPlaces & 63) 
                                                | 128)));
                            }
                        }
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Same text as ToString(null); the provider plays no part.
        /// </summary>
        public override string ToString() {
            return this.ToString(((IFormatProvider)(null)));
        }
        
        /// <summary>
        /// Starts from the general text and converts it for ffCurrency, ffFixed or ffNumber.
        /// ffExponent raises an error, and any other format returns the general text. APrecision
        /// has no effect on the result.
        /// </summary>
        public string ToString(TFloatFormat Format, int APrecision, int ADigits) {
            string Result;
            Result = TBcd.BcdGeneralFormat(this, APrecision, ADigits);
            switch (((TFloatFormat)(Format))) {
                case TFloatFormat.ffCurrency:
                    Result = TBcd.BcdCurrencyFormat(this, Result, APrecision, ADigits);
                    break;
                case TFloatFormat.ffExponent:
                    Result = TBcd.BcdScientificFormat(this, APrecision, ADigits);
                    break;
                case TFloatFormat.ffFixed:
                case TFloatFormat.ffNumber:
                    Result = TBcd.BcdFixedOrNumberFormat(Result, Format, APrecision, ADigits);
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// Orders two values, returning negative, zero or positive. Differing sign bits decide at
        /// once, the negative one being smaller. With equal signs, the SignificantIntDigits counts
        /// are compared first, the larger count ranking higher. Equal counts lead to a digit
        /// comparison after NormalizeBcdPair with no extra digits. The digit comparison can return
        /// values other than -1 and 1, such as 4.
        /// </summary>
        public static int Compare(TBcd Left, TBcd Right) {
            sbyte LeftSigDigits;
            sbyte RightSigDigits;
            bool Negue;
            int Result;
            TBcd BcdOut1;
            TBcd BcdOut2;
            BcdOut1 = new TBcd();
            BcdOut2 = new TBcd();
            if ((((Left.FSignSpecialPlaces & 128) == (Right.FSignSpecialPlaces & 128)) == false)) {
                if (((Left.FSignSpecialPlaces & 128) != 0)) {
                    Result = -(1);
                }
                else {
                    Result = 1;
                }
            }
            else {
                Negue = (Left.FSignSpecialPlaces & 128) != 0;
                unchecked {
                    LeftSigDigits = unchecked(((sbyte)(TBcd.SignificantIntDigits(Left, ((ushort)((Left.FPrecision - (Left.FSignSpecialPlaces & 63))))))));
                    RightSigDigits = unchecked(((sbyte)(TBcd.SignificantIntDigits(Right, ((ushort)((Right.FPrecision - (Right.FSignSpecialPlaces & 63))))))));
                }
                if ((LeftSigDigits != RightSigDigits)) {
                    if ((LeftSigDigits > RightSigDigits)) {
                        Result = 1;
                    }
                    else {
                        Result = -(1);
                    }
                }
                else {
                    TBcd.NormalizeBcdPair(Left, Right, ref BcdOut1, ref BcdOut2, 0);
                    Result = TBcd.CompareNormalizedFractions(BcdOut1, BcdOut2, BcdOut1.FPrecision, BcdOut2.FPrecision);
                }
                // Both values are negative, so the magnitude result is negated.
                if ((Negue == true)) {
                    unchecked {
                        Result = 0 - Result;
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Both Equals forms go through operator ==, which uses Compare; an argument that is not a
        /// TBcd is never equal.
        /// </summary>
        public static bool Equals(TBcd Left, TBcd Right) {
            return Left == Right;
        }
        
        public override bool Equals(object AValue) {
            bool Result;
            if ((AValue is TBcd)) {
                Result = (this == ((TBcd)(AValue)));
            }
            else {
                Result = false;
            }
            return Result;
        }
        
        /// <summary>
        /// Adds two values. NormalizeBcdPair aligns them with one spare leading digit for a carry,
        /// and the result takes the common precision and Left's sign with the common scale. Equal
        /// signs add the digits. Different signs subtract the smaller magnitude from the larger and
        /// flip the sign when Right's is larger. Example: 12.5 + 3.25 aligns to 00012.50 and
        /// 00003.25 and gives 00015.75, while 3.25 + -12.5 gives -9.25.
        /// </summary>
        public static TBcd operator +(TBcd Left, TBcd Right) {
            ushort CommonPrecision;
            ushort CommonScale;
            bool NegLeft;
            bool NegRight;
            TBcd Temp;
            TBcd BcdOut1;
            TBcd BcdOut2;
            int LeftSigDigits;
            int RightSigDigits;
            BcdOut1 = new TBcd();
            BcdOut2 = new TBcd();
            Temp = new TBcd();
            Temp.__Initialize__();
            TBcd.NormalizeBcdPair(Left, Right, ref BcdOut1, ref BcdOut2, 1);
            unchecked {
                CommonPrecision = BcdOut1.FPrecision;
            }
            CommonScale = BcdOut1.FSignSpecialPlaces;
            unchecked {
                NegLeft = (Left.FSignSpecialPlaces & 128) != 0;
                NegRight = (Right.FSignSpecialPlaces & 128) != 0;
                Temp.FPrecision = ((byte)((uint)(CommonPrecision)));
            }
            if (((NegLeft == NegRight) 
                        || ((uint)(BcdOut1.FSignSpecialPlaces & 63)) >= (BcdOut2.FSignSpecialPlaces & 63))) {
                unchecked {
                    Temp.FSignSpecialPlaces = ((byte)((uint)(CommonScale)));
                }
            }
            else {
                unchecked {
                    Temp.FSignSpecialPlaces = ReverseNegative((byte)((uint)(CommonScale)));
                }
            }
            TBcd.ZeroBcd(ref Temp, true);
            if ((NegLeft == NegRight)) {
                TBcd.AddNormalizedFractions(BcdOut1, BcdOut2, ref Temp);
            }
            else {
                unchecked {
                    LeftSigDigits = ((int)(TBcd.SignificantIntDigits(BcdOut1, CommonPrecision)));
                    RightSigDigits = ((int)(TBcd.SignificantIntDigits(BcdOut2, CommonPrecision)));
                }
                if ((LeftSigDigits > RightSigDigits)) {
                    TBcd.SubtractNormalizedFractions(BcdOut1, BcdOut2, ref Temp);
                }
                else {
                    if ((RightSigDigits > LeftSigDigits)) {
                        TBcd.SubtractNormalizedFractions(BcdOut2, BcdOut1, ref Temp);
                        Temp.FSignSpecialPlaces = ReverseNegative(Temp.FSignSpecialPlaces);
                    }
                    else {
                        // Equal counts: the full digit comparison decides the order of
                        // subtraction; equal magnitudes give zero carrying Left's sign.
                        if ((TBcd.CompareNormalizedFractions(BcdOut1, BcdOut2, ((short)(CommonPrecision)), ((short)(CommonPrecision))) >= 0)) {
                            TBcd.SubtractNormalizedFractions(BcdOut1, BcdOut2, ref Temp);
                        }
                        else {
                            TBcd.SubtractNormalizedFractions(BcdOut2, BcdOut1, ref Temp);
                            Temp.FSignSpecialPlaces = ReverseNegative(Temp.FSignSpecialPlaces);
                        }
                    }
                }
            }
            return Temp;
        }
        
        /// <summary>
        /// Subtracts by adding Left to a copy of Right whose sign bit is flipped.
        /// </summary>
        public static TBcd operator -(TBcd Left, TBcd Right) {
            TBcd Temp1;
            TBcd Temp2;
            Temp1 = new TBcd();
            Temp2 = new TBcd();
            Temp2 = Right;
            Temp2.Unique();
            Temp2.FSignSpecialPlaces = ReverseNegative(Temp2.FSignSpecialPlaces);
            Temp1 = Left + Temp2;
            Temp1.Unique();
            return Temp1;
        }
        
        /// <summary>
        /// Multiplies through the text of both operands (ToString, then StringMultiply), so the
        /// product's precision and scale come from parsing the resulting text.
        /// </summary>
        public static TBcd operator *(TBcd Left, TBcd Right) {
            TBcd Temp;
            Temp = new TBcd();
            Temp = TBcd.StringMultiply(Left.ToString(), Right.ToString());
            Temp.Unique();
            return Temp;
        }
        
        /// <summary>
        /// The double is written by SysUtils.FloatToStrF in general format with 15 significant
        /// digits, then multiplied as text.
        /// </summary>
        public static TBcd operator *(TBcd Left, double Right) {
            TBcd Temp;
            string R;
            Temp = new TBcd();
            R = SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0);
            Temp = TBcd.StringMultiply(Left.ToString(), R);
            Temp.Unique();
            return Temp;
        }
        
        /// <summary>
        /// Right is used directly as decimal text in the SysUtils format.
        /// </summary>
        public static TBcd operator *(TBcd Left, string Right) {
            TBcd Temp1;
            Temp1 = new TBcd();
            Temp1 = TBcd.StringMultiply(Left.ToString(), Right);
            Temp1.Unique();
            return Temp1;
        }
        
        /// <summary>
        /// Divides through the text of both operands with StringDivide, so the quotient is rounded
        /// to 10 decimal places.
        /// </summary>
        public static TBcd operator /(TBcd Left, TBcd Right) {
            TBcd Temp;
            Temp = new TBcd();
            Temp = TBcd.StringDivide(Left.ToString(), Right.ToString());
            Temp.Unique();
            return Temp;
        }
        
        /// <summary>
        /// The double divisor is written with 15 significant digits in general format before
        /// dividing as text.
        /// </summary>
        public static TBcd operator /(TBcd Left, double Right) {
            TBcd Temp;
            string R;
            Temp = new TBcd();
            R = SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0);
            Temp = TBcd.StringDivide(Left.ToString(), R);
            Temp.Unique();
            return Temp;
        }
        
        public static TBcd operator /(TBcd Left, string Right) {
            TBcd Temp1;
            Temp1 = new TBcd();
            Temp1 = TBcd.StringDivide(Left.ToString(), Right);
            Temp1.Unique();
            return Temp1;
        }
        
        /// <summary>
        /// Integer division: the quotient from /, rounded to 10 places, is truncated by ToInt64 and
        /// must fit Int32. Adding 2^31 maps the Int32 range onto 0..2^32-1, and the ulong cast
        /// turns anything below it into a huge number. One comparison therefore catches both ends:
        /// -2147483649 becomes -1, which as ulong exceeds the limit and raises ERangeError.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static int op_IntDivide(TBcd Left, TBcd Right) {
            int Result;
            long Temp;
            Temp = TBcd.ToInt64(Left / Right, true);
            if ((((ulong)((Temp + 2147483648))) > 4294967295)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((int)(Temp));
            }
            return Result;
        }
        
        /// <summary>
        /// Returns a copy with its own array and the sign bit flipped through ReverseNegative.
        /// </summary>
        public static TBcd operator -(TBcd Value) {
            TBcd Result;
            Result = new TBcd();
            unchecked {
                Result = Value;
                Result.Unique();
                Result.FSignSpecialPlaces = ReverseNegative(Result.FSignSpecialPlaces);
            }
            return Result;
        }
        
        /// <summary>
        /// All six comparison operators delegate to Compare.
        /// </summary>
        public static bool operator ==(TBcd Left, TBcd Right) {
            return (TBcd.Compare(Left, Right) == 0);
        }
        
        public static bool operator !=(TBcd Left, TBcd Right) {
            return !(TBcd.Compare(Left, Right) == 0);
        }
        
        public static bool operator <(TBcd Left, TBcd Right) {
            return TBcd.Compare(Left, Right) < 0;
        }
        
        public static bool operator <=(TBcd Left, TBcd Right) {
            return TBcd.Compare(Left, Right) <= 0;
        }
        
        public static bool operator >(TBcd Left, TBcd Right) {
            return TBcd.Compare(Left, Right) > 0;
        }
        
        public static bool operator >=(TBcd Left, TBcd Right) {
            return TBcd.Compare(Left, Right) >= 0;
        }
        
        /// <summary>
        /// Uses the Currency constructor with 32 digits and 4 decimals.
        /// </summary>
        public static implicit operator TBcd(Borland.Delphi.Currency AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = new TBcd(AValue, 32, 4);
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(double AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(AValue.ToString("0." + new string('#', 64)));
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(int AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(((int)(AValue)).ToString());
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(long AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(((long)(AValue)).ToString());
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(ushort AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(((ushort)(AValue)).ToString());
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(uint AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(((uint)(AValue)).ToString());
            Result.Unique();
            return Result;
        }
        
        public static implicit operator TBcd(ulong AValue) {
            TBcd Result;
            Result = new TBcd();
            Result = TBcd.Parse(((ulong)(AValue)).ToString());
            Result.Unique();
            return Result;
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static TBcd op_Implicit(object AValue) {
            object Boxed;
            TBcd Result;
            Result = new TBcd();
            Result.__Initialize__();
            Boxed = AValue;
            if ((Boxed is TBcd)) {
                Result = ((TBcd)(Boxed));
                Result.Unique();
            }
            else {
                if ((TBcd.TryParse(VariantHelper.op_Implicit(AValue), ref Result) == false)) {
                    throw new System.InvalidCastException();
                }
            }
            return Result;
        }
        
        public static implicit operator double(TBcd AValue) {
            double Result;
            Result = SysUtils.StrToFloat(AValue.ToString());
            return Result;
        }
        
        public static implicit operator Borland.Delphi.Currency(TBcd AValue) {
            byte currentChar;
            int I;
            int Stop;
            int Precision;
            Borland.Delphi.Currency Result;
            bool Neg;
            Result = ((Borland.Delphi.Currency)(0));
            Neg = (AValue.FSignSpecialPlaces & 128) != 0;
            unchecked {
                Precision = ((AValue.FSignSpecialPlaces & 63));
            }
            I = 0;
            while (((I) <= (AValue.FPrecision - 1))) {
                currentChar = TBcd.GetBcdDigit(AValue, I);
                if ((currentChar != 0)) {
                    Result = (Result + TBcd.PutCurrencyDigit(currentChar, ((AValue.FPrecision - (Precision + I)))));
                }
                ++I;
            }
            if ((Precision > 4)) {
                currentChar = TBcd.GetBcdDigit(AValue, (4 + (AValue.FPrecision - Precision)));
                if ((currentChar >= 5)) {
                    if ((currentChar > 5)) {
                        Result = (Result + ((Borland.Delphi.Currency)(0.0001)));
                    }
                    else {
                        Stop = (AValue.FPrecision - 1);
                        for (I = (5 + (AValue.FPrecision - Precision)); (I <= Stop); I++) {
                            if (!(TBcd.GetBcdDigit(AValue, I) == 0)) {
                                Result = (Result + ((Borland.Delphi.Currency)(0.0001)));
                                break;
                            }
                        }
                    }
                }
            }
            if ((Neg == true)) {
                Result = -(Result);
            }
            return Result;
        }

        public int CompareTo(object Right) {
            TBcd BcdRight;
            int Result;
            BcdRight = new TBcd();
            if ((Right is TBcd)) {
                BcdRight = ((TBcd)(Right));
                BcdRight.Unique();
            }
            else {
                BcdRight = ((TBcd)(TBcd.FromObject(Right)));
                BcdRight.Unique();
            }
            Result = TBcd.Compare(this, BcdRight);
            return Result;
        }
        
        public System.TypeCode GetTypeCode() {
            return TypeCode.Object;
        }
        
        public bool ToBoolean(IFormatProvider AProvider) {
            bool Result;
            Result = (this.IsZero() == false);
            return Result;
        }
        
        public byte ToByte(IFormatProvider AProvider) {
            long LResult;
            byte Result;
            LResult = this.ToInt64(AProvider);
            if ((((ulong)(LResult)) > 255)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((byte)(LResult));
            }
            return Result;
        }
        
        public char ToChar(IFormatProvider AProvider) {
            char Result;
            Result = ToString(AProvider)[(1 - 1)];
            return Result;
        }
        
        public System.DateTime ToDateTime(IFormatProvider AProvider) {
            System.DateTime Result;
            Result = System.DateTime.FromOADate(this);
            return Result;
        }
        
        public decimal ToDecimal(IFormatProvider AProvider) {
            decimal Result;
            Result = decimal.Parse(ToString(AProvider));
            return Result;
        }
        
        public double ToDouble(IFormatProvider AProvider) {
            double Result;
            Result = this;
            return Result;
        }
        
        public short ToInt16(IFormatProvider AProvider) {
            long LResult;
            short Result;
            LResult = this.ToInt64(AProvider);
            if ((((ulong)((LResult + 32768))) > 65535)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((short)(LResult));
            }
            return Result;
        }
        
        public int ToInt32(IFormatProvider AProvider) {
            long LResult;
            int Result;
            LResult = this.ToInt64(AProvider);
            if ((((ulong)((LResult + 2147483648))) > 4294967295)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((int)(LResult));
            }
            return Result;
        }
        
        public long ToInt64(IFormatProvider AProvider) {
            long Result;
            Result = TBcd.ToInt64(this, true);
            return Result;
        }
        
        public sbyte ToSByte(IFormatProvider AProvider) {
            long LResult;
            sbyte Result;
            LResult = this.ToInt64(AProvider);
            if ((((ulong)((LResult + 128))) > 255)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((sbyte)(LResult));
            }
            return Result;
        }
        
        public float ToSingle(IFormatProvider AProvider) {
            float Result;
            double DVal;
            DVal = this;
            Result = ((float)(DVal));
            if ((float.IsInfinity(Result) || float.IsNaN(Result))) throw new System.OverflowException();
            return Result;
        }
        
        public string ToString(IFormatProvider AProvider) {
            int I;
            char Digit;
            short SplitPoint;
            int Stop;
            bool Neg;
            string Sep;
            string Result = default(string);
            if ((this.IsEmpty() == true)) {
                Result = "0";
            }
            else {
                if (((FPrecision == 0) 
                            || (FPrecision > 64))) {
                    TBcd.OverflowError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
                }
                else {
                    Sep = SysUtils.DecimalSeparator;
                    Neg = (FSignSpecialPlaces & 128) != 0;
                    unchecked {
                        SplitPoint = ((short)((FPrecision - (FSignSpecialPlaces & 63))));
                    }
                    Result = "";
                    I = 0;
                    unchecked {
                        Stop = ((FPrecision - 1));
                    }
                    while ((I <= Stop)) {
                        if ((I == SplitPoint)) {
                            if ((I == 0)) {
                                Result = ("0" + Sep);
                            }
                            else {
                                Result = (Result + Sep);
                            }
                        }
                        Digit = ((char)((TBcd.GetBcdDigit(this, I) + '0')));
                        if (((TBcd.CompareStrings(Result, "") != 0) 
                                    || ((Digit != '0') 
                                    || (I >= SplitPoint)))) {
                            Result = Result + Digit;
                        }
                        unchecked {
                            I = ((I + 1));
                        }
                    }
                    if ((SplitPoint < FPrecision)) {
                        while ((Result[(Result.Length - 1)] == '0')) {
                            Result = TBcd.CopyString(Result, 1, ((Result.Length - 1)));
                        }
                        if ((TBcd.IsDecimalSeparator(Result, Sep, ((short)(Result.Length))) == true)) {
                            unchecked {
                                Result = TBcd.CopyString(Result, 1, ((Result.Length - Sep.Length)));
                            }
                        }
                    }
                    if ((TBcd.CompareStrings(Result, "") == 0)) {
                        Result = "0";
                    }
                    else {
                        if ((Neg == true)) {
                            Result = ("-" + Result);
                        }
                    }
                }
            }
            return Result;
        }
        
        public object ToType(System.Type AType, IFormatProvider AProvider) {
            object Result = this;
            switch (System.Type.GetTypeCode(AType)) {
                case System.TypeCode.Boolean:
                    Result = this.ToBoolean(AProvider);
                    break;
                case System.TypeCode.Byte:
                    Result = this.ToByte(AProvider);
                    break;
                case System.TypeCode.Char:
                    Result = this.ToChar(AProvider);
                    break;
                case System.TypeCode.DateTime:
                    Result = this.ToDateTime(AProvider);
                    break;
                case System.TypeCode.Decimal:
                    Result = this.ToDecimal(AProvider);
                    break;
                case System.TypeCode.Double:
                    Result = this.ToDouble(AProvider);
                    break;
                case System.TypeCode.Empty:
                    Result = null;
                    break;
                case System.TypeCode.Int16:
                    Result = this.ToInt16(AProvider);
                    break;
                case System.TypeCode.Int32:
                    Result = this.ToInt32(AProvider);
                    break;
                case System.TypeCode.Int64:
                    Result = this.ToInt64(AProvider);
                    break;
                case System.TypeCode.SByte:
                    Result = this.ToSByte(AProvider);
                    break;
                case System.TypeCode.Single:
                    Result = this.ToSingle(AProvider);
                    break;
                case System.TypeCode.String:
                    Result = this.ToString(AProvider);
                    break;
                case System.TypeCode.UInt16:
                    Result = this.ToUInt16(AProvider);
                    break;
                case System.TypeCode.UInt32:
                    Result = this.ToUInt32(AProvider);
                    break;
                case System.TypeCode.UInt64:
                    Result = this.ToUInt64(AProvider);
                    break;
                case System.TypeCode.Object:
                    if (AType.IsInstanceOfType(this) == false) {
                        throw new System.InvalidCastException();
                    }
                    break;
                default:
                    throw new System.InvalidCastException();
            }
            return Result;
        }
        
        public ushort ToUInt16(IFormatProvider AProvider) {
            int Value;
            ushort Result;
            Value = this.ToInt32(AProvider);
            if ((((uint)(Value)) > 65535)) {
                throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
            }
            unchecked {
                Result = ((ushort)(Value));
            }
            return Result;
        }
        
        public uint ToUInt32(IFormatProvider AProvider) {
            long Value;
            uint Result;
            Value = this.ToInt64(AProvider);
            unchecked {
                if ((((ulong)(Value)) > 4294967295)) {
                    throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.LoadStr(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SRangeError"));
                }
                Result = ((uint)(Value));
            }
            return Result;
        }
        
        public ulong ToUInt64(IFormatProvider AProvider) {
            ulong Result;
            TBcd TempBcd;
            if ((this.Scale() > 0)) {
                unchecked {
                    TempBcd = this.Normalize(FPrecision, 0);
                }
                TempBcd.Unique();
            }
            else {
                TempBcd = this;
                TempBcd.Unique();
            }
            Result = SysUtils.StrToUInt64(TempBcd.ToString(AProvider));
            return Result;
        }
        
        public void __Initialize__() {
            this.FFraction = new byte[32];
        }
        
        public void Unique() {
            this.FFraction = ((byte[])(this.FFraction.Clone()));
        }
        
        private static void CalcDecPos(ref ez Env, short PrevChar, ref bool Carry) {
            char CurChar;
            CurChar = Env.Result[(PrevChar - 1)];
            if (((CurChar >= '0') 
                        && (CurChar <= '9'))) {
                if ((CurChar == '9')) {
                    TBcd.SetChar(ref Env.Result, (PrevChar - 1), '0');
                    Carry = true;
                }
                else {
                    TBcd.SetChar(ref Env.Result, (PrevChar - 1), ((char)((CurChar + 1))));
                    Carry = false;
                }
            }
        }
        
        private static TBcd ReallocBcd(TBcd ABcd) {
            int I;
            TBcd Result;
            ABcd.Unique();
            Result = ABcd;
            Result.Unique();
            if (((ABcd.FPrecision & 1) != 0)) {
                Result.FFraction[0] = 0;
                Result.FPrecision = ((byte)((ABcd.FPrecision + 1)));
                TBcd.MoveNibblesRight(ref Result, ABcd, ABcd.FPrecision);
            }
            {
                for (I = (Result.FPrecision / 2); (I <= 31); I = (I + 1)) {
                    Result.FFraction[I] = 0;
                }
            }
            return Result;
        }
        
        private static int CompareStrings(string S1, string S2) {
            if ((S1 == null)) {
                S1 = "";
            }
            if ((S2 == null)) {
                S2 = "";
            }
            return System.String.CompareOrdinal(S1, S2);
        }
        
        private static string CopyString(string S, int Index, int Count) {
            if ((S == null)) {
                return "";
            }
            if ((Index < 1)) {
                Index = 1;
            }
            if (((Index > S.Length) 
                        || (Count <= 0))) {
                return "";
            }
            if ((Count > ((S.Length - Index) + 1))) {
                Count = ((S.Length - Index) + 1);
            }
            return S.Substring((Index - 1), Count);
        }
        
        private static void InsertString(string Source, ref string S, int Index) {
            if ((S == null)) {
                S = "";
            }
            if ((Index < 1)) {
                Index = 1;
            }
            if ((Index > (S.Length + 1))) {
                Index = (S.Length + 1);
            }
            S = S.Insert((Index - 1), Source);
        }
        
        private static void SetChar(ref string S, int Index, char C) {
            S = ((S.Substring(0, Index) + C) 
                        + S.Substring((Index + 1)));
        }
    }
}
