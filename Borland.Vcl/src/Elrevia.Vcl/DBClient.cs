/*
 * Implements the public operations of a client data set whose records live in a native store
 * reached through DSBase and navigated through DSCursor. CreateDataSet builds that store from
 * field and index definitions: it counts nested field definitions, encodes them depth-first into
 * one descriptor array and marshals the array to native memory. CloneCursor instead shares another
 * data set's store. Searching and ranges use key buffers that SetKey, EditKey, FindKey and
 * SetRange fill and that GotoKey and GotoNearest read. Change-log operations act on the store and
 * then call Resync so the visible buffers match, and many native status codes pass through Check.
 */
namespace Elrevia.Vcl {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.Units;

    public partial class TCustomClientDataSet:TDataSet {

        /// <summary>
        /// Requires an inactive data set. It takes field definitions from the fields and counts
        /// them, including nested children. It then encodes them into one descriptor array, creates
        /// the native store, adds field attributes and indexes, and opens. For example, two
        /// top-level definitions where the second has three children give a count of 5.
        /// </summary>
        public void CreateDataSet() {
            int midl;
            DSFLDDesc[] flddescs = default(DSFLDDesc[]);
            IntPtr flddescsptr;
            DSFLDDesc[] tarray; int tindex;

            CheckInactive();
            this.InitFieldDefsFromFields();
            midl = 0;
            // Counts every definition at every nesting level. A count of zero leaves nothing to
            // build a store from, so a database error is raised.
            Elrevia.Vcl.TCustomClientDataSet.CountFieldDefs(this.FieldDefs, ref midl);
            if (midl == 0) Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SCannotCreateDataSet"), null);
            tarray = flddescs;
            {
                // Works like a dynamic-array resize. It allocates exactly midl descriptors, clamps
                // a negative length to zero, and copies at most midl entries from the previous
                // array when there was one.
                int newLength = midl;
                if (newLength < 0) newLength = 0;
                flddescs = new DSFLDDesc[newLength]; var flddescs2 = flddescs;
                if (midl > 0 && tarray != null) {
                    int copylength;
                    if ((copylength = tarray.Length) > midl) copylength = midl;
                    if (copylength > 0) Array.Copy(tarray, flddescs2, copylength);
                }
            }
            // DescNo starts at zero and EncodeFieldDescs advances it once per descriptor written.
            // It visits the same definitions that CountFieldDefs counted, so it ends at midl.
            tindex = 0;
            Elrevia.Vcl.TCustomClientDataSet.EncodeFieldDescs(this, this.FieldDefs, flddescs, ref tindex);
            this.DSBase = this.CreateDSBase();
            try {
              // The descriptors are copied into an unmanaged buffer for the native Create call.
              // The inner finally frees that buffer whether Create succeeds or throws.
              flddescsptr = Elrevia.Vcl.Units.WinUtils.ArrayToNativeBuf(flddescs, IntPtr.Zero);
              try {
                this.Check(this.DSBase.Create((uint)midl, flddescsptr, this.Name));
              } finally {
                Marshal.FreeHGlobal(flddescsptr);
              }
              // Field attributes and index definitions are written into the native store, so they
              // run only after Create has built it.
              Elrevia.Vcl.TCustomClientDataSet.EncodeFieldAttrs(this);

              Elrevia.Vcl.TCustomClientDataSet.EncodeIndexDescs(this);
            } catch (Exception E) {
              // On any failure the plain exception, or the object a RuntimeWrappedException wraps,
              // is recorded as the current exception. The partly built store and the clone source
              // are dropped, and the exception is rethrown.
              object o = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
              Elrevia.Delphi.Units.System.CurrentException = o;
              DSBase = null;
              this.FCloneSource = null;
              throw;
            }
            // The data set is opened only after the store, its attributes and its indexes are all
            // in place.
            this.Open();
        }

        /// <summary>
        /// Makes this data set a second cursor over Source's native store, so both work on the same
        /// records, and Source must be active. Reset clears the filter, index, master link,
        /// read-only and provider settings. Without Reset, those settings are copied from Source
        /// unless KeepSettings is true, in which case this set keeps its own.
        /// </summary>
        public virtual void CloneCursor(Elrevia.Vcl.TCustomClientDataSet Source, bool Reset, [DefaultParameterValue(false)] bool KeepSettings) {
            Source.CheckActive();
            this.Close();
            this.DSBase = Source.DSBase;
            // Source's cursor is brought into line with its active record before the store starts
            // being shared.
            Source.UpdateCursorPos();
            this.FCloneSource = Source;
            this.FParentDataSet = Source.FParentDataSet;
            if (Reset) {
                this.Filtered = false;
                this.Filter = "";
                this.set_OnFilterRecord(null);
                this.IndexName = "";
                this.MasterSource = null;
                this.MasterFields = "";
                this.ReadOnly = false;
                this.RemoteServer = null;
                this.ProviderName = "";
                this.AppServer = null;
            } else if (!KeepSettings) {
                this.Filter = Source.Filter;
                this.set_OnFilterRecord(Source.get_OnFilterRecord());
                this.FilterOptions = Source.FilterOptions;
                this.Filtered = Source.Filtered;
                // A named index wins. Index field names are copied only when Source has no index
                // name.
                if (!string.IsNullOrEmpty(Source.IndexName))
                    this.IndexName = Source.IndexName;
                else
                    this.IndexFieldNames = Source.IndexFieldNames;
                this.MasterSource = Source.MasterSource;
                this.MasterFields = Source.MasterFields;
                this.ReadOnly = Source.ReadOnly;
                this.RemoteServer = Source.RemoteServer;
                this.ProviderName = Source.ProviderName;
                // AppServer is copied only when Source has one, as reported by HasAppServer.
                if (Source.HasAppServer) this.AppServer = Source.AppServer;
            }
            this.Open();
            // After opening with Reset, any expression or function filter that Source registered
            // is dropped from this cursor, and the buffers are refreshed.
            if (Reset) {
                if (Source.ExprFilter != IntPtr.Zero)
                    this.DSCursor.DropFilter(Source.ExprFilter);
                if (Source.FuncFilter != IntPtr.Zero)
                    this.DSCursor.DropFilter(Source.FuncFilter);
                this.Resync(default(TResyncMode));
            }
            // Both data sets set their notify callbacks again once the store is shared.
            this.SetNotifyCallback();
            Source.SetNotifyCallback();
        }

        /// <summary>
        /// A table indexed by whether each bookmark is null gives the answer directly. The value 2
        /// means neither shortcut applies, so the native cursor compares the two. A native result
        /// that is still 2 is returned as 0, meaning equal.
        /// </summary>
        public override int CompareBookmarks([In] IntPtr Bookmark1, [In] IntPtr Bookmark2) {
            int result = BookmarkRetCodeTable.RetCodes[(Bookmark1 == IntPtr.Zero ? 1 : 0), (Bookmark2 == IntPtr.Zero ? 1 : 0)];
            if (result == 2) {
                this.Check(this.DSCursor.CompareBookMarks(Bookmark1, Bookmark2, ref result));
                if (result == 2) result = 0;
            }
            return result;
        }

        /// <summary>
        /// True while at least one DisableConstraints call has not yet been balanced by
        /// EnableConstraints.
        /// </summary>
        public bool ConstraintsDisabled() {
            bool result = this.FConstDisableCount > 0;
            return result;
        }

        [return: OleVariant]
        public virtual object DataRequest([OleVariant] object Data) {
            object result = this.AppServer.AS_DataRequest(this.ProviderName, Data);
            return result;
        }

        /// <summary>
        /// Must be in browse mode. If Name matches the current index name, the current index is
        /// cleared before the native index is removed. The name goes to the store as an ANSI string
        /// in unmanaged memory, which is freed in finally. Afterwards IndexDefs is marked as out of
        /// date.
        /// </summary>
        public void DeleteIndex([In] string Name) {
            int indexopts;
            string tempstr;
            IntPtr tempstr2;

            this.CheckBrowseMode();
            // WideCompareText returns 0 for a case-insensitive match, e.g. "ByName" against
            // "BYNAME".
            indexopts = Elrevia.Vcl.Units.SysUtils.WideCompareText(Name, this.IndexName);
            if (indexopts == 0) this.IndexName = "";
            tempstr = Name;
            tempstr2 = Marshal.StringToHGlobalAnsi(tempstr);
            try {
                this.Check(this.DSBase.RemoveIndex(tempstr2));
            } finally {
                Marshal.FreeHGlobal(tempstr2);
            }
            this.IndexDefs.Updated = false;
        }

        /// <summary>
        /// Nesting counter: only the call that starts at zero sets the native constraints-disabled
        /// property. Later calls just count. For example, two Disable calls followed by one Enable
        /// leave constraints disabled with the count at 1.
        /// </summary>
        public void DisableConstraints() {
            if (this.FConstDisableCount == 0) this.Check(this.DSBase.SetProp(DSProp.dspropCONSTRAINTS_DISABLED, 1));
            this.FConstDisableCount++;
        }

        /// <summary>
        /// An Enable call at count zero does nothing. The native property is cleared only when the
        /// count falls back to zero.
        /// </summary>
        public void EnableConstraints() {
            if (this.FConstDisableCount != 0) {
                this.FConstDisableCount--;
                if (this.FConstDisableCount == 0) this.Check(this.DSBase.SetProp(DSProp.dspropCONSTRAINTS_DISABLED, 0));
            }
        }

        /// <summary>
        /// EditKey, EditRangeStart and EditRangeEnd pass false for the same key buffers that
        /// SetKey, SetRangeStart and SetRangeEnd pass true for.
        /// </summary>
        public void EditKey() {
            this.SetKeyBuffer(TKeyIndex.kiLookup, false);
        }

        public void EditRangeEnd() {
            this.SetKeyBuffer(TKeyIndex.kiRangeEnd, false);
        }

        public void EditRangeStart() {
            this.SetKeyBuffer(TKeyIndex.kiRangeStart, false);
        }

        /// <summary>
        /// Must be in browse mode. It resets the native store and marks its data as changed. It
        /// sets ProviderEOF, so GetNextPacket afterwards returns 0 without fetching. Finally it
        /// refreshes the buffers and initialises the active record buffer.
        /// </summary>
        public virtual void EmptyDataSet() {
            this.CheckBrowseMode();
            this.Check(this.DSBase.Reset());
            this.DSBase.SetProp(DSProp.dspropDATAHASCHANGED, 1);
            this.ProviderEOF = true;
            this.Resync(default(TResyncMode));
            this.InitRecord(this.ActiveBuffer());
        }

        public virtual void Execute() {
            // Packs every parameter, whatever its direction, and hands the packed result to
            // DoExecute.
            this.DoExecute(Elrevia.Vcl.Units.DBClient.PackageParams(this.Params, TParamTypes.ptUnknown | TParamTypes.ptInput |
                TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult));
        }

        public void FetchBlobs() {
            // FetchBlobs and FetchDetails each call InternalFetch with a single fetch option and
            // do no resync.
            this.InternalFetch(TFetchOptions.foBlobs);
        }

        public void FetchDetails() {
            this.InternalFetch(TFetchOptions.foDetails);
        }

        public void RefreshRecord() {
            // Unlike the other fetches, the current record is fetched again and then the buffers
            // are resynced so they show the fetched values.
            this.InternalFetch(TFetchOptions.foRecord);
            this.Resync(default(TResyncMode));
        }

        public void FetchParams() {
            // OwnerData starts unassigned and is passed by reference to the before hook, the
            // provider call and the after hook, in that order. Each stage therefore sees what the
            // previous one left in it.
            object OwnerData = default(object); // Variant

            this.DoBeforeGetParams(ref OwnerData);
            Elrevia.Vcl.Units.DBClient.UnpackParams(this.AppServer.AS_GetParams(this.ProviderName, ref OwnerData), this.Params);
            this.DoAfterGetParams(ref OwnerData);
        }

        /// <summary>
        /// Must be in browse mode. Fills the lookup key buffer from KeyValues and runs an exact
        /// search through GotoKey. The result is GotoKey's success flag.
        /// </summary>
        public virtual bool FindKey([In] params object[] KeyValues) {
            this.CheckBrowseMode();
            this.SetKeyFields(TKeyIndex.kiLookup, KeyValues);
            bool result = this.GotoKey();
            return result;
        }

        /// <summary>
        /// Uses the same key setup as FindKey but moves through GotoNearest, so it does not depend
        /// on an exact match.
        /// </summary>
        public void FindNearest([In] params object[] KeyValues) {
            this.CheckBrowseMode();
            this.SetKeyFields(TKeyIndex.kiLookup, KeyValues);
            this.GotoNearest();
        }

        public override bool GetCurrentRecord(IntPtr Buffer) {
            bool result;
            // Copies the current record into Buffer only when the set is not empty and the active
            // buffer's bookmark flag is zero. The cursor is synced first. Any nonzero native
            // status gives false.
            if ((!this.IsEmpty()) && ((byte) this.GetBookmarkFlag(this.ActiveBuffer()) == 0)) {
                this.UpdateCursorPos();
                result = this.DSCursor.GetCurrentRecord(Buffer) == 0;
            } else result = false;
            return result;
        }
 
        /// <summary>
        /// Data and internal-calc fields are read from the native record, and a returned length of
        /// zero counts as having a value. Other field kinds are stored after the record at
        /// FRecordSize plus Field.Offset. There a flag byte, nonzero when a value is present, is
        /// followed by DataSize data bytes.
        /// </summary>
        public override bool GetFieldData(TField Field, IntPtr Buffer) {
            bool result = false;
            int i, J;
            int pBufflen = default(int);
            IntPtr pBuff = default(IntPtr);

            if (this.GetActiveRecBuf(ref pBuff)) {
                TFieldKind kind = Field.FieldKind;
                if ((kind == TFieldKind.fkData) || (kind == TFieldKind.fkInternalCalc)) {
                    this.Check(this.DSCursor.GetField(pBuff, (uint)Field.FieldNo, Buffer, ref pBufflen));
                    result = pBufflen == 0;
                } else {
                    TDataSetState state = this.State;
                    if ((byte) state >= (byte) TDataSetState.dsBrowse) {
                        // Those values are read only in states from dsBrowse up to but not
                        // including dsSetKey, or in dsCalcFields. Any other state returns false.
                        if (((byte) state < (byte) TDataSetState.dsSetKey) || (state == TDataSetState.dsCalcFields)) {
                            // For example, with FRecordSize 40 and Offset 8 the flag byte is at 48
                            // and the data starts at 49.
                            pBuff = new IntPtr(pBuff.ToInt64() + this.FRecordSize + Field.Offset);
                            result = Marshal.ReadByte(pBuff) != 0;
                            if (result && (Buffer != IntPtr.Zero)) {
                                var pBuff2 = pBuff;
                                // Copies bytes 1..DataSize after the flag into Buffer positions
                                // 0..DataSize-1. A null Buffer only tests whether a value is
                                // present.
                                for (i = 1, J = Field.DataSize; i <= J; i++) {
                                    Marshal.WriteByte(Buffer, i - 1, Marshal.ReadByte(pBuff2, i));
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads by field number from the native record only, with the same zero-length rule. This
        /// overload has no handling for calculated fields.
        /// </summary>
        public override bool GetFieldData(int FieldNo, IntPtr Buffer) {
            bool result;
            IntPtr pBuff = default(IntPtr);
            int pBufflen = default(int);

            result = this.GetActiveRecBuf(ref pBuff);
            if (result) {
                this.Check(this.DSCursor.GetField(pBuff, (uint)FieldNo, Buffer, ref pBufflen));
                result = pBufflen == 0;
            }
            return result;
        }

        public TGroupPosInds GetGroupState(int Level) {
            TGroupPosInds result;
            // Returns an empty set when the data set is inactive, aggregates are off or no index
            // name is set.
            if ((!this.Active) || (!this.AggregatesActive) || string.IsNullOrEmpty(this.FIndexName)) result = default(TGroupPosInds);
            else {
                // A Level above the current grouping level raises an error rather than returning a
                // state.
                if (Level > this.FGroupingLevel) {
                    Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SAggsNoSuchLevel"), this);
                }
                this.UpdateCursorPos();
                result = this.InternalGetGroupState(Level);
            }
            return result;
        }

        public void GetIndexInfo(string IndexName) {
            DSIDXDesc idxdesc;
            int i;

            idxdesc = default(DSIDXDesc);
            idxdesc.__Initialize__();
            // Index -1 asks the cursor for the index it currently uses. On success the field
            // count, the first 16 key field numbers and the key length are cached.
            if (this.DSCursor.GetIndexDescs(-1, ref idxdesc) == 0) {
                this.FIndexFieldCount = idxdesc.iFields;
                Array.Copy(idxdesc.iKeyFields, this.FIndexFieldMap, 16);
                this.FKeySize = (System.UInt16) idxdesc.iKeyLen;
            }
            i = this.IndexDefs.IndexOf(IndexName);
            // The grouping level comes from the IndexDefs entry with this name, or is 0 when no
            // entry has it.
            if (i != -1) this.FIndexGroupingLevel = this.IndexDefs[i].GroupingLevel;
            else this.FIndexGroupingLevel = 0;
        }

        public void GetIndexNames(Elrevia.Vcl.TStrings List) {
            // IndexDefs is updated first, then every index name is added to List.
            this.IndexDefs.Update();
            this.IndexDefs.GetItemNames(List);
        }

        /// <summary>
        /// Returns the number of rows fetched, or 0 once ProviderEOF is set. A detail set with
        /// PacketRecords 0 and linked master fields goes through CheckDetailRecords instead and
        /// also returns 0. Otherwise a reply shorter than PacketRecords marks the end. For example,
        /// asking for 50 and getting 12 sets ProviderEOF and returns 12, while getting 50 leaves
        /// more to fetch.
        /// </summary>
        public virtual int GetNextPacket() {
            int result = 0;
            this.CheckActive();
            if (this.ProviderEOF) result = 0;
            else {
                this.UpdateCursorPos();
                if (this.FPacketRecords == 0 && this.FMasterLink.Active && (this.FMasterLink.Fields.Count > 0)) {
                    this.CheckDetailRecords();
                } else {
                    int pRowsReturned = default(int);
                    this.AddDataPacket(this.DoGetRecords(this.FPacketRecords, out pRowsReturned, 0, "", Elrevia.Vcl.Units.Variants.Unassigned()), !(pRowsReturned == this.FPacketRecords));
                    this.ProviderEOF = !(pRowsReturned == this.FPacketRecords);
                    result = pRowsReturned;
                }
                // Resync runs after both paths so the buffers show the newly added rows.
                this.Resync(default(TResyncMode));
            }
            return result;
        }

        [return: Variant]
        public object GetOptionalParam([In] string ParamName) {
            // Passes field number 0, where SetObjectTypes passes a field's own number.
            object result = this.InternalGetOptionalParam(ParamName, 0);
            return result;
        }

        public void GotoCurrent(Elrevia.Vcl.TCustomClientDataSet DataSet) {
            this.CheckBrowseMode();
            this.CheckProviderEOF();
            DataSet.CheckActive();
            // Moves to DataSet's current record by copying its bookmark, after checking browse
            // mode, provider end and that DataSet is active.
            this.Bookmark = DataSet.Bookmark;
        }

        public bool GotoKey() {
            bool result;
            this.CheckBrowseMode();
            this.DoBeforeScroll();
            this.CursorPosChanged();
            this.CheckProviderEOF();
            // Searches using key buffer 0 over its FieldCount fields. The before-scroll event
            // fires even when nothing matches; the centred resync and the after-scroll event
            // happen only on success.
            result = this.DSCursor.GetRecordForKey((uint)this.FKeyBuffers[0].FieldCount, 0, this.FKeyBuffers[0].Data, IntPtr.Zero) == 0;
            if (result) {
                this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
                this.DoAfterScroll();
            }
            return result;
        }

        public void GotoNearest() {
            DBSearchCond cond;

            this.CheckBrowseMode();
            this.DoBeforeScroll();
            this.CheckProviderEOF();
            // An exclusive key asks for the first record greater than the key, otherwise greater
            // than or equal. Unlike GotoKey, a failed native move raises through Check.
            if (this.FKeyBuffers[0].Exclusive) cond = DBSearchCond.keySEARCHGT;
            else cond = DBSearchCond.keySEARCHGEQ;
            this.Check(this.DSCursor.MoveToKey(cond, (uint)this.FKeyBuffers[0].FieldCount, 0, this.FKeyBuffers[0].Data));
            this.Resync(TResyncMode.rmCenter);
            this.DoAfterScroll();
        }

        [Browsable(false)]
        public bool HasAppServer {
            get {
                bool result = this.GetHasAppServer();
                return result;
            }
        }

        public override bool Locate([In] string KeyFields, [In] [Variant] object KeyValues, TLocateOptions Options) {
            this.DoBeforeScroll();
            // LocateRecord is called with true here, and with false in Lookup. Only on success are
            // the buffers resynced and the after-scroll event raised.
            bool result = this.LocateRecord(KeyFields, KeyValues, Options, true);
            if (result) {
                this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
                this.DoAfterScroll();
            }
            return result;
        }

        [return: Variant]
        public override object Lookup([In] string KeyFields, [In] [Variant] object KeyValues, [In] string ResultFields) {
            // The result stays Null when no record matches.
            object result = Elrevia.Vcl.Units.Variants.Null();
            if (this.LocateRecord(KeyFields, KeyValues, default(TLocateOptions), false)) {
                // Calculated fields are evaluated into the temp buffer under the dsCalcFields
                // state so ResultFields can include them. Browse state is restored even if reading
                // throws.
                this.SetTempState(TDataSetState.dsCalcFields);
                try {
                    this.CalculateFields(this.TempBuffer());
                    result = this.get_FieldValues(ResultFields);
                } finally {
                    this.RestoreState(TDataSetState.dsBrowse);
                }
            }
            return result;
        }

        public void LoadFromFile([In] [DefaultParameterValue("")] string FileName) {
            this.Close();
            TStream stream;
            // An empty FileName falls back to the FileName property. FOpeningFile is true only
            // while the stream is read, and the stream is freed on every path.
            if (!string.IsNullOrEmpty(FileName))
                stream = new Elrevia.Vcl.TFileStream(FileName, (ushort)0);
            else
                stream = new Elrevia.Vcl.TFileStream(this.FileName, (ushort)0);
            try {
                this.FOpeningFile = true;
                try {
                    this.LoadFromStream(stream);
                } finally {
                    this.FOpeningFile = false;
                }
            } finally {
                stream.Free();
            }
        }

        public void LoadFromStream(Elrevia.Vcl.TStream Stream) {
            this.Close();
            // Closes, reads the data packet from Stream into the store, then reopens.
            this.ReadDataPacket(Stream, false);
            this.Open();
        }

        public void MergeChangeLog() {
            this.CheckBrowseMode();
            // Must be in browse mode. Calls AcceptChanges on the native store, then syncs the
            // cursor and refreshes the buffers.
            this.DSBase.AcceptChanges();
            this.UpdateCursorPos();
            this.Resync(default(TResyncMode));
        }

        // Post override, calls inherited

        public override void Post() {
            DSProps props = default(DSProps);
            props.__Initialize__();

            this.Check(this.DSBase.GetProps(ref props));
            // When the store reports bDelta set and the state lies from dsEdit up to but not
            // including dsSetKey, the record is updated and posted directly and the state goes
            // back to browse. The inherited Post is skipped on that path.
            if (((int) props.bDelta != 0) && ((byte) State >= (byte) TDataSetState.dsEdit) && ((byte) State < (byte) TDataSetState.dsSetKey)) {
                this.UpdateRecord();
                this.InternalPost();
                this.SetState(TDataSetState.dsBrowse);
            } else {
                base.Post();
                    // On the inherited path, a set that is still in dsSetKey afterwards has its
                    // key buffer posted.
                    if (this.State == TDataSetState.dsSetKey) this.PostKeyBuffer(true);
            }
        }

        public bool Reconcile([In] [OleVariant] object Results) {
            bool result;
            // A Null Results just merges the change log. The method returns true when ChangeCount
            // is then zero.
            if (Elrevia.Vcl.Units.Variants.VarIsNull(Results)) this.MergeChangeLog();
            else {
                this.UpdateCursorPos();
                // A temporary data set owned by this one receives a clone of the store and this
                // set's field structure. The native reconcile then combines the delta packet with
                // Results and calls ReconcileCallback. The temporary set is freed, and
                // FReconcileDataSet cleared, on every path.
                this.FReconcileDataSet = new TCustomClientDataSet(this);
                var FReconcileDataSetLocal = this.FReconcileDataSet;
                try {
                    FReconcileDataSetLocal.FDSBase = new Elrevia.Vcl.TDSBaseWrapper(); 
                    // Clone writes the new native store straight into the wrapper's field, so the
                    // wrapper has to exist before this call.
                    this.Check(this.DSBase.Clone(0, -1, 0, ref FReconcileDataSetLocal.FDSBase.FDSBase));
                    FReconcileDataSetLocal.ObjectView = true;
                    Elrevia.Vcl.TCustomClientDataSet.CloneDataSetStructure(FReconcileDataSetLocal, this);
                    this.Check(this.DSBase.Reconcile_MD(FReconcileDataSetLocal.DSBase, this.FDeltaPacket.FPacket, Elrevia.Vcl.Units.DSIntf.VarToDataPacket(Results), 0, this.ReconcileCallback));
                } finally {
                    FReconcileDataSetLocal.Free();
                    FReconcileDataSet = null;
                }
                this.Resync(default(TResyncMode));
            }
            result = this.ChangeCount == 0;
            return result;
        }
       
        public void RevertRecord() {
            // Cancel comes first so a pending edit is dropped and the set is in browse mode. Then
            // the cursor reverts the current record and the buffers are refreshed.
            this.Cancel();
            this.CheckBrowseMode();
            this.UpdateCursorPos();
            this.Check(DSCursor.RevertRecord());
            this.Resync(default(TResyncMode));
        }

        public void SaveToFile([In] [DefaultParameterValue("")] string FileName, [DefaultParameterValue(TDataPacketFormat.dfBinary)] TDataPacketFormat Format) {
            // Writes only when the set is active, or when a store exists and the set is not nested
            // in a DataSetField. Otherwise it does nothing.
            if (this.Active || ((this.DSBase != null) && ((object) this.DataSetField == null))) {
                TStream stream;
                string realName;
                string fileExtension;

                if (!string.IsNullOrEmpty(FileName))
                    realName = FileName;
                else
                    realName = this.FileName;

                // An empty FileName uses the FileName property.
                stream = new Elrevia.Vcl.TFileStream(realName, (ushort)65535);
                try {
                    if (Format == TDataPacketFormat.dfBinary) {

                        // A binary request becomes XML when the extension is .xml in any letter
                        // case, e.g. "Orders.XML". An explicit XML format is kept whatever the
                        // extension is.
                        fileExtension = Path.GetExtension(realName);
                        if (fileExtension != null) fileExtension = fileExtension.ToLower();
                        if (fileExtension == ".xml") Format = TDataPacketFormat.dfXML;

                    }
                    this.SaveToStream(stream, Format);
                } finally {
                    stream.Free();
                }
            }
        }

        public void SaveToStream(Elrevia.Vcl.TStream Stream, [DefaultParameterValue(TDataPacketFormat.dfBinary)] TDataPacketFormat Format) {
            this.WriteDataPacket(Stream, false, Format);
        }

        public void SetAltRecBuffers(IntPtr Old, IntPtr New, IntPtr Cur) {
            // Stores the three pointers as given, without copying the buffers they point to.
            this.FOldValueBuffer = Old;
            this.FNewValueBuffer = New;
            this.FCurValueBuffer = Cur;
        }

        public void SetKey() {
            this.SetKeyBuffer(TKeyIndex.kiLookup, true);
        }

        public virtual void SetOptionalParam([In] string ParamName, [In] [Variant] object Value, [DefaultParameterValue(false)] bool IncludeInDelta) {
            // Uses field number 0, as GetOptionalParam does. IncludeInDelta is passed through
            // unchanged.
            this.InternalSetOptionalParam(ParamName, Value, IncludeInDelta, 0);
        }

        public void SetProvider(System.ComponentModel.Component Provider) {
            // A provider component is tested first, then a plain data set. Each is wrapped in a
            // local app server. Any other component, or null, clears AppServer.
            if (Provider is TCustomProvider)
                this.AppServer = new TLocalAppServer(Provider as TCustomProvider);
            else if (Provider is TDataSet)
                this.AppServer = new TLocalAppServer(Provider as TDataSet);
            else
                this.AppServer = null;
        }

        public void SetRange([In] object[] StartValues, [In] object[] EndValues) {
            // Must be in browse mode. Fills both range key buffers and applies the range in one
            // call.
            this.CheckBrowseMode();
            this.SetKeyFields(TKeyIndex.kiRangeStart, StartValues);
            this.SetKeyFields(TKeyIndex.kiRangeEnd, EndValues);
            this.ApplyRange();
        }

        public void SetRangeEnd() {
            this.SetKeyBuffer(TKeyIndex.kiRangeEnd, true);
        }

        public void SetRangeStart() {
            this.SetKeyBuffer(TKeyIndex.kiRangeStart, true);
        }

        public bool UndoLastChange(bool FollowChange) {
            bool result;
            this.Cancel();
            this.CheckBrowseMode();
            this.UpdateCursorPos();
            // FollowChange true passes -1 to the cursor and false passes 0. On success the cursor
            // position is marked changed only when following, and the buffers are resynced. A
            // nonzero native status returns false.
            result = this.DSCursor.UndoLastChange(-(FollowChange ? 1 : 0)) == 0;
            if (result) {
                if (FollowChange) this.CursorPosChanged();
                this.Resync(default(TResyncMode));
            }
            return result;
        }

        public override TUpdateStatus UpdateStatus() {
            TUpdateStatus result;
            byte attr;
            IntPtr buffer;

            this.CheckActive();
            // dsInternalCalc always reports unmodified. Otherwise the attribute byte is read from
            // the record info at FRecInfoOfs, taken from the calc buffer in dsCalcFields or else
            // from the active buffer.
            if (this.State == TDataSetState.dsInternalCalc) result = TUpdateStatus.usUnmodified;
            else {
                if (this.State == TDataSetState.dsCalcFields) buffer = this.CalcBuffer; 
                else buffer = this.ActiveBuffer();

                attr = ((TRecInfo)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + this.FRecInfoOfs), typeof(TRecInfo))).Attribute;

                // Bits are tested in the order 8, 2, 4. So an attribute of 12, which has bits 8
                // and 4 set, reports usModified.
                if ((attr & 8) != 0) result = TUpdateStatus.usModified;
                else if ((attr & 2) != 0) result = TUpdateStatus.usDeleted;
                else if ((attr & 4) != 0) result = TUpdateStatus.usInserted;
                else result = TUpdateStatus.usUnmodified;
            }
            return result;
        }

        /// <summary>
        /// Published under the indexer name ActiveAggs and returns GetActiveAggs for Index.
        /// </summary>
        [IndexerName("ActiveAggs")]
        [Browsable(false)]
        public Elrevia.Vcl.TList this[int Index] {
            get {
                Elrevia.Vcl.TList result = this.GetActiveAggs(Index);
                return result;
            }
        }

        [Browsable(false)]
        public int ChangeCount {
            get {
                int result = this.GetChangeCount();
                return result;
            }
        }

        [Browsable(false)]
        public Elrevia.Vcl.TCustomClientDataSet CloneSource {
            // Set by CloneCursor and cleared by CreateDataSet when building the store fails.
            get {
                Elrevia.Vcl.TCustomClientDataSet result = this.FCloneSource;
                return result;
            }
        }

        [Browsable(false)]
        public object Data {
            [return: OleVariant]
            get {
                object result = this.GetData();
                return result;
            }
            [param: In]
            [param: OleVariant]
            set {
                this.SetData(value);
            }
        }

        [Browsable(false)]
        public string XMLData {
            get {
                string result = this.GetXMLData();
                return result;
            }
            [param: In]
            set {
                this.SetXMLData(value);
            }
        }

        [Browsable(false)]
        public IAppServer AppServer {
            get {
                IAppServer result = this.GetAppServer();
                return result;
            }
            set {
                this.SetAppServer(value);
            }
        }

        [Browsable(false)]
        public int DataSize {
            get {
                int result = this.GetDataSize();
                return result;
            }
        }

        [Browsable(false)]
        public object Delta {
            [return: OleVariant]
            get {
                object result = this.GetDelta();
                return result;
            }
        }

        [Browsable(false)]
        public int GroupingLevel {
            get {
                // The limit that GetGroupState checks Level against.
                int result = this.FGroupingLevel;
                return result;
            }
        }

        [Browsable(false)]
        public int IndexFieldCount {
            get {
                int result = this.GetIndexFieldCount();
                return result;
            }
        }

        public TField get_IndexFields(int Index) {
            TField result = this.GetIndexField(Index);
            return result;
        }

        public void set_IndexFields(int Index, TField Value) {
            this.SetIndexField(Index, Value);
        }

        [Browsable(false)]
        public bool KeyExclusive {
            get {
                bool result = this.GetKeyExclusive();
                return result;
            }
            set {
                this.SetKeyExclusive(value);
            }
        }

        [Browsable(false)]
        public int KeyFieldCount {
            get {
                int result = this.GetKeyFieldCount();
                return result;
            }
            set {
                this.SetKeyFieldCount(value);
            }
        }

        [Browsable(false)]
        public System.UInt16 KeySize {
            get {
                // Cached from the index description by GetIndexInfo.
                System.UInt16 result = this.FKeySize;
                return result;
            }
        }

        [Browsable(false)]
        public bool LogChanges {
            get {
                bool result = this.GetLogChanges();
                return result;
            }
            set {
                this.SetLogChanges(value);
            }
        }

        [Browsable(false)]
        public int SavePoint {
            get {
                int result = this.GetSavePoint();
                return result;
            }
            set {
                this.SetSavePoint(value);
            }
        }

        [Browsable(false)]
        public TUpdateStatusSet StatusFilter {
            get {
                TUpdateStatusSet result = this.FStatusFilter;
                return result;
            }
            [param: In]
            set {
                this.SetStatusFilter(value);
            }
        }


        private static void CheckCircularLink([In] Elrevia.Vcl.TCustomClientDataSet Self) {
            // Checks only a set that has a master source, an owner and a provider name, and no
            // remote server or connection broker. It raises a circular-link error, naming the
            // master's data set, when the owner holds a TDataSetProvider with that name whose
            // DataSet is the master's data set.
            if ((Self.MasterSource != null) && (TComponentHelper.get_Owner(Self) != null) && (Self.RemoteServer == null) && !string.IsNullOrEmpty(Self.ProviderName) && (Self.ConnectionBroker == null)) {
                System.ComponentModel.Component FPDataSet;
                FPDataSet = TComponentHelper.FindComponent(TComponentHelper.get_Owner(Self), Self.ProviderName);
                if ((FPDataSet != null) && (FPDataSet is TDataSetProvider) && (Self.MasterSource.DataSet != null) && ((FPDataSet as TDataSetProvider).DataSet != null) && object.Equals((object) (FPDataSet as TDataSetProvider).DataSet, (object) Self.MasterSource.DataSet))
                    Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.LoadResString(typeof(Elrevia.Vcl.Units.DBConsts), "Elrevia.Vcl.DBConsts:SCircularDataLink"), Self.MasterSource.DataSet);
            }
        }

        private static void SetObjectTypes([In] Elrevia.Vcl.TCustomClientDataSet Self, TObjectField Field) {
            // Reads TYPENAME for this field's number and, when it holds a value, uses it as
            // ObjectType. ADT and array fields then recurse into every child object field, so
            // object fields at any depth get their type.
            object ParamValue = Self.InternalGetOptionalParam("TYPENAME", Field.FieldNo);
            if ((!Elrevia.Vcl.Units.Variants.VarIsNull(ParamValue)) && (!Elrevia.Vcl.Units.Variants.VarIsClear(ParamValue))) Field.ObjectType = Convert.ToString(ParamValue);
            if ((Field.DataType == TFieldType.ftADT) || (Field.DataType == TFieldType.ftArray)) {
                int fI, fS;
                for (fS = Field.FieldCount - 1, fI = 0; fI <= fS; fI++) {
                    if (Field.Fields[fI] is TObjectField) Elrevia.Vcl.TCustomClientDataSet.SetObjectTypes(Self, Field.Fields[fI] as TObjectField);
                }
            }
        }

        private static bool GetBoolParam([In] Elrevia.Vcl.TCustomClientDataSet Self, [In] string ParamName) {
            bool result;
            object ParamValue = Self.GetOptionalParam(ParamName);
            // False when the parameter is null, unassigned or of a variant type other than 11.
            // Only in the remaining case is the value cast to bool.
            result = (!Elrevia.Vcl.Units.Variants.VarIsNull(ParamValue)) && (!Elrevia.Vcl.Units.Variants.VarIsClear(ParamValue)) && (Elrevia.Vcl.Units.Variants.VarType(ParamValue) == 11);
            if (result) result = (bool) ParamValue;
            return result;
        }

        /// <summary>
        /// Opens RecDataSet. For each of its fields with a same-named field in SourceDataSet, it
        /// copies each property listed in FieldPropNames that the source field's class has. A value
        /// is written only when it is not null and differs from the current one. Dataset fields on
        /// both sides recurse into their nested data sets.
        /// </summary>
        private static void CloneDataSetStructure(TDataSet RecDataSet, TDataSet SourceDataSet) {
            int J, I, KU;
            TField RecField, SourceField;
            object FieldValue;

            // The name is copied before Open.
            RecDataSet.Name = SourceDataSet.Name;
            RecDataSet.Open();
            for (J = 0, KU = RecDataSet.FieldCount - 1; J <= KU; J++) {
                SourceField = SourceDataSet.FindField(RecDataSet.Fields[J].FieldName);
                if (SourceField != null) {
                    RecField = RecDataSet.Fields[J];
                    for (I = 0; I != FieldPropNameTable.FieldPropNames.Length; ++I) {
                        if (Elrevia.Vcl.Units.TypInfo.GetPropInfo(TField.ClassInfo(Elrevia.Delphi.Units.System.ClassOf(SourceField) as TField.TClass), FieldPropNameTable.FieldPropNames[I]) != null) {
                            FieldValue = Elrevia.Vcl.Units.TypInfo.GetPropValue(SourceField, FieldPropNameTable.FieldPropNames[I]);
                            if ((!Elrevia.Vcl.Units.Variants.VarIsNull(FieldValue)) && !object.Equals(Elrevia.Vcl.Units.TypInfo.GetPropValue(RecField, FieldPropNameTable.FieldPropNames[I]), FieldValue))
                                Elrevia.Vcl.Units.TypInfo.SetPropValue(RecField, FieldPropNameTable.FieldPropNames[I], FieldValue);
                        }
                    }
                    if ((SourceField.DataType == TFieldType.ftDataSet) && (RecField.DataType == TFieldType.ftDataSet)) {
                        Elrevia.Vcl.TCustomClientDataSet.CloneDataSetStructure(((TDataSetField)RecField).NestedDataSet, ((TDataSetField)SourceField).NestedDataSet);
                    }
                }
            }
        }

        private static void CountFieldDefs(TFieldDefs FieldDefs, ref int Count) {
            int I;
            TFieldDef FieldDef;

            // Adds to Count rather than setting it, so callers start from zero. Each level adds
            // its own count and then recurses into child definitions.
            Count += FieldDefs.Count;
            for (I = 0; I != FieldDefs.Count; ++I) {
                FieldDef = FieldDefs[I];
                if (FieldDef.HasChildDefs()) Elrevia.Vcl.TCustomClientDataSet.CountFieldDefs(FieldDef.ChildDefs, ref Count);
            }
        }

        /// <summary>
        /// Writes descriptors depth-first with DescNo shared across the recursion, so a parent
        /// comes right before its children. For example, definitions A, B (with B1, B2) and C are
        /// written as A, B, B1, B2, C.
        /// </summary>
        private static void EncodeFieldDescs([In] Elrevia.Vcl.TCustomClientDataSet Self, TFieldDefs FieldDefs, DSFLDDesc[] FieldDescs, ref int DescNo)
        {
            int I;
            TFieldDef FieldDef;

            for (I = 0; I != FieldDefs.Count; ++I) {
                FieldDef = FieldDefs[I];
                Self.EncodeFieldDesc(ref FieldDescs[DescNo], FieldDef.Name, FieldDef.DataType, FieldDef.Size, FieldDef.Precision, false, FieldDef.Attributes);
                ++DescNo;
                if (FieldDef.HasChildDefs()) {
                    if (FieldDef.DataType == TFieldType.ftDataSet) {
                        // For a dataset field, the number of nested definitions at all depths is
                        // added to iUnits2 of the descriptor just written, at DescNo - 1.
                        Elrevia.Vcl.TCustomClientDataSet.CountFieldDefs(FieldDef.ChildDefs, ref FieldDescs[DescNo - 1].iUnits2);
                    }
                    Elrevia.Vcl.TCustomClientDataSet.EncodeFieldDescs(Self, FieldDef.ChildDefs, FieldDescs, ref DescNo);
                }
            }
        }

        private static void EncodeFieldAttrs([In] Elrevia.Vcl.TCustomClientDataSet Self) {
            int I;
            TFieldDef fd;

            // Visits only top-level definitions. A name at least IntPtr.Size characters long (4 in
            // a 32-bit process, 8 in a 64-bit one) is stored as that field's FIELDNAME optional
            // parameter and included in the delta.
            for (I = 0; I != Self.FieldDefs.Count; ++I) {
                fd = Self.FieldDefs[I];
                if ((fd.Name == null ? 0 : fd.Name.Length) >= IntPtr.Size) Self.InternalSetOptionalParam("FIELDNAME", fd.Name, true, fd.FieldNo);
            }
        }

        private static void EncodeIndexDescs([In] Elrevia.Vcl.TCustomClientDataSet Self) {
            int I;
            TIndexDef FieldDef;
            DSIDXDesc idxdesc;

            idxdesc = default(DSIDXDesc);
            idxdesc.__Initialize__();
            // A single descriptor is reused. For each index definition it is encoded again and a
            // native index is created, and a failing create raises through Check and ends the
            // loop.
            for (I = 0; I != Self.IndexDefs.Count; ++I) {
                FieldDef = Self.IndexDefs[I];
                Self.EncodeIndexDesc(ref idxdesc, FieldDef.Name, FieldDef.Fields, FieldDef.DescFields, FieldDef.CaseInsFields, FieldDef.Options);
                Self.Check(Self.DSBase.CreateIndex(ref idxdesc));
            }
        }

        private static IntPtr GetOriginalRecord([In] Elrevia.Vcl.TCustomClientDataSet Self) {
            IntPtr result;
            // Syncs the cursor and returns the temp buffer. The cursor is asked to fill it with
            // the original record, and if that call returns nonzero the current record is copied
            // in instead.
            Self.UpdateCursorPos();
            result = Self.TempBuffer();
            if (Self.DSCursor.GetProp(CURProp.curpropGETORG_RECBUF, result) != 0) Self.GetCurrentRecord(result);
            return result;
        }


    }
}
