/*
 * Manages one connection to a BDE database on behalf of a session. It resolves the owning TSession
 * by name, builds or merges alias parameters, may prompt for a login, opens the BDE handle and
 * sets per-handle properties, and undoes all of that on disconnect. DoConnect and DoDisconnect are
 * the two halves of the lifecycle that the inherited Connected property drives. Most property
 * setters call CheckInactive, so configuration changes only while FHandle.FHandle is zero.
 * Transactions, SQL execution through Execute, and a per-database cache of prepared statements
 * keyed by a hash of the SQL text all work against the open handle.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using BDBTables = Borland.Vcl.Units.DBTables;
namespace Borland.Vcl
{
    /// <summary>
    /// Connection component whose open state is exactly FHandle.FHandle being nonzero;
    /// GetConnected, CheckActive and CheckInactive all test that one value.
    /// </summary>
    [TUnitName("Borland.Vcl.DBTables")]
    public class TDatabase : TCustomConnection
    {
        /// <summary>
        /// Isolation level passed to DbiBeginTran; the constructor sets tiReadCommitted, and
        /// StartTransaction rejects any level except tiDirtyRead on a non-SQL database.
        /// </summary>
        internal TTransIsolation FTransIsolation;
        /// <summary>
        /// When this is turned off while FRefCount is zero, SetKeepConnection closes the connection
        /// at once.
        /// </summary>
        internal bool FKeepConnection;
        /// <summary>
        /// Lets CheckDatabaseName accept an empty DatabaseName, and lets ValidateName free a
        /// same-named database that has FRefCount zero instead of raising.
        /// </summary>
        internal bool FTemporary;
        /// <summary>
        /// Set only after CheckDatabaseAlias has added a session-level alias named FDatabaseName;
        /// DoConnect's failure path and DoDisconnect delete that alias only when this is true.
        /// </summary>
        internal bool FSessionAlias;
        /// <summary>
        /// Marks FLocale as loaded by LoadLocale, so DoDisconnect unloads it; otherwise FLocale is
        /// the session's locale and is left alone.
        /// </summary>
        internal bool FLocaleLoaded;
        /// <summary>
        /// Says whether FDatabaseType was set through AliasName or DriverName; both getters read
        /// the same field and return empty for the other role.
        /// </summary>
        internal bool FAliased;
        /// <summary>
        /// Set by SetDatabaseFlags from a property of the handle and cleared in DoDisconnect, so
        /// IsSQLBased is false whenever the database is closed.
        /// </summary>
        internal bool FSQLBased;
        /// <summary>
        /// True when the handle came in through SetHandle; DoDisconnect then only clears the flag
        /// rather than asking the session to close the handle.
        /// </summary>
        internal bool FAcquiredHandle;
        /// <summary>
        /// Set by SetDatabaseFlags; true only when the property read succeeds and returns nonzero.
        /// </summary>
        internal bool FPseudoIndexes;
        /// <summary>
        /// With HandleShared, DoConnect first reuses a handle the session already holds for
        /// DatabaseName, and ValidateName tolerates a duplicate name when both databases share.
        /// </summary>
        internal bool FHandleShared;
        internal bool FExclusive;
        internal bool FReadOnly;
        /// <summary>
        /// Not increased anywhere in this class; DoDisconnect resets it to zero, and
        /// SetKeepConnection and ValidateName read it.
        /// </summary>
        internal int FRefCount;
        /// <summary>
        /// Wraps the BDE database handle. Register(FSession) follows a successful open, Unregister
        /// follows the close, and Dispose suppresses its finalizer.
        /// </summary>
        internal TDatabaseFinalizer FHandle;
        /// <summary>
        /// At construction and after each close this is the session's locale; LoadLocale replaces
        /// it with one loaded for this database.
        /// </summary>
        internal IntPtr FLocale;
        internal TSession FSession;
        internal TStrings FParams;
        /// <summary>
        /// Cache of prepared statement entries, created lazily by FindStatement and freed entry by
        /// entry in ClearStatements; it stays null until the first cached Execute.
        /// </summary>
        internal TList FStmtList;
        internal string FSessionName;
        internal string FDatabaseName;
        internal string FDatabaseType;
        /// <summary>
        /// Single login handler; when assigned, Login calls it instead of the login dialog.
        /// </summary>
        internal TDatabaseLoginEvent FOnLogin;
        /// <summary>
        /// Raises SDatabaseClosed when there is no open handle; Commit, Rollback and
        /// StartTransaction call it first.
        /// </summary>
        internal void CheckActive()
        {
            if (this.FHandle.FHandle == IntPtr.Zero)
            {
                Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.BDEConst), "Borland.Vcl.BDEConst:SDatabaseClosed"), this);
            }
        }
        /// <summary>
        /// At design time an open database is closed silently so property edits succeed; at run
        /// time it raises SDatabaseOpen instead.
        /// </summary>
        internal void CheckInactive()
        {
            if (this.FHandle.FHandle != IntPtr.Zero)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    this.Close();
                }
                else
                {
                    Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.BDEConst), "Borland.Vcl.BDEConst:SDatabaseOpen"), this);
                }
            }
        }
        /// <summary>
        /// Raises SDatabaseNameMissing when the bpe test of FDatabaseName against the empty string
        /// yields zero, unless Temporary is set.
        /// </summary>
        internal void CheckDatabaseName()
        {
            if ((Borland.Delphi.Units.System.bpe(this.FDatabaseName, "") == 0 && !(this.Temporary)))
            {
                Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.BDEConst), "Borland.Vcl.BDEConst:SDatabaseNameMissing"), this);
            }
        }
        /// <summary>
        /// Works out the alias or driver parameters the open will use, obtains the password, and,
        /// when Params override something, registers a session alias under FDatabaseName. Example:
        /// with DatabaseType empty, FDatabaseName itself is looked up as an alias; if Params holds
        /// "USER NAME=BOB" where the alias has "USER NAME=ADMIN", MergeParams returns true and a
        /// session alias FDatabaseName is added with BOB.
        /// </summary>
        internal void CheckDatabaseAlias(ref string Password)
        {
            gg AliasInfo = default(gg);
            AliasInfo.AliasParams = new TStringList();
            try
            {
                string DriverName, DbType;
                TStringList LoginParams;
                StringBuilder DriverStr;
                DBDesc Desc;
                // Reset before any early return, so a failed lookup leaves no password and no
                // session-alias flag behind.
                Password = "";
                this.FSessionAlias = false;
                // A set DatabaseType is an alias or a driver name according to FAliased; an empty
                // one means DatabaseName is treated as the alias name.
                if (Borland.Delphi.Units.System.bpe(this.FDatabaseType, "") != 0)
                {
                    DriverName = this.FDatabaseType;
                    AliasInfo.Aliased = this.FAliased;
                }
                else
                {
                    DriverName = this.FDatabaseName;
                    AliasInfo.Aliased = true;
                }
                if (AliasInfo.Aliased)
                {
                    // If the alias description cannot be read, the method returns quietly and
                    // DoConnect goes on with an empty password and no merged alias.
                    if (BDE.DbiGetDatabaseDesc(BDBTables.StrToOem(DriverName), out Desc) != 0)
                    {
                        return;
                    }
                    DriverStr = new StringBuilder(32);
                    // The alias type comes back as OEM text and is converted into DriverStr before
                    // it is used as the driver type of any session alias.
                    Windows.OemToCharA(Desc.szDbType, DriverStr);
                    DbType = DriverStr.ToString();
                    this.FSession.GetAliasParams(DriverName, AliasInfo.AliasParams);
                }
                else
                {
                    // For a driver name there is no alias to describe, so the driver's default
                    // parameters stand in and the driver name itself is the type.
                    this.FSession.GetDriverParams(DriverName, AliasInfo.AliasParams);
                    DbType = this.FDatabaseType;
                }
                // A password is sought only when the alias or driver parameters include a USER
                // NAME entry.
                if (AliasInfo.AliasParams.IndexOfName("USER NAME") != -1)
                {
                    if (this.LoginPrompt)
                    {
                        LoginParams = new TStringList();
                        try
                        {
                            // An empty USER NAME in Params is seeded from the alias so the prompt
                            // starts with that default; whatever user the prompt returns is then
                            // written back into Params.
                            if (Borland.Delphi.Units.System.bpe(this.FParams.get_Values("USER NAME"), "") == 0)
                            {
                                this.FParams.set_Values("USER NAME", AliasInfo.AliasParams.get_Values("USER NAME"));
                            }
                            LoginParams.set_Values("USER NAME", this.FParams.get_Values("USER NAME"));
                            this.Login(LoginParams);
                            Password = LoginParams.get_Values("PASSWORD");
                            this.FParams.set_Values("USER NAME", LoginParams.get_Values("USER NAME"));
                        }
                        finally
                        {
                            LoginParams.Free();
                        }
                    }
                    else
                    {
                        // Without a prompt the password comes only from Params.
                        Password = this.FParams.get_Values("PASSWORD");
                    }
                }
                // A true result means the stored alias no longer matches the merged parameters, so
                // a session alias with the merged list is added and flagged for later deletion.
                if (MergeParams(this, ref AliasInfo))
                {
                    this.FSession.InternalAddAlias(this.FDatabaseName, DbType, AliasInfo.AliasParams, TConfigMode.cfmSession, false);
                    this.FSessionAlias = true;
                }
            }
            finally
            {
                // The alias parameter list is local and is freed on every path, including the
                // early return.
                AliasInfo.AliasParams.Free();
            }
        }
        /// <summary>
        /// Binds the component to the session named FSessionName. With Required, Sessions.get_List
        /// is used and the session is then activated; without it FindSession may return null, and
        /// the current session is kept. On a switch the database leaves the old session, asks for
        /// free notification and joins the new one.
        /// </summary>
        internal void CheckSessionName(bool Required)
        {
            TSession Session;
            if (Required)
            {
                Session = BDBTables.Sessions.get_List(this.FSessionName);
            }
            else
            {
                Session = BDBTables.Sessions.FindSession(this.FSessionName);
            }
            if ((Session != null && !object.Equals(Session, this.FSession)))
            {
                if (this.FSession != null)
                {
                    this.FSession.RemoveDatabase(this);
                }
                this.FSession = Session;
                this.FSession.FreeNotification(this);
                this.FSession.AddDatabase(this);
                try
                {
                    // Another database in the new session may already hold this name; on failure
                    // the name is cleared before rethrowing, so the component stays in the new
                    // session with no conflicting name.
                    this.ValidateName(this.FDatabaseName);
                }
                catch (Exception E)
                {
                    object Wrapped = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                    Borland.Delphi.Units.System.bns = Wrapped;
                    this.FDatabaseName = "";
                    throw;
                }
            }
            if (Required)
            {
                this.FSession.Active = true;
            }
        }
        /// <summary>
        /// Frees every cached BDE statement handle and empties the list; DoDisconnect calls it
        /// before the database handle is released. Does nothing if no statement was ever cached.
        /// </summary>
        internal void ClearStatements()
        {
            int Index;
            if (this.FStmtList != null)
            {
                Index = 0;
                while (true)
                {
                    if (Index >= this.FStmtList.Count)
                    {
                        break;
                    }
                    IntPtr hStmt = ((gh)this.FStmtList[Index]).StmtHandle;
                    BDE.DbiQFree(ref hStmt);
                    Index++;
                }
                this.FStmtList.Clear();
            }
        }
        /// <summary>
        /// Commit and Rollback both go through here; Check turns a failing BDE result into an
        /// exception.
        /// </summary>
        internal void EndTransaction(eXEnd TransEnd)
        {
            BDBTables.Check(BDE.DbiEndTran(this.FHandle.FHandle, IntPtr.Zero, TransEnd));
        }
        internal string GetAliasName()
        {
            string Result;
            if (this.FAliased)
            {
                Result = this.FDatabaseType;
            }
            else
            {
                Result = "";
            }
            return Result;
        }
        /// <summary>
        /// Returns "" when closed. The buffer holds 261 characters; the directory arrives as OEM
        /// text and is converted in place before being returned.
        /// </summary>
        internal string GetDirectory()
        {
            StringBuilder Buffer;
            string Result;
            if (Handle != IntPtr.Zero)
            {
                Buffer = new StringBuilder(261);
                BDBTables.Check(BDE.DbiGetDirectory(Handle, false, Buffer));
                Windows.OemToCharA(Buffer.ToString(), Buffer);
                Result = Buffer.ToString();
            }
            else
            {
                Result = "";
            }
            return Result;
        }
        internal string GetDriverName()
        {
            string Result;
            if (this.FAliased)
            {
                Result = "";
            }
            else
            {
                Result = this.FDatabaseType;
            }
            return Result;
        }
        internal IntPtr GetHandle()
        {
            IntPtr Result = this.FHandle.FHandle;
            return Result;
        }
        /// <summary>
        /// False when closed, when the transaction query fails, or when the reported state is
        /// anything but xsACTIVE.
        /// </summary>
        internal bool GetInTransaction()
        {
            bool Result;
            XInfo IsolLevel;
            int InTrans;
            if (Handle == IntPtr.Zero || BDE.DbiGetTranInfo(Handle, IntPtr.Zero, out IsolLevel) != 0 || IsolLevel.exState != eXState.xsACTIVE)
            {
                InTrans = 0;
            }
            else
            {
                InTrans = 1;
            }
            Result = InTrans != 0;
            return Result;
        }
        /// <summary>
        /// Reads the trace flags from the handle only when connected and SQL-based; otherwise
        /// returns the default value.
        /// </summary>
        internal TTraceFlags GetTraceFlags()
        {
            TTraceFlags Result;
            if (this.Connected && this.IsSQLBased)
            {
                Result = (TTraceFlags)(ushort)Borland.Delphi.Units.System.bon((ushort)BDBTables.GetIntProp(this.FHandle.FHandle, 67371015), 2, 0, 2, 0);
            }
            else
            {
                Result = default(TTraceFlags);
            }
            return Result;
        }
        /// <summary>
        /// Only SQL-based databases get their own locale, and only when both the name query and the
        /// load succeed; on any failure FLocale keeps its earlier value and FLocaleLoaded stays
        /// false.
        /// </summary>
        internal void LoadLocale()
        {
            StringBuilder Name = new StringBuilder(32);
            IntPtr Locale2 = IntPtr.Zero;
            if (this.IsSQLBased && BDE.DbiGetLdNameFromDb(this.FHandle.FHandle, IntPtr.Zero, Name) == 0 && BDE.OsLdLoadBySymbName(Name.ToString(), ref Locale2) == 0)
            {
                FLocale = Locale2;
                this.FLocaleLoaded = true;
            }
        }
        /// <summary>
        /// Fills LoginParams with USER NAME and PASSWORD. An OnLogin handler takes full charge;
        /// otherwise the dialog hook, if assigned, may edit the user name and supply the password,
        /// and a false result raises SLoginError with DatabaseName. With no hook the user name is
        /// written back unchanged and PASSWORD is set from a null password.
        /// </summary>
        internal void Login(TStrings LoginParams)
        {
            string UserName, Password = null;
            if (this.FOnLogin != null)
            {
                this.FOnLogin(this, LoginParams);
            }
            else
            {
                UserName = LoginParams.get_Values("USER NAME");
                if (Db.LoginDialogExProc != null && !Db.LoginDialogExProc(this.DatabaseName, ref UserName, ref Password, false))
                {
                    Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.BDEConst), "Borland.Vcl.BDEConst:SLoginError"), new object[] { this.DatabaseName }, null);
                }
                LoginParams.set_Values("USER NAME", UserName);
                LoginParams.set_Values("PASSWORD", Password);
            }
        }
        /// <summary>
        /// Assigning Handle runs SetHandle, which checks the session and sets FAcquiredHandle to
        /// true. Clearing the flag afterwards makes DoDisconnect return the handle with
        /// CloseDatabaseHandle. A zero handle from the session yields false, and DoConnect then
        /// opens a new handle.
        /// </summary>
        internal bool OpenFromExistingDB()
        {
            this.Handle = this.FSession.FindDatabaseHandle(this.DatabaseName);
            this.FAcquiredHandle = false;
            bool Result = !(Handle == IntPtr.Zero);
            return Result;
        }
        /// <summary>
        /// Hooked to the OnChanging event of Params in the constructor, so editing Params while
        /// open raises at run time or closes the database at design time.
        /// </summary>
        internal void ParamsChanging(object Sender)
        {
            this.CheckInactive();
        }
        internal void SetAliasName([InAttribute()] string Value)
        {
            this.SetDatabaseType(Value, true);
        }
        /// <summary>
        /// Sets FSQLBased and FPseudoIndexes from properties of the open handle; a type string
        /// equal to STANDARD, compared case-insensitively, gives false and any other text gives
        /// true. Runs after every open, including one through SetHandle.
        /// </summary>
        internal void SetDatabaseFlags()
        {
            StringBuilder Str = new StringBuilder(32);
            ushort Length;
            BDBTables.Check(BDE.DbiGetProp(this.FHandle.FHandle, 262146, Str, (ushort)Str.Capacity, out Length));
            this.FSQLBased = (Units.SysUtils.CompareText(Str.ToString(), "STANDARD") != 0);
            int Pseudo;
            if (BDE.DbiGetProp(this.FHandle.FHandle, -16580607, out Pseudo, (ushort)4, out Length) != 0 || Pseudo == 0)
            {
                this.FPseudoIndexes = (false);
            }
            else
            {
                this.FPseudoIndexes = (true);
            }
        }
        /// <summary>
        /// While streaming (csReading) the name is stored with no checks; otherwise a changed name
        /// requires a closed database and must pass ValidateName in the current session.
        /// </summary>
        internal void SetDatabaseName([InAttribute()] string Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
            {
                this.FDatabaseName = Value;
            }
            else if (Borland.Delphi.Units.System.bpe(this.FDatabaseName, Value) != 0)
            {
                this.CheckInactive();
                this.ValidateName(Value);
                this.FDatabaseName = Value;
            }
        }
        /// <summary>
        /// AliasName and DriverName share FDatabaseType; the flag records which setter ran, so
        /// setting one replaces the other.
        /// </summary>
        internal void SetDatabaseType([InAttribute()] string Value, bool Aliased)
        {
            CheckInactive();
            FDatabaseType = Value;
            FAliased = Aliased;
        }
        /// <summary>
        /// Does nothing while closed, so a directory set before opening is not kept.
        /// </summary>
        internal void SetDirectory([InAttribute()] string Value)
        {
            if (Handle != IntPtr.Zero)
            {
                BDBTables.Check(BDE.DbiSetDirectory(Handle, BDBTables.StrToOem(Value)));
            }
        }
        internal void SetDriverName([InAttribute()] string Value)
        {
            SetDatabaseType(Value, false);
        }
        internal void SetExclusive(bool Value)
        {
            CheckInactive();
            this.FExclusive = Value;
        }
        /// <summary>
        /// Adopts an external BDE handle. Any open connection is closed first; a nonzero handle
        /// must belong to this component's session, else SDatabaseHandleSet is raised. A zero value
        /// leaves the database closed.
        /// </summary>
        internal void SetHandle(IntPtr Value)
        {
            IntPtr Obj;
            if (Connected)
            {
                Close();
            }
            if (Value != IntPtr.Zero)
            {
                BDBTables.Check(BDE.DbiGetObjFromObj(Value, DBIOBJType.objSESSION, out Obj));
                this.CheckDatabaseName();
                this.CheckSessionName(true);
                if (FSession.Handle != Obj)
                {
                    Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SDatabaseHandleSet"), this);
                }
                // Flags and locale are read only after the handle is stored, because both query
                // FHandle.FHandle.
                FHandle.FHandle = Value;
                this.SetDatabaseFlags();
                this.LoadLocale();
                Session.DBNotification(TDatabaseEvent.dbOpen, this);
                // Set last so that OpenFromExistingDB, which assigns Handle and then clears this
                // flag, ends with false.
                FAcquiredHandle = true;
            }
        }
        /// <summary>
        /// Turning KeepConnection off while FRefCount is zero closes the connection immediately.
        /// </summary>
        internal void SetKeepConnection(bool Value)
        {
            if ((this.FKeepConnection != Value))
            {
                this.FKeepConnection = Value;
                if ((!Value && this.FRefCount == 0))
                {
                    this.Close();
                }
            }
        }
        internal void SetParams(TStrings Value)
        {
            CheckInactive();
            this.FParams.Assign(Value);
        }
        internal void SetReadOnly(bool Value)
        {
            CheckInactive();
            this.FReadOnly = Value;
        }
        internal void SetTraceFlags(TTraceFlags Value)
        {
            if (Connected && IsSQLBased)
            {
                BDE.DbiSetProp(this.FHandle.FHandle, 67371015, (int)(ushort)Value);
            }
        }
        /// <summary>
        /// As in SetDatabaseName, streaming stores the name without checks. Otherwise the database
        /// must be closed, and a changed name rebinds the session unless the component is being
        /// destroyed.
        /// </summary>
        internal void SetSessionName([InAttribute()] string Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
            {
                this.FSessionName = Value;
            }
            else
            {
                this.CheckInactive();
                if (Borland.Delphi.Units.System.bpe(this.FSessionName, Value) != 0)
                {
                    this.FSessionName = Value;
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
                    {
                        this.CheckSessionName(false);
                    }
                }
            }
        }


        /// <summary>
        /// Opens the BDE handle when none exists. The name is checked and the session activated
        /// first; a HandleShared database tries the session's existing handle before opening its
        /// own. The session is locked and its ConfigMode saved across alias setup and the open, and
        /// both are restored on every path.
        /// </summary>
        protected internal override void DoConnect()
        {
            TConfigMode WasConfigMode;
            int Options = 0;
            ushort Share;
            string DatabaseName, Password = "";
            IntPtr Reserved = IntPtr.Zero, Session;
            if (FHandle.FHandle == IntPtr.Zero)
            {
                this.CheckDatabaseName();
                this.CheckSessionName(true);
                if ((!this.HandleShared || !this.OpenFromExistingDB()))
                {
                    FSession.LockSession();
                    try
                    {
                        WasConfigMode = FSession.ConfigMode;
                        try
                        {
                            this.CheckDatabaseAlias(ref Password);
                            try
                            {
                                // With no DatabaseType and a name that IsDirectory accepts, the
                                // database opens with an empty name and the path is then applied
                                // with SetDirectory.
                                if ((Borland.Delphi.Units.System.bpe(this.FDatabaseType, "") == 0 && BDBTables.IsDirectory(this.FDatabaseName)))
                                {
                                    DatabaseName = "";
                                }
                                else
                                {
                                    DatabaseName = BDBTables.StrToOem(this.FDatabaseName);
                                }
                                Share = 0;
                                Options = 0;
                                Session = IntPtr.Zero;
                                // OpenModes and ShareModes are indexed by ReadOnly and Exclusive,
                                // 0 for false and 1 for true; the password from CheckDatabaseAlias
                                // is passed as OEM text.
                                BDBTables.Check(BDE.DbiOpenDatabase(DatabaseName, IntPtr.Zero, (DBIOpenMode)((uint)BDBTables.OpenModes[FReadOnly ? 1 : 0] | Share), BDBTables.ShareModes[FExclusive ? 1 : 0], BDBTables.StrToOem(Password), (ushort)Options, Session, Reserved, out FHandle.FHandle));
                                if (Borland.Delphi.Units.System.bpe(DatabaseName, "") == 0)
                                {
                                    this.SetDirectory(this.FDatabaseName);
                                }
                                BDBTables.SetBoolProp(FHandle.FHandle, 262149, true);
                                BDBTables.SetBoolProp(FHandle.FHandle, 262148, true);
                                BDBTables.SetBoolProp(FHandle.FHandle, 67371025, true);
                                // Flags are read before LoadLocale and the IsSQLBased check,
                                // because both depend on FSQLBased.
                                this.SetDatabaseFlags();
                                this.LoadLocale();
                                if (this.IsSQLBased)
                                {
                                    FSession.LoadSMClient((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0);
                                }
                                // Copies the session's trace flags; SetTraceFlags applies them
                                // only to SQL-based connections.
                                this.TraceFlags = FSession.FTraceFlags;
                                FSession.DBNotification(TDatabaseEvent.dbOpen, this);
                                this.FHandle.Register(this.FSession);
                            }
                            catch (Exception E)
                            {
                                Object Wrapped = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                                Borland.Delphi.Units.System.bns = Wrapped;
                                // If the open fails after CheckDatabaseAlias added a session
                                // alias, that alias is deleted before rethrowing, so a retry
                                // starts without it.
                                if (this.FSessionAlias)
                                {
                                    this.FSession.InternalDeleteAlias(this.FDatabaseName, TConfigMode.cfmSession, false);
                                }
                                throw;
                            }
                        }
                        finally
                        {
                            FSession.ConfigMode = WasConfigMode;
                        }
                    }
                    finally
                    {
                        FSession.UnlockSession();
                    }
                }
            }

        }

        /// <summary>
        /// Closes in a fixed order: cached statements are freed while the handle is still valid,
        /// the session is told, data sets are closed, then the locale and handle are released. A
        /// handle adopted through SetHandle is left open; one opened here or reused by
        /// OpenFromExistingDB is given back to the session.
        /// </summary>
        protected internal override void DoDisconnect()
        {
            if (FHandle.FHandle != IntPtr.Zero)
            {
                ClearStatements();
                FSession.DBNotification(TDatabaseEvent.dbClose, this);
                CloseDataSets();
                if (FLocaleLoaded)
                {
                    IntPtr LocaleHandle = FLocale;
                    BDE.OsLdUnloadObj(ref LocaleHandle);
                    FLocale = LocaleHandle;
                }
                FLocaleLoaded = false;
                // After an unload, and also when nothing was loaded, the locale falls back to the
                // default session's.
                FLocale = BDBTables.DefaultSession().Locale;
                if (!FAcquiredHandle)
                {
                    FSession.CloseDatabaseHandle(this);
                }
                else
                {
                    FAcquiredHandle = false;
                }
                FSQLBased = false;
                // Cleared before Unregister and the alias removal, so GetConnected reports false
                // from here on.
                FHandle.FHandle = IntPtr.Zero;
                FHandle.Unregister();
                FRefCount = 0;
                // The session alias added by CheckDatabaseAlias lasts only as long as this
                // connection.
                if (FSessionAlias)
                {
                    FSession.InternalDeleteAlias(FDatabaseName, TConfigMode.cfmSession, true);
                    FSessionAlias = false;
                }
            }
        }

        /// <summary>
        /// Connected is derived solely from the handle, so there is no separate state flag to keep
        /// in step.
        /// </summary>
        protected internal override bool GetConnected()
        {
            bool Result = !(FHandle.FHandle == IntPtr.Zero);
            return(Result);
        }


        protected internal new TDBDataSet GetDataSet(int Index)
        {
            TDBDataSet Result = (TDBDataSet)base.GetDataSet(Index);
            return(Result);
        }

        /// <summary>
        /// After streaming, a database not marked as streamed-connected binds to its session
        /// without activating it.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            if ((!(StreamedConnected)))
            {
                CheckSessionName(false);
            }
        }
        /// <summary>
        /// When the session this database uses is removed, and it is not the default session, the
        /// database closes and SessionName is reset to "" so it no longer refers to that session.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if ((Operation == TOperation.opRemove && object.Equals(AComponent, FSession)) && !object.Equals(FSession, BDBTables.DefaultSession()))
            {
                Close();
                SessionName = "";
            }
        }

        protected internal override void RegisterClient(object Client, [OptionalAttribute(), DefaultParameterValue(null)] TConnectChangeEvent Event)
        {
            base.RegisterClient(Client, Event);
        }

        protected internal override void UnRegisterClient(object Client)
        {
            base.UnRegisterClient(Client);
        }
        /// <summary>
        /// The owner becomes the session when it is a TSession; otherwise the default session is
        /// used. FHandle is created before SessionName is assigned because that setter calls
        /// CheckInactive, which reads FHandle.FHandle.
        /// </summary>
        public TDatabase(Component AOwner)
            : base(AOwner)
        {
            if (FSession == null)
                 {
                     if (AOwner is TSession)
                     {
                         FSession = (TSession) AOwner;
                     }
                     else
                     {
                         FSession = BDBTables.DefaultSession();
                     }
                 }
            FHandle = new TDatabaseFinalizer();
            SessionName = FSession.SessionName;
            FSession.AddDatabase(this);
            // Changes to Params are routed to ParamsChanging, so they are refused while the
            // database is open.
            FParams = new TStringList();
			((TStringList)FParams).set_OnChanging(new TNotifyEvent(ParamsChanging));
            this.LoginPrompt = true;
            this.FKeepConnection = true;
            this.FLocale = FSession.Locale;
            this.FTransIsolation = TTransIsolation.tiReadCommitted;
        }

        /// <summary>
        /// Runs once, guarded by Disposed_. The connection is closed before the session entry is
        /// removed, and the handle wrapper's finalizer is suppressed because Close has already
        /// released the handle.
        /// </summary>
        public override void Dispose()
        {
			if (!Disposed_) {
				this.Destroying();
				this.Close();
				if (FSession != null)
				{
					FSession.RemoveDatabase(this);
				}
				System.GC.SuppressFinalize(FHandle);
				base.Dispose();
				FParams.Free();
				FStmtList.Free();
				Disposed_=true;
			}
        }


        /// <summary>
        /// Applies cached updates of the given data sets in one transaction. Each must belong to
        /// this database; any error, including a wrong database, rolls back and rethrows.
        /// CommitUpdates runs for each data set only after Commit succeeded. With null or no data
        /// sets, an empty transaction is started and committed.
        /// </summary>
        public void ApplyUpdates([InAttribute()] params TDBDataSet[] DataSets)
        {
            int I;
            this.StartTransaction();
            try
            {
                TDBDataSet DataSet;
                for (I = 0; I <= ((DataSets != null ? DataSets.Length : 0) - 1); I++)
                {
                    DataSet = DataSets[I];
                    if ((!Object.Equals(DataSet.Database, this)))
                    {
                        Db.DatabaseError(Units.SysUtils.Format(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.BDEConst), "Borland.Vcl.BDEConst:SUpdateWrongDB"), new object[] { DataSet.Name, this.Name }), null);
                    }
                    DataSets[I].ApplyUpdates();
                }
                this.Commit();
            }
            catch (Exception E)
            {
                Object Wrapped = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                Borland.Delphi.Units.System.bns = Wrapped;
                this.Rollback();
                throw;
            }
            for (I = 0; I <= ((DataSets != null ? DataSets.Length : 0) - 1); I++)
            {
                DataSets[I].CommitUpdates();
            }
        }

        /// <summary>
        /// Always disconnects the last data set and then tests DataSetCount again, until the count
        /// reaches zero.
        /// </summary>
        public void CloseDataSets()
        {
            while (DataSetCount != 0)
            {
                this[DataSetCount - 1].Disconnect();
            }
        }

        public void Commit()
        {
            this.CheckActive();
            this.EndTransaction(eXEnd.xendCOMMIT);
        }

        /// <summary>
        /// Runs one SQL statement. With Params it returns the statement property read when no
        /// cursor came back, else 0; without Params the text runs directly and the result is 0. A
        /// returned cursor is written to the memory Cursor points at when Cursor is nonzero, or
        /// closed otherwise. Cache matters only when parameters are given.
        /// </summary>
        public int Execute([InAttribute()] string SQL, [OptionalAttribute()] TParams Params, [OptionalAttribute(), DefaultParameterValue(false)] bool Cache, [OptionalAttribute()] IntPtr Cursor)
        {
            gn Statement = default(gn);

            Statement.Cursor = Cursor;
            Statement.Cache = Cache;
            Statement.SQL = SQL;
            // Open runs first, so a closed database connects before anything is prepared.
            Open();
            int Result = 0;
            IntPtr Temp = IntPtr.Zero;
            ushort Dummy;
            int ParamCount = (Params != null) ? Params.Count : 0;
            if ((ParamCount > 0))
            {
                Temp = PrepareStatement(this, ref Statement);
                try
                {
                    BDBTables.SetQueryParams(this, Temp, Params);
                    BDBTables.Check(BDE.DbiQExec(Temp, out Statement.Cursor));
                    // A statement that yields a cursor keeps Result at 0, and so does a failed
                    // property read.
                    if ((Statement.Cursor == IntPtr.Zero && BDE.DbiGetProp(Temp, 393236, out Result, (ushort)4, out Dummy) != 0))
                    {
                        Result = 0;
                    }
                }
                finally
                {
                    // Cached statements stay allocated in FStmtList until ClearStatements runs on
                    // disconnect.
                    if (!Statement.Cache)
                    {
                        BDE.DbiQFree(ref Temp);
                    }
                }
            }
            else
            {
                BDBTables.Check(BDE.DbiQExecDirect(this.Handle, DBIQryLang.qrylangSQL, Statement.SQL, out Statement.Cursor));
            }
            if (Statement.Cursor != IntPtr.Zero)
            {
                if (Cursor != IntPtr.Zero)
                {
                    Marshal.WriteIntPtr(Cursor, Statement.Cursor);
                }
                else
                {
                    BDE.DbiCloseCursor(ref Statement.Cursor);
                }
            }
            return Result;
        }

        /// <summary>
        /// Does nothing unless connected and SQL-based.
        /// </summary>
        public void FlushSchemaCache([InAttribute()] string TableName)
        {
            if ((Connected && IsSQLBased))
            {
                BDBTables.Check(BDE.DbiSchemaCacheFlush(FHandle.FHandle, TableName));
            }
        }

        public void GetFieldNames([InAttribute()] string TableName, TStrings List)
        {
            if (FSession != null)
            {
                FSession.GetFieldNames(DatabaseName, TableName, List);
            }
        }

        /// <summary>
        /// Lists tables through the session by DatabaseName, passing an empty string and false as
        /// the two middle arguments.
        /// </summary>
        public void GetTableNames(TStrings List, [OptionalAttribute(), DefaultParameterValue(false)] bool SystemTables)
        {
            if ((this.FSession != null))
            {
                this.FSession.GetTableNames(this.DatabaseName, "", false, SystemTables, List);
            }
        }

        public void Rollback()
        {
            this.CheckActive();
            this.EndTransaction(eXEnd.xendABORT);
        }

        /// <summary>
        /// A non-SQL database accepts only tiDirtyRead and raises SLocalTransDirty for any other
        /// level. The level is passed to DbiBeginTran as a byte-sized value.
        /// </summary>
        public void StartTransaction()
        {
            IntPtr Temp;
            this.CheckActive();
            if ((!this.IsSQLBased && this.TransIsolation != TTransIsolation.tiDirtyRead))
            {
                Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SLocalTransDirty"), this);
            }
            BDBTables.Check(BDE.DbiBeginTran(FHandle.FHandle, (eXILType)(byte)TransIsolation, out Temp));
        }

        /// <summary>
        /// Checks a nonempty name for clashes within FSession. A clash is allowed when both
        /// databases have HandleShared. Otherwise a temporary database with FRefCount zero is freed
        /// to make room, and any other clash raises SDuplicateDatabaseName.
        /// </summary>
        public void ValidateName([InAttribute()] string Name)
        {
            TDatabase Database;
            if ((Borland.Delphi.Units.System.bpe(Name, "") != 0)&&(FSession != null))
            {
                Database = FSession.FindDatabase(Name);
                if ((Database != null && !object.Equals(Database, this)))
                {
                    if (!Database.HandleShared || !this.HandleShared)
                    {
                        if ((!Database.Temporary || Database.FRefCount != 0))
                        {
                            Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SDuplicateDatabaseName"), new object[] { Name }, null);
                        }
                        Database.Free();
                    }
                }
            }
        }

        /// <summary>
        /// Data sets attached to this connection, typed as TDBDataSet.
        /// </summary>
        [IndexerName("DataSets")]
        [Browsable(false)]
        public new TDBDataSet this[int Index]
        {
            get
            {
                TDBDataSet Result = (TDBDataSet)GetDataSet(Index);
                return(Result);
            }
        }

        [Browsable(false)]
        public string Directory
        {
            get
            {
                string Result = GetDirectory();
                return(Result);
            }
            [param: InAttribute()]
            set
            {
                this.SetDirectory(value);
            }
        }

        /// <summary>
        /// Reading returns the raw BDE handle, zero while closed; writing goes through SetHandle.
        /// </summary>
        [Browsable(false)]
        public IntPtr Handle
        {
            get
            {
                IntPtr Result = this.GetHandle();
                return (Result);
            }
            set
            {
                this.SetHandle(value);
            }
        }

        [Browsable(false)]
        public bool IsSQLBased
        {
            get
            {
                bool Result = this.FSQLBased;
                return (Result);
            }
        }

        [Browsable(false)]
        public bool InTransaction
        {
            get
            {
                bool Result = GetInTransaction();
                return (Result);
            }
        }

        /// <summary>
        /// The database's own locale when LoadLocale succeeded, otherwise the session's.
        /// </summary>
        [Browsable(false)]
        public IntPtr Locale
        {
            get
            {
                IntPtr Result = this.FLocale;
                return (Result);
            }
        }

        [Browsable(false)]
        public TSession Session
        {
            get
            {
                TSession Result = this.FSession;
                return (Result);
            }
        }

        [Browsable(false)]
        public bool Temporary
        {
            get
            {
                bool Result = this.FTemporary;
                return (Result);
            }
            set
            {
                this.FTemporary = value;
            }
        }

        [Browsable(false)]
        public bool SessionAlias
        {
            get
            {
                bool Result = this.FSessionAlias;
                return (Result);
            }
        }

        [Browsable(false)]
        public TTraceFlags TraceFlags
        {
            get
            {
                TTraceFlags Result = GetTraceFlags();
                return (Result);
            }
            set
            {
                this.SetTraceFlags(value);
            }
        }

        [Browsable(true)]
        public string AliasName
        {
            get
            {
                string Result = this.GetAliasName();
                return (Result);
            }
            [param: InAttribute()]
            set
            {
                this.SetAliasName(value);
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public new bool Connected
        {
            get
            {
                bool Result = base.Connected;
                return (Result);
            }
            set
            {
                base.Connected = value;
            }
        }

        [Browsable(true)]
        public string DatabaseName
        {
            get
            {
                string Result = this.FDatabaseName;
                return (Result);
            }
            [param: InAttribute()]
            set
            {
                this.SetDatabaseName(value);
            }
        }

        [Browsable(true)]
        public string DriverName
        {
            get
            {
                string Result = this.GetDriverName();
                return (Result);
            }
            [param: InAttribute()]
            set
            {
                SetDriverName(value);
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool Exclusive
        {
            get
            {
                bool Result = this.FExclusive;
                return (Result);
            }
            set
            {
                this.SetExclusive(value);
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool HandleShared
        {
            get
            {
                bool Result = this.FHandleShared;
                return (Result);
            }
            set
            {
                this.FHandleShared = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool KeepConnection
        {
            get
            {
                bool Result = this.FKeepConnection;
                return (Result);
            }
            set
            {
                SetKeepConnection(value);
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public new bool LoginPrompt
        {
            get
            {
                bool Result = base.LoginPrompt;
                return (Result);
            }
            set
            {
                base.LoginPrompt = value;
            }
        }

        [Browsable(true)]
        public TStrings Params
        {
            get
            {
                TStrings Result = this.FParams;
                return (Result);
            }
            set
            {
                this.SetParams(value);
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool ReadOnly
        {
            get
            {
                bool Result = this.FReadOnly;
                return (Result);
            }
            set
            {
                this.SetReadOnly(value);
            }
        }

        [Browsable(true)]
        public string SessionName
        {
            get
            {
                string Result = this.FSessionName;
                return (Result);
            }
            [param: InAttribute()]
            set
            {
                SetSessionName(value);
            }
        }

        [DefaultValue(TTransIsolation.tiReadCommitted)]
        [Browsable(true)]
        public TTransIsolation TransIsolation
        {
            get
            {
                TTransIsolation Result = this.FTransIsolation;
                return (Result);
            }
            set
            {
                this.FTransIsolation = value;
            }
        }

        /// <summary>
        /// The Synchronized accessors lock on this instance while reading or replacing the
        /// inherited handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        new public TNotifyEvent get_AfterConnect()
        {
            TNotifyEvent Result = base.get_AfterConnect();
            return (Result);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public void set_AfterConnect(TNotifyEvent Value)
        {
            base.set_AfterConnect(Value);
        }

		public new event TNotifyEvent AfterConnect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.AfterConnect += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.AfterConnect -= value; }
		}

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public TNotifyEvent get_AfterDisconnect()
        {
            TNotifyEvent Result = base.get_AfterDisconnect();
            return (Result);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public void set_AfterDisconnect(TNotifyEvent Value)
        {
            base.set_AfterDisconnect(Value);
        }

		public new event TNotifyEvent AfterDisconnect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.AfterDisconnect += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.AfterDisconnect -= value; }
		}

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public TNotifyEvent get_BeforeConnect()
        {
            TNotifyEvent Result = base.get_BeforeConnect();
            return (Result);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public void set_BeforeConnect(TNotifyEvent Value)
        {
            base.set_BeforeConnect(Value);
        }

		public new event TNotifyEvent BeforeConnect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.BeforeConnect += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.BeforeConnect -= value; }
		}

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public TNotifyEvent get_BeforeDisconnect()
        {
            TNotifyEvent Result = base.get_BeforeDisconnect();
            return (Result);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        new public void set_BeforeDisconnect(TNotifyEvent Value)
        {
            base.set_BeforeDisconnect(Value);
        }

		public new event TNotifyEvent BeforeDisconnect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.BeforeDisconnect += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.BeforeDisconnect -= value; }
		}

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDatabaseLoginEvent get_OnLogin()
        {
            TDatabaseLoginEvent Result = this.FOnLogin;
            return (Result);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnLogin(TDatabaseLoginEvent Value)
        {
            this.FOnLogin = Value;
        }

		/// <summary>
		/// OnLogin holds one handler: adding replaces any earlier one, and removing clears it only
		/// when the same delegate is passed.
		/// </summary>
		public event TDatabaseLoginEvent OnLogin
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnLogin(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (this.get_OnLogin() == value)
				{
					this.set_OnLogin(null);
				}
			}
		}

        /// <summary>
        /// Class-reference object for TDatabase; its override creates a TDatabase for a given
        /// owner, and FClassParent links it to the parent connection class's reference.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class xl : TCustomConnection.xm
        {
            public static TDatabase.xl bks;

            public xl()
            {
                FInstanceTypeHandle = typeof(TDatabase).TypeHandle;
                FClassParent = TCustomConnection.xm.bkt;
            }

            /// <summary>
            /// Builds the single shared instance bks and makes sure TDatabase's own static
            /// constructor has run.
            /// </summary>
            static xl()
            {
                bks = new TDatabase.xl();
                RuntimeHelpers.RunClassConstructor(typeof(TDatabase).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                object Result = new TDatabase(AOwner);
                return(Result);
            }
        }

        /// <summary>
        /// Forces the DBTables unit type's static constructor to run before TDatabase is used,
        /// since this class reads Sessions, OpenModes and ShareModes from it.
        /// </summary>
        static TDatabase()
        {
            RuntimeHelpers.RunClassConstructor(typeof(BDBTables).TypeHandle);
        }
        /// <summary>
        /// Hashes SQL text for the statement cache. Strings under 16 characters use every character
        /// with multiplier 37: "AB" gives 65*37+66 = 2471. Longer strings sample every (length/8)th
        /// character with multiplier 39, so a 20-character string uses step 2 and reads characters
        /// 1, 3 and so on up to 19. Null or empty text gives 0, and int arithmetic may wrap.
        /// </summary>
        private static int HashSQL(string Str)
        {
            int Result, StrIndex, Remaining, CharIndex;
            Result = 0;
            CharIndex = 1;
            int StrLength = Str != null ? Str.Length : (int)0;
            if (StrLength < 16)
            {
                for (Remaining = StrLength - 1; Remaining >= 0; Remaining--)
                {
                    Result = Result * 37 + Str[CharIndex - 1];
                    CharIndex++;
                }
            }
            else
            {
                StrIndex = StrLength / 8;
                for (Remaining = StrLength - 1; Remaining >= 0; Remaining = Remaining - StrIndex)
                {

                    Result = Result * 39 + Str[CharIndex - 1];
                    CharIndex = CharIndex + StrIndex;
                }
            }
            return Result;

        }
        /// <summary>
        /// Returns the index of the cached entry for SQL, matching the hash first and then the text
        /// case-insensitively. When none matches, a placeholder with the hash, a zero handle and
        /// empty text is appended, so the result is always a valid index.
        /// </summary>
        private static int FindStatement(TDatabase Self, string SQL)
        {
            int Result, I, Hash, Res;
            bool Found;
            gh Entry;
            Result = -1;
            if (Self.FStmtList == null)
            {
                Self.FStmtList = new TList();
            }
            Found = false;
            Hash = HashSQL(SQL);
            for (I = 0; I <= Self.FStmtList.Count - 1; I++)
            {
                Entry = (gh)Self.FStmtList[I];
                if (Entry.HashCode == Hash)
                {
                    Res = string.Compare(Entry.SQLText, SQL, true);
                    if (Res == 0)
                    {
                        Result = I;
                        Found = true;
                        break;
                    }
                }
            }
            if (!Found)
            {
                Entry.HashCode = Hash;
                Entry.StmtHandle = IntPtr.Zero;
                Entry.SQLText = "";
                Result = Self.FStmtList.Add(Entry);
            }
            return Result;
        }
        /// <summary>
        /// Returns a prepared statement handle. With Cache set, a nonzero cached handle is reused
        /// as it is; otherwise a new statement is allocated, configured and prepared, and in cache
        /// mode it is stored back at its list entry with the SQL text.
        /// </summary>
        private static IntPtr PrepareStatement(TDatabase Self, ref gn d)
        {
            gh Temp = default(gh);
            ushort Res;
            int Index = -1;
            bool UseCache = false;
            IntPtr Result = IntPtr.Zero;
            if (d.Cache)
            {
                Index = FindStatement(Self, d.SQL);
                Temp = (gh)Self.FStmtList[Index];
                Result = Temp.StmtHandle;
                UseCache = true;
            }
            if (Result == IntPtr.Zero)
            {
                BDBTables.Check(BDE.DbiQAlloc(Self.Handle, DBIQryLang.qrylangSQL, out Result));
                // The caller wants the cursor back, so a statement property is set to 2 before
                // preparing.
                if (d.Cursor != IntPtr.Zero)
                {
                    BDBTables.Check(BDE.DbiSetProp(Result, 393249, 2));
                }
                // Non-SQL and SQL-based databases get different boolean statement properties
                // before preparing.
                if (!Self.IsSQLBased)
                {
                    BDBTables.SetBoolProp(Result, 393254, false);
                    BDBTables.SetBoolProp(Result, 393282, true);
                }
                else
                {
                    BDBTables.SetBoolProp(Result, 393232, true);
                }
                while (true)
                {
                    Res = BDE.DbiQPrepare(Result, d.SQL);
                    switch (Res)
                    {
                        case 0:
                            break;
                        // For result 10498 the prepare is retried each time the session's
                        // GetPassword returns true; when it returns false, or for any other
                        // nonzero result, DbiError is called.
                        case 10498:
                            if (Self.FSession.GetPassword())
                            {
                                continue;
                            }
                            BDBTables.DbiError(Res);
                            break;
                        default:
                            BDBTables.DbiError(Res);
                            break;
                    }
                    break;
                }
                if (UseCache)
                {
                    Temp.SQLText = d.SQL;
                    Temp.StmtHandle = Result;
                    Self.FStmtList[Index] = Temp;
                }
            }
            return Result;
        }
        /// <summary>
        /// Copies Params values into the alias parameter list. A line already present verbatim is
        /// skipped; a name missing from the alias, or PASSWORD in any case, is ignored. The result
        /// starts true for a driver, or for an alias type that differs from DatabaseName, and
        /// becomes true once any value is overwritten. Example: alias "USER NAME=ADMIN" with Params
        /// "USER NAME=BOB" sets BOB and returns true.
        /// </summary>
        private static bool MergeParams(TDatabase Self, ref gg d)
        {
            int I;
            string S;
            bool Result = (!d.Aliased || Borland.Delphi.Units.System.bpe(Self.FDatabaseType, "") != 0 && Borland.Delphi.Units.System.bpe(Self.FDatabaseName, Self.FDatabaseType) != 0);
            for (I = 0; I <= Self.FParams.Count - 1; I++)
            {
                if ((d.AliasParams.IndexOf(Self.FParams.get_Strings(I)) <= -1))
                {
                    S = Self.FParams.get_Names(I);
                    if (Units.SysUtils.CompareText(S, "PASSWORD") != 0 && d.AliasParams.IndexOfName(S) > -1)
                    {
                        Result = true;
                        d.AliasParams.set_Values(S, Self.FParams.get_Values(S));
                    }
                }
            }
            return Result;
        }


	}
}
