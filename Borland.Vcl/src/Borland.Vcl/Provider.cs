/*
 * Two classes work together to send data packets out and take updates back in. TBaseProvider
 * builds outgoing packets in CreateDataPacket, then lets an OnGetData handler edit them through a
 * reused TPacketDataSet before they are returned. It hands row requests and applied updates to a
 * resolver, which is created lazily by CheckResolver. Per-record hooks run through the
 * DoBeforeUpdateRecord and DoAfterUpdateRecord methods. TPacketDataSet is a client dataset over a
 * packet that keeps two extra record buffers (old and current values), so a delta row can expose
 * old, new and current values and report merge conflicts.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Member of Borland.Vcl.Provider
    /// </summary>
    [TUnitName("Borland.Vcl.Provider")]
    public class TBaseProvider : TCustomProvider {
        /// <summary>
        /// Holds a shared instance in boe, whose static constructor also runs TBaseProvider's class
        /// constructor. Its instance constructor records TBaseProvider's type handle and takes
        /// TCustomProvider.zi.bob as its parent, and its override constructs a TBaseProvider for a
        /// given owner.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class zl : TCustomProvider.zi {
            public static zl boe;
            static zl() {
                boe = new zl();
                RuntimeHelpers.RunClassConstructor(typeof(TBaseProvider).TypeHandle);
            }
            public zl() : base() {
                this.FInstanceTypeHandle = typeof(TBaseProvider).TypeHandle;
                this.FClassParent = TCustomProvider.zi.bob;
            }
            public override object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner) {
                object res = new TBaseProvider(AOwner);
                return res;
            }
        }
        
        /// <summary>
        /// Reused across InternalGetRecords calls. It is created on the first OnGetData dispatch,
        /// emptied after each one, and its null state decides whether metadata is requested.
        /// </summary>
        private TPacketDataSet FDataDS;
        
        private TUpdateMode FUpdateMode;
        
        private TCustomResolver FResolver;
        
        private TProviderDataEvent FOnGetData;
        
        private TProviderDataEvent FOnUpdateData;
        
        private TResolverErrorEvent FOnUpdateError;
        
        private TBeforeUpdateRecordEvent FBeforeUpdateRecord;
        
        private TAfterUpdateRecordEvent FAfterUpdateRecord;
        
        private TBeforeCommitEvent FBeforeCommit;
        
        private TProviderOptions FProviderOptions;
        
        /// <summary>
        /// Creates the resolver only on first need, so the row-request and apply-updates paths
        /// share one instance until Dispose releases it.
        /// </summary>
        protected internal void CheckResolver() {
            if ((this.FResolver == null)) {
                this.FResolver = this.CreateResolver();
            }
        }
        
        /// <summary>
        /// Returns null here, so CheckResolver leaves FResolver null unless an override supplies a
        /// resolver.
        /// </summary>
        protected internal virtual TCustomResolver CreateResolver() {
            TCustomResolver result = default(TCustomResolver);
            return result;
        }
        
        protected internal void FreeResolver() {
            this.FResolver.Free();
            this.FResolver = null;
        }
        
        /// <summary>
        /// The base version produces no rows: RecsOut becomes 0, overwriting the requested count
        /// that InternalGetRecords put there, and Data becomes a Null variant.
        /// </summary>
        protected internal virtual void CreateDataPacket(TGetRecordOptions PacketOpts, TProviderOptions ProvOpts, ref int RecsOut, [OleVariant] ref object Data) {
            RecsOut = 0;
            Data = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
        }
        
        protected internal virtual void DoBeforeCommit(TPacketDataSet Delta, int ErrorCount, int MaxErrors, [In()] [OleVariant()] object ReturnVar) {
            if ((this.FBeforeCommit != null)) {
                // Turning off change logging means edits the handler makes to Delta are not
                // recorded as further changes in its log.
                Delta.LogChanges = false;
                this.FBeforeCommit(this, Delta, ErrorCount, MaxErrors, ReturnVar);
            }
        }
        
        /// <summary>
        /// Data is both the input and output packet. It is replaced only when the handler actually
        /// changed something, so an untouched packet is returned as it came in.
        /// </summary>
        protected internal virtual void DoOnGetData([OleVariant()] ref object Data) {
            if ((this.get_OnGetData() != null)) {
                if ((this.FDataDS == null)) {
                    this.FDataDS = new TPacketDataSet(this);
                }
                else {
                    // After the first call the dataset already has its structure, so later packets
                    // are loaded and streamed without metadata.
                    this.FDataDS.StreamMetaData = false;
                }
                this.FDataDS.AppendData(Data, false);
                this.get_OnGetData()(this, this.FDataDS);
                // ChangeCount > 0 means the handler edited rows. Merging the log folds those edits
                // into the data before it is read back as the new packet.
                if ((this.FDataDS.ChangeCount > 0)) {
                    this.FDataDS.MergeChangeLog();
                    Data = this.FDataDS.Data;
                }
                // Clearing the rows afterwards lets the next call's AppendData start from an empty
                // dataset with the same structure.
                this.FDataDS.EmptyDataSet();
            }
        }
        
        protected internal void DoOnUpdateData(TPacketDataSet Delta) {
            if ((this.FOnUpdateData != null)) {
                Delta.LogChanges = false;
                this.FOnUpdateData(this, Delta);
            }
        }
        
        protected internal virtual void DoBeforeUpdateRecord(TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind, ref bool Applied) {
            if ((this.FBeforeUpdateRecord != null)) {
                this.FBeforeUpdateRecord(this, SourceDS, DeltaDS, UpdateKind, ref Applied);
            }
        }
        
        protected internal virtual void DoAfterUpdateRecord(TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind) {
            if ((this.FAfterUpdateRecord != null)) {
                this.FAfterUpdateRecord(this, SourceDS, DeltaDS, UpdateKind);
            }
        }
        
        protected internal virtual void LocateRecord(TDataSet Source, TDataSet Delta) {
        }
        
        protected internal virtual void UpdateRecord(TDataSet Source, TDataSet Delta, bool BlobsOnly, bool KeyOnly) {
        }
        
        protected internal virtual void FetchDetails(TDataSet Source, TDataSet Delta) {
        }
        
        /// <summary>
        /// Forwards the request to the resolver, creating it first if needed.
        /// </summary>
        [return: OleVariant()]
        protected internal override object InternalRowRequest([In()] [OleVariant()] object Row, TFetchOptions RequestType) {
            this.CheckResolver();
            object result = this.Resolver.RowRequest(Row, RequestType);
            return result;
        }
        
        [return: OleVariant()]
        protected internal override object InternalApplyUpdates([In()] [OleVariant()] object Delta, int MaxErrors, out int ErrorCount) {
            // A read-only provider refuses any delta before a resolver is created. It raises a
            // database error with the read-only provider message.
            if (((this.Options & TProviderOptions.poReadOnly) 
                        != 0)) {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bqm(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SReadOnlyProvider"), null);
            }
            this.CheckResolver();
            object result = this.Resolver.ApplyUpdates(Delta, MaxErrors, out ErrorCount);
            return result;
        }
        
        [return: OleVariant()]
        protected internal override object InternalGetRecords(int Count, out int RecsOut, TGetRecordOptions Options, [In()] string CommandText, [OleVariant()] ref object Params) {
            // Metadata is forced when no records are requested, or when an OnGetData handler
            // exists but FDataDS has not been built yet, because the first packet must describe
            // the fields. Example: Count = 0 gives Options | grMetaData.
            if (((Count == 0) 
                        || ((this.FOnGetData != null) && (this.FDataDS == null)))) {
                Options = (Options | TGetRecordOptions.grMetaData);
            }
            // The requested count goes in through RecsOut, and CreateDataPacket reports the number
            // actually produced back through it.
            RecsOut = Count;
            object result = default(object);
            this.CreateDataPacket(Options, this.Options, ref RecsOut, ref result);
            this.DoOnGetData(ref result);
            return result;
        }
        
        protected internal TPacketDataSet PacketDataSet {
            get {
                TPacketDataSet result = this.FDataDS;
                return result;
            }
            set {
                this.FDataDS = value;
            }
        }
        
        public TBaseProvider(global::System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            // New providers start with only the quote-character option set.
            this.FProviderOptions = TProviderOptions.poUseQuoteChar;
        }
        
        public override void Dispose() {
            // The Disposed_ flag makes repeat calls do nothing. FreeAndNil needs a ref object, so
            // the resolver goes through a local and the nulled result is cast back into FResolver.
            if (!this.Disposed_) {
                object ResolverObject = ((object)(this.FResolver));
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref ResolverObject);
                this.FResolver = ResolverObject as TCustomResolver;
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        
        [Browsable(false)]
        public TCustomResolver Resolver {
            get {
                TCustomResolver result = this.FResolver;
                return result;
            }
        }
        
        [Browsable(false)]
        public TProviderOptions Options {
            get {
                TProviderOptions result = this.FProviderOptions;
                return result;
            }
            set {
                this.FProviderOptions = value;
            }
        }
        
        [Browsable(false)]
        public TUpdateMode UpdateMode {
            get {
                TUpdateMode result = this.FUpdateMode;
                return result;
            }
            set {
                this.FUpdateMode = value;
            }
        }
        
        /// <summary>
        /// These accessors only hide the inherited members and delegate to them. Synchronized makes
        /// each call lock on this provider instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDataRequestEvent get_OnDataRequest() {
            TDataRequestEvent result = base.get_OnDataRequest();
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDataRequest(TDataRequestEvent Value) {
            base.set_OnDataRequest(Value);
        }
        
        [Browsable(false)]
        public new event TDataRequestEvent OnDataRequest {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDataRequest += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDataRequest -= value;
            }
        }
        
        /// <summary>
        /// Each event below stores a single delegate rather than a multicast list, and access goes
        /// through synchronized get_/set_ methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TProviderDataEvent get_OnGetData() {
            TProviderDataEvent result = this.FOnGetData;
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetData(TProviderDataEvent Value) {
            this.FOnGetData = Value;
        }
        
        [Browsable(false)]
        public event TProviderDataEvent OnGetData {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                // Adding a handler replaces any previous one instead of chaining to it.
                this.set_OnGetData(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                // Removal clears the field only when the given delegate equals the current one.
                // Any other value leaves it unchanged.
                if ((this.get_OnGetData() == value)) {
                    this.set_OnGetData(((TProviderDataEvent)(null)));
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TProviderDataEvent get_OnUpdateData() {
            TProviderDataEvent result = this.FOnUpdateData;
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnUpdateData(TProviderDataEvent Value) {
            this.FOnUpdateData = Value;
        }
        
        [Browsable(false)]
        public event TProviderDataEvent OnUpdateData {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_OnUpdateData(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_OnUpdateData() == value)) {
                    this.set_OnUpdateData(((TProviderDataEvent)(null)));
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TResolverErrorEvent get_OnUpdateError() {
            TResolverErrorEvent result = this.FOnUpdateError;
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnUpdateError(TResolverErrorEvent Value) {
            this.FOnUpdateError = Value;
        }
        
        [Browsable(false)]
        public event TResolverErrorEvent OnUpdateError {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_OnUpdateError(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_OnUpdateError() == value)) {
                    this.set_OnUpdateError(((TResolverErrorEvent)(null)));
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TBeforeUpdateRecordEvent get_BeforeUpdateRecord() {
            TBeforeUpdateRecordEvent result = this.FBeforeUpdateRecord;
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_BeforeUpdateRecord(TBeforeUpdateRecordEvent Value) {
            this.FBeforeUpdateRecord = Value;
        }
        
        [Browsable(false)]
        public event TBeforeUpdateRecordEvent BeforeUpdateRecord {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_BeforeUpdateRecord(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_BeforeUpdateRecord() == value)) {
                    this.set_BeforeUpdateRecord(((TBeforeUpdateRecordEvent)(null)));
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TAfterUpdateRecordEvent get_AfterUpdateRecord() {
            TAfterUpdateRecordEvent result = this.FAfterUpdateRecord;
            return result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_AfterUpdateRecord(TAfterUpdateRecordEvent Value) {
            this.FAfterUpdateRecord = Value;
        }
        
        [Browsable(false)]
        public event TAfterUpdateRecordEvent AfterUpdateRecord {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterUpdateRecord(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterUpdateRecord() == value)) {
                    this.set_AfterUpdateRecord(((TAfterUpdateRecordEvent)(null)));
                }
            }
        }
        
        /// <summary>
        /// Forces the Provider unit's class constructor to run before this type is used.
        /// </summary>
        static TBaseProvider() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
        }
    }
    
    /// <summary>
    /// Member of Borland.Vcl.Provider
    /// </summary>
    [TUnitName("Borland.Vcl.Provider")]
    public class TPacketDataSet : TCustomClientDataSet {
        /// <summary>
        /// Holds a shared instance in bof, whose static constructor also runs TPacketDataSet's
        /// class constructor. Its instance constructor records TPacketDataSet's type handle with
        /// TCustomClientDataSet.ym.bnf as parent, and its override builds a TPacketDataSet for an
        /// owner.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class zm : TCustomClientDataSet.ym {
            public static zm bof;
            static zm() {
                bof = new zm();
                RuntimeHelpers.RunClassConstructor(typeof(TPacketDataSet).TypeHandle);
            }
            public zm() : base() {
                this.FInstanceTypeHandle = typeof(TPacketDataSet).TypeHandle;
                this.FClassParent = TCustomClientDataSet.ym.bnf;
            }
            public override object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner) {
                object res = new TPacketDataSet(AOwner);
                return res;
            }
        }
        
        /// <summary>
        /// Unmanaged record buffers owned by this dataset. They are allocated in InternalOpen and
        /// freed in InternalClose, and serve as the old-value and current-value views of the active
        /// delta row.
        /// </summary>
        private IntPtr FOldRecBuf;
        
        private IntPtr FCurRecBuf;
        
        /// <summary>
        /// Non-zero only while current values are present. It points into FCurRecBuf, and
        /// HasCurValues tests it.
        /// </summary>
        private IntPtr FCurValues;
        
        private bool FUseCurValues;
        
        private bool FWritingCurValues;
        
        private bool FNewValuesModified;
        
        /// <summary>
        /// Reads the property through a 4-byte unmanaged buffer and reports whether the value is
        /// non-zero. The finally block frees the buffer even if GetProp throws.
        /// </summary>
        private bool GetStreamMetaData() {
            bool result;
            IntPtr ptr;
            ptr = Marshal.AllocHGlobal(4);
            try {
                this.DSBase.GetProp(DSProp.dspropDONTINCLMETADATA, ptr);
                result = (Marshal.ReadInt32(ptr) != 0);
            }
            finally {
                Marshal.FreeHGlobal(ptr);
            }
            return result;
        }
        
        private void SetStreamMetaData(bool Value) {
            // The stored flag is the inverse of the argument: Value = true writes 0 and Value =
            // false writes 1.
            this.DSBase.SetProp(DSProp.dspropDONTINCLMETADATA, ((uint)((!Value ? 1 : 0))));
        }
        
        /// <summary>
        /// Entering the writing mode points FCurValues at FCurRecBuf and blanks it, so later
        /// SetFieldData calls fill a fresh current-values record. Leaving it re-binds the alternate
        /// buffers to the active row.
        /// </summary>
        private void SetWritingCurValues([In()] bool Value) {
            if (Value) {
                this.FCurValues = this.FCurRecBuf;
                this.InitRecord(this.FCurValues);
            }
            else {
                this.InitAltRecBuffers(true);
            }
            this.FWritingCurValues = Value;
        }
        
        protected internal override void DataEvent(TDataEvent Event, object Info) {
            // Events whose ordinal falls in the half-open range from deDataSetChange up to, but
            // not including, deLayoutChange drop the new-value flag and the current values before
            // the base class handles the event.
            if (((((byte)(Event)) 
                        >= ((byte)(TDataEvent.deDataSetChange)) 
                        && (((byte)(Event)) 
                        < ((byte)(TDataEvent.deLayoutChange)))))) {
                this.FNewValuesModified = false;
                this.FCurValues = IntPtr.Zero;
            }
            base.DataEvent(Event, Info);
        }
        
        [return: Variant()]
        protected internal override object GetStateFieldValue(TDataSetState State, TField Field) {
            object result;
            // With UseCurValues on, an old-value read is served from the current-values record
            // when that record exists. A clear result falls through to the real old value.
            if ((this.FUseCurValues 
                        && ((State == TDataSetState.dsOldValue) && this.HasCurValues()))) {
                result = base.GetStateFieldValue(TDataSetState.dsCurValue, Field);
                if (!Borland.Vcl.Units.Variants.VarIsClear(result)) {
                    return result;
                }
            }
            result = base.GetStateFieldValue(State, Field);
            return result;
        }
        
        protected internal override void InternalClose() {
            // The base close runs first, then the two extra buffers are released.
            base.InternalClose();
            this.FreeRecordBuffer(ref this.FOldRecBuf);
            this.FreeRecordBuffer(ref this.FCurRecBuf);
        }
        
        protected internal override void InternalOpen() {
            // The extra buffers are allocated after the base open so they match the opened record
            // layout.
            base.InternalOpen();
            this.FOldRecBuf = this.AllocRecordBuffer();
            this.FCurRecBuf = this.AllocRecordBuffer();
            uint Semantics;
            {
                IntPtr ptr = Marshal.AllocHGlobal(4);
                try {
                    this.DSBase.GetProp(DSProp.dspropMD_SEMANTICS, ptr);
                    // Keeps the existing semantics bits and adds bit 8. Example: a stored 3 is
                    // written back as 11.
                    Semantics = ((uint)(Marshal.ReadInt32(ptr) | 8));
                }
                finally {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            this.DSBase.SetProp(DSProp.dspropMD_SEMANTICS, Semantics);
        }
        
        protected internal override void InternalInitRecord(IntPtr Buffer) {
            int Loop;
            base.InternalInitRecord(Buffer);
            // Field numbers here are 1-based, so the loop covers 1..FieldCount. Example: with
            // FieldCount = 3, Limit is 4 and fields 1, 2 and 3 are blanked.
            if ((this.FieldCount != 0)) {
                int FirstIndex = 1;
                int Limit = this.FieldCount + 1;
                Loop = FirstIndex;
                if ((Loop != Limit)) {
                    do {
                        this.DSBase.PutBlank(Buffer, 0, ((uint)(Loop)), ((uint)(2)));
                        Loop = Loop + 1;
                    }
                    while ((Loop != Limit));
                }
            }
        }
        
        protected internal override void SetFieldData(TField Field, IntPtr Buffer) {
            // Any write made in the new-value state sets NewValuesModified, which stays set until
            // a data event clears it.
            if ((this.State == TDataSetState.dsNewValue)) {
                this.FNewValuesModified = true;
            }
            if (this.FWritingCurValues) {
                // In the current-values mode the value goes into FCurRecBuf by field number
                // instead of the active record. Check turns a failing result code into an
                // exception.
                this.Check(this.DSCursor.PutField(this.FCurRecBuf, ((uint)(Field.FieldNo)), Buffer));
            }
            else {
                base.SetFieldData(Field, Buffer);
            }
        }
        
        protected internal override void SetStateFieldValue(TDataSetState State, TField Field, [In()] [Variant()] object Value) {
            // Assigning a clear (unassigned) variant as a new value blanks that field in the
            // active buffer instead of storing a value.
            if (((State == TDataSetState.dsNewValue) 
                        && Borland.Vcl.Units.Variants.VarIsClear(Value))) {
                this.DSBase.PutBlank(this.ActiveBuffer(), 0, ((uint)(Field.FieldNo)), ((uint)(2)));
            }
            else {
                base.SetStateFieldValue(State, Field, Value);
            }
        }
        
        protected internal bool WritingCurValues {
            get {
                bool result = this.FWritingCurValues;
                return result;
            }
            [param: In()]
            set {
                this.SetWritingCurValues(value);
            }
        }
        
        public TPacketDataSet(global::System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            // Records are never fetched on demand, so all data comes from the packet.
            this.FetchOnDemand = false;
        }
        
        /// <summary>
        /// Runs in the current-values mode, so F.Assign writes into FCurRecBuf through
        /// SetFieldData. The finally block leaves that mode even if an assignment throws.
        /// </summary>
        public void AssignCurValues(TDataSet Source) {
            this.WritingCurValues = true;
            try {
                TField F;
                TField DF;
                int FirstIndex = 0;
                int Limit = this.FieldCount;
                int Loop = FirstIndex;
                if ((Loop < Limit)) {
                    do {
                        F = this.Fields[Loop];
                        DF = Source.FindField(F.FieldName);
                        if (((DF != null) 
                                    && !(Borland.Delphi.Units.System.bqx(F) as TField.uu).IsBlob())) {
                            TFieldType FieldType = F.DataType;
                            byte TypeOrd = ((byte)(FieldType));
                            // Only field types whose ordinal lies below ftBytes, or at or above
                            // ftAutoInc, are compared and copied.
                            if (((TypeOrd < ((byte)(TFieldType.ftBytes))) 
                                        || (TypeOrd 
                                        >= ((byte)(TFieldType.ftAutoInc))))) {
                                // A source value is recorded only where it differs from the old
                                // value and the new value is clear or differs too. Example: old 5,
                                // source 7, new 7 gives no copy; old 5, source 7, new clear copies
                                // 7.
                                if (VariantHelper.op_Inequality(F.OldValue, DF.Value)) {
                                    object NewValue = F.NewValue;
                                    if ((Borland.Vcl.Units.Variants.VarIsClear(F.NewValue) 
                                                || VariantHelper.op_Inequality(NewValue, DF.Value))) {
                                        F.Assign(DF);
                                    }
                                }
                            }
                        }
                        Loop = Loop + 1;
                    }
                    while ((Loop != Limit));
                }
            }
            finally {
                this.WritingCurValues = false;
            }
        }
        
        public void AssignCurValues([In()] [Variant()] object CurValues) {
            this.WritingCurValues = true;
            try {
                int FieldIndex;
                object V = default(object);
                // A Null variant or an empty array means there are no current values. FCurValues
                // is reset, so HasCurValues returns false.
                if ((Borland.Vcl.Units.Variants.VarIsNull(CurValues) || (Borland.Vcl.Units.Variants.VarIsArray(CurValues) && ((CurValues as global::System.Array).Length == 0)))) {
                    this.FCurValues = IntPtr.Zero;
                }
                else {
                    int H = Borland.Vcl.Units.Variants.VarArrayHighBound(CurValues, 1);
                    int L = Borland.Vcl.Units.Variants.VarArrayLowBound(CurValues, 1);
                    TField F;
                    FieldIndex = L;
                    if ((FieldIndex <= H)) {
                        // The bounds are inclusive, so H is raised by one to act as the exclusive
                        // stop for the != loop. Example: bounds 0..2 visit 0, 1 and 2.
                        H = H + 1;
                        do {
                            // An element that is itself an array is read as a (name, value) pair:
                            // item 0 names the field and item 1 holds the value. Any other element
                            // is a value for the field at the same position.
                            if (Borland.Vcl.Units.Variants.VarIsArray(VariantHelper.get_Items(CurValues, new int[] {
                                        FieldIndex}))) {
                                V = VariantHelper.get_Items(VariantHelper.get_Items(CurValues, new int[] {
                                            FieldIndex}), new int[] {
                                            1});
                                F = this.FieldByName(VariantHelper.op_Implicit(VariantHelper.get_Items(VariantHelper.get_Items(CurValues, new int[] {
                                                                FieldIndex}), new int[] {
                                                                0})));
                            }
                            else {
                                V = VariantHelper.get_Items(CurValues, new int[] {
                                            FieldIndex});
                                F = this.Fields[FieldIndex];
                            }
                            // Clear values, and values equal to the field's old value, are not
                            // written.
                            if ((!Borland.Vcl.Units.Variants.VarIsClear(V) 
                                        && VariantHelper.op_Inequality(F.OldValue, V))) {
                                F.Value = V;
                            }
                            FieldIndex = FieldIndex + 1;
                        }
                        while ((FieldIndex != H));
                    }
                }
            }
            finally {
                this.WritingCurValues = false;
            }
        }
        
        public void CreateFromDelta(TPacketDataSet Source) {
            IDSBase Dest = default(IDSBase);
            // Clones the source's underlying dataset with the shown arguments and raises through
            // Check on failure. This dataset then takes over the clone and opens on it.
            Source.Check(Source.DSBase.Clone(2, ((Borland.Delphi.LongBool)(-1)), ((Borland.Delphi.LongBool)(0)), ref Dest));
            this.DSBase = Dest;
            this.Open();
        }
        
        public bool HasCurValues() {
            bool result = (this.FCurValues != IntPtr.Zero);
            return result;
        }
        
        /// <summary>
        /// Reports a conflict at the first field whose current and new values are both non-clear
        /// and unequal. Example: current 10 and new 12 give true; current clear or new clear on
        /// every field gives false.
        /// </summary>
        public bool HasMergeConflicts() {
            bool result;
            object OldData;
            object NewData;
            TField F;
            int FirstIndex = 0;
            int Limit = this.FieldCount;
            int Loop = FirstIndex;
            result = false;
            if ((Loop < Limit)) {
                do {
                    F = this.Fields[Loop];
                    OldData = F.CurValue;
                    if (!Borland.Vcl.Units.Variants.VarIsClear(OldData)) {
                        NewData = F.NewValue;
                        if ((!Borland.Vcl.Units.Variants.VarIsClear(NewData) 
                                    && !VariantHelper.op_Equality(OldData, NewData))) {
                            result = true;
                            break;
                        }
                    }
                    Loop = Loop + 1;
                }
                while ((Loop != Limit));
            }
            return result;
        }
        
        public void InitAltRecBuffers([DefaultParameterValue(true)] bool CheckModified) {
            TUpdateStatus UpdateStatus;
            int FCurRecNo;
            UpdateStatus = this.UpdateStatus();
            // Unmodified and deleted rows are copied into FOldRecBuf so their original values are
            // available as old values.
            if (((UpdateStatus == TUpdateStatus.usUnmodified) 
                        || (UpdateStatus == TUpdateStatus.usDeleted))) {
                this.GetCurrentRecord(this.FOldRecBuf);
            }
            // For an unmodified row the cursor steps to the next record. It stays there only if
            // that record is usModified, and otherwise returns to the saved RecNo.
            if ((CheckModified 
                        && (this.UpdateStatus() == TUpdateStatus.usUnmodified))) {
                FCurRecNo = this.RecNo;
                this.Next();
                if ((this.UpdateStatus() != TUpdateStatus.usModified)) {
                    this.RecNo = FCurRecNo;
                }
            }
            // An inserted row has no earlier version, so the active buffer serves as both old and
            // new values. Other rows use FOldRecBuf as the old buffer. FCurRecBuf is always the
            // current-values buffer.
            if ((this.UpdateStatus() == TUpdateStatus.usInserted)) {
                this.SetAltRecBuffers(this.ActiveBuffer(), this.ActiveBuffer(), this.FCurRecBuf);
            }
            else {
                this.SetAltRecBuffers(this.FOldRecBuf, this.ActiveBuffer(), this.FCurRecBuf);
            }
        }
        
        public TUpdateKind UpdateKind() {
            TUpdateKind result;
            switch (this.UpdateStatus()) {
                case TUpdateStatus.usInserted:
                    result = TUpdateKind.ukInsert;
                    break;
                case TUpdateStatus.usDeleted:
                    result = TUpdateKind.ukDelete;
                    break;
                // Any status other than inserted or deleted, including unmodified, is reported as
                // ukModify.
                default:
                    result = TUpdateKind.ukModify;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Set by any write in the new-value state and cleared by the data events handled in
        /// DataEvent.
        /// </summary>
        [Browsable(false)]
        public bool NewValuesModified {
            get {
                bool result = this.FNewValuesModified;
                return result;
            }
        }
        
        /// <summary>
        /// Goes through the dspropDONTINCLMETADATA property rather than a field, so the value lives
        /// in the underlying dataset.
        /// </summary>
        [Browsable(false)]
        public bool StreamMetaData {
            get {
                bool result = this.GetStreamMetaData();
                return result;
            }
            set {
                this.SetStreamMetaData(value);
            }
        }
        
        /// <summary>
        /// When true, old-value reads prefer current values. See GetStateFieldValue.
        /// </summary>
        [Browsable(false)]
        public bool UseCurValues {
            get {
                bool result = this.FUseCurValues;
                return result;
            }
            set {
                this.FUseCurValues = value;
            }
        }
        
        /// <summary>
        /// Forces the Provider unit's class constructor to run before this type is used.
        /// </summary>
        static TPacketDataSet() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
        }
    }
}
