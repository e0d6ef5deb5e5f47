/*
 * Implements the reconcile, aggregate, index, data-packet and provider-event members of a client
 * dataset that keeps its records in a native dataset engine reached through the DSBase and
 * DSCursor wrappers. Engine results go through Check, and buffers passed to the engine are built
 * with Marshal calls. Aggregates are kept in FActiveAggLists, one list per grouping level, and are
 * rebuilt whenever the index or the active flag changes. Data reaches the dataset either as a
 * saved packet that is reopened or through AppServer calls wrapped in Before/After events that
 * share an OwnerData value.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Design;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// Reconcile callback, called once for each update error the engine reports. It turns the
		/// raw codes into an update kind and a default action, points the right (possibly nested)
		/// dataset at the error's record buffers, and lets listeners and OnReconcileError change
		/// the action. The value returned to the engine is the ordinal of the final action plus
		/// one.
		/// </summary>
		internal int ReconcileCallback(int iClientData, int iRslt, [DSAttr] byte iUpdateKind, int iResAction, int iErrCode, string pErrMessage, string pErrContext, IntPtr pRecUpd, IntPtr pRecOrg, IntPtr pRecConflict, int iLevels, IntPtr piFieldIDs) {
			TCustomClientDataSet aDataSet;
			int i;
			int Index;
			TDataSetField ChildDataSetField;
			int CallResult;
			TReconcileAction ReconcileAction;
			// Stays set while listeners and the handler run. It is cleared only after the
			// try/catch, so an exception does not leave it stuck.
			FInReconcileCallback = true;
			try {
				TUpdateKind UpdateKind;
				// Code 2 maps to delete and code 4 to insert. Any other value, including an
				// unknown one, is handled as a modify.
				if (iUpdateKind == 2) {
					UpdateKind = TUpdateKind.ukDelete;
				}
 else if (iUpdateKind == 4) {
					UpdateKind = TUpdateKind.ukInsert;
				}
 else {
					UpdateKind = TUpdateKind.ukModify;
				}
				// An incoming action code of 1 becomes raSkip. Every other code starts as raAbort,
				// and the handler may replace it.
				if (iResAction == 1) {
					ReconcileAction = TReconcileAction.raSkip;
				}
 else {
					ReconcileAction = TReconcileAction.raAbort;
				}
				FReconcileDataSet.First();
				// Built before the inner try so the finally can always free it, even when the
				// nested walk below throws.
				EReconcileError ReconcileError = new EReconcileError(pErrMessage, pErrContext, (ushort) iErrCode, (ushort) iRslt);
				try {
					aDataSet = FReconcileDataSet;
					Index = 0;
					// Walks down through nested dataset fields. piFieldIDs holds one 32-bit field
					// number per level, read at byte offset Index*4. For example, iLevels 2 reads
					// offsets 0 and 4 and descends two levels. iLevels 0 keeps the top reconcile
					// dataset.
					for (i = iLevels - 1, Index = 0; i >= Index; Index++) {
						ChildDataSetField = ((TDataSetField) (aDataSet.Fields.FieldByNumber(Marshal.ReadInt32(piFieldIDs, (Index << 2)))));
						aDataSet = ChildDataSetField.NestedDataSet as TCustomClientDataSet;
					}
					// For deletes the updated and original buffers are passed in swapped order
					// compared with inserts and modifies.
					if (UpdateKind == TUpdateKind.ukDelete) {
						aDataSet.SetAltRecBuffers(pRecUpd, pRecOrg, pRecConflict);
					}
 else {
						aDataSet.SetAltRecBuffers(pRecOrg, pRecUpd, pRecConflict);
					}
					TReconcileInfo aRec = new TReconcileInfo();
					aRec.DataSet = aDataSet;
					aRec.UpdateKind = UpdateKind;
					aRec.ReconcileError = ReconcileError;
					aRec.ActionRef = ReconcileAction;
					// Listeners get the info record first. The event handler then receives
					// ReconcileAction by ref, so whatever it sets is the action that gets
					// returned.
					DataEvent(TDataEvent.deReconcileError, aRec);
					if (FOnReconcileError != null) {
						FOnReconcileError(aDataSet, ReconcileError, UpdateKind, ref ReconcileAction);
					}
				}
 finally {
					ReconcileError.Free();
				}
			}
 catch (System.Exception Ex) {
				object E = !(Ex is RuntimeWrappedException) ? Ex : ((RuntimeWrappedException) Ex).WrappedException;
				global::Elrevia.Delphi.Units.System.ExceptObjProc = E;
				{
					if (Elrevia.Vcl.Units.Classes.ApplicationHandleException != null) {
						Elrevia.Vcl.Units.Classes.ApplicationHandleException(this);
					}
					ReconcileAction = TReconcileAction.raAbort;
				}
				global::Elrevia.Delphi.Units.System.ExceptObjProc = null;
			}
			// The result is the enum ordinal shifted up by one, which is the form handed back to
			// the engine.
			CallResult = (int) ReconcileAction + 1;
			FInReconcileCallback = false;
			return CallResult;
		}

		/// <summary>
		/// Puts one aggregate into or out of the active lists. With DeleteFirst it is first removed
		/// from the first level list that holds it, and that list's capacity is trimmed to its
		/// count.
		/// </summary>
		internal void ResetAgg(TAggregate Agg, bool DeleteFirst) {
			TList lstList;
			int i;
			int Index;
			int idx;
			if (DeleteFirst) {
				for (i = FActiveAggLists.Count - 1, Index = 0; i >= Index; Index++) {
					idx = ((TList) FActiveAggLists[Index]).IndexOf(Agg);
					if (idx != -1) {
						lstList = ((TList) FActiveAggLists[Index]);
						lstList.Delete(idx);
						lstList.Pack();
						lstList.Capacity = lstList.Count;
						break;
					}
				}
			}
			// The aggregate is active only when it is enabled and either its index name matches
			// FIndexName (compared without case) or its grouping level is 0. Level-0 aggregates
			// therefore apply under any index.
			if (((Agg.Active) 
						&& (((Units.SysUtils.WideCompareText(Agg.IndexName, FIndexName) == 0) 
								|| (Agg.GroupingLevel == 0))))) {
				if (Agg.DataSet == null) {
					// An aggregate with no owner dataset is adopted by this one before Activate
					// runs.
					Agg.FDataSet = this;
				}
				Agg.Activate();
				Agg.FInUse = true;
				if ((Agg.GroupingLevel > FMaxAggGroupingLevel)) {
					FMaxAggGroupingLevel = Agg.GroupingLevel;
				}
				// Grows the list so that slot GroupingLevel exists. For example, level 2 with a
				// count of 1 adds two empty lists.
				while (FActiveAggLists.Count <= Agg.GroupingLevel) {
					FActiveAggLists.Add(new TList());
				}
				// Only aggregates with a non-empty expression go into a level list. An aggregate
				// with no expression is still marked in use and still raises the maximum level.
				if (global::Elrevia.Delphi.Units.System.WStrCmp(Agg.Expression, "") != 0) {
					((TList) FActiveAggLists[Agg.GroupingLevel]).Add(Agg);
				}
			}
 else {
				// An inactive aggregate is marked unused, and any engine aggregate it holds is
				// dropped; the handle is zeroed so it is not dropped twice.
				Agg.FInUse = false;
				if (Agg.AggHandle != 0) {
					DSCursor.DropAggregate(Agg.AggHandle);
					Agg.AggHandle = 0;
				}
			}
			// The dataset's grouping level only ever grows here. Lowering it is left to
			// ResetGrouping.
			if ((FMaxAggGroupingLevel > GroupingLevel)) {
				FGroupingLevel = FMaxAggGroupingLevel;
			}
		}

		/// <summary>
		/// Rebuilds all aggregate state. It does nothing while a parent dataset is loading. With
		/// Value false, aggregates are only marked unused and none is activated.
		/// </summary>
		internal void ResetAllAggs(bool Value) {
			TAggregateField aField;
			int Index;
			int i;
			if (((FParentDataSet == null) 
						|| ((TComponentHelper.get_ComponentState(FParentDataSet) & TComponentState.csLoading) == 0))) {
				ClearActiveAggs();
				if (FAggFieldsUpdated == null) {
					FAggFieldsUpdated = new TBits();
				}
				// With no aggregate fields and no aggregates, only the active lists are cleared,
				// and grouping levels keep their previous values.
				if (((AggFields.Count + FAggregates.Count) 
							!= 0)) {
					FGroupingLevel = 0;
					FMaxAggGroupingLevel = 0;
					if (!FAggFieldsInit) {
						InitializeAggregates(this);
					}
					// Aggregates are touched only when a cursor exists and aggregation is turned
					// on, because ResetAgg may need DSCursor to drop handles.
					if (((DSCursor != null) 
								&& FAggregatesActive)) {
						for (i = FAggregates.Count - 1, Index = 0; i >= Index; Index++) {
							TAggregate aAgg = FAggregates.GetItem(Index);
							if (Value) {
								ResetAgg(aAgg, false);
							}
 else {
								aAgg.FInUse = false;
							}
						}
						// Aggregate fields with a handle are marked in use unless they are grouped
						// (level not 0) under an index name other than the current one.
						for (i = AggFields.Count - 1, Index = 0; i >= Index; Index++) {
							aField = ((TAggregateField) AggFields[Index]);
							if ((aField.Handle != null)) {
								if (((aField.GroupingLevel != 0) 
											&& (global::Elrevia.Delphi.Units.System.WStrCmp(aField.IndexName, FIndexName) != 0))) {
									((TAggregate) aField.Handle).FInUse = false;
								}
 else {
									((TAggregate) aField.Handle).FInUse = true;
								}
							}
						}
						// Grouping is reset before DoAggUpdates so that placeholder aggregates
						// exist for every level being updated.
						ResetGrouping();
						DoAggUpdates(false);
					}
				}
			}
		}

		/// <summary>
		/// Sets the grouping level to the larger of the aggregate maximum and the index grouping
		/// level. It then adds an active placeholder aggregate for each level from 1 up that
		/// GroupingLevelExists reports as missing.
		/// </summary>
		internal void ResetGrouping() {
			TAggregate aAgg;
			int Index;
			FGroupingLevel = FMaxAggGroupingLevel;
			if ((FIndexGroupingLevel > FGroupingLevel)) {
				FGroupingLevel = FIndexGroupingLevel;
			}
			for (Index = 1; Index <= FGroupingLevel; Index++) {
				if (!GroupingLevelExists(this, Index)) {
					aAgg = FAggregates.Add();
					aAgg.GroupingLevel = Index;
					aAgg.IndexName = FIndexName;
					aAgg.Active = true;
					aAgg.Activate();
				}
			}
		}

		/// <summary>
		/// Acts only on a real change. Turning aggregation off just records the flag. Turning it on
		/// while open rebuilds the aggregates, and resyncs when aggregate fields need fresh values.
		/// </summary>
		internal void SetAggsActive(bool Value) {
			if ((FAggregatesActive != Value)) {
				FAggregatesActive = Value;
				if ((FAggregatesActive 
							&& Active)) {
					ResetAllAggs(FAggregatesActive);
					if ((AggFields.Count > 0)) {
						UpdateCursorPos();
						Resync(default(TResyncMode));
					}
				}
			}
		}

		/// <summary>
		/// The old broker is unregistered before the new one is stored. FreeNotification makes the
		/// new broker notify this dataset when it is freed, and setting a broker clears any remote
		/// server.
		/// </summary>
		internal void SetConnectionBroker(TConnectionBroker Value) {
			if ((FConnectionBroker != null)) {
				((TCustomRemoteServer) FConnectionBroker).UnRegisterClient(this);
			}
			FConnectionBroker = Value;
			if ((Value != null)) {
				((TCustomRemoteServer) Value).RegisterClient(this, null);
				Value.FreeNotification(this);
				SetRemoteServer(null);
			}
		}

		/// <summary>
		/// Only a top-level dataset with an engine saves. The stream mode is looked up by the
		/// format's ordinal, and any earlier packet is cleared before the new one is streamed into
		/// the wrapper.
		/// </summary>
		internal void SaveDataPacket(TDataPacketFormat Format = TDataPacketFormat.dfBinary) {
			if (((DSBase != null) 
						&& (DataSetField == null))) {
				DSBase.SetProp(DSProp.dspropXML_STREAMMODE, TStreamModeMap.StreamMode[(int) Format]);
				ClearSavedPacket();
				if (FSavedPacket == null) {
					FSavedPacket = new TDataPacketWrapper();
				}
				Check(DSBase.StreamDS(out FSavedPacket.FPacket));
			}
		}

		internal void SetData([OleVariant()]object Value) {
			// Cleared before Close, so the close runs with save-on-close off.
			FSavePacketOnClose = false;
			Close();
			ClearSavedPacket();
			// A null value leaves the dataset closed with no saved packet. Any other value is
			// converted to a packet and opened.
			if ((Units.Variants.VarIsNull(OleVariantHelper.op_Implicit(Value)) == false)) {
				if (FSavedPacket == null) {
					FSavedPacket = new TDataPacketWrapper();
				}
				FSavedPacket.FPacket = Units.DSIntf.VarToDataPacket(Value);
				Open();
			}
		}

		/// <summary>
		/// Rejects a master source on a nested dataset, and rejects a source that would link back
		/// to this dataset, before the link is changed.
		/// </summary>
		internal void SetDataSource(TDataSource Value) {
			if (((Value != null) 
						&& (DataSetField != null))) {
				Units.Db.DatabaseError(global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Elrevia.Vcl.DBConsts:SNoNestedMasterSource"), this);
			}
			if (IsLinkedTo(((TDataSource) Value))) {
				Units.Db.DatabaseError(global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
			}
			FMasterLink.DataSource = ((TDataSource) Value);
			// At design time (not while loading), attaching a master changes a PacketRecords of -1
			// to 0. Removing the master (Value null, so the first branch fails) changes 0 back to
			// -1.
			if (((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) 
						!= 0) 
						&& ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) 
							== 0)) 
						&& (Value != null))) {
				if ((FPacketRecords == -1)) {
					FPacketRecords = 0;
				}
			}
 else if (((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) 
						!= 0) 
						&& ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) 
							== 0)) 
						&& (FPacketRecords == 0))) {
				FPacketRecords = -1;
			}
		}

		/// <summary>
		/// The wrapper is created on the first non-null value. After that, even null is stored
		/// inside the existing wrapper and the wrapper itself stays.
		/// </summary>
		internal void SetDSBase(IDSBase Value) {
			if (((FDSBase == null) 
						&& (Value != null))) {
				FDSBase = new TDSBaseWrapper();
			}
			if ((FDSBase != null)) {
				FDSBase.FDSBase = Value;
			}
		}

		/// <summary>
		/// Same lazy-wrapper rule as SetDSBase, but for the cursor.
		/// </summary>
		internal void SetDSCursor(IDSCursor Value) {
			if (((FDSCursor == null) 
						&& (Value != null))) {
				FDSCursor = new TCursorWrapper();
			}
			if ((FDSCursor != null)) {
				FDSCursor.FCursor = Value;
			}
		}

		/// <summary>
		/// Can only change while the dataset is closed; CheckInactive enforces this.
		/// </summary>
		internal void SetDisableStringTrim(bool Value) {
			CheckInactive();
			FDisableStringTrim = Value;
		}

		/// <summary>
		/// Switches the active ordering. When open and the name or kind changed, it sorts or
		/// switches index, repositions the parent cursor, rebuilds aggregates and buffers, and
		/// resyncs. The name is stored in every case, so a closed dataset just records it for
		/// later.
		/// </summary>
		internal void SetIndex(string Value, bool FieldsIndex) {
			uint SavedSeqNo = default;
			if (Active) {
				CheckBrowseMode();
				UpdateCursorPos();
				CheckProviderEOF();
				if (((global::Elrevia.Delphi.Units.System.WStrCmp(FIndexName, Value) != 0) 
							|| (FFieldsIndex != FieldsIndex))) {
					// FieldsIndex means Value is a field list sorted ascending and
					// case-sensitively. Otherwise Value names an existing index.
					if (FieldsIndex) {
						SortOnFields(DSCursor, Value, false, false);
					}
 else {
						SwitchToIndex(Value);
					}
					FIndexName = Value;
					FFieldsIndex = FieldsIndex;
					// The parent cursor is sent to BOF and back to its saved sequence number, so
					// it sits on the same record again after the change.
					if ((FParentDataSet != null)) {
						IDSCursor CurCursor = FParentDataSet.DSCursor;
						CurCursor.GetSequenceNumber(ref SavedSeqNo);
						CurCursor.MoveToBOF();
						CurCursor.MoveToSeqNo(SavedSeqNo);
					}
					if (FAggregatesActive) {
						FAggFieldsInit = false;
						ResetAllAggs(FAggregatesActive);
						// Buffers are emptied and reallocated because the aggregate rebuild can
						// change the record layout. If reallocation fails, the dataset is made
						// inactive and its cursor closed before the exception is rethrown.
						SetBufListSize(0);
						InitBufferPointers(true);
						try {
							SetBufListSize((BufferCount + 1));
						}
 catch (System.Exception Ex) {
							object E = !(Ex is RuntimeWrappedException) ? Ex : ((RuntimeWrappedException) Ex).WrappedException;
							global::Elrevia.Delphi.Units.System.ExceptObjProc = E;
							{
								SetState(TDataSetState.dsInactive);
								CloseCursor();
								throw;
							}
						}
					}
					// Range and master filters are reapplied after the new order is in place, then
					// the buffers are resynced.
					ResetCursorRange();
					CheckMasterRange();
					Resync(default(TResyncMode));
				}
			}
			FIndexName = Value;
			FFieldsIndex = FieldsIndex;
		}

		internal void SetIndexDefs(TIndexDefs Value) {
			IndexDefs.Assign(((TPersistent) Value));
		}

		internal void SetFileName(string Value) {
			FFileName = Value;
		}

		internal void SetIndexFieldNames(string Value) {
			// A non-empty value is treated as a field list. An empty value falls back to SetIndex
			// with FieldsIndex false, the same as clearing IndexName.
			SetIndex(Value, global::Elrevia.Delphi.Units.System.WStrCmp(Value, "") != 0);
		}

		internal void SetIndexName(string Value) {
			SetIndex(Value, false);
		}

		internal void SetLogChanges(bool Value) {
			CheckBrowseMode();
			// The flag is sent to the engine as 1 or 0. Any pending edit is posted or checked
			// first by CheckBrowseMode.
			Check(DSBase.SetProp(DSProp.dspropLOGCHANGES, (uint) (Value ? 1 : 0)));
		}

		internal void SetMasterFields(string Value) {
			FMasterLink.FieldNames = Value;
		}

		/// <summary>
		/// Registers the change callback only once. The delegate is kept in a field so it stays
		/// reachable for as long as the dataset is.
		/// </summary>
		internal void SetNotifyCallback() {
			if ((FNotifyCallback 
						== false)) {
				FNotifyCallbackDelegate = new pfCHANGECallBack(NotifyCallback);
				Check(DSCursor.SetNotifyCallBack(0, FNotifyCallbackDelegate));
				FNotifyCallback = true;
			}
		}

		internal void SetParams(TParams Value) {
			FParams.Assign(((TPersistent) Value));
		}

		/// <summary>
		/// Only a real change has any effect. A non-empty name requires a closed dataset and
		/// discards the saved packet. Any change, including to empty, clears the cached AppServer.
		/// </summary>
		internal void SetProviderName(string Value) {
			if (global::Elrevia.Delphi.Units.System.WStrCmp(Value, FProviderName) != 0) {
				if (global::Elrevia.Delphi.Units.System.WStrCmp(Value, "") != 0) {
					CheckInactive();
					ClearSavedPacket();
				}
				FAppServer = null;
				FProviderName = Value;
			}
		}

		/// <summary>
		/// FReadOnly is always stored. The engine property and FCanModify are updated only when the
		/// engine exists.
		/// </summary>
		internal void SetReadOnly(bool Value) {
			FReadOnly = Value;
			if (DSBase != null) {
				Check(DSBase.SetProp(DSProp.dspropREADONLY, (uint) (Value ? 1 : 0)));
				FCanModify = !Value;
			}
		}

		/// <summary>
		/// Any pending edit is cancelled, the change log is rolled back to savepoint Value, and the
		/// cursor and buffers are then resynced to the restored data.
		/// </summary>
		internal void SetSavePoint(int Value) {
			Cancel();
			CheckBrowseMode();
			UpdateCursorPos();
			Check(DSBase.RollBack(Value));
			CursorPosChanged();
			Resync(default(TResyncMode));
		}

		/// <summary>
		/// Builds native arrays for a field sort. Fld holds each field number as a 32-bit int, so
		/// three fields use 12 bytes. Desc and IgnoreCase come from ASZInit using 16-slot arrays.
		/// Every native block is freed in nested finally blocks.
		/// </summary>
		internal void SortOnFields(IDSCursor Cursor, string Fields, bool CaseInsensitive, bool Descending) {
			int[] SortOrder = new int[16];
			int[] IgnoreCaseFields = new int[16];
			TSortFieldsFrame SortInfo = new TSortFieldsFrame();
			SortInfo.FieldList = new TObjectList();
			try {
				GetFieldList(SortInfo.FieldList, Fields);
				IntPtr Desc;
				IntPtr IgnoreCase;
				int Index;
				IntPtr Fld = IntPtr.Zero;
				if (SortInfo.FieldList.Count > 0) {
					Fld = Marshal.AllocHGlobal((SortInfo.FieldList.Count << 2));
				}
				try {
					for (Index = 0; Index < SortInfo.FieldList.Count; Index++) {
						// Only fields with a positive FieldNo can be sorted. Any other field
						// raises SFieldIndexError before the engine is called.
						if (((TField) SortInfo.FieldList[Index]).FieldNo > 0) {
							Marshal.WriteInt32(Fld, (Index << 2), ((TField) SortInfo.FieldList[Index]).FieldNo);
						}
 else {
							Units.Db.DatabaseError(global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Elrevia.Vcl.DBConsts:SFieldIndexError"), this);
						}
					}
					Desc = ASZInit(ref SortInfo, (LongBool) ((Descending == false) ? 0 : -1), ref SortOrder);
					try {
						IgnoreCase = ASZInit(ref SortInfo, (LongBool) ((CaseInsensitive == false) ? 0 : -1), ref IgnoreCaseFields);
						try {
							Check(Cursor.SortOnFields(((uint) SortInfo.FieldList.Count), Fld, Desc, IgnoreCase));
						}
 finally {
							if (IgnoreCase != IntPtr.Zero) {
								Marshal.FreeHGlobal(IgnoreCase);
							}
						}
					}
 finally {
						if (Desc != IntPtr.Zero) {
							Marshal.FreeHGlobal(Desc);
						}
					}
				}
 finally {
					if (Fld != IntPtr.Zero) {
						Marshal.FreeHGlobal(Fld);
					}
				}
				// Index info is refreshed after the sort so the dataset's index state reflects the
				// new order.
				GetIndexInfo("");
			}
 finally {
				SortInfo.FieldList.Free();
			}
		}

		/// <summary>
		/// Checks the syntax of every record constraint, field default expression and field
		/// constraint with one parser. Each failure is rethrown as EDSWriter, with a prefix naming
		/// the dataset or field and the original message as the format argument.
		/// </summary>
		internal void SetupConstraints() {
			TField aField;
			int Index;
			string S;
			int High;
			int Low;
			TExprParser ParseExpr = new TExprParser(this, "", (TFilterOptions) 0, (TParserOptions) 0, "", null, Units.DSIntf.FieldTypeMap);
			try {
				TCheckConstraint aConstraint;
				if (Constraints.Count > 0) {
					try {
						Low = 0;
						High = Constraints.Count - 1;
						for (Index = Low; Index <= High; Index++) {
							aConstraint = Constraints[Index];
							CheckConstraintSyntax(this, ParseExpr, aConstraint.ImportedConstraint, aConstraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
							CheckConstraintSyntax(this, ParseExpr, aConstraint.CustomConstraint, aConstraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
						}
					}
 catch (System.Exception Ex) {
						object E = !(Ex is RuntimeWrappedException) ? Ex : ((RuntimeWrappedException) Ex).WrappedException;
						global::Elrevia.Delphi.Units.System.ExceptObjProc = E;
						{
							// The prefix is the dataset name when set, giving "Name: <message>".
							// Otherwise the resource text is used alone.
							if (global::Elrevia.Delphi.Units.System.WStrCmp(Name, "") != 0) {
								S = Units.SysUtils.Format("%s: %s", new object[]{
									Name, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SRecConstFail")});
							}
 else {
								S = global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SRecConstFail");
							}
							if (global::Elrevia.Delphi.Units.System.ExceptObject() is Exception) {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									((Exception) global::Elrevia.Delphi.Units.System.ExceptObject()).Message});
							}
 else {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									""});
							}
						}
					}
				}
				// Fields are checked in FieldList order. The first field that fails stops the
				// loop.
				Low = 0;
				High = FieldList.Count - 1;
				for (Index = Low; Index <= High; Index++) {
					aField = FieldList[Index];
					try {
						CheckConstraintSyntax(this, ParseExpr, aField.DefaultExpression, "", aField.FullName, aField.FieldNo, TConstraintType.ctDefault, false);
					}
 catch (System.Exception Ex) {
						object E = !(Ex is RuntimeWrappedException) ? Ex : ((RuntimeWrappedException) Ex).WrappedException;
						global::Elrevia.Delphi.Units.System.ExceptObjProc = E;
						{
							// The prefix is chosen in this order: the field's Name; else the
							// dataset name joined to FullName with a dot; else FullName alone.
							if (global::Elrevia.Delphi.Units.System.WStrCmp(aField.Name, "") != 0) {
								S = Units.SysUtils.Format("%s: %s", new object[]{
									aField.Name, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SDefExprFail")});
							}
 else if (global::Elrevia.Delphi.Units.System.WStrCmp(aField.DataSet.Name, "") != 0) {
								S = Units.SysUtils.Format("%s.%s: %s", new object[]{
									aField.DataSet.Name, 
									aField.FullName, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SDefExprFail")});
							}
 else {
								S = Units.SysUtils.Format("%s: %s", new object[]{
									aField.FullName, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SDefExprFail")});
							}
							if (global::Elrevia.Delphi.Units.System.ExceptObject() is Exception) {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									((Exception) global::Elrevia.Delphi.Units.System.ExceptObject()).Message});
							}
							else {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									""});
							}
						}
					}
					// Imported and custom field constraints are checked together, so a failure in
					// either gets the same SFieldConstFail prefix.
					try {
						CheckConstraintSyntax(this, ParseExpr, aField.ImportedConstraint, aField.ConstraintErrorMessage, aField.FullName, aField.FieldNo, TConstraintType.ctField, false);
						CheckConstraintSyntax(this, ParseExpr, aField.CustomConstraint, aField.ConstraintErrorMessage, aField.FullName, aField.FieldNo, TConstraintType.ctField, false);
					}
 catch (System.Exception Ex) {
						object E = !(Ex is RuntimeWrappedException) ? Ex : ((RuntimeWrappedException) Ex).WrappedException;
						global::Elrevia.Delphi.Units.System.ExceptObjProc = E;
						{
							if (global::Elrevia.Delphi.Units.System.WStrCmp(aField.Name, "") != 0) {
								S = Units.SysUtils.Format("%s: %s", new object[]{
									aField.Name, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SFieldConstFail")});
							}
 else if (global::Elrevia.Delphi.Units.System.WStrCmp(aField.DataSet.Name, "") != 0) {
								S = Units.SysUtils.Format("%s.%s: %s", new object[]{
									aField.DataSet.Name, 
									aField.FullName, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SFieldConstFail")});
							}
 else {
								S = Units.SysUtils.Format("%s: %s", new object[]{
									aField.FullName, 
									global::Elrevia.Delphi.Units.System.LoadResString(typeof(Units.MidConst), "Elrevia.Vcl.MidConst:SFieldConstFail")});
							}
							if (global::Elrevia.Delphi.Units.System.ExceptObject() is Exception) {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									((Exception) global::Elrevia.Delphi.Units.System.ExceptObject()).Message});
							}
 else {
								throw EDSWriter.CreateFmt(EDSWriter.TCreateKind.ckFmt, S, new object[]{
									""});
							}
						}
					}
				}
			}
 finally {
				ParseExpr.Free();
			}
		}

		/// <summary>
		/// With Add and persistent (non-default) fields, each internal calculated field is
		/// described and added to the engine. Otherwise, when internal calc fields exist, the
		/// engine's calculation setting is cleared instead.
		/// </summary>
		internal void SetupInternalCalcFields(bool Add) {
			int i;
			TField Field;
			int LastIndex;
			int Precision;
			IntPtr Ptr = default;
			DSFLDDesc DSDesc = default;
			if (Add && !DefaultFields) {
				i = 0;
				for (LastIndex = FieldCount - 1, i = 0; LastIndex >= i; i++) {
					if (Fields[i].FieldKind == TFieldKind.fkInternalCalc) {
						Field = Fields[i];
						// Precision is read only for BCD and FMTBcd fields. Every other type sends
						// 0.
						switch (Field.DataType) {
							case TFieldType.ftBCD:
							case TFieldType.ftFMTBcd:
								Precision = ((TBCDField) Fields[i]).Precision;
								break;
							default:
								Precision = 0;
								break;
						}
						EncodeFieldDesc(ref DSDesc, Field.FieldName, Field.DataType, Field.Size, Precision, true, 0);
						// The descriptor is marshalled into unmanaged memory for AddField, and its
						// marshalled contents are destroyed afterwards even when AddField fails.
						Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DSFLDDesc)));
						try {
							Marshal.StructureToPtr(DSDesc, Ptr, false);
							Check(DSBase.AddField(Ptr));
						}
 finally {
							Marshal.DestroyStructure(Ptr, typeof(Elrevia.Vcl.DSFLDDesc));
						}
					}
				}
			}
 else if (InternalCalcFields) {
			  Check(DSBase.SetFieldCalculation(0, null));
			  FDSBase.FCalcFields = false;
			  Check(DSBase.AddField(System.IntPtr.Zero));
			}
		}

		internal void WriteData(TStream Stream) {
			WriteDataPacket(Stream, true, TDataPacketFormat.dfBinary);
		}

		/// <summary>
		/// Builds a change-log view mask: modified adds 8, inserted 4, deleted 2. For example,
		/// modified plus inserted gives 12. A non-empty set switches to CHANGEINDEX; an empty set
		/// returns to DEFAULT_ORDER, but only if CHANGEINDEX was active.
		/// </summary>
		internal void SetStatusFilter(TUpdateStatusSet Value) {
			CheckBrowseMode();
			if ((Value != 0)) {
				int aView = 0;
				if ((Value & TUpdateStatusSet.usModified) != 0) {
					aView = 8;
				}
				if ((Value & TUpdateStatusSet.usInserted) != 0) {
					aView = aView + 4;
				}
				if ((Value & TUpdateStatusSet.usDeleted) != 0) {
					aView = aView + 2;
				}
				IndexName = "CHANGEINDEX";
				Check(DSBase.SetProp(DSProp.dspropCHANGEINDEX_VIEW, (uint) aView));
			}
 else {
				if (global::Elrevia.Delphi.Units.System.WStrCmp(IndexName, "CHANGEINDEX") == 0) {
					IndexName = "DEFAULT_ORDER";
				}
				Check(DSBase.SetProp(DSProp.dspropCHANGEINDEX_VIEW, 0));
			}
			FStatusFilter = Value;
			Resync(default(TResyncMode));
		}

		/// <summary>
		/// Returns null when the dataset is closed. Otherwise it posts or checks any edit, sets the
		/// XML stream mode, streams the data and converts the packet to a string.
		/// </summary>
		internal string GetXMLData() {
			string result = default;
			IntPtr Packet;
			object Buffer = default;
			if (Active) {
				CheckBrowseMode();
				DSBase.SetProp(DSProp.dspropXML_STREAMMODE, 5);
				Check(DSBase.StreamDS(out Packet));
				Units.DSIntf.DataPacketToVariant(Packet, ref Buffer);
				result = Units.DSIntf.VariantArrayToString(Buffer);
			}
			return result;
		}

		internal void SetXMLData(string Value) {
			SetData(Units.DSIntf.StringToVariantArray(Value));
		}

		/// <summary>
		/// Copies the key buffer's flags and FRecordSize bytes of data one byte at a time. Both
		/// Data blocks must hold at least FRecordSize bytes.
		/// </summary>
		internal void CopyKeyBuffer(TKeyBuffer Source, ref TKeyBuffer Dest) {
			Dest.Modified = Source.Modified;
			Dest.Exclusive = Source.Exclusive;
			Dest.FieldCount = Source.FieldCount;
			for (int Index = 0, i = FRecordSize - 1; Index <= i; Index++) {
				Marshal.WriteByte(Dest.Data, Index, Marshal.ReadByte(Source.Data, Index));
			}
		}

		protected internal override TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes) {
			return GetIndexDefs(IndexDefs, IndexTypes);
		}

		protected internal virtual void DoAfterApplyUpdates([OleVariant()]ref object OwnerData) {
			if (FAfterApplyUpdates != null) {
				FAfterApplyUpdates(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeApplyUpdates([OleVariant()]ref object OwnerData) {
			if (FBeforeApplyUpdates != null) {
				FBeforeApplyUpdates(this, ref OwnerData);
			}
		}

		[return:OleVariant()]
		protected internal virtual object DoApplyUpdates([OleVariant()]object Delta, int MaxErrors, out int ErrorCount) {
			object result;
			object OwnerData = default;
			DoBeforeApplyUpdates(ref OwnerData);
			result = AppServer.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
			DoAfterApplyUpdates(ref OwnerData);
			return result;
		}

		protected internal virtual void DoAfterGetParams([OleVariant()]ref object OwnerData) {
			if (FAfterGetParams != null) {
				FAfterGetParams(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeGetParams([OleVariant()]ref object OwnerData) {
			if (FBeforeGetParams != null) {
				FBeforeGetParams(this, ref OwnerData);
			}
		}
		protected internal virtual void DoAfterGetRecords([OleVariant()]ref object OwnerData) {
			if (FAfterGetRecords != null) {
				FAfterGetRecords(this, ref OwnerData);
			}
		}
		protected internal virtual void DoBeforeGetRecords([OleVariant()]ref object OwnerData) {
			if (FBeforeGetRecords != null) {
				FBeforeGetRecords(this, ref OwnerData);
			}
		}

		protected internal virtual IntPtr DoGetRecords(int Count, out int RecsOut, int Options, string CommandText, [OleVariant()]object Params) {
			IntPtr result;
			object OwnerData = default;
			DoBeforeGetRecords(ref OwnerData);
			// When the caller passes empty params and the dataset has its own, all parameter types
			// are packaged and sent.
			if ((Units.Variants.VarIsEmpty(OleVariantHelper.op_Implicit(Params)) 
						&& (this.Params.Count > 0))) {
				Params = Units.DBClient.PackageParams(this.Params, TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult);
			}
			result = Units.DSIntf.VarArrayDataToDataPacket(AppServer.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData));
			// Params returned by the server are unpacked back into this.Params before
			// AfterGetRecords runs.
			Units.DBClient.UnpackParams(Params, this.Params);
			DoAfterGetRecords(ref OwnerData);
			return result;
		}

		protected internal virtual void DoAfterRowRequest([OleVariant()]ref object OwnerData) {
			if (FAfterRowRequest != null) {
				FAfterRowRequest(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeRowRequest([OleVariant()]ref object OwnerData) {
			if (FBeforeRowRequest != null) {
				FBeforeRowRequest(this, ref OwnerData);
			}
		}
		[return:OleVariant()]
		protected internal virtual object DoRowRequest([OleVariant()]object Row, int RequestType) {
			object result;
			object OwnerData = default;
			DoBeforeRowRequest(ref OwnerData);
			result = AppServer.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			DoAfterRowRequest(ref OwnerData);
			return result;
		}

		/// <summary>
		/// After and Before execute hooks just raise their events when assigned. They receive
		/// OwnerData by ref like the other provider events.
		/// </summary>
		protected internal virtual void DoAfterExecute([OleVariant()]ref object OwnerData) {
			if (FAfterExecute != null) {
				FAfterExecute(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeExecute([OleVariant()]ref object OwnerData) {
			if (FBeforeExecute != null) {
				FBeforeExecute(this, ref OwnerData);
			}
		}
	}
}
