/*
 * Encodes a tree of TExprNode filter nodes for a dataset as one flat byte buffer. Callers build
 * the tree with NewNode or NewCompareNode, which also push every node onto FNodes so that Dispose
 * can free them, and then pass the root to GetFilterData. PutExprNode walks the tree recursively.
 * PutNode writes each node into a node area that follows a 10-byte header, and PutData writes
 * constant and name bytes into a data area after the nodes. SetNodeOp then fills each node's
 * 16-bit operands with values or offsets, and GetFieldByName resolves field names according to the
 * parser options.
 */
namespace Borland.Vcl
{
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Vcl.Units;
  using Borland.Delphi.Units;

  [Borland.Delphi.TUnitName("Borland.Vcl.DBCommon")]
  public class TFilterExpr : object, IDisposable
  {
    internal TDataSet FDataSet;
    /// <summary>
    /// Maps each TFieldType ordinal to the type code written into constant nodes; it holds 0x26
    /// entries copied by the constructor.
    /// </summary>
    internal byte[] FFieldMap;
    internal TFilterOptions FOptions;
    internal TParserOptions FParserOptions;
    /// <summary>
    /// Head of a chain, linked through FNext, of every node made by NewNode, newest first; Dispose
    /// walks it to free them.
    /// </summary>
    internal TExprNode FNodes;
    /// <summary>
    /// Holds the 10-byte header, then the node area, then the data area. GetExprData keeps its
    /// length equal to FExprBufSize.
    /// </summary>
    internal byte[] FExprBuffer;
    internal int FExprBufSize;
    /// <summary>
    /// Bytes used so far in the node area, which is also the offset of the next node measured from
    /// the start of that area (byte 10).
    /// </summary>
    internal int FExprNodeSize;
    /// <summary>
    /// Bytes used so far in the data area, which is also the offset, measured from the start of
    /// that area, that PutData returns for the next block.
    /// </summary>
    internal int FExprDataSize;
    internal string FFieldName;
    /// <summary>
    /// When poFieldDepend is set, GetFieldByName sets bit FieldNo - 1 for each field it resolves.
    /// </summary>
    internal TBits FDependentFields;
    protected internal bool Disposed_;
    /// <summary>
    /// Reallocates the buffer to the new length, keeping the leading bytes that fit; a negative
    /// length gives an empty buffer.
    /// </summary>
    internal void SetExprBufferLength(int NewLength)
    {
      byte[] NewBuffer = new byte[NewLength < 0 ? 0 : NewLength];
      if (FExprBuffer != null)
      {
        int Count = FExprBuffer.Length < NewBuffer.Length ? FExprBuffer.Length : NewBuffer.Length;
        if (Count > 0)
          Array.Copy(FExprBuffer, NewBuffer, Count);
      }
      FExprBuffer = NewBuffer;
    }
    /// <summary>
    /// Copies Data into the buffer starting at Pos and advances Pos by its length, so consecutive
    /// calls write fields back to back; null writes nothing.
    /// </summary>
    internal void WriteBufBytes(ref int Pos, byte[] Data)
    {
      for (int I = 0, stop = Data != null ? (Data.Length) - (1) : -(1); I <= stop; I++)
        FExprBuffer[Pos + I] = Data[I];
      Pos += Data != null ? Data.Length : 0;
    }
    /// <summary>
    /// Resolves the field named in the node's data. Only data and internal-calc fields are
    /// accepted; any other kind raises SExprBadField.
    /// </summary>
    internal TField FieldFromNode(TExprNode Node)
    {
      TField Result = GetFieldByName(Variants.VarToStr(Node.FData));
      switch (Result.FieldKind)
      {
        case TFieldKind.fkData: case TFieldKind.fkInternalCalc: break;
        default: Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprBadField"), new object[]{
          Result.FieldName}, null); break;
      }
      return Result;
    }
    /// <summary>
    /// Opens a gap of Size bytes at Pos by growing the buffer and shifting every byte from Pos to
    /// the end right by Size, copying from the top down so no byte is overwritten before it moves.
    /// When Pos equals FExprBufSize, nothing shifts and the gap is simply appended.
    /// </summary>
    internal int GetExprData(int Pos, int Size)
    {
      SetExprBufferLength(FExprBufSize + Size);
      for (int I = FExprBufSize - 1, stop = Pos; I >= stop; I--)
        FExprBuffer[I + Size] = FExprBuffer[I];
      FExprBufSize += Size;
      return Pos;
    }
    /// <summary>
    /// Converts the value to BCD and normalizes it to precision 32 with Decimals digits of scale,
    /// then stores it as an 18-byte ftBCD constant.
    /// </summary>
    internal int PutConstBCD([In] [Variant] object Value, int Decimals)
    {
      int Result = 0;
      TBcd Bcd = default(TBcd);
      Bcd.__Initialize__();
      Bcd = TBcd.op_Implicit(Value);
      Bcd.aqw();
      Bcd = Bcd.Normalize(32, (ushort)Decimals);
      Bcd.aqw();
      Result = PutConstNode(TFieldType.ftBCD, TBcd.ToBytes(Bcd), 18);
      return Result;
    }
    /// <summary>
    /// Stores the value as an 18-byte ftBCD constant without normalizing it, so Decimals plays no
    /// part.
    /// </summary>
    internal int PutConstFMTBCD([In] [Variant] object Value, int Decimals)
    {
      int Result = 0;
      Result = PutConstNode(TFieldType.ftBCD, TBcd.ToBytes(TBcd.op_Implicit(Value)), 18);
      return Result;
    }
    internal int PutConstBool([In] [Variant] object Value)
    {
      int Result = 0;
      // The boolean is written as a 2-byte value.
      Result = PutConstNode(TFieldType.ftBoolean, BitConverter.GetBytes((ushort) VariantHelper.op_Implicit(Value)), 2);
      return Result;
    }
    internal int PutConstDate([In] [Variant] object Value)
    {
      int Result = 0;
      // Only the day count of the timestamp is kept, as 4 bytes; the time of day is dropped.
      Borland.Delphi.TDateTime D = VariantHelper.op_Implicit(Value);
      TTimeStamp TS = SysUtils.DateTimeToTimeStamp(D);
      Result = PutConstNode(TFieldType.ftDate, BitConverter.GetBytes((int) TS.Date), 4);
      return Result;
    }
    internal int PutConstDateTime([In] [Variant] object Value)
    {
      int Result = 0;
      Borland.Delphi.TDateTime D = VariantHelper.op_Implicit(Value);
      // The value becomes the timestamp's millisecond total, stored in 8 bytes.
      Int64 MSec = SysUtils.TimeStampToMSecs(SysUtils.DateTimeToTimeStamp(D));
      Result = PutConstNode(TFieldType.ftDateTime, BitConverter.GetBytes((Int64) MSec), 8);
      return Result;
    }
    internal int PutConstSQLTimeStamp([In] [Variant] object Value)
    {
      int Result = 0;
      Result = PutConstNode(TFieldType.ftTimeStamp, TSQLTimeStamp.ToBytes(TSQLTimeStamp.op_Implicit(Value)), 16);
      return Result;
    }
    internal int PutConstFloat([In] [Variant] object Value)
    {
      int Result = 0;
      double FloatVal = VariantHelper.op_Implicit(Value);
      Result = PutConstNode(TFieldType.ftFloat, BitConverter.GetBytes((double) FloatVal), 8);
      return Result;
    }
    /// <summary>
    /// Smallint and word constants are range-checked and stored in 2 bytes; every other integer
    /// type takes 4 bytes. For example, 40000 as ftWord passes the check and the first two bytes of
    /// its 4-byte form are copied, while 40000 as ftSmallint raises SExprRangeError.
    /// </summary>
    internal int PutConstInt(TFieldType DataType, [In] [Variant] object Value)
    {
      int Result = 0;
      int IntVal = VariantHelper.op_Implicit(Value);
      int Size = 2;
      switch (DataType)
      {
        case TFieldType.ftSmallint:
          if ((IntVal < -32768) || (IntVal > 32767))
            Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprRangeError"), null);
          break;
        case TFieldType.ftWord:
          if ((IntVal < 0) || (IntVal > 65535))
            Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprRangeError"), null);
          break;
        default: Size = 4; break;
      }
      Result = PutConstNode(DataType, BitConverter.GetBytes((int) IntVal), Size);
      return Result;
    }
    internal int PutConstInt64(TFieldType DataType, [In] [Variant] object Value)
    {
      int Result = 0;
      Int64 LongVal = VariantHelper.op_Implicit(Value);
      Result = PutConstNode(DataType, BitConverter.GetBytes((Int64) LongVal), 8);
      return Result;
    }
    /// <summary>
    /// Builds a three-operand constant node: operand 0 is the mapped type code, operand 1 is the
    /// byte size, and operand 2 is the data-area offset of the value bytes.
    /// </summary>
    internal int PutConstNode(TFieldType DataType, byte[] Data, int Size)
    {
      int Result = PutNode(NODEClass.nodeCONST, TCANOperator.coCONST2, 3);
      SetNodeOp(Result, 0, FFieldMap[(byte) DataType]);
      SetNodeOp(Result, 1, Size);
      SetNodeOp(Result, 2, PutData(Data, Size));
      return Result;
    }
    /// <summary>
    /// Text longer than 255 characters is cut to its first 255. A terminating NUL is appended and
    /// the whole text is passed through the dataset's Translate. The size recorded is the character
    /// count including the NUL, so "abc" is recorded as 4.
    /// </summary>
    internal int PutConstStr([In] string Value)
    {
      int Result = 0;
      string Ansi = (Value != null ? Value.Length : 0) >= 256 ? Value.Substring(0, 255) : Value;
      Ansi += "\0";
      FDataSet.Translate(Ansi, ref Ansi, true);
      Result = PutConstNode(TFieldType.ftString, Borland.Delphi.Units.System.BytesOf(Ansi), Ansi != null ? Ansi.Length : 0);
      return Result;
    }
    internal int PutConstTime([In] [Variant] object Value)
    {
      int Result = 0;
      Borland.Delphi.TDateTime D;
      // For variant type 8, the value is parsed from its string form with StrToTime; every other
      // type converts directly. Only the time-of-day part of the timestamp is kept, as 4 bytes.
      if (Variants.VarType(Value) == 8)
        D = SysUtils.StrToTime(Variants.VarToStr(Value));
      else
        D = VariantHelper.op_Implicit(Value);
      TTimeStamp TS = SysUtils.DateTimeToTimeStamp(D);
      Result = PutConstNode(TFieldType.ftTime, BitConverter.GetBytes((int) TS.Time), 4);
      return Result;
    }
    /// <summary>
    /// Appends Size bytes at the end of the whole buffer. The returned offset is relative to the
    /// data area, so it stays valid when later PutNode calls insert nodes ahead of the data and
    /// shift it right.
    /// </summary>
    internal int PutData(byte[] Data, int Size)
    {
      int Result = 0;
      int Source = GetExprData(FExprBufSize, Size);
      for (int I = 0, stop = Size - 1; I <= stop; I++)
        FExprBuffer[Source + I] = Data[I];
      Result = FExprDataSize;
      FExprDataSize += Size;
      return Result;
    }
    /// <summary>
    /// Emits the node for this subtree and returns its node-area offset. Parent nodes are emitted
    /// before their children, so each child's offset is known only after the recursive call, which
    /// is why operands are filled in afterwards with SetNodeOp. ParentOp is the operator of the
    /// enclosing node, or coNOTDEFINED at the root.
    /// </summary>
    internal int PutExprNode(TExprNode Node, TCANOperator ParentOp)
    {
      int Result = 0;
      switch (Node.FKind)
      {
        case TExprNodeKind.enField:
          TField Field = FieldFromNode(Node);
          // A boolean field that stands alone, at the root or directly under an operator from
          // coNOT to coOR, is turned into a test of field <> False. For example, a filter of just
          // Active becomes the binary node Active coNE False.
          if ((ParentOp == TCANOperator.coNOTDEFINED) || ((ParentOp >= TCANOperator.coNOT) && (ParentOp <= TCANOperator.coOR)))
          {
            if (Field.DataType == TFieldType.ftBoolean)
            {
              Result = PutNode(NODEClass.nodeBINARY, TCANOperator.coNE, 2);
              SetNodeOp(Result, 0, PutFieldNode(Field, Node));
              SetNodeOp(Result, 1, PutConstNode(TFieldType.ftBoolean, BitConverter.GetBytes(Borland.Vcl.Units.DBCommon.BoolFalse), 2));
              break;
            }
          }
          Result = PutFieldNode(Field, Node);
          break;
        case TExprNodeKind.enConst: Result = PutConstant(Node); break;
        case TExprNodeKind.enOperator: {
          switch (Node.FOperator)
          {
            // Encodes x IN (a, b, c) as a binary node. Its right operand is a chain of list
            // elements in which operand 0 of each element is an argument node and operand 1 is the
            // offset of the next element, with 0 ending the chain.
            case TCANOperator.coIN: {
              Result = PutNode(NODEClass.nodeBINARY, TCANOperator.coIN, 2);
              SetNodeOp(Result, 0, PutExprNode(Node.FLeft, Node.FOperator));
              int ListElem = PutNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
              SetNodeOp(Result, 1, ListElem);
              int ListTail = ListElem;
              for (int i = 0, stop = (Node.FArgs.Count) - (1); i <= stop; i++)
              {
                int ArgNode = PutExprNode(Node.FArgs[i] as TExprNode, Node.FOperator);
                if (i == 0)
                {
                  SetNodeOp(ListTail, 0, ArgNode);
                  SetNodeOp(ListTail, 1, 0);
                }
                else
                {
                  ListElem = PutNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
                  SetNodeOp(ListElem, 0, ArgNode);
                  SetNodeOp(ListElem, 1, 0);
                  SetNodeOp(ListTail, 1, ListElem);
                  ListTail = ListElem;
                }
              }
              break;
            }
            case TCANOperator.coISBLANK: case TCANOperator.coNOTBLANK: case TCANOperator.coNOT: {
              Result = PutNode(NODEClass.nodeUNARY, Node.FOperator, 1);
              SetNodeOp(Result, 0, PutExprNode(Node.FLeft, Node.FOperator));
              break;
            }
            case TCANOperator.coEQ: case TCANOperator.coNE: case TCANOperator.coGT: case TCANOperator.coLT: case TCANOperator.coGE: case TCANOperator.coLE: case TCANOperator.coAND: case TCANOperator.coOR: case TCANOperator.coADD: case TCANOperator.coSUB: case TCANOperator.coMUL: case TCANOperator.coDIV: case TCANOperator.coLIKE: case TCANOperator.coASSIGN: {
              TCANOperator Operator = Node.FOperator;
              TExprNode Left = Node.FLeft;
              TExprNode Right = Node.FRight;
              // A comparison written with a constant on the left and a field on the right is
              // flipped so the field comes first, and the operator is replaced by its
              // ReverseOperator entry, indexed from coEQ.
              if (((Operator >= TCANOperator.coEQ) && (Operator <= TCANOperator.coLE)) && ((Right.FKind == TExprNodeKind.enField) && (Left.FKind != TExprNodeKind.enField)))
              {
                TExprNode Temp = Left;
                Left = Right;
                Right = Temp;
                Operator = Borland.Vcl.Units.DBCommon.ReverseOperator[(byte)Operator - (byte)TCANOperator.coEQ];
              }
              Result = 0;
              // Only equality, inequality and LIKE between a field and a constant get special
              // handling. A null constant turns = into ISBLANK and <> into NOTBLANK, and LIKE with
              // null raises SExprBadNullTest.
              if (((Left.FKind == TExprNodeKind.enField) && (Right.FKind == TExprNodeKind.enConst)) && ((Node.FOperator == TCANOperator.coEQ) || (Node.FOperator == TCANOperator.coNE) || (Node.FOperator == TCANOperator.coLIKE)))
              {
                if (Variants.VarIsNull(Right.FData))
                {
                  switch (Node.FOperator)
                  {
                    case TCANOperator.coEQ: Operator = TCANOperator.coISBLANK; break;
                    case TCANOperator.coNE: Operator = TCANOperator.coNOTBLANK; break;
                    default: Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprBadNullTest"), null); break;
                  }
                  Result = PutNode(NODEClass.nodeUNARY, Operator, 1);
                  SetNodeOp(Result, 0, PutExprNode(Left, Node.FOperator));
                }
                else
                {
                  switch (Right.FDataType)
                  {
                    case TFieldType.ftString: case TFieldType.ftFixedChar: case TFieldType.ftWideString: case TFieldType.ftGuid: {
                      string Value = Variants.VarToStr(Right.FData);
                      int Len = Value != null ? Value.Length : 0;
                      // A non-empty string constant gets a four-operand compare node when a
                      // case-insensitive or partial comparison applies. A trailing '*' marks a
                      // partial match unless foNoPartialCompare is set. For example, "Sm*" becomes
                      // "Sm" with a partial length of 2, while a lone "*" is left as it is.
                      if (Len != 0)
                      {
                        int NoCase = 0;
                        int Partial = 0;
                        if ((FOptions & TFilterOptions.foCaseInsensitive) != 0)
                          NoCase = 1;
                        if (Node.FPartial)
                          Partial = Len;
                        else
                          if (((FOptions & TFilterOptions.foNoPartialCompare) == 0) && ((Len > 1) && (Value[Len - 1] == '*')))
                        {
                          Value = Value.Remove(Len - 1, 1);
                          Partial = Len - 1;
                        }
                        if ((NoCase != 0) || (Partial != 0))
                        {
                          Result = PutNode(NODEClass.nodeCOMPARE, Operator, 4);
                          SetNodeOp(Result, 0, NoCase);
                          SetNodeOp(Result, 1, Partial);
                          SetNodeOp(Result, 2, PutExprNode(Left, Node.FOperator));
                          SetNodeOp(Result, 3, PutConstStr(Value));
                        }
                      }
                      break;
                    }
                  }
                }
              }
              // Result still 0 means no special form was chosen. The node is then a plain unary
              // blank test or a binary node whose left and right subtrees are emitted in that
              // order.
              if (Result == 0)
                if ((Operator == TCANOperator.coISBLANK) || (Operator == TCANOperator.coNOTBLANK))
                {
                  Result = PutNode(NODEClass.nodeUNARY, Operator, 1);
                  int l = PutExprNode(Left, Node.FOperator);
                  SetNodeOp(Result, 0, l);
                }
                else
                {
                  Result = PutNode(NODEClass.nodeBINARY, Operator, 2);
                  int LeftTemp = PutExprNode(Left, Node.FOperator);
                  int r = PutExprNode(Right, Node.FOperator);
                  SetNodeOp(Result, 0, LeftTemp);
                  SetNodeOp(Result, 1, r);
                }
              break;
            }
          }
          break;
        }
        // Operand 0 is the data-area offset of the NUL-terminated signature text. Operand 1 heads
        // a list of arguments built as for IN, or is 0 when the node has no argument list.
        case TExprNodeKind.enFunc: {
          Result = PutNode(NODEClass.nodeFUNC, TCANOperator.coFUNC2, 2);
          string Sig = Variants.VarToStr(Node.FData);
          SetNodeOp(Result, 0, PutData(Borland.Delphi.Units.System.BytesOf(Sig + "\0"), (Sig != null ? Sig.Length : 0) + 1));
          if (Node.FArgs != null)
          {
            int ListElem = PutNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
            SetNodeOp(Result, 1, ListElem);
            int ListTail = ListElem;
            for (int i = 0, stop = (Node.FArgs.Count) - (1); i <= stop; i++)
            {
              int ArgNode = PutExprNode(Node.FArgs[i] as TExprNode, Node.FOperator);
              if (i == 0)
              {
                SetNodeOp(ListTail, 0, ArgNode);
                SetNodeOp(ListTail, 1, 0);
              }
              else
              {
                ListElem = PutNode(NODEClass.nodeLISTELEM, TCANOperator.coLISTELEM2, 2);
                SetNodeOp(ListElem, 0, ArgNode);
                SetNodeOp(ListElem, 1, 0);
                SetNodeOp(ListTail, 1, ListElem);
                ListTail = ListElem;
              }
            }
          }
          else
            SetNodeOp(Result, 1, 0);
          break;
        }
      }
      return Result;
    }
    /// <summary>
    /// Writes a field node whose operand 0 is the field number and operand 1 is the data-area
    /// offset of its NUL-terminated name. When poFieldNameGiven is set, the name comes from the
    /// resolved field rather than from the node, and either name passes through Translate first.
    /// </summary>
    internal int PutFieldNode(TField Field, TExprNode Node)
    {
      int Result = 0;
      string FieldName = null;
      if ((FParserOptions & TParserOptions.poFieldNameGiven) != 0)
        FDataSet.Translate(Field.FieldName, ref FieldName, true);
      else
        FDataSet.Translate(Variants.VarToStr(Node.FData), ref FieldName, true);
      FieldName += "\0";
      Result = PutNode(NODEClass.nodeFIELD, TCANOperator.coFIELD2, 2);
      SetNodeOp(Result, 0, Field.FieldNo);
      SetNodeOp(Result, 1, PutData(Borland.Delphi.Units.System.BytesOf(FieldName), FieldName != null ? FieldName.Length : 0));
      return Result;
    }
    /// <summary>
    /// Inserts a node at the end of the node area, ahead of all data, so the data shifts right.
    /// Each node is an 8-byte header, holding the node class and the operator as 4 bytes each,
    /// followed by 2 bytes per operand; for example, two operands give 12 bytes. The returned
    /// offset is relative to the node area.
    /// </summary>
    internal int PutNode(NODEClass NodeType, TCANOperator OpType, int OpCount)
    {
      int Size = 8 + (OpCount << 1);
      int Result = GetExprData(10 + FExprNodeSize, Size);
      WriteBufBytes(ref Result, BitConverter.GetBytes((int)(byte) NodeType));
      WriteBufBytes(ref Result, BitConverter.GetBytes((int)(byte) OpType));
      Result = FExprNodeSize;
      FExprNodeSize += Size;
      return Result;
    }
    internal void SetNodeOp(int Node, int Index, int Data)
    {
      // Skips the 10-byte buffer header and the node's 8-byte header to reach operand Index; each
      // operand is written as a 16-bit value.
      int Pos = 10 + Node + 8 + (Index << 1);
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort) Data));
    }
    /// <summary>
    /// Chooses the encoder from the constant's declared data type, and raises SExprBadConst for any
    /// type not listed. For BCD types the node's FDataSize is passed as the decimal count.
    /// </summary>
    internal int PutConstant(TExprNode Node)
    {
      int Result = 0;
      switch (Node.FDataType)
      {
        case TFieldType.ftSmallint: case TFieldType.ftInteger: case TFieldType.ftWord: case TFieldType.ftAutoInc: Result = PutConstInt(Node.FDataType, Node.FData); break;
        case TFieldType.ftFloat: case TFieldType.ftCurrency: Result = PutConstFloat(Node.FData); break;
        case TFieldType.ftString: case TFieldType.ftFixedChar: case TFieldType.ftWideString: case TFieldType.ftGuid: Result = PutConstStr(Variants.VarToStr(Node.FData)); break;
        case TFieldType.ftDate: Result = PutConstDate(Node.FData); break;
        case TFieldType.ftTime: Result = PutConstTime(Node.FData); break;
        case TFieldType.ftDateTime: Result = PutConstDateTime(Node.FData); break;
        case TFieldType.ftTimeStamp: Result = PutConstSQLTimeStamp(Node.FData); break;
        case TFieldType.ftBoolean: Result = PutConstBool(Node.FData); break;
        case TFieldType.ftBCD: Result = PutConstBCD(Node.FData, Node.FDataSize); break;
        case TFieldType.ftFMTBcd: Result = PutConstFMTBCD(Node.FData, Node.FDataSize); break;
        case TFieldType.ftLargeint: Result = PutConstInt64(Node.FDataType, Node.FData); break;
        default: Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprBadConst"), new object[]{
          Node.FData}, null); break;
      }
      return Result;
    }
    internal TField GetFieldByName(string Name)
    {
      TFieldInfo Info = default(TFieldInfo);
      TField Result = null;
      // With poFieldNameGiven, every lookup returns the field named by FFieldName, whatever Name
      // is.
      if ((FParserOptions & TParserOptions.poFieldNameGiven) != 0)
        Result = FDataSet.FieldByName(FFieldName);
      else
        if ((FParserOptions & TParserOptions.poUseOrigNames) != 0)
      {
        for (int I = 0, stop = (FDataSet.FieldCount) - (1); I <= stop; I++)
        {
          TField tmpField = FDataSet.Fields[I];
          if (Borland.Vcl.Units.DBCommon.GetFieldInfo(tmpField.Origin, ref Info))
          {
            string OrigName = Info.OriginalFieldName;
            int cmp = SysUtils.WideCompareStr(Name, OrigName);
            if (cmp == 0)
              return tmpField;
          }
        }
      }
      if (Result == null)
        Result = FDataSet.FieldByName(Name);
      // Calculated fields are rejected when the expression is parsed as an aggregate.
      if ((Result != null) && (Result.FieldKind == TFieldKind.fkCalculated) && ((FParserOptions & TParserOptions.poAggregate) != 0))
        Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SExprNoAggOnCalcs"), new object[]{
          Result.FieldName}, null);
      if (((FParserOptions & TParserOptions.poFieldDepend) != 0) && (Result != null) && (FDependentFields != null))
        FDependentFields[Result.FieldNo - 1] = true;
      return Result;
    }
    public TFilterExpr(TDataSet DataSet, TFilterOptions Options, TParserOptions ParseOptions, [In] string FieldName, TBits DepFields, byte[] FieldMap)
      : base()
    {
      // The map is cloned and its first 0x26 entries are copied into this object's own array, so
      // the caller's array needs at least that many entries.
      FieldMap = (byte[])FieldMap.Clone();
      this.FFieldMap = new byte[0x26];
      Array.Copy((Array)FieldMap, (Array)FFieldMap, 0x26);
      FDataSet = DataSet;
      FOptions = Options;
      FFieldName = FieldName;
      FParserOptions = ParseOptions;
      FDependentFields = DepFields;
    }
    /// <summary>
    /// Empties the buffer and frees every node on the FNodes chain, together with the argument
    /// lists of function nodes. Disposed_ makes any later call do nothing.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        SetExprBufferLength(0);
        while (FNodes != null)
        {
          TExprNode Temp = FNodes;
          FNodes = Temp.FNext;
          if ((Temp.FKind == TExprNodeKind.enFunc) && (Temp.FArgs != null))
            Temp.FArgs.Free();
          Temp.Free();
        }
        Disposed_ = true;
      }
    }
    /// <summary>
    /// Builds field OP constant, with the constant typed by the field's own DataType and Size so
    /// that PutConstant encodes it in the field's format.
    /// </summary>
    public TExprNode NewCompareNode(TField Field, TCANOperator Operator, [In] [Variant] object Value)
    {
      TExprNode ValNode = NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Value, null, null);
      ValNode.FDataType = Field.DataType;
      ValNode.FDataSize = Field.Size;
      TExprNode Result = NewNode(TExprNodeKind.enOperator, Operator, Variants.Unassigned(), NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, Field.FieldName, null, null), ValNode);
      return Result;
    }
    /// <summary>
    /// Pushes the new node onto the head of FNodes. A field node must resolve to an existing field,
    /// or SFieldNotFound is raised, and it copies that field's type and size.
    /// </summary>
    public TExprNode NewNode(TExprNodeKind Kind, TCANOperator Operator, [In] [Variant] object Data, TExprNode Left, TExprNode Right)
    {
      TExprNode Result = new TExprNode();
      Result.FNext = FNodes;
      Result.FKind = Kind;
      Result.FPartial = false;
      Result.FOperator = Operator;
      Result.FData = Data;
      Result.FLeft = Left;
      Result.FRight = Right;
      FNodes = Result;
      if (Kind == TExprNodeKind.enField)
      {
        TField Field = GetFieldByName(Variants.VarToStr(Data));
        if (Field == null)
          Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound"), new object[]{
            Data}, null);
        Result.FDataType = Field.DataType;
        Result.FDataSize = Field.Size;
      }
      return Result;
    }
    /// <summary>
    /// Starts with an empty 10-byte header, emits the tree, and then fills in five 16-bit header
    /// values. These are 2, the total size, 65535, the node-area start (10), and the data-area
    /// start (10 plus the node-area size). The buffer itself is returned, not a copy.
    /// </summary>
    public byte[] GetFilterData(TExprNode Root)
    {
      byte[] Result = null;
      FExprBufSize = 10;
      SetExprBufferLength(FExprBufSize);
      PutExprNode(Root, TCANOperator.coNOTDEFINED);
      int Pos = 0;
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort) 2));
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort) FExprBufSize));
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort)65535));
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort) 10));
      WriteBufBytes(ref Pos, BitConverter.GetBytes((ushort) (FExprNodeSize + 10)));
      Result = ((byte[])(this.FExprBuffer));
      return Result;
    }
    [Browsable(false)]
    public TDataSet DataSet
    {
      set
      {
        FDataSet = value;
      }
    }
    /// <summary>
    /// Runs the DBCommon class constructor first, so ReverseOperator and BoolFalse are initialized
    /// before any encoding.
    /// </summary>
    static TFilterExpr()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCommon).TypeHandle);
    }

    /// <summary>
    /// Free and the members after it pass straight through to the TObjectHelper routine of the same
    /// name.
    /// </summary>
    public void Free()
    {
      Borland.Delphi.TObjectHelper.Free(this);
    }

    [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.e))]
    public Borland.Delphi.e ClassType()
    {
      return Borland.Delphi.TObjectHelper.ClassType(this);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static string ClassName(TFilterExpr.xv Self)
    {
      return Borland.Delphi.TObjectHelper.ClassName(Self);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static bool ClassNameIs(TFilterExpr.xv Self, [In] string Name)
    {
      return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.e))]
    public static Borland.Delphi.e ClassParent(TFilterExpr.xv Self)
    {
      return Borland.Delphi.TObjectHelper.ClassParent(Self);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static Type ClassInfo(TFilterExpr.xv Self)
    {
      return Borland.Delphi.TObjectHelper.ClassInfo(Self);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static bool InheritsFrom(TFilterExpr.xv Self, Borland.Delphi.e AClass)
    {
      return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static global::System.Reflection.MemberInfo MethodAddress(TFilterExpr.xv Self, [In] string AName)
    {
      return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static string MethodName(TFilterExpr.xv Self, global::System.Reflection.MemberInfo ACode)
    {
      return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In] string AName)
    {
      return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Holds a single shared instance in blc; its constructor sets FInstanceTypeHandle to
    /// TFilterExpr's type handle.
    /// </summary>
    [ComVisible(false), CLSCompliant(false)]
    public class xv : Borland.Delphi.e
    {
      public static TFilterExpr.xv blc;
      public xv()
        : base()
      {
        FInstanceTypeHandle = typeof(TFilterExpr).TypeHandle;
      }

      /// <summary>
      /// Creates blc and then runs TFilterExpr's class constructor.
      /// </summary>
      static xv()
      {
        {
          blc = new TFilterExpr.xv();
          RuntimeHelpers.RunClassConstructor(typeof(TFilterExpr).TypeHandle);
        }
      }

      /// <summary>
      /// Creates a TFilterExpr with the given arguments and returns it typed as object.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307(TDataSet DataSet, TFilterOptions Options, TParserOptions ParseOptions, [In] string FieldName, TBits DepFields, byte[] FieldMap)
      {
        object Result = new TFilterExpr(DataSet, Options, ParseOptions, FieldName, DepFields, FieldMap);
        return Result;
      }
    }
  }
}
