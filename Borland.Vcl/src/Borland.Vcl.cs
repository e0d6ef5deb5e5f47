/*
 * Wraps a native DBXpress driver library as a VCL connection component: it reads driver and
 * connection settings from ini-style registry files into Params, loads the driver DLL, and holds
 * the driver, connection and metadata handles that every other member works through. DoConnect
 * runs a fixed chain: CheckLoginParams, LoadSQLDll, GetSQLDriver, getSQLConnection,
 * GetLoginParams, RegisterTraceCallback, SetConnectionParams, connect, getSQLMetaData and
 * ConnectionOptions. DoDisconnect releases the same handles in reverse order. Schema listing, SQL
 * execution and transactions all go through those handles. Every failing native status is routed
 * to SQLError, which builds a message, stores it in LastError and raises a database error. Shared
 * counters track open transactions and SELECT statements; when the driver's per-connection
 * statement limit is reached, a cloned connection can take the next statement.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    using Variant = Object;

    /// <summary>
    /// Base connection component for connecting to a database client library or RDBMS.
    /// </summary>
    [Borland.Delphi.TUnitName("Borland.Vcl.SqlExpr")]
    public class TSQLConnection : TCustomConnection
    {
        /// <summary>
        /// Cursor codes passed to ScreenCursorProc by SetCursor. crDefault is always forwarded,
        /// while the busy cursor is shown only when SQLHourGlass is true, so a busy cursor can
        /// always be cleared.
        /// </summary>
        private const int crDefault = 0;
        private const int crHourGlass = -11;

        /// <summary>
        /// Status codes compared against native results. SQLError names statuses from 1 up to
        /// DBXERR_MAXSTATIC, with dedicated texts for NODATA and SQLERROR. Commit, Rollback and
        /// StartTransaction accept NONE and WARNING as success. DBXERR_UNKNOWN lies above
        /// MAXSTATIC, so no static text is ever chosen for it.
        /// </summary>
        private const ushort DBXERR_NONE = 0;
        private const ushort DBXERR_WARNING = 5;
        private const ushort DBXERR_NODATA = 64;
        private const ushort DBXERR_SQLERROR = 65;
        private const ushort DBXERR_MAXSTATIC = 100;
        private const ushort DBXERR_UNKNOWN = 0xFFFF;

        /// <summary>
        /// Internal representation of the active statement counter property.
        /// </summary>
        internal uint FSelectStatements;
        /// <summary>
        /// Internal memory for the number of select statements counted when a connection was last handed out for a statement.
        /// Together with MaxStmtsPerConn it decides whether a new statement needs a cloned connection.
        /// </summary>
        internal uint FPrevSelectStatements;
        /// <summary>
        /// Internal memory for the tracking of open statement handles on the connection.
        /// </summary>
        internal uint FActiveStatements;
        /// <summary>
        /// Internal memory for the AutoClone property.
        /// </summary>
        internal bool FAutoClone;
        /// <summary>
        /// If this connection is a clone, the parent connection will be assigned this value.
        /// </summary>
        internal TSQLConnection FCloneParent;
        /// <summary>
        /// Internal memory for the state of the connection object with respect to communications with a database.
        /// </summary>
        internal TConnectionState FConnectionState;
        /// <summary>
        /// Internal memory to save the name of the connection configured via the ConnectionName property of this component.
        /// </summary>
        internal string FConnectionName;
        /// <summary>
        /// Internal memory for the file where the named connections are configured.
        /// </summary>
        internal string FConnectionRegistryFile;
        /// <summary>
        /// Internal memory representation of the name of the vendor driver to be used to connect to a database.
        /// </summary>
        internal string FDriverName;
        /// <summary>
        /// Internal memory representation of the file where the vendor driver is configured.
        /// </summary>
        internal string FDriverRegistryFile;
        /// <summary>
        /// Internal memory for the GetDriverFunc property.
        /// </summary>
        internal string FGetDriverFunc;
        /// <summary>
        /// Internal memory representation of the transaction counter.  This contains the number of open transactions
        /// on a particular connection object.
        /// </summary>
        internal int FTransactionCount;
        /// <summary>
        /// Internal memory that indicates that a component is a clone of another component.  A clone can be used to run a new statement
        /// when the current connected object cannot handle the number of open statements.
        /// </summary>
        internal bool FIsCloned;
        /// <summary>
        /// Internal memory for the ISQLConnection property.  This value is the handle to the underlying DBXpress connection.
        /// </summary>
        internal IntPtr FISQLConnection;
        /// <summary>
        /// Internal memory for the KeepConnection property.  When this property is true the connection is maintained even if no datasets,
        /// queryies, stored procedures are active on it.  When it is false the connection is closed anytime there are no objects
        /// (datasets etc.) active on it.
        /// </summary>
        internal bool FKeepConnection;
        /// <summary>
        /// Internal memory for the LastError property.  When a DBXpress error occurs this property is filled with the error messge.
        /// </summary>
        internal string FLastError;
        /// <summary>
        /// Internal memory for the LibraryName property.
        /// </summary>
        internal string FLibraryName;
        /// <summary>
        /// Internal memory for a connection setting to cause that connection to load the values in the Params property before connecting to
        /// the server.
        /// </summary>
        internal bool FLoadParamsOnConnect;
        /// <summary>
        /// Internal object that contains a list of all trace monitors that use this connection.
        /// </summary>
        internal TList FMonitorUsers;
        /// <summary>
        /// Internal memory for the OnLogin override event.
        /// </summary>
        internal TSQLConnectionLoginEvent FOnLogin;
        /// <summary>
        /// Internal memory for the Params property.  Here the driver options needed to create a connection to the server
        /// are stored before connecting to the server.  If those values are changed the Connected property must be
        /// False to update the underlying DBXpress layer, otherwise an exception will be generated.
        /// </summary>
        internal TStrings FParams;
        /// <summary>
        /// Internal flag to indicate that the parameters in the Params object have already been set and not to reload them.
        /// </summary>
        internal bool FParamsLoaded;
        /// <summary>
        /// Internal memory for the maximum number of active statements the driver supports per connection.
        /// </summary>
        internal uint FMaxStmtsPerConn;
        /// <summary>
        /// Internal memory for the QuoteChar property.  The QuoteChar property is used to quote character
        /// literals when generating SQL statements.
        /// </summary>
        internal string FQuoteChar;
        /// <summary>
        /// Internal memory for the schema name that should be used for those drivers that support schema level security.
        /// </summary>
        internal string FDefaultSchemaName;
        /// <summary>
        /// Internal reference counter.  The connection is only closed when KeepConnection is switched off while it is zero.
        /// </summary>
        internal int FRefCount;
        /// <summary>
        /// Internal memory for the DBXpress layer specific to the driver that is used to connect to a particular server.  This is
        /// the value of the DLL Module handle.
        /// </summary>
        internal int FSQLDllHandle;
        /// <summary>
        /// Internal memory of the ISQLDriver object.
        /// </summary>
        internal IntPtr FSQLDriver;
        /// <summary>
        /// Internal memory for the SQLHourGlass property.  If this is set to true an hour glass will be displayed on the
        /// screen while the connection is busy.  If it is set to false then this functionality will be disabled.
        /// </summary>
        internal bool FSQLHourGlass;
        /// <summary>
        /// Internal memory for the ISQLMetaData interface.  This is the handle to the object that returns the schema information
        /// for a particular driver.
        /// </summary>
        internal IntPtr FSQLMetaData;
        /// <summary>
        /// Internal memory of a value that represents whether multiple transactions are supported for a particular driver.
        /// </summary>
        internal LongBool FSupportsMultiTrans;
        /// <summary>
        /// Internal memory for the TableScope property.  This signals which types of tables will be returned by requests to the
        /// TSQLConnection.GetTableNames method.
        /// </summary>
        internal TTableScopes FTableScope;
        /// <summary>
        /// Internal memory for trace callback assigned to the TraceCallbackEvent property.
        /// </summary>
        internal TSQLCallbackEvent FTraceCallbackEvent;
        /// <summary>
        /// Internal storage place for the client data object that will be supplied in the trace callback event.
        /// </summary>
        internal int FTraceClientData;
        /// <summary>
        /// Internal memory for the TransactionsSupported property.
        /// </summary>
        internal LongBool FTransactionsSupported;
        /// <summary>
        /// Internal memory for the VendorLib property.
        /// </summary>
        internal string FVendorLib;
        /// <summary>
        /// Internal memory for the transaction isolation level desired.
        /// </summary>
        internal TTransIsolationLevel FTransIsoLevel;
        /// <summary>
        /// Internal memory for the username passed into DoConnect.
        /// </summary>
        internal string FLoginUsername;

        /// <summary>
        /// Tests only for a native connection handle, not ConnectionState. It therefore passes as
        /// soon as DoConnect has obtained the handle, even while the state is still
        /// csStateConnecting.
        /// </summary>
        internal void CheckActive()
        {
            if (FISQLConnection == IntPtr.Zero)
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SDatabaseClosed, this);
            }
        }

        /// <summary>
        /// Guards changes that must not reach a live connection, as SetDriverName and SetParams do.
        /// In the designer it closes the connection instead of failing; at run time it raises
        /// SDatabaseOpen.
        /// </summary>
        internal void CheckInactive()
        {
            if (FISQLConnection != IntPtr.Zero)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    Close();
                }
                else
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SDatabaseOpen, this);
                }
            }
        }

        /// <summary>
        /// Called first by DoConnect. It validates the driver name, library name, vendor library
        /// and Database parameter, in that order, before any DLL is loaded. With
        /// LoadParamsOnConnect set, each value is refreshed from the registry files just before its
        /// check, so values stored on the component are overridden.
        /// </summary>
        internal void CheckLoginParams()
        {
            if (FLoadParamsOnConnect)
            {
                // Does nothing once FParamsLoaded is true. DoDisconnect clears that flag, so each
                // new connect rereads the connection section.
                LoadParamsFromIniFile("");
                // DriverName is read from the section named by FConnectionName in the connection
                // registry file, not from the driver file.
                FDriverName = Borland.Vcl.Units.SqlExpr.GetProfileString(FConnectionName, "DriverName",
                    ConnectionRegistryFile);
            }
            // An empty driver name stops the connect before the library lookups, which need it as
            // their section key.
            if (0 == System.String.CompareOrdinal(FDriverName, ""))
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SMissingDriverName, null);
            }
            if (LoadParamsOnConnect)
            {
                // The library name comes from the driver's own section of the driver registry
                // file. Only this lookup lets the design-time flag choose the file; the vendor
                // library and GetDriverFunc lookups always pass false.
                FLibraryName = SysUtils.Trim(Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName, "LibraryName",
                    Borland.Vcl.Units.SqlExpr.GetDriverRegistryFile((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)));
            }
            // A missing library name and a missing vendor library both report the same
            // SMissingDLLName error.
            if (0 == System.String.CompareOrdinal(FLibraryName, ""))
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SMissingDLLName, this);
            }
            if (LoadParamsOnConnect)
            {
                FVendorLib = SysUtils.Trim(Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName, "VendorLib",
                    Borland.Vcl.Units.SqlExpr.GetDriverRegistryFile(false)));
            }
            if (0 == System.String.CompareOrdinal(FVendorLib, ""))
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SMissingDLLName, this);
            }
            if (LoadParamsOnConnect)
            {
                // GetDriverFunc gets no emptiness check here; whatever value it has goes straight
                // into DBXpress.GetSQLDriver.
                FGetDriverFunc = SysUtils.Trim(Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName, "GetDriverFunc",
                    Borland.Vcl.Units.SqlExpr.GetDriverRegistryFile(false)));
            }
            // An empty Database value is rejected. The message depends on whether a connection
            // name exists: with none, SConnectionNameMissing is raised; otherwise
            // SMissingDataBaseName.
            if (0 == System.String.CompareOrdinal(this.Params.get_Values("Database"), ""))
            {
                if (0 == System.String.CompareOrdinal(FConnectionName, ""))
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SConnectionNameMissing, null);
                }
                else
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SMissingDataBaseName, null);
                }
            }
            {
                // Registered trace monitors apply their streamed Active state now, once all
                // parameters have passed validation.
                int Count = this.FMonitorUsers.Count;
                for (int i = 0; i < Count; i++)
                {
                    (this.FMonitorUsers[i] as TSQLMonitor).SetStreamedActive();
                }
            }
        }

        /// <summary>
        /// Used by Dispose to detach every dataset. Each pass works on index 0, so progress depends
        /// on SetConnection(null) removing that dataset and lowering DataSetCount. Closing and
        /// freeing the statement first releases the native command handle while the dataset still
        /// has its connection.
        /// </summary>
        internal void ClearConnectionUsers()
        {
            while (DataSetCount > 0)
            {
                if (this[0].Active)
                {
                    this[0].Close();
                }
                this[0].FreeStatement();
                this[0].SetConnection(null);
            }
        }

        /// <summary>
        /// Runs once for each monitor registered on entry, and each pass acts on the entry at index
        /// 0. A clone hands its monitors back to its parent; a non-clone deactivates them and
        /// clears their connection reference.
        /// </summary>
        internal void ClearMonitors()
        {
            for (int i = this.FMonitorUsers.Count; i > 0; i--)
            {
                if (this.FIsCloned)
                {
                    (this.FMonitorUsers[0] as TSQLMonitor).SwitchConnection(FCloneParent);
                }
                else
                {
                    (this.FMonitorUsers[0] as TSQLMonitor).SetActive(false);
                    (this.FMonitorUsers[0] as TSQLMonitor).FSQLConnection = null;
                }
            }
        }

        /// <summary>
        /// Frees the connection the dataset may have cloned before freeing the dataset itself,
        /// nulling the field first so the dataset no longer refers to it. KeepConnection is forced
        /// true while the dataset is freed, so any CheckDisconnect reached meanwhile leaves this
        /// connection open. The caller's setting is put back afterwards.
        /// </summary>
        internal void FreeSchemaTable(TCustomSQLDataSet DataSet)
        {
            System.Object AConnection = DataSet.FClonedConnection;
            DataSet.FClonedConnection = null;
            Borland.Delphi.TObjectHelper.Free(AConnection);
            bool SaveKeep = FKeepConnection;
            FKeepConnection = true;
            if ((DataSet) != null)
            {
                DataSet.Free();
                DataSet = null;
            }
            // With the restored value false and no active datasets left, a later CheckDisconnect
            // may close the connection.
            FKeepConnection = SaveKeep;
        }

        /// <summary>
        /// Decides whether a new statement runs here or on a fresh clone. A clone is made only when
        /// all of these hold: the driver reported a limit above zero, the SELECT count has reached
        /// it, the count has grown since the last hand-out, no transaction is open, and AutoClone
        /// is on. Example with MaxStmtsPerConn = 1: ExecuteDirect raises the count from 0 to 1,
        /// which is at least 1 and above the previous 0, so a clone is returned. The caller owns a
        /// returned clone and must free it, as ExecuteDirect does.
        /// </summary>
        internal TSQLConnection GetConnectionForStatement()
        {
            TSQLConnection Result = default(TSQLConnection);
            if (
                (FMaxStmtsPerConn > 0) &&
                (FSelectStatements >= FMaxStmtsPerConn)
                &&
                (FSelectStatements > FPrevSelectStatements) &&
                (FSelectStatements > 0)
                && (FTransactionCount <= 0) &&
                AutoClone)
            {
                Result = CloneConnection();
            }
            else
            {
                Result = this;
            }
            // Remembering the count at hand-out stops a repeated call from cloning again unless
            // another SELECT was counted first. Example: after the clone above, ExecuteDirect
            // drops the count back to 0. The next SELECT makes it 1 again, which is not above the
            // remembered 1, so this connection is reused.
            FPrevSelectStatements = FSelectStatements;
            return Result;
        }

        internal string GetConnectionName()
        {
            string Result = FConnectionName;
            return Result;
        }

        /// <summary>
        /// Resolves the driver registry path on first use and caches it. Whether the designer was
        /// active at that first call decides which file is cached, and a null or empty value
        /// triggers the lookup again.
        /// </summary>
        internal string GetFDriverRegistryFile()
        {
            if (System.String.IsNullOrEmpty(FDriverRegistryFile))
            {
                FDriverRegistryFile = Borland.Vcl.Units.SqlExpr.GetDriverRegistryFile((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) !=
                                                            0);
            }
            string Result = FDriverRegistryFile;
            return Result;
        }

        /// <summary>
        /// LocaleCode is stored as hex digits without a prefix. Adding HexDisplayPrefix makes
        /// StrToInt parse it as hex. Example: SetLocaleCode(1033) stores "0409", and this reads it
        /// back as 1033. A missing or empty entry yields 0.
        /// </summary>
        internal int GetLocaleCode()
        {
            int Result = default(int);
            if (
                0 != System.String.CompareOrdinal(FParams.get_Values("LocaleCode"), "")
            )
            {
                Result = SysUtils.StrToInt(SysUtils.HexDisplayPrefix + FParams.get_Values("LocaleCode"));
            }
            else
            {
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// The counter is raised by StartTransaction, lowered by Commit and Rollback, and reset to
        /// zero by DoDisconnect.
        /// </summary>
        internal bool GetInTransaction()
        {
            bool Result = (FTransactionCount) > (0);
            return Result;
        }

        /// <summary>
        /// Returns the stored name. When that is empty, and only during loading or with
        /// LoadParamsOnConnect set, the name is read from the driver section. The looked-up value
        /// is not cached, so every such read goes back to the file.
        /// </summary>
        internal string GetLibraryName()
        {
            string Result = FLibraryName;
            if (System.String.IsNullOrEmpty(Result))
            {
                if (
                    FLoadParamsOnConnect || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0
                )
                {
                    Result = SysUtils.Trim(Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName,
                        "LibraryName", DriverRegistryFile));
                }
            }
            return Result;
        }

        /// <summary>
        /// Builds the credential list that DoConnect passes to ISQLConnection_connect. Only the
        /// PASSWORD, USER_NAME and Database entries are copied from Params; names match
        /// case-insensitively and are rewritten in these exact spellings, and Database is trimmed.
        /// The list is filled inside BeginUpdate/EndUpdate and is complete before any login prompt
        /// sees it.
        /// </summary>
        internal void GetLoginParams(TStrings LoginParams)
        {
            LoginParams.BeginUpdate();
            try
            {
                LoginParams.Clear();
                int Count = this.FParams.Count;
                for (int i = 0; i < Count; i++)
                {
                    // Skips a Params line whose exact text is already in the list, so identical
                    // duplicate lines produce one entry.
                    if (LoginParams.IndexOf(this.FParams.get_Strings(i)) <= (-1))
                    {
                        System.String Name = FParams.get_Names(i);
                        if (SysUtils.CompareText(Name, "PASSWORD") == 0)
                        {
                            // The value is fetched again by key rather than taken from line i, so
                            // the copy uses whatever Params returns for that name.
                            LoginParams.Add(SysUtils.Format("%s=%s", new System.Object[]
                            {
                                "PASSWORD",
                                this.FParams.get_Values("PASSWORD")
                            }));
                        }
                        else if (SysUtils.CompareText(Name, "USER_NAME") == 0)
                        {
                            LoginParams.Add(SysUtils.Format("%s=%s", new System.Object[]
                            {
                                "USER_NAME",
                                this.FParams.get_Values("USER_NAME")
                            }));
                        }
                        else if (SysUtils.CompareText(Name, "Database") == 0)
                        {
                            LoginParams.Add(SysUtils.Format("%s=%s", new System.Object[]
                            {
                                "Database",
                                SysUtils.Trim(this.FParams.get_Values("Database"))
                            }));
                        }
                    }
                }
            }
            finally
            {
                LoginParams.EndUpdate();
            }
            // The prompt or handler runs after the list is built, so it starts from the stored
            // user name and can overwrite both credentials.
            if (LoginPrompt)
            {
                Login(LoginParams);
            }
        }

        /// <summary>
        /// Asks the metadata handle for a single-character quote option. FQuoteChar is reset to
        /// empty first, so a failing call or a zero character leaves quoting off. It needs a valid
        /// FSQLMetaData: ConnectionOptions calls it after connecting, and Execute calls it when
        /// rewriting parameter markers.
        /// </summary>
        internal string GetQuoteChar()
        {
            FQuoteChar = "";
            // Len is the buffer length of one character on input and receives the length the
            // driver reports.
            Int16 Len = 1;
            Char OptValue = (Char)0;
            ushort Status = DBXpress.ISQLMetaData_GetOption(FSQLMetaData,
                TSQLMetaDataOption.eMetaObjectQuoteChar, ref OptValue, Len, out Len);
            if (((0 != OptValue)) && (Status == 0))
            {
                FQuoteChar = ("" + OptValue);
            }
            string Result = FQuoteChar;
            return Result;
        }

        /// <summary>
        /// Same lookup rule as GetLibraryName: the stored value wins, and the driver file is read
        /// only when the value is empty and loading or LoadParamsOnConnect applies. The looked-up
        /// value is not cached.
        /// </summary>
        internal string GetVendorLib()
        {
            string Result = FVendorLib;
            if (System.String.IsNullOrEmpty(Result))
            {
                if (
                    FLoadParamsOnConnect || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0
                )
                {
                    Result = SysUtils.Trim(Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName,
                        "VendorLib", DriverRegistryFile));
                }
            }
            return Result;
        }

        /// <summary>
        /// An assigned OnLogin handler takes precedence and edits the list in place. Otherwise,
        /// when a global LoginDialogExProc is installed, the dialog is shown and its user name and
        /// password are written back into the list. With neither, the list is left as built.
        /// </summary>
        internal void Login(TStrings LoginParams)
        {
            if ((FOnLogin) != null)
            {
                FOnLogin(this, LoginParams);
            }
            else
            {
                string UserName = LoginParams.get_Values("USER_NAME");
                // The password starts null, so the dialog does not receive a stored password.
                string PStr = null;
                if ((Borland.Vcl.Units.Db.LoginDialogExProc) != null)
                {
                    // The default cursor is restored while the dialog is up. If the user cancels,
                    // SLoginError naming the connection is raised before the busy cursor comes
                    // back.
                    SetCursor(crDefault);
                    if (!Borland.Vcl.Units.Db.LoginDialogExProc(ConnectionName, ref UserName, ref PStr,
                        false))
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(
                            Borland.Vcl.Units.SqlConst.SLoginError, new System.Object[]
                            {
                                ConnectionName
                            }, null);
                    }
                    // The busy cursor is requested again, but SetCursor applies it only when
                    // SQLHourGlass is true.
                    SetCursor(crHourGlass);
                    LoginParams.set_Values("USER_NAME", UserName);
                    LoginParams.set_Values("PASSWORD", PStr);
                }
            }
        }

        /// <summary>
        /// Overload that opens the schema table with an empty schema name.
        /// </summary>
        internal TCustomSQLDataSet OpenSchemaTable(TSchemaType eKind, string SInfo,
                               [DefaultParameterValue("")]string SQualifier, [DefaultParameterValue("")]string SPackage)
        {
            TCustomSQLDataSet Result = OpenSchemaTable(eKind, SInfo, SQualifier, SPackage, "");
            return Result;
        }

        /// <summary>
        /// Connects if needed, then builds an unowned schema-mode dataset on this connection and
        /// opens it. Any exception during setup or opening is swallowed: the dataset is freed
        /// through FreeSchemaTable and null is returned. Callers must therefore test for null;
        /// GetProcedureParams turns null into an error, and OpenSchema leaves the list unchanged.
        /// </summary>
        internal TCustomSQLDataSet OpenSchemaTable(TSchemaType eKind, string SInfo,
                               [DefaultParameterValue("")]string SQualifier, [DefaultParameterValue("")]string SPackage, [DefaultParameterValue("")]string SSchemaName)
        {
            CheckConnection(EConnectFlag.eConnect);
            TCustomSQLDataSet Result = new TCustomSQLDataSet(null);
            try
            {
                Result.SetConnection(this);
                Result.SetSchemaInfo(eKind, SInfo, SQualifier, SPackage);
                Result.SchemaName = SSchemaName;
                Result.Active = true;
            }
            catch (Exception)
            {
                FreeSchemaTable(Result);
                Result = null;
            }
            return Result;
        }

        /// <summary>
        /// Monitors stored here are walked by CheckLoginParams, CloneConnection, CloseDataSets and
        /// ClearMonitors; UnregisterTraceMonitor removes them again.
        /// </summary>
        internal void RegisterTraceMonitor(System.Object Client)
        {
            FMonitorUsers.Add(Client);
        }

        /// <summary>
        /// True installs the callback only when both an event and non-zero client data are set,
        /// recording it in SQLResources under the connection handle between the two option calls.
        /// False clears both options and the SQLResources entry, but only while a connection handle
        /// exists. Check raises on any failing option call.
        /// </summary>
        internal void RegisterTraceCallback(bool Value)
        {
            if (Value == true)
            {
                if (((FTraceCallbackEvent) != null) && (FTraceClientData != 0))
                {
                    Check(
                        DBXpress.ISQLConnection_SetOption(FISQLConnection,
                            TSQLConnectionOption.eConnCallBack,
                            FTraceCallbackEvent));
                    Borland.Vcl.Units.SqlExpr.SQLResources.AddCallback(FISQLConnection, FTraceCallbackEvent);
                    Check(DBXpress.ISQLConnection_SetOption(FISQLConnection,
                        TSQLConnectionOption.eConnCallBackInfo,
                        FTraceClientData));
                }
            }
            else
            {
                if ((FISQLConnection) != IntPtr.Zero)
                {
                    Check(DBXpress.ISQLConnection_SetOption(FISQLConnection,
                        TSQLConnectionOption.eConnCallBack, 0));
                    Borland.Vcl.Units.SqlExpr.SQLResources.RemoveCallback(FISQLConnection);
                    Check(DBXpress.ISQLConnection_SetOption(FISQLConnection,
                        TSQLConnectionOption.eConnCallBackInfo, 0));
                }
            }
        }

        /// <summary>
        /// Leaves the driver option untouched when the key is missing or empty, so the driver's
        /// default stays in force. Otherwise the value is trimmed and upper-cased: only "TRUE"
        /// sends 1, and anything else, such as "yes" or "1", sends 0. Example: " true " becomes
        /// "TRUE" and sends 1. The status of the option call is not checked.
        /// </summary>
        internal void SetBoolParamOption(System.String Key, TSQLConnectionOption Option)
        {
            if (0 != System.String.CompareOrdinal(FParams.get_Values(Key), ""))
            {
                System.String S = SysUtils.Trim(FParams.get_Values(Key));
                System.String TS;
                if (0 != System.String.CompareOrdinal(S, null))
                {
                    TS = S.ToUpper();
                }
                else
                {
                    TS = "";
                }
                if (0 == System.String.CompareOrdinal(TS, "TRUE"))
                {
                    DBXpress.ISQLConnection_SetOption(FISQLConnection, Option, 1);
                }
                else
                {
                    DBXpress.ISQLConnection_SetOption(FISQLConnection, Option, 0);
                }
            }
        }

        /// <summary>
        /// Translates Params into native connection options. DoConnect calls it after the
        /// connection handle exists and before connect. Empty keys are skipped, so the driver keeps
        /// its defaults; option statuses are ignored. Numeric values go through StrToInt, so
        /// non-numeric text raises.
        /// </summary>
        internal void SetConnectionParams()
        {
            if (0 != System.String.CompareOrdinal(FParams.get_Values("HostName"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection, TSQLConnectionOption.eConnHostName,
                    SysUtils.Trim(FParams.get_Values("HostName")));
            }
            if (0 != System.String.CompareOrdinal(FParams.get_Values("RoleName"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection, TSQLConnectionOption.eConnRoleName,
                    SysUtils.Trim(FParams.get_Values("RoleName")));
            }
            SetBoolParamOption("WaitOnLocks", TSQLConnectionOption.eConnWaitOnLocks);
            SetBoolParamOption("CommitRetain", TSQLConnectionOption.eConnCommitRetain);
            SetBoolParamOption("AutoCommit", TSQLConnectionOption.eConnAutoCommit);
            SetBoolParamOption("BlockingMode", TSQLConnectionOption.eConnBlockingMode);
            System.String ServerCharSet = SysUtils.Trim(FParams.get_Values("ServerCharSet"));
            if (0 != System.String.CompareOrdinal(ServerCharSet, ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection, TSQLConnectionOption.eConnServerCharSet,
                    ServerCharSet);
            }
            System.String S2 = SysUtils.Trim(FParams.get_Values("ConnectionString"));
            if (0 != System.String.CompareOrdinal(S2, ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnConnectionString, S2);
            }
            // The isolation level defaults to read committed even when the key is missing, but the
            // option is sent to the driver only when the key is present.
            FTransIsoLevel = TTransIsolationLevel.xilREADCOMMITTED;
            // The key name is built from the driver name. Example: driver "X" reads the key "X
            // TransIsolation".
            System.String KeyName = SysUtils.Format("%s TransIsolation",
                new System.Object[] { DriverName });
            if (0 != System.String.CompareOrdinal(FParams.get_Values(KeyName), ""))
            {
                System.String S = FParams.get_Values(KeyName);
                System.String S3;
                if (0 != System.String.CompareOrdinal(S, null))
                {
                    S3 = S.ToLower();
                }
                else
                {
                    S3 = "";
                }
                TTransIsolationLevel L = default(TTransIsolationLevel);
                // Matching ignores case. "RepeatableRead" selects repeatable read and "DirtyRead"
                // selects dirty read; any other text, including misspellings, falls back to read
                // committed.
                if (0 == System.String.CompareOrdinal(S3, "repeatableread"))
                {
                    L = TTransIsolationLevel.xilREPEATABLEREAD;
                }
                else
                {
                    System.String S4 = FParams.get_Values(KeyName);
                    System.String TS;
                    if (0 != System.String.CompareOrdinal(S4, null))
                    {
                        TS = S4.ToLower();
                    }
                    else
                    {
                        TS = "";
                    }
                    if (0 == System.String.CompareOrdinal(TS, "dirtyread"))
                    {
                        L = TTransIsolationLevel.xilDIRTYREAD;
                    }
                    else
                    {
                        L = TTransIsolationLevel.xilREADCOMMITTED;
                    }
                }
                FTransIsoLevel = L;
                // The enum's integer value is what the driver receives.
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnTxnIsoLevel, (int)L);
            }
            if (0 != System.String.CompareOrdinal(this.FParams.get_Values("SqlDialect"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnSqlDialect,
                    SysUtils.StrToInt(SysUtils.Trim(this.FParams.get_Values("SqlDialect"))));
            }
            SetBoolParamOption("OS Authentication",
                TSQLConnectionOption.eConnOSAuthentication);
            SetBoolParamOption("Compressed", TSQLConnectionOption.eConnCompressed);
            SetBoolParamOption("Encrypted", TSQLConnectionOption.eConnEncrypted);
            // The server port is passed as trimmed text, not parsed as a number.
            if (0 != System.String.CompareOrdinal(FParams.get_Values("Server Port"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection, TSQLConnectionOption.eConnServerPort,
                    SysUtils.Trim(FParams.get_Values("Server Port")));
            }
            SetBoolParamOption("Multiple Transaction",
                TSQLConnectionOption.eConnMultipleTransaction);
            SetBoolParamOption("Trim Char", TSQLConnectionOption.eConnTrimChar);
            if (0 != System.String.CompareOrdinal(FParams.get_Values("Custom String"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection, TSQLConnectionOption.eConnCustomInfo,
                    SysUtils.Trim(FParams.get_Values("Custom String")));
            }
            // The timeout and packet size are parsed as integers, so non-numeric text raises here,
            // before connect is attempted.
            if (0 != System.String.CompareOrdinal(FParams.get_Values("Connection Timeout"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnTimeOut,
                    SysUtils.StrToInt(SysUtils.Trim(FParams.get_Values("Connection Timeout"))));
            }
            if (0 != System.String.CompareOrdinal(this.FParams.get_Values("TDS Packet Size"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnTDSPacketSize,
                    SysUtils.StrToInt(SysUtils.Trim(this.FParams.get_Values("TDS Packet Size"))));
            }
            if (0 != System.String.CompareOrdinal(FParams.get_Values("Client HostName"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnClientHostName,
                    SysUtils.Trim(FParams.get_Values("Client HostName")));
            }
            if (0 != System.String.CompareOrdinal(FParams.get_Values("Client AppName"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnClientAppName,
                    SysUtils.Trim(FParams.get_Values("Client AppName")));
            }
            SetBoolParamOption("Prepare SQL", TSQLConnectionOption.eConnPrepareSQL);
        }

        /// <summary>
        /// Does nothing when the name is unchanged. Otherwise it clears LastError and, outside
        /// loading, disconnects. With both the driver name and the new name empty, the library
        /// names and Params are dropped. FParamsLoaded is cleared so the next connect or load reads
        /// the new section.
        /// </summary>
        internal void SetConnectionName(string Value)
        {
            if (0 != System.String.CompareOrdinal(FConnectionName, Value))
            {
                FLastError = "";
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && (Connected))
                {
                    Connected = false;
                }
                if ((0 == System.String.CompareOrdinal(FDriverName, "")) &&
                    (0 == System.String.CompareOrdinal(Value, "")))
                {
                    FVendorLib = "";
                    FLibraryName = "";
                    FParams.Clear();
                }
                FParamsLoaded = false;
                FConnectionName = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    // Outside loading, datasets are closed and their statements freed, but they
                    // stay attached.
                    CloseDataSets();
                }
                // In the designer, an empty name with LoadParamsOnConnect clears Params. A
                // non-empty name takes the driver recorded for it, then loads its section. The
                // order matters: the DriverName setter clears Params at design time, and
                // LoadParamsFromIniFile then refills them.
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) &&
                    ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))
                {
                    if ((0 == System.String.CompareOrdinal(Value, "")) && (LoadParamsOnConnect))
                    {
                        FParams.Clear();
                    }
                    if (0 != System.String.CompareOrdinal(Value, ""))
                    {
                        System.String S = Borland.Vcl.Units.SqlExpr.GetProfileString(
                            FConnectionName, "DriverName", ConnectionRegistryFile);
                        // The setter is invoked only when the driver differs, so an unchanged
                        // driver keeps its Params until the load replaces them.
                        if (0 != System.String.CompareOrdinal(S, DriverName))
                        {
                            DriverName = S;
                        }
                        LoadParamsFromIniFile("");
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the name is unchanged. CheckInactive runs first, so at run time a live
        /// connection makes this raise. Without a connection name, the library names, entry
        /// function and Params belonged to the previous driver and are cleared.
        /// </summary>
        internal void SetDriverName(string Value)
        {
            if (0 != System.String.CompareOrdinal(FDriverName, Value))
            {
                CheckInactive();
                if (0 == System.String.CompareOrdinal(FConnectionName, ""))
                {
                    FVendorLib = "";
                    FLibraryName = "";
                    FGetDriverFunc = "";
                    FParams.Clear();
                }
                FDriverName = Value;
                // In the designer, Params are reset and the driver's library, vendor library and
                // entry function are reread from its section of the driver registry file.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 &&
                    (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    FParams.Clear();
                    FParamsLoaded = false;
                    if (0 != System.String.CompareOrdinal(FDriverName, ""))
                    {
                        try
                        {
                            FVendorLib = Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName,
                                "VendorLib", DriverRegistryFile);
                            FVendorLib = SysUtils.Trim(FVendorLib);
                            FLibraryName = Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName,
                                "LibraryName", DriverRegistryFile);
                            FLibraryName = SysUtils.Trim(FLibraryName);
                            FGetDriverFunc = Borland.Vcl.Units.SqlExpr.GetProfileString(FDriverName,
                                "GetDriverFunc", DriverRegistryFile);
                            FGetDriverFunc = SysUtils.Trim(FGetDriverFunc);
                            // With no connection name, the driver's own section is loaded into
                            // Params as defaults. Any exception in this block is reported as
                            // SDriverNotInConfigFile, naming the driver and the file.
                            if (0 == System.String.CompareOrdinal(FConnectionName, ""))
                            {
                                {
                                    // Temporarily using the driver name as the connection name
                                    // lets LoadParamsFromIniFile read the driver section, since it
                                    // rejects an empty name and uses the name as the section key.
                                    // The name is cleared again straight afterwards.
                                    FConnectionName = DriverName;
                                    this.LoadParamsFromIniFile(this.DriverRegistryFile);
                                    FConnectionName = "";
                                    // These three keys have their own properties, so they are
                                    // removed from Params after the load.
                                    int i = this.Params.IndexOfName("VendorLib");
                                    if (i != (-1))
                                    {
                                        this.Params.Delete(i);
                                    }
                                    i = this.Params.IndexOfName("LibraryName");
                                    if (i != (-1))
                                    {
                                        this.Params.Delete(i);
                                    }
                                    i = this.Params.IndexOfName("GetDriverFunc");
                                    if (i != (-1))
                                    {
                                        this.Params.Delete(i);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Borland.Vcl.Units.Db.DatabaseErrorFmt(
                                Borland.Vcl.Units.SqlConst.SDriverNotInConfigFile,
                                new System.Object[] { Value, DriverRegistryFile }, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turning KeepConnection off closes the connection at once only when FRefCount is zero;
        /// turning it on never opens one.
        /// </summary>
        internal void SetKeepConnection(bool Value)
        {
            if (FKeepConnection != Value)
            {
                FKeepConnection = Value;
                if ((!Value) && (FRefCount == 0))
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Copies the given strings into the component's own list rather than keeping the passed
        /// object. CheckInactive runs first: at run time a live connection makes this raise, and in
        /// the designer the connection is closed.
        /// </summary>
        internal void SetParams(TStrings Value)
        {
            CheckInactive();
            FParams.Assign(Value);
        }

        /// <summary>
        /// Busy-cursor requests are honored only when SQLHourGlass is true, while crDefault always
        /// passes through. Nothing happens when no ScreenCursorProc is installed.
        /// </summary>
        internal void SetCursor(int CursorType)
        {
            if ((SQLHourGlass) || (CursorType == crDefault))
            {
                if ((Borland.Vcl.Units.Db.ScreenCursorProc) != null)
                {
                    Borland.Vcl.Units.Db.ScreenCursorProc(CursorType);
                }
            }
        }

        /// <summary>
        /// Writes at least four hex digits; for example, 1033 is stored as "0409". GetLocaleCode
        /// parses it back.
        /// </summary>
        internal void SetLocaleCode(int Value)
        {
            FParams.set_Values("LocaleCode", SysUtils.IntToHex(Value, 4));
        }

        internal void UnregisterTraceMonitor(System.Object Client)
        {
            FMonitorUsers.Remove(Client);
        }

        /// <summary>
        /// Returns the status unchanged when it is zero. Any other status goes to SQLError as a
        /// connection error, which raises, so the return is reached only on success.
        /// </summary>
        protected internal UInt16 Check(ushort status)
        {
            ushort Result = status;
            if (status != 0)
            {
                SQLError(status, TSQLExceptionType.exceptConnection, IntPtr.Zero);
            }
            return Result;
        }

        /// <summary>
        /// eReconnect closes and then opens; eDisconnect only closes; eConnect only opens.
        /// </summary>
        protected internal void CheckConnection(EConnectFlag eFlag)
        {
            if (eFlag == EConnectFlag.eReconnect ||
                eFlag == EConnectFlag.eDisconnect)
            {
                Close();
            }
            if (eFlag == EConnectFlag.eConnect ||
                eFlag == EConnectFlag.eReconnect)
            {
                Open();
            }
        }

        /// <summary>
        /// Closes a connection that has KeepConnection off once it is idle. Nothing happens during
        /// loading or while a transaction is open, and it returns at the first dataset that is not
        /// inactive. Commit and Rollback call it at the end.
        /// </summary>
        protected internal virtual void CheckDisconnect()
        {
            if (((Connected) && (!(KeepConnection))) && (!(InTransaction)) &&
                ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))
            {
                for (int I = 0; I < DataSetCount; I++)
                {
                    if (this[I].State != TDataSetState.dsInactive)
                    {
                        return;
                    }
                }
                Close();
            }
        }

        /// <summary>
        /// Runs after the metadata handle exists. It refreshes the quote character, sends BlobSize,
        /// or -1 when the key is missing, and reads the two transaction-support flags as 4-byte
        /// values.
        /// </summary>
        protected internal virtual void ConnectionOptions()
        {
            GetQuoteChar();
            if (0 != System.String.CompareOrdinal(FParams.get_Values("BlobSize"), ""))
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnBlobSize,
                    SysUtils.StrToInt(SysUtils.Trim(FParams.get_Values("BlobSize"))));
            }
            else
            {
                DBXpress.ISQLConnection_SetOption(FISQLConnection,
                    TSQLConnectionOption.eConnBlobSize, -1);
            }
            short len;
            // Statuses are ignored. If the driver writes nothing, the flags keep their earlier
            // values, which are zero on a new component; with zero, Commit and Rollback do nothing
            // and StartTransaction opens no transaction.
            DBXpress.ISQLMetaData_GetOption(FSQLMetaData,
                TSQLMetaDataOption.eMetaSupportsTransaction, ref FTransactionsSupported, 4,
                out len);
            DBXpress.ISQLMetaData_GetOption(FSQLMetaData,
                TSQLMetaDataOption.eMetaSupportsTransactions, ref FSupportsMultiTrans, 4,
                out len);
        }

        /// <summary>
        /// Opens the native connection in a fixed order. If anything raises, the finally block
        /// still sees csStateConnecting, releases whatever connection, driver and DLL were
        /// acquired, and sets the state to closed. On success the state is open and that cleanup is
        /// skipped. The cursor is reset and the temporary list freed in every case.
        /// </summary>
        protected internal override void DoConnect()
        {
            CheckLoginParams();
            // The state is set before any handle exists, so GetConnected reports false until the
            // end of the sequence even after FISQLConnection becomes non-zero.
            ConnectionState = TConnectionState.csStateConnecting;
            SetCursor(crHourGlass);
            TStrings StringList = new TStringList();
            try
            {
                LoadSQLDll();
                // The driver is created from the DLL handle, the entry function name, the vendor
                // library and the optional ErrorResourceFile value. A failure names the vendor
                // library in the error.
                ushort StatusCode = DBXpress.GetSQLDriver(SQLDllHandle, GetDriverFunc, FVendorLib,
                    SysUtils.Trim(FParams.get_Values("ErrorResourceFile")), ref FSQLDriver);
                if (StatusCode != 0)
                {
                    Borland.Vcl.Units.Db.DatabaseErrorFmt(
                        Borland.Vcl.Units.SqlConst.SDllLoadError,
                        new System.Object[] { FVendorLib }, null);
                }
                Check(DBXpress.ISQLDriver_SetOption(FSQLDriver, TSQLDriverOption.eDrvRestrict, 0));
                // From here on FISQLConnection is set, so CheckActive passes and Check can fetch
                // native error text.
                Check(DBXpress.ISQLDriver_getSQLConnection(FSQLDriver, ref FISQLConnection));
                // Credentials are gathered only after the connection handle exists. A cancelled
                // login raises here, and the finally block then releases the handles.
                GetLoginParams(StringList);
                RegisterTraceCallback(true);
                SetConnectionParams();
                // The user name actually used for connecting is kept for GetLoginUsername.
                FLoginUsername = StringList.get_Values("USER_NAME");
                Check(DBXpress.ISQLConnection_connect(Connection, SysUtils.Trim(StringList.get_Values("Database")), StringList.get_Values("USER_NAME"), StringList.get_Values("PASSWORD")));

                // Registered with SQLResources only after a successful connect; DoDisconnect and
                // the failure cleanup remove it again.
                Borland.Vcl.Units.SqlExpr.SQLResources.AddConnection(FISQLConnection);
                Int16 len;
                // The statement limit's status is ignored. If the driver writes nothing, the field
                // keeps its earlier value, zero on a new component, and zero turns off cloning in
                // GetConnectionForStatement.
                DBXpress.ISQLConnection_GetOption(FISQLConnection,
                    TSQLConnectionOption.eConnMaxActiveComm, ref FMaxStmtsPerConn, 4,
                    out len);
                Check(DBXpress.ISQLConnection_getSQLMetaData(Connection,
                    out FSQLMetaData));
                // A 32-byte unmanaged buffer is zeroed, filled by the driver, and always freed in
                // the finally block. The length the driver returns bounds the ANSI string that is
                // read back.
                IntPtr pDefaultSchemaName = System.Runtime.InteropServices.Marshal.AllocHGlobal(32);
                try
                {
                    DBCommon.InitializeBuffer(pDefaultSchemaName, 32, 0);
                    ushort Stat =
                        DBXpress.ISQLMetaData_GetOption(FSQLMetaData,
                            TSQLMetaDataOption.eMetaDefaultSchemaName, pDefaultSchemaName,
                            32, out len);
                    System.String S;
                    // A schema name the driver reports is kept as the default. When the call
                    // fails, the trimmed user name is used instead. A non-empty result becomes the
                    // metadata schema filter.
                    if (Stat == 0)
                    {
                        FDefaultSchemaName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pDefaultSchemaName, (Int32)len);
                        S = FDefaultSchemaName;
                    }
                    else
                    {
                        S = SysUtils.Trim(StringList.get_Values("USER_NAME"));
                    }
                    if ((0 != System.String.CompareOrdinal(S, "")))
                    {
                        DBXpress.ISQLMetaData_SetOption(FSQLMetaData,
                            TSQLMetaDataOption.eMetaSchemaName, S);
                    }
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pDefaultSchemaName);
                }
                // Needs the metadata handle, so it must follow getSQLMetaData.
                ConnectionOptions();
                // Only this assignment makes GetConnected true, and it also stops the finally
                // block from tearing the connection down.
                ConnectionState = TConnectionState.csStateOpen;
            }
            finally
            {
                SetCursor(crDefault);
                StringList.Free();
                // If an error occurred and the connection is still open close it gracefully.
                if (ConnectionState == TConnectionState.csStateConnecting)
                {
                    // Releases the partly opened connection before the driver, the reverse of the
                    // order in which they were acquired.
                    if (FISQLConnection != IntPtr.Zero)
                    {
                        Borland.Vcl.Units.SqlExpr.SQLResources.RemoveConnection(FISQLConnection);
                        DBXpress.ISQLConnection_release(FISQLConnection);
                        FISQLConnection = System.IntPtr.Zero;
                    }
                    ConnectionState = TConnectionState.csStateClosed;
                    if (SQLDllHandle != 0)
                    {
                        if (FSQLDriver != IntPtr.Zero)
                        {
                            DBXpress.ISQLDriver_release(FSQLDriver);
                            FSQLDriver = System.IntPtr.Zero;
                        }
                        Borland.Vcl.Units.SqlExpr.SQLResources.FreeModule(SQLDllHandle);
                        SQLDllHandle = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when a driver handle exists; otherwise it only clears FParamsLoaded. Datasets
        /// are closed first, while their statements can still be freed on a live connection. The
        /// trace callback is then removed while the handle is valid, and the metadata, connection,
        /// driver and DLL are released in reverse order of acquisition.
        /// </summary>
        protected internal override void DoDisconnect()
        {
            if (FSQLDriver != IntPtr.Zero)
            {
                ConnectionState = TConnectionState.csStateDisconnecting;
                CloseDataSets();
                RegisterTraceCallback(false);
                if (FSQLMetaData != IntPtr.Zero)
                {
                    DBXpress.ISQLMetaData_release(FSQLMetaData);
                    FSQLMetaData = System.IntPtr.Zero;
                }
                if (FISQLConnection != IntPtr.Zero)
                {
                    DBXpress.ISQLConnection_disconnect(FISQLConnection);
                    Borland.Vcl.Units.SqlExpr.SQLResources.RemoveConnection(FISQLConnection);
                    // Open transactions are dropped from the count, so InTransaction is false
                    // after disconnecting.
                    FTransactionCount = 0;
                    DBXpress.ISQLConnection_release(FISQLConnection);
                    FISQLConnection = System.IntPtr.Zero;
                }
                if (SQLDllHandle != 0)
                {
                    DBXpress.ISQLDriver_release(FSQLDriver);
                    FSQLDriver = System.IntPtr.Zero;
                    Borland.Vcl.Units.SqlExpr.SQLResources.FreeModule(SQLDllHandle);
                    SQLDllHandle = 0;
                }
                // The SELECT counters restart at zero, so cloning decisions on the next connection
                // do not carry over old counts.
                FSelectStatements = 0;
                FPrevSelectStatements = 0;
                ConnectionState = TConnectionState.csStateClosed;
            }
            // Cleared even when nothing was open, so the next load or connect rereads the ini
            // section.
            FParamsLoaded = false;
        }

        /// <summary>
        /// True only when a handle exists and the state is something other than closed, connecting
        /// or disconnecting, such as open or executing.
        /// </summary>
        protected internal override bool GetConnected()
        {
            bool Result;
            if ((FISQLConnection) != IntPtr.Zero)
            {
                switch (ConnectionState)
                {
                    case TConnectionState.csStateClosed:
                    case TConnectionState.csStateConnecting:
                    case TConnectionState.csStateDisconnecting:
                        {
                            Result = false;
                            break;
                        }
                    default:
                        {
                            Result = true;
                            break;
                        }
                }
            }
            else
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Narrows the base class's dataset; an entry of another type yields null.
        /// </summary>
        protected internal TCustomSQLDataSet GetDataSet(int Index)
        {
            TCustomSQLDataSet Result = base.GetDataSet(Index) as TCustomSQLDataSet;
            return Result;
        }

        /// <summary>
        /// Adds nothing beyond the base class's loading steps.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
        }

        /// <summary>
        /// Loads the driver DLL once and reuses an existing handle. Reading LibraryName may consult
        /// the driver registry file. A failed load raises SDllLoadError naming the library. The
        /// module is registered with SQLResources, and FreeModule in DoDisconnect or in the
        /// DoConnect cleanup releases it.
        /// </summary>
        protected internal void LoadSQLDll()
        {
            if (SQLDllHandle == 0)
            {
                SQLDllHandle = Borland.Vcl.Units.Windows.LoadLibrary(LibraryName);
            }
            if (SQLDllHandle == 0)
            {
                Borland.Vcl.Units.Db.DatabaseErrorFmt(
                    Borland.Vcl.Units.SqlConst.SDllLoadError,
                    new System.Object[] { LibraryName }, null);
            }
            Borland.Vcl.Units.SqlExpr.SQLResources.AddModule(SQLDllHandle);
        }

        /// <summary>
        /// Forwards notifications unchanged to the base class.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
        }

        /// <summary>
        /// Overload that lists schema objects with an empty schema name.
        /// </summary>
        protected internal void OpenSchema(TSchemaType eKind, string sInfo, TStrings List)
        {
            OpenSchema(eKind, sInfo, "", List);
        }

        /// <summary>
        /// Fills List with distinct, sorted names from the column that suits the schema kind. It
        /// connects first and raises SConnectionNameMissing if there is still no handle. When the
        /// schema table cannot be opened, or has no rows, List is left with its earlier contents.
        /// </summary>
        protected internal void OpenSchema(TSchemaType eKind, string sInfo, string SSchemaName
                        , TStrings List)
        {
            CheckConnection(EConnectFlag.eConnect);
            if ((FISQLConnection) == IntPtr.Zero)
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SConnectionNameMissing, null);
            }
            TCustomSQLDataSet Schema = null;
            TStringList StrList;
            TField FName = null;
            string Package = null;
            // For procedures, the info string is the package name, so it is passed both as the
            // object name and as the package.
            if (eKind == TSchemaType.stProcedures)
            {
                Package = sInfo;
            }
            CheckActive();
            SetCursor(crHourGlass);
            try
            {
                Schema = OpenSchemaTable(eKind, sInfo, "", Package, SSchemaName);
                if ((Schema) != null)
                {
                    // Picks the name column per kind. Procedures read PROC_NAME; packages and user
                    // names read OBJECT_NAME.
                    switch (eKind)
                    {
                        case TSchemaType.stColumns:
                            {
                                FName = Schema.FieldByName("COLUMN_NAME");
                                break;
                            }
                        case TSchemaType.stProcedures:
                            {
                                if (Schema == null)
                                {
                                    Borland.Vcl.Units.Db.DatabaseErrorFmt(
                                        Borland.Vcl.Units.SqlConst.SStoredProcsNotSupported,
                                        new System.Object[] { FDriverName }, null);
                                }
                                FName = Schema.FieldByName("PROC_NAME");
                                break;
                            }
                        case TSchemaType.stPackages:
                            {
                                if (Schema == null)
                                {
                                    Borland.Vcl.Units.Db.DatabaseErrorFmt(
                                        Borland.Vcl.Units.SqlConst.SPackagesNotSupported,
                                        new System.Object[] { FDriverName }, null);
                                }
                                FName = Schema.FieldByName("OBJECT_NAME");
                                break;
                            }
                        case TSchemaType.stIndexes:
                            {
                                FName = Schema.FieldByName("INDEX_NAME");
                                break;
                            }
                        case TSchemaType.stTables:
                        case TSchemaType.stSysTables:
                            {
                                FName = Schema.FieldByName("TABLE_NAME");
                                break;
                            }
                        case TSchemaType.stUserNames:
                            {
                                FName = Schema.FieldByName("OBJECT_NAME");
                                break;
                            }
                        case TSchemaType.stNoSchema:
                            {
                                break;
                            }
                    }
                    if (!Schema.Eof)
                    {
                        StrList = new TStringList();
                        try
                        {
                            #region begin update scope

                            try
                            {
                                StrList.BeginUpdate();
                                // Sorted with dupIgnore and case-insensitive comparison, so
                                // "Orders" and "ORDERS" collapse into one entry that appears in
                                // sorted position.
                                StrList.Duplicates = TDuplicates.dupIgnore;
                                StrList.CaseSensitive = false;
                                StrList.Sorted = true;
                                while (Schema.Eof == false)
                                {
                                    StrList.Add(FName.AsString);
                                    Schema.Next();
                                }
                            }
                            finally
                            {
                                StrList.EndUpdate();
                            }

                            #endregion

                            #region begin update scope

                            try
                            {
                                // List is cleared and refilled within one update bracket, so its
                                // listeners see a single change.
                                List.BeginUpdate();
                                List.Clear();
                                List.AddStrings(StrList);
                            }
                            finally
                            {
                                List.EndUpdate();
                            }

                            #endregion
                        }
                        finally
                        {
                            StrList.Free();
                        }
                    }
                }
            }
            finally
            {
                // The cursor is restored and the schema dataset, along with any connection it
                // cloned, is freed even when reading fails.
                SetCursor(crDefault);
                if ((Schema) != null)
                {
                    FreeSchemaTable(Schema);
                }
            }
        }

        /// <summary>
        /// Forwards to the base class; the change event defaults to null.
        /// </summary>
        protected internal override void RegisterClient(System.Object Client, [DefaultParameterValue(null)]TConnectChangeEvent Event)
        {
            base.RegisterClient(Client, Event);
        }

        /// <summary>
        /// Composes an error text from up to two parts and raises it. The first part is a static
        /// text chosen for statuses 1 to 100. The second is the native message fetched from the
        /// command handle passed in or from this component's connection or metadata handle, as
        /// chosen by eType. Parts are joined by CRLF. Example: DBXERR_SQLERROR with native text "t"
        /// gives the SSQLERROR text, a CRLF, then SSQLServerError wrapping "t".
        /// </summary>
        protected internal void SQLError(ushort OpStatus, TSQLExceptionType eType, [In]IntPtr Command)
        {
            ushort Status = DBXERR_NONE;
            System.Text.StringBuilder ErrorBuf;
            Int32 I;
            System.String UnknownErrorMessage = "";
            System.String SQLServerErrorMessage = "";
            System.String EMsg = "";
            ErrorBuf = null;
            short Len = 0;
            System.String SI;
            if (OpStatus > DBXERR_NONE && OpStatus <= DBXERR_MAXSTATIC)
            {
                if (OpStatus == DBXERR_NODATA)
                {
                    UnknownErrorMessage = SysUtils.Format(Borland.Vcl.Units.SqlConst.SDBXError,
                        new System.Object[]
                        {
                            Borland.Vcl.Units.SqlConst.SNODATA
                        });
                }
                else
                {
                    if (OpStatus == DBXERR_SQLERROR)
                    {
                        UnknownErrorMessage = SysUtils.Format(Borland.Vcl.Units.SqlConst.SDBXError,
                            new System.Object[]
                            {
                                Borland.Vcl.Units.SqlConst.SSQLERROR
                            });
                    }
                    else
                    {
                        // Other static statuses take their text from the DbxError table, indexed
                        // by the status value.
                        UnknownErrorMessage = SysUtils.Format(Borland.Vcl.Units.SqlConst.SDBXError,
                            new System.Object[]
                            {
                                Borland.Vcl.Units.SqlExpr.DbxError[(int)OpStatus]
                            });
                    }
                }
            }
            switch (eType)
            {
                case TSQLExceptionType.exceptCommand:
                    {
                        Status = DBXpress.ISQLCommand_getErrorMessageLen(Command, out Len);
                        if ((Status == DBXERR_NONE) && (Len > 0))
                        {
                            // The buffer gets one character more than the reported length, leaving
                            // room for a terminating character.
                            ErrorBuf = (new System.Text.StringBuilder((Int32)(Len + 1)));
                            Status = DBXpress.ISQLCommand_getErrorMessage(Command, ((System.Text.StringBuilder)ErrorBuf));
                        }
                        break;
                    }
                case TSQLExceptionType.exceptConnection:
                    {
                        Status = DBXpress.ISQLConnection_getErrorMessageLen(FISQLConnection,
                            out Len);
                        if ((Status == DBXERR_NONE) && (Len > 0))
                        {
                            ErrorBuf = (new System.Text.StringBuilder((Int32)(Len + 1)));
                            Status = DBXpress.ISQLConnection_getErrorMessage(FISQLConnection,
                                ((System.Text.StringBuilder)ErrorBuf));
                        }
                        break;
                    }
                case TSQLExceptionType.exceptMetaData:
                    {
                        Status = DBXpress.ISQLMetaData_getErrorMessageLen(FSQLMetaData,
                            out Len);
                        if ((Status == DBXERR_NONE) && (Len > 0))
                        {
                            ErrorBuf = (new System.Text.StringBuilder((Int32)(Len + 1)));
                            Status = DBXpress.ISQLMetaData_getErrorMessage(FSQLMetaData,
                                ((System.Text.StringBuilder)ErrorBuf));
                        }
                        break;
                    }
            }
            // Status holds the result of the last native call, so if fetching the message failed,
            // the native part is left out.
            if ((Status == DBXERR_NONE) && (Len > 0))
            {
                SQLServerErrorMessage = SysUtils.Format(Borland.Vcl.Units.SqlConst.SSQLServerError,
                    new System.Object[] { ErrorBuf.ToString() });
            }
            if (UnknownErrorMessage.Length > 0)
            {
                EMsg = UnknownErrorMessage;
            }
            if (SQLServerErrorMessage.Length > 0)
            {
                if (EMsg.Length > 0)
                {
                    EMsg = EMsg + "\r\n";
                }
                EMsg = EMsg + SQLServerErrorMessage;
            }
            // With no other text, a non-empty LastError is reused. A positive CompareOrdinal
            // against "" means LastError is not empty.
            if ((EMsg.Length == 0) &&
                ((System.String.CompareOrdinal(LastError, "")) > (0)))
            {
                EMsg = LastError;
            }
            // Final fallback that shows the numeric status. Example: DBXERR_UNKNOWN with no native
            // text and an empty LastError gives SDBXUNKNOWNERROR with "65535".
            if (EMsg.Length == 0)
            {
                I = OpStatus;
                SI = Convert.ToString(I);
                EMsg = SysUtils.Format(Borland.Vcl.Units.SqlConst.SDBXUNKNOWNERROR,
                    new System.Object[] { SI });
            }
            // Stored before raising, so LastError holds the most recent failure text.
            FLastError = EMsg;
            Borland.Vcl.Units.Db.DatabaseError(EMsg, null);
        }

        /// <summary>
        /// Forwards to the base class.
        /// </summary>
        protected internal override void UnRegisterClient(System.Object Client)
        {
            base.UnRegisterClient(Client);
        }

        protected internal IntPtr Connection
        {
            get
            {
                // Same handle as SQLConnection; DoConnect passes it to connect and getSQLMetaData.
                IntPtr Result = FISQLConnection;
                return Result;
            }
        }

        protected internal string ConnectionRegistryFile
        {
            get
            {
                // Set once in the constructor, or empty if that lookup failed.
                string Result = FConnectionRegistryFile;
                return Result;
            }
        }

        protected internal IntPtr Driver
        {
            get
            {
                IntPtr Result = FSQLDriver;
                return Result;
            }
        }

        protected internal string DriverRegistryFile
        {
            get
            {
                // Resolved and cached on first read through GetFDriverRegistryFile.
                string Result = GetFDriverRegistryFile();
                return Result;
            }
        }

        protected internal string LastError
        {
            get
            {
                string Result = FLastError;
                return Result;
            }
            set
            {
                FLastError = value;
            }
        }

        protected internal string QuoteChar
        {
            get
            {
                // Returns the cached value without asking the driver; GetQuoteChar refreshes it.
                string Result = FQuoteChar;
                return Result;
            }
        }

        protected internal int SQLDllHandle
        {
            get
            {
                // Zero means no driver DLL is loaded; LoadSQLDll and the release paths test and
                // reset it.
                int Result = FSQLDllHandle;
                return Result;
            }
            set
            {
                FSQLDllHandle = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the TSQLConnection class owned by the specified AOwner.
        /// </summary>
        /// <param name="AOwner">The AOwner parameter.</param>
        public TSQLConnection(Component AOwner)
            : base(AOwner)
        {
            // Params must exist before anything reads or assigns them. A failed registry-file
            // lookup is tolerated with an empty path; LoadParamsFromIniFile then fails with
            // SMissingDriverRegFile when it finds no file at that path. Defaults set here:
            // AutoClone, KeepConnection, SQLHourGlass and LoginPrompt on, TableScope tables and
            // views.
            FParams = new TStringList();
            FAutoClone = true;
            try
            {
                FConnectionRegistryFile = Borland.Vcl.Units.SqlExpr.GetConnectionRegistryFile((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0);
            }
            catch (Exception)
            {
                FConnectionRegistryFile = "";
            }
            FKeepConnection = true;
            FMonitorUsers = new TList();
            FSQLHourGlass = true;
            FQuoteChar = "";
            FTableScope = TTableScopes.tsTable | TTableScopes.tsView;
            LoginPrompt = true;
            FLoginUsername = "";
        }

        /// <summary>
        /// Disposed_ makes repeated calls no-ops. Datasets are detached and the connection closed
        /// before monitors are handed off and their list freed. Params is freed only after
        /// base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!Disposed_)
            {
                Destroying();
                ClearConnectionUsers();
                Close();
                ClearMonitors();
                {
                    // FreeAndNil takes an object reference, so a local object variable is used and
                    // the nulled result cast back into the field.
                    System.Object o = this.FMonitorUsers;
                    SysUtils.FreeAndNil(ref o);
                    this.FMonitorUsers = o as TList;
                }
                base.Dispose();
                {
                    System.Object o = this.FParams;
                    SysUtils.FreeAndNil(ref o);
                    this.FParams = o as TStrings;
                }
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Builds an unowned connection configured like the root source; cloning a clone copies the
        /// original parent, so FCloneParent always refers to a connection that is not a clone. With
        /// LoadParamsOnConnect and LoginPrompt off, the clone connects from its copied Params
        /// without reading ini files or prompting. The clone adopts this connection's Connected
        /// value, all of this connection's monitors are switched to it, and the caller owns the
        /// result.
        /// </summary>
        public TSQLConnection CloneConnection()
        {
            TSQLConnection Result;
            TSQLConnection Source;
            if (FIsCloned)
            {
                Source = FCloneParent;
            }
            else
            {
                Source = this;
            }
            Result = new TSQLConnection(null);
            Result.FIsCloned = true;
            Result.FLoadParamsOnConnect = false;
            Result.LoginPrompt = false;
            Result.FDriverName = Source.FDriverName;
            Result.FConnectionName = Source.FConnectionName;
            // Every clone gets the same suffix, so two clones of one source share a name.
            Result.Name = (Source.Name + "Clone1");
            Result.FParams.AddStrings(Source.FParams);
            Result.FGetDriverFunc = Source.FGetDriverFunc;
            Result.FLibraryName = Source.FLibraryName;
            Result.FVendorLib = Source.VendorLib;
            Result.FTableScope = Source.TableScope;
            short len = 0;
            ushort Status;
            IntPtr pConnString = default(IntPtr);
            try
            {
                // The first call passes no buffer and only asks for the needed length. A failed or
                // non-positive answer falls back to a 1024-byte buffer.
                Status = DBXpress.ISQLConnection_GetOption(FISQLConnection, TSQLConnectionOption.eConnConnectionString, IntPtr.Zero, 0, out len);
                if ((Status != 0) || (len <= 0))
                {
                    len = 1024;
                }
                pConnString = System.Runtime.InteropServices.Marshal.AllocHGlobal(len);
                DBCommon.InitializeBuffer(pConnString, len, 0);
                // Reads the live connection string from this connection's handle, which may be a
                // clone, and stores it in the clone's Params, replacing any copied entry.
                Status = DBXpress.ISQLConnection_GetOption(FISQLConnection,
                    TSQLConnectionOption.eConnConnectionString, pConnString, len, out len);
                if (Status == 0)
                {
                    System.String strConnString = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pConnString, (Int32)len);
                    Result.Params.set_Values("ConnectionString", strConnString);
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pConnString);
            }
            Result.Connected = Connected;
            Result.FCloneParent = Source;
            {
                int Count = this.FMonitorUsers.Count;
                for (int i = 0; i < Count; i++)
                {
                    (this.FMonitorUsers[i] as TSQLMonitor).SwitchConnection(Result);
                }
            }
            return Result;
        }

        /// <summary>
        /// Closes every active dataset and frees its statement but leaves them attached, unlike
        /// ClearConnectionUsers. SetConnectionName and DoDisconnect use it. A clone also hands its
        /// monitors back to its parent here.
        /// </summary>
        public void CloseDataSets()
        {
            {
                int Count = DataSetCount;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Active)
                    {
                        this[i].Close();
                    }
                    this[i].FreeStatement();
                }
            }
            {
                int Count = this.FMonitorUsers.Count;
                for (int i = 0; i < Count; i++)
                {
                    if (FIsCloned)
                    {
                        (this.FMonitorUsers[i] as TSQLMonitor).SwitchConnection(FCloneParent);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the driver reported no transaction support. Without an open
        /// transaction it raises SNoActiveTrans; without a handle, SDatabaseClosed. The descriptor
        /// is copied to unmanaged memory only for the native call and freed at once. NONE and
        /// WARNING count as success; any other status raises through Check before the counter
        /// changes, so a failed commit leaves the count as it was.
        /// </summary>
        public void Commit(TTransactionDesc TransDesc)
        {
            if ((int)FTransactionsSupported != 0)
            {
                if (InTransaction)
                {
                    if ((FISQLConnection) != IntPtr.Zero)
                    {
                        ushort pt;
                        IntPtr transac = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                                System.Runtime.InteropServices.Marshal.SizeOf(typeof(TTransactionDesc)));
                        try
                        {
                            System.Runtime.InteropServices.Marshal.StructureToPtr(TransDesc, transac, false);
                            pt = DBXpress.ISQLConnection_commit(FISQLConnection, transac);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(transac);
                        }
                        switch (pt)
                        {
                            case DBXERR_NONE:
                            case DBXERR_WARNING:
                                {
                                    break;
                                }
                            default:
                                {
                                    Check(pt);
                                    break;
                                }
                        }
                        // Decrements the transaction counter after a successful commit.
                        FTransactionCount = (ushort)((FTransactionCount) - (1));
                    }
                    else
                    {
                        Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SDatabaseClosed, this);
                    }
                }
                else
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SNoActiveTrans, this);
                }
                // With KeepConnection off and no transaction left, the connection may close here
                // if no dataset is active.
                CheckDisconnect();
            }
        }

        /// <summary>
        /// Passes a null result set, so the statement is executed directly and the affected-row
        /// count returned.
        /// </summary>
        public int Execute([In]string SQL, TParams Params)
        {
            int Result;
            Variant RecordsAffected = null;
            Result = this.Execute(SQL, Params, ref RecordsAffected);
            if (RecordsAffected != null)
                Borland.Delphi.TObjectHelper.Free(RecordsAffected);
            return Result;
        }

        /// <summary>
        /// The mode depends on ResultSet on entry. With null, the SQL is prepared, bound and
        /// executed on a private dataset's command handle, the affected-row count is returned, and
        /// the dataset is freed. With a non-null value, the parameters are copied into the dataset,
        /// the dataset is opened and returned through ResultSet, and 0 is returned; the caller then
        /// owns it.
        /// </summary>
        public int Execute([In]string SQL, TParams Params, ref Variant ResultSet)
        {
            int Result;
            ushort pt;
            int V;
            int i;
            int I = 0;
            string TmpStr;
            uint count = 0;
            TCustomSQLDataSet Cursor = new TCustomSQLDataSet(null);
            try
            {
                CheckConnection(EConnectFlag.eConnect);
                SetCursor(crHourGlass);
                Cursor.SQLConnection = this;
                // Marked as executing for the call's duration; the finally block always puts the
                // state back to open.
                ConnectionState = TConnectionState.csStateExecuting;
                if (((Variant)Params) != null && Params.Count > 0)
                {
                    // Parameter markers are rewritten by FixParams using the parameter count and
                    // the driver's quote character.
                    TmpStr = Borland.Vcl.Units.SqlExpr.FixParams(SQL, Params.Count, GetQuoteChar());
                    V = Params.Count;
                }
                else
                {
                    // Without parameters, the whole SQL text is used unchanged and null stays
                    // null.
                    TmpStr = (SQL != null ? SQL.Substring(1 - 1, 1 - 1 + SQL.Length
                        - (1) + 1) : null);
                    V = 0;
                }
                Cursor.FCommandText = TmpStr;
                // Prepare, bind and execute must run in this order on the same command handle;
                // each non-zero status raises through SQLError with command-level error text.
                if (ResultSet == null)
                {
                    Cursor.CheckStatement(false);
                    // Prepare the statement handle for executing.
                    pt = DBXpress.ISQLCommand_prepare(Cursor.FSQLCommand, TmpStr, (ushort)V);
                    if (pt != 0)
                    {
                        SQLError(pt, TSQLExceptionType.exceptCommand, Cursor.FSQLCommand);
                    }
                    // If there are parameters, set query parameters onto the statement handle.
                    if (V > 0)
                    {
                        Borland.Vcl.Units.SqlExpr.SetQueryParams(this, Cursor.FSQLCommand, Params);
                    }
                    // Execute the statement handle.
                    pt = DBXpress.ISQLCommand_execute(Cursor.FSQLCommand, ref Cursor.FSQLCursor);
                    if (pt != 0)
                    {
                        SQLError(pt, TSQLExceptionType.exceptCommand, Cursor.FSQLCommand);
                    }
                    // Obtain a count of the records affected.
                    pt = DBXpress.ISQLCommand_getRowsAffected(Cursor.FSQLCommand, ref count);
                    if (pt != 0)
                    {
                        SQLError(pt, TSQLExceptionType.exceptCommand, Cursor.FSQLCommand);
                    }
                    I = (Int32)count;
                }
                else
                {
                    // Preserve the params from the query to the internal query object
                    if (V > 0)
                    {
                        for (i = 0; i < V; i++)
                        {
                            // Parameters are recreated as input parameters named P1, P2 and so on;
                            // for example, i = 0 yields "P1". Each takes its data type and value
                            // from the caller's list.
                            Cursor.Params.CreateParam(Params[i].DataType, SysUtils.Format("P%d",
                                new System.Object[] { (Int32)((i) + (1)) }), TParamType.ptInput);
                            Cursor.Params[i].Value = Params[i].Value;
                        }
                    }
                    // -1 is the same no-limit blob size ConnectionOptions sends when BlobSize is
                    // not configured.
                    Cursor.MaxBlobSize = -1;
                    Cursor.Active = true;
                }
            }
            finally
            {
                SetCursor(crDefault);
                // When ResultSet was non-null, the dataset is handed back here even if opening it
                // raised.
                if (ResultSet == null)
                    Cursor.Free();
                else
                    ResultSet = Cursor;
                ConnectionState = TConnectionState.csStateOpen;
            }
            Result = I;
            return Result;
        }

        /// <summary>
        /// Runs parameterless SQL through executeImmediate and returns the affected-row count. A
        /// leading SELECT raises FSelectStatements for the call's duration, which may route the
        /// statement to a clone; the finally block lowers the count and frees any clone. If no
        /// command handle can be obtained, nothing runs and 0 is returned without an error.
        /// </summary>
        public int ExecuteDirect([In]string SQL)
        {
            CheckConnection(EConnectFlag.eConnect);
            TSQLToken Token = default(TSQLToken);
            ushort pt;
            Int32 I;
            TSQLConnection Conn;
            int Result;
            IntPtr Stmt;
            IntPtr Cursor = IntPtr.Zero;
            Result = 0;
            // Default rowset size, also used when the RowsetSize value is not a valid integer.
            I = 20;
            uint RowsAffected = 0;
            {
                // Tokenizing starts at position 1; only the first token is inspected.
                Int32 ju = 1;
                System.String mu;
                Token = DBCommon.NextSQLToken(SQL, ref ju, out mu, Token);
            }
            if (Token == TSQLToken.stSelect)
            {
                FSelectStatements = (FSelectStatements + 1);
            }
            Conn = GetConnectionForStatement();
            try
            {
                if (DBXpress.ISQLConnection_getSQLCommand(Conn.FISQLConnection, out Stmt) == 0)
                {
                    try
                    {
                        // RowsetSize is read from this connection's Params even when a clone runs
                        // the statement; the clone holds a copy of them.
                        if (0 != System.String.CompareOrdinal(FParams.get_Values("RowsetSize"), ""))
                        {
                            try
                            {
                                I = SysUtils.StrToInt(SysUtils.Trim(FParams.get_Values("RowsetSize")));
                            }
                            catch (Exception)
                            {
                                I = 20;
                            }
                        }
                        DBXpress.ISQLCommand_SetOption(Stmt, TSQLCommandOption.eCommRowsetSize, I);
                        pt = DBXpress.ISQLCommand_executeImmediate(Stmt, SQL, ref Cursor);
                        // Affected rows are fetched only after a successful execute, and that
                        // call's status is checked by the test that follows.
                        if (pt == DBXERR_NONE)
                        {
                            pt = DBXpress.ISQLCommand_getRowsAffected(Stmt, ref RowsAffected);
                            Result = (Int32)RowsAffected;
                            // With no cursor produced, the command is closed at once. A cursor is
                            // released in the finally block before the command itself.
                            if (Cursor == IntPtr.Zero)
                            {
                                DBXpress.ISQLCommand_close(Stmt);
                            }
                        }
                        if (pt != DBXERR_NONE)
                        {
                            SQLError(pt, TSQLExceptionType.exceptCommand, Stmt);
                        }
                    }
                    finally
                    {
                        if (Cursor != IntPtr.Zero)
                        {
                            DBXpress.ISQLCursor_release(Cursor);
                        }
                        DBXpress.ISQLCommand_release(Stmt);
                    }
                }
            }
            finally
            {
                if ((Token == TSQLToken.stSelect) && (FSelectStatements > 0))
                {
                    FSelectStatements = (FSelectStatements - 1);
                }
                if (Conn != this)
                {
                    Borland.Delphi.TObjectHelper.Free(Conn);
                }
            }
            return Result;
        }

        /// <summary>
        /// Column names of a table within a given schema.
        /// </summary>
        public void GetFieldNames([In]string TableName, string SchemaName, TStrings List)
        {
            OpenSchema(TSchemaType.stColumns, TableName, SchemaName, List);
        }

        public void GetFieldNames([In]string TableName, TStrings List)
        {
            OpenSchema(TSchemaType.stColumns, TableName, List);
        }

        /// <summary>
        /// Index names with an empty schema name.
        /// </summary>
        public void GetIndexNames([In]string TableName, TStrings List)
        {
            OpenSchema(TSchemaType.stIndexes, TableName, "", List);
        }

        public void GetIndexNames([In]string TableName, [In]string SchemaName, TStrings List)
        {
            OpenSchema(TSchemaType.stIndexes, TableName, SchemaName, List);
        }

        public void GetProcedureNames(TStrings List)
        {
            OpenSchema(TSchemaType.stProcedures, "", List);
        }

        /// <summary>
        /// The package name travels as the info string; OpenSchema also passes it on as the package
        /// for procedures.
        /// </summary>
        public void GetProcedureNames([In]string PackageName, TStrings List)
        {
            OpenSchema(TSchemaType.stProcedures, PackageName, "", List);
        }

        public void GetProcedureNames([In]string PackageName, [In]string SchemaName, TStrings List)
        {
            OpenSchema(TSchemaType.stProcedures, PackageName, SchemaName, List);
        }

        public void GetPackageNames(TStrings List)
        {
            OpenSchema(TSchemaType.stPackages, "", List);
        }

        /// <summary>
        /// Lists the OBJECT_NAME values of the user-names schema.
        /// </summary>
        public void GetSchemaNames(TStrings List)
        {
            OpenSchema(TSchemaType.stUserNames, "", List);
        }

        /// <summary>
        /// Connects first, so the value is whatever DoConnect obtained from the driver.
        /// </summary>
        public string GetDefaultSchemaName()
        {
            CheckConnection(EConnectFlag.eConnect);
            string Result = FDefaultSchemaName;
            return Result;
        }

        public void GetProcedureParams(string ProcedureName, TList List)
        {
            GetProcedureParams(ProcedureName, "", List);
        }

        public void GetProcedureParams(string ProcedureName, string PackageName, TList List)
        {
            GetProcedureParams(ProcedureName, PackageName, "", List);
        }

        /// <summary>
        /// Appends one SPParamDesc per procedure parameter; List is not cleared first. If the
        /// schema table cannot be opened, SQLError raises a metadata error. Null columns get
        /// defaults: ptUnknown, ftUnknown, zero precision, scale and length, and the name "Result".
        /// The table is freed even when reading fails.
        /// </summary>
        public void GetProcedureParams(string ProcedureName, string PackageName, string SchemaName, TList List)
        {
            Variant V;
            TCustomSQLDataSet ParamsTable = null;
            try
            {
                ParamsTable = OpenSchemaTable(TSchemaType.stProcedureParams, ProcedureName, "", PackageName, SchemaName);
                if ((ParamsTable) == null)
                {
                    SQLError(DBXERR_UNKNOWN, TSQLExceptionType.exceptMetaData, IntPtr.Zero);
                }
                while (!(ParamsTable.Eof))
                {
                    SPParamDesc SPParam = new SPParamDesc();
                    SPParam.iParamNum =
                        (ushort)(VariantHelper.op_Implicit(ParamsTable.FieldByName("PARAM_POSITION").Value));
                    V = ParamsTable.FieldByName("PARAM_TYPE").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.iArgType = TParamType.ptUnknown;
                    }
                    else
                    {
                        int I = VariantHelper.op_Implicit(V);
                        // PARAM_TYPE is cast directly to the parameter-type enum, while
                        // PARAM_DATATYPE goes through the DataTypeMap table.
                        SPParam.iArgType = (TParamType)I;
                    }
                    V = ParamsTable.FieldByName("PARAM_DATATYPE").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.iDataType = TFieldType.ftUnknown;
                    }
                    else
                    {
                        SPParam.iDataType = Borland.Vcl.Units.SqlExpr.DataTypeMap[VariantHelper.op_Implicit(V)];
                    }
                    // Special case FIXED CHAR
                    V = ParamsTable.FieldByName("PARAM_SUBTYPE").Value;
                    if (!(Borland.Vcl.Units.Variants.VarIsNull(V)))
                    {
                        if (VariantHelper.op_Equality(V, VariantHelper.op_Implicit(31)))
                        {
                            // Runs after the data type is set, so this subtype overrides it.
                            SPParam.iDataType = TFieldType.ftFixedChar;
                        }
                    }
                    V = ParamsTable.FieldByName("PARAM_PRECISION").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.iUnits1 = 0;
                    }
                    else
                    {
                        SPParam.iUnits1 = (Int16)(VariantHelper.op_Implicit(V));
                    }
                    V = ParamsTable.FieldByName("PARAM_SCALE").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.iUnits2 = 0;
                    }
                    else
                    {
                        SPParam.iUnits2 = (Int16)(VariantHelper.op_Implicit(V));
                    }
                    V = ParamsTable.FieldByName("PARAM_LENGTH").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.iLen = 0;
                    }
                    else
                    {
                        SPParam.iLen = VariantHelper.op_Implicit(V);
                    }
                    V = ParamsTable.FieldByName("PARAM_NAME").Value;
                    if (Borland.Vcl.Units.Variants.VarIsNull(V))
                    {
                        SPParam.szName = "Result";
                    }
                    else
                    {
                        SPParam.szName = VariantHelper.op_Implicit(V);
                    }
                    List.Add(SPParam);
                    ParamsTable.Next();
                }
            }
            finally
            {
                if ((ParamsTable) != null)
                {
                    FreeSchemaTable(ParamsTable);
                }
            }
        }

        /// <summary>
        /// SystemTables selects the system-table schema instead of ordinary tables.
        /// </summary>
        public void GetTableNames(TStrings List, string SchemaName, [DefaultParameterValue(false)]bool SystemTables)
        {
            TSchemaType eKind;
            if (SystemTables)
            {
                eKind = TSchemaType.stSysTables;
            }
            else
            {
                eKind = TSchemaType.stTables;
            }
            OpenSchema(eKind, "", SchemaName, List);
        }

        /// <summary>
        /// Lists tables with an empty schema name.
        /// </summary>
        public void GetTableNames(TStrings List, [DefaultParameterValue(false)]bool SystemTables)
        {
            GetTableNames(List, "", SystemTables);
        }

        /// <summary>
        /// Loads only while FParamsLoaded is false. DoDisconnect, SetConnectionName, SetDriverName
        /// and the ParamsLoaded setter clear that flag. The connection name is required because it
        /// names the section. An empty file name means the connection registry file, and a missing
        /// file raises SMissingDriverRegFile.
        /// </summary>
        public void LoadParamsFromIniFile([DefaultParameterValue("")]string FFileName)
        {
            if (!(FParamsLoaded))
            {
                if (0 == System.String.CompareOrdinal(FConnectionName, ""))
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SConnectionNameMissing, null);
                }
                TStrings Vals = new TStringList();
                try
                {
                    TMemIniFile IniFile;
                    string FileName;
                    if (0 == System.String.CompareOrdinal(FFileName, ""))
                    {
                        FileName = ConnectionRegistryFile;
                    }
                    else
                    {
                        FileName = FFileName;
                    }
                    IniFile = new TMemIniFile(FileName);
                    try
                    {
                        if (File.Exists(FileName))
                        {
                            // The section's values replace Params as a whole inside one update
                            // bracket.
                            IniFile.ReadSectionValues(FConnectionName, Vals);
                            Params.BeginUpdate();
                            try
                            {
                                Params.Clear();
                                Params.AddStrings(Vals);
                            }
                            finally
                            {
                                Params.EndUpdate();
                            }
                        }
                        else
                        {
                            Borland.Vcl.Units.Db.DatabaseErrorFmt(
                                Borland.Vcl.Units.SqlConst.SMissingDriverRegFile,
                                new System.Object[] { FileName }, null);
                        }
                    }
                    finally
                    {
                        IniFile.Free();
                    }
                }
                finally
                {
                    Vals.Free();
                }
                // Set only after a successful load; an exception leaves it false so a later call
                // tries again.
                FParamsLoaded = true;
            }
        }

        /// <summary>
        /// Same flow as Commit. It does nothing without transaction support and raises without an
        /// open transaction or handle. A failing status raises before the counter is lowered, and
        /// CheckDisconnect may close an idle connection afterwards.
        /// </summary>
        public void Rollback(TTransactionDesc TransDesc)
        {
            if ((int)FTransactionsSupported != 0)
            {
                if (InTransaction)
                {
                    if ((FISQLConnection) != IntPtr.Zero)
                    {
                        ushort pt;
                        IntPtr transac = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                                System.Runtime.InteropServices.Marshal.SizeOf(typeof(TTransactionDesc)));
                        try
                        {
                            System.Runtime.InteropServices.Marshal.StructureToPtr(TransDesc, transac, false);
                            pt = DBXpress.ISQLConnection_rollback(FISQLConnection, transac);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(transac);
                        }
                        switch (pt)
                        {
                            case DBXERR_NONE:
                            case DBXERR_WARNING:
                                {
                                    break;
                                }
                            default:
                                {
                                    Check(pt);
                                    break;
                                }
                        }
                        FTransactionCount = (ushort)((FTransactionCount) - (1));
                    }
                    else
                    {
                        Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SDatabaseClosed, this);
                    }
                }
                else
                {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SNoActiveTrans, this);
                }
                CheckDisconnect();
            }
        }

        /// <summary>
        /// Always stores the event and client data, but applies them only while connected and not
        /// loading; otherwise DoConnect registers them when connecting. A null event or a client
        /// value of zero or below unregisters the callback.
        /// </summary>
        public void SetTraceCallbackEvent(TSQLCallbackEvent Event, int IClientInfo)
        {
            FTraceCallbackEvent = Event;
            FTraceClientData = IClientInfo;
            if ((Connected) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))
            {
                bool p;
                if (Event == null || IClientInfo <= 0)
                    p = false;
                else
                    p = true;
                RegisterTraceCallback(p);
            }
        }

        /// <summary>
        /// Connects if needed and raises SDatabaseClosed if still not connected. Without
        /// transaction support it does nothing. A second transaction is allowed only when the
        /// driver reports multiple-transaction support; otherwise SActiveTrans is raised.
        /// </summary>
        public void StartTransaction(TTransactionDesc TransDesc)
        {
            CheckConnection(EConnectFlag.eConnect);
            if (Connected)
            {
                if ((int)FTransactionsSupported != 0)
                {
                    CheckActive();
                    if (((!(InTransaction))
                        || (int)FSupportsMultiTrans != 0))
                    {
                        ushort pt;
                        IntPtr transac = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                                System.Runtime.InteropServices.Marshal.SizeOf(typeof(TTransactionDesc)));
                        try
                        {
                            System.Runtime.InteropServices.Marshal.StructureToPtr(TransDesc, transac, false);
                            pt = DBXpress.ISQLConnection_beginTransaction(FISQLConnection, transac);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(transac);
                        }
                        switch (pt)
                        {
                            case DBXERR_NONE:
                            case DBXERR_WARNING:
                                {
                                    break;
                                }
                            default:
                                {
                                    Check(pt);
                                    break;
                                }
                        }
                        // Example with multiple-transaction support: two starts give a count of 2;
                        // one Commit leaves 1, so InTransaction stays true.
                        FTransactionCount = (ushort)((FTransactionCount) + (1));
                    }
                    else
                    {
                        Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SActiveTrans, this);
                    }
                }
            }
            else
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Vcl.Units.SqlConst.SDatabaseClosed, this);
            }
        }

        public string GetLoginUsername()
        {
            // Holds the user name passed to connect; it is empty before the first connect.
            string Result = FLoginUsername;
            return Result;
        }

        /// <summary>
        /// Property that contains the number of statements currently active on this connection.
        /// </summary>
        [Browsable(false)]
        public uint ActiveStatements
        {
            get
            {
                uint Result = FActiveStatements;
                return Result;
            }
        }

        /// <summary>
        /// Read and write access to the AutoClone property.
        /// By default, AutoClone is set to True to allow a new connection to be cloned when the current connection
        /// cannot take more statements.
        /// </summary>
        [Browsable(false)]
        public bool AutoClone
        {
            get
            {
                bool Result = FAutoClone;
                return Result;
            }
            set
            {
                FAutoClone = value;
            }
        }

        /// <summary>
        /// Read and write access to the internal representation of the state of this component with respect to
        /// the database.
        /// </summary>
        [Browsable(false)]
        public TConnectionState ConnectionState
        {
            get
            {
                TConnectionState Result = FConnectionState;
                return Result;
            }
            set
            {
                FConnectionState = value;
            }
        }

        /// <summary>
        /// Indexed array property of TSQLConnection datasets.
        /// This method returns the TSQLDataset object
        /// indexed by the passed in Index parameter.
        /// </summary>
        [Browsable(false)]
        [IndexerName("DataSets")]
        public TCustomSQLDataSet this[int Index]
        {
            get
            {
                TCustomSQLDataSet Result = GetDataSet(Index);
                return Result;
            }
        }

        /// <summary>
        /// Read only access to the InTransaction property.  This property returns whether the specified connection
        /// has any open transactions or not.
        /// </summary>
        [Browsable(false)]
        public bool InTransaction
        {
            get
            {
                bool Result = GetInTransaction();
                return Result;
            }
        }

        /// <summary>
        /// Read and write access to the LocaleCode property.  Driver and vendor specific.
        /// </summary>
        [Browsable(false)]
        public int LocaleCode
        {
            // Parsed from the hex string in Params, so it is 0 when no LocaleCode entry exists.
            get
            {
                int Result = GetLocaleCode();
                return Result;
            }
            // Only updates Params; the value reaches the driver only if something later reads it
            // from Params.
            set
            {
                SetLocaleCode(value);
            }
        }

        /// <summary>
        /// Read only access to the maximum number of active statements per connection.
        /// </summary>
        [Browsable(false)]
        public uint MaxStmtsPerConn
        {
            get
            {
                uint Result = FMaxStmtsPerConn;
                return Result;
            }
        }

        /// <summary>
        /// Read only access to the MetaData property.
        /// </summary>
        [Browsable(false)]
        public System.IntPtr MetaData
        {
            get
            {
                IntPtr Result = FSQLMetaData;
                return Result;
            }
        }

        /// <summary>
        /// Read only access to the MultipleTransactionsSupported property.
        /// </summary>
        [Browsable(false)]
        public Borland.Delphi.LongBool MultipleTransactionsSupported
        {
            get
            {
                LongBool Result = FSupportsMultiTrans;
                return Result;
            }
        }

        /// <summary>
        /// Read and write access to the internal representation of the ParamsLoaded property.
        /// </summary>
        [Browsable(false)]
        public bool ParamsLoaded
        {
            get
            {
                bool Result = FParamsLoaded;
                return Result;
            }
            set
            {
                FParamsLoaded = value;
            }
        }

        /// <summary>
        /// Read and write access to the ISQLConnection handle.
        /// </summary>
        [Browsable(false)]
        public System.IntPtr SQLConnection
        {
            get
            {
                IntPtr Result = FISQLConnection;
                return Result;
            }
            // Replaces the handle that DoDisconnect and the error paths release.
            set
            {
                FISQLConnection = value;
            }
        }

        /// <summary>
        /// Read and write access to the SQLHourGlass property.
        /// </summary>
        [Browsable(false)]
        public bool SQLHourGlass
        {
            get
            {
                bool Result = FSQLHourGlass;
                return Result;
            }
            set
            {
                FSQLHourGlass = value;
            }
        }

        /// <summary>
        /// Read only access to the TraceCallbackEvent property.
        /// </summary>
        [Browsable(false)]
        public TSQLCallbackEvent TraceCallbackEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                TSQLCallbackEvent Result = FTraceCallbackEvent;
                return Result;
            }
        }

        /// <summary>
        /// Read only access to the TransactionsSupported property.
        /// </summary>
        [Browsable(false)]
        public Borland.Delphi.LongBool TransactionsSupported
        {
            get
            {
                LongBool Result = FTransactionsSupported;
                return Result;
            }
        }

        /// <summary>
        /// Read and write access to the ConnectionName property.
        /// </summary>
        [Browsable(true)]
        public string ConnectionName
        {
            get
            {
                string Result = GetConnectionName();
                return Result;
            }
            // Goes through SetConnectionName, which may disconnect, close datasets and reload
            // Params.
            set
            {
                SetConnectionName(value);
            }
        }

        /// <summary>
        /// Read and write access to the DriverName property.  The driver name selects the section of driver parameters
        /// in the driver configuration file.
        /// </summary>
        [Browsable(true)]
        public string DriverName
        {
            get
            {
                string Result = FDriverName;
                return Result;
            }
            // Goes through SetDriverName, which raises at run time while connected.
            set
            {
                SetDriverName(value);
            }
        }

        /// <summary>
        /// Read and write access to the GetDriverFunc property.
        /// </summary>
        [Browsable(true)]
        public string GetDriverFunc
        {
            get
            {
                string Result = FGetDriverFunc;
                return Result;
            }
            set
            {
                FGetDriverFunc = value;
            }
        }

        /// <summary>
        /// Read and write access to the KeepConnection property.
        /// </summary>
        [DefaultValue((short)(-1)), Browsable(true)]
        public bool KeepConnection
        {
            get
            {
                bool Result = FKeepConnection;
                return Result;
            }
            // Turning KeepConnection off may close the connection immediately.
            set
            {
                SetKeepConnection(value);
            }
        }

        /// <summary>
        /// Read and write access to the LibraryName property.  This property returns the current driver connection DLL
        /// name.
        /// </summary>
        [Browsable(true)]
        public string LibraryName
        {
            // May read the driver registry file when no name is stored.
            get
            {
                string Result = GetLibraryName();
                return Result;
            }
            set
            {
                FLibraryName = value;
            }
        }

        /// <summary>
        /// Read and write access to the LoadParamsOnConnect property.  This property is used to indicate that where the connection parameters are
        /// in the registry, the connection should reload them and not use the settings that may be in the Params property.  It is false
        /// by default.
        /// </summary>
        [DefaultValue((Int16)0), Browsable(true)]
        public bool LoadParamsOnConnect
        {
            get
            {
                bool Result = FLoadParamsOnConnect;
                return Result;
            }
            set
            {
                FLoadParamsOnConnect = value;
            }
        }

        /// <summary>
        /// Read and write access to the LoginPrompt property
        /// </summary>
        [DefaultValue((short)(-1)), Browsable(true)]
        public bool LoginPrompt
        {
            get
            {
                bool Result = base.LoginPrompt;
                return Result;
            }
            set
            {
                base.LoginPrompt = value;
            }
        }

        /// <summary>
        /// Read and write access to the Params property.
        /// </summary>
        [Browsable(true)]
        public TStrings Params
        {
            get
            {
                TStrings Result = FParams;
                return Result;
            }
            // Copies the contents; the component keeps its own list.
            set
            {
                SetParams(value);
            }
        }

        /// <summary>
        /// Read and write access to the TableScope of a connection object.
        /// </summary>
        [DefaultValue((short)(TTableScopes.tsTable | TTableScopes.tsView)), Browsable(true)]
        public TTableScopes TableScope
        {
            get
            {
                TTableScopes Result = FTableScope;
                return Result;
            }
            set
            {
                FTableScope = value;
            }
        }

        /// <summary>
        /// Read and write access to the VendorLib property.
        /// </summary>
        [Browsable(true)]
        public string VendorLib
        {
            // May read the driver registry file when no name is stored.
            get
            {
                string Result = GetVendorLib();
                return Result;
            }
            set
            {
                FVendorLib = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_AfterConnect()
        {
            TNotifyEvent Result = base.get_AfterConnect();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_AfterConnect(TNotifyEvent Value)
        {
            base.set_AfterConnect(Value);
        }

        public event TNotifyEvent AfterConnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.AfterConnect += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.AfterConnect -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_AfterDisconnect()
        {
            TNotifyEvent Result = base.get_AfterDisconnect();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_AfterDisconnect(TNotifyEvent Value)
        {
            base.set_AfterDisconnect(Value);
        }

        public event TNotifyEvent AfterDisconnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.AfterDisconnect += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.AfterDisconnect -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_BeforeConnect()
        {
            TNotifyEvent Result = base.get_BeforeConnect();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_BeforeConnect(TNotifyEvent Value)
        {
            base.set_BeforeConnect(Value);
        }

        public event TNotifyEvent BeforeConnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.BeforeConnect += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.BeforeConnect -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_BeforeDisconnect()
        {
            TNotifyEvent Result = base.get_BeforeDisconnect();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_BeforeDisconnect(TNotifyEvent Value)
        {
            base.set_BeforeDisconnect(Value);
        }

        public event TNotifyEvent BeforeDisconnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.BeforeDisconnect += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.BeforeDisconnect -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TSQLConnectionLoginEvent get_OnLogin()
        {
            TSQLConnectionLoginEvent Result = FOnLogin;
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnLogin(TSQLConnectionLoginEvent Value)
        {
            FOnLogin = Value;
        }

        public event TSQLConnectionLoginEvent OnLogin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // OnLogin holds a single handler: adding replaces any earlier one instead of
                // combining them.
                set_OnLogin(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removal clears the handler only when the same delegate is passed; any other
                // value is ignored.
                if ((System.Object)get_OnLogin() == (System.Object)value)
                {
                    set_OnLogin(null);
                }
            }
        }

        /// <summary>
        /// Read and write access to the Connected property.
        /// </summary>
        [Browsable(true), DefaultValue((short)0)]
        public new bool Connected
        {
            // Hides the base property but only forwards to it.
            get
            {
                bool Result = base.Connected;
                return Result;
            }
            set
            {
                base.Connected = value;
            }
        }

        static TSQLConnection()
        {
            // Forces the SqlExpr type's static initializer to run before this class is used, so
            // its shared tables and resource registry exist when connections need them.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SqlExpr).TypeHandle);
        }
    }
}
