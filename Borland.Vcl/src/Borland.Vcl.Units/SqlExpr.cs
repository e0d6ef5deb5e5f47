/*
 * Static helpers that turn TFieldType values into driver type codes through parallel lookup
 * tables, copy parameter values into unmanaged buffers for ISQLCommand_setParameter, and read
 * connection options, blob sizes and BCD values back from the driver. The static constructor
 * builds the tables and DbxError, passes Finalization to bsq, and then calls Initialization, so
 * SQLResources holds a new ge from first use until Finalization frees it. Procedure parameters are
 * kept as SPParamDesc entries in a TList whose indexes line up with a TParams collection; the two
 * Load methods build one side from the other, and FreeProcParams releases the list. Each unmanaged
 * buffer is freed in a finally block of the method that allocated it.
 */
namespace Borland.Vcl.Units {
    using Borland.Delphi;
    
    
    public sealed partial class SqlExpr {
        /// <summary>
        /// 38 entries, indexed by the ordinal of a TFieldType, giving the driver type code that the
        /// Set*Params methods compare with the Fld constants. Every value lies in 0..25, so each
        /// one is also a valid index into DataTypeMap. An ordinal past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static readonly byte[] FldTypeMap;
        
        /// <summary>
        /// Parallel to FldTypeMap (also 38 entries, same index). In this file a subtype is read
        /// only when FldTypeMap gives FldZString or FldBlob, so the nonzero entries at positions 7
        /// and 14 are never passed on from here.
        /// </summary>
        public static readonly ushort[] FldSubTypeMap;
        
        /// <summary>
        /// 26 entries indexed by driver type code, the reverse direction of FldTypeMap; each Fld
        /// constant lands on its matching type, for example DataTypeMap[FldFloat = 7] is ftFloat
        /// and DataTypeMap[FldFmtBcd = 25] is ftFMTBcd.
        /// </summary>
        public static readonly TFieldType[] DataTypeMap;
        
        /// <summary>
        /// 15 field types, mostly ftBlob, with a few memo, OLE, graphic and Oracle LOB types at
        /// fixed positions.
        /// </summary>
        public static readonly TFieldType[] BlobTypeMap;
        
        /// <summary>
        /// Null until Initialization runs at the end of the static constructor; Finalization frees
        /// it and sets it back to null.
        /// </summary>
        internal static Borland.Vcl.Units.ge SQLResources;
        
        /// <summary>
        /// 27 messages, each produced by bqm from a SqlConst resource name, kept in the listed
        /// order.
        /// </summary>
        internal static readonly string[] DbxError;
        
        /// <summary>
        /// Driver type codes that FldTypeMap yields and that the parameter methods switch on; only
        /// these codes get special handling, and any other code is passed through unchanged.
        /// </summary>
        private const ushort FldUnknown = 0;
        
        private const ushort FldZString = 1;
        
        private const ushort FldBlob = 3;
        
        private const ushort FldFloat = 7;
        
        private const ushort FldBcd = 8;
        
        private const ushort FldBytes = 9;
        
        private const ushort FldVarBytes = 15;
        
        private const ushort FldAdt = 20;
        
        private const ushort FldArray = 21;
        
        private const ushort FldFmtBcd = 25;
        
        /// <summary>
        /// Order matters: the tables must exist before anything indexes them, and Finalization is
        /// passed to bsq before Initialization assigns SQLResources.
        /// </summary>
        static SqlExpr() {
            FldTypeMap = new byte[] {
                    ((byte)(0)),
                    ((byte)(1)),
                    ((byte)(5)),
                    ((byte)(6)),
                    ((byte)(12)),
                    ((byte)(4)),
                    ((byte)(7)),
                    ((byte)(7)),
                    ((byte)(8)),
                    ((byte)(2)),
                    ((byte)(10)),
                    ((byte)(11)),
                    ((byte)(9)),
                    ((byte)(15)),
                    ((byte)(6)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(17)),
                    ((byte)(1)),
                    ((byte)(1)),
                    ((byte)(18)),
                    ((byte)(20)),
                    ((byte)(21)),
                    ((byte)(22)),
                    ((byte)(23)),
                    ((byte)(3)),
                    ((byte)(3)),
                    ((byte)(0)),
                    ((byte)(0)),
                    ((byte)(0)),
                    ((byte)(1)),
                    ((byte)(24)),
                    ((byte)(25))};
            FldSubTypeMap = new ushort[] {
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(21)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(29)),
                    ((ushort)(23)),
                    ((ushort)(22)),
                    ((ushort)(26)),
                    ((ushort)(24)),
                    ((ushort)(25)),
                    ((ushort)(27)),
                    ((ushort)(28)),
                    ((ushort)(0)),
                    ((ushort)(31)),
                    ((ushort)(32)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(34)),
                    ((ushort)(33)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0)),
                    ((ushort)(0))};
            DataTypeMap = new TFieldType[] {
                    TFieldType.ftUnknown,
                    TFieldType.ftString,
                    TFieldType.ftDate,
                    TFieldType.ftBlob,
                    TFieldType.ftBoolean,
                    TFieldType.ftSmallint,
                    TFieldType.ftInteger,
                    TFieldType.ftFloat,
                    TFieldType.ftBCD,
                    TFieldType.ftBytes,
                    TFieldType.ftTime,
                    TFieldType.ftDateTime,
                    TFieldType.ftWord,
                    TFieldType.ftInteger,
                    TFieldType.ftUnknown,
                    TFieldType.ftVarBytes,
                    TFieldType.ftUnknown,
                    TFieldType.ftCursor,
                    TFieldType.ftLargeint,
                    TFieldType.ftLargeint,
                    TFieldType.ftADT,
                    TFieldType.ftArray,
                    TFieldType.ftReference,
                    TFieldType.ftDataSet,
                    TFieldType.ftTimeStamp,
                    TFieldType.ftFMTBcd};
            BlobTypeMap = new TFieldType[] {
                    TFieldType.ftMemo,
                    TFieldType.ftBlob,
                    TFieldType.ftFmtMemo,
                    TFieldType.ftParadoxOle,
                    TFieldType.ftGraphic,
                    TFieldType.ftDBaseOle,
                    TFieldType.ftTypedBinary,
                    TFieldType.ftBlob,
                    TFieldType.ftBlob,
                    TFieldType.ftBlob,
                    TFieldType.ftBlob,
                    TFieldType.ftOraClob,
                    TFieldType.ftOraBlob,
                    TFieldType.ftBlob,
                    TFieldType.ftBlob};
            // Cleared here and then set by the Initialization call at the end of this constructor.
            SQLResources = null;
            DbxError = new string[] {
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNOERROR"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SWARNING"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNOMEMORY"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDFLDTYPE"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDHNDL"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNOTSUPPORTED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDTIME"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDXLATION"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SOUTOFRANGE"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDPARAM"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SEOF"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SSQLPARAMNOTSET"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDUSRPASS"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDPRECISION"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDLEN"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDXISOLEVEL"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDTXNID"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SDUPLICATETXNID"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SDRIVERRESTRICTED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SLOCALTRANSACTIVE"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SMULTIPLETRANSNOTENABLED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SCONNECTIONFAILED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SDRIVERINITFAILED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SOPTLOCKFAILED"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SINVALIDREF"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNOTABLE"),
                    Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SMISSINGPARAMINSQL")};
            // Hands Finalization to bsq as a _FinalizeHandler, so SQLResources is released later
            // through that handler.
            Borland.Delphi.Units.System.bsq(new Borland.Delphi._FinalizeHandler(Finalization));
            Initialization();
        }
        
        /// <summary>
        /// Gets the driver's quoted form of an object name. Name is first stored on the connection
        /// as the qualified-name option, and only then is the quoted-name option read back, so the
        /// two calls must stay in this order. A nonzero status from either call goes to DS.SQLError
        /// with exceptConnection.
        /// </summary>
        internal static System.String AddQuoteCharToObjectName(Borland.Vcl.Units.TCustomSQLDataSet DS, System.String Name) {
            ushort Status;
            System.String d = "";
            Status = Borland.Vcl.Units.DBXpress.ISQLConnection_SetOption(DS.GetInternalConnection().FISQLConnection, Borland.Vcl.Units.TSQLConnectionOption.eConnQualifiedName, Name);
            if ((Status != 0)) {
                DS.SQLError(Status, Borland.Vcl.Units.TSQLExceptionType.exceptConnection);
            }
            short BytesRead;
            // The 256-byte unmanaged buffer is prepared by InitializeBuffer with 0 before the read
            // and is freed in finally, even if SQLError throws.
            nint ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            try {
                Borland.Vcl.Units.DBCommon.InitializeBuffer(ptr, 256, 0);
                Status = Borland.Vcl.Units.DBXpress.ISQLConnection_GetOption(DS.GetInternalConnection().FISQLConnection, Borland.Vcl.Units.TSQLConnectionOption.eConnQuotedObjectName, ptr, ((short)(256)), out BytesRead);
                if ((Status != 0)) {
                    DS.SQLError(Status, Borland.Vcl.Units.TSQLExceptionType.exceptConnection);
                }
                // Only BytesRead bytes are converted as ANSI text, so the string ends where the
                // driver says it ends, not at the buffer size.
                d = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr, ((int)(BytesRead)));
            }
            finally {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            }
            return d;
        }
        
        /// <summary>
        /// Converts the scope flags to a driver bit mask: tsTable becomes 1, tsView 2, tsSysTable 4
        /// and tsSynonym 8. For example, tsTable with tsView gives 3, and an empty set gives 0.
        /// </summary>
        internal static uint GetTableScope(Borland.Vcl.Units.TTableScopes Scope) {
            uint d = 0;
            if (((Scope 
                        & Borland.Vcl.Units.TTableScopes.tsTable) 
                        != 0)) {
                d = (d | 1);
            }
            if (((Scope 
                        & Borland.Vcl.Units.TTableScopes.tsView) 
                        != 0)) {
                d = (d | 2);
            }
            if (((Scope 
                        & Borland.Vcl.Units.TTableScopes.tsSysTable) 
                        != 0)) {
                d = (d | 4);
            }
            if (((Scope 
                        & Borland.Vcl.Units.TTableScopes.tsSynonym) 
                        != 0)) {
                d = (d | 8);
            }
            return d;
        }
        
        /// <summary>
        /// Reads Setting from a read-only registry key under RootKey 2147483649. If the read gives
        /// nothing (d compares equal to "" through brt), the result is Default placed in the folder
        /// of the running program, for example C:\App\x.exe with dbxdrivers.ini gives
        /// C:\App\dbxdrivers.ini.
        /// </summary>
        internal static System.String GetRegistryFile(System.String Setting, System.String Default, bool DesignMode) {
            Borland.Vcl.Units.TRegistry reg;
            System.String d = "";
            reg = new Borland.Vcl.Units.TRegistry();
            try {
                reg.RootKey = 2147483649;
                // When the key cannot be opened, d stays "" and the fallback below applies.
                if (reg.OpenKeyReadOnly("\\Software\\Borland\\BDS\\dbExpress")) {
                    d = reg.ReadString(Setting);
                }
            }
            finally {
                // The registry object is freed in finally before the fallback path is built.
                reg.Free();
            }
            if ((Borland.Delphi.Units.System.brt(d, "") == 0)) {
                System.String AppName = Borland.Delphi.Units.System.ParamStr(0);
                System.String AppDir = System.IO.Path.GetDirectoryName(AppName);
                d = (AppDir + ("\\" + Default));
            }
            return d;
        }
        
        /// <summary>
        /// Looks up the driver settings file under "Driver Registry File", falling back to
        /// dbxdrivers.ini beside the program.
        /// </summary>
        public static System.String GetDriverRegistryFile([System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool DesignMode) {
            System.String d = Borland.Vcl.Units.SqlExpr.GetRegistryFile("Driver Registry File", "dbxdrivers.ini", DesignMode);
            return d;
        }
        
        /// <summary>
        /// Looks up the connections file under "Connection Registry File", falling back to
        /// dbxconnections.ini beside the program.
        /// </summary>
        public static System.String GetConnectionRegistryFile([System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool DesignMode) {
            System.String d = Borland.Vcl.Units.SqlExpr.GetRegistryFile("Connection Registry File", "dbxconnections.ini", DesignMode);
            return d;
        }
        
        /// <summary>
        /// Returns the blob size of field FieldNo for the current record and stores it in
        /// DataSet.CurrentBlobSize. At Eof the result is 0 and CurrentBlobSize is set to 0. A null
        /// blob also yields 0.
        /// </summary>
        internal static uint GetBlobSize(Borland.Vcl.Units.TCustomSQLDataSet DataSet, int FieldNo) {
            Borland.Delphi.LongBool pbIsNull = default(Borland.Delphi.LongBool);
            ushort Status;
            uint d = 0;
            if (!DataSet.Eof) {
                // With MaxBlobSize 0 this returns 0 at once, skipping the CurrentBlobSize
                // assignment at the end, so CurrentBlobSize keeps its earlier value.
                if ((DataSet.MaxBlobSize == 0)) {
                    return d;
                }
                // FieldNo is narrowed to ushort for the driver call.
                Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getBlobSize(DataSet.FSQLCursor, ((ushort)(FieldNo)), ref d, ref pbIsNull);
                if ((Status != 0)) {
                    DataSet.SQLError(Status, Borland.Vcl.Units.TSQLExceptionType.exceptCursor);
                }
                // A null blob reports 0 whatever size the driver wrote into d.
                if ((((int)(pbIsNull)) != 0)) {
                    d = 0;
                }
            }
            DataSet.CurrentBlobSize = d;
            return d;
        }
        
        /// <summary>
        /// Replaces parameter pieces in SQL with " ? ". Quote is the first character of QuoteChar,
        /// and a missing, zero or space character becomes a single quote. Result is only a search
        /// copy, where NextPiece finds where each piece starts (I) and ends (P). Each replacement
        /// is made on SQL, which is returned. A null QuoteChar throws at .Length.
        /// </summary>
        internal static System.String FixParams(System.String SQL, int Count, System.String QuoteChar) {
            int I;
            char Quote = ((char)(0));
            if ((QuoteChar.Length > 0)) {
                Quote = QuoteChar[0];
            }
            if ((((int)(Quote)) == 0)) {
                Quote = '\'';
            }
            else {
                if ((((int)(Quote)) == ' ')) {
                    Quote = '\'';
                }
            }
            bool IgnoreCount = false;
            int P;
            System.String Tmp;
            System.String Result = SQL;
            // A value of 0 or less means no piece was found, and SQL comes back unchanged.
            I = Borland.Vcl.Units.SqlExpr.NextPiece(Result, IgnoreCount, Quote, false);
            if ((I > 0)) {
                do {
                    Result = Borland.Delphi.Units.System.brz(Result, (I + 1), ((Result?.Length ?? 0)
                                    - I));
                    // Passing true asks NextPiece for the end of the current piece. When it
                    // returns 0, the rest of Result is treated as the piece.
                    P = Borland.Vcl.Units.SqlExpr.NextPiece(Result, IgnoreCount, Quote, true);
                    if ((P == 0)) {
                        Tmp = Borland.Delphi.Units.System.brz(Result, 1, (Result?.Length ?? 0));
                    }
                    else {
                        Tmp = Borland.Delphi.Units.System.brz(Result, 1, (P - 1));
                    }
                    // Each piece found in Result is swapped for " ? " in SQL itself, so the
                    // returned text contains the placeholders while Result is only used to find
                    // pieces.
                    SQL = Borland.Vcl.Units.SysUtils.StringReplace(SQL, Tmp, " ? ", 0);
                    I = Borland.Vcl.Units.SqlExpr.NextPiece(Result, IgnoreCount, Quote, false);
                }
                while ((I > 0));
            }
            Result = SQL;
            return Result;
        }
        
        /// <summary>
        /// Loads IniFileName into a TMemIniFile, copies Section's name=value lines into a string
        /// list and returns the value for Setting. A missing section or key gives the empty string
        /// that TStrings.Values returns. The ini object is freed before the list.
        /// </summary>
        internal static System.String GetProfileString(System.String Section, System.String Setting, System.String IniFileName) {
            Borland.Vcl.Units.TStrings S = new Borland.Vcl.Units.TStringList();
            try {
                Borland.Vcl.Units.TMemIniFile I = new Borland.Vcl.Units.TMemIniFile(IniFileName);
                I.ReadSectionValues(Section, S);
                try {
                    return S.get_Values(Setting);
                }
                finally {
                    I.Free();
                }
            }
            finally {
                S.Free();
            }
        }
        
        /// <summary>
        /// Copies Param's value into Buffer through Param.GetData. Nothing happens when Buffer is
        /// zero. The caller must supply at least Param.GetDataSize() bytes.
        /// </summary>
        internal static void GetParamData(Borland.Vcl.Units.TParam Param, nint Buffer, [System.Runtime.InteropServices.In()] nint DrvLocale) {
            if ((Buffer != ((nint)(System.IntPtr.Zero)))) {
                switch (Param.DataType) {
                    case Borland.Vcl.Units.TFieldType.ftString:
                    case Borland.Vcl.Units.TFieldType.ftMemo:
                    case Borland.Vcl.Units.TFieldType.ftFixedChar:
                        // String-like types are converted with VarToStr and stored in NativeStr
                        // first, so GetData writes that string form into Buffer.
                        System.String Param_S = Borland.Vcl.Units.Variants.VarToStr(Param.Value);
                        Param.NativeStr = Param_S;
                        Param.GetData(Buffer);
                        break;
                    default:
                        Param.GetData(Buffer);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Counts the entries in ProcParams that follow Index and share pArgDesc.iParamNum. iUnits1
        /// counts the direct children and iUnits2 counts all descendants. Each child records in
        /// ChildPos its offset from the parent. For example, a parent at 0 with two plain children
        /// at 1 and 2 gets iUnits1 = iUnits2 = 2, ChildPos[1] = 1 and ChildPos[2] = 2.
        /// </summary>
        internal static void CalcUnits([System.Runtime.InteropServices.In()] Borland.Vcl.Units.TParams Params, [System.Runtime.InteropServices.In()] Borland.Vcl.Units.TList ProcParams, [System.Runtime.InteropServices.In()] int Index, ref Borland.Vcl.Units.SPParamDesc pArgDesc, ref ushort[] ChildPos) {
            int I = (Index + 1);
            pArgDesc.iUnits1 = ((short)(0));
            pArgDesc.iUnits2 = ((short)(0));
            // The loop is bounded by Params.Count but indexes ProcParams, so the two lists must be
            // at least equally long.
            while ((I < Params.Count)) {
                Borland.Vcl.Units.SPParamDesc o = ((Borland.Vcl.Units.SPParamDesc)(ProcParams[I]));
                // The first entry with a different iParamNum ends this parent's children.
                if ((o.iParamNum != pArgDesc.iParamNum)) {
                    break;
                }
                pArgDesc.iUnits1 = ((short)((pArgDesc.iUnits1 + 1)));
                pArgDesc.iUnits2 = ((short)((pArgDesc.iUnits2 + 1)));
                ChildPos[I] = ((ushort)((I - Index)));
                // A nested ADT child is counted recursively, its descendants are added to the
                // parent's iUnits2, and the scan skips ahead by that count.
                if ((o.iDataType == Borland.Vcl.Units.TFieldType.ftADT)) {
                    CalcUnits(Params, ProcParams, I, ref o, ref ChildPos);
                    pArgDesc.iUnits2 = ((short)((pArgDesc.iUnits2 + o.iUnits2)));
                    I = (I + ((int)(o.iUnits2)));
                }
                else {
                    I = (I + 1);
                }
            }
        }
        
        /// <summary>
        /// Copies exactly 34 bytes from Buffer into a TBcd through FromBytes and runs arp on it.
        /// Buffer must hold at least 34 readable bytes. The initial __Initialize__ value is
        /// replaced by FromBytes.
        /// </summary>
        internal static Borland.Vcl.Units.TBcd ReadBcdFromBuffer(nint Buffer) {
            Borland.Vcl.Units.TBcd bcd = default(Borland.Vcl.Units.TBcd);
            bcd.__Initialize__();
            byte[] buf = new byte[34];
            System.Runtime.InteropServices.Marshal.Copy(Buffer, buf, 0, 34);
            bcd = Borland.Vcl.Units.TBcd.FromBytes(buf);
            bcd.arp();
            return bcd;
        }
        
        /// <summary>
        /// Binds each stored-procedure parameter to Command, taking data from Params and length,
        /// type and nesting from the matching ProcParams entry at the same index. Each value is
        /// copied into a temporary unmanaged buffer that lives only until setParameter returns. A
        /// nonzero status goes to Sender.SQLError.
        /// </summary>
        internal static void SetProcedureParams([System.Runtime.InteropServices.In()] Borland.Vcl.Units.TSQLConnection Sender, [System.Runtime.InteropServices.In()] nint Command, [System.Runtime.InteropServices.In()] Borland.Vcl.Units.TParams Params, Borland.Vcl.Units.TList ProcParams) {
            Borland.Vcl.Units.TBcd bcd = default(Borland.Vcl.Units.TBcd);
            bcd.__Initialize__();
            ushort Status;
            ushort DBType;
            ushort SubType;
            int Size;
            int OutSize;
            int Units2;
            int NullType;
            uint ArrayUnits;
            nint BufPtr;
            nint DrvLocale = ((nint)(System.IntPtr.Zero));
            Borland.Vcl.Units.SPParamDesc pArgDesc;
            // Starts as all zeros, so top-level parameters keep child position 0. CalcUnits fills
            // in the entries for children of an ADT or array parameter when that parent's index is
            // processed, which always comes before its children's indexes.
            ushort[] ChildPos = new ushort[Params.Count];
            for (int idx = 0; (idx < Params.Count); idx = (idx + 1)) {
                BufPtr = ((nint)(System.IntPtr.Zero));
                try {
                    // An unset direction is treated as input and written back to the parameter.
                    if ((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptUnknown)) {
                        Params[idx].ParamType = Borland.Vcl.Units.TParamType.ptInput;
                    }
                    // One-based position: parameter idx is sent as idx + 1.
                    ArrayUnits = ((uint)((idx + 1)));
                    DBType = Borland.Vcl.Units.SqlExpr.FldTypeMap[((int)(Params[idx].DataType))];
                    SubType = 0;
                    if (((DBType == FldZString)
                                || (DBType == FldBlob))) {
                        SubType = Borland.Vcl.Units.SqlExpr.FldSubTypeMap[((int)(Params[idx].DataType))];
                    }
                    else {
                        // A type with no driver code raises SNoParameterValue, formatted with the
                        // parameter's name.
                        if ((DBType == FldUnknown)) {
                            object[] brackets = new object[1];
                            brackets[0] = Params[idx].Name;
                            Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNoParameterValue"), brackets, null);
                        }
                    }
                    pArgDesc = ((Borland.Vcl.Units.SPParamDesc)(ProcParams[idx]));
                    OutSize = ((int)(pArgDesc.iLen));
                    Units2 = pArgDesc.iUnits2;
                    // From here on the type code comes from the procedure description, not the
                    // TParam. The subtype chosen above from the TParam's type is kept.
                    DBType = Borland.Vcl.Units.SqlExpr.FldTypeMap[((int)(pArgDesc.iDataType))];
                    // Input and input/output values are sized by their data. Pure output
                    // parameters use the declared iLen, because they carry no data yet.
                    if ((Params[idx].ParamType != Borland.Vcl.Units.TParamType.ptOutput)) {
                        Size = Params[idx].GetDataSize();
                    }
                    else {
                        Size = ((int)(pArgDesc.iLen));
                    }
                    // Only a null input parameter skips the buffer. Null input/output parameters
                    // still get one filled from their value.
                    if (((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptInput)
                                && Params[idx].IsNull)) {
                        NullType = 1;
                    }
                    else {
                        if ((Size > 0)) {
                            NullType = 0;
                            BufPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);
                            if ((Params[idx].ParamType != Borland.Vcl.Units.TParamType.ptOutput)) {
                                Borland.Vcl.Units.SqlExpr.GetParamData(Params[idx], BufPtr, DrvLocale);
                            }
                            else {
                                // The output buffer is zero-filled so the driver starts from
                                // cleared memory.
                                for (int J = 0; (J < Size); J = (J + 1)) {
                                    System.Runtime.InteropServices.Marshal.WriteByte(BufPtr, J, ((byte)(0)));
                                }
                            }
                            // Input parameters report Size 0 to the driver.
                            if ((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptInput)) {
                                Params[idx].Size = 0;
                            }
                            // Output parameters other than float send an OutSize of 0 and skip the
                            // type-specific sizing below.
                            if (((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptOutput)
                                        && (DBType != FldFloat))) {
                                OutSize = 0;
                            }
                            else {
                                switch (DBType) {
                                    case FldZString:
                                    case FldBlob:
                                    case FldBytes:
                                    case FldVarBytes:
                                        OutSize = Size;
                                        Units2 = 0;
                                        // When an input/output value is larger than the declared
                                        // Size, Size is widened by the data size less the 2-byte
                                        // prefix for VarBytes or the 1-byte terminator for
                                        // ZString. For example, a ZString with data size 11 and
                                        // Size 5 becomes Size 10.
                                        if (((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptInputOutput)
                                                    && (Size > Params[idx].Size))) {
                                            if ((DBType == FldVarBytes)) {
                                                Params[idx].Size = (Size - 2);
                                            }
                                            else {
                                                if ((DBType == FldZString)) {
                                                    Params[idx].Size = (Size - 1);
                                                }
                                                else {
                                                    Params[idx].Size = Size;
                                                }
                                            }
                                        }
                                        break;
                                    case FldFloat:
                                        // A precision of 4 sends a 4-byte float; any other value
                                        // sends 8 bytes.
                                        if ((Params[idx].Precision == 4)) {
                                            OutSize = 4;
                                        }
                                        else {
                                            OutSize = 8;
                                        }
                                        break;
                                    // Both BCD codes are sent as FldBcd. When no Size is set,
                                    // precision and scale come from the BCD value itself, with
                                    // scale taken from the low six bits of SignSpecialPlaces.
                                    case FldBcd:
                                    case FldFmtBcd:
                                        DBType = FldBcd;
                                        if ((Params[idx].Size == 0)) {
                                            bcd = Borland.Vcl.Units.SqlExpr.ReadBcdFromBuffer(BufPtr);
                                            bcd.arp();
                                            Params[idx].Size = bcd.Precision;
                                            Units2 = (bcd.SignSpecialPlaces 
                                                        & 63);
                                        }
                                        else {
                                            Units2 = Params[idx].NumericScale;
                                        }
                                        break;
                                    case FldAdt:
                                    case FldArray:
                                        // CalcUnits updates pArgDesc's unit counts and writes the
                                        // ChildPos offsets for the following entries.
                                        Borland.Vcl.Units.SqlExpr.CalcUnits(Params, ProcParams, idx, ref pArgDesc, ref ChildPos);
                                        OutSize = Size;
                                        break;
                                }
                            }
                        }
                        else {
                            // A parameter with no data and no size is sent as null, except ADT and
                            // array parameters, which raise SObjectTypenameRequired instead.
                            if (((DBType == FldAdt)
                                        || (DBType == FldArray))) {
                                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SObjectTypenameRequired"), null);
                            }
                            NullType = 1;
                        }
                    }
                    // The position is ArrayUnits - ChildPos[idx]. For example, a child at idx 1
                    // with ChildPos 1 is sent as position 2 - 1 = 1, its parent's position, with
                    // child number 1.
                    Status = Borland.Vcl.Units.DBXpress.ISQLCommand_setParameter(Command, ((ushort)((ArrayUnits - ChildPos[idx]))), ChildPos[idx], ((Borland.Vcl.Units.TSTMTParamType)(((byte)(pArgDesc.iArgType)))), DBType, SubType, Params[idx].Size, Units2, ((uint)(OutSize)), BufPtr, NullType);
                    if ((Status != 0)) {
                        Sender.SQLError(Status, Borland.Vcl.Units.TSQLExceptionType.exceptConnection, ((nint)(System.IntPtr.Zero)));
                    }
                }
                finally {
                    // Runs after setParameter or after any error, so each buffer is released
                    // before the next parameter.
                    if ((BufPtr != ((nint)(System.IntPtr.Zero)))) {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(BufPtr);
                    }
                }
            }
        }
        
        /// <summary>
        /// Frees every SPParamDesc and then the list, leaving the caller's variable null. A null
        /// list is ignored.
        /// </summary>
        public static void FreeProcParams(ref Borland.Vcl.Units.TList ProcParams) {
            if ((ProcParams != null)) {
                for (int idx = 0; (idx < ProcParams.Count); idx = (idx + 1)) {
                    Borland.Vcl.Units.SPParamDesc o = ((Borland.Vcl.Units.SPParamDesc)(ProcParams[idx]));
                    o.Free();
                }
                // FreeAndNil takes an object by reference, so the list goes through tmp and the
                // resulting null is copied back into ProcParams.
                object tmp = ProcParams;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref tmp);
                ProcParams = ((Borland.Vcl.Units.TList)(tmp));
            }
        }
        
        /// <summary>
        /// Appends one SPParamDesc per parameter, in order, keeping indexes aligned with Params.
        /// Precision and NumericScale are stored in iUnits1 and iUnits2, which CalcUnits later
        /// overwrites for ADT and array parents.
        /// </summary>
        public static void LoadProcParamListItems(Borland.Vcl.Units.TParams Params, Borland.Vcl.Units.TList ProcParams) {
            for (int idx = 0; (idx < Params.Count); idx = (idx + 1)) {
                Borland.Vcl.Units.SPParamDesc PD = new Borland.Vcl.Units.SPParamDesc();
                PD.szName = Params[idx].Name;
                PD.iArgType = Params[idx].ParamType;
                PD.iDataType = Params[idx].DataType;
                PD.iUnits1 = ((short)(Params[idx].Precision));
                PD.iUnits2 = ((short)(Params[idx].NumericScale));
                // Input parameters leave iLen at its default, because SetProcedureParams sizes
                // them from their data.
                if ((Params[idx].ParamType != Borland.Vcl.Units.TParamType.ptInput)) {
                    PD.iLen = ((uint)(Params[idx].Size));
                }
                ProcParams.Add(PD);
            }
        }
        
        /// <summary>
        /// Appends one TParam per descriptor to Params without clearing it. Name, direction and
        /// type are copied, and Size is copied only for non-input parameters. Precision and scale
        /// are not copied back.
        /// </summary>
        public static void LoadParamListItems(Borland.Vcl.Units.TParams Params, Borland.Vcl.Units.TList ProcParams) {
            for (int idx = 0; (idx < ProcParams.Count); idx = (idx + 1)) {
                Borland.Vcl.Units.TParam P;
                Borland.Vcl.Units.SPParamDesc o = ((Borland.Vcl.Units.SPParamDesc)(ProcParams[idx]));
                P = (((object)(Params.Add())) as Borland.Vcl.Units.TParam);
                P.Name = o.szName;
                P.ParamType = o.iArgType;
                P.DataType = o.iDataType;
                if ((P.ParamType != Borland.Vcl.Units.TParamType.ptInput)) {
                    P.Size = ((int)(o.iLen));
                }
            }
        }
        
        /// <summary>
        /// Binds ordinary query parameters to Command as a flat list: position idx + 1, child
        /// position 0, and direction cast straight from ParamType through a byte. Each value goes
        /// into its own unmanaged buffer, freed in finally. A nonzero status goes to
        /// Sender.SQLError.
        /// </summary>
        internal static void SetQueryParams([System.Runtime.InteropServices.In()] Borland.Vcl.Units.TSQLConnection Sender, [System.Runtime.InteropServices.In()] nint Command, [System.Runtime.InteropServices.In()] Borland.Vcl.Units.TParams Params) {
            ushort DBType;
            ushort SubType;
            int Precision;
            int Scale;
            uint ArrayUnits;
            uint SizeUsed;
            ushort Status;
            nint DrvLocale;
            Borland.Vcl.Units.TBcd bcd = default(Borland.Vcl.Units.TBcd);
            bcd.__Initialize__();
            DrvLocale = ((nint)(System.IntPtr.Zero));
            for (int idx = 0; (idx < Params.Count); idx = (idx + 1)) {
                int IsNull;
                nint BufPtr = ((nint)(System.IntPtr.Zero));
                // The null flag is taken before an unknown direction is changed to input.
                if (Params[idx].IsNull) {
                    IsNull = 1;
                }
                else {
                    IsNull = 0;
                }
                try {
                    if ((Params[idx].ParamType == Borland.Vcl.Units.TParamType.ptUnknown)) {
                        Params[idx].ParamType = Borland.Vcl.Units.TParamType.ptInput;
                    }
                    ArrayUnits = ((uint)((idx + 1)));
                    DBType = Borland.Vcl.Units.SqlExpr.FldTypeMap[((int)(Params[idx].DataType))];
                    SubType = 0;
                    Precision = 0;
                    Scale = 0;
                    if (((DBType == FldZString)
                                || (DBType == FldBlob))) {
                        SubType = Borland.Vcl.Units.SqlExpr.FldSubTypeMap[((int)(Params[idx].DataType))];
                    }
                    else {
                        if ((DBType == FldUnknown)) {
                            object[] brackets = new object[1];
                            brackets[0] = Params[idx].Name;
                            Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNoParameterValue"), brackets, null);
                        }
                    }
                    // The data size is sent even for null values, and the string and byte cases
                    // below call GetDataSize again, expecting the same number.
                    SizeUsed = ((uint)(Params[idx].GetDataSize()));
                    if ((IsNull == 1)) {
                        // Null values still get a zero-length allocation, so BufPtr is nonzero and
                        // is freed in finally like the others.
                        BufPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(0);
                    }
                    else {
                        BufPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(((int)(SizeUsed)));
                        Borland.Vcl.Units.SqlExpr.GetParamData(Params[idx], BufPtr, DrvLocale);
                    }
                    switch (DBType) {
                        case FldZString:
                            // Precision excludes the terminator: a data size of 6 gives precision
                            // 5. An empty value gives 0.
                            if ((SizeUsed > 0)) {
                                Precision = (Params[idx].GetDataSize() - 1);
                            }
                            else {
                                Precision = 0;
                            }
                            Scale = 0;
                            break;
                        case FldBlob:
                            Precision = ((int)(SizeUsed));
                            break;
                        case FldBytes:
                            Precision = Params[idx].GetDataSize();
                            break;
                        case FldVarBytes:
                            // The 2-byte prefix is excluded: a data size of 12 gives precision 10.
                            Precision = (Params[idx].GetDataSize() - 2);
                            break;
                        case FldFloat:
                            Precision = 8;
                            break;
                        case FldBcd:
                        case FldFmtBcd:
                            DBType = FldBcd;
                            // A null BCD keeps precision and scale 0. Otherwise both are read from
                            // the buffer just filled, with scale from the low six bits of
                            // SignSpecialPlaces. Types without a case here are sent with precision
                            // 0 and scale 0.
                            if ((IsNull == 0)) {
                                bcd = Borland.Vcl.Units.SqlExpr.ReadBcdFromBuffer(BufPtr);
                                bcd.arp();
                                Precision = bcd.Precision;
                                Scale = (bcd.SignSpecialPlaces 
                                            & 63);
                            }
                            break;
                    }
                    Status = Borland.Vcl.Units.DBXpress.ISQLCommand_setParameter(Command, ((ushort)(ArrayUnits)), 0, ((Borland.Vcl.Units.TSTMTParamType)(((byte)(Params[idx].ParamType)))), DBType, SubType, Precision, Scale, SizeUsed, BufPtr, IsNull);
                    if ((Status != 0)) {
                        Sender.SQLError(Status, Borland.Vcl.Units.TSQLExceptionType.exceptConnection, ((nint)(System.IntPtr.Zero)));
                    }
                }
                finally {
                    if ((BufPtr != ((nint)(System.IntPtr.Zero)))) {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(BufPtr);
                    }
                }
            }
        }
        
        /// <summary>
        /// Rewrites the 34-byte BCD at BcdData in place so it fits the given precision and scale. A
        /// zero pointer is ignored. The memory must hold 34 readable and writable bytes.
        /// </summary>
        internal static void NormalizeBcdData(nint BcdData, ushort Precision, ushort Scale) {
            Borland.Vcl.Units.TBcd bcd = default(Borland.Vcl.Units.TBcd);
            byte[] buf;
            bcd.__Initialize__();
            if ((BcdData != ((nint)(System.IntPtr.Zero)))) {
                // Precision is capped at 32: a request of 40 becomes 32.
                if ((Precision > 32)) {
                    Precision = ((ushort)(32));
                }
                buf = new byte[34];
                System.Runtime.InteropServices.Marshal.Copy(BcdData, buf, 0, 34);
                bcd = Borland.Vcl.Units.TBcd.FromBytes(buf);
                bcd.arp();
                // Only the low six bits of Scale are compared below; the full Scale, including bit
                // 128, goes to Normalize in the general branch.
                ushort ScalePlaces = ((ushort)((Scale & 63)));
                // When SignSpecialPlaces is exactly 38 and the scale's low bits are 0 or 38, the
                // value is normalized to precision 32 and scale 6, or 134 (128 + 6) when bit 128
                // of Scale is set, instead of the requested pair.
                if (((bcd.SignSpecialPlaces == 38)
                            && ((ScalePlaces == 0)
                            || (ScalePlaces == 38)))) {
                    if (((Scale & 128) != 0)) {
                        bcd = bcd.Normalize(((ushort)(32)), ((ushort)(134)));
                    }
                    else {
                        bcd = bcd.Normalize(((ushort)(32)), ((ushort)(6)));
                    }
                }
                else {
                    bcd = bcd.Normalize(Precision, Scale);
                }
                bcd.arp();
                // The result is written back over the same 34 bytes it was read from.
                buf = Borland.Vcl.Units.TBcd.ToBytes(bcd);
                System.Runtime.InteropServices.Marshal.Copy(buf, 0, BcdData, 34);
            }
        }
        
        /// <summary>
        /// Runs Query on a temporary dataset bound to Connection and returns the first field of the
        /// first row as an integer. -1 marks "no result", so an empty result set, a failed open, or
        /// a row whose value is -1 all raise SNOTSUPPORTED from the finally block, after which the
        /// dataset is still freed.
        /// </summary>
        internal static int GetRows(System.String Query, Borland.Vcl.Units.TSQLConnection Connection) {
            Borland.Vcl.Units.TSQLDataSet TempQuery;
            int d = -1;
            TempQuery = new Borland.Vcl.Units.TSQLDataSet(null);
            try {
                TempQuery.SQLConnection = Connection;
                TempQuery.CommandText = Query;
                TempQuery.Active = true;
                if (!TempQuery.Eof) {
                    d = TempQuery.Fields[0].AsInteger;
                }
            }
            finally {
                // Because this runs in finally, the DatabaseError raised here replaces any
                // exception thrown while opening the query.
                if ((d == -1)) {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.SqlConst), "Borland.Vcl.SqlConst:SNOTSUPPORTED"), null);
                }
                TempQuery.Free();
            }
            return d;
        }
        
        /// <summary>
        /// Frees SQLResources and leaves it null, going through tmp because FreeAndNil takes an
        /// object reference.
        /// </summary>
        public static void Finalization() {
            try {
                object tmp = Borland.Vcl.Units.SqlExpr.SQLResources;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref tmp);
                Borland.Vcl.Units.SqlExpr.SQLResources = ((Borland.Vcl.Units.ge)(tmp));
            }
            finally {
            }
        }
        
        /// <summary>
        /// Each call assigns a new ge to SQLResources. The static constructor makes the first call.
        /// </summary>
        public static void Initialization() {
            Borland.Vcl.Units.SqlExpr.SQLResources = new Borland.Vcl.Units.ge();
        }
    }
}
