/*
 * Converts parameter collections to and from nested variant arrays, and moves values between
 * variants and raw memory by numeric type code. PackageParams builds one inner array per selected
 * parameter, and UnpackParams reads that same layout back. The two static tables give a type code
 * and a byte size for variant type codes 2 through 20. The remaining routines compare key buffers
 * and bookmark bytes, read an aggregate result from a buffer, and fill a caller-sized memory block
 * with an expression attribute: a header, an error text and the parser's output.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace Borland.Vcl.Units;

public sealed class DBClient
{
    /// <summary>
    /// Holds 19 entries, one for each variant type code from 2 to 20, read at index T - 2 by
    /// ParamTypeFromVarType.
    /// </summary>
    internal static readonly int[] ParamTypeMap = new[] {1, 1, 4, 4, 5, 8, 9, 0, 0, 3, 0, 0, 5, 0, 0, 1, 2, 2, 4};

    /// <summary>
    /// Is laid out in parallel with ParamTypeMap and read at the same T - 2 index by
    /// ParamLenFromVarType.
    /// </summary>
    internal static readonly int[] ParamTypeSize = new[] {2, 4, 4, 8, 8, 8, 0, 0, 0, 2, 0, 0, 8, 0, 0, 1, 2, 4, 8};

    // --------------------------------------------------------
    // Packaging and unpackaging procedures and functions
    // --------------------------------------------------------
    [return: OleVariant]
    public static object PackageParams(TParams Params, TParamTypes Types = TParamTypes.ptUnknown | TParamTypes.ptInput |
                                                                           TParamTypes.ptOutput |
                                                                           TParamTypes.ptInputOutput |
                                                                           TParamTypes.ptResult)
    {
        TParam Param;
        int I2, Cnt, I;
        // Stays Null when no parameter's ParamType bit is set in Types.
        object PackagedParams = Variants.Null();
        int idx;
        int indexedParamsCount = 0;
        // The first pass only counts matches so the result array can be sized exactly; the second
        // loop must use the same bit test, or idx would run past the upper bound.
        for (I2 = 0, Cnt = Params.Count; I2 < Cnt; I2++)
            if (((int)Types & (1 << (int)Params[I2].ParamType)) != 0)
                indexedParamsCount++;
        if (indexedParamsCount > 0)
        {
            idx = 0;
            // With five parameters of which three match, the bounds are {0, 2}.
            int[] packedParamsBound =
            {
                0,
                indexedParamsCount - 1
            };
            PackagedParams = Variants.VarArrayCreate(packedParamsBound, Variants.varVariant);
            for (I = 0, I2 = Params.Count; I < I2; I++)
            {
                Param = Params[I];
                if (((int)Types & (1 << (int)Param.ParamType)) != 0)
                {
                    var paramValue = Param.Value;
                    int varType = Variants.VarType(Param.Value);
                    // Date values, and values of variant type 23, are stored as doubles rather
                    // than as dates.
                    if (varType == Variants.varDate || varType == 23)
                        paramValue = Variants.VarAsType(Param.Value, Variants.varDouble);

                    // Each element is a seven-item array of name, value, DataType, ParamType,
                    // Size, Precision and NumericScale. The two enum values are narrowed to signed
                    // bytes, so 200 is stored as -56, and the (byte) cast in UnpackParams turns it
                    // back into 200.
                    OleVariantHelper.set_Items(PackagedParams, new[] {idx}, Variants.VarArrayOf(new[]
                    {
                        (object)Param.Name, paramValue, (sbyte)(byte)Param.DataType, (sbyte)(byte)Param.ParamType,
                        Param.Size, Param.Precision, Param.NumericScale
                    }));
                    idx++;
                }
            }
        }

        return PackagedParams;
    }

    /// <summary>
    /// Reads the array built by PackageParams. Inner arrays may be shorter: one whose high bound is
    /// 1 sets only the name and the value.
    /// </summary>
    public static void UnpackParams([In] [OleVariant] object Source, TParams Dest)
    {
        // Null, non-array input, or an outer array whose first item is not itself an array, leaves
        // Dest untouched.
        if (Variants.VarIsNull(Source) || !Variants.VarIsArray(Source))
            return;
        if (!Variants.VarIsArray(OleVariantHelper.get_Items(Source, new[] {0})))
            return;
        // Parameters are built in a temporary collection and passed to Dest.Assign only once every
        // element has been read. If any conversion throws, Dest is not touched and the finally
        // block frees the temporary collection.
        var TempParams = new TParams();
        try
        {
            int J;
            TParam Param;
            int I;
            for (I = 0, J = Variants.VarArrayHighBound(Source, 1); I <= J; I++)
            {
                object Item = OleVariantHelper.get_Items(Source, new[] {I});
                int HighIndex = Variants.VarArrayHighBound(Item, 1);
                Param = TempParams.Add() as TParam;
                Param.Name = Convert.ToString(OleVariantHelper.get_Items(Item, new[] {0}));
                // Each later index is read only when the inner array's high bound reaches it;
                // missing fields keep the values a new TParam starts with.
                if (HighIndex > 1)
                    Param.DataType = (TFieldType)(byte)Convert.ToInt32(OleVariantHelper.get_Items(Item, new[] {2}));

                if (HighIndex > 2)
                    Param.ParamType = (TParamType)(byte)Convert.ToInt32(OleVariantHelper.get_Items(Item, new[] {3}));

                if (HighIndex > 3) Param.Size = Convert.ToInt32(OleVariantHelper.get_Items(Item, new[] {4}));

                if (HighIndex > 4) Param.Precision = Convert.ToInt32(OleVariantHelper.get_Items(Item, new[] {5}));

                if (HighIndex > 5) Param.NumericScale = Convert.ToInt32(OleVariantHelper.get_Items(Item, new[] {6}));

                // The value at index 1 is assigned after all the metadata fields have been set.
                Param.Value = OleVariantHelper.get_Items(Item, new[] {1});
            }

            Dest.Assign(TempParams);
        }
        finally
        {
            TempParams.Free();
        }
    }


    /// <summary>
    ///     WriteVariantToPointer writes Value into the buffer pointed to by P, using the field type AType.
    ///     The routine returns False if AType is not supported.
    /// </summary>
    public static bool WriteVariantToPointer([Variant] object Value, int AType, IntPtr P)
    {
        double NanTest;
        bool Result = true;
        // Returns true for every listed code and false only for unknown codes, which write
        // nothing. Conversion failures from Convert propagate as exceptions.
        switch (AType)
        {
            case 2:
            case 18:
                // The cast to short keeps the low 16 bits, so 70000 is written as 4464; the byte
                // case below likewise writes 300 as 44.
                Marshal.WriteInt16(P, (short)Convert.ToInt32(Value));
                break;
            case 3:
            case 19:
                Marshal.WriteInt32(P, Convert.ToInt32(Value));
                break;
            case 4:
                Marshal.Copy(BitConverter.GetBytes(Convert.ToSingle(Value)), 0, P, 4);
                break;
            case 5:
                Marshal.WriteInt64(P, BitConverter.DoubleToInt64Bits(Convert.ToDouble(Value)));
                break;
            case 11:
                if (Convert.ToBoolean(Value))
                    Marshal.WriteInt16(P, (short)1);
                else
                    Marshal.WriteInt16(P, (short)0);
                break;
            case 14:
                // ToOACurrency scales by 10000, so 1.5 is written as the Int64 15000.
                Marshal.WriteInt64(P, decimal.ToOACurrency(Convert.ToDecimal(Value)));
                break;
            case 17:
                Marshal.WriteByte(P, (byte)Convert.ToInt32(Value));
                break;
            case 20:
                Marshal.WriteInt64(P, Convert.ToInt64(Value));
                break;
            case 23:
                // The date-time is written as a double holding milliseconds. A NaN or infinite
                // result raises OverflowException instead of being written.
                NanTest = (double)SysUtils.TimeStampToMSecs(SysUtils.DateTimeToTimeStamp(Convert.ToDateTime(Value)));
                if (!double.IsNaN(NanTest) && !double.IsInfinity(NanTest))
                    Marshal.WriteInt64(P, BitConverter.DoubleToInt64Bits(NanTest));
                else
                    throw new OverflowException();
                break;
            default:
                Result = false;
                break;
        }

        return Result;
    }

    public static int ParamTypeFromVarType(int T)
    {
        int Result;
        // Codes outside 2..20 give 0. For example, T = 5 reads index 3 and gives 4.
        if (T < 2 || T > 20)
            Result = 0;
        else
            Result = ParamTypeMap[T - 2];
        return Result;
    }

    public static int ParamLenFromVarType(int T)
    {
        int Result;
        // T = 5 gives ParamTypeSize[3], which is 8.
        if (T < 2 || T > 20)
            Result = 0;
        else
            Result = ParamTypeSize[T - 2];
        return Result;
    }

    // compare key buffers
    internal static bool KeyBuffersEqual(TKeyBuffer B1, TKeyBuffer B2, int DataSize)
    {
        int _flags;
        // The data bytes are compared only when both the Exclusive flag and FieldCount match;
        // otherwise the result is false.
        if (B1.Exclusive != B2.Exclusive || B1.FieldCount != B2.FieldCount)
            _flags = 0;
        else
            _flags = 1;
        bool Result = _flags != 0;
        if (Result)
            Result = Db.BuffersEqual(B1.Data, B2.Data, DataSize);

        return Result;
    }

    // compare bookmark bits
    internal static bool SameBookmarkBits(byte[] BM1, byte[] BM2)
    {
        int I;
        bool Result = false;
        // A null array counts as length 0, so null equals empty and two nulls are equal. Otherwise
        // the bytes are compared in order and the first difference returns false.
        if ((BM1 != null ? BM1.Length : 0) == (BM2 != null ? BM2.Length : 0))
        {
            int Len = BM1 != null ? BM1.Length : 0;
            for (I = 0; I < Len; I++)
                if (BM1[I] != BM2[I])
                    return false;

            Result = true;
        }

        return Result;
    }

    /// <summary>The function result can be assigned to a Variant.</summary>
    [return: Variant]
    internal static object AggValueAsVariant(TAggregate Agg, IntPtr Buffer)
    {
        byte[] FBuf = null;
        object Result;
        switch (Agg.DataType)
        {
            case TFieldType.ftString:
            case TFieldType.ftGuid:
                // The buffer is read as a null-terminated ANSI string.
                Result = Marshal.PtrToStringAnsi(Buffer);

                break;
            case TFieldType.ftSmallint:
                Result = (short)Marshal.ReadInt16(Buffer);

                break;
            case TFieldType.ftInteger:
                Result = Marshal.ReadInt32(Buffer);

                break;
            case TFieldType.ftBoolean:
                Result = Marshal.ReadInt16(Buffer) != 0;

                break;
            case TFieldType.ftFloat:
                Result = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Buffer));
                break;
            case TFieldType.ftBCD:
                // BCD values are read as a fixed 34-byte block.
                FBuf = new byte[34];
                Marshal.Copy(Buffer, FBuf, 0, FBuf.Length);
                Result = TBcd.FromBytes(FBuf);
                break;
            case TFieldType.ftDate:
                var TS = new TTimeStamp();
                // A date stores only the day count. The time case below instead stores only the
                // time part and uses the fixed date value 693594.
                TS.Time = 0;
                TS.Date = Marshal.ReadInt32(Buffer);
                Result = SysUtils.TimeStampToDateTime(TS);
                break;
            case TFieldType.ftTime:
                TS = new TTimeStamp();
                TS.Time = Marshal.ReadInt32(Buffer);
                TS.Date = 693594;
                Result = SysUtils.TimeStampToDateTime(TS);
                break;
            case TFieldType.ftDateTime:
                Result = SysUtils.TimeStampToDateTime(
                    SysUtils.MSecsToTimeStamp(Math.Round(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Buffer)))));

                break;
            case TFieldType.ftWideString:
                // Buffer holds a pointer. At that pointer, a 16-bit character count is followed by
                // UTF-16 characters starting at offset 2.
                IntPtr P = Marshal.ReadIntPtr(Buffer);
                Result = Marshal.PtrToStringUni((IntPtr)(P.ToInt32() + 2), Marshal.ReadInt16(P));

                break;
            case TFieldType.ftTimeStamp:
                Result = SqlTimSt.VarSQLTimeStampCreate(
                    (TSQLTimeStamp)Marshal.PtrToStructure(Buffer, typeof(TSQLTimeStamp)));
                break;
            case TFieldType.ftFMTBcd:
                FBuf = new byte[34];
                Marshal.Copy(Buffer, FBuf, 0, FBuf.Length);
                Result = FMTBcd.VarFMTBcdCreate(TBcd.FromBytes(FBuf));

                break;
            default:
                // Unlisted data types give Null.
                Result = Variants.Null();

                break;
        }

        return Result;
    }

    public static void AddSQLExprAttr(TExprParser ExprParser, [In] string ExprText, [In] string ExprErrMsg,
        [In] string FieldName, int FieldIndex, TConstraintType ConstraintType, bool Required, IntPtr Mem,
        ref int Size)
    {
        int I;
        int TextLen = Size;
        int ErrLen;
        string E;
        TParserOptions Options;
        // A non-default constraint with no message gets one built from the constraint-failed text
        // and the expression, plus the field name for field constraints. A default constraint uses
        // ExprErrMsg as it is.
        if (ConstraintType != TConstraintType.ctDefault && string.IsNullOrEmpty(ExprErrMsg))
        {
            if (ConstraintType == TConstraintType.ctField && !string.IsNullOrEmpty(FieldName))
            {
                E = SysUtils.Format("%s %s: %s %s",
                    new object[] {MidConst.SConstraintFailed, MidConst.SField, FieldName, ExprText});
            }
            else
            {
                string varSConstraintFailed = MidConst.SConstraintFailed;
                E = SysUtils.Format("%s %s", new object[] {varSConstraintFailed, ExprText});
            }
        }
        else
        {
            E = ExprErrMsg;
        }

        if (E != null)
            ErrLen = E.Length;
        else
            ErrLen = 0;
        I = Marshal.SizeOf(typeof(TExprAttrHeader));
        TextLen -= I;
        if (ErrLen > 0)
        {
            // When the message does not fit, it is cut to TextLen - 1 characters and padded by one
            // space to TextLen. For example, room for 10 and a 15-character message keep 9
            // characters plus a space, which leaves nothing for the parser data.
            if (ErrLen >= TextLen)
            {
                int ShortLen = TextLen - 1;
                if (E == null) E = string.Empty;

                if (ShortLen > E.Length)
                    E = E.PadRight(ShortLen);
                else
                    E = E.Substring(0, ShortLen);
                if (E == null) E = string.Empty;

                if (TextLen > E.Length)
                    E = E.PadRight(TextLen);
                else
                    E = E.Substring(0, TextLen);
                ErrLen = TextLen;
            }
            else
            {
                // A message that fits is stored with one extra trailing space, so 20 characters
                // occupy 21 bytes.
                ErrLen++;
                if (E == null) E = string.Empty;

                if (ErrLen > E.Length)
                    E = E.PadRight(ErrLen);
                else
                    E = E.Substring(0, ErrLen);
            }

            Marshal.Copy(Borland.Delphi.Units.System.BytesOf(E), 0, (IntPtr)(Mem.ToInt32() + I), ErrLen);
            TextLen -= ErrLen;
        }

        // The header holds ErrLen at offset 0, FieldIndex at 4 and Required as one byte at 8.
        Marshal.WriteInt32(Mem, ErrLen);
        Marshal.WriteInt32(Mem, 4, FieldIndex);
        Marshal.WriteByte(Mem, 8, unchecked((byte)((Required ? 1 : 0) & 0xFF)));
        // poExtSyntax is always set; each of the other options is added according to the
        // constraint type and whether a field name is given.
        Options = TParserOptions.poExtSyntax;
        if (ConstraintType == TConstraintType.ctDefault)
            Options |= TParserOptions.poDefaultExpr;

        if (ConstraintType == TConstraintType.ctRecord)
            Options |= TParserOptions.poUseOrigNames;

        if (!string.IsNullOrEmpty(FieldName))
            Options |= TParserOptions.poFieldNameGiven;
        ExprParser.SetExprParams(ExprText, default(TFilterOptions), Options, FieldName);
        // Parser output longer than the remaining space is truncated to fit.
        if (ExprParser.DataSize < TextLen) TextLen = ExprParser.DataSize;
        Marshal.Copy(ExprParser.FilterData, 0, (IntPtr)(Mem.ToInt32() + I + ErrLen), TextLen);
        // Size returns the bytes used: the header, plus the message, plus the parser bytes copied.
        Size = TextLen + I + ErrLen;
    }
}
