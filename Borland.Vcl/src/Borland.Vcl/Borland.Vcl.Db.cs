/*
 * Stores a field's binary or text data through blob streams obtained from the owning dataset. Each
 * operation opens a new read-mode or write-mode stream and frees it when done. Assign and AssignTo
 * route by the kind of source or destination: another blob field, a string list, or any object
 * implementing IStreamPersist. A size header goes in front of graphic and typed-binary data on the
 * way in and is skipped on the way out when a valid one is found. The modified flag is tied to the
 * record that was active when it was set, and FreeBuffers closes the blob only while that flag is
 * on.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TBlobField : TField {
        
        /// <summary>
        /// The record index captured when Modified was set to true; GetModified compares it with
        /// the dataset's ActiveRecord.
        /// </summary>
        internal int FModifiedRecord;
        
        internal bool FModified;
        
        /// <summary>
        /// Set to true by the constructor; it decides whether ftGraphic data gets a header, while
        /// ftTypedBinary data always gets one.
        /// </summary>
        internal bool FGraphicHeader;
        
        internal bool FTransliterate;
        
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class vc : TField.to {
            
            public static TBlobField.vc bij;
            
            public vc() {
                this.FInstanceTypeHandle = typeof(TBlobField).TypeHandle;
                this.FClassParent = TField.to.bgv;
            }
            
            static vc() {
                TBlobField.vc.bij = new TBlobField.vc();
                RuntimeHelpers.RunClassConstructor(typeof(TBlobField).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                object Result = new TBlobField(AOwner);
                return Result;
            }
            
            public override bool IsBlob() {
                bool Result = true;
                return Result;
            }
        }
        
        internal TBlobType GetBlobType() {
            TBlobType Result = ((TBlobType)(this.DataType));
            return Result;
        }
        
        /// <summary>
        /// True only if the flag is set and the dataset is still on the record where it was set.
        /// Moving to another record makes this read false without clearing the flag.
        /// </summary>
        internal bool GetModified() {
            int isModified = 0;
            if ((((this.FModified == false) 
                        || this.FModifiedRecord != this.DataSet.ActiveRecord))) {
                isModified = 0;
            }
            else {
                isModified = 1;
            }
            bool Result = (isModified != 0);
            return Result;
        }
        
        internal void LoadFromBlob(Borland.Vcl.TBlobField Blob) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try {
                Blob.SaveToStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        internal void LoadFromStrings(Borland.Vcl.TStrings Strings) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try {
                Strings.SaveToStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// For headed data, it writes a header with Size 0, lets the object save itself, then
        /// rewinds and rewrites the header with the real payload length. Example: if the stream
        /// ends at the header size plus 500, Size becomes 500.
        /// </summary>
        internal unsafe void LoadFromStreamPersist(IStreamPersist StreamPersist) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try {
                if (((this.FGraphicHeader 
                            && (this.DataType == TFieldType.ftGraphic)) 
                            || (this.DataType == TFieldType.ftTypedBinary))) {
                    fd header;
                    header.Count = 1;
                    header.HType = 256;
                    header.Size = 0;
                    byte[] headerBytes = Db.GraphicHeaderToBytes(header);
                    stream.Write(headerBytes, sizeof(fd));
                    StreamPersist.SaveToStream(stream);
                    header.Size = ((int)((stream.Position - sizeof(fd))));
                    stream.Position = 0;
                    byte[] finalHeaderBytes = Db.GraphicHeaderToBytes(header);
                    stream.Write(finalHeaderBytes, sizeof(fd));
                }
                else {
                    StreamPersist.SaveToStream(stream);
                }
            }
            finally {
                stream.Free();
            }
        }
        
        internal void SaveToStrings(Borland.Vcl.TStrings Strings) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            try {
                Strings.LoadFromStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Reads a header only when the blob is at least header-sized. If Count, HType or Size
        /// differ from what LoadFromStreamPersist writes, the stream is rewound so the object loads
        /// the whole blob; otherwise loading starts just after the header.
        /// </summary>
        internal unsafe void SaveToStreamPersist(IStreamPersist StreamPersist) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            int totalSize;
            fd header;
            byte[] headerBytes = default(byte[]);
            try {
                totalSize = ((int)(stream.Size));
                if ((totalSize >= sizeof(fd))) {
                    headerBytes = new byte[sizeof(fd)];
                    stream.Read(ref headerBytes, sizeof(fd));
                    header = Db.BytesToGraphicHeader(headerBytes);
                    if ((((header.Count != 1) 
                                || (header.HType != 256)) 
                                || (header.Size != (totalSize - sizeof(fd))))) {
                        stream.Position = 0;
                    }
                }
                StreamPersist.LoadFromStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Casts the blob type straight to a field type, so SetFieldType's range check applies.
        /// </summary>
        internal void SetBlobType(TBlobType Value) {
            this.SetFieldType(((TFieldType)(Value)));
        }
        
        /// <summary>
        /// Setting true records the active record. Setting false leaves FModifiedRecord as it was,
        /// and GetModified ignores it while the flag is off.
        /// </summary>
        internal void SetModified(bool Value) {
            this.FModified = Value;
            if ((this.FModified == true)) {
                this.FModifiedRecord = this.DataSet.ActiveRecord;
            }
        }
        
        /// <summary>
        /// Returns false for null or for an object without IStreamPersist, and writes StreamPersist
        /// only when it returns true.
        /// </summary>
        internal bool SupportsStreamPersist([InAttribute()] System.MarshalByRefObject Persistent, ref IStreamPersist StreamPersist) {
            int supported = 0;
            if ((((Persistent == null) 
                        || ((((object)(Persistent)) is IStreamPersist) == false)))) {
                supported = 0;
            }
            else {
                supported = 1;
            }
            bool Result = (supported != 0);
            if ((Result == true)) {
                StreamPersist = ((IStreamPersist)(((object)(Persistent))));
            }
            return Result;
        }
        
        /// <summary>
        /// TStrings is tested before IStreamPersist, so a string list always goes through
        /// SaveToStrings; any other destination falls to the inherited AssignTo.
        /// </summary>
        protected internal override void AssignTo(System.MarshalByRefObject Dest) {
            IStreamPersist StreamPersist = null;
            if (((((object)(Dest)) is TStrings) == true)) {
                this.SaveToStrings((((object)(Dest)) as Borland.Vcl.TStrings));
            }
            else {
                if (this.SupportsStreamPersist(Dest, ref StreamPersist)) {
                    this.SaveToStreamPersist(StreamPersist);
                }
                else {
                    base.AssignTo(Dest);
                }
            }
        }
        
        protected internal override void FreeBuffers() {
            if ((this.FModified == true)) {
                this.DataSet.CloseBlob(this);
                this.FModified = false;
            }
        }
        
        /// <summary>
        /// Reads the whole blob into a byte array sized from the stream and converts it with
        /// StringOf; a negative size gives a zero-length array.
        /// </summary>
        protected internal override string GetAsString() {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            int size;
            string Result;
            byte[] b = default(byte[]);
            try {
                size = ((int)(stream.Size));
                b = new byte[((size < 0) 
                            ? 0
                            : size)];
                stream.ReadBuffer(b, size);
                Result = Borland.Delphi.Units.System.StringOf(b);
            }
            finally {
                stream.Free();
            }
            return Result;
        }
        
        [return: Variant]
        protected internal override object GetAsVariant() {
            object Result = VariantHelper.op_Implicit(this.GetAsString());
            return Result;
        }
        
        /// <summary>
        /// Each access opens and frees a read-mode stream only to report its Size.
        /// </summary>
        protected internal virtual int GetBlobSize() {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            try {
                int Result = ((int)(stream.Size));
                return Result;
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Example: a type name N becomes "(N)", and that text is upper-cased when the field holds
        /// a value.
        /// </summary>
        protected internal override string GetClassDesc() {
            string desc;
            string upperDesc;
            desc = SysUtils.Format("(%s)", new object[] {
                        Db.FieldTypeNames[((int)(((byte)(this.DataType))))]});
            if ((this.IsNull == false)) {
                if ((StrHelper.opEquality(desc, null) == false)) {
                    upperDesc = desc.ToUpper();
                }
                else {
                    upperDesc = "";
                }
                desc = upperDesc;
            }
            string Result = desc;
            return Result;
        }
        
        /// <summary>
        /// While the field is modified, the blob stream decides: an empty stream counts as null.
        /// Otherwise the inherited test is used.
        /// </summary>
        protected internal override bool GetIsNull() {
            bool Result;
            TStream stream;
            if ((this.Modified == true)) {
                stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
                try {
                    Result = (stream.Size == 0);
                }
                finally {
                    stream.Free();
                }
            }
            else {
                Result = base.GetIsNull();
            }
            return Result;
        }
        
        /// <summary>
        /// Takes the text from the inherited GetAsString, not from this class's override.
        /// </summary>
        protected internal override void GetText(ref string Text, bool DisplayText) {
            Text = base.GetAsString();
        }
        
        /// <summary>
        /// Converts with BytesOf and writes the bytes through a write-mode blob stream; a null
        /// array writes zero bytes.
        /// </summary>
        protected internal override void SetAsString([InAttribute()] string Value) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try {
                byte[] b;
                b = Borland.Delphi.Units.System.BytesOf(Value);
                stream.WriteBuffer(((byte[])(b)), ((int)(((b != null) 
                                    ? b.Length
                                    : 0))));
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Text cannot be assigned on a blob field, so the exception from AccessError is thrown.
        /// </summary>
        protected internal override void SetText([InAttribute()] string Value) {
            throw this.AccessError("Text");
        }
        
        protected internal override void SetVarValue([InAttribute()] [Variant] object Value) {
            this.SetAsString(VariantHelper.op_Implicit(Value));
        }
        
        /// <summary>
        /// Starts every blob field as ftBlob with the graphic header turned on.
        /// </summary>
        public TBlobField(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            this.SetDataType(TFieldType.ftBlob);
            this.FGraphicHeader = true;
        }
        
        /// <summary>
        /// Tests run in this order: another blob field, copied through its SaveToStream; then
        /// string lists; then IStreamPersist objects; and finally the inherited Assign.
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source) {
            IStreamPersist StreamPersist = null;
            if (((((object)(Source)) is TBlobField) == true)) {
                this.LoadFromBlob((((object)(Source)) as Borland.Vcl.TBlobField));
            }
            else {
                if (((((object)(Source)) is TStrings) == true)) {
                    this.LoadFromStrings((((object)(Source)) as Borland.Vcl.TStrings));
                }
                else {
                    if (this.SupportsStreamPersist(Source, ref StreamPersist)) {
                        this.LoadFromStreamPersist(StreamPersist);
                    }
                    else {
                        base.Assign(Source);
                    }
                }
            }
        }
        
        /// <summary>
        /// Clears the field by opening a write-mode blob stream and freeing it without writing
        /// anything.
        /// </summary>
        public override void Clear() {
            this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite).Free();
        }
        
        /// <summary>
        /// The file stream is freed in the finally block even when loading fails.
        /// </summary>
        public void LoadFromFile([InAttribute()] string FileName) {
            TStream stream = new TFileStream(FileName, 0);
            try {
                this.LoadFromStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Copies from the caller's stream into a new write-mode blob stream with a count of 0,
        /// which in TStream.CopyFrom means the whole source.
        /// </summary>
        public void LoadFromStream(TStream Stream) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try {
                stream.CopyFrom(Stream, 0);
            }
            finally {
                stream.Free();
            }
        }
        
        public void SaveToFile([InAttribute()] string FileName) {
            TStream stream = new TFileStream(FileName, 65535);
            try {
                this.SaveToStream(stream);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// The same copy in the other direction, from a read-mode blob stream into the caller's
        /// stream.
        /// </summary>
        public void SaveToStream(TStream Stream) {
            TStream stream = this.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            try {
                Stream.CopyFrom(stream, 0);
            }
            finally {
                stream.Free();
            }
        }
        
        /// <summary>
        /// Values outside ftBlob..ftOraClob are ignored without an error, leaving the data type
        /// unchanged.
        /// </summary>
        public override void SetFieldType(TFieldType Value) {
            if (((Value >= TFieldType.ftBlob) 
                        && (Value <= TFieldType.ftOraClob))) {
                this.SetDataType(Value);
            }
        }
        
        [BrowsableAttribute(false)]
        public int BlobSize {
            get {
                int Result = this.GetBlobSize();
                return Result;
            }
        }
        
        /// <summary>
        /// Setting true records the active record; reading gives true only while that record stays
        /// active.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool Modified {
            get {
                bool Result = this.GetModified();
                return Result;
            }
            set {
                this.SetModified(value);
            }
        }
        
        [BrowsableAttribute(false)]
        public string Value {
            get {
                string Result = this.GetAsString();
                return Result;
            }
            [param: InAttribute()]
            set {
                this.SetAsString(value);
            }
        }
        
        [BrowsableAttribute(false)]
        public bool Transliterate {
            get {
                bool Result = this.FTransliterate;
                return Result;
            }
            set {
                this.FTransliterate = value;
            }
        }
        
        [DefaultValueAttribute(((short)(15)))]
        [BrowsableAttribute(true)]
        public TBlobType BlobType {
            get {
                TBlobType Result = this.GetBlobType();
                return Result;
            }
            set {
                this.SetBlobType(value);
            }
        }
        
        [DefaultValueAttribute(((short)(-1)))]
        [BrowsableAttribute(true)]
        public bool GraphicHeader {
            get {
                bool Result = this.FGraphicHeader;
                return Result;
            }
            set {
                this.FGraphicHeader = value;
            }
        }
        
        [DefaultValueAttribute(0)]
        [BrowsableAttribute(true)]
        public int Size {
            get {
                int Result = base.Size;
                return Result;
            }
            set {
                base.Size = value;
            }
        }
        
        /// <summary>
        /// Forces the Db unit type's static constructor to run before this class is used.
        /// </summary>
        static TBlobField() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
