/*
 * Keeps a grid's selected rows as dataset bookmark strings in sorted order, so that Find can
 * binary-search them and return either the matching position or the position where a new bookmark
 * belongs. Changing the selection goes through CurrentRow and Find, then inserts or deletes at
 * that index and repaints the row. Find remembers its last query in FCache, FCacheIndex and
 * FCacheFind, and BookmarksChanged drops that memo. Compare and Refresh copy bookmarks into
 * unmanaged ANSI buffers for the dataset's compare and validity calls, then free them. LinkActive
 * must be set true before CurrentRow will read the dataset's current bookmark.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.DBGrids")]
    public class TBookmarkList
        : IDisposable
    {
        /// <summary>
        /// Bookmark strings kept sorted in the order that the dataset's CompareBookmarks defines,
        /// by way of Compare. Each insert goes to the index Find returns, and that keeps the order.
        /// </summary>
        internal TList FList;

        internal TCustomDBGrid FGrid;

        /// <summary>
        /// The last item passed to Find. It is reused only while FCacheIndex is non-negative.
        /// </summary>
        internal string FCache;

        /// <summary>
        /// The index Find returned for FCache. The value -1 marks the memo as empty and makes Find
        /// search again.
        /// </summary>
        internal int FCacheIndex;

        /// <summary>
        /// The found or not-found result that goes with FCache.
        /// </summary>
        internal bool FCacheFind;

        /// <summary>
        /// Set through LinkActive. CurrentRow raises a grid error while this is false.
        /// </summary>
        internal bool FLinkActive;


        /// <summary>
        /// Guards Dispose so that its cleanup runs only once.
        /// </summary>
        protected internal bool Disposed_;

        internal int GetCount()
        {
            int result;
            result = FList.Count;
            return result;
        }

        /// <summary>
        /// Looks up the current row's bookmark. Only the found flag matters here; the index is
        /// thrown away.
        /// </summary>
        internal bool GetCurrentRowSelected()
        {
            bool result;
            int @Index = 0;
            result = Find(CurrentRow(), ref @Index);
            return result;
        }

        internal string GetItem(int Index)
        {
            string result;
            result = FList[Index] as string;
            return result;
        }

        /// <summary>
        /// Selects or deselects the current row by inserting or removing its bookmark at the index
        /// Find reports, so the list stays sorted.
        /// </summary>
        internal void SetCurrentRowSelected(bool Value)
        {
            unchecked
            {
                int @Index = 0;
                string LMark;
                LMark = CurrentRow();
                // A null bookmark is skipped. The list changes only when the wanted state differs
                // from the present one, so selecting a row that is already selected does nothing.
                if (String.Compare(LMark, null) != 0 && Find(LMark, ref @Index) != Value)
                {
                    // When the bookmark is not found, Index is its insertion point. When it is
                    // found, Index is its position, which Delete then removes.
                    if (Value)
                        FList.Insert(@Index, LMark);
                    else FList.Delete(@Index);
                    FGrid.InvalidateRow(FGrid.Row);
                }
            }
        }

        /// <summary>
        /// Empties the Find memo. Setting FCacheIndex to -1 is enough, because Find checks for a
        /// non-negative index before it uses the cache.
        /// </summary>
        internal void BookmarksChanged()
        {
            unchecked
            {
                FCache = null;
                FCacheIndex = (0 - 1);
            }
        }


        /// <summary>
        /// Class reference for TBookmarkList. CreateInstance builds a list bound to the given grid.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaClass : TClass
        {
            public static TBookmarkList.MetaClass Instance;

            public virtual object CreateInstance(TCustomDBGrid AGrid)
            {
                TBookmarkList result = new TBookmarkList(AGrid);
                return result;
            }

            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TBookmarkList).TypeHandle;
            }

            /// <summary>
            /// Creates the shared Instance and makes sure TBookmarkList's own static setup has run.
            /// </summary>
            static MetaClass()
            {
                Instance = new TBookmarkList.MetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TBookmarkList).TypeHandle);
            }
        }


        /// <summary>
        /// Runs the DBGrids unit's static initialisation before this class is used.
        /// </summary>
        static TBookmarkList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
        }
        /// <summary>
        /// Returns the bookmark of the dataset's current record. While the link is inactive, it
        /// calls RaiseGridError with the closed-dataset message before reading the dataset.
        /// </summary>
        protected internal string CurrentRow()
        {
            unchecked
            {
                if (!FLinkActive)
                    Borland.Vcl.Units.DBGrids.RaiseGridError(Borland.Vcl.Units.DBConsts.SDataSetClosed);
                string result;
                result = FGrid.DataLink.DataSource.DataSet.Bookmark;
                return result;
            }
        }

        /// <summary>
        /// Orders two bookmarks by copying each one into an ANSI buffer and passing both to the
        /// dataset's CompareBookmarks. The sign of the result gives the order.
        /// </summary>
        protected internal int Compare([In]string Item1, [In]string Item2)
        {
            TDataSet LDataSet;
            int result;
            IntPtr LMark1 = IntPtr.Zero;
            IntPtr LMark2 = IntPtr.Zero;
            LDataSet = FGrid.DataLink.DataSource.DataSet;
            try
            {
                LMark1 = Marshal.StringToHGlobalAnsi(Item1);
                LMark2 = Marshal.StringToHGlobalAnsi(Item2);
                result = LDataSet.CompareBookmarks(LMark1, LMark2);
            }
            finally
            {
                // Both buffers are released in finally. If the second conversion throws, LMark2 is
                // still zero, and the check below skips it.
                Marshal.FreeHGlobal(LMark1);
                unchecked
                {
                    if (LMark2 != (IntPtr)System.IntPtr.Zero)
                        Marshal.FreeHGlobal(LMark2);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears the selection before storing the new link state, so bookmarks from a previous
        /// dataset state do not survive.
        /// </summary>
        protected internal void LinkActive(bool Value)
        {
            Clear();
            FLinkActive = Value;
        }

        public TBookmarkList(TCustomDBGrid AGrid)
        {
            // The list is created with a reference back to this owner.
            FList = new _TBookmarkList_TList(this);
            FGrid = AGrid;
        }

        /// <summary>
        /// Clears the selection, which repaints the grid if anything was selected, then frees the
        /// list. Later calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            unchecked
            {
                if (!Disposed_)
                {
                    Clear();
                    {
                        object TempObj;
                        TempObj = FList;
                        // FreeAndNil needs an object-typed ref variable, so the list goes through
                        // a temporary and the result is written back.
                        Borland.Vcl.Units.SysUtils.FreeAndNil(ref TempObj);
                        FList = TempObj as TList;
                    }
                    Disposed_ = true;
                }
            }
        }
        /// <summary>
        /// Repaints the whole grid only when there was a selection to remove.
        /// </summary>
        public void Clear()
        {
            unchecked
            {
                if (FList.Count != 0)
                {
                    FList.Clear();
                    (FGrid as TWinControl).Invalidate();
                }
            }
        }

        /// <summary>
        /// Deletes every selected record from the dataset and empties the list. DisableControls
        /// suppresses repainting for each record, and finally makes sure controls are re-enabled
        /// even if a delete fails.
        /// </summary>
        public void Delete()
        {
            unchecked
            {
                int @I;
                TDataSet LDataSet;
                LDataSet = FGrid.DataLink.DataSource.DataSet;
                LDataSet.DisableControls();
                try
                {
                    // Works from the last index down, so each removal leaves the indices still to
                    // be visited unchanged.
                    @I = (FList.Count - 1);
                    if (@I >= 0)
                        do
                        {
                            // Moves the dataset to the bookmarked record so that Delete acts on
                            // it.
                            LDataSet.Bookmark = FList[@I] as string;
                            LDataSet.Delete();
                            FList.Delete(@I);
                            @I--;
                        }
                        while (@I != -1);
                }
                finally
                {
                    LDataSet.EnableControls();
                }
            }
        }

        /// <summary>
        /// Binary search over the sorted bookmarks. It returns true with Index at a match, or false
        /// with Index at the insertion point. Either way it memoises the item, index and result.
        /// </summary>
        public bool Find([In]string Item, ref int Index)
        {
            unchecked
            {
                int @I;
                int @L;
                int H;
                int C;
                bool result;
                // Memo hit: the same item was looked up last time and the memo has not been
                // emptied.
                if (String.Compare(Item, FCache) == 0 && FCacheIndex >= 0)
                {
                    Index = FCacheIndex;
                    result = FCacheFind;
                }
                else
                {
                    result = false;
                    @L = 0;
                    H = (FList.Count - 1);
                    if (@L <= H)
                        do
                        {
                            // The unsigned shift keeps the midpoint non-negative even if L plus H
                            // overflows into the sign bit.
                            @I = (int)((uint)(@L + H) >> 1);
                            C = Compare(FList[@I] as string, Item);
                            if (C < 0)
                                @L = (@I + 1);
                            else
                            {
                                H = (@I - 1);
                                if (C == 0)
                                {
                                    result = true;
                                    @L = @I;
                                }
                            }
                        }
                        while (@L <= H);
                    // Example: with bookmarks that sort as a, c, e and the item d, the search
                    // takes I=1 (c<d, so L=2), then I=2 (e>d, so H=1), and stops. Index=2 is where
                    // d belongs.
                    Index = @L;
                    FCache = Item;
                    FCacheIndex = Index;
                    FCacheFind = result;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the position of Item, or -1 when it is not selected.
        /// </summary>
        public int IndexOf([In]string Item)
        {
            unchecked
            {
                int result = default(int);
                if (!Find(Item, ref result))
                    result = (0 - 1);
                return result;
            }
        }

        /// <summary>
        /// Removes bookmarks that the dataset no longer reports as valid. It returns true if any
        /// were dropped, and only then repaints the grid.
        /// </summary>
        public bool Refresh()
        {
            unchecked
            {
                int @I;
                TDataSet LDataSet;
                bool result = false;
                LDataSet = FGrid.DataLink.DataSource.DataSet;
                try
                {
                    // Posts or cancels any pending edit before the bookmarks are checked.
                    LDataSet.CheckBrowseMode();
                    @I = (FList.Count - 1);
                    if (@I >= 0)
                        do
                        {
                            bool LValid;
                            // Each bookmark gets its own ANSI buffer for BookmarkValid. The buffer
                            // is freed in finally even if the check throws.
                            IntPtr LMark = Marshal.StringToHGlobalAnsi(FList[@I] as string);
                            try
                            {
                                LValid = LDataSet.BookmarkValid(LMark);
                            }
                            finally
                            {
                                Marshal.FreeHGlobal(LMark);
                            }
                            if (!LValid)
                            {
                                result = true;
                                // Deleting while walking from the end leaves the lower indices
                                // still to be visited unchanged.
                                FList.Delete(@I);
                            }
                            @I--;
                        }
                        while (@I != -1);
                }
                finally
                {
                    // Runs in finally so that the dataset cursor is resynchronised even when a
                    // check throws.
                    LDataSet.UpdateCursorPos();
                    if (result)
                        (FGrid as TWinControl).Invalidate();
                }
                return result;
            }
        }

        [Browsable(false)]
        public int Count
        {
            get
            {
                int result;
                result = GetCount();
                return result;
            }
        }

        /// <summary>
        /// Reading tests whether the current row's bookmark is in the list. Writing adds or removes
        /// it.
        /// </summary>
        [Browsable(false)]
        public bool CurrentRowSelected
        {
            get
            {
                bool result;
                result = GetCurrentRowSelected();
                return result;
            }

            set
            {
                SetCurrentRowSelected(value);
            }
        }

        /// <summary>
        /// Returns the bookmark string at Index in sorted order.
        /// </summary>
        [Browsable(false)]
        [IndexerName("Items")]
        public string this[int Index]
        {
            get
            {
                string result;
                result = GetItem(Index);
                return result;
            }
        }

        /// <summary>
        /// The members from here on forward to TObjectHelper and give the class the common object
        /// and class-reference operations.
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
        public static string ClassName(TBookmarkList.MetaClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(TBookmarkList.MetaClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(TBookmarkList.MetaClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static Type ClassInfo(TBookmarkList.MetaClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(TBookmarkList.MetaClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TBookmarkList.MetaClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(TBookmarkList.MetaClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
