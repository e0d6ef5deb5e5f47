/*
 * Breaks SQL text into tokens and reads structure out of it. NextSQLToken is the scanner: it walks
 * a 1-based position through the text, keeps its per-call state in a gl value, and passes that
 * state by reference to StartToken, FindTokenType and Match. It returns each token with a
 * TSQLToken kind. GetTableNameFromSQL and GetIndexForOrderBy call it in a loop and carry the
 * current clause forward, so keywords and names are classified by context; from this they pull out
 * the FROM table and an index definition for ORDER BY. GetFieldInfo splits a dotted origin string
 * into database, table and field names, and the other helpers test field types, decide where
 * quoted literals end, and copy or fill unmanaged byte buffers.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace Elrevia.Vcl.Units;

public sealed partial class DBCommon
{
    internal static readonly TCANOperator[] ReverseOperator = new TCANOperator[]
    {
        TCANOperator.coEQ,
        TCANOperator.coNE,
        TCANOperator.coLT,
        TCANOperator.coGT,
        TCANOperator.coLE,
        TCANOperator.coGE
    };

    internal static readonly ushort BoolFalse = 0;

    internal static readonly TCANOperator[] LogicalOperators =
    [
        TCANOperator.coEQ, TCANOperator.coNE, TCANOperator.coGE, TCANOperator.coLE, TCANOperator.coGT,
        TCANOperator.coLT
    ];

    internal static readonly TCANOperator[] ArithOperators =
    [
        TCANOperator.coADD, TCANOperator.coSUB, TCANOperator.coMUL, TCANOperator.coDIV
    ];

    /// <summary>
    /// Runs Initialization once, before any member of the class is used.
    /// </summary>
    static DBCommon()
    {
        Initialization();
    }

    private struct UnitTypes
    {
        private TCANOperator TCANOperator;
        private NODEClass NODEClass;
        private byte[] TExprData;
        private byte[] TFieldMap;
        private TParserOption TParserOption;
        private TParserOptions TParserOptions;
        private TExprNodeKind TExprNodeKind;
        private TExprScopeKind TExprScopeKind;
        private TExprNode TExprNode;
        private TFilterExpr TFilterExpr;
        private TExprToken TExprToken;
        private TExprParser TExprParser;
        private TFieldInfo TFieldInfo;
        private TSQLToken TSQLToken;
    }

    /// <summary>
    /// Looks ahead one token from p using a copy of the position, so on a mismatch p and Str are
    /// left untouched. On a case-insensitive match the token is appended to Str after a space and p
    /// moves past it. For example, Str "GROUP" followed by " by" becomes "GROUP by".
    /// </summary>
    internal static bool Match(ref gl d, ref int p, string Value, ref string Str)
    {
        bool matched;
        int tmpP = p;
        string tmpToken;
        NextSQLToken(d.SQL, ref tmpP, out tmpToken, d.CurSection);
        matched = SysUtils.CompareText(Value, tmpToken) == 0;
        if (matched)
        {
            Str = Str + " " + tmpToken;
            p = tmpP;
        }

        return matched;
    }

    /// <summary>
    /// Classifies a token already cut out by NextSQLToken; an empty Str yields stEnd. The tests run
    /// in order, so a name after a dot is a field name even when it spells a keyword, and "*" or
    /// DISTINCT count only in the SELECT section. Multi-word keywords take their next words through
    /// Match, which also extends Str and p. "GROUP" without a following "BY" falls through and
    /// becomes a table name in the FROM section or a field name elsewhere.
    /// </summary>
    internal static TSQLToken FindTokenType(ref int p, ref gl d, ref string Str)
    {
        int tmpP;
        string tmpToken;
        TSQLToken tokenType;
        switch (Str?.Length ?? 0)
        {
            case 0:
                tokenType = TSQLToken.stEnd;
                break;
            default:
                if (SysUtils.CompareStr(Str, "*") == 0 && d.CurSection == TSQLToken.stSelect)
                    tokenType = TSQLToken.stAllFields;
                else if (d.DotStart)
                    tokenType = TSQLToken.stFieldName;
                else if (SysUtils.CompareText("DISTINCT", Str) == 0 && d.CurSection == TSQLToken.stSelect)
                    tokenType = TSQLToken.stDistinct;
                else if (SysUtils.CompareText("ASC", Str) == 0 || SysUtils.CompareText("ASCENDING", Str) == 0)
                    tokenType = TSQLToken.stAscending;
                else if (SysUtils.CompareText("DESC", Str) == 0 || SysUtils.CompareText("DESCENDING", Str) == 0)
                    tokenType = TSQLToken.stDescending;
                else if (SysUtils.CompareText("SELECT", Str) == 0)
                    tokenType = TSQLToken.stSelect;
                else if (SysUtils.CompareText("AND", Str) == 0)
                    tokenType = TSQLToken.stAnd;
                else if (SysUtils.CompareText("OR", Str) == 0)
                    tokenType = TSQLToken.stOr;
                else if (SysUtils.CompareText("LIKE", Str) == 0)
                    tokenType = TSQLToken.stLike;
                else if (SysUtils.CompareText("IS", Str) == 0)
                    if (Match(ref d, ref p, "NULL", ref Str))
                    {
                        tokenType = TSQLToken.stIsNull;
                    }
                    else
                    {
                        // IS NULL did not match, so the position and text are saved before trying
                        // NOT NULL. If NOT matches but NULL does not, both are restored, so the
                        // words after IS are scanned again and IS itself comes back as a value.
                        tmpP = p;
                        tmpToken = Str;
                        if (Match(ref d, ref p, "NOT", ref Str) && Match(ref d, ref p, "NULL", ref Str))
                        {
                            tokenType = TSQLToken.stIsNotNull;
                        }
                        else
                        {
                            p = tmpP;
                            Str = tmpToken;
                            tokenType = TSQLToken.stValue;
                        }
                    }
                else if (SysUtils.CompareText("FROM", Str) == 0)
                    tokenType = TSQLToken.stFrom;
                else if (SysUtils.CompareText("WHERE", Str) == 0)
                    tokenType = TSQLToken.stWhere;
                else if (SysUtils.CompareText("GROUP", Str) == 0 && Match(ref d, ref p, "BY", ref Str))
                    tokenType = TSQLToken.stGroupBy;
                else if (SysUtils.CompareText("HAVING", Str) == 0)
                    tokenType = TSQLToken.stHaving;
                else if (SysUtils.CompareText("UNION", Str) == 0)
                    tokenType = TSQLToken.stUnion;
                else if (SysUtils.CompareText("PLAN", Str) == 0)
                    tokenType = TSQLToken.stPlan;
                else if (SysUtils.CompareText("FOR", Str) == 0 && Match(ref d, ref p, "UPDATE", ref Str))
                    tokenType = TSQLToken.stForUpdate;
                else if (SysUtils.CompareText("ORDER", Str) == 0 && Match(ref d, ref p, "BY", ref Str))
                    tokenType = TSQLToken.stOrderBy;
                else if (SysUtils.CompareText("NULL", Str) == 0)
                    tokenType = TSQLToken.stValue;
                else if (d.CurSection == TSQLToken.stFrom)
                    tokenType = TSQLToken.stTableName;
                else
                    tokenType = TSQLToken.stFieldName;
                break;
        }

        return tokenType;
    }

    /// <summary>
    /// Records where the current token begins. TokenStart is -1 until the first character that is
    /// not a delimiter, and later calls within the same token leave it unchanged.
    /// </summary>
    internal static void StartToken(ref int p, ref gl d)
    {
        if (d.TokenStart <= 0) d.TokenStart = p;
    }

    /// <summary>
    /// Scans SQL from the 1-based position p, advances p over what it read and writes the token
    /// text to Token, which is empty at end of input. CurSection is the caller's current clause and
    /// only affects how words are classified. Plain words end at whitespace, '(' or ',' or at end
    /// of text and are classified by FindTokenType. Quotes, comments, dots, comparison runs and
    /// numbers each have their own case.
    /// </summary>
    public static TSQLToken NextSQLToken(string SQL, ref int p, out string Token, TSQLToken CurSection)
    {
        gl d;
        d.CurSection = CurSection;
        d.SQL = SQL;
        d.TokenStart = -1;
        d.DotStart = false;
        int l_SQLLen;
        char TermChar;
        int tmpTokenStart;
        string tmpString;
        int index;
        l_SQLLen = d.SQL?.Length ?? 0;

        while (p <= l_SQLLen)
        {
            // Because p is 1-based, the character at p is SQL[p - 1].
            switch (d.SQL[p - 1])
            {
                // A quote starts a quoted name or literal that ends at the next copy of the same
                // quote character.
                case '"':
                case '\'':
                case '`':
                    StartToken(ref p, ref d);
                    TermChar = d.SQL[p - 1];
                    tmpTokenStart = p;
                    do
                    {
                        ++p;
                    } while (p <= l_SQLLen && d.SQL[p - 1] != TermChar);

                    // When there is no closing quote, scanning resumes one place after the opening
                    // quote, and that quote stays in the token if it started it.
                    if (p > l_SQLLen)
                    {
                        p = tmpTokenStart + 1;
                        break;
                    }

                    ++p;
                    // The text from the token start through the closing quote is dequoted using
                    // that quote character. A quoted name followed by '.' is a qualifier and is
                    // returned as a table name; one after a dot is a field name.
                    tmpString = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                    index = 1;
                    Token = SysUtils.DequotedStr(tmpString, TermChar, ref index);
                    if (d.DotStart)
                        return TSQLToken.stFieldName;

                    if (p <= l_SQLLen && d.SQL[p - 1] == '.')
                        return TSQLToken.stTableName;

                    return TSQLToken.stValue;
                // A slash followed by '*' starts a block comment, scanned until a '*' that is
                // followed by '/'. Two slashes start a line comment that runs to the next CR or
                // LF. A lone '/' simply becomes part of the current word.
                case '/':
                    StartToken(ref p, ref d);
                    ++p;
                    if (p <= l_SQLLen && (d.SQL[p - 1] == '*' || d.SQL[p - 1] == '/'))
                    {
                        if (d.SQL[p - 1] == '*')
                        {
                            do
                            {
                                ++p;
                            } while (p <= l_SQLLen &&
                                     (d.SQL[p - 1] != '*' || p >= l_SQLLen || d.SQL[p + 1 - 1] != '/'));
                        }
                        else
                        {
                            while (p <= l_SQLLen && d.SQL[p - 1] != '\n' && d.SQL[p - 1] != '\r')
                                ++p;
                        }

                        Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                        return TSQLToken.stComment;
                    }

                    break;
                // These delimiters end a pending word, which is then classified; with no word
                // pending, the whole run of delimiters is skipped. ')' is not among them and stays
                // part of a word.
                case '\n':
                case '\r':
                case ' ':
                case '(':
                case ',':
                    if (d.TokenStart > 0)
                    {
                        Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                        return FindTokenType(ref p, ref d, ref Token);
                    }

                    while (p <= l_SQLLen && (d.SQL[p - 1] == '\n' || d.SQL[p - 1] == '\r' ||
                                             d.SQL[p - 1] == ' ' || d.SQL[p - 1] == '(' ||
                                             d.SQL[p - 1] == ','))
                        ++p;
                    break;
                // A '.' after a word returns that word as a table name and leaves p on the dot.
                // The next call starts at the dot, sets DotStart, and the following word comes
                // back as a field name, so "t.name" gives "t" and then "name".
                case '.':
                    if (d.TokenStart > 0)
                    {
                        Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                        return TSQLToken.stTableName;
                    }

                    d.DotStart = true;
                    ++p;
                    break;
                // At the start of a token, a run of '<', '=' and '>' is returned as one predicate
                // such as "<>"; inside a word these characters stay part of it.
                case '<':
                case '=':
                case '>':
                    if (d.TokenStart < 1)
                    {
                        d.TokenStart = p;
                        while (p <= l_SQLLen &&
                               (d.SQL[p - 1] == '<' || d.SQL[p - 1] == '=' || d.SQL[p - 1] == '>'))
                            ++p;

                        Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                        return TSQLToken.stPredicate;
                    }

                    ++p;
                    break;
                // At the start of a token, a run of digits and dots is a number, for example
                // "12.5". Digits inside a word such as "col1" stay part of the word.
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    if (d.TokenStart < 1)
                    {
                        d.TokenStart = p;
                        while (p <= l_SQLLen &&
                               (d.SQL[p - 1] == '.' || (d.SQL[p - 1] >= '0' && d.SQL[p - 1] <= '9')))
                            ++p;

                        Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
                        return TSQLToken.stNumber;
                    }

                    ++p;
                    break;
                default:
                    StartToken(ref p, ref d);
                    ++p;
                    break;
            }
        }

        // The text has run out: the pending word is classified, or stEnd is reported with an empty
        // Token.
        if (d.TokenStart > 0)
        {
            Token = Elrevia.Delphi.Units.System.Copy(d.SQL, d.TokenStart, p - d.TokenStart);
            return FindTokenType(ref p, ref d, ref Token);
        }

        Token = "";
        return TSQLToken.stEnd;
    }

    /// <summary>
    /// Returns the first name after FROM, or an empty string when there is no FROM. Token kinds
    /// from stSelect through stForUpdate are clause keywords and become the current section, which
    /// changes how NextSQLToken classifies words.
    /// </summary>
    public static string GetTableNameFromSQL(string SQL)
    {
        string tableName;
        TSQLToken tmpResult;
        TSQLToken curSection;
        string tmpToken;
        int p = 1;
        tableName = "";
        curSection = TSQLToken.stUnknown;
        do
        {
            tmpResult = NextSQLToken(SQL, ref p, out tmpToken, curSection);
            if (tmpResult >= TSQLToken.stSelect && tmpResult <= TSQLToken.stForUpdate)
                curSection = tmpResult;
        } while (tmpResult != TSQLToken.stFrom && tmpResult != TSQLToken.stEnd);

        if (tmpResult == TSQLToken.stFrom)
        {
            do
            {
                tmpResult = NextSQLToken(SQL, ref p, out tmpToken, curSection);
                if (tmpResult >= TSQLToken.stSelect && tmpResult <= TSQLToken.stForUpdate)
                {
                    curSection = tmpResult;
                }
                else if (tmpResult == TSQLToken.stTableName || tmpResult == TSQLToken.stValue)
                {
                    if (SysUtils.CompareStr(StrUtils.RightStr(tmpToken, 1), ";") == 0)
                        tmpToken = StrUtils.LeftStr(tmpToken, (tmpToken?.Length ?? 0) - 1);
                    tableName = tmpToken;
                    while (p <= (SQL?.Length ?? 0) && SQL[p - 1] == '.' && tmpResult != TSQLToken.stEnd)
                    {
                        tmpResult = NextSQLToken(SQL, ref p, out tmpToken, curSection);
                        tableName = tableName + "." + tmpToken;
                    }

                    break;
                }
            } while (curSection == TSQLToken.stFrom && tmpResult != TSQLToken.stTableName &&
                     tmpResult != TSQLToken.stEnd);
        }

        return tableName;
    }

    /// <summary>
    /// Joins field names with ';'. "A" plus "B" gives "A;B", and an empty list gives just the new
    /// name.
    /// </summary>
    internal static string AddToList(string Fields, string NewField)
    {
        string Result;
        if (SysUtils.CompareText(Fields, "") != 0)
            Fields = Fields + ";" + NewField;
        else
            Fields = NewField;
        Result = Fields;
        return Result;
    }

    /// <summary>
    /// Builds a TIndexDef from the ORDER BY clause. It returns null when there is no ORDER BY or
    /// none of its columns resolve. Names are kept only when DataSet.FindField finds them. DESC or
    /// DESCENDING adds the last accepted field to DescFields, so "ORDER BY 2 DESC" over fields ID,
    /// Name gives Fields "Name" and DescFields "Name".
    /// </summary>
    public static TIndexDef GetIndexForOrderBy(string SQL, TDataSet DataSet)
    {
        TIndexDef Result;
        TSQLToken tokenType;
        string token;
        TSQLToken curSection;
        int fieldNo;
        int p;
        Result = null;
        p = 1;
        curSection = TSQLToken.stUnknown;
        do
        {
            tokenType = NextSQLToken(SQL, ref p, out token, curSection);
            if (tokenType >= TSQLToken.stSelect && tokenType <= TSQLToken.stForUpdate)
                curSection = tokenType;
        } while (tokenType != TSQLToken.stOrderBy && tokenType != TSQLToken.stEnd);

        if (tokenType == TSQLToken.stOrderBy)
        {
            Result = new TIndexDef(null);
            try
            {
                string fieldName;
                string lastField = null;
                fieldName = "";
                // Each token is read with the current section, and the loop stops once a later
                // clause keyword moves curSection away from stOrderBy or the text ends.
                do
                {
                    tokenType = NextSQLToken(SQL, ref p, out token, curSection);
                    if (tokenType >= TSQLToken.stSelect && tokenType <= TSQLToken.stForUpdate)
                        curSection = tokenType;
                    else
                        switch (tokenType)
                        {
                            case TSQLToken.stFieldName:
                                fieldName = token;
                                if (DataSet.FindField(fieldName) != null)
                                {
                                    Result.Fields = AddToList(Result.Fields, fieldName);
                                    lastField = fieldName;
                                }

                                break;
                            case TSQLToken.stDescending:
                                Result.DescFields = AddToList(Result.DescFields, lastField);
                                break;
                            // A number is a 1-based column position looked up in Fields, or in
                            // FieldDefs when Fields is shorter; a number past both is skipped.
                            case TSQLToken.stNumber:
                                fieldNo = SysUtils.StrToInt(token);
                                if (DataSet.FieldCount >= fieldNo)
                                    fieldName = DataSet.Fields[fieldNo - 1].FieldName;
                                else if (DataSet.FieldDefs.Count >= fieldNo)
                                    fieldName = DataSet.FieldDefs[fieldNo - 1].Name;
                                else
                                    break;
                                if (DataSet.FindField(fieldName) != null)
                                {
                                    Result.Fields = AddToList(Result.Fields, fieldName);
                                    lastField = fieldName;
                                }

                                break;
                        }
                } while (curSection == TSQLToken.stOrderBy && tokenType != TSQLToken.stEnd);
            }
            finally
            {
                // This sits in the finally block so it also runs when a lookup throws. With no
                // fields collected, the definition is freed and Result becomes null.
                if (SysUtils.CompareText(Result.Fields, "") == 0)
                {
                    Result.Free();
                    Result = null;
                }
            }
        }

        return Result;
    }

    /// <summary>
    /// Reads the next part of a dotted name from d.Origin, starting at the 1-based d.Current and
    /// skipping spaces and dots first; a NUL there, or reaching the end, gives an empty string. A
    /// part in double quotes runs to the closing quote and may contain dots. For example,
    /// db."my.tab".col yields db, my.tab and col in turn. d.Current moves past the part only when
    /// one was read.
    /// </summary>
    internal static string ScanNextName(ref gj d)
    {
        string Result;
        char TermChar;
        int current;
        int count;
        Result = "";
        current = d.Current;
        count = 1;
        while (current <= d.Len && (d.Origin[current - 1] == '\0' || d.Origin[current - 1] == ' ' ||
                                    d.Origin[current - 1] == '.'))
        {
            if (d.Origin[current - 1] == '\0')
                return Result;
            ++current;
        }

        if (current <= d.Len)
        {
            TermChar = '.';
            if (d.Origin[current - 1] == '"')
            {
                TermChar = '"';
                ++current;
            }

            // The result is padded to the full input length so characters can be set by index,
            // then cut to the number written.
            Result = Result.PadRight(d.Len);
            while (current <= d.Len && d.Origin[current - 1] != TermChar && d.Origin[current - 1] != '\0')
            {
                // A backslash takes the next character literally and is itself dropped, except as
                // the last character, where it is kept.
                if (d.Origin[current - 1] == '\\')
                {
                    ++current;
                    if (current > d.Len || d.Origin[current - 1] == '\0')
                        --current;
                }

                Elrevia.Delphi.Units.System.SetChar(ref Result, count - 1, d.Origin[current - 1]);
                ++current;
                ++count;
            }

            Result = Result.Substring(0, count - 1);
            if (TermChar == '"' && current <= d.Len && d.Origin[current - 1] != '\0')
                ++current;

            d.Current = current;
        }

        return Result;
    }

    /// <summary>
    /// Splits Origin with ScanNextName and assigns the names from the right: the last is the field,
    /// the one before it the table, and the one before that the database. "db.tbl.fld" gives field
    /// fld, table tbl and database db. It returns true only when field and table are both
    /// non-empty, so a bare "fld" sets FieldInfo but returns false. An empty Origin, or four or
    /// more parts (which reach the fifth slot), returns false and leaves FieldInfo unchanged.
    /// </summary>
    public static bool GetFieldInfo(string Origin, ref TFieldInfo FieldInfo)
    {
        bool Result;
        gj d = default;
        d.Origin = Origin;
        string[] names = new string[5];
        int i;
        var valid = false;
        Result = false;
        if (SysUtils.CompareText(d.Origin, "") != 0)
        {
            d.Current = 1;
            var tmp = d.Origin;
            d.Len = tmp?.Length ?? 0;
            i = -1;
            do
            {
                ++i;
                names[i] = ScanNextName(ref d);
            } while (SysUtils.CompareText(names[i], "") != 0 && i != 4);

            if (i != 4)
            {
                --i;
                if (i >= 0)
                {
                    FieldInfo.OriginalFieldName = names[i];
                    --i;
                }
                else
                {
                    FieldInfo.OriginalFieldName = "";
                }

                if (i >= 0)
                {
                    FieldInfo.TableName = names[i];
                    --i;
                }
                else
                {
                    FieldInfo.TableName = "";
                }

                FieldInfo.DatabaseName = i >= 0 ? names[i] : "";

                valid = !(SysUtils.CompareText(FieldInfo.OriginalFieldName, "") == 0 ||
                          SysUtils.CompareText(FieldInfo.TableName, "") == 0);

                Result = valid;
            }
        }

        return Result;
    }

    /// <summary>
    /// Tests DataType's ordinal against a 64-bit constant used as a set of bits. The &lt; 64 guard
    /// keeps the shift inside a long, and larger ordinals are never numeric.
    /// </summary>
    internal static bool IsNumeric(TFieldType DataType)
    {
        var numeric = (int)DataType < 64 &&
                      ((1L << (int)DataType & 137472524764L) != 0L);

        return numeric;
    }

    /// <summary>
    /// True for ftTimeStamp and for ordinals from ftDate through ftDateTime, so the result depends
    /// on the enum's declared order.
    /// </summary>
    internal static bool IsTemporal(TFieldType DataType)
    {
        var temporal = DataType >= TFieldType.ftDate &&
                       DataType <= TFieldType.ftDateTime ||
                       DataType == TFieldType.ftTimeStamp;

        return temporal;
    }

    /// <summary>
    /// Advances P by one. A quote at the new position is a doubled quote inside the literal, so the
    /// literal has not ended. When a later quote exists, spaces and ')' are skipped and the next
    /// token is inspected. If that token is a field name or unknown, the literal is treated as
    /// continuing: false is returned and P moves back one place.
    /// </summary>
    internal static bool EndOfLiteral(string S, ref int P)
    {
        bool Result;
        int Len;
        string Token;
        TSQLToken tokenType;
        ++P;
        Len = S?.Length ?? 0;
        Result = P > Len || S[P - 1] != '\'';
        if (Result && P <= Len && StrUtils.PosEx("'", S, P) >= 1)
        {
            int tmpP = P;
            while (S[tmpP - 1] == ' ' || S[tmpP - 1] == ')')
                ++tmpP;

            tokenType = NextSQLToken(S, ref tmpP, out Token, TSQLToken.stValue);
            switch (tokenType)
            {
                case TSQLToken.stUnknown:
                case TSQLToken.stFieldName:
                    Result = false;
                    --P;
                    break;
            }
        }

        return Result;
    }

    /// <summary>
    /// Copies Len bytes from Source to Dest one byte at a time with Marshal. The bound is held in a
    /// long, so Len 0 gives -1 instead of wrapping and nothing is copied. Len 3 copies offsets 0, 1
    /// and 2.
    /// </summary>
    public static void CopyBuffer(nint Source, nint Dest, uint Len)
    {
        int f = 0;
        int tmpF;
        long valueB;
        valueB = Len - 1L;
        tmpF = f;
        if (valueB >= tmpF)
        {
            valueB++;
            do
            {
                Marshal.WriteByte(Dest, tmpF, Marshal.ReadByte(Source, tmpF));
                ++tmpF;
            } while (tmpF != valueB);
        }
    }

    /// <summary>
    /// Writes Value into the first Size bytes of Buffer; a Size of zero or less writes nothing.
    /// </summary>
    public static void InitializeBuffer([In] nint Buffer, int Size, byte Value)
    {
        int valueF = 0;
        int tmpF;
        long valueB;
        valueB = Size - 1;
        tmpF = valueF;
        if (valueB >= tmpF)
        {
            valueB++;
            do
            {
                Marshal.WriteByte(Buffer, tmpF, Value);
                ++tmpF;
            } while (tmpF != valueB);
        }
    }

    /// <summary>
    /// Called once from the static constructor and does no work.
    /// </summary>
    public static void Initialization()
    {
    }
}
