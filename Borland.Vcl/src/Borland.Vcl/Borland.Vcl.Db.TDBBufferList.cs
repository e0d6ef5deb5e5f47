/*
 * Keeps track of unmanaged memory blocks so they can all be released together. Each allocation or
 * string-to-HGlobal conversion goes through Marshal, and its pointer is added to an internal list.
 * FreeHGlobal releases one block and drops it from the list, and Dispose releases every block
 * still listed. The nested va type holds one static instance that refers back to TDBBufferList and
 * can construct new instances. The remaining members pass straight through to TObjectHelper, and
 * the static ones take a va instance as Self.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TDBBufferList : IDisposable {
        
        /// <summary>
        /// Holds the boxed IntPtr of every block handed out and not yet released through
        /// FreeHGlobal; FreeList leaves it null.
        /// </summary>
        internal TList FList;
        
        /// <summary>
        /// Guards Dispose so the tracked blocks are released only once.
        /// </summary>
        protected internal bool Disposed_;
        
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class va : Borland.Delphi.e {
            
            public static TDBBufferList.va bih;
            
            public va() {
                this.FInstanceTypeHandle = typeof(TDBBufferList).TypeHandle;
            }
            
            /// <summary>
            /// Sets the shared instance first, then forces TDBBufferList's class constructor to
            /// run.
            /// </summary>
            static va() {
                TDBBufferList.va.bih = new TDBBufferList.va();
                RuntimeHelpers.RunClassConstructor(typeof(TDBBufferList).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307() {
                object Result = new TDBBufferList();
                return Result;
            }
        }
        
        /// <summary>
        /// Frees each recorded block in list order, then frees the list itself. FreeAndNil clears
        /// the local variable, and that value is copied back into FList, so a second call finds
        /// FList null and does nothing.
        /// </summary>
        protected void FreeList() {
            object list;
            int Index;
            int Last;
            if ((this.FList != null)) {
                Last = (this.FList.Count - 1);
                for (Index = 0; (Index <= Last); Index = (Index + 1)) {
                    // Entries are stored boxed, so each one is unboxed back to IntPtr before it is
                    // freed.
                    Marshal.FreeHGlobal(((IntPtr)(this.FList[Index])));
                }
                list = this.FList;
                SysUtils.FreeAndNil(ref list);
                this.FList = (list as TList);
            }
        }
        
        public TDBBufferList() {
            this.FList = new TList();
        }
        
        /// <summary>
        /// The first call frees all tracked blocks and suppresses finalization; later calls return
        /// at once. Afterwards FList no longer refers to a list, so the allocation methods must not
        /// be called again.
        /// </summary>
        public virtual void Dispose() {
            if ((this.Disposed_ == false)) {
                this.FreeList();
                System.GC.SuppressFinalize(this);
                this.Disposed_ = true;
            }
        }
        
        /// <summary>
        /// The pointer is recorded only after Marshal.AllocHGlobal returns, so a failed allocation
        /// leaves the list unchanged.
        /// </summary>
        public IntPtr AllocHGlobal(int Size) {
            IntPtr Result = Marshal.AllocHGlobal(Size);
            this.FList.Add(((object)(Result)));
            return Result;
        }
        
        /// <summary>
        /// Frees the block, then removes it from the list. A tracked pointer must not be freed by
        /// other means, or Dispose would free it a second time.
        /// </summary>
        public void FreeHGlobal(IntPtr Ptr) {
            Marshal.FreeHGlobal(Ptr);
            this.FList.Remove(((object)(Ptr)));
        }
        
        /// <summary>
        /// The three StringToHGlobal methods differ only in the Marshal conversion used: ANSI,
        /// automatic or Unicode. Each result must be released through this object, either by
        /// FreeHGlobal or by Dispose.
        /// </summary>
        public IntPtr StringToHGlobalAnsi(string S) {
            IntPtr Result = Marshal.StringToHGlobalAnsi(S);
            this.FList.Add(((object)(Result)));
            return Result;
        }
        
        public IntPtr StringToHGlobalAuto(string S) {
            IntPtr Result = Marshal.StringToHGlobalAuto(S);
            this.FList.Add(((object)(Result)));
            return Result;
        }
        
        public IntPtr StringToHGlobalUni(string S) {
            IntPtr Result = Marshal.StringToHGlobalUni(S);
            this.FList.Add(((object)(Result)));
            return Result;
        }
        
        public void Free() {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(Borland.Delphi.e))]
        public Borland.Delphi.e ClassType() {
            Borland.Delphi.e Result = TObjectHelper.ClassType(this);
            return Result;
        }
        
        [TMethod(4u)]
        public static string ClassName(va Self) {
            string Result = TObjectHelper.ClassName(Self);
            return Result;
        }
        
        [TMethod(4u)]
        public static bool ClassNameIs(va Self, [InAttribute()] string Name) {
            bool Result = TObjectHelper.ClassNameIs(Self, Name);
            return Result;
        }
        
        [TMethod(4u)]
        [return: TAliasType(typeof(Borland.Delphi.e))]
        public static Borland.Delphi.e ClassParent(va Self) {
            Borland.Delphi.e Result = TObjectHelper.ClassParent(Self);
            return Result;
        }
        
        [TMethod(4u)]
        public static Type ClassInfo(va Self) {
            Type Result = TObjectHelper.ClassInfo(Self);
            return Result;
        }
        
        [TMethod(4u)]
        public static bool InheritsFrom(va Self, Borland.Delphi.e AClass) {
            bool Result = TObjectHelper.InheritsFrom(Self, AClass);
            return Result;
        }
        
        [TMethod(4u)]
        public static MemberInfo MethodAddress(va Self, [InAttribute()] string AName) {
            MemberInfo Result = TObjectHelper.MethodAddress(Self, AName);
            return Result;
        }
        
        [TMethod(4u)]
        public static string MethodName(va Self, MemberInfo ACode) {
            string Result = TObjectHelper.MethodName(Self, ACode);
            return Result;
        }
        
        public object FieldAddress([InAttribute()] string AName) {
            object Result = TObjectHelper.FieldAddress(this, AName);
            return Result;
        }
        
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>
        /// Forces the static constructor of Borland.Vcl.Units.Db to run before any member of this
        /// class is used.
        /// </summary>
        static TDBBufferList() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
