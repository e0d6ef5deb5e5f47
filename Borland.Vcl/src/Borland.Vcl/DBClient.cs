/*
 * Implements part of a client dataset whose records live in a native cursor reached through
 * DSCursor and DSBase. It stores field values into record buffers, switches expression and handler
 * filters, fills key buffers for searches and master-detail ranges, changes index order and record
 * position, and writes the saved data packet to a stream. The filter setters and the handler
 * setter do their work only while the dataset is open and filtered, and then return to the first
 * record. Key-buffer filling puts the dataset into dsSetKey for a while and restores the prior
 * state in finally blocks. The remaining members are properties and event accessors that forward
 * to the base dataset or to private fields and setters.
 */
#undef ver70_plus
#define ver80_plus
#define ver90_plus
#define ver100_plus
#define ver120_plus
#define ver170_plus
#define ver180_plus
#define ver190_plus
#define ver200_plus
#pragma warning disable 109, 114, 219, 429, 168, 162
namespace Borland.Vcl
{
	using System;
	using global::System.Runtime.InteropServices;
	using global::Delphi.Borland.Vcl;
	using global::Borland.Vcl;
	using global::Borland.Vcl.Units;
	using global::Delphi.Borland.Vcl.Types;
	using global::Borland.Vcl.Design.DesignEditors;
	using global::Borland.Vcl.Design.DesignIntf;
	using global::Delphi.System;

	public partial class TCustomClientDataSet : TDataSet
	{
		
		#region Methods
		
		/// <summary>
		/// Stores one field value from Buffer into the record for the current state. Data and
		/// internal-calc fields go to the native cursor, which checks them first when editing or
		/// inserting. Other field kinds are written as raw bytes into the record buffer past the
		/// cursor's part. A deFieldChange notice follows outside the calculation states.
		/// </summary>
		protected internal override void SetFieldData(TField Field, System.IntPtr Buffer){unchecked{
			System.IntPtr ABuffer = default(System.IntPtr);
			int I = 0;
			int OldLen = 0;
			bool FBlob = false;
			TDataSetState E;
			E = State;
			// Only states ordered from dsEdit through dsNewValue, plus dsInternalCalc, may write
			// fields; any other state raises the not-editing error.
			if ((E < TDataSetState.dsEdit || E > TDataSetState.dsNewValue && E != TDataSetState.dsInternalCalc))
				Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SNotEditing"), this);
			if (State == TDataSetState.dsSetKey)
			{
				// While a search key is being built, only fields with a FieldNo of zero or more
				// can be set, and when index fields exist the field must be one of them.
				if (Field.FieldNo < 0 || (FIndexFieldCount > 0 && !Field.IsIndexField))
					Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SNotIndexField"), new object[]{Field.DisplayName}, null);
			}
			// ABuffer is the buffer of the active record for the current state, so the same code
			// serves edits, key buffers and filter buffers.
			GetActiveRecBuf(ref ABuffer);
			TFieldKind E2;
			E2 = Field.FieldKind;
			if (E2 == TFieldKind.fkData || E2 == TFieldKind.fkInternalCalc)
			{
				// A read-only field may still be set in dsSetKey or dsFilter, because there the
				// value is stored in a key or filter buffer and not in the record.
				if (Field.ReadOnly 
				
				                   && 	!(State is TDataSetState.dsSetKey || State is TDataSetState.dsFilter))
					Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldReadOnly"), new object[]{Field.DisplayName}, null);
				// Validation runs on the raw buffer before anything is stored, so a rejected value
				// leaves the record unchanged.
				Field.Validate(Buffer);
				TDataSetState E3;
				E3 = State;
				// The cursor checks the field only in the states from dsEdit to dsInsert; key and
				// filter values skip this check.
				if (E3 >= TDataSetState.dsEdit && E3 <= TDataSetState.dsInsert)
					Check(DSCursor.VerifyField((uint)(Field.FieldNo), Buffer));
				// The cursor takes the 1-based FieldNo and copies the value into the active
				// buffer.
				Check(DSCursor.PutField(ABuffer, (uint)(Field.FieldNo), Buffer));
				// The array is indexed from zero, so field 3 marks slot 2; nothing is marked when
				// the array has not been created.
				if (FAggFieldsUpdated != null)
					FAggFieldsUpdated[Field.FieldNo - 1] = true;
			}
			else
			{
				// Non-data fields are stored after the cursor's record, at FRecordSize plus the
				// field's Offset: one flag byte, then DataSize value bytes. With FRecordSize 100
				// and Offset 10, the flag sits at byte 110 and the value starts at 111. Nothing is
				// written in dsInternalCalc.
				if (State != TDataSetState.dsInternalCalc)
				{
					ABuffer += FRecordSize + Field.Offset;
					// The flag is 0 when Buffer is null or its first four bytes read as zero, and
					// 1 otherwise. A non-null Buffer therefore must hold at least four readable
					// bytes.
					FBlob = !(Buffer == System.IntPtr.Zero || Marshal.ReadInt32(Buffer) == 0);
					Marshal.WriteByte(ABuffer, (byte)(FBlob ? 1:0));
					if (FBlob)
					{
						OldLen = Field.DataSize;
						// The value bytes are copied only when the flag is 1; on a 0 flag the old
						// bytes stay behind the flag.
						for (I = 1; I <= OldLen; I++)
							Marshal.WriteByte(ABuffer, I, Marshal.ReadByte(Buffer, I - 1));
					}
				}
			}
			TDataSetState E4;
			E4 = State;
			// No field-change notice is sent in the states from dsCalcFields to dsNewValue or in
			// dsInternalCalc; every other state notifies.
			if ((E4 < TDataSetState.dsCalcFields || E4 > TDataSetState.dsNewValue && E4 != TDataSetState.dsInternalCalc))
				DataEvent(TDataEvent.deFieldChange, Field);
		}}
		
		/// <summary>
		/// Shared by the two filter setters. While the dataset is open and filtered, the expression
		/// filter is rebuilt when the text or options differ, the lookup cursor is dropped and the
		/// dataset moves to its first record. The base values are stored in every case, so a closed
		/// or unfiltered dataset only records them.
		/// </summary>
		protected internal void SetFilterData([In] string Text, TFilterOptions Options){
			if (Active && Filtered)
			{
				CheckBrowseMode();
				// Compares against the old Filter and FilterOptions, which the base setters at the
				// end have not yet replaced; storing them first would make this test always false.
				if (Filter != Text || FilterOptions != Options)
					AddExprFilter(Text, Options);
				DestroyLookupCursor();
				First();
			}
			base.SetFilterText(Text);
			base.SetFilterOptions(Options);
		}

		/// <summary>
		/// On an open dataset, a real change moves the native cursor to BOF, switches the filters
		/// on or off and stores the flag. The dataset moves to its first record even when the value
		/// did not change. A closed dataset only stores the flag.
		/// </summary>
		protected internal override void SetFiltered(bool Value) {
			if (Active)
			{
				CheckBrowseMode();
				if (Filtered != Value)
				{
					DestroyLookupCursor();
					DSCursor.MoveToBOF();
					if (Value)
						ActivateFilters();
					else
						DeactivateFilters();
					base.SetFiltered(Value);
				}
				First();
			}
			else
				base.SetFiltered(Value);
		}
		
		/// <summary>
		/// Passes the current text with the new options, so the filter is rebuilt from the full
		/// text-and-options pair.
		/// </summary>
		protected internal override void SetFilterOptions(TFilterOptions Value){
			SetFilterData(Filter, Value);
		}
		
		/// <summary>
		/// Passes the new text with the current options, the mirror of SetFilterOptions.
		/// </summary>
		protected internal override void SetFilterText([In] string Value){
			SetFilterData(Value, FilterOptions);
		}

		/// <summary>
		/// Assign copies Value's content into the index field at Index; the index field object
		/// itself is not replaced.
		/// </summary>
		protected internal void SetIndexField(int Index, TField Value){
			GetIndexField(Index).Assign(Value);
		}
		
		/// <summary>
		/// Puts the dataset into dsSetKey on the chosen key buffer. FKeyBuffers[5], passed by ref,
		/// first receives a copy of that buffer. The buffer is then optionally reset, and the
		/// dataset's Modified flag takes the buffer's flag before attached controls are told the
		/// dataset changed.
		/// </summary>
		protected internal void SetKeyBuffer(TKeyIndex KeyIndex, bool Clear){
			CheckBrowseMode();
			FKeyBuffer = KeyIndex;
			CopyKeyBuffer(FKeyBuffers[(int)(FKeyBuffer)], ref FKeyBuffers[5]);
			if (Clear)
				InitKeyBuffer(ref FKeyBuffers[(int)(FKeyBuffer)]);
			SetState(TDataSetState.dsSetKey);
			SetModified(FKeyBuffers[(int)(FKeyBuffer)].Modified);
			DataEvent(TDataEvent.deDataSetChange, 0);
		}
		
		/// <summary>
		/// Changes only the key buffer chosen by the last SetKeyBuffer, SetKeyFields or
		/// SetLinkRanges call; CheckSetKeyMode runs first.
		/// </summary>
		protected internal void SetKeyExclusive(bool Value){
			CheckSetKeyMode();
			FKeyBuffers[(int)(FKeyBuffer)].Exclusive = Value;
		}
		
		/// <summary>
		/// FieldCount limits how many leading index fields the key uses; the value is stored
		/// without a range check.
		/// </summary>
		protected internal void SetKeyFieldCount(int Value){
			CheckSetKeyMode();
			FKeyBuffers[(int)(FKeyBuffer)].FieldCount = Value;
		}
		
		/// <summary>
		/// Fills a key buffer from positional values: Values[0] goes to the first index field,
		/// Values[1] to the second, and so on. The dataset is temporarily in dsSetKey, so
		/// SetFieldData accepts each write and insists on index fields. FieldCount becomes the
		/// number of values, and a null or empty Values gives 0. Raises an error when no index
		/// fields exist.
		/// </summary>
		protected internal void SetKeyFields(TKeyIndex KeyIndex, [In] params object[] Values){unchecked{
			if (FIndexFieldCount == 0)
				Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SNoFieldIndexes"), this);
			int FEnd = 0;
			// The prior state is kept so the finally block can restore it even when an assignment
			// fails validation.
			TDataSetState LState = SetTempState(TDataSetState.dsSetKey);
			try
			{
				FKeyBuffer = KeyIndex;
				InitKeyBuffer(ref FKeyBuffers[(int)(FKeyBuffer)]);
				if (FParentDataSet == null)
				{
					FEnd = 0;
					for (int stop = ((Values != null?Values.Length:0)) - 1, index = (FEnd); index <= stop; index += 1)
						GetIndexField(index).AssignValue(Values[index]);
					FKeyBuffers[(int)(FKeyBuffer)].FieldCount = ((Values != null?Values.Length:0));
				}
				else
				{
					FEnd = 0;
					for (int stop = ((Values != null?Values.Length:0)); FEnd < stop; )
					{
						GetIndexField(FEnd).AssignValue(Values[FEnd]);
						FEnd++;
					}
					FKeyBuffers[(int)(FKeyBuffer)].FieldCount = ((Values != null?Values.Length:0));
				}
				// Modified is taken from the dataset after the assignments, so it reflects whether
				// any AssignValue set it.
				FKeyBuffers[(int)(FKeyBuffer)].Modified = Modified;
			}
			finally
			{
				RestoreState(LState);
			}
		}}
		
		/// <summary>
		/// Builds a master-detail range from MasterFields. The range-start buffer is reset and
		/// marked modified, and each master field's value goes into the index field at the same
		/// position. For two master fields, index fields 0 and 1 are set and FieldCount is 2. After
		/// the state is restored, key buffer 1 is copied into key buffer 2.
		/// </summary>
		protected internal void SetLinkRanges(TList MasterFields){unchecked{
			int FEnd = 0;
			TDataSetState LState = SetTempState(TDataSetState.dsSetKey);
			try
			{
				FKeyBuffer = TKeyIndex.kiRangeStart;
				InitKeyBuffer(ref FKeyBuffers[(int)(FKeyBuffer)]);
				FKeyBuffers[(int)(FKeyBuffer)].Modified = true;
				FEnd = 0;
				// Each entry is cast with as; an entry that is not a TField passes null to Assign.
				for (int stop = MasterFields.Count - 1; FEnd <= stop; FEnd += 1)
					GetIndexField(FEnd).Assign(MasterFields[FEnd] as TField);
				FKeyBuffers[(int)(FKeyBuffer)].FieldCount = MasterFields.Count;
			}
			finally
			{
				RestoreState(LState);
			}
			CopyKeyBuffer(FKeyBuffers[1], ref FKeyBuffers[2]);
		}}

		/// <summary>
		/// On an open, filtered dataset only a switch between having and not having a handler
		/// changes the native filters. A new handler is stored before AddFuncFilter runs. Removal
		/// drops the cursor's function filter and zeroes its handle. Replacing one handler with
		/// another changes only the stored value.
		/// </summary>
		protected internal override void SetOnFilterRecord([In] TFilterRecordEvent Value) {
			if (Active && Filtered)
			{
				CheckBrowseMode();
				// Compares two booleans: true when exactly one of the old and new handlers is
				// null.
				if (get_OnFilterRecord() != null != (Value != null))
				{
					if (Value != null)
					{
						base.SetOnFilterRecord(Value);
						AddFuncFilter();
					}
					else if (FDSCursor != null && FDSCursor.FFuncFilter != System.IntPtr.Zero)
					{
						DSCursor.DropFilter(FuncFilter);
						FDSCursor.FFuncFilter = System.IntPtr.Zero;
					}
				}
				DestroyLookupCursor();
				First();
			}
			base.SetOnFilterRecord(Value);
		}
		
		/// <summary>
		/// Also sets the flag on the clone source through its ProviderEOF property, which calls
		/// this method again on that source. A chain of clones is updated back to its root.
		/// </summary>
		protected internal virtual void SetProviderEOF(bool Value){
			FProviderEOF = Value;
			if (FCloneSource != null)
				FCloneSource.ProviderEOF = Value;
		}
		
		/// <summary>
		/// When Value equals RecNo, no scroll events fire. Otherwise BeforeScroll runs, the cursor
		/// moves to that sequence number and buffers are resynced centred on it before AfterScroll.
		/// </summary>
		protected internal override void SetRecNo(int Value){unchecked{
			CheckBrowseMode();
			if (Value != RecNo)
			{
				DoBeforeScroll();
				// The unchecked cast turns a negative Value into a large unsigned number, for
				// example -1 becomes 4294967295; Check raises if the cursor returns a nonzero
				// status.
				Check(DSCursor.MoveToSeqNo(unchecked((System.UInt32)(Value))));
				Resync(TResyncMode.rmCenter);
				DoAfterScroll();
			}
		}}
		
		/// <summary>
		/// Setting a non-null server first clears any connection broker. AppServer is reset and the
		/// old server is unregistered before the new one is stored. Registration with the new
		/// server, clearing of the saved packet and the free-notification request follow
		/// CheckInactive. Assigning the same server does nothing.
		/// </summary>
		protected internal virtual void SetRemoteServer(TCustomRemoteServer Value){
			if (!object.Equals(Value, FRemoteServer))
			{
				if (Value != null && ConnectionBroker != null)
					SetConnectionBroker(null);
				AppServer = null;
				if (FRemoteServer != null)
					FRemoteServer.UnRegisterClient(this);
				FRemoteServer = Value;
				if (Value != null)
				{
					CheckInactive();
					Value.RegisterClient(this, null);
					ClearSavedPacket();
					Value.FreeNotification(this);
				}
				FRemoteServer = Value;
			}
		}
		
		/// <summary>
		/// Selects an index order by name and then reloads index information for that name. The
		/// cursor range is reset first.
		/// </summary>
		protected internal void SwitchToIndex([In] string IndexName){
			System.UInt16 Status;
			System.IntPtr Ptr = default(System.IntPtr);
			TIndexDef LDef;
			DSIDXDesc IndexDesc;
			IndexDesc = default(DSIDXDesc);
			ResetCursorRange();
			// The name goes to the cursor as a temporary ANSI copy in unmanaged memory, freed in
			// finally even if the call throws.
			Ptr = Marshal.StringToHGlobalAnsi(IndexName);
			try
			{
				Status = DSCursor.UseIndexOrder(Ptr);
			}
			finally
			{
				Marshal.FreeHGlobal(Ptr);
			}
			if (Status != 0)
			{
				// Status 9997 causes the index to be built from the same-named IndexDefs entry and
				// selected again; any other nonzero status is raised by Check.
				if (Status == 9997)
				{
					LDef = IndexDefs.Find(IndexName);
					EncodeIndexDesc(ref IndexDesc, LDef.Name, LDef.Fields, LDef.DescFields, LDef.CaseInsFields, LDef.Options);
					Check(DSBase.CreateIndex(ref IndexDesc));
					Ptr = Marshal.StringToHGlobalAnsi(IndexName);
					try
					{
						Check(DSCursor.UseIndexOrder(Ptr));
					}
					finally
					{
						Marshal.FreeHGlobal(Ptr);
					}
				}
				else
					Check(Status);
			}
			GetIndexInfo(IndexName);
		}
		
		/// <summary>
		/// Moves Cursor1 onto the record Cursor2 is on. A DSBOOKMRK-sized bookmark is taken from
		/// Cursor2 and replayed on Cursor1. The unmanaged bookmark buffer is freed in finally.
		/// </summary>
		protected internal void SyncCursors(IDSCursor Cursor1, IDSCursor Cursor2){
			System.IntPtr BookMark = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DSBOOKMRK)));
			try
			{
				Cursor2.GetCurrentBookMark(BookMark);
				Cursor1.MoveToBookMark(BookMark);
			}
			finally
			{
				Marshal.FreeHGlobal(BookMark);
			}
		}

		/// <summary>
		/// Rebuilds IndexDefs from the native index descriptors when the dataset is open and the
		/// definitions are not yet marked updated. At design time with definitions already present,
		/// nothing changes.
		/// </summary>
		protected internal override void UpdateIndexDefs(){unchecked{
			TIndexDef ThisIndex;
			int X = 0;
			DSProps CursorProps = default(DSProps);
			DSIDXDesc IndexDesc = default(DSIDXDesc);
			TIndexOptions Options = default(TIndexOptions);
			string IndexName = null;
			string Fields = null;
			string DescFields = null;
			string CaseInsFields = null;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || IndexDefs.Count <= 0)
			{
				if (Active && !IndexDefs.Updated)
				{
					FieldDefs.Update();
					Check(DSCursor.GetCursorProps(ref CursorProps));
					IndexDefs.Clear();
					// Room is allocated for iIndexes descriptors in one block. With zero indexes
					// the loop does not run and IndexDefs stays empty but is marked updated.
					System.IntPtr Buffer = Marshal.AllocHGlobal(CursorProps.iIndexes * Marshal.SizeOf(typeof(DSIDXDesc)));
					try
					{
						Check(DSBase.GetIndexDescs(Buffer));
						System.IntPtr Ptr = Buffer;
						X = 0;
						// The loop walks the block one structure size at a time. With 3 indexes of
						// size S it reads at Buffer, Buffer+S and Buffer+2S, and each descriptor
						// becomes one new TIndexDef.
						for (int stop = (CursorProps.iIndexes) - 1; X <= stop; X += 1)
						{
							IndexDesc = (DSIDXDesc)Marshal.PtrToStructure(Ptr,typeof(DSIDXDesc));
							IndexDesc.AfterUnmarshal();
							DecodeIndexDesc(IndexDesc, ref IndexName, ref Fields, ref DescFields, ref CaseInsFields, ref Options);
							ThisIndex = IndexDefs.AddIndexDef();
							ThisIndex.Name = IndexName;
							ThisIndex.Fields = Fields;
							ThisIndex.DescFields = DescFields;
							ThisIndex.CaseInsFields = CaseInsFields;
							ThisIndex.Options = Options;
							Ptr += Marshal.SizeOf(typeof(DSIDXDesc));
						}
					}
					finally
					{
						Marshal.FreeHGlobal(Buffer);
					}
					// Set only after the loop finishes. An exception skips it, so the next call
					// rebuilds again.
					IndexDefs.Updated = true;
				}
			}
		}}

		/// <summary>
		/// If the cursor is open, the current data is first saved into FSavedPacket. The packet's
		/// bytes are then written, preceded by a 4-byte length when WriteSize is true. A 1200-byte
		/// packet gives 1204 bytes with the prefix. Nothing is written when no packet exists.
		/// </summary>
		protected internal void WriteDataPacket(TStream Stream, bool WriteSize, [DefaultParameterValue(TDataPacketFormat.dfBinary)] TDataPacketFormat Format){unchecked{
			int PSize = 0;
			object Packet = null;
			// Puts the dataset back into browse mode, which may post or cancel a pending edit, so
			// the packet does not miss it.
			if (Active)
				CheckBrowseMode();
			if (IsCursorOpen())
			{
				CheckProviderEOF();
				SaveDataPacket(Format);
			}
			if (FSavedPacket != null && FSavedPacket.FPacket != System.IntPtr.Zero)
			{
				PSize = DSIntf.DataPacketSize(FSavedPacket.FPacket);
				DSIntf.DataPacketToVariant(FSavedPacket.FPacket, ref Packet);
				if (WriteSize)
					Stream.Write((int)(PSize), 4);
				Stream.Write(OleVariantHelper.op_Implicit(Packet), (int)(PSize));
				// An active dataset drops the saved packet after writing. A closed one keeps it,
				// because the packet then holds its only copy of the data.
				if (Active)
					ClearSavedPacket();
			}
		}}

		/// <summary>
		/// Constraints are persisted only when at least one exists.
		/// </summary>
		protected internal bool ConstraintsStored(){
			bool Result = Constraints.Count > 0;
			return Result;
		}
		
		#endregion
		#region Properties
		protected internal bool Active
		{
			get
			{
				bool Result = base.Active;
				return Result;
			}
			set
			{
				base.Active = value;
			}
		}

		protected internal TAggregates Aggregates
		{
			get
			{
				TAggregates Result = FAggregates;
				return Result;
			}
			set
			{
				SetAggregates(value);
			}
		}

		protected internal bool AggregatesActive
		{
			get
			{
				bool Result = FAggregatesActive;
				return Result;
			}
			set
			{
				SetAggsActive(value);
			}
		}

		protected internal bool AutoCalcFields
		{
			get
			{
				bool Result = base.AutoCalcFields;
				return Result;
			}
			set
			{
				base.AutoCalcFields = value;
			}
		}

		protected internal string CommandText
		{
			get
			{
				string Result = FCommandText;
				return Result;
			}
			set
			{
				SetCommandText(value);
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal TCheckConstraints get_Constraints(){
			TCheckConstraints Result = base.Constraints;
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal void set_Constraints(TCheckConstraints Value){
			base.Constraints = Value;
		}
		
		/// <summary>
		/// Stored-flag for Constraints, delegating to ConstraintsStored.
		/// </summary>
		protected internal bool stored_Constraints(){
			bool Result = ConstraintsStored();
			return Result;
		}

		protected internal TDataSetField DataSetField
		{
			get
			{
				TDataSetField Result = base.DataSetField;
				return Result;
			}
			set
			{
				base.DataSetField = value;
			}
		}

		protected internal bool DisableStringTrim
		{
			get
			{
				bool Result = FDisableStringTrim;
				return Result;
			}
			set
			{
				SetDisableStringTrim(value);
			}
		}

		/// <summary>
		/// DSBase and DSCursor go through GetDSBase/GetDSCursor and SetDSBase/SetDSCursor and not
		/// through fields, so any work in those methods runs on each access.
		/// </summary>
		protected internal IDSBase DSBase
		{
			get
			{
				IDSBase Result;
				Result = GetDSBase();
				return Result;
			}
			set
			{
				SetDSBase(value);
			}
		}

		protected internal IDSCursor DSCursor
		{
			get
			{
				IDSCursor Result;
				Result = GetDSCursor();
				return Result;
			}
			set
			{
				SetDSCursor(value);
			}
		}

		/// <summary>
		/// Read-only handles for the native expression and function filters, obtained through their
		/// getter methods.
		/// </summary>
		protected internal System.IntPtr ExprFilter
		{
			get
			{
				System.IntPtr Result;
				Result = GetExprFilter();
				return Result;
			}
		}

		protected internal System.IntPtr FuncFilter
		{
			get
			{
				System.IntPtr Result;
				Result = GetFuncFilter();
				return Result;
			}
		}

		protected internal string FileName
		{
			get
			{
				string Result = FFileName;
				return Result;
			}
			set
			{
				SetFileName(value);
			}
		}
		
		protected internal string Filter
		{
			get
			{
				string Result = base.Filter;
				return Result;
			}
			set
			{
				base.Filter = value;
			}
		}

		protected internal bool Filtered
		{
			get
			{
				bool Result = base.Filtered;
				return Result;
			}
			set
			{
				base.Filtered = value;
			}
		}

		protected internal TFilterOptions FilterOptions
		{
			get
			{
				TFilterOptions Result = base.FilterOptions;
				return Result;
			}
			set
			{
				base.FilterOptions = value;
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal TFieldDefs get_FieldDefs(){
			TFieldDefs Result = base.FieldDefs;
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal void set_FieldDefs(TFieldDefs Value){
			base.FieldDefs = Value;
		}
		
		/// <summary>
		/// FieldDefs are persisted only when StoreDefs is true; stored_IndexDefs follows the same
		/// flag.
		/// </summary>
		protected internal bool stored_FieldDefs(){
			bool Result = FStoreDefs;
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal TIndexDefs get_IndexDefs(){
			TIndexDefs Result = GetIndexDefs();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal void set_IndexDefs(TIndexDefs Value){
			SetIndexDefs(Value);
		}
		
		protected internal bool stored_IndexDefs(){
			bool Result = FStoreDefs;
			return Result;
		}

		protected internal string IndexName
		{
			get
			{
				string Result;
				Result = GetIndexName();
				return Result;
			}
			set
			{
				SetIndexName(value);
			}
		}

		protected internal bool IsClone
		{
			get
			{
				bool Result;
				Result = GetIsClone();
				return Result;
			}
		}

		/// <summary>
		/// Writes the field directly with no further action, so a change takes effect only where
		/// the flag is later read.
		/// </summary>
		protected internal bool FetchOnDemand
		{
			get
			{
				bool Result = FFetchOnDemand;
				return Result;
			}
			set
			{
				FFetchOnDemand = value;
			}
		}

		protected internal TDataSource MasterSource
		{
			get
			{
				TDataSource Result;
				Result = GetDataSource();
				return Result;
			}
			set
			{
				SetDataSource(value);
			}
		}

		protected internal bool ObjectView
		{
			get
			{
				bool Result = base.ObjectView;
				return Result;
			}
			set
			{
				base.ObjectView = value;
			}
		}

		protected internal TParams Params
		{
			get
			{
				TParams Result = FParams;
				return Result;
			}
			set
			{
				SetParams(value);
			}
		}

		/// <summary>
		/// Reading goes through GetProviderEOF, while writing goes through SetProviderEOF, which
		/// also updates any clone source.
		/// </summary>
		protected internal bool ProviderEOF
		{
			get
			{
				bool Result;
				Result = GetProviderEOF();
				return Result;
			}
			set
			{
				SetProviderEOF(value);
			}
		}

		protected internal string ProviderName
		{
			get
			{
				string Result = FProviderName;
				return Result;
			}
			set
			{
				SetProviderName(value);
			}
		}

		protected internal bool ReadOnly
		{
			get
			{
				bool Result = FReadOnly;
				return Result;
			}
			set
			{
				SetReadOnly(value);
			}
		}

		/// <summary>
		/// StoreDefs decides whether both FieldDefs and IndexDefs are persisted.
		/// </summary>
		protected internal bool StoreDefs
		{
			get
			{
				bool Result = FStoreDefs;
				return Result;
			}
			set
			{
				FStoreDefs = value;
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// Each event getter, setter and add/remove accessor forwards to the base dataset.
		/// MethodImplOptions.Synchronized locks on the instance for every call, so these accessors
		/// are serialized per dataset object.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforeOpen(){
			TDataSetNotifyEvent Result = base.get_BeforeOpen();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforeOpen(TDataSetNotifyEvent Value){
			base.set_BeforeOpen(Value);
		}
		
		/// <summary>
		/// Browsable(false) hides the event from the component property browser; handlers are still
		/// attached through the base dataset's event.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforeOpen
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeOpen += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeOpen -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterOpen(){
			TDataSetNotifyEvent Result = base.get_AfterOpen();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterOpen(TDataSetNotifyEvent Value){
			base.set_AfterOpen(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent AfterOpen
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.AfterOpen += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterOpen -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforeClose(){
			TDataSetNotifyEvent Result = base.get_BeforeClose();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforeClose(TDataSetNotifyEvent Value){
			base.set_BeforeClose(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforeClose
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeClose += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeClose -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterClose(){
			TDataSetNotifyEvent Result = base.get_AfterClose();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterClose(TDataSetNotifyEvent Value){
			base.set_AfterClose(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent AfterClose
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.AfterClose += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterClose -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforeInsert(){
			TDataSetNotifyEvent Result = base.get_BeforeInsert();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforeInsert(TDataSetNotifyEvent Value){
			base.set_BeforeInsert(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforeInsert
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeInsert += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeInsert -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterInsert(){
			TDataSetNotifyEvent Result = base.get_AfterInsert();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterInsert(TDataSetNotifyEvent Value){
			base.set_AfterInsert(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent AfterInsert
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.AfterInsert += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterInsert -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforeEdit(){
			TDataSetNotifyEvent Result = base.get_BeforeEdit();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforeEdit(TDataSetNotifyEvent Value){
			base.set_BeforeEdit(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforeEdit
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeEdit += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeEdit -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterEdit(){
			TDataSetNotifyEvent Result = base.get_AfterEdit();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterEdit(TDataSetNotifyEvent Value){
			base.set_AfterEdit(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent AfterEdit
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.AfterEdit += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterEdit -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforePost(){
			TDataSetNotifyEvent Result = base.get_BeforePost();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforePost(TDataSetNotifyEvent Value){
			base.set_BeforePost(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforePost
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforePost += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforePost -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterPost(){
			TDataSetNotifyEvent Result = base.get_AfterPost();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterPost(TDataSetNotifyEvent Value){
			base.set_AfterPost(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent AfterPost
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.AfterPost += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterPost -= value;
			}
		}
		
		/// <summary>
		/// The cancel events expose only getter and setter methods here, both forwarding to the
		/// base dataset under the same instance lock.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_BeforeCancel(){
			TDataSetNotifyEvent Result = base.get_BeforeCancel();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_BeforeCancel(TDataSetNotifyEvent Value){
			base.set_BeforeCancel(Value);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		protected internal event TDataSetNotifyEvent BeforeCancel
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeCancel += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeCancel -= value;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TDataSetNotifyEvent get_AfterCancel(){
			TDataSetNotifyEvent Result = base.get_AfterCancel();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_AfterCancel(TDataSetNotifyEvent Value){
			base.set_AfterCancel(Value);
		}
		#endregion
	}
}
