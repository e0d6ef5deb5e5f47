/*
 * Manages Borland Database Engine (BDE) sessions and their errors. TSessionList keeps TSession
 * objects in a thread-locked list and finds them by index, by name or by the BDE current-session
 * handle. It marks the first session added as the default one. Each session holds a
 * TSessionFinalizer, which registers with the list for before-finalize notification, runs its own
 * callbacks and then releases the BDE handle. EDBEngineError owns a list of TDBError entries, and
 * each TDBError splits its 16-bit error code into a category byte and a sub-code byte.
 */
using System;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
    /// <summary>
    /// This class is respnsible for cleaning up the session handle.
    /// </summary>
    [Borland.Delphi.TUnitName(@"Borland.Vcl.DBTables")]
    public class TSessionFinalizer
    {
        /// <summary>
        /// Set by TSessionList.AddSession for the first session added; it switches FreeHandle from
        /// closing one session to shutting the engine down.
        /// </summary>
        internal bool FDefault = false;
        /// <summary>
        /// When true, the default-session branch of FreeHandle makes no BDE shutdown calls and only
        /// clears the handle.
        /// </summary>
        internal bool FDLLDetach = false;
        /// <summary>
        /// Holds the delegate passed to the session list, so the same instance can be identified
        /// later.
        /// </summary>
        internal TFinalizeNotifyProc FFinalizeNotify;
        /// <summary>
        /// The BDE session handle; IntPtr.Zero means nothing is held, which makes FreeHandle a
        /// no-op.
        /// </summary>
        internal IntPtr  FHandle = (IntPtr.Zero);
        /// <summary>
        /// Created lazily by RegisterFinalizeNotify; it is freed and set to null once the callbacks
        /// have run.
        /// </summary>
        internal TList FNotifyList;
        internal TSessionList FSessionList;
    
        /// <summary>
        /// Releases the handle in one of two ways. The default session ends the engine: when
        /// running inside a library it first clears the detach callback and calls DbiDLLExit, then
        /// it calls DbiExit. Any other session closes only its own handle through DbiCloseSession,
        /// checked by DBTables.Check.
        /// </summary>
        internal void FreeHandle()
        {
    
            if (FHandle != (IntPtr.Zero)) {
                if (FDefault) {
                    if (!FDLLDetach) {
                        if (Borland.Delphi.Units.System.IsLibrary()) {
                            BDE.DbiRegisterCallBack(IntPtr.Zero, CBType.cbDETACHNOTIFY, 0, 0, IntPtr.Zero, null);
                            BDE.DbiDLLExit();
                        }
                        BDE.DbiExit();
                    }
                }
                else
                    DBTables.Check(BDE.DbiCloseSession(FHandle));
                // Zeroing the handle makes repeat calls do nothing, so finalization can reach this
                // method more than once without closing twice.
                FHandle = IntPtr.Zero;
            }
        }
    
        /// <summary>
        /// Called by the session list through FFinalizeNotify. Callbacks run before the handle is
        /// freed so that dependants can still use the session while they clean up. Dropping
        /// FSessionList detaches this finalizer from the list.
        /// </summary>
        internal void FinalizeNotify()
        {   
            CallNotifyProcs();
            FreeHandle();
            FSessionList = null;
        }
    
        /// <summary>
        /// Invokes each registered callback in the order it was registered, then frees the list and
        /// leaves the field null. A later registration therefore starts a new list.
        /// </summary>
        protected void CallNotifyProcs()
        {   
            TFinalizeNotifyProc Notification;
            int I;
            object Temp;
            if (null!=FNotifyList) {
            // Count is read on every pass, so a callback added by another callback during the loop
            // is also invoked.
            for (I = 0; I <= FNotifyList.Count - 1; I++) {
                Notification = (TFinalizeNotifyProc)FNotifyList[I];
                Notification();
            }
            // FreeAndNil takes an object by reference, so the list goes through a local and the
            // null result is cast back into the field.
            Temp = FNotifyList;
            SysUtils.FreeAndNil(ref Temp);
            FNotifyList = Temp as TList;
            }
        }
    
        /// <summary>
        /// SessionList must not be null. The finalizer signs up for fnBeforeFinalizeList, so its
        /// cleanup is queued before the list's after-finalize callbacks.
        /// </summary>
        public TSessionFinalizer(TSessionList SessionList)
        {   
            FFinalizeNotify = new TFinalizeNotifyProc(FinalizeNotify);
            FSessionList = SessionList;
            FSessionList.RegisterFinalizeNotify(FFinalizeNotify, TFinalizeNotifyKind.fnBeforeFinalizeList);
        }    

        /// <summary>
        /// This method will register a callback routine of type TFinalizeNotifyProc.
        /// This is used to provide a callback mechanism for clean up purposes.
        /// </summary>
        public void RegisterFinalizeNotify(TFinalizeNotifyProc NotifyProc)
        {   
            // The list is created on first use; the same procedure may be added more than once and
            // will then be called that many times.
            if (null==FNotifyList)
                FNotifyList = new TList();
            FNotifyList.Add(NotifyProc);
        }
        /// <summary>
        /// This method will unregister a callback routine of type TFinalizeNotifyProc.
        /// </summary>
        public void UnregisterFinalizeNotify(TFinalizeNotifyProc NotifyProc)
        {   
            // Does nothing if no callback was ever registered or the callbacks have already run.
            if (null!=FNotifyList)
                FNotifyList.Remove(NotifyProc);
        }
        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch forward to TObjectHelper to give this class
        /// the VCL object interface.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
    
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Metaclass for TSessionFinalizer; its single Instance stands for the class itself, and
        /// Create works as a virtual constructor.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTSessionFinalizer : TClass
        {
            /// <summary>
            /// Creating Instance here and forcing the owning type's static constructor means
            /// class-level setup has run before the metaclass is used.
            /// </summary>
            static MetaTSessionFinalizer()
            {
                Instance = new TSessionFinalizer.MetaTSessionFinalizer();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSessionFinalizer).TypeHandle);
            }
            public MetaTSessionFinalizer()
            {
                FInstanceTypeHandle = typeof(TSessionFinalizer).TypeHandle;
            }
            public virtual object Create(TSessionList SessionList)
            {
                object Result;
                Result = new TSessionFinalizer(SessionList);
                return Result;
            }
            public static TSessionFinalizer.MetaTSessionFinalizer Instance;
        }
        /// <summary>
        /// These static class methods take the metaclass as Self and forward to TObjectHelper.
        /// </summary>
        [TMethod(4u)]
        public static string ClassName(MetaTSessionFinalizer Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(MetaTSessionFinalizer Self,
                                       System.String Name
                                      )
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaTSessionFinalizer Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static System.Type ClassInfo(MetaTSessionFinalizer Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(MetaTSessionFinalizer Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static MemberInfo MethodAddress(MetaTSessionFinalizer Self,
                                               System.String AName
                                              )
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static System.String MethodName(MetaTSessionFinalizer Self,
                                               MemberInfo ACode
                                              )
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress(System.String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
    
        public void Dispatch(
                             ref object Message
                            )
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Forces the DBTables static constructor to run first, so unit-level state such as
        /// DBTables.Session is set up before this type is used.
        /// </summary>
        static TSessionFinalizer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBTables).TypeHandle);
        }
    }

    /// <summary>
    /// This class is the VCL only encapsulation of the BDE sessions
    /// </summary>
    [Borland.Delphi.TUnitName(@"Borland.Vcl.DBTables")]
    public class TSessionList : System.IDisposable
    {
        /// <summary>
        /// Callbacks registered with fnBeforeFinalizeList; null until the first registration.
        /// </summary>
        internal TList FBeforeFinalizeList;
        /// <summary>
        /// Callbacks registered with any other kind; null until the first registration.
        /// </summary>
        internal TList FAfterFinalizeList;
        /// <summary>
        /// Every access goes through LockList and UnlockList in try/finally, so other threads can
        /// use the list while the lock is not held.
        /// </summary>
        internal TThreadList  FSessions;
        internal TBits  FSessionNumbers;
        protected internal bool Disposed_;
    
        /// <summary>
        /// Appends the session under the lock. Only a session added while the list is empty becomes
        /// the default, so its finalizer will shut the engine down rather than close a single
        /// session.
        /// </summary>
        internal void AddSession(TSession ASession)
        {
            TList List;
            
            List = FSessions.LockList();
            try
            {
                if (0==List.Count)
                    ASession.FHandle.FDefault = true;
                List.Add(ASession);
            }
            finally
            {
                FSessions.UnlockList();
            }
        }
    
        /// <summary>
        /// Frees sessions from the last index down to zero while holding the lock. Walking
        /// backwards keeps the lower indices valid if freeing a session removes it from this list.
        /// </summary>
        internal void CloseAll()
        {
            TList List;
            
            List = FSessions.LockList();
            try
            {
                int I = List.Count - 1;
                if (I>=0)
                do {
                    ((TSession)List[I]).Free();
                    --I;
                } while (I!=(-1));
            }
            finally
            {
                FSessions.UnlockList();
            }
        }
    
        /// <summary>
        /// The count is read under the lock but may change as soon as the lock is released.
        /// </summary>
        internal int GetCount()
        {
            TList List;
            
            List = FSessions.LockList();
            try
            {
                return List.Count;
            }
            finally
            {
                FSessions.UnlockList();
            }
        }
    
        /// <summary>
        /// Index is zero based; the cast assumes that every entry is a TSession.
        /// </summary>
        internal TSession GetSession(int Index)
        {
            TList List;
            
            List = FSessions.LockList();
            try
            {
                return (TSession)List[Index];
            }
            finally
            {
                FSessions.UnlockList();
            }
        }
    
        /// <summary>
        /// Asks the BDE for the current session handle, then does a linear search for the TSession
        /// that wraps it. The result is null if no session in the list holds that handle.
        /// </summary>
        internal TSession GetCurrentSession()
        {
            int I;
    TSession Result;
            IntPtr hSession;
            TList List;
            
            List = FSessions.LockList();
            try
            {
                DBTables.Check(BDE.DbiGetCurrSession(out hSession));
                Result = null;
                for (I = 0; I <= List.Count - 1; I++)
                    if (((TSession)List[I]).Handle == hSession) {
                        Result = (TSession)List[I];
                        break;
                    }
            }
            finally
            {
                FSessions.UnlockList();
            }
            return Result;
        }
    
        /// <summary>
        /// Backs get_List. An empty name gives DBTables.Session, and any other name goes to
        /// FindSession. A null result is reported through DatabaseErrorFmt with the name as
        /// argument.
        /// </summary>
        internal TSession GetSessionByName(System.String SessionName)
        {
    TSession Result;
            
            if (System.String.CompareOrdinal(SessionName, "") == 0)
                Result = DBTables.Session;
            else
                Result = FindSession(SessionName);
            if (null == Result) {
                System.Object[] Args = {
                                    SessionName};
                Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(BDEConst), "Borland.Vcl.BDEConst:SInvalidSessionName"), Args, null);
            }
            return Result;
        }
    
        /// <summary>
        /// Makes the BDE handle held by Value's finalizer the current session; Value must not be
        /// null.
        /// </summary>
        internal void SetCurrentSession(TSession Value)
        {
            DBTables.Check(BDE.DbiSetCurrSession(Value.FHandle.FHandle));
        }
        /// <summary>
        /// Each construction replaces the shared DBTables.FCSect object with a new one.
        /// </summary>
        public TSessionList()
        {   
            FSessions = new TThreadList();
            FSessionNumbers = new TBits();
            DBTables.FCSect = new object();
        }
        /// <summary>
        /// This method will clean up all sessions
        /// </summary>
        public virtual void Dispose()
        {
            // The Disposed_ flag makes repeat calls harmless. CloseAll runs before FSessions is
            // freed because it needs the list's lock.
            if (!Disposed_) {
                CloseAll();
                // Frees the shared DBTables.FCSect, which is the object this list's constructor
                // assigned.
                TObjectHelper.Free(DBTables.FCSect);
                FSessionNumbers.Free();
                FSessions.Free();
                System.GC.SuppressFinalize(this);
                Disposed_ = true;
            }
        }

        /// <summary>
        /// This property will get or set the current session being used.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public TSession CurrentSession
        {
            // Queries the BDE every time; it returns null when the current BDE session has no
            // TSession in this list.
            get
            {
                TSession Result;
                Result = GetCurrentSession();
                return Result;
            }
            set
            {
                SetCurrentSession(value);
            }

        }

        /// <summary>
        /// This method will search this list for an open session with a name that matches SessionName.
        /// 
        /// The search performed is case insensitive.
        /// 
        /// If there are multiple sessions which match then the result returned is that 
        /// of the first session in the list which matches the search criteria.
        /// 
        /// An empty string ('') is specified for SessionName than the Default session will be returned.
        /// 
        /// If no match is found then nil (null) is returned.
        /// 
        /// </summary>
        public TSession FindSession(System.String SessionName)
        {
            int I;
            TList List;
            System.String S;

    TSession Result;
            
            // An empty name returns DBTables.Session without taking the lock or searching.
            if (System.String.CompareOrdinal(SessionName, "") == 0)
                Result = DBTables.Session;
            else {
                List = FSessions.LockList();
                try {
                    Result = null;
                    for (I = 0; I <= List.Count - 1; I++) {
                         {
                          S = ((TSession)List[I]).SessionName;
                          // Compare with ignoreCase true uses the current culture, so "Main"
                          // matches "MAIN". The break keeps the first match when several sessions
                          // share a name.
                          if (System.String.Compare(S, SessionName, true) == 0)
                          {
                              Result = (TSession)List[I];
                              break;
                          }
                         }                    }
                } finally {
                    FSessions.UnlockList();
                }
            }
            return Result;
        }

        /// <summary>
        /// This method will retrieve a list of all the session names that are open.
        /// </summary>
        public void GetSessionNames(
                                    TStrings List
                                   )
        {
            int I;
            TSession Session;
            TList Temp;
            
            // BeginUpdate and EndUpdate in try/finally batch the changes to List even if reading
            // the sessions fails.
            List.BeginUpdate();
            try {
                // Clearing first means the caller's list ends up holding only the current names,
                // and duplicate names are kept.
                List.Clear();// clear the item from the item list

                Temp = FSessions.LockList();

                try {
                    for (I = 0; I <= Temp.Count - 1; I++) {

                        Session = (TSession)Temp[I];
                        List.Add(Session.SessionName);// add the item to the end of the list
                    } // end for
                } finally {
                    FSessions.UnlockList();
                }
            } // end try
            finally {
                List.EndUpdate();
            } // end finally
        }

        /// <summary>
        /// This method will open an existing session or create and  open a new session
        /// given the specified name.
        /// </summary>
        public TSession OpenSession(
                                    System.String SessionName
                                   )
        {
            TSession result;
            
            // An existing session is reused; if none has this name, a session with no owner is
            // created and named. In both cases it is activated before return.
            result = FindSession(SessionName);
            if (null==result) {
                // Create a new session
                result = new TSession(null) ;
                result.SessionName = SessionName;
            }
            result.SetActive(true);
            return result;
        }

        /// <summary>
        /// This method will register a callback routine of type TFinalizeNotifyProc.
        /// 
        /// This is used to provide a callback mechanism for cleaning up resources when entire
        /// list of Sessions are being closed.
        /// </summary>
        public void RegisterFinalizeNotify(TFinalizeNotifyProc NotifyProc, TFinalizeNotifyKind Kind)
        {   
            // Any Kind other than fnBeforeFinalizeList is stored in the after-finalize list.
            if (Kind==TFinalizeNotifyKind.fnBeforeFinalizeList) {
                if (null==FBeforeFinalizeList) {
                    FBeforeFinalizeList = new TList();
                }
                FBeforeFinalizeList.Add(NotifyProc);
                } else {
                if (null==FAfterFinalizeList) {
                    FAfterFinalizeList = new TList();
                }
                FAfterFinalizeList.Add(NotifyProc);
            }
        }

        /// <summary>
        /// This method will un register a callback routine of type TFinalizeNotifyProc
        /// </summary>
        public void UnregisterFinalizeNotify(TFinalizeNotifyProc NotifyProc, TFinalizeNotifyKind Kind)
        {   
            // Like registration, every kind other than fnBeforeFinalizeList refers to the
            // after-finalize list; removing from a list that was never created does nothing.
            if (Kind==TFinalizeNotifyKind.fnBeforeFinalizeList) {
                if (null!=FBeforeFinalizeList) {
                    FBeforeFinalizeList.Remove(NotifyProc);
                }
                } else  {
                if (null!=FAfterFinalizeList) {
                    FAfterFinalizeList.Remove(NotifyProc);
                }
            }
        }

        /// <summary>
        /// This property will return the number of open session
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public int Count
        {
            get
            {
                int Result;
                Result = GetCount();
                return Result;
            }
        }

        /// <summary>
        /// This property will return an Open session given the index.
        /// 
        /// Note that the Index variable is zero based.  Also many sessions can have the same name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Sessions")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public TSession this[int Index]
        {
            // Zero based, read under the lock; several entries may share a name.
            get
            {
                TSession Result;
                Result = GetSession(Index);
                return Result;
            }
        }

        /// <summary>
        /// This property will return an Open session given the name of the session.
        /// 
        /// If no session exist in the list then a exception is raised.
        /// 
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public TSession get_List(System.String SessionName)
        {   
            TSession Result;
            Result = GetSessionByName(SessionName);
            return Result;
        }
        public void Free()
        {
            TObjectHelper.Free(this);
        }
    
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Metaclass for TSessionList, with a singleton Instance and a virtual Create that takes no
        /// arguments.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTSessionList : TClass
        {
            static MetaTSessionList()
            {
                Instance = new TSessionList.MetaTSessionList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSessionList).TypeHandle);
            }
            public MetaTSessionList()
            {
                FInstanceTypeHandle = typeof(TSessionList).TypeHandle;
            }
            public virtual object Create()
            {
                object Result;
                Result = new TSessionList();
                return Result;
            }
            public static TSessionList.MetaTSessionList Instance;
        }
        [TMethod(4u)]
        public static string ClassName(MetaTSessionList Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(MetaTSessionList Self,
                                       System.String Name
                                      )
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaTSessionList Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static System.Type ClassInfo(MetaTSessionList Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(MetaTSessionList Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static MemberInfo MethodAddress(MetaTSessionList Self,
                                               System.String AName
                                              )
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static System.String MethodName(MetaTSessionList Self,
                                               MemberInfo ACode
                                              )
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress(System.String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
    
        public void Dispatch(
                             ref object Message
                            )
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs the DBTables static constructor before this type is first used.
        /// </summary>
        static TSessionList()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBTables).TypeHandle);
        }
    }

    /// <summary>
    /// BDE Specific exception object that may contains a list of BD error objects.
    /// </summary>
    [Borland.Delphi.TUnitName(@"Borland.Vcl.DBTables")]
    public partial class EDBEngineError : EDatabaseError, System.IDisposable
    {
        // Helper methods    
        private static void Collect(ref  TErrorMessages Errors, 
                                     System.String Msg,
                                     ushort ErrorCode,
                                     int NativeError
                                    )
        {
            var ErrorInfo = new TError ();
            ErrorInfo.FErrorCode = ErrorCode;
            ErrorInfo.FNativeErr = NativeError;
            // A non-empty message not yet present is added with its code. For an empty or repeated
            // message, only the code is kept, as an empty-string entry, and only when the code is
            // above zero. For example, two errors that both say "X" with codes 1 and 2 give an
            // entry "X" and an entry "".
            if ((System.String.CompareOrdinal(Msg, "") != 0) && !(-1 !=Errors.Messages.IndexOf(Msg))) {
                        Errors.Messages.AddObject(Msg, ErrorInfo);
    
            } else {
                    if ((ErrorCode > 0)) {
                            Errors.Messages.AddObject("", ErrorInfo);
                    }
            }
        }
    
        /// <summary>
        /// Fills a buffer created with capacity 127 with the BDE text for Code and returns it with
        /// spaces trimmed from both ends.
        /// </summary>
        private static System.String BDEMessage(ushort Code)
        {
            System.Text.StringBuilder ZTemp;
            System.String Result;
            
            ZTemp = new System.Text.StringBuilder(127);
            BDE.DbiGetErrorString(Code, ZTemp);
            {
                Result = SysUtils.Trim(ZTemp.ToString());
            }
            return Result;
        }
        /// <summary>
        /// Metaclass for EDBEngineError; its parent is EDatabaseError's metaclass instance, so
        /// class-parent queries follow the exception hierarchy.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaEDBEngineError : EDatabaseError.MetaEDatabaseError
        {
            static MetaEDBEngineError()
            {
                Instance = new EDBEngineError.MetaEDBEngineError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EDBEngineError).TypeHandle);
            }
            public MetaEDBEngineError()
            {
                FInstanceTypeHandle = typeof(EDBEngineError).TypeHandle;
                FClassParent = EDatabaseError.MetaEDatabaseError.Instance;
            }
            public virtual object Create(
                                          ushort ErrorCode
                                         )
            {
                object Result;
                Result = new EDBEngineError(ErrorCode);
                return Result;
            }
            public static new EDBEngineError.MetaEDBEngineError Instance;
        }

        /// <summary>
        /// Holds the TDBError entries; each TDBError adds itself here in its constructor, so the
        /// order is the order of creation.
        /// </summary>
        internal TList FErrors;
        protected internal bool Disposed_;
        /// <summary>
        /// Index is zero based and the cast assumes every entry is a TDBError.
        /// </summary>
        internal TDBError GetError(int Index)
        {

            TDBError Result;
            Result = (TDBError)FErrors[Index];
            return Result;
        }

        /// <summary>
        /// Thid method returns the error count associated with this error code
        /// </summary>
        internal int GetErrorCount()
        {
            int Result;
            Result = FErrors.Count;
            return Result;
        }

        /// <summary>
        /// This method clean ups this exception object
        /// </summary>
        public virtual void Dispose()
        {
            // Frees each TDBError from last to first and then the list itself. The Disposed_ flag
            // keeps a second call from freeing them again.
            int I;
            if (!Disposed_) {
                if (FErrors != null) {
                    I = FErrors.Count - 1;
                    if (I>=0)
                    do {
                        ((TDBError)FErrors[I]).Free();
                        --I;
                    } while (I!=(-1));
                    FErrors.Free();
                }
                Disposed_ = true;
            }
        }
        static EDBEngineError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBTables).TypeHandle);
        }

        /// <summary>
        /// This method returns the error count associated with this error code
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public int ErrorCount
        {
            get
            {
                int Result;
                Result = GetErrorCount();
                return Result;
            }
        }

        /// <summary>
        /// This property returns an object based on the index that contains the error message, 
        /// error code and native error key
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Errors")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public TDBError this[int Index]
        {
            get
            {
                TDBError Result;
                Result = GetError(Index);
                return Result;
            }
        }
    }

    /// <summary>
    /// Specific BDE error class that contains all the BDE error information
    /// </summary>
    [Borland.Delphi.TUnitName(@"Borland.Vcl.DBTables")]
    public class TDBError
    {
        /// <summary>
        /// Metaclass for TDBError; Create forwards all four arguments to the constructor, which
        /// links the new error to its owner.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTDBError : TClass
        {
            static MetaTDBError()
            {
                Instance = new TDBError.MetaTDBError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDBError).TypeHandle);
            }
            public MetaTDBError()
            {
                FInstanceTypeHandle = typeof(TDBError).TypeHandle;
            }
            public virtual object Create(
                                    EDBEngineError Owner,
                                    ushort ErrorCode,
                                    int NativeError,
                                    System.String Message
                                   )
            {
                object Result;
                Result = new TDBError(Owner, ErrorCode, NativeError, Message);
                return Result;
            }
            public static TDBError.MetaTDBError Instance;
        }

    
        /// <summary>
        /// Packed code: the high byte is the category and the low byte is the sub-code.
        /// </summary>
        internal ushort FErrorCode;
        internal int FNativeError = (0);
        internal System.String FMessage = System.String.Empty ;
        /// <summary>
        /// Shifts right by 8, so a code of 0x0A05 gives category 10.
        /// </summary>
        internal byte GetCategory()
        {
            byte Result;
            Result = (byte)(FErrorCode >> 8);
            return Result;
        }

        /// <summary>
        /// Masks with 255, so a code of 0x0A05 gives sub-code 5.
        /// </summary>
        internal byte GetSubCode()
        {
            byte Result;
            Result = (byte)(FErrorCode&byte.MaxValue);
            return Result;
        }
        /// <summary>
        /// Owner and its FErrors must not be null, because the error is added to the owner's list
        /// before its fields are set; the owner's Dispose later frees it.
        /// </summary>
        public TDBError(EDBEngineError Owner, 
                        ushort ErrorCode, 
                        int NativeError, 
                        string Message
        )
        {
            Owner.FErrors.Add(this);
            FErrorCode = ErrorCode;
            FNativeError = NativeError;
            FMessage = Message;
        }

        /// <summary>
        /// This property returns the category
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte Category
        {
            get
            {
                byte Result;
                Result = GetCategory();
                return Result;
            }
        }

        /// <summary>
        /// This property returns the error code
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public ushort ErrorCode
        {
            get
            {
                ushort Result;
                Result = FErrorCode;
                return Result;
            }
        }

        /// <summary>
        /// This property returns the sub code associated with this error code
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte SubCode
        {
            get
            {
                byte Result;
                Result = GetSubCode();
                return Result;
            }
        }

        /// <summary>
        /// This property contains the error message
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public string Message
        {
            get
            {
                string Result;
                Result = FMessage;
                return Result;
            }
        }

        /// <summary>
        /// This property returns the native error
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public int NativeError
        {
            get
            {
                int Result;
                Result = FNativeError;
                return Result;
            }
        }
        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch forward to TObjectHelper, as in the other
        /// classes of this unit.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
    
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        [TMethod(4u)]
        public static string ClassName(MetaTDBError Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(MetaTDBError Self,
                                       System.String Name
                                      )
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaTDBError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static System.Type ClassInfo(MetaTDBError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(MetaTDBError Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static MemberInfo MethodAddress(MetaTDBError Self,
                                               System.String AName
                                              )
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static System.String MethodName(MetaTDBError Self,
                                               MemberInfo ACode
                                              )
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress(System.String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
    
        public void Dispatch(
                             ref object Message
                            )
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Makes sure the DBTables unit's static setup has run before a TDBError is used.
        /// </summary>
        static TDBError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBTables).TypeHandle);
        }
    }
}
