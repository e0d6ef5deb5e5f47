/*
 * Loads the midas.dll COM server on demand and creates its objects through the class factory that
 * the DLL exports. It also converts data packets between managed byte arrays held in OLE variants
 * and unmanaged one-dimensional safe arrays. CreateDbClientObject is the entry point for object
 * creation: it calls CheckDbClient, which does its work once per process under ThreadLock and then
 * publishes DllGetClassObject and sets DbClientChecked. That work is to resolve the server DLL
 * from the registry, try to register MIDAS.DLL when no entry exists, and prove the DLL loads. The
 * static constructor fills read-only type tables and creates ThreadLock through Initialization,
 * which must happen before CheckDbClient can lock on it.
 */
namespace Borland.Vcl.Units {
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using Borland.Delphi;
    using Borland.Vcl.Units;
    
    
    using Borland.Vcl;
    /// <summary>
    /// Holds static members only, so all state lives in the static fields below and is set up once
    /// by the static constructor.
    /// </summary>
    public sealed class DSIntf {
        
        /// <summary>
        /// These three class identifiers are assigned in the static constructor and held as
        /// strings, while CreateDbClientObject takes a Guid, so they need converting before use
        /// there.
        /// </summary>
        public static readonly string CLSID_DSBase;
        
        public static readonly string CLSID_DSCursor;
        
        public static readonly string CLSID_DSWriter;
        
        /// <summary>
        /// FieldTypeMap and FldSubTypeMap both hold 38 entries and can be read at the same
        /// position; for example, position 7 gives 7 here and 21 in FldSubTypeMap. An index of 38
        /// or more throws IndexOutOfRangeException.
        /// </summary>
        public static readonly byte[] FieldTypeMap;
        
        public static readonly System.UInt16[] FldSubTypeMap;
        
        /// <summary>
        /// Holds 26 TFieldType entries read by position, so position 3 gives ftBlob; positions 0,
        /// 14, 16 and 17 give ftUnknown even though the index is in range.
        /// </summary>
        public static readonly TFieldType[] DataTypeMap;
        
        /// <summary>
        /// Holds 15 entries, and positions 1, 7 to 10, 13 and 14 all give ftBlob, so a ftBlob
        /// result does not identify a single position.
        /// </summary>
        public static readonly TFieldType[] BlobTypeMap;
        
        /// <summary>
        /// CheckDbClient locks on this object. Initialization creates it and Finalization passes it
        /// to FreeAndNil, and Monitor.Enter throws ArgumentNullException if it is null.
        /// </summary>
        internal static System.Object ThreadLock;
        
        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception and the interface
        /// pointer becomes the return value.
        /// </summary>
        [DllImport("midas.dll", EntryPoint="DllGetClassObject", PreserveSig=false)]
        internal extern static Borland.Vcl.Units.IClassFactory _DllGetClassObject([MarshalAs(UnmanagedType.LPStruct)] Guid CLSID, [MarshalAs(UnmanagedType.LPStruct)] Guid IID);
        
        /// <summary>
        /// The export's HRESULT comes back as a plain int.
        /// </summary>
        [DllImport("midas.dll", EntryPoint="DllRegisterServer")]
        [return: @HRESULT()]
        internal extern static int Midas_DllRegisterServer();
        
        /// <summary>
        /// Set only after DllGetClassObject is assigned and a memory barrier is issued, and nothing
        /// in this class resets it, so the load check runs once per process.
        /// </summary>
        internal static bool DbClientChecked = false;
        
        /// <summary>
        /// Stays null until CheckDbClient finishes a pass; CreateDbClientObject calls it only after
        /// CheckDbClient returns.
        /// </summary>
        internal static Borland.Vcl.Units.TDllGetClassObject DllGetClassObject;
        
        /// <summary>
        /// Wrapped in a new Guid on each CreateDbClientObject call and passed as the IID argument
        /// of DllGetClassObject.
        /// </summary>
        internal static readonly string CLSID_IClassFactory = "00000001-0000-0000-C000-000000000046";
        
        /// <summary>
        /// Forces the class constructors of the units this one depends on to run first, then fills
        /// the tables and calls Initialization. ThreadLock therefore exists before any static
        /// method can run, because the runtime completes this constructor before such a call.
        /// </summary>
        static DSIntf() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActiveX).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCommon).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.WinUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.MidConst).TypeHandle);
            CLSID_DSBase = "9E8D2FA1-591C-11D0-BF52-0020AF32BD64";
            CLSID_DSCursor = "9E8D2FA3-591C-11D0-BF52-0020AF32BD64";
            CLSID_DSWriter = "9E8D2FA5-591C-11D0-BF52-0020AF32BD64";
            FieldTypeMap = new byte[] {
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
            FldSubTypeMap = new System.UInt16[] {
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(21)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(29)),
                    ((System.UInt16)(23)),
                    ((System.UInt16)(22)),
                    ((System.UInt16)(26)),
                    ((System.UInt16)(24)),
                    ((System.UInt16)(25)),
                    ((System.UInt16)(27)),
                    ((System.UInt16)(28)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(31)),
                    ((System.UInt16)(32)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(34)),
                    ((System.UInt16)(33)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(0)),
                    ((System.UInt16)(38)),
                    ((System.UInt16)(24)),
                    ((System.UInt16)(0))};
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
                    TFieldType.ftUnknown,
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
            Borland.Delphi.Units.System.bsq(new Borland.Delphi._FinalizeHandler(Finalization));
            Initialization();
        }
        
        /// <summary>
        /// Loads DLLName only to see that it can be loaded, raising an exception formatted from the
        /// system error text and the name when the handle value is 32 or less. It then calls the
        /// registration export bound from midas.dll and frees the handle in finally, even if
        /// registration throws.
        /// </summary>
        internal static void RegisterComServer([In()] string DLLName) {
            System.IntPtr H = new System.IntPtr(Borland.Vcl.Units.SysUtils.SafeLoadLibrary(DLLName, 32768));
            if ((H.ToInt32() <= 32)) {
                throw ExceptionHelper.CreateFmt(Borland.Delphi.Units.System.bqw(typeof(System.Exception).TypeHandle), "%s: %s", new object [] {
                            Borland.Vcl.Units.SysUtils.SysErrorMessage(Borland.Delphi.Units.System.GetLastError()),
                            DLLName});
            }
            try {
                Borland.Vcl.Units.TDllRegisterServer RegisterServer = new Borland.Vcl.Units.TDllRegisterServer(Midas_DllRegisterServer);
                if ((RegisterServer != null)) {
                    RegisterServer();
                }
                else {
                    Borland.Vcl.Units.SysUtils.RaiseLastOSError();
                }
            }
            finally {
                Borland.Vcl.Units.Windows.FreeLibrary(H.ToInt32());
            }
        }
        
        /// <summary>
        /// Uses a double-checked lock: the outer test skips the Monitor once loading is done, and
        /// the inner test stops a thread that waited from repeating work another thread has just
        /// finished.
        /// </summary>
        internal static void CheckDbClient([In()] Guid CLSID) {
            if ((!DbClientChecked)) {
                System.Threading.Monitor.Enter(ThreadLock);
                try {
                    if ((!DbClientChecked)) {
                        System.IntPtr H = new System.IntPtr(0);
                        System.Text.StringBuilder szDLLName = new System.Text.StringBuilder(256);
                        int i = 256;
                        string DLLName;
                        // Reads the default value under
                        // HKEY_CLASSES_ROOT\CLSID\<guid>\InProcServer32. The key path uses the
                        // Guid's default string form, and i starts at the buffer capacity of 256
                        // and is passed by ref.
                        if ((Borland.Vcl.Units.Windows.RegQueryValue(Borland.Vcl.Units.Windows.HKEY_CLASSES_ROOT, Borland.Vcl.Units.SysUtils.Format("CLSID\\%s\\InProcServer32", new object [] {
                                                CLSID.ToString()}), szDLLName, ref i) == 0)) {
                            DLLName = szDLLName.ToString();
                        }
                        else {
                            // With no registry entry, falls back to MIDAS.DLL and tries to
                            // register it; any exception from registration is caught, so the load
                            // below decides whether the check succeeds.
                            DLLName = "MIDAS.DLL";
                            try {
                                RegisterComServer(DLLName);
                            }
                            catch (System.Exception x) {
                                Borland.Delphi.Units.System.bql = x is RuntimeWrappedException ? ((RuntimeWrappedException)x).WrappedException : x;
                                Borland.Delphi.Units.System.bql = null;
                            }
                        }
                        // Loads the chosen DLL and frees it straight away. A zero handle throws
                        // the SErrorLoadingMidas message before the flag is set, so
                        // DbClientChecked stays false and the next call tries again.
                        try {
                            H = new System.IntPtr(Borland.Vcl.Units.Windows.LoadLibrary(DLLName));
                            if ((H.ToInt32() == 0)) {
                                throw new System.Exception(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SErrorLoadingMidas"));
                            }
                        }
                        finally {
                            Borland.Vcl.Units.Windows.FreeLibrary(H.ToInt32());
                        }
                        // The order matters: the delegate is assigned first, the barrier keeps
                        // that write before the flag write, and the flag comes last. A thread
                        // passing the unlocked outer test therefore never sees true with a null
                        // delegate.
                        DllGetClassObject = @_DllGetClassObject;
                        System.Threading.Thread.MemoryBarrier();
                        DbClientChecked = true;
                    }
                }
                finally {
                    // Runs even when loading throws, so a failed attempt does not leave the lock
                    // held.
                    System.Threading.Monitor.Exit(ThreadLock);
                }
            }
        }
        
        /// <summary>
        /// Passes STA to CheckThreadingModel, resolves the server through CheckDbClient, and then
        /// asks DllGetClassObject for the class factory of CLSID. The factory creates the instance
        /// with a null outer object and the requested IID, returned through Obj.
        /// </summary>
        public static void CreateDbClientObject([In()] Guid CLSID, [In()] Guid IID, out System.Object Obj) {
            Borland.Vcl.Units.SysUtils.CheckThreadingModel(System.Threading.ApartmentState.STA);
            CheckDbClient(CLSID);
            Borland.Vcl.Units.IClassFactory ClassFactory = DllGetClassObject(CLSID, new Guid(CLSID_IClassFactory));
            ClassFactory.CreateInstance(null, IID, out Obj);
        }
        
        /// <summary>
        /// Destroys the safe array and zeroes the caller's variable, so a second call on the same
        /// variable does nothing. If SafeArrayCheck throws on the destroy result, the pointer is
        /// left unchanged.
        /// </summary>
        public static void FreeDataPacket(ref System.IntPtr DataPacket) {
            if ((DataPacket != System.IntPtr.Zero)) {
                Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayDestroy(DataPacket));
                DataPacket = System.IntPtr.Zero;
            }
        }
        
        /// <summary>
        /// Copies V's bytes into a new safe array of element type 17 and returns its pointer, which
        /// the caller owns and can release with FreeDataPacket. A Null variant yields IntPtr.Zero.
        /// </summary>
        public static System.IntPtr VarToDataPacket([In()] [OleVariant()] System.Object V) {
            System.IntPtr SafeArray = System.IntPtr.Zero;
            System.IntPtr PAddr;
            int[] Sizes = default(int[]);
            if ((!Borland.Vcl.Units.Variants.VarIsNull(OleVariantHelper.op_Implicit(V)))) {
                // V must be an array with element type 17 and a high bound on dimension 1 above
                // 20; otherwise DatabaseError raises SInvalidDataPacket. A zero-based 21-byte
                // array has high bound 20 and is rejected, while 22 bytes pass.
                if (((!Borland.Vcl.Units.Variants.VarArrayElementsIsType(OleVariantHelper.op_Implicit(V), 17)) 
                            || (Borland.Vcl.Units.Variants.VarArrayHighBound(OleVariantHelper.op_Implicit(V), 1) <= 20))) {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SInvalidDataPacket"), null);
                }
                byte[] vp = V as byte[];
                Sizes = new int[] {
                        0};
                Sizes[0] = (vp != null ? vp.Length : 0);
                SafeArray = Borland.Vcl.Units.ActiveX.SafeArrayCreate(17, 1, Sizes);
                // Access and Unaccess are paired through try/finally, so the array is unlocked
                // even if Marshal.Copy throws.
                Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayAccessData(SafeArray, out PAddr));
                try {
                    Marshal.Copy(vp, 0, PAddr, (vp != null ? vp.Length : 0));
                }
                finally {
                    Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayUnaccessData(SafeArray));
                }
            }
            return SafeArray;
        }
        
        /// <summary>
        /// An empty variant gives the default TVarArrayData. Otherwise VType takes V's variant type
        /// code and VArray gets a new safe array from VarToDataPacket, which the caller then owns.
        /// </summary>
        public static TVarArrayData VarToVarArrayData([In()] [OleVariant()] System.Object V) {
            TVarArrayData Result = new TVarArrayData();
            if ((!Borland.Vcl.Units.Variants.VarIsEmpty(OleVariantHelper.op_Implicit(V)))) {
                Result.VType = ((System.UInt16)(Borland.Vcl.Units.Variants.VarType(OleVariantHelper.op_Implicit(V))));
                Result.VArray = VarToDataPacket(V);
            }
            return Result;
        }
        
        /// <summary>
        /// A VType of 0 or 1 gives IntPtr.Zero. Any other type must have bit 8192 set and a packet
        /// of more than 20 bytes, so 8209 with 21 bytes passes and 8209 with 20 bytes fails. The
        /// same pointer is returned, not a copy.
        /// </summary>
        public static System.IntPtr VarArrayDataToDataPacket([In()] TVarArrayData V) {
            System.IntPtr Result = System.IntPtr.Zero;
            if (((V.VType != 1) 
                        && (V.VType != 0))) {
                // The || short-circuits, so DataPacketSize is called only when bit 8192 is set.
                if ((((V.VType & 8192) != 8192) 
                            || (DataPacketSize(V.VArray) <= 20))) {
                    Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SInvalidDataPacket"), null);
                }
                Result = V.VArray;
            }
            return Result;
        }
        
        /// <summary>
        /// Adds one to the upper bound of dimension 1, which equals the element count only when the
        /// lower bound is 0; a bound of 99 gives 100.
        /// </summary>
        public static int DataPacketSize([In()] System.IntPtr DataPacket) {
            int Result;
            Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayGetUBound(DataPacket, 1, out Result));
            Result++;
            return Result;
        }
        
        /// <summary>
        /// Copies a safe array's bytes into a new managed byte array stored in V, or sets V to Null
        /// for IntPtr.Zero. The safe array is not freed, so the caller keeps ownership of it.
        /// </summary>
        public static void DataPacketToVariant([In()] System.IntPtr DataPacket, [OleVariant()] ref System.Object V) {
            int Size;
            byte[] P = default(byte[]);
            if ((DataPacket != System.IntPtr.Zero)) {
                Size = DataPacketSize(DataPacket);
                System.IntPtr PAddr;
                Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayAccessData(DataPacket, out PAddr));
                try {
                    byte[] Temp = P;
                    P = new byte[Math.Max(Size, 0)];
                    if (((Size > 0) 
                                && (Temp != null))) {
                        System.Array.Copy(Temp, P, Math.Min(Temp.Length, Size));
                    }
                    // Copies exactly Size bytes, the full length from DataPacketSize, into P while
                    // the array is locked by SafeArrayAccessData.
                    Marshal.Copy(PAddr, P, 0, Size);
                }
                finally {
                    Borland.Vcl.Units.WinUtils.SafeArrayCheck(Borland.Vcl.Units.ActiveX.SafeArrayUnaccessData(DataPacket));
                }
                V = P;
            }
            else {
                V = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
            }
        }
        
        /// <summary>
        /// Returns StringOf of V's bytes when V's elements are of type 17, and an empty string for
        /// any other variant.
        /// </summary>
        public static string VariantArrayToString([In()] [OleVariant()] System.Object V) {
            string Result = "";
            if (Borland.Vcl.Units.Variants.VarArrayElementsIsType(OleVariantHelper.op_Implicit(V), 17)) {
                Result = Borland.Delphi.Units.System.StringOf(V as byte[]);
            }
            return Result;
        }
        
        /// <summary>
        /// A null or empty S gives a Null variant rather than an empty array; any other S gives the
        /// bytes from BytesOf.
        /// </summary>
        [return: OleVariant()]
        public static System.Object StringToVariantArray([In()] string S) {
            System.Object Result = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
            if (((S != null ? S.Length : 0) > 0)) {
                Result = OleVariantHelper.op_Implicit(Borland.Delphi.Units.System.BytesOf(S));
            }
            return Result;
        }
        
        /// <summary>
        /// Sends ThreadLock through a local to FreeAndNil and writes the result back, so ThreadLock
        /// ends as FreeAndNil leaves it and CheckDbClient can no longer lock afterwards.
        /// </summary>
        public static void Finalization() {
            try {
                System.Object CheckThreadLock = ThreadLock;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref CheckThreadLock);
                ThreadLock = CheckThreadLock;
            }
            finally {
            }
        }
        
        /// <summary>
        /// Called from the static constructor, so the lock exists before CheckDbClient can run.
        /// </summary>
        public static void Initialization() {
            ThreadLock = new System.Object();
        }
    }
}
