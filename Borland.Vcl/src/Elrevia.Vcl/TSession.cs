/*
 * Manages one database-engine session and the TDatabase objects attached to it. The engine handle
 * lives in FHandle.FHandle, and Active means only that this handle is nonzero; StartSession opens
 * and closes it while holding the shared DBTables.FCSect monitor. Most engine calls run between
 * LockSession and UnlockSession, which take that monitor reentrantly and make this session current
 * first, starting it if it is inactive. Databases are reference-counted through DoOpenDatabase and
 * CloseDatabase, and temporary ones are created on demand and freed when their count reaches zero.
 * Alias and driver edits switch ConfigMode for the call and restore it afterwards.
 */
namespace Elrevia.Vcl {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Text;
    using Elrevia.Delphi;
    
    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.DBTables")]
    public class TSession : Component, IDBSession, IDisposable, IComponentVirtuals, IPersistentVirtuals {
        /// <summary>
        /// Holds the engine session handle in FHandle.FHandle, along with the FDefault and
        /// FDLLDetach flags that StartSession reads. A zero handle means the session is inactive.
        /// It is created in the constructor with the global Sessions list, and Dispose suppresses
        /// its finalizer and frees it.
        /// </summary>
        internal TSessionFinalizer FHandle;
        
        /// <summary>
        /// Appends without checking for duplicates. The dbAdd notification goes out only after the
        /// list is updated, so a handler already sees the new database in Databases and
        /// DatabaseCount.
        /// </summary>
        internal void AddDatabase(TDatabase Value)
        {
            FDatabases.Add(Value);
            DBNotification(TDatabaseEvent.dbAdd, Value);
        }
        
        /// <summary>
        /// Every TDatabase attached to this session, in insertion order. Each lookup here scans it
        /// linearly and compares DatabaseName case-insensitively.
        /// </summary>
        internal TList FDatabases;
        /// <summary>
        /// TBDECallback objects that RegisterCallbacks(true) adds. RegisterCallbacks(false) frees
        /// them in reverse order and empties the list.
        /// </summary>
        internal TList FCallbacks;
        /// <summary>
        /// Exposed through Locale and passed to the ANSI-to-native conversions for passwords and
        /// login data. Nothing in this class assigns it.
        /// </summary>
        internal IntPtr FLocale;
        internal TTraceFlags FTraceFlags;
        internal bool FSMLoadFailed;
        /// <summary>
        /// Keeps the Active value read from a stream while csReading is set. Loaded applies it once
        /// every property has been read.
        /// </summary>
        internal bool FStreamedActive;
        internal bool FKeepConnections;
        internal bool FSQLHourGlass;
        internal bool FAutoSessionName;
        /// <summary>
        /// Set only while UpdateAutoSessionName assigns SessionName, so that SetSessionName's
        /// auto-name guard lets the generated name through.
        /// </summary>
        internal bool FUpdatingAutoSessionName;
        /// <summary>
        /// Chooses which branch of DBLoginCallback runs for an open request with a zero database
        /// handle.
        /// </summary>
        internal bool FBDEOwnsLoginCbDb;
        internal string FSessionName;
        /// <summary>
        /// Index reserved in Sessions.FSessionNumbers for the automatic name. It is -1 while a
        /// reservation is in progress, and UpdateAutoSessionName adds one to it to form the name
        /// suffix.
        /// </summary>
        internal int FSessionNumber;
        internal string FNetFileDir;
        internal string FPrivateDir;
        internal CBSCType FCBSCType;
        /// <summary>
        /// How deep LockSession calls are nested on this instance. The global monitor is entered
        /// only on the step from 0 to 1 and left only on the step from 1 to 0.
        /// </summary>
        internal int FLockCount;
        internal int FReserved;
        /// <summary>
        /// Template login structure that RegisterCallbacks copies into the unmanaged buffer it
        /// registers with the login callback.
        /// </summary>
        internal TCBDBLogin FCBDBLogin;
        /// <summary>
        /// The callback delegates are kept in fields so they stay reachable while native code holds
        /// them.
        /// </summary>
        internal TBDECallbackEvent FServerCBDelegate;
        internal TBDECallbackEvent FDBLoginCBDelegate;
        internal TPasswordEvent FOnPassword;
        internal TNotifyEvent FOnStartup;
        internal TDatabaseNotifyEvent FOnDBNotify;
        /// <summary>
        /// Set at the end of Dispose so that a second call does nothing.
        /// </summary>
        protected internal bool Disposed_;
        
        /// <summary>
        /// Invokes each registered init proc with this session, in list order. When the list is
        /// null, nothing runs. StartSession calls it last, after the handle, callbacks, directories
        /// and config mode are in place.
        /// </summary>
        internal void CallBDEInitProcs()
        {
            if (Elrevia.Vcl.Units.DBTables.BDEInitProcs != null)
                for (int I = 0; I <= Elrevia.Vcl.Units.DBTables.BDEInitProcs.Count - 1; I ++) 
                    (Elrevia.Vcl.Units.DBTables.BDEInitProcs[I] as TBDEInitProc)(this);
        }
        
        /// <summary>
        /// Raises SSessionActive when the session is open. It guards changes that are allowed only
        /// on a closed session, such as renaming it or switching on automatic naming.
        /// </summary>
        internal void CheckInactive()
        {
            if (Active)
                Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SSessionActive"), this);
        }
        
        /// <summary>
        /// Narrows the combined virtual|persistent|session value, which StartSession sets as the
        /// default, to cfmPersistent before writing it through the ConfigMode setter. Any other
        /// mode is written unchanged. For example, all three flags become cfmPersistent, while
        /// cfmSession alone stays cfmSession.
        /// </summary>
        internal void CheckConfigMode(TConfigMode CfgMode)
        {
            if (CfgMode == (TConfigMode.cfmVirtual | TConfigMode.cfmPersistent | TConfigMode.cfmSession))
                CfgMode = TConfigMode.cfmPersistent;
            ConfigMode = CfgMode;
        }
        
        /// <summary>
        /// Closes Database's engine handle only when no other database in this session with the
        /// same name, compared case-insensitively, still has an open handle. For example, with
        /// "SALES" and "sales" both open, closing the first returns early and leaves the handle in
        /// use.
        /// </summary>
        internal void CloseDatabaseHandle(TDatabase Database)
        {
            for (int I = 0; I <= FDatabases.Count - 1; I ++) {
                TDatabase DB = FDatabases[I] as TDatabase;
                if (!System.Object.Equals(DB, Database) && DB.Handle != IntPtr.Zero && String.Compare(DB.DatabaseName, Database.DatabaseName, true) == 0)
                    return ;
            }
            Elrevia.Vcl.Units.BDE.DbiCloseDatabase(ref Database.FHandle.FHandle);
        }
        
        /// <summary>
        /// The engine calls this with a pointer to a TCBDBLogin structure. The method marshals a
        /// copy, edits it, and writes it back over the native memory. A zero hDb is a request to
        /// open, and a nonzero hDb is a request to close. Any exception becomes cbrABORT rather
        /// than escaping to the engine.
        /// </summary>
        internal CBRType DBLoginCallback(IntPtr CBInfo)
        {
            CBRType TempReply;
            
            TempReply = CBRType.cbrYES;
            TCBDBLogin DBLogin = (TCBDBLogin)Marshal.PtrToStructure(CBInfo, typeof(TCBDBLogin));
            try {
                if (DBLogin.hDb == IntPtr.Zero) {
                    // When the session owns the login database, it opens or reuses one through the
                    // reference-counted OpenDatabase. A handle that is not shared is handed to the
                    // engine with bCallbackToClose set, so a later callback comes back carrying
                    // that handle and goes to the close branch below.
                    if (! FBDEOwnsLoginCbDb) {
                        TDatabase Database = OpenDatabase(DBLogin.szDbName);
                        if (! Database.HandleShared) {
                            DBLogin.hDb = Database.Handle;
                            DBLogin.bCallbackToClose = (LongBool)(- 1);
                            Marshal.StructureToPtr(DBLogin, CBInfo, true);
                        }
                        else {
                            // A shared handle cannot be handed over, so the reference just taken
                            // is released and the login is aborted.
                            CloseDatabase(Database);
                            TempReply = CBRType.cbrABORT;
                        }
                    }
                    else {
                        // When the engine owns the login database, the user name comes from the
                        // alias's USER NAME parameter and the password is asked for. The parameter
                        // list is freed whether or not the lookup throws.
                        TStringList Params = new TStringList
                        ();
                        string UserName;
                        try {
                            GetAliasParams(DBLogin.szDbName, Params);
                            UserName = Params.get_Values("USER NAME");
                        }
                        finally {
                            Params.Free();
                        }
                        string Password = "";
                        // With no dialog procedure installed, the structure is left untouched and
                        // the reply stays cbrYES. On OK, the password is converted with a
                        // 31-character limit and callback-to-close is cleared. On cancel, the
                        // login is aborted.
                        if (Elrevia.Vcl.Units.Db.LoginDialogExProc != null) {
                            if (Elrevia.Vcl.Units.Db.LoginDialogExProc(DBLogin.szDbName, ref UserName, ref Password, true)) {
                                DBLogin.szPassword = Elrevia.Vcl.Units.DBTables.AnsiToNative(Locale, Password, 31);
                                DBLogin.bCallbackToClose = (LongBool)0;
                                Marshal.StructureToPtr(DBLogin, CBInfo, true);
                            }
                            else
                                TempReply = CBRType.cbrABORT;
                        }
                    }
                }
                else {
                    // A close request closes the named database only when it still owns exactly
                    // the handle the engine reports.
                    TDatabase Database = FindDatabase(DBLogin.szDbName);
                    if (Database != null && DBLogin.hDb == Database.Handle)
                        CloseDatabase(Database);
                }
            }
            catch (Exception) {
                TempReply = CBRType.cbrABORT;
            }
            
            return TempReply;
        }
        
        /// <summary>
        /// Does nothing when no OnDBNotify handler is assigned.
        /// </summary>
        internal void DBNotification(TDatabaseEvent DBEvent,  System.Object Param)
        {
            if (FOnDBNotify != null)
                FOnDBNotify(DBEvent, Param);
        }
        
        /// <summary>
        /// Path is a format with one %s. For example, "\\DATABASES\\%s" with Node "MYALIAS" gives
        /// "\\DATABASES\\MYALIAS". The record is dropped only when positioning on it returns 0, so
        /// a missing node is ignored quietly, while a failed drop raises through Check.
        /// </summary>
        internal void DeleteConfigPath(string Path,  string Node)
        {
            string KeyPath = Elrevia.Vcl.Units.SysUtils.Format(Path, new System.Object[]{Node});
            if (Elrevia.Vcl.Units.BDE.DbiCfgPosition(IntPtr.Zero, KeyPath) == 0)
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiCfgDropRecord(IntPtr.Zero, KeyPath));
        }
        
        /// <summary>
        /// With an owner given, it first looks for a database owned by that owner, with a shared
        /// handle and a matching name (case-insensitive). Otherwise, or if none matches, it falls
        /// back to FindDatabase by name alone.
        /// </summary>
        internal TDatabase DoFindDatabase(string DatabaseName, Component AOwner)
        {
            TDatabase TempReply;
            
            if (AOwner != null)
                for (int I = 0; I <= FDatabases.Count - 1; I ++) {
                    TDatabase Database = FDatabases[I] as TDatabase;
                    if (System.Object.Equals(TComponentHelper.get_Owner(Database), AOwner) && Database.HandleShared && String.Compare(Database.DatabaseName, DatabaseName, true) == 0)
                        return Database;
                }
            TempReply = FindDatabase(DatabaseName);
            return TempReply;
        }
        
        /// <summary>
        /// Under the session lock, finds or creates the database, opens it and raises FRefCount by
        /// one. Every successful call must be matched by a CloseDatabase.
        /// </summary>
        internal TDatabase DoOpenDatabase(string DatabaseName, Component AOwner)
        {
            TDatabase TempReply;
            
            TempReply = null;
            LockSession();
            try { 
                TDatabase NewDatabase = null;
                try {
                    // For example, the first OpenDatabase("DATA") creates a temporary database
                    // with count 1, and a second call returns the same object with count 2.
                    TempReply = DoFindDatabase(DatabaseName, AOwner);
                    if (TempReply == null) {
                        // A new database is marked Temporary and takes the session's
                        // KeepConnections value, which decides whether CloseDatabase frees it at
                        // count zero.
                        NewDatabase = new TDatabase
                        (this);
                        NewDatabase.DatabaseName = DatabaseName;
                        NewDatabase.KeepConnection = FKeepConnections;
                        NewDatabase.Temporary = true;
                        TempReply = NewDatabase;
                    }
                    TempReply.Open();
                    TempReply.FRefCount ++;
                }
                catch (Exception) {
                    // Only a database created in this call is freed on failure. An existing
                    // database that fails to open keeps its count, because the increment comes
                    // after Open.
                    if (NewDatabase != null)
                        NewDatabase.Free();
                    throw ;
                }
            } finally { UnlockSession(); }
            return TempReply;
        }
        
        /// <summary>
        /// Returns the handle of the first database that is open, shared and matches the name
        /// case-insensitively, or IntPtr.Zero if there is none.
        /// </summary>
        internal IntPtr FindDatabaseHandle(string DatabaseName)
        {
            IntPtr TempReply;
            
            for (int I = 0; I <= FDatabases.Count - 1; I ++) {
                TDatabase Database = FDatabases[I] as TDatabase;
                if (Database.Handle != IntPtr.Zero && String.Compare(Database.DatabaseName, DatabaseName, true) == 0 && Database.HandleShared)
                    return Database.Handle;
            }
            TempReply = IntPtr.Zero;
            return TempReply;
        }
        
        /// <summary>
        /// Checks only the stored handle and does not query the engine.
        /// </summary>
        internal bool GetActive()
        {
            bool TempReply;
            
            TempReply = FHandle.FHandle != IntPtr.Zero;
            return TempReply;
        }
        
        /// <summary>
        /// Reads the same session property that SetConfigMode writes, truncated to a byte before
        /// the cast. Taking the lock can start the session.
        /// </summary>
        internal TConfigMode GetConfigMode()
        {
            TConfigMode TempReply;
            
            LockSession();
            try { 
                TempReply = (TConfigMode)(byte)Elrevia.Vcl.Units.DBTables.GetIntProp(FHandle.FHandle, 131084);
            } finally { UnlockSession(); }
            return TempReply;
        }
        
        internal TDatabase GetDatabase(int Index)
        {
            TDatabase TempReply;
            
            TempReply = FDatabases[Index] as TDatabase;
            return TempReply;
        }
        
        internal int GetDatabaseCount()
        {
            int TempReply;
            
            TempReply = FDatabases.Count;
            return TempReply;
        }
        
        /// <summary>
        /// Reading Handle has side effects. On an active session it makes this session current, and
        /// on an inactive one it starts the session.
        /// </summary>
        internal IntPtr GetHandle()
        {
            IntPtr TempReply;
            
            if (FHandle.FHandle != IntPtr.Zero)
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetCurrSession(FHandle.FHandle));
            else
                SetActive(true);
            TempReply = FHandle.FHandle;
            return TempReply;
        }
        
        /// <summary>
        /// Returns the live engine value when active and not being streamed out, and the stored
        /// field otherwise. The stored field is therefore what gets saved. The result is
        /// upper-cased, so "c:\net" becomes "C:\NET", and null or empty gives "".
        /// </summary>
        internal string GetNetFileDir()
        {
            string TempReply = default(string);

            StringBuilder szVal;
            ushort iLen;
            
            if ((Active) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csWriting) == 0)) {
                LockSession();
                try { 
                    // The buffer is one character larger than the 260 passed to AnsiToNative in
                    // SetNetFileDir.
                    szVal = new StringBuilder(260 + 1);
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiGetProp(FHandle.FHandle, 131074, szVal, (ushort)(szVal.Capacity), out iLen));
                } finally { UnlockSession(); }
                Elrevia.Vcl.Units.DBTables.NativeToAnsi(IntPtr.Zero, szVal.ToString(), ref TempReply);
            }
            else
                TempReply = FNetFileDir;
            TempReply = (((!((TempReply) == (null))) && (TempReply.Length != 0)) ? ((TempReply).ToUpper()) : "");
            return TempReply;
        }
        
        /// <summary>
        /// Works like GetNetFileDir, but reads the session info. That call takes no handle, so it
        /// relies on LockSession having made this session current.
        /// </summary>
        internal string GetPrivateDir()
        {
            string TempReply = default(string);

            SESInfo SessionInfo;
            
            if ((Active) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csWriting) == 0)) {
                LockSession();
                try { 
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiGetSesInfo(out SessionInfo));
                } finally { UnlockSession(); }
                Elrevia.Vcl.Units.DBTables.NativeToAnsi(IntPtr.Zero, SessionInfo.szPrivDir, ref TempReply);
            }
            else
                TempReply = FPrivateDir;
            TempReply = (((!((TempReply) == (null))) && (TempReply.Length != 0)) ? ((TempReply).ToUpper()) : "");
            return TempReply;
        }
        
        /// <summary>
        /// Runs only for the default session. It shows an hourglass only on the main thread and
        /// only when the cursor is at its default. The finally block resets the cursor only if it
        /// is still the hourglass, so a cursor changed in the meantime is kept.
        /// </summary>
        internal void InitializeBDE()
        {
            bool OldCursor = System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread()) && Elrevia.Vcl.Units.Db.DBScreen.Cursor == TDBScreenCursor.dcrDefault;
            if (OldCursor)
                Elrevia.Vcl.Units.Db.DBScreen.Cursor = TDBScreenCursor.dcrHourGlass;
            DBIEnv Env = default(DBIEnv);
            try {
                Env.szLang = Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SIDAPILangID");
                // A result of 0 and one other specific code are both accepted without raising. Any
                // other result raises through Check.
                ushort InitResult = Elrevia.Vcl.Units.BDE.DbiInit(Env);
                switch (InitResult)
                {
                    case 0: 
                        break;
                    case 10759: 
                        break;
                    default:
                        Elrevia.Vcl.Units.DBTables.Check(InitResult);
                        break;
                
                }

                // The current engine session becomes this session's handle, which is the step that
                // makes Active true.
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiGetCurrSession(out FHandle.FHandle));
                IntPtr hObj;
                // The client property is set only when the object lookup succeeds. A failed lookup
                // and the result of setting the property are both ignored.
                if (Elrevia.Vcl.Units.BDE.DbiGetObjFromName(DBIOBJType.objCLIENT, IntPtr.Zero, out hObj) == 0)
                    Elrevia.Vcl.Units.BDE.DbiSetProp(hObj, -16318462, (int)Elrevia.Vcl.Units.DBTables.GDAL);
                // When running as a library, a detach callback is registered. StartSession(false)
                // unregisters it before the engine exits.
                if (Elrevia.Delphi.Units.System.IsLibrary())
                    Elrevia.Vcl.Units.BDE.DbiRegisterCallBack(IntPtr.Zero, CBType.cbDETACHNOTIFY, 0, 0, IntPtr.Zero, Elrevia.Vcl.Units.DBTables.DLLDetachCBDelegate);
            }
            finally
            {
                if (OldCursor && Elrevia.Vcl.Units.Db.DBScreen.Cursor == TDBScreenCursor.dcrHourGlass)
                    Elrevia.Vcl.Units.Db.DBScreen.Cursor = TDBScreenCursor.dcrDefault;
            }
        }
        
        /// <summary>
        /// The driver name is the DEFAULT DRIVER parameter if it is present. Otherwise "STANDARD"
        /// maps to "PARADOX" and any other Driver is used as given. For example, Driver "STANDARD"
        /// with an empty DEFAULT DRIVER gives "PARADOX". The notification is sent only after a
        /// successful add and after the lock is released.
        /// </summary>
        internal void InternalAddAlias(string Name, string Driver, TStrings List, TConfigMode CfgMode, bool RestoreMode)
        {
            string ParamString = Elrevia.Vcl.Units.DBTables.StringListToParams(List);
            string DriverName = List.get_Values("DEFAULT DRIVER");
            if ((DriverName == null) || (DriverName.Length == 0))
                if (Elrevia.Vcl.Units.SysUtils.CompareText(Driver, "STANDARD") == 0)
                    DriverName = "PARADOX";
                else
                    DriverName = Driver;
            LockSession();
            try { 
                TConfigMode SaveMode = ConfigMode;
                try {
                    CheckConfigMode(CfgMode);
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiAddAlias(IntPtr.Zero, Elrevia.Vcl.Units.DBTables.StrToOem(Name), Elrevia.Vcl.Units.DBTables.StrToOem(DriverName), ParamString, (LongBool)(-1)));
                }
                finally {
                    // With RestoreMode false, the narrowed mode chosen by CheckConfigMode stays in
                    // effect after the call.
                    if (RestoreMode)
                        ConfigMode = SaveMode;
                }
            } finally { UnlockSession(); }
            DBNotification(TDatabaseEvent.dbAddAlias, Name);
        }
        
        /// <summary>
        /// The dbDeleteAlias notification goes out before deletion, so handlers still see the
        /// alias. It is also sent when the alias does not exist, because DeleteConfigPath ignores a
        /// missing node.
        /// </summary>
        internal void InternalDeleteAlias(string Name, TConfigMode CfgMode, bool RestoreMode)
        {
            DBNotification(TDatabaseEvent.dbDeleteAlias, Name);
            LockSession();
            try { 
                TConfigMode SaveMode = ConfigMode;
                try {
                    CheckConfigMode(CfgMode);
                    DeleteConfigPath("\\DATABASES\\%s", Elrevia.Vcl.Units.DBTables.StrToOem(Name));
                }
                finally {
                    if (RestoreMode)
                        ConfigMode = SaveMode;
                }
            } finally { UnlockSession(); }
        }
        
        /// <summary>
        /// An automatic name is not streamed, because it is regenerated from Name and the reserved
        /// number.
        /// </summary>
        internal bool SessionNameStored()
        {
            bool TempReply;
            
            TempReply = ! FAutoSessionName;
            return TempReply;
        }
        
        internal void LoadSMClient(bool DesignTime)
        {
        }
        
        /// <summary>
        /// Reentrant lock built on the monitor shared by all sessions. The count rises before
        /// MakeCurrent so that the UnlockSession in the catch balances it and releases the monitor
        /// when making the session current fails. Nested calls only increment and do not make the
        /// session current again.
        /// </summary>
        internal void LockSession()
        {
            if (FLockCount == 0) {
                System.Threading.Monitor.Enter(Elrevia.Vcl.Units.DBTables.FCSect);
                FLockCount ++;
                try {
                    MakeCurrent();
                }
                catch (Exception) {
                    UnlockSession();
                    throw ;
                }
            }
            else
                FLockCount ++;
        }
        
        /// <summary>
        /// Starting an inactive session here leads to StartSession entering FCSect again. That
        /// works because a Monitor can be re-entered by the thread that already holds it.
        /// </summary>
        internal void MakeCurrent()
        {
            if (FHandle.FHandle != IntPtr.Zero)
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetCurrSession(FHandle.FHandle));
            else
                SetActive(true);
        }
        
        /// <summary>
        /// Registers callbacks only on the main thread, so a session started on another thread
        /// registers none. The server-call callback is added only when SQLHourGlass is set, with a
        /// 4-byte buffer whose first byte is the current FCBSCType. The login callback gets a
        /// buffer sized to TCBDBLogin and seeded from FCBDBLogin.
        /// </summary>
        internal void RegisterCallbacks(bool Value)
        {
            if (Value) {
                if (System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread()))
                {
                    if (FSQLHourGlass)
                    {
                        FServerCBDelegate = new TBDECallbackEvent(ServerCallback);
                        IntPtr CBBuffer = Elrevia.Vcl.Units.DBTables.BDEBuffers.AllocHGlobal((int)4);
                        Marshal.WriteByte(CBBuffer, (byte)(uint)FCBSCType);
                        FCallbacks.Add(new TBDECallback(this, IntPtr.Zero, CBType.cbSERVERCALL, CBBuffer, 4, FServerCBDelegate, false));
                    }
                    FDBLoginCBDelegate = new TBDECallbackEvent(DBLoginCallback);
                    IntPtr DBLoginBuf = Elrevia.Vcl.Units.DBTables.BDEBuffers.AllocHGlobal(Marshal.SizeOf(typeof(TCBDBLogin)));
                    Marshal.StructureToPtr(FCBDBLogin, DBLoginBuf, false);
                    FCallbacks.Add(new TBDECallback(this, IntPtr.Zero, CBType.cbDBLOGIN, DBLoginBuf, Marshal.SizeOf(typeof(TCBDBLogin)), FDBLoginCBDelegate, false));
                }
            }
            else {
                // Deregistration frees the callbacks in reverse order of registration, then clears
                // the list so a later start begins empty.
                for (int I = FCallbacks.Count - 1; I >= 0; I--)
                    ((TBDECallback)FCallbacks[I]).Free();
                FCallbacks.Clear();
            }
        }
        
        /// <summary>
        /// The dbRemove notification goes out after removal, so the handler no longer sees the
        /// database in the list.
        /// </summary>
        internal void RemoveDatabase(TDatabase Value)
        {
            FDatabases.Remove(Value);
            DBNotification(TDatabaseEvent.dbRemove, Value);
        }
        
        /// <summary>
        /// Off the main thread it does nothing. On the main thread it reads the call type from the
        /// first byte. For an SQL call it creates the shared timer if needed, starts a Windows
        /// timer with SQLDelay if none is running, shows the SQL-wait cursor and records the start
        /// tick. It returns cbrUSEDEF in every case.
        /// </summary>
        internal CBRType ServerCallback(IntPtr CBInfo)
        {
            CBRType TempReply;
            
            TempReply = CBRType.cbrUSEDEF;
            if (System.Object.Equals(System.Threading.Thread.CurrentThread, Elrevia.Delphi.Units.System.MainThread()))
            {
                FCBSCType = (CBSCType)Marshal.ReadByte(CBInfo);
                if (FCBSCType == CBSCType.cbscSQL)
                {
                    if (Elrevia.Vcl.Units.DBTables.Timer == null)
                        Elrevia.Vcl.Units.DBTables.Timer = new TSQLTimer();
                    if (Elrevia.Vcl.Units.DBTables.Timer.TimerID == 0)
                        Elrevia.Vcl.Units.DBTables.Timer.TimerID = (ushort)Elrevia.Vcl.Units.Windows.SetTimer(0, 0, Elrevia.Vcl.Units.DBTables.SQLDelay,Elrevia.Vcl.Units.DBTables.TimerCallBackDelegate);
                    if (Elrevia.Vcl.Units.Db.DBScreen != null && Elrevia.Vcl.Units.Db.DBScreen.Cursor != TDBScreenCursor.dcrSQLWait)
                        Elrevia.Vcl.Units.Db.DBScreen.Cursor = TDBScreenCursor.dcrSQLWait;
                    Elrevia.Vcl.Units.DBTables.StartTime = Elrevia.Vcl.Units.Windows.GetTickCount();
                }
            }
            return TempReply;
        }
        
        /// <summary>
        /// While the component is being streamed in, only the requested value is recorded.
        /// Otherwise StartSession runs only when the state actually changes, so opening an open
        /// session does nothing.
        /// </summary>
        internal void SetActive(bool Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
                FStreamedActive = Value;
            else if (Active != Value)
                StartSession(Value);
        }
        
        /// <summary>
        /// Switching automatic naming on requires an inactive session and no other TSession under
        /// the same owner. A number is then reserved under FCSect and the name is generated.
        /// Switching it off frees the reserved number. The flag is assigned last, so a failed check
        /// leaves it unchanged.
        /// </summary>
        internal void SetAutoSessionName(bool Value)
        {
            if (Value != FAutoSessionName)
            {
                if (Value)
                {
                    CheckInactive();
                    ValidateAutoSession(TComponentHelper.get_Owner(this), true);
                    // Set to -1 first, so that if reserving throws, no number is recorded that a
                    // later switch-off would release.
                    FSessionNumber = -1;
                    System.Threading.Monitor.Enter(Elrevia.Vcl.Units.DBTables.FCSect);
                    try
                    {
                        FSessionNumber = Elrevia.Vcl.Units.DBTables.Sessions.FSessionNumbers.OpenBit();
                        Elrevia.Vcl.Units.DBTables.Sessions.FSessionNumbers[FSessionNumber] = true;
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(Elrevia.Vcl.Units.DBTables.FCSect);
                    }
                    UpdateAutoSessionName();
                }
                else if (FSessionNumber > -1)
                {
                    System.Threading.Monitor.Enter(Elrevia.Vcl.Units.DBTables.FCSect);
                    try
                    {
                        Elrevia.Vcl.Units.DBTables.Sessions.FSessionNumbers[FSessionNumber] = false;
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(Elrevia.Vcl.Units.DBTables.FCSect);
                    }
                }
                FAutoSessionName = Value;
            }
        }
        
        /// <summary>
        /// Written as a byte under the lock, which can start the session.
        /// </summary>
        internal void SetConfigMode(TConfigMode Value)
        {
            LockSession();
            try { 
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetProp(FHandle.FHandle, 131084, (int)(byte)Value));
            } finally { UnlockSession(); }
        }
        
        /// <summary>
        /// Path is a format with one %s, filled in with Node. The native field-descriptor array
        /// built from the parameters is freed in the inner finally, and the parameter list in the
        /// outer one.
        /// </summary>
        internal void SetConfigParams(string Path, string Node, TStrings List)
        {
            TParamList Params = new TParamList
            (List);
            try { 
                IntPtr FieldDescList = Elrevia.Vcl.Units.WinUtils.ArrayToNativeBuf(Params.FieldDescs, IntPtr.Zero);
                try {
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiCfgModifyRecord(IntPtr.Zero, Elrevia.Vcl.Units.SysUtils.Format(Path, new System.Object[]{Node}), (ushort)(Params.FieldCount), FieldDescList, Params.Buffer));
                }
                finally {
                    Marshal.FreeHGlobal(FieldDescList);
                }
            }
            finally {
                Params.Free();
            }
        }
        
        /// <summary>
        /// Applied to the engine only when the session is active. The field is updated afterwards,
        /// so a failed engine call leaves it unchanged. An inactive session applies the stored
        /// value in StartSession.
        /// </summary>
        internal void SetNetFileDir(string Value)
        {
            if (Active)
            {
                LockSession();
                try
                {
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetProp(Handle, 131074, Elrevia.Vcl.Units.DBTables.AnsiToNative(IntPtr.Zero, Value, 260)));
                }
                finally
                {
                    UnlockSession();
                }
            }
            FNetFileDir = Value;
        }
        
        /// <summary>
        /// The engine call takes no session handle and acts on the current session, which
        /// LockSession has just made this one.
        /// </summary>
        internal void SetPrivateDir(string Value)
        {
            if (Active)
            {
                LockSession();
                try
                {
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetPrivateDir(Elrevia.Vcl.Units.DBTables.AnsiToNative(IntPtr.Zero, Value, 260)));
                }
                finally
                {
                    UnlockSession();
                }
            }
            FPrivateDir = Value;
        }
        
        /// <summary>
        /// A manual rename is refused while automatic naming is on, except when it comes from
        /// UpdateAutoSessionName. The session must be inactive. A non-empty name must not belong to
        /// another session, although setting this session's own name again is allowed. An empty
        /// name is accepted here but rejected by StartSession.
        /// </summary>
        internal void SetSessionName(string Value)
        {
            if (FAutoSessionName && ! FUpdatingAutoSessionName)
                Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SAutoSessionActive"), this);
            CheckInactive();
            if ((Value) != (null) && (Value.Length != 0)) {
                TSession Session = Elrevia.Vcl.Units.DBTables.Sessions.FindSession(Value);
                if (Session != null && ! System.Object.Equals(Session,this))
                    Elrevia.Vcl.Units.Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SDuplicateSessionName"), new System.Object[]{Value},this);
            }
            FSessionName = Value;
        }
        
        /// <summary>
        /// Pushes this session's name to each TDBDataSet and TDatabase owned by the same owner. The
        /// comparison is case-insensitive, so only components whose name really differs are
        /// assigned.
        /// </summary>
        internal void SetSessionNames()
        {
            if (TComponentHelper.get_Owner(this) != null)
                for (int I = 0; I <= TComponentHelper.get_ComponentCount(TComponentHelper.get_Owner(this)) - 1; I ++) {
                    Component Component = TComponentHelper.get_Components(TComponentHelper.get_Owner(this), I);
                    if (Component is TDBDataSet && String.Compare((Component as TDBDataSet).SessionName, this.SessionName, true) != 0)
                        (Component as TDBDataSet).SessionName = this.SessionName;
                    else if (Component is TDatabase && String.Compare((Component as TDatabase).SessionName, this.SessionName, true) != 0)
                        (Component as TDatabase).SessionName = this.SessionName;
                }
        }
        
        /// <summary>
        /// Stores the flags, then copies them to every attached database.
        /// </summary>
        internal void SetTraceFlags(TTraceFlags Value)
        {
            FTraceFlags = Value;
            for (int I = FDatabases.Count - 1; I >= 0; I--)
            {
                TDatabase Temp = FDatabases[I] as TDatabase;
                Temp.TraceFlags = FTraceFlags;
            }
        }
        
        /// <summary>
        /// Data is truncated to 16 bits before the cast to TTraceFlags.
        /// </summary>
        internal void SMClientSignal(System.Object Sender, int Data)
        {
            SetTraceFlags((TTraceFlags)(ushort)Data);
        }
        
        /// <summary>
        /// Returns cbrUSEDEF without reading CBInfo.
        /// </summary>
        internal CBRType SqlTraceCallback(IntPtr CBInfo)
        {
            CBRType TempReply;
            
            TempReply = CBRType.cbrUSEDEF;
            return TempReply;
        }
        
        /// <summary>
        /// The whole start or stop runs while holding FCSect. On start, OnStartup fires before the
        /// name check, so a handler can still set SessionName. A non-default session first
        /// activates the default one, which is a nested StartSession call on the same thread.
        /// </summary>
        internal void StartSession(bool Value)
        {
            System.Threading.Monitor.Enter(Elrevia.Vcl.Units.DBTables.FCSect);
            try { 
                if (Value) {
                    if (FOnStartup != null)
                        FOnStartup(this);
                    if ((FSessionName == null) || (FSessionName.Length == 0))
                        Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SSessionNameMissing"), this);
                    if (!System.Object.Equals(Elrevia.Vcl.Units.DBTables.DefaultSession(),this))
                        Elrevia.Vcl.Units.DBTables.DefaultSession().Active = true;
                    // The default session initializes the engine, while any other session starts a
                    // new engine session and receives its handle.
                    if (FHandle.FDefault)
                        InitializeBDE();
                    else
                        Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiStartSession(IntPtr.Zero, out FHandle.FHandle, IntPtr.Zero));
                    // After the handle exists, any failure in the remaining steps runs a full
                    // StartSession(false) before rethrowing, so the session does not stay half
                    // started.
                    try {
                        RegisterCallbacks(true);
                        if ((FNetFileDir != null) && (FNetFileDir.Length > 0))
                            SetNetFileDir(FNetFileDir);
                        if ((FPrivateDir != null) && (FPrivateDir.Length > 0))
                            SetPrivateDir(FPrivateDir);
                        // The combined mode is the value that CheckConfigMode later narrows to
                        // cfmPersistent for configuration edits.
                        ConfigMode = TConfigMode.cfmVirtual | TConfigMode.cfmPersistent | TConfigMode.cfmSession;
                        CallBDEInitProcs();
                    }
                    catch (Exception) {
                        StartSession(false);
                        throw ;
                    }
                }
                else {
                    // On stop, this session is made current without checking the result. Attached
                    // databases are walked in reverse, with temporary ones freed and the others
                    // only closed, so removing freed entries does not skip any.
                    Elrevia.Vcl.Units.BDE.DbiSetCurrSession(FHandle.FHandle);
                    for (int I = FDatabases.Count - 1; I >= 0; I--)
                    {
                        TDatabase Temp = FDatabases[I] as TDatabase;
                        if (Temp.Temporary)
                            Temp.Free();
                        else
                            Temp.Close();
                    }
                    RegisterCallbacks(false);
                    // The default session shuts the engine down unless FDLLDetach is set, and in a
                    // library it first unregisters the detach callback. Any other session closes
                    // its own engine session and makes the default one current again.
                    if (FHandle.FDefault)
                    {
                        if (!FHandle.FDLLDetach)
                        {
                            if (Elrevia.Delphi.Units.System.IsLibrary())
                            {
                                Elrevia.Vcl.Units.BDE.DbiRegisterCallBack(IntPtr.Zero, CBType.cbDETACHNOTIFY, 0, 0, IntPtr.Zero, null);
                                Elrevia.Vcl.Units.BDE.DbiDLLExit();
                            }
                            Elrevia.Vcl.Units.BDE.DbiExit();
                        }
                    }
                    else
                    {
                        Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiCloseSession(FHandle.FHandle));
                        Elrevia.Vcl.Units.BDE.DbiSetCurrSession(Elrevia.Vcl.Units.DBTables.DefaultSession().FHandle.FHandle);
                    }
                    // The handle is cleared last, so Active stays true until every shutdown step
                    // has run.
                    FHandle.FHandle = IntPtr.Zero;
                }
            } finally { System.Threading.Monitor.Exit(Elrevia.Vcl.Units.DBTables.FCSect); }
        }
        
        /// <summary>
        /// Calls must pair exactly with LockSession. The monitor is released only when the count
        /// returns to zero.
        /// </summary>
        internal void UnlockSession()
        {
            FLockCount --;
            if (FLockCount == 0)
                System.Threading.Monitor.Exit(Elrevia.Vcl.Units.DBTables.FCSect);
        }
        
        /// <summary>
        /// The generated name is Name, an underscore and FSessionNumber + 1. For example, Name
        /// "Session1" with number 0 gives "Session1_1". CheckInactive and the uniqueness check in
        /// SetSessionName still apply. The new name is then pushed to sibling components.
        /// </summary>
        internal void UpdateAutoSessionName()
        {
            FUpdatingAutoSessionName = true;
            try {
                SessionName = Elrevia.Vcl.Units.SysUtils.Format("%s_%d", new System.Object[]{Name, FSessionNumber + 1});
            }
            finally {
                FUpdatingAutoSessionName = false;
            }
            SetSessionNames();
        }
        
        /// <summary>
        /// With AllSessions true, any other TSession under the owner raises SAutoSessionExclusive.
        /// With false, as the constructor passes, only a sibling that already uses automatic naming
        /// raises SAutoSessionExists. A null owner skips the check.
        /// </summary>
        internal void ValidateAutoSession(Component AOwner, bool AllSessions)
        {
            if (AOwner != null)
                for (int I = 0; I <= TComponentHelper.get_ComponentCount(AOwner) - 1; I ++) {
                    Component Component = TComponentHelper.get_Components(AOwner, I);
                    if (! System.Object.Equals(Component,this) && Component is TSession)
                        if (AllSessions)
                            Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SAutoSessionExclusive"), this);
                        else if ((Component as TSession).AutoSessionName)
                            Elrevia.Vcl.Units.Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SAutoSessionExists"), new System.Object[]{TComponentHelper.get_Name(Component)},null);
                }
        }
        
        /// <summary>
        /// Reads the current section, replaces each entry whose name, taken as the text before the
        /// first '=', appears in List, and keeps the rest. List entries with no match are ignored.
        /// For example, "PATH=C:\A" and "ENABLE BCD=FALSE" with List "PATH=C:\B" and "FOO=1" give
        /// one change, and the section is written back. With no change, nothing is written.
        /// </summary>
        protected internal void ModifyConfigParams(string Path, string Node, TStrings List)
        {
            TStrings ItemList = new TStringList();
            try {
                GetConfigParams(Path, Node, ItemList);
                int Changed = 0;
                for (int I = 0; I <= ItemList.Count - 1; I ++) {
                    int J = List.IndexOfName(ItemList[I].Split('=')[0]);
                    if (J >= 0)
                    {
                        ItemList.set_Strings(I, List.get_Strings(J));
                        Changed ++;
                    }
                }
                if (Changed > 0)
                    SetConfigParams(Path, Node, ItemList);
            }
            finally {
                ItemList.Free();
            }
        }
        
        /// <summary>
        /// Runs after streaming. Automatic names are first pushed to sibling components, which are
        /// loaded by then, and then the streamed Active value is applied. At design time an error
        /// goes to the application exception handler instead of stopping the load.
        /// </summary>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
            try {
                if (AutoSessionName)
                    SetSessionNames();
                if (FStreamedActive)
                    SetActive(true);
            }
            catch (Exception) {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                    Elrevia.Vcl.Units.DBTables.ApplicationHandleException(this); else throw ;
            }
        }

        void IComponentVirtuals.Loaded()
        {
            this.Loaded();
        }

        /// <summary>
        /// With automatic naming on, an inserted dataset gets the session name written straight
        /// into its field, bypassing its setter, and an inserted database is bound to this session.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if (AutoSessionName && Operation == TOperation.opInsert) {
                if (AComponent is TDBDataSet)
                    (AComponent as TDBDataSet).FSessionName = SessionName;
                else if (AComponent is TDatabase)
                    (AComponent as TDatabase).FSession = this;
            }
        }

        void IComponentVirtuals.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        /// <summary>
        /// The accessors are synchronized on the instance, so that get and set do not overlap with
        /// the event's add and remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] protected internal TDatabaseNotifyEvent get_OnDBNotify()
        {
            return FOnDBNotify;
        }

        [MethodImpl(MethodImplOptions.Synchronized)] protected internal void set_OnDBNotify(TDatabaseNotifyEvent Value)
        {
            FOnDBNotify = Value;
        }

        /// <summary>
        /// Holds a single handler, not a multicast list. Adding replaces any existing handler, and
        /// removing clears it only when the same delegate is passed.
        /// </summary>
        [Browsable(false)]
        protected internal event TDatabaseNotifyEvent OnDBNotify
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add {
                set_OnDBNotify(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove {
                if ((object)get_OnDBNotify() == (object)value)
                    set_OnDBNotify(null);
            }
        }

        protected internal bool BDEOwnsLoginCbDb
        {
            get {
                return FBDEOwnsLoginCbDb;
            }
            set {
                FBDEOwnsLoginCbDb = value;
            }
        }
        
        /// <summary>
        /// Renaming the component regenerates the automatic session name, which is built from Name.
        /// </summary>
        protected internal virtual void SetName([In] [TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
            if (FAutoSessionName)
                UpdateAutoSessionName();
        }

        void IComponentVirtuals.SetName(string NewName)
        {
            this.SetName(NewName);
        }
        
        /// <summary>
        /// ValidateAutoSession(AOwner, false) runs just after base construction and before any
        /// state is set up. It raises when a sibling session already uses automatic naming. The new
        /// session is registered in the global Sessions list and starts inactive with a zero
        /// handle.
        /// </summary>
        public TSession(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            ValidateAutoSession(AOwner, false);
            FDatabases = new TList();
            FCallbacks = new TList();
            FKeepConnections = true;
            FSQLHourGlass = true;
            FHandle = new TSessionFinalizer
            (Elrevia.Vcl.Units.DBTables.Sessions);
            Elrevia.Vcl.Units.DBTables.Sessions.AddSession(this);
            FReserved = 0;
            FHandle.FHandle = IntPtr.Zero;
        }
        
        /// <summary>
        /// Deactivates an open session, removes it from the global list and frees the handle holder
        /// after suppressing its finalizer. It then disposes the base and frees both lists.
        /// Disposed_ is set last, so it is set only when every step completes.
        /// </summary>
        public virtual void Dispose()
        {
            if (! Disposed_) {
                if (FHandle.FHandle != IntPtr.Zero)
                    SetActive(false);
                Elrevia.Vcl.Units.DBTables.Sessions.FSessions.Remove(this);
                if (FHandle != null) {
                    GC.SuppressFinalize(FHandle);
                    FHandle.Free();
                }
                base.Dispose();
                FDatabases.Free();
                FCallbacks.Free();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Uses the current config mode and restores it afterwards.
        /// </summary>
        public void AddAlias(string Name, string Driver, TStrings List)
        {
            InternalAddAlias(Name, Driver, List, ConfigMode, true);
        }

        /// <summary>
        /// Passing the current ConfigMode through CheckConfigMode narrows the combined default to
        /// cfmPersistent for the add. The original mode is restored in every case, and the
        /// notification goes out only after success.
        /// </summary>
        public void AddDriver(string Name, TStrings List)
        {
            string ParamString = Elrevia.Vcl.Units.DBTables.StringListToParams(List);
            LockSession();
            try { 
                TConfigMode SaveMode = ConfigMode;
                try {
                    CheckConfigMode(ConfigMode);
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiAddDriver(IntPtr.Zero, Elrevia.Vcl.Units.DBTables.StrToOem(Name), ParamString, (LongBool)(-1)));
                }
                finally {
                    ConfigMode = SaveMode;
                }
            } finally { UnlockSession(); }
            DBNotification(TDatabaseEvent.dbAddDriver, Name);
        }

        /// <summary>
        /// Builds PATH and DEFAULT DRIVER entries for the "STANDARD" driver. For example, Path
        /// "C:\DATA" with an empty DefaultDriver gives an empty DEFAULT DRIVER, which
        /// InternalAddAlias turns into "PARADOX".
        /// </summary>
        public void AddStandardAlias(string Name, string Path, string DefaultDriver)
        {
            TStringList List = new TStringList();
            try {
                List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=%s", new System.Object[]{"PATH", Path}));
                List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=%s", new System.Object[]{"DEFAULT DRIVER", DefaultDriver}));
                AddAlias(Name, "STANDARD", List);
            }
            finally {
                List.Free();
            }
        }

        [Browsable(false)]
        public int DatabaseCount { get {
            return GetDatabaseCount();
        } }
        
        [IndexerName("Databases")]
        [Browsable(false)]
        public TDatabase this[int Index] { get {
            return GetDatabase(Index);
        } }
        
        [Browsable(false)]
        public IntPtr Handle { get {
            return GetHandle();
        } }
        
        [Browsable(false)]
        public IntPtr Locale { get {
            return FLocale;
        } }

        /// <summary>
        /// Both accessors go to the engine under the session lock, so they can start an inactive
        /// session.
        /// </summary>
        [Browsable(false)]
        public TConfigMode ConfigMode { get {
            return GetConfigMode();
        } set {
            SetConfigMode(value);
        } }
        
        /// <summary>
        /// Setting this also overwrites the flags on every attached database.
        /// </summary>
        [Browsable(false)]
        public TTraceFlags TraceFlags { get {
            return FTraceFlags;
        } set {
            SetTraceFlags(value);
        } }

        /// <summary>
        /// The lock is taken even for an empty password, which does nothing else but can still
        /// start the session. The password is converted with the session Locale and a 255-character
        /// limit.
        /// </summary>
        public void AddPassword(string Password)
        {
            LockSession();
            try { 
                if ((Password) != (null) && (Password.Length != 0))
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiAddPassword(Elrevia.Vcl.Units.DBTables.AnsiToNative(Locale, Password, 255)));
            } finally { UnlockSession(); }
        }

        public void Close()
        {
            SetActive(false);
        }
        
        /// <summary>
        /// Decrements FRefCount but never below zero. At zero, a database without KeepConnection is
        /// closed if it is persistent, or freed if it is temporary and not already being destroyed.
        /// With KeepConnection the database stays open at zero, and DropConnections can free it
        /// later.
        /// </summary>
        public void CloseDatabase(TDatabase Database)
        {
            if (Database.FRefCount != 0)
                Database.FRefCount --;
            if (Database.FRefCount == 0 && ! Database.KeepConnection)
                if (! Database.Temporary)
                    Database.Close();
                else if ((TComponentHelper.get_ComponentState(Database) & TComponentState.csDestroying) == 0)
                    Database.Free();
        }

        public void DeleteAlias(string Name)
        {
            InternalDeleteAlias(Name, ConfigMode, true);
        }
        
        /// <summary>
        /// The notification goes out before the deletion. The engine result is not checked, so a
        /// failed deletion raises nothing.
        /// </summary>
        public void DeleteDriver(string Name)
        {
            DBNotification(TDatabaseEvent.dbDeleteDriver, Name);
            LockSession();
            try { 
                Elrevia.Vcl.Units.BDE.DbiDeleteDriver(IntPtr.Zero, Elrevia.Vcl.Units.DBTables.StrToOem(Name), (LongBool)0);
            } finally { UnlockSession(); }
        }
        
        /// <summary>
        /// Frees temporary databases whose count is zero, whether or not they are open. The reverse
        /// walk keeps indexes valid while entries go away.
        /// </summary>
        public void DropConnections()
        {
            for (int I = FDatabases.Count - 1; I >= 0; I--)
            {
                TDatabase Database = FDatabases[I] as TDatabase;
                if (Database.Temporary && Database.FRefCount == 0)
                    Database.Free();
            }
        }
        
        /// <summary>
        /// Entries with an empty name are skipped unless they are temporary. The first
        /// case-insensitive match is returned, and null if there is none.
        /// </summary>
        public TDatabase FindDatabase(string DatabaseName)
        {
            TDatabase TempReply = default(TDatabase);

            for (int I = 0; I <= FDatabases.Count - 1; I ++) {
                TempReply = FDatabases[I] as TDatabase;
                if (((TempReply.DatabaseName) != (null) && (TempReply.DatabaseName.Length != 0)) || TempReply.Temporary)
                    if ((String.Compare(TempReply.DatabaseName, DatabaseName, true) == 0))
                        return TempReply;
            }
            TempReply = null;
            return TempReply;
        }
        
        /// <summary>
        /// The list is cleared even if the engine list then fails to open. The lock covers only
        /// opening the cursor, and the records are read and converted from OEM after it is
        /// released. The cursor is closed in a finally.
        /// </summary>
        public void GetAliasNames(TStrings List)
        {
            List.BeginUpdate();
            try { 
                List.Clear();
                IntPtr Cursor;
                LockSession();
                try { 
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenDatabaseList(out Cursor));
                }
                finally {
                    UnlockSession();
                }
                try {
                    StringBuilder Desc = new StringBuilder(32);
                    DBDesc DBDesc;
                    while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, out DBDesc, IntPtr.Zero) == 0) {
                        Elrevia.Vcl.Units.Windows.OemToCharA(DBDesc.szName, Desc);
                        List.Add(Desc.ToString());
                    }
                }
                finally {
                    Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// The alias is cut to 31 characters and converted to OEM before lookup. A STANDARD alias
        /// reads its DB INFO section and has TYPE blanked out of the result, while any other alias
        /// reads DB OPEN.
        /// </summary>
        public void GetAliasParams(string AliasName, TStrings List)
        {
            List.BeginUpdate();
            try { 
                List.Clear();
                StringBuilder Name = new StringBuilder(32);
                Elrevia.Vcl.Units.Windows.CharToOemA(Elrevia.Delphi.Units.System.Copy(AliasName, 1, 31), Name);
                string DBName = Name.ToString();
                DBDesc Desc;
                LockSession();
                try { 
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiGetDatabaseDesc(DBName, out Desc));
                }
                finally {
                    UnlockSession();
                }
                if (Elrevia.Vcl.Units.SysUtils.CompareText(Desc.szDbType, "STANDARD") == 0) {
                    GetConfigParams("\\DATABASES\\%s\\DB INFO", DBName, List);
                    List.set_Values("TYPE", "");
                }
                else
                    GetConfigParams("\\DATABASES\\%s\\DB OPEN", DBName, List);
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// An unknown alias raises SInvalidAliasName with the name. Otherwise the alias's database
        /// type is returned, converted from OEM.
        /// </summary>
        public string GetAliasDriverName(string AliasName)
        {
            string TempReply;
            DBDesc Desc;
            
            LockSession();
            try { 
                if (Elrevia.Vcl.Units.BDE.DbiGetDatabaseDesc(Elrevia.Vcl.Units.DBTables.StrToOem(AliasName), out Desc) != 0)
                    Elrevia.Vcl.Units.Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SInvalidAliasName"), new System.Object[]{AliasName},null);
            }
            finally {
                UnlockSession();
            }
            StringBuilder Name = new StringBuilder(32);
            Elrevia.Vcl.Units.Windows.OemToCharA(Desc.szDbType, Name);
            TempReply = Name.ToString();
            return TempReply;
        }
        
        /// <summary>
        /// Appends "name=value" lines without clearing List. It reads the persistent configuration
        /// whatever the current ConfigMode is. Values are converted from OEM and node names are
        /// used as read.
        /// </summary>
        public void GetConfigParams(string Path, string Section, TStrings List)
        {
            IntPtr Cursor;
            LockSession();
            try { 
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenCfgInfoList(
                    IntPtr.Zero,
                    DBIOpenMode.dbiREADONLY,
                    CFGMode.cfgPersistent,
                    Elrevia.Vcl.Units.SysUtils.Format(Path, new System.Object[]{Section}), out Cursor));
            }
            finally {
                UnlockSession();
            }
            try {
                StringBuilder Buffer = new StringBuilder(128);
                CFGDesc Desc;
                while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, out Desc, IntPtr.Zero) == 0) {
                    Elrevia.Vcl.Units.Windows.OemToCharA(Desc.szValue, Buffer);
                    List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=%s", new System.Object[]{Desc.szNodeName, Buffer.ToString()}));
                }
            }
            finally {
                Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
            }
        }
        
        /// <summary>
        /// Merges alias names with the names of attached databases that are not directory paths, in
        /// a sorted list, then copies the result into List.
        /// </summary>
        public void GetDatabaseNames(TStrings List)
        {
            TStringList TempList = new TStringList();
            try {
                TempList.Sorted = true;
                GetAliasNames(TempList);
                for (int I = 0; I <= FDatabases.Count - 1; I ++) {
                    TDatabase Database = FDatabases[I] as TDatabase;
                    if (! Elrevia.Vcl.Units.DBTables.IsDirectory(Database.DatabaseName))
                        TempList.Add(Database.DatabaseName);
                }
                List.Assign(TempList);
            }
            finally {
                TempList.Free();
            }
        }
        
        /// <summary>
        /// "STANDARD" is listed first. Each engine driver that is not a standard type follows,
        /// converted from OEM in place in the same buffer.
        /// </summary>
        public void GetDriverNames(TStrings List)
        {
            List.BeginUpdate();
            try { 
                List.Clear();
                List.Add("STANDARD");
                IntPtr Cursor;
                LockSession();
                try { 
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenDriverList(out Cursor));
                }
                finally {
                    UnlockSession();
                }
                try {
                    StringBuilder Name = new StringBuilder(32);
                    while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, Name, IntPtr.Zero) == 0) {
                        if (! Elrevia.Vcl.Units.DBTables.IsStandardType(Name.ToString()))
                        {
                            Elrevia.Vcl.Units.Windows.OemToCharA(Name.ToString(), Name);
                            List.Add(Name.ToString());
                        }
                    }
                }
                finally {
                    Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// STANDARD gets three fixed defaults: an empty PATH, PARADOX as the default driver and
        /// ENABLE BCD FALSE. Any other driver reads its DB OPEN section, with the name converted to
        /// OEM.
        /// </summary>
        public void GetDriverParams(string DriverName, TStrings List)
        {
            List.BeginUpdate();
            try { 
                List.Clear();
                if (Elrevia.Vcl.Units.SysUtils.CompareText(DriverName, "STANDARD") == 0) {
                    List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=", new System.Object[]{"PATH"}));
                    List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=%s", new System.Object[]{"DEFAULT DRIVER", "PARADOX"}));
                    List.Add(Elrevia.Vcl.Units.SysUtils.Format("%s=%s", new System.Object[]{"ENABLE BCD", "FALSE"}));
                }
                else
                    GetConfigParams("\\DRIVERS\\%s\\DB OPEN", Elrevia.Vcl.Units.DBTables.StrToOem(DriverName), List);
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// The database is opened through the reference-counted OpenDatabase and released by
        /// CloseDatabase in a finally. Field names are converted with that database's locale.
        /// </summary>
        public void GetFieldNames(string DatabaseName, string TableName, TStrings List)
        {
            List.BeginUpdate();
            try { 
                List.Clear();
                TDatabase TempDB = OpenDatabase(DatabaseName);
                try {
                    IntPtr Cursor;
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenFieldList(TempDB.Handle, TableName, "", (LongBool)0, out Cursor));
                    try {
                        string S = default(string);
                        FLDDesc FieldDesc = default(FLDDesc); FieldDesc.__Initialize__();
                        while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, out FieldDesc, IntPtr.Zero) == 0) {
                            Elrevia.Vcl.Units.DBTables.NativeToAnsi(TempDB.Locale, FieldDesc.szName, ref S);
                            List.Add(S);
                        }
                    }
                    finally {
                        Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
                    }
                }
                finally {
                    CloseDatabase(TempDB);
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// An OnPassword handler takes precedence and starts from false. Otherwise the global
        /// password dialog is used if one is installed, and false is returned if there is none.
        /// </summary>
        public bool GetPassword()
        {
            bool TempReply = default(bool);

            if (FOnPassword != null) {
                TempReply = false;
                FOnPassword(this, ref TempReply);
            }
            else if (Elrevia.Vcl.Units.Db.PasswordDialog != null)
                TempReply = Elrevia.Vcl.Units.Db.PasswordDialog(this);
            else
                TempReply = false;
            return TempReply;
        }
        
        /// <summary>
        /// An empty pattern leaves TempPat null, so no pattern is passed. With Extensions on and an
        /// extension present, names become "name.ext", for example "ORDERS" and "DB" give
        /// "ORDERS.DB".
        /// </summary>
        public void GetTableNames(string DatabaseName, string Pattern, bool Extensions, bool SystemTables, TStrings List)
        {
            string TempPat = default(string);
            string s = default(string);

            List.BeginUpdate();
            try { 
                List.Clear();
                TDatabase TempDB = OpenDatabase(DatabaseName);
                try {
                    if ((Pattern) != (null) && (Pattern.Length != 0))
                        TempPat = Elrevia.Vcl.Units.DBTables.AnsiToNative(TempDB.Locale, Pattern, 260);
                    IntPtr Cursor;
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenTableList(TempDB.Handle, (LongBool)0, (LongBool)(-((SystemTables) ? 1 : 0)), TempPat, out Cursor));
                    try {
                        TBLBaseDesc TableDesc;
                        while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, out TableDesc, IntPtr.Zero) == 0) {
                            if (Extensions && ((TableDesc.szExt) != (null) && (TableDesc.szExt.Length != 0)))
                                Elrevia.Vcl.Units.DBTables.NativeToAnsi(TempDB.Locale, TableDesc.szName + "." + TableDesc.szExt, ref s);
                            else
                                Elrevia.Vcl.Units.DBTables.NativeToAnsi(TempDB.Locale, TableDesc.szName, ref s);
                            List.Add(s);
                        }
                    }
                    finally {
                        Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
                    }
                }
                finally {
                    CloseDatabase(TempDB);
                }
            }
            finally {
                List.EndUpdate();
            }
        }

        /// <summary>
        /// Follows the same open, list and release pattern as GetTableNames, converting each stored
        /// procedure name with the database locale.
        /// </summary>
        public void GetStoredProcNames(string DatabaseName, TStrings List)
        {
            List.BeginUpdate();
            string s = default(string);
            try {
                List.Clear();
                TDatabase TempDB = OpenDatabase(DatabaseName);
                try {
                    IntPtr Cursor;
                    Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiOpenSPList(TempDB.Handle, (LongBool)0, (LongBool)(-1), IntPtr.Zero, out Cursor));
                    try {
                        SPDesc SPDesc;
                        while (Elrevia.Vcl.Units.BDE.DbiGetNextRecord(Cursor, DBILockType.dbiNOLOCK, out SPDesc, IntPtr.Zero) == 0) {
                            Elrevia.Vcl.Units.DBTables.NativeToAnsi(TempDB.Locale, SPDesc.szName, ref s);
                            List.Add(s);
                        }
                    }
                    finally {
                        Elrevia.Vcl.Units.BDE.DbiCloseCursor(ref Cursor);
                    }
                }
                finally {
                    CloseDatabase(TempDB);
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>
        /// An empty or null name returns false without an engine lookup, although the lock, which
        /// can start the session, is still taken.
        /// </summary>
        public bool IsAlias(string Name)
        {
            bool TempReply;
            
            LockSession();
            try { 
                TempReply = ((!((Name) == (null))) && (Name.Length != 0)) && Elrevia.Vcl.Units.BDE.DbiCfgPosition(IntPtr.Zero, Elrevia.Vcl.Units.SysUtils.Format("\\DATABASES\\%s", new System.Object[]{Elrevia.Vcl.Units.DBTables.StrToOem(Name)})) == 0;
            } finally { UnlockSession(); }
            return TempReply;
        }
        
        /// <summary>
        /// The driver type is looked up first, so an unknown alias raises before anything changes.
        /// DB INFO is always updated, DB OPEN only for aliases that are not STANDARD, and the
        /// config mode is restored afterwards.
        /// </summary>
        public void ModifyAlias(string Name, TStrings List)
        {
            LockSession();
            try { 
                TConfigMode SaveMode = ConfigMode;
                try {
                    CheckConfigMode(ConfigMode);
                    string DriverType = GetAliasDriverName(Name);
                    string DBName = Elrevia.Vcl.Units.DBTables.StrToOem(Name);
                    ModifyConfigParams("\\DATABASES\\%s\\DB INFO", DBName, List);
                    if (Elrevia.Vcl.Units.SysUtils.CompareText(DriverType, "STANDARD") != 0)
                        ModifyConfigParams("\\DATABASES\\%s\\DB OPEN", DBName, List);
                }
                finally {
                    ConfigMode = SaveMode;
                }
            } finally { UnlockSession(); }
        }

        /// <summary>
        /// INIT is always updated. A standard type, judged on the unconverted name, updates TABLE
        /// CREATE, and any other driver updates DB OPEN.
        /// </summary>
        public void ModifyDriver(string Name, TStrings List)
        {
            LockSession();
            try { 
                TConfigMode SaveMode = ConfigMode;
                try {
                    CheckConfigMode(ConfigMode);
                    string DriverName = Elrevia.Vcl.Units.DBTables.StrToOem(Name);
                    ModifyConfigParams("\\DRIVERS\\%s\\INIT", DriverName, List);
                    if (Elrevia.Vcl.Units.DBTables.IsStandardType(Name))
                        ModifyConfigParams("\\DRIVERS\\%s\\TABLE CREATE", DriverName, List);
                    else
                        ModifyConfigParams("\\DRIVERS\\%s\\DB OPEN", DriverName, List);
                }
                finally {
                    ConfigMode = SaveMode;
                }
            } finally { UnlockSession(); }
        }

        public void Open()
        {
            SetActive(true);
        }

        /// <summary>
        /// Passes no owner, so lookup goes by name alone through FindDatabase.
        /// </summary>
        public TDatabase OpenDatabase(string DatabaseName)
        {
            TDatabase TempReply = default(TDatabase);

            TempReply = DoOpenDatabase(DatabaseName, null);
            return TempReply;
        }

        /// <summary>
        /// A zero pointer passes no password to the drop call, and its result is not checked.
        /// </summary>
        public void RemoveAllPasswords()
        {
            LockSession();
            try { 
                Elrevia.Vcl.Units.BDE.DbiDropPassword(IntPtr.Zero);
            } finally { UnlockSession(); }
        }
        
        /// <summary>
        /// An empty password does nothing beyond taking the lock. The drop result is not checked.
        /// </summary>
        public void RemovePassword(string Password)
        {
            LockSession();
            try { 
                if ((Password) != (null) && (Password.Length != 0))
                    Elrevia.Vcl.Units.BDE.DbiDropPassword(Elrevia.Vcl.Units.DBTables.AnsiToNative(Locale, Password, 255));
            } finally { UnlockSession(); }
        }
        
        /// <summary>
        /// Switches to cfmPersistent for the save and restores the previous mode even if the save
        /// raises.
        /// </summary>
        public void SaveConfigFile()
        {
            TConfigMode SaveMode = ConfigMode;
            try {
                ConfigMode = TConfigMode.cfmPersistent;
                Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiCfgSave(IntPtr.Zero, IntPtr.Zero, (LongBool)(-1)));
            }
            finally {
                ConfigMode = SaveMode;
            }
        }
        
        public System.String SessionName
        {
            get {
                return FSessionName;
            }
            [param: In]
            set {
                SetSessionName(value);
            }
        }
        
        public bool stored_SessionName()
        {
            return SessionNameStored();
        }
        
        /// <summary>
        /// Like OnDBNotify, each of these events holds a single handler that is replaced on add and
        /// cleared on remove only when the same delegate is passed.
        /// </summary>
        public event TPasswordEvent OnPassword
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add {
                set_OnPassword(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove {
                if ((object)get_OnPassword() == (object)value)
                    set_OnPassword(null);
            }
        }

        public event TNotifyEvent OnStartup
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add {
                set_OnStartup(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove {
                if ((object)get_OnStartup() == (object)value)
                    set_OnStartup(null);
            }
        }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Active { get {
            return GetActive();
        } set {
            SetActive(value);
        } }
        
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool AutoSessionName { get {
            return FAutoSessionName;
        } set {
            SetAutoSessionName(value);
        } }
        
        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool KeepConnections { get {
            return FKeepConnections;
        } set {
            FKeepConnections = value;
        } }
        
        /// <summary>
        /// Returns the upper-cased value from GetNetFileDir, and setting it goes to the engine only
        /// while the session is active.
        /// </summary>
        [Browsable(true)]
        public string NetFileDir { get {
            return GetNetFileDir();
        } [param: In] set {
            SetNetFileDir(value);
        } }
        
        [Browsable(true)]
        public string PrivateDir { get {
            return GetPrivateDir();
        } [param: In] set {
            SetPrivateDir(value);
        } }
        
        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool SQLHourGlass { get {
            return FSQLHourGlass;
        } set {
            FSQLHourGlass = value;
        } }

        [MethodImpl(MethodImplOptions.Synchronized)] public TPasswordEvent get_OnPassword()
        {
            return FOnPassword;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnPassword(TPasswordEvent Value)
        {
            FOnPassword = Value;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnStartup()
        {
            return FOnStartup;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnStartup(TNotifyEvent Value)
        {
            FOnStartup = Value;
        }

        /// <summary>
        /// This member and those below forward to TComponentHelper, TPersistentHelper or
        /// TObjectHelper with this instance and add no session logic.
        /// </summary>
        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        
        [return: TComponentName]protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }
        
        [TComponentName]public string Name
        {
            [return: TComponentName]
            get {
                return GetName();
            }
            [param: In]
            [param: TComponentName]
            set {
                SetName(value);
            }
        }
        
        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }
        
        [Browsable(true)]
        [Variant]public object Tag
        {
            [return: Variant]
            get {
                return GetTag();
            }
            [param: Variant]
            set {
                SetTag(value);
            }
        }
        
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }
        
        public System.ComponentModel.Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }
        
        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        
        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        
        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }
        
        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// The protected virtuals in this group are reached through their explicit interface
        /// members, so an override in a subclass is what the helpers end up calling.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentVirtuals.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        System.ComponentModel.Component IComponentVirtuals.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        System.ComponentModel.Component IComponentVirtuals.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject IPersistentVirtuals.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(System.Object Sender,EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentVirtuals.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentVirtuals.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentVirtuals.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentVirtuals.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentVirtuals.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentVirtuals.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentVirtuals.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentVirtuals.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentVirtuals.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual System.String GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public bool IsImplementorOf([In] [IInterface] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }
                
        /// <summary>
        /// The class-level helpers take the metaclass as an explicit Self and forward to
        /// TObjectHelper.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(TSession.MetaTSession Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassName(Self);
        }
        
        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TSession.MetaTSession Self, [In] string Name)
        {
            return Elrevia.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(MetaClass))]
        public static MetaClass ClassParent(TSession.MetaTSession Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(TSession.MetaTSession Self)
        {
            return Elrevia.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TSession.MetaTSession Self, MetaClass AClass)
        {
            return Elrevia.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TSession.MetaTSession Self, [In] string AName)
        {
            return Elrevia.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        [TMethodAttribute(4u)]
        public static string MethodName(TSession.MetaTSession Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.TObjectHelper.MethodName(Self, ACode);
        }

        public System.Object FieldAddress([In] string AName)
        {
            return Elrevia.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Free()
        {
            Elrevia.Delphi.TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(MetaClass))]public MetaClass ClassType()
        {
            return Elrevia.Delphi.TObjectHelper.ClassType(this);
        }

        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// The metaclass for TSession. Its static constructor creates the single Instance and then
        /// forces TSession's own class constructor to run, and CreateInstance builds a session for
        /// a given owner.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTSession : MetaClass {
            public static TSession.MetaTSession Instance;
            
            public MetaTSession() : base()
            {
                FInstanceTypeHandle = typeof(TSession).TypeHandle;
            }
            
            static MetaTSession()
            {
                Instance = new TSession.MetaTSession();
                RuntimeHelpers.RunClassConstructor(typeof(TSession).TypeHandle);
            }

            public virtual object CreateInstance(Component AOwner)
            {
                return new TSession(AOwner);
            }

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
        
        /// <summary>
        /// Members of this class rely on DBTables globals, such as Sessions in the constructor and
        /// FCSect in locking, being initialized before any instance exists.
        /// </summary>
        static TSession()             /* Force class constructor to run at program startup, for initialization of global variables */
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.DBTables).TypeHandle);
        }
    }
}
