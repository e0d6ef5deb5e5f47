/*
 * Turns a filter, aggregate or field-assignment expression into a typed tree of TExprNode objects
 * and then into an encoded byte buffer. A recursive-descent chain runs from ParseExpr (OR, lowest
 * precedence) through AND, NOT, comparisons, additive and multiplicative operators down to
 * ParseExpr7 (operands). Each level reads the shared cursor state (FText, FSourcePtr, FTokenPtr,
 * FToken, FTokenString, FNumericLit) that NextToken advances. Each level also fixes node data
 * types and scope kinds as it builds. SetExprParams must run to fill FilterData and DataSize; the
 * constructor does this only when given non-empty text.
 */
namespace Borland.Vcl {
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Design;
using Borland.Vcl.Units;
using System.Runtime.InteropServices;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

[TUnitName("Borland.Vcl.DBCommon")]
public partial class TExprParser : IDisposable {

internal string
FDecimalSeparator;

internal TFilterExpr
FFilter;

/// <summary>
/// Fixed 38-byte copy of the caller's field map; it is handed to every TFilterExpr that
/// SetExprParams creates.
/// </summary>
internal byte[]
FFieldMap;

internal string
FText;

/// <summary>
/// One-based read position in FText (characters are read as FText[P - 1]); SetExprParams resets it
/// to 1.
/// </summary>
internal int
FSourcePtr;

/// <summary>
/// Start of the current token; with FSourcePtr it marks the token span that TokenName quotes in
/// error messages.
/// </summary>
internal int
FTokenPtr;

internal string
FTokenString;

/// <summary>
/// Resource strings read in the constructor; ParseExpr7 turns a bare symbol equal to either one
/// into a constant 1 or 0.
/// </summary>
internal string
FStrTrue;

internal string
FStrFalse;

internal TExprToken
FToken;

internal TExprToken
FPrevToken;

internal byte[]
FFilterData;

/// <summary>
/// Tells ParseExpr7 whether the current literal becomes an ftFloat or an ftString constant.
/// </summary>
internal bool
FNumericLit;

internal int
FDataSize;

internal TParserOptions
FParserOptions;

internal string
FFieldName;

internal TDataSet
FDataSet;

internal TBits
FDependentFields;

protected internal bool
Disposed_;

/// <summary>
/// Lookahead that does not move FSourcePtr: it skips characters with codes 1 to 32 and stops early
/// at a NUL. It returns true only if the next character is '('. ParseExpr7 uses it to tell a
/// function call such as "UPPER (Name)" from a field named UPPER.
/// </summary>
internal bool NextTokenIsLParen() {
bool Result;
int P;
P = FSourcePtr;
while (P <= (FText?.Length ?? 0) && FText[P - 1] != 0 && FText[P - 1] <= 32u)
P = P + 1;
if (P <= (FText?.Length ?? 0) && FText[P - 1] == '(')
Result = true; else
Result = false;
return Result;
}

/// <summary>
/// Builds a left-deep chain, so "a OR b OR c" becomes OR(OR(a, b), c); the left operand is captured
/// before ParseExpr2 parses the right one.
/// </summary>
internal TExprNode ParseExpr() {
TExprNode Result;
Result = ParseExpr2();
while (TokenSymbolIs("OR")) {
NextToken();
Result = FFilter.NewNode(TExprNodeKind.enOperator, TCANOperator.coOR, Variants.Unassigned(), Result, ParseExpr2());
GetScopeKind(Result, Result.FLeft, Result.FRight);
Result.FDataType = TFieldType.ftBoolean;
}
return Result;
}

internal TExprNode ParseExpr2() {
TExprNode Result;
Result = ParseExpr3();
while (TokenSymbolIs("AND")) {
NextToken();
Result = FFilter.NewNode(TExprNodeKind.enOperator, TCANOperator.coAND, Variants.Unassigned(), Result, ParseExpr3());
GetScopeKind(Result, Result.FLeft, Result.FRight);
Result.FDataType = TFieldType.ftBoolean;
}
return Result;
}

internal TExprNode ParseExpr3() {
TExprNode Result;
// NOT binds to a single comparison-level operand. The NOT node has no right child, so GetScopeKind
// copies its operand's scope.
if (TokenSymbolIs("NOT")) {
NextToken();
Result = FFilter.NewNode(TExprNodeKind.enOperator, TCANOperator.coNOT, Variants.Unassigned(), ParseExpr4(), null);
Result.FDataType = TFieldType.ftBoolean;
} else
Result = ParseExpr4();
// When no NOT was read and Result is a leaf, both children are null and GetScopeKind leaves the
// scope untouched.
GetScopeKind(Result, Result.FLeft, Result.FRight);
return Result;
}

internal TExprNode ParseExpr4() {
TExprNode Result;
TExprNode Left, Right;
TCANOperator Op;
Result = ParseExpr5();
// Only one comparison is consumed here, so the comparison operators do not chain the way OR and
// AND do.
if (FToken >= TExprToken.etEQ && FToken <= TExprToken.etLT || FToken == TExprToken.etLIKE || FToken == TExprToken.etISNULL || FToken == TExprToken.etISNOTNULL || FToken == TExprToken.etIN) {
switch (FToken) {
case TExprToken.etEQ:
case TExprToken.etNE:
case TExprToken.etGE:
case TExprToken.etLE:
case TExprToken.etGT:
case TExprToken.etLT:
// Indexes LogicalOperators by the token's offset from etEQ, which relies on etEQ through etLT
// being contiguous and in the same order as that table.
Op = Borland.Vcl.Units.DBCommon.LogicalOperators[(int)(FToken) - (int)(TExprToken.etEQ)];
break;
case TExprToken.etLIKE:
Op = TCANOperator.coLIKE;
break;
case TExprToken.etISNULL:
Op = TCANOperator.coISBLANK;
break;
case TExprToken.etISNOTNULL:
Op = TCANOperator.coNOTBLANK;
break;
case TExprToken.etIN:
Op = TCANOperator.coIN;
break;
default:
Op = TCANOperator.coNOTDEFINED;
break;
}
NextToken();
Left = Result;
// IN needs a parenthesised list whose items are full expressions. "x IN ()" raises
// SExprEmptyInList, and text that ends before ')' raises SExprNoRParen.
if (Op == TCANOperator.coIN) {
if (FToken != TExprToken.etLParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoLParen"), new object[] { TokenName() }, null);
NextToken();
Result = FFilter.NewNode(TExprNodeKind.enOperator, TCANOperator.coIN, Variants.Unassigned(), Left, null);
Result.FDataType = TFieldType.ftBoolean;
if (FToken != TExprToken.etRParen) {
Result.FArgs = new TList();
do {
Right = ParseExpr();
// When the left side is a date/time type, each list item takes that type, so a string item is
// encoded as a date/time value.
if (Borland.Vcl.Units.DBCommon.IsTemporal(Left.FDataType))
Right.FDataType = Left.FDataType;
Result.FArgs.Add(Right);
if (FToken != TExprToken.etComma && FToken != TExprToken.etRParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoRParenOrComma"), new object[] { TokenName() }, null);
if (FToken == TExprToken.etComma)
NextToken();
} while (FToken != TExprToken.etRParen && FToken != TExprToken.etEnd);
if (FToken != TExprToken.etRParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoRParen"), new object[] { TokenName() }, null);
NextToken();
} else
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprEmptyInList"), null);
} else {
// IS NULL and IS NOT NULL have no right operand, so Right stays null for them.
if (Op != TCANOperator.coISBLANK && Op != TCANOperator.coNOTBLANK)
Right = ParseExpr5(); else
Right = null;
Result = FFilter.NewNode(TExprNodeKind.enOperator, Op, Variants.Unassigned(), Left, Right);
if (Right != null) {
// A constant compared with a field takes the field's type and size, so the literal in "Price >
// '10'" is encoded the way Price is stored.
if (Left.FKind == TExprNodeKind.enField && Right.FKind == TExprNodeKind.enConst) {
Right.FDataType = Left.FDataType;
Right.FDataSize = Left.FDataSize;
} else if (Right.FKind == TExprNodeKind.enField && Left.FKind == TExprNodeKind.enConst) {
Left.FDataType = Right.FDataType;
Left.FDataSize = Right.FDataSize;
}
}
// LIKE on blob or Oracle LOB fields is allowed, with a constant pattern typed as a string. For any
// other binary operator, a bytes, blob or LOB operand on either side raises SExprTypeMis.
if ((Left.FDataType >= TFieldType.ftBlob && Left.FDataType <= TFieldType.ftTypedBinary || Left.FDataType >= TFieldType.ftOraBlob && Left.FDataType <= TFieldType.ftOraClob) && Op == TCANOperator.coLIKE) {
if (Right.FKind == TExprNodeKind.enConst)
Right.FDataType = TFieldType.ftString;
} else if (Op != TCANOperator.coISBLANK && Op != TCANOperator.coNOTBLANK) {
if (Left.FDataType == TFieldType.ftBytes || Left.FDataType >= TFieldType.ftBlob && Left.FDataType <= TFieldType.ftTypedBinary || Left.FDataType >= TFieldType.ftOraBlob && Left.FDataType <= TFieldType.ftOraClob
|| Right != null && (Right.FDataType == TFieldType.ftBytes || Right.FDataType >= TFieldType.ftBlob && Right.FDataType <= TFieldType.ftTypedBinary || Right.FDataType >= TFieldType.ftOraBlob && Right.FDataType <= TFieldType.ftOraClob))
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprTypeMis"), null);
}
Result.FDataType = TFieldType.ftBoolean;
if (Right != null) {
// This covers operands that are not a plain field/constant pair, such as DATE(x) compared with a
// string literal. The string side is retyped to the temporal side's type.
if (Borland.Vcl.Units.DBCommon.IsTemporal(Left.FDataType) && (Right.FDataType == TFieldType.ftString || Right.FDataType >= TFieldType.ftFixedChar && Right.FDataType <= TFieldType.ftWideString || Right.FDataType == TFieldType.ftGuid))
Right.FDataType = Left.FDataType;
else if (Borland.Vcl.Units.DBCommon.IsTemporal(Right.FDataType) && (Left.FDataType == TFieldType.ftString || Left.FDataType >= TFieldType.ftFixedChar && Left.FDataType <= TFieldType.ftWideString || Left.FDataType == TFieldType.ftGuid))
Left.FDataType = Right.FDataType;
}
GetScopeKind(Result, Left, Right);
}
}
return Result;
}

internal TExprNode ParseExpr5() {
TExprNode Result;
TExprNode Left;
TExprNode Right;
TCANOperator Op;
Result = ParseExpr6();
// Addition and subtraction are accepted only with poExtSyntax; without it the first '+' or '-'
// raises SExprNoArith.
while (FToken >= TExprToken.etADD && FToken <= TExprToken.etSUB) {
if ((FParserOptions & TParserOptions.poExtSyntax) == 0)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoArith"), null);
Op = Borland.Vcl.Units.DBCommon.ArithOperators[(int)(FToken) - (int)(TExprToken.etADD)];
Left = Result;
NextToken();
Right = ParseExpr6();
Result = FFilter.NewNode(TExprNodeKind.enOperator, Op, Variants.Unassigned(), Left, Right);
TypeCheckArithOp(Result);
GetScopeKind(Result, Left, Right);
}
return Result;
}

internal TExprNode ParseExpr6() {
TExprNode Result;
TExprNode Left;
TExprNode Right;
TCANOperator Op;
Result = ParseExpr7();
while (FToken >= TExprToken.etMUL && FToken <= TExprToken.etDIV) {
if ((FParserOptions & TParserOptions.poExtSyntax) == 0)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoArith"), null);
// Indexes the same ArithOperators table from etADD, as ParseExpr5 does, so the table must list
// operators in token order from etADD through etDIV.
Op = Borland.Vcl.Units.DBCommon.ArithOperators[(int)(FToken) - (int)(TExprToken.etADD)];
Left = Result;
NextToken();
Right = ParseExpr7();
Result = FFilter.NewNode(TExprNodeKind.enOperator, Op, Variants.Unassigned(), Left, Right);
TypeCheckArithOp(Result);
GetScopeKind(Result, Left, Right);
}
return Result;
}

internal TExprNode ParseExpr7() {
TExprNode Result;
string FuncName;
switch (FToken) {
case TExprToken.etSymbol:
// A symbol counts as a function call only with poExtSyntax, a following '(' and a name in the
// TokenSymbolIsFunc list. Any other symbol falls through to NULL, true/false or a field reference.
if ((FParserOptions & TParserOptions.poExtSyntax) != 0 && NextTokenIsLParen() && TokenSymbolIsFunc(FTokenString)) {
FuncName = FTokenString;
NextToken();
if (FToken != TExprToken.etLParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoLParen"), new object[] { TokenName() }, null);
NextToken();
// "COUNT(*)" is stored under its own name so GetFuncResultInfo can accept it with no arguments.
if (SysUtils.CompareText(FuncName, "count") == 0 && FToken == TExprToken.etMUL) {
FuncName = "COUNT(*)";
NextToken();
}
Result = FFilter.NewNode(TExprNodeKind.enFunc, TCANOperator.coNOTDEFINED, FuncName, null, null);
// An empty argument list such as "GETDATE()" leaves FArgs null. The closing ')' is consumed by the
// NextToken after the switch.
if (FToken != TExprToken.etRParen) {
Result.FArgs = new TList();
do {
Result.FArgs.Add(ParseExpr());
if (FToken != TExprToken.etComma && FToken != TExprToken.etRParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoRParenOrComma"), new object[] { TokenName() }, null);
if (FToken == TExprToken.etComma)
NextToken();
} while (FToken != TExprToken.etRParen && FToken != TExprToken.etEnd);
} else
Result.FArgs = null;
GetFuncResultInfo(Result);
} else if (TokenSymbolIs("NULL")) {
Result = FFilter.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Variants.Null(), null, null);
Result.FScopeKind = TExprScopeKind.skConst;
} else if (TokenSymbolIs(FStrTrue)) {
Result = FFilter.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, (sbyte)1, null, null);
Result.FScopeKind = TExprScopeKind.skConst;
} else if (TokenSymbolIs(FStrFalse)) {
Result = FFilter.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, (sbyte)0, null, null);
Result.FScopeKind = TExprScopeKind.skConst;
} else {
// Any remaining symbol is read as a field name and its scope is marked as a field.
Result = FFilter.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, FTokenString, null, null);
Result.FScopeKind = TExprScopeKind.skField;
}
break;
case TExprToken.etName:
Result = FFilter.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, FTokenString, null, null);
Result.FScopeKind = TExprScopeKind.skField;
break;
case TExprToken.etLiteral:
// A literal keeps its token text as data, and FNumericLit picks its type.
Result = FFilter.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, FTokenString, null, null);
if (FNumericLit)
Result.FDataType = TFieldType.ftFloat; else
Result.FDataType = TFieldType.ftString;
Result.FScopeKind = TExprScopeKind.skConst;
break;
// A parenthesised expression returns the inner tree unchanged; only the ')' is checked here, and
// the shared NextToken below consumes it.
case TExprToken.etLParen:
NextToken();
Result = ParseExpr();
if (FToken != TExprToken.etRParen)
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoRParen"), new object[] { TokenName() }, null);
break;
default:
Db.DatabaseErrorFmt(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprExpected"), new object[] { TokenName() }, null);
Result = null;
break;
}
// Every successful case ends on its last token (the operand itself or a closing ')'), so this
// single call moves past it.
NextToken();
return Result;
}

/// <summary>
/// Gives error text for the current token. It quotes the characters from FTokenPtr up to
/// FSourcePtr, or uses the SExprNothing message when that span is empty.
/// </summary>
internal string TokenName() {
string Result;
if (FSourcePtr == FTokenPtr)
Result = System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNothing"); else
{
Result = System.bpk(FText, FTokenPtr, FSourcePtr - FTokenPtr);
Result = "'" + Result + "'";
}
return Result;
}

/// <summary>
/// Keyword tests match only etSymbol tokens and ignore case via CompareText, so a literal token
/// spelled AND never matches.
/// </summary>
internal bool TokenSymbolIs([In] string S) {
bool Result;
if (FToken == TExprToken.etSymbol && SysUtils.CompareText(FTokenString, S) == 0)
Result = true; else
Result = false;
return Result;
}

internal bool TokenSymbolIsFunc([In] string S) {
bool Result;
if (SysUtils.CompareText(S, "UPPER") == 0 || SysUtils.CompareText(S, "LOWER") == 0 || SysUtils.CompareText(S, "SUBSTRING") == 0 || SysUtils.CompareText(S, "TRIM") == 0 || SysUtils.CompareText(S, "TRIMLEFT") == 0 || SysUtils.CompareText(S, "TRIMRIGHT") == 0 || SysUtils.CompareText(S, "YEAR") == 0 || SysUtils.CompareText(S, "MONTH") == 0 || SysUtils.CompareText(S, "DAY") == 0 || SysUtils.CompareText(S, "HOUR") == 0 || SysUtils.CompareText(S, "MINUTE") == 0 || SysUtils.CompareText(S, "SECOND") == 0 || SysUtils.CompareText(S, "GETDATE") == 0 || SysUtils.CompareText(S, "DATE") == 0 || SysUtils.CompareText(S, "TIME") == 0 || SysUtils.CompareText(S, "SUM") == 0 || SysUtils.CompareText(S, "MIN") == 0 || SysUtils.CompareText(S, "MAX") == 0 || SysUtils.CompareText(S, "AVG") == 0 || SysUtils.CompareText(S, "COUNT") == 0)
Result = true; else
Result = false;
return Result;
}

/// <summary>
/// Sets a function node's result type and scope. The default is ftString, which covers UPPER,
/// LOWER, SUBSTRING and the TRIM variants. Every function except COUNT(*) and GETDATE needs at
/// least one argument.
/// </summary>
internal void GetFuncResultInfo(TExprNode Node) {
string FuncName;
Node.FDataType = TFieldType.ftString;
FuncName = Variants.VarToStr(Node.FData);
if (SysUtils.CompareText(FuncName, "COUNT(*)") != 0 && SysUtils.CompareText(FuncName, "GETDATE") != 0)
if (Node.FArgs == null || Node.FArgs.Count == 0)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprTypeMis"), null);
// By default the scope follows the first argument; the branches below override it for aggregates
// and GETDATE.
if (!(Node.FArgs == null || Node.FArgs.Count == 0))
Node.FScopeKind = ((TExprNode)Node.FArgs[0]).FScopeKind;
// SUM and AVG return floats and COUNT returns integers, while MIN and MAX keep their first
// argument's type. All of these mark the node skAgg, which SetExprParams checks against
// poAggregate.
if (SysUtils.CompareText(FuncName, "SUM") == 0 || SysUtils.CompareText(FuncName, "AVG") == 0) {
Node.FDataType = TFieldType.ftFloat;
Node.FScopeKind = TExprScopeKind.skAgg;
} else if (SysUtils.CompareText(FuncName, "MIN") == 0 || SysUtils.CompareText(FuncName, "MAX") == 0) {
Node.FDataType = ((TExprNode)Node.FArgs[0]).FDataType;
Node.FScopeKind = TExprScopeKind.skAgg;
} else if (SysUtils.CompareText(FuncName, "COUNT") == 0 || SysUtils.CompareText(FuncName, "COUNT(*)") == 0) {
Node.FDataType = TFieldType.ftInteger;
Node.FScopeKind = TExprScopeKind.skAgg;
} else if (SysUtils.CompareText(FuncName, "YEAR") == 0 || SysUtils.CompareText(FuncName, "MONTH") == 0 || SysUtils.CompareText(FuncName, "DAY") == 0 || SysUtils.CompareText(FuncName, "HOUR") == 0 || SysUtils.CompareText(FuncName, "MINUTE") == 0 || SysUtils.CompareText(FuncName, "SECOND") == 0) {
Node.FDataType = TFieldType.ftInteger;
Node.FScopeKind = ((TExprNode)Node.FArgs[0]).FScopeKind;
} else if (SysUtils.CompareText(FuncName, "GETDATE") == 0) {
Node.FDataType = TFieldType.ftDateTime;
Node.FScopeKind = TExprScopeKind.skConst;
} else if (SysUtils.CompareText(FuncName, "DATE") == 0) {
Node.FDataType = TFieldType.ftDate;
Node.FScopeKind = ((TExprNode)Node.FArgs[0]).FScopeKind;
} else if (SysUtils.CompareText(FuncName, "TIME") == 0) {
Node.FDataType = TFieldType.ftTime;
Node.FScopeKind = ((TExprNode)Node.FArgs[0]).FScopeKind;
}
}

/// <summary>
/// Type rules for + - * /, tried in order. Two numbers give ftFloat, and two strings give ftString
/// only with '+'. Date plus number gives ftDateTime, and date minus number keeps the left date
/// type. Date minus date gives ftFloat. A string minus a date retypes the string as that date type
/// and gives ftFloat. A string constant with a number retypes only the constant to ftDateTime and
/// leaves the node's own type unchanged. Anything else raises SExprTypeMis.
/// </summary>
internal void TypeCheckArithOp(TExprNode Node) {
TFieldType LeftType = Node.FLeft.FDataType;
TFieldType RightType = Node.FRight.FDataType;
bool LeftIsString = LeftType == TFieldType.ftString || LeftType >= TFieldType.ftFixedChar && LeftType <= TFieldType.ftWideString || LeftType == TFieldType.ftGuid;
bool RightIsString = RightType == TFieldType.ftString || RightType >= TFieldType.ftFixedChar && RightType <= TFieldType.ftWideString || RightType == TFieldType.ftGuid;
if (Borland.Vcl.Units.DBCommon.IsNumeric(LeftType) && Borland.Vcl.Units.DBCommon.IsNumeric(RightType))
Node.FDataType = TFieldType.ftFloat;
else if (LeftIsString && RightIsString && Node.FOperator == TCANOperator.coADD)
Node.FDataType = TFieldType.ftString;
else if (Borland.Vcl.Units.DBCommon.IsTemporal(LeftType) && Borland.Vcl.Units.DBCommon.IsNumeric(RightType) && Node.FOperator == TCANOperator.coADD)
Node.FDataType = TFieldType.ftDateTime;
else if (Borland.Vcl.Units.DBCommon.IsTemporal(LeftType) && Borland.Vcl.Units.DBCommon.IsNumeric(RightType) && Node.FOperator == TCANOperator.coSUB)
Node.FDataType = Node.FLeft.FDataType;
else if (Borland.Vcl.Units.DBCommon.IsTemporal(LeftType) && Borland.Vcl.Units.DBCommon.IsTemporal(RightType) && Node.FOperator == TCANOperator.coSUB)
Node.FDataType = TFieldType.ftFloat;
else if (LeftIsString && Borland.Vcl.Units.DBCommon.IsTemporal(RightType) && Node.FOperator == TCANOperator.coSUB) {
Node.FLeft.FDataType = Node.FRight.FDataType;
Node.FDataType = TFieldType.ftFloat;
} else if (LeftIsString && Borland.Vcl.Units.DBCommon.IsNumeric(RightType) && Node.FLeft.FKind == TExprNodeKind.enConst)
Node.FLeft.FDataType = TFieldType.ftDateTime;
else
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprTypeMis"), null);
}

/// <summary>
/// Combines child scopes into Root. With one child, Root copies it; with none, Root is unchanged.
/// Two constants give skConst, and an aggregate with a constant gives skAgg. A field with a
/// constant gives skField. Field mixed with aggregate, as in "Qty + SUM(Qty)", raises
/// SExprBadScope.
/// </summary>
internal void GetScopeKind(TExprNode Root, TExprNode Left, TExprNode Right) {
if (Left != null || Right != null) {
if (Right == null)
Root.FScopeKind = Left.FScopeKind; else
{
if (Left.FScopeKind == TExprScopeKind.skField && Right.FScopeKind == TExprScopeKind.skAgg || Left.FScopeKind == TExprScopeKind.skAgg && Right.FScopeKind == TExprScopeKind.skField)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprBadScope"), null);
if (Left.FScopeKind == TExprScopeKind.skConst && Right.FScopeKind == TExprScopeKind.skConst)
Root.FScopeKind = TExprScopeKind.skConst; else
if (Left.FScopeKind == TExprScopeKind.skAgg || Right.FScopeKind == TExprScopeKind.skAgg)
Root.FScopeKind = TExprScopeKind.skAgg; else
if (Left.FScopeKind == TExprScopeKind.skField || Right.FScopeKind == TExprScopeKind.skField)
Root.FScopeKind = TExprScopeKind.skField;
}
}
}

/// <summary>
/// FieldMap must hold at least 38 bytes for the Array.Copy to succeed. The decimal separator is
/// captured once here. The first TFilterExpr gets the full cloned map, while later ones built by
/// SetExprParams get the 38-byte FFieldMap. Empty text skips parsing, so FilterData stays null and
/// DataSize stays 0.
/// </summary>
public TExprParser(TDataSet DataSet, [In] string Text, TFilterOptions Options, TParserOptions ParserOptions, [In] string FieldName, TBits DepFields, byte[] FieldMap) {
FieldMap = (byte[])(FieldMap.Clone());
FFieldMap = new byte[38];
FDecimalSeparator = SysUtils.DecimalSeparator;
global::System.Array.Copy(FieldMap, FFieldMap, 38);
FStrTrue = System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:STextTrue");
FStrFalse = System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:STextFalse");
FDataSet = DataSet;
FDependentFields = DepFields;
FFilter = new TFilterExpr(DataSet, Options, ParserOptions, FieldName, DepFields, FieldMap);
if (System.bpe(Text, "") != 0)
SetExprParams(Text, Options, ParserOptions, FieldName);
}

/// <summary>
/// Frees the filter once; Disposed_ makes later calls do nothing.
/// </summary>
public virtual void Dispose() {
if (!(Disposed_)) {
object Obj = (object)FFilter;
SysUtils.FreeAndNil(ref Obj);
FFilter = (TFilterExpr)Obj;
Disposed_ = true;
}
}

/// <summary>
/// Parses Text from the start and stores the encoded result. Any previous filter is freed and
/// replaced first. NextToken must run before ParseExpr so that FToken holds the first token.
/// </summary>
public void SetExprParams([In] string Text, TFilterOptions Options, TParserOptions ParserOptions, [In] string FieldName) {
TExprNode Root;
TExprNode Left;
FParserOptions = ParserOptions;
if (FFilter != null)
FFilter.Free();
FFilter = new TFilterExpr(FDataSet, Options, ParserOptions, FieldName, FDependentFields, FFieldMap);
FText = Text;
FSourcePtr = 1;
FFieldName = FieldName;
NextToken();
Root = ParseExpr();
// Text left over after a complete expression, such as "A = 1 B", raises SExprTermination.
if (FToken != TExprToken.etEnd)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprTermination"), null);
// Aggregate mode requires an aggregate root, and filter mode rejects one.
if ((FParserOptions & TParserOptions.poAggregate) != 0 && Root.FScopeKind != TExprScopeKind.skAgg)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNotAgg"), null);
if ((FParserOptions & TParserOptions.poAggregate) == 0 && Root.FScopeKind == TExprScopeKind.skAgg)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprNoAggFilter"), null);
// With poAssignField, the expression becomes the source of an ASSIGN node whose target is a field
// node for FFieldName. A string result is first retyped to a temporal or boolean target type.
// After that the two types must both be temporal, numeric, string or boolean.
if ((ParserOptions & TParserOptions.poAssignField) != 0) {
Left = FFilter.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, FFieldName, null, null);
if ((Borland.Vcl.Units.DBCommon.IsTemporal(Left.FDataType) || Left.FDataType == TFieldType.ftBoolean)
&& (Root.FDataType == TFieldType.ftString || Root.FDataType >= TFieldType.ftFixedChar && Root.FDataType <= TFieldType.ftWideString || Root.FDataType == TFieldType.ftGuid))
Root.FDataType = Left.FDataType;
if (!(Borland.Vcl.Units.DBCommon.IsTemporal(Left.FDataType) && Borland.Vcl.Units.DBCommon.IsTemporal(Root.FDataType))
&& !(Borland.Vcl.Units.DBCommon.IsNumeric(Left.FDataType) && Borland.Vcl.Units.DBCommon.IsNumeric(Root.FDataType))
&& !((Left.FDataType == TFieldType.ftString || Left.FDataType >= TFieldType.ftFixedChar && Left.FDataType <= TFieldType.ftWideString || Left.FDataType == TFieldType.ftGuid)
&& (Root.FDataType == TFieldType.ftString || Root.FDataType >= TFieldType.ftFixedChar && Root.FDataType <= TFieldType.ftWideString || Root.FDataType == TFieldType.ftGuid))
&& (Left.FDataType != TFieldType.ftBoolean || Root.FDataType != TFieldType.ftBoolean))
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprTypeMis"), null);
Root = FFilter.NewNode(TExprNodeKind.enOperator, TCANOperator.coASSIGN, Variants.Unassigned(), Root, Left);
}
// A plain filter, with neither poAggregate nor poAssignField, must yield a boolean, so "Qty + 1"
// is rejected with SExprIncorrect.
if ((FParserOptions & TParserOptions.poAggregate) == 0 && (ParserOptions & TParserOptions.poAssignField) == 0 && Root.FDataType != TFieldType.ftBoolean)
Db.DatabaseError(System.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SExprIncorrect"), null);
// Encodes the finished tree and records the buffer size the filter reports.
FFilterData = FFilter.GetFilterData(Root);
FDataSize = FFilter.FExprBufSize;
}

[Browsable(false)]
public byte[] FilterData {
get {
return FFilterData;
}
}

[Browsable(false)]
public int DataSize {
get {
return FDataSize;
}
}

/// <summary>
/// Free, ClassType and the static metaclass helpers below delegate to TObjectHelper. The static
/// ones receive the metaclass as Self.
/// </summary>
public void Free() {
TObjectHelper.Free(this);
}

[return: TAliasType(typeof(_TClass))]
public _TClass ClassType() {
return TObjectHelper.ClassType(this);
}

[TMethod(TMemberFilters.mfStatic)]
public static string ClassName(TExprParserMeta Self) {
return TObjectHelper.ClassName(Self);
}

[TMethod(TMemberFilters.mfStatic)]
public static bool ClassNameIs(TExprParserMeta Self, [In] string Name) {
return TObjectHelper.ClassNameIs(Self, Name);
}

[TMethod(TMemberFilters.mfStatic)]
[return: TAliasType(typeof(_TClass))]
public static _TClass ClassParent(TExprParserMeta Self) {
return TObjectHelper.ClassParent(Self);
}

[TMethod(TMemberFilters.mfStatic)]
public static Type ClassInfo(TExprParserMeta Self) {
return TObjectHelper.ClassInfo(Self);
}

[TMethod(TMemberFilters.mfStatic)]
public static bool InheritsFrom(TExprParserMeta Self, _TClass AClass) {
return TObjectHelper.InheritsFrom(Self, AClass);
}

[TMethod(TMemberFilters.mfStatic)]
public static MemberInfo MethodAddress(TExprParserMeta Self, [In] string AName) {
return TObjectHelper.MethodAddress(Self, AName);
}

[TMethod(TMemberFilters.mfStatic)]
public static string MethodName(TExprParserMeta Self, MemberInfo ACode) {
return TObjectHelper.MethodName(Self, ACode);
}

public object FieldAddress([In] string AName) {
return TObjectHelper.FieldAddress(this, AName);
}

public void Dispatch(ref object Message) {
TObjectHelper.Dispatch(this, ref Message);
}

/// <summary>
/// Runs the DBCommon unit's class constructor first, so its static tables such as LogicalOperators
/// and ArithOperators are initialised before parsing.
/// </summary>
static TExprParser() {
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCommon).TypeHandle);
}

/// <summary>
/// Advances Context.P while System.boq, given TheSet, accepts the one-based current character of
/// FText, stopping past Context.Len. Context is passed by reference, so the caller sees the new
/// position.
/// </summary>
private static void asm([In] TExprParser Self, [In] ref NextTokenContext Context, byte[] TheSet) {
while (Context.P <= Context.Len && System.boq(TheSet, Self.FText[Context.P - 1], 32)) {
Context.P = Context.P + 1;
}
}

/// <summary>
/// Metaclass for TExprParser. Instance is a shared object, and CreateInstance passes its arguments
/// straight to the TExprParser constructor. The static constructor makes TExprParser's own static
/// setup run first.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class TExprParserMeta : _TClass
{
public static TExprParserMeta Instance = new TExprParserMeta();
public TExprParserMeta()
{
FInstanceTypeHandle = typeof(TExprParser).TypeHandle;
}
public virtual object CreateInstance(TDataSet DataSet, [In] string Text, TFilterOptions Options, TParserOptions ParserOptions, [In] string FieldName, TBits DepFields, byte[] FieldMap)
{
object Result = new TExprParser(DataSet, Text, Options, ParserOptions, FieldName, DepFields, FieldMap);
return Result;
}
static TExprParserMeta()
{
global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExprParser).TypeHandle);
}
}
}
}
