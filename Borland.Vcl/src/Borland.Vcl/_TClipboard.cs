/*
 * Wraps the Win32 clipboard behind a reference-counted Open/Close pair. Only the first nested Open
 * calls OpenClipboard, binding it to the application window or to a window it allocates with
 * MainWndProc as handler. Only the matching last Close calls CloseClipboard and frees an allocated
 * window. Most readers and writers bracket their work in Open/Close inside try/finally, so a
 * caller can wrap several operations in its own Open/Close to make them one clipboard session.
 * Writers call Adding first, which empties the clipboard once per session so that formats written
 * in the same session accumulate instead of replacing each other.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The IAssignable members are implemented explicitly and forward to the protected virtual
    /// versions, which defer to TPersistentHelper for anything the clipboard does not handle
    /// itself.
    /// </summary>
    [Borland.Delphi.TUnitName("Borland.Vcl.Clipbrd")]
    public class TClipboard : System.MarshalByRefObject, System.IDisposable, IAssignable
    {
        /// <summary>
        /// Standard Win32 clipboard format identifiers; CF_PALETTE is published and read alongside
        /// picture formats so a palette handle travels with the image.
        /// </summary>
        private const ushort CF_TEXT = 1;
        private const ushort CF_BITMAP = 2;
        private const ushort CF_METAFILEPICT = 3;
        private const ushort CF_PALETTE = 9;
        private const ushort CF_UNICODETEXT = 13;
        /// <summary>
        /// Flags for GlobalAlloc: clipboard data must live in moveable global memory, which is why
        /// every buffer is reached through GlobalLock and GlobalUnlock.
        /// </summary>
        private const uint GMEM_MOVEABLE = 0x0002;
        private const uint GMEM_DDESHARE = 0x2000;

        /// <summary>
        /// Nesting depth of Open calls; zero means this object does not hold the clipboard.
        /// </summary>
        internal int FOpenRefCount;
        /// <summary>
        /// Window handle given to OpenClipboard; Close resets it to zero when the last nesting
        /// level ends.
        /// </summary>
        internal uint FClipboardWindow;
        /// <summary>
        /// Set when Open had to allocate its own window because the application had no handle;
        /// Close then deallocates that window.
        /// </summary>
        internal bool FAllocated;
        /// <summary>
        /// Reset by the first Open of each session and set by Adding after the one EmptyClipboard
        /// it performs.
        /// </summary>
        internal bool FEmptied;
        protected internal bool Disposed_;

        /// <summary>
        /// Empties the clipboard on the first write of a session and then sets FEmptied, so later
        /// writes in the same session add formats instead of wiping earlier ones. Example: Open,
        /// set AsText, Assign a bitmap, Close gives one EmptyClipboard, and text and bitmap stay
        /// together. When the count is zero it does nothing, but every caller has already opened.
        /// Clear nests its own Open/Close, so the count never drops to zero inside this call.
        /// </summary>
        internal void Adding()
        {
            if (this.FOpenRefCount != 0 && !this.FEmptied)
            {
                this.Clear();
                this.FEmptied = true;
            }
        }

        /// <summary>
        /// The graphic renders itself into a format id and data handle, which are handed straight
        /// to SetClipboardData; a palette is published as CF_PALETTE only when the graphic returned
        /// a nonzero palette handle.
        /// </summary>
        internal void AssignGraphic(Borland.Vcl.TGraphic Source)
        {
            this.Open();
            ushort Format = 0;
            int Data = 0;
            try
            {
                this.Adding();
                uint APaletteHandle = 0;
                Source.SaveToClipboardFormat(ref Format, ref Data, ref APaletteHandle);
                Windows.SetClipboardData(Format, Data);
                if (APaletteHandle != 0)
                {
                    Windows.SetClipboardData(CF_PALETTE, (int)APaletteHandle);
                }
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Same path as AssignGraphic, but the picture chooses the format from whatever graphic it
        /// currently holds.
        /// </summary>
        internal void AssignPicture(TPicture Source)
        {
            this.Open();
            ushort Format = 0;
            int Data = 0;
            try
            {
                this.Adding();
                uint APaletteHandle = 0;
                Source.SaveToClipboardFormat(ref Format, ref Data, ref APaletteHandle);
                Windows.SetClipboardData(Format, Data);
                if (APaletteHandle != 0)
                {
                    Windows.SetClipboardData(CF_PALETTE, (int)APaletteHandle);
                }
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Both handles are passed through even when zero, because GetClipboardData returns zero
        /// for a missing format. LoadFromClipboardFormat decides what an absent bitmap or palette
        /// means.
        /// </summary>
        internal void AssignToBitmap(Borland.Vcl.TBitmap Dest)
        {
            this.Open();
            try
            {
                int Data = Windows.GetClipboardData(CF_BITMAP);
                uint APalette = (uint)Windows.GetClipboardData(CF_PALETTE);
                Dest.LoadFromClipboardFormat(CF_BITMAP, Data, APalette);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Mirrors AssignToBitmap for the metafile-picture format.
        /// </summary>
        internal void AssignToMetafile(Borland.Vcl.TMetafile Dest)
        {
            this.Open();
            try
            {
                int Data = Windows.GetClipboardData(CF_METAFILEPICT);
                uint APalette = (uint)Windows.GetClipboardData(CF_PALETTE);
                Dest.LoadFromClipboardFormat(CF_METAFILEPICT, Data, APalette);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Loads the first format, in clipboard enumeration order, that the TPicture class reports
        /// it can read. An empty clipboard or one with no readable format falls through to the
        /// SInvalidClipFmt exception.
        /// </summary>
        internal void AssignToPicture(Borland.Vcl.TPicture Dest)
        {
            this.Open();
            try
            {
                ushort I;
                // EnumClipboardFormats(0) starts the enumeration. Each later call is passed the
                // previous format and returns the next one, or zero at the end, which ends the
                // loop.
                I = (ushort)Windows.EnumClipboardFormats(0);
                if (I != 0)
                {
                    do
                    {
                        if (TPicture.SupportsClipboardFormat(Borland.Vcl.TPicture.Create.Instance, I))
                        {
                            int Data = Windows.GetClipboardData(I);
                            uint APalette = (uint)Windows.GetClipboardData(CF_PALETTE);
                            Dest.LoadFromClipboardFormat(I, Data, APalette);
                            Borland.Delphi.Units.System.ExceptObject = null;
                            return;
                        }

                        I = (ushort)Windows.EnumClipboardFormats(I);
                    }
                    while (I != 0);
                }

                throw new System.Exception(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.Consts), @"Borland.Vcl.Consts:SInvalidClipFmt"));
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Prefers CF_UNICODETEXT, falls back to CF_TEXT decoded as ANSI, and returns "" when
        /// neither format is present. Both reads stop at the first null character. Mem always holds
        /// the handle that was locked, so the finally block unlocks exactly that one. It stays zero
        /// when nothing was found, and then nothing is unlocked.
        /// </summary>
        internal string GetAsText()
        {
            this.Open();
            int Mem = default(int);
            try
            {
                Mem = Windows.GetClipboardData(CF_UNICODETEXT);
                if (Mem != 0)
                {
                    return Marshal.PtrToStringUni(Windows.GlobalLock(Mem));
                }
                else
                {
                    Mem = Windows.GetClipboardData(CF_TEXT);
                    if (Mem != 0)
                    {
                        return Marshal.PtrToStringAnsi(Windows.GlobalLock(Mem));
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            finally
            {
                if (Mem != 0)
                {
                    Windows.GlobalUnlock(Mem);
                }

                this.Close();
            }
        }

        /// <summary>
        /// Returns the window bound to the clipboard, calling Open first when none is bound so that
        /// a handle exists to return.
        /// </summary>
        [return: HWND]
        internal uint GetClipboardWindow()
        {
            if (this.FClipboardWindow == 0)
            {
                this.Open();
            }

            uint Result;
            Result = this.FClipboardWindow;
            return Result;
        }

        /// <summary>
        /// Reads the count without opening the clipboard; CountClipboardFormats does not require
        /// the clipboard to be open.
        /// </summary>
        internal int GetFormatCount()
        {
            int Result;
            Result = Windows.CountClipboardFormats();
            return Result;
        }

        /// <summary>
        /// Finds the format at position Index by stepping the enumeration from its start. Index 0
        /// returns the first format, and Index 2 makes three EnumClipboardFormats calls. A negative
        /// Index behaves like 0.
        /// </summary>
        internal ushort GetFormats(int Index)
        {
            this.Open();
            ushort Result;
            try
            {
                Result = (ushort)Windows.EnumClipboardFormats(0);
                if (Index > 0)
                {
                    do
                    {
                        Index--;
                        Result = (ushort)Windows.EnumClipboardFormats(Result);
                    }
                    while (Index > 0);
                }

                return Result;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Writes the same string as CF_TEXT and as CF_UNICODETEXT, each with a trailing "\0" so
        /// the stored block is null-terminated, as GetAsText expects. Adding runs once before both
        /// writes, so the old contents are replaced by the pair together.
        /// </summary>
        internal void SetAsText([In()] string Value)
        {
            this.Open();
            byte[] Buffer;
            try
            {
                this.Adding();
                Buffer = Borland.Delphi.Units.System.BytesOf(Value + "\0");
                SetClipboardBuffer(CF_TEXT, Buffer, Buffer == null ? 0 : Buffer.Length);
                Buffer = Borland.Delphi.Units.System.WideBytesOf(Value + "\0");
                SetClipboardBuffer(CF_UNICODETEXT, Buffer, Buffer == null ? 0 : Buffer.Length);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Routes by destination type. Anything other than a picture, bitmap or metafile falls to
        /// TPersistentHelper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            if (Dest is Borland.Vcl.TPicture)
            {
                this.AssignToPicture(Dest as Borland.Vcl.TPicture);
            }
            else
            {
                if (Dest is Borland.Vcl.TBitmap)
                {
                    this.AssignToBitmap(Dest as Borland.Vcl.TBitmap);
                }
                else
                {
                    if (Dest is Borland.Vcl.TMetafile)
                    {
                        this.AssignToMetafile(Dest as Borland.Vcl.TMetafile);
                    }
                    else
                    {
                        TPersistentHelper.AssignTo(this, Dest);
                    }
                }
            }
        }

        void IAssignable.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        /// <summary>
        /// Copies the first Size bytes of Buffer into a new moveable global block and publishes it
        /// under Format. Adding runs only after the copy succeeds, so a failed copy leaves the
        /// existing clipboard contents untouched. Any exception frees the block before rethrowing,
        /// so the allocation does not leak. Size must not exceed Buffer's length, or Marshal.Copy
        /// throws.
        /// </summary>
        protected internal void SetBuffer(ushort Format, byte[] Buffer, int Size)
        {
            this.Open();
            try
            {
                int Mem = Windows.GlobalAlloc(GMEM_DDESHARE | GMEM_MOVEABLE, (uint)Size);
                try
                {
                    IntPtr Dest = Windows.GlobalLock(Mem);
                    try
                    {
                        Marshal.Copy(Buffer, 0, Dest, Size);
                        this.Adding();
                        Windows.SetClipboardData(Format, Mem);
                    }
                    finally
                    {
                        Windows.GlobalUnlock(Mem);
                    }
                }
                catch (System.Exception _Exception)
                {
                    object wrapped = _Exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)_Exception).WrappedException : _Exception;
                    Borland.Delphi.Units.System.ExceptObject = wrapped;
                    Windows.GlobalFree(Mem);
                    throw;
                }
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Gives every message default window processing; subclasses override this to react to
        /// messages sent to an allocated clipboard window.
        /// </summary>
        protected internal virtual void WndProc(ref TMessage Message)
        {
            Message.Result = Windows.DefWindowProc(this.FClipboardWindow, (uint)Message.Msg, Message.WParam, Message.LParam);
        }

        /// <summary>
        /// Window procedure registered by Open for the window it allocates. An exception from
        /// WndProc goes to Classes.ApplicationHandleException when one is assigned and is swallowed
        /// afterwards; otherwise it propagates.
        /// </summary>
        protected internal void MainWndProc(ref TMessage Message)
        {
            try
            {
                this.WndProc(ref Message);
            }
            catch (System.Exception _Exception)
            {
                object wrapped = _Exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)_Exception).WrappedException : _Exception;
                Borland.Delphi.Units.System.ExceptObject = wrapped;
                if (Classes.ApplicationHandleException != null)
                {
                    Classes.ApplicationHandleException.Invoke(this);
                }
                else
                {
                    throw;
                }

                Borland.Delphi.Units.System.ExceptObject = null;
            }
        }

        protected internal uint Handle
        {
            [return: HWND]
            get
            {
                uint Result;
                Result = this.GetClipboardWindow();
                return Result;
            }
        }

        protected internal int OpenRefCount
        {
            get
            {
                int Result;
                Result = this.FOpenRefCount;
                return Result;
            }
        }

        /// <summary>
        /// Clears the shared Clipbrd.FClipboard reference only if it points at this instance, then
        /// marks the object disposed so that repeated calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                if (object.Equals((object)Clipbrd.FClipboard, (object)this))
                {
                    Clipbrd.FClipboard = null;
                }

                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// TPicture is tested before TGraphic, so a picture goes through AssignPicture; other
        /// sources fall back to TPersistentHelper.
        /// </summary>
        public virtual void Assign(System.MarshalByRefObject Source)
        {
            if (Source is TPicture)
            {
                this.AssignPicture(Source as TPicture);
            }
            else
            {
                if (Source is Borland.Vcl.TGraphic)
                {
                    this.AssignGraphic(Source as Borland.Vcl.TGraphic);
                }
                else
                {
                    TPersistentHelper.Assign(this, Source);
                }
            }
        }

        public virtual void Clear()
        {
            this.Open();
            try
            {
                Windows.EmptyClipboard();
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// A Close with no matching Open is ignored. Only the call that brings the count to zero
        /// releases the clipboard and the allocated window.
        /// </summary>
        public virtual void Close()
        {
            if (this.FOpenRefCount != 0)
            {
                this.FOpenRefCount--;
                if (this.FOpenRefCount == 0)
                {
                    Windows.CloseClipboard();
                    if (this.FAllocated)
                    {
                        WinUtils.DeallocateHWnd(this.FClipboardWindow);
                    }

                    this.FClipboardWindow = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds a component streamed under CF_COMPONENT. It returns null when that format is
        /// absent or its block cannot be locked. Otherwise all GlobalSize bytes are copied into a
        /// memory stream and read back as a root component under Parent. If inserting the result
        /// into Owner fails, the new component is freed before the exception propagates, so no
        /// orphan is left.
        /// </summary>
        public Component GetComponent(Component Owner, Component Parent)
        {
            Component Result = null;
            this.Open();
            byte[] Buffer = default(byte[]);
            int Mem;
            try
            {
                Mem = Windows.GetClipboardData(Clipbrd.CF_COMPONENT);
                if (Mem == 0)
                {
                    Borland.Delphi.Units.System.ExceptObject = null;
                    return Result;
                }

                IntPtr Source = Windows.GlobalLock(Mem);
                if (Source == System.IntPtr.Zero)
                {
                    Borland.Delphi.Units.System.ExceptObject = null;
                    return Result;
                }

                try
                {
                    TMemoryStream Stream;
                    Stream = new TMemoryStream();
                    try
                    {
                        // Math.Max keeps the array length non-negative whatever GlobalSize
                        // reports.
                        System.Array.Resize<byte>(ref Buffer, Math.Max((int)Windows.GlobalSize(Mem), 0));
                        Marshal.Copy(Source, Buffer, 0, Buffer == null ? 0 : Buffer.Length);
                        Stream.WriteBuffer(Buffer, Buffer == null ? 0 : Buffer.Length);
                        Stream.Position = 0;
                        TReader Reader;
                        Reader = new TReader(Stream, 256);
                        try
                        {
                            Reader.Parent = Parent;
                            Result = Reader.ReadRootComponent(null);
                            try
                            {
                                if (Owner != null)
                                {
                                    TComponentHelper.InsertComponent(Owner, Result);
                                }
                            }
                            catch (System.Exception _Exception)
                            {
                                object wrapped = _Exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)_Exception).WrappedException : _Exception;
                                Borland.Delphi.Units.System.ExceptObject = wrapped;
                                Borland.Delphi.TObjectHelper.Free(Result);
                                throw;
                            }
                        }
                        finally
                        {
                            Reader.Free();
                        }
                    }
                    finally
                    {
                        Stream.Free();
                    }
                }
                finally
                {
                    Windows.GlobalUnlock(Mem);
                }
            }
            finally
            {
                this.Close();
            }

            return Result;
        }

        /// <summary>
        /// Returns the raw handle for Format, or zero when the clipboard does not offer it.
        /// </summary>
        public int GetAsHandle(ushort Format)
        {
            this.Open();
            try
            {
                return Windows.GetClipboardData(Format);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Besides plain availability, asking for the CF_PICTURE format is answered by checking
        /// every offered format against TPicture. The || short-circuits, so that scan runs only
        /// when Format is CF_PICTURE and the format is not directly available.
        /// </summary>
        public bool HasFormat(ushort Format)
        {
            bool Result;
            Result = (Windows.IsClipboardFormatAvailable(Format) != 0 || Format == Clipbrd.CF_PICTURE && TClipboard.TPictureSupported(this)) ? true : false;
            return Result;
        }

        /// <summary>
        /// Binding happens only at the outermost Open: the application window is used when it
        /// exists, otherwise a window is allocated with MainWndProc as handler. If OpenClipboard
        /// fails, the exception is thrown before the count is incremented, so the caller must not
        /// call Close. FEmptied is reset so the new session's first write empties the clipboard
        /// again.
        /// </summary>
        public virtual void Open()
        {
            if (this.FOpenRefCount == 0)
            {
                this.FClipboardWindow = Forms.Application.Handle;
                if (this.FClipboardWindow == 0)
                {
                    this.FClipboardWindow = WinUtils.AllocateHWnd(new TWndMethod(MainWndProc));
                    this.FAllocated = true;
                }

                if (Windows.OpenClipboard(this.FClipboardWindow) == 0)
                {
                    throw new System.Exception(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.Consts), @"Borland.Vcl.Consts:SCannotOpenClipboard"));
                }

                this.FEmptied = false;
            }

            this.FOpenRefCount++;
        }

        /// <summary>
        /// The stream is serialized with WriteComponent, and only its Size bytes are passed to
        /// SetBuffer, since the Memory array can be longer than the written data.
        /// </summary>
        public void SetComponent(Component Component)
        {
            TMemoryStream MemoryStream;
            MemoryStream = new TMemoryStream();
            try
            {
                MemoryStream.WriteComponent(Component);
                this.SetBuffer(Clipbrd.CF_COMPONENT, MemoryStream.Memory, (int)MemoryStream.Size);
            }
            finally
            {
                MemoryStream.Free();
            }
        }

        /// <summary>
        /// Publishes a handle the caller already built; Adding first empties the clipboard if this
        /// is the session's first write.
        /// </summary>
        public void SetAsHandle(ushort Format, int Value)
        {
            this.Open();
            try
            {
                this.Adding();
                Windows.SetClipboardData(Format, Value);
            }
            finally
            {
                this.Close();
            }
        }

        public void SetTextBuf(string Buffer)
        {
            this.SetAsText(Buffer);
        }

        [Browsable(false)]
        public string AsText
        { get { return this.GetAsText(); } [param: In()] set { this.SetAsText(value); } }

        [Browsable(false)]
        public int FormatCount
        { get { return this.GetFormatCount(); } }

        /// <summary>
        /// Exposes GetFormats as an indexer named Formats, so Formats[i] returns the format at
        /// position i in enumeration order.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Formats")]
        [Browsable(false)]
        public ushort this[int Index]
        { get { return this.GetFormats(Index); } }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }

        void IAssignable.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            System.MarshalByRefObject Result;
            Result = TPersistentHelper.GetOwner(this);
            return Result;
        }

        System.MarshalByRefObject IAssignable.GetOwner()
        {
            return this.GetOwner();
        }

        /// <summary>
        /// Construction is handed to TPersistentHelper.Create.
        /// </summary>
        public TClipboard()
        {
            TPersistentHelper.Create(this);
        }

        public virtual string GetNamePath()
        {
            string Result;
            Result = TPersistentHelper.GetNamePath(this);
            return Result;
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            IDesignerNotify Result;
            Result = TPersistentHelper.GetRootDesigner(this);
            return Result;
        }

        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }

        [return: Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.TClass))]
        public global::Borland.Delphi.TClass ClassType()
        {
            global::Borland.Delphi.TClass Result;
            Result = Borland.Delphi.TObjectHelper.ClassType(this);
            return Result;
        }

        /// <summary>
        /// These static members take the class reference as Self and forward it to TObjectHelper.
        /// </summary>
        [TMethod(4u)]
        public static string ClassName(TClipboard.Create Self)
        {
            string Result;
            Result = Borland.Delphi.TObjectHelper.ClassName(Self);
            return Result;
        }

        [TMethod(4u)]
        public static bool ClassNameIs(TClipboard.Create Self, [In()] string Name)
        {
            bool Result;
            Result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
            return Result;
        }

        [TMethod(4u)]
        [return: Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.TClass))]
        public static global::Borland.Delphi.TClass ClassParent(TClipboard.Create Self)
        {
            global::Borland.Delphi.TClass Result;
            Result = Borland.Delphi.TObjectHelper.ClassParent(Self);
            return Result;
        }

        [TMethod(4u)]
        public static Type ClassInfo(TClipboard.Create Self)
        {
            Type Result;
            Result = Borland.Delphi.TObjectHelper.ClassInfo(Self);
            return Result;
        }

        [TMethod(4u)]
        public static bool InheritsFrom(TClipboard.Create Self, global::Borland.Delphi.TClass AClass)
        {
            bool Result;
            Result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
            return Result;
        }

        [TMethod(4u)]
        public static MemberInfo MethodAddress(TClipboard.Create Self, [In()] string AName)
        {
            MemberInfo Result;
            Result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
            return Result;
        }

        [TMethod(4u)]
        public static string MethodName(TClipboard.Create Self, MemberInfo ACode)
        {
            string Result;
            Result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
            return Result;
        }

        public object FieldAddress([In()] string AName)
        {
            object Result;
            Result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
            return Result;
        }

        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Class reference for TClipboard: it records TClipboard's type handle, and its static
        /// constructor builds the shared Instance and then forces TClipboard's own static
        /// constructor to run.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class Create : global::Borland.Delphi.TClass
        {
            public new static Borland.Vcl.TClipboard.Create Instance;

            public Create()
            {
                this.FInstanceTypeHandle = typeof(Borland.Vcl.TClipboard).TypeHandle;
            }

            static Create()
            {
                Borland.Vcl.TClipboard.Create.Instance = new Borland.Vcl.TClipboard.Create();
                RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TClipboard).TypeHandle);
            }

            /// <summary>
            /// Creates a new TClipboard with the parameterless constructor and returns it as
            /// object.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                object Result = default(object);
                Result = new Borland.Vcl.TClipboard();
                return Result;
            }
        }

        /// <summary>
        /// Forces the Clipbrd unit's static initialization so that Clipbrd.FClipboard, CF_COMPONENT
        /// and CF_PICTURE are ready before any clipboard member uses them.
        /// </summary>
        static TClipboard()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Clipbrd).TypeHandle);
        }

        /// <summary>
        /// Same allocation, copy and cleanup as SetBuffer, but it neither opens the clipboard nor
        /// calls Adding; the caller must already have done both, as SetAsText does.
        /// </summary>
        private static void SetClipboardBuffer(ushort Format, byte[] Buffer, int Size)
        {
            int Mem = Windows.GlobalAlloc(GMEM_DDESHARE | GMEM_MOVEABLE, (uint)Size);
            try
            {
                IntPtr Dest = Windows.GlobalLock(Mem);
                try
                {
                    Marshal.Copy(Buffer, 0, Dest, Size);
                    Windows.SetClipboardData(Format, Mem);
                }
                finally
                {
                    Windows.GlobalUnlock(Mem);
                }
            }
            catch (System.Exception _Exception)
            {
                object wrapped = _Exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)_Exception).WrappedException : _Exception;
                Borland.Delphi.Units.System.ExceptObject = wrapped;
                Windows.GlobalFree(Mem);
                throw;
            }
        }

        /// <summary>
        /// Opens the clipboard and scans its formats, stopping at the first one the TPicture class
        /// can read; it returns false for an empty clipboard.
        /// </summary>
        private static bool TPictureSupported([In()] TClipboard Self)
        {
            Self.Open();
            bool Result = default(bool);
            try
            {
                Result = false;
                ushort I;
                I = (ushort)Windows.EnumClipboardFormats(0);
                if (I != 0)
                {
                    do
                    {
                        if (TPicture.SupportsClipboardFormat(Borland.Vcl.TPicture.Create.Instance, I))
                        {
                            Result = true;
                            break;
                        }

                        I = (ushort)Windows.EnumClipboardFormats(I);
                    }
                    while (I != 0);
                }
            }
            finally
            {
                Self.Close();
            }

            return Result;
        }
    }
}
