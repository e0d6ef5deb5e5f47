/*
 * Implements the abstract record-buffer core of a dataset. Descendants supply the cursor through
 * GetRecord, InternalOpen, InternalClose and related overrides, while this class keeps a window of
 * record buffers, the edit-state machine and the notification flow to attached data sources.
 * FBuffers holds FBufferCount+1 native buffers: rows occupy slots 0 to FRecordCount-1,
 * FActiveRecord marks the current row, and the slot at FRecordCount is a spare. GetNextRecord,
 * GetPriorRecord, Insert and Resync read into that spare and then rotate it with MoveBuffer.
 * Visible state changes go through SetState, which raises deUpdateState, and DataEvent passes
 * events to the data sources and the designer unless DisableControls has raised FDisableCount.
 * Opening runs SetActive, OpenCursor, DoInternalOpen and OpenCursorComplete in that order, closing
 * runs CloseCursor, and many remaining members forward to TComponentHelper, TPersistentHelper or
 * TObjectHelper or are overridable hooks with default bodies.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;
namespace Elrevia.Vcl
{
	/// <summary>
	/// Abstract base: the cursor primitives are left abstract, and the IProviderSupport members are
	/// implemented explicitly by forwarding to protected virtual PS methods with default behaviour.
	/// </summary>
	[RootDesignerSerializer("", "", false)]
	[TUnitName("Elrevia.Vcl.Db")]
	public abstract class TDataSet : Component, IProviderSupport, IDisposable, u, ac
	{
		/// <summary>
		/// Class-reference object for TDataSet. The constructor records TDataSet's type handle in
		/// FInstanceTypeHandle, and the static instance bgx is built once. The dataset constructor
		/// stores ClassType() cast to this type in FNestedDatasetClass, which SetDataSetField and
		/// CreateNestedDataSet consult.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class tq : e
		{
			public static tq bgx;

			public tq()
			{
				FInstanceTypeHandle = typeof(TDataSet).TypeHandle;
			}

			/// <summary>
			/// Builds bgx, then forces TDataSet's static constructor to run. That constructor in
			/// turn runs the Db class constructor, so Db is initialised before any factory call.
			/// </summary>
			static tq()
			{
				bgx = new TDataSet.tq();
				RuntimeHelpers.RunClassConstructor(typeof(TDataSet).TypeHandle);
			}

			/// <summary>
			/// Factory reached by CreateNestedDataSet through NestedDataSetClass. It passes AOwner
			/// as the single constructor argument to Activator.CreateInstance for typeof(TDataSet),
			/// and the caller casts the returned object back to TDataSet.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result = Activator.CreateInstance(typeof(TDataSet), new object[] { AOwner });
				return result;
			}

			/// <summary>
			/// Registry updates are delegated to TComponentHelper, with this class-reference object
			/// as the subject.
			/// </summary>
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}

		/// <summary>
		/// Argument bundle passed by ref through the recursive BindFieldList, so nested ADT and
		/// array fields share the same Binding flag without extra parameters.
		/// </summary>
		private struct BindFieldsState
		{
			public bool Binding;
		}

		/// <summary>
		/// Carries the event and its Info through DataEvent. The deUpdateState case may rewrite
		/// both members before the data sources see them, and NotifyFieldChange and
		/// NotifyDataSetChange read them by ref.
		/// </summary>
		private struct DataEventState
		{
			public object Info;
			public TDataEvent Event;
		}

		/// <summary>
		/// Holds the new name and the name before renaming for RenameNestedFields, which swaps a
		/// leading OldName in owned field names for Value.
		/// </summary>
		private struct RenameState
		{
			public string Value;
			public string OldName;
		}

		//
		// Fields
		//
		internal TFields FFields;
		/// <summary>
		/// Aggregate fields are kept apart from FFields. The constructor limits this collection to
		/// fkAggregate kinds, FindField searches it last, and GetChildren and SetName walk it too.
		/// </summary>
		internal TFields FAggFields;
		internal TFieldDefs FFieldDefs;
		/// <summary>
		/// Flattened list of field definitions. BindFieldList finds each data field here by
		/// FullName and turns the list index into a field number, and CreateFields reads it when
		/// ObjectView is off.
		/// </summary>
		internal TFieldDefList FFieldDefList;
		internal TFieldList FFieldList;
		internal TObjectList FDataSources;
		/// <summary>
		/// Head of a singly linked chain through TDataLink.FNext. UpdateBufferCount rebuilds it
		/// from every data source, and SetBufferCount and UpdateFirstRecords walk it to keep each
		/// active link's FFirstRecord aligned with the buffer window.
		/// </summary>
		internal TDataLink FFirstDataLink;
		/// <summary>
		/// Number of rows the window may hold. SetBufferCount sets it to the largest link request
		/// and sizes FBuffers to one slot more than this.
		/// </summary>
		internal int FBufferCount;
		/// <summary>
		/// Rows currently loaded into FBuffers, from 0 up to FBufferCount; the slot at this index
		/// is the spare read target.
		/// </summary>
		internal int FRecordCount;
		/// <summary>
		/// Index within FBuffers of the current row. IsEmpty is true whenever this is not below
		/// FRecordCount.
		/// </summary>
		internal int FActiveRecord;
		/// <summary>
		/// Buffer index the underlying cursor was last positioned on, or -1 when that is unknown.
		/// SetCurrentRecord skips repositioning when this already equals the requested index, and
		/// CursorPosChanged resets it to force the next move.
		/// </summary>
		internal int FCurrentRecord;
		/// <summary>
		/// Native record buffers obtained through AllocRecordBuffer and released through
		/// FreeRecordBuffer. SetBufListSize is what resizes the array, and MoveBuffer rotates the
		/// pointers without copying record data.
		/// </summary>
		internal IntPtr[] FBuffers;
		internal IntPtr FCalcBuffer;
		internal int FBookmarkSize;
		/// <summary>
		/// Bytes of calculated-field storage. BindFieldList gives each calculated or lookup field
		/// an offset here and adds its DataSize plus one byte. GetCalcFields does nothing when this
		/// is zero and no internal calc field exists.
		/// </summary>
		internal int FCalcFieldsSize;
		internal TDataSetDesigner FDesigner;
		/// <summary>
		/// Nesting depth of DisableControls and SetTempState. While it is nonzero, DataEvent
		/// withholds most events from data sources and the designer.
		/// </summary>
		internal int FDisableCount;
		/// <summary>
		/// Count of bound blob fields; BindFieldList hands out 0, 1, 2 and so on as each blob
		/// field's FOffset.
		/// </summary>
		internal int FBlobFieldCount;
		internal string FFilterText;
		internal int FBlockReadSize;
		internal TCheckConstraints FConstraints;
		internal TDataSetField FDataSetField;
		internal bool FIsUniDirectional;
		internal TObjectList FNestedDataSets;
		/// <summary>
		/// Class-reference object whose factory builds nested datasets. SetDataSetField requires a
		/// child's class to inherit from the parent's value.
		/// </summary>
		internal TDataSet.tq FNestedDatasetClass;
		internal object FReserved;
		/// <summary>
		/// Added to a FieldDefList index to form a bound field's FFieldNo. With the default of 1,
		/// the definition at index 0 becomes field number 1.
		/// </summary>
		internal int FFieldNoOfs;
		internal TFilterOptions FFilterOptions;
		internal TDataSetState FState;
		/// <summary>
		/// Event that EnableControls replays when the outermost DisableControls is undone.
		/// DisableControls resets it to deDataSetChange, and DataEvent raises it to deLayoutChange
		/// for layout or state changes made in the meantime.
		/// </summary>
		internal TDataEvent FEnableEvent;
		/// <summary>
		/// State captured by the outermost DisableControls. EnableControls compares it with the
		/// final state to decide whether a deUpdateState is owed.
		/// </summary>
		internal TDataSetState FDisableState;
		internal bool FBOF;
		internal bool FEOF;
		internal bool FModified;
		/// <summary>
		/// Value of Active read from a stream. SetActive stores it while csReading is set, and
		/// Loaded applies it once loading ends.
		/// </summary>
		internal bool FStreamedActive;
		/// <summary>
		/// Set by BindFieldList when any definition is an internal calc field. It makes
		/// GetCalcFields run and makes data-field changes refresh those fields.
		/// </summary>
		internal bool FInternalCalcFields;
		internal bool FFound;
		/// <summary>
		/// True when the open started with no fields present, as decided in DoInternalOpen;
		/// CloseCursor clears it.
		/// </summary>
		internal bool FDefaultFields;
		internal bool FAutoCalcFields;
		internal bool FFiltered;
		internal bool FObjectView;
		internal bool FSparseArrays;
		/// <summary>
		/// Set only after InternalOpen returns. OpenCursorComplete uses it to tell a finished open
		/// from a failed one, and CloseCursor clears it.
		/// </summary>
		internal bool FInternalOpenComplete;
		internal TDataSetNotifyEvent FBeforeOpen;
		internal TDataSetNotifyEvent FAfterOpen;
		internal TDataSetNotifyEvent FBeforeClose;
		internal TDataSetNotifyEvent FAfterClose;
		internal TDataSetNotifyEvent FBeforeInsert;
		internal TDataSetNotifyEvent FAfterInsert;
		internal TDataSetNotifyEvent FBeforeEdit;
		internal TDataSetNotifyEvent FAfterEdit;
		internal TDataSetNotifyEvent FBeforePost;
		internal TDataSetNotifyEvent FAfterPost;
		internal TDataSetNotifyEvent FBeforeCancel;
		internal TDataSetNotifyEvent FAfterCancel;
		internal TDataSetNotifyEvent FBeforeDelete;
		internal TDataSetNotifyEvent FAfterDelete;
		internal TDataSetNotifyEvent FBeforeRefresh;
		internal TDataSetNotifyEvent FAfterRefresh;
		internal TDataSetNotifyEvent FBeforeScroll;
		internal TDataSetNotifyEvent FAfterScroll;
		internal TDataSetNotifyEvent FOnNewRecord;
		internal TDataSetNotifyEvent FOnCalcFields;
		internal TDataSetErrorEvent FOnEditError;
		internal TDataSetErrorEvent FOnPostError;
		internal TDataSetErrorEvent FOnDeleteError;
		internal TFilterRecordEvent FOnFilterRecord;
		/// <summary>
		/// Guards Dispose so the teardown runs once.
		/// </summary>
		protected internal bool Disposed_;

		//
		// Constructors
		//
		static TDataSet()
		{
			// Forces the Db class constructor to run first, since instance code reads static
			// members of Db such as BaseFieldTypes and DefaultFieldClasses.
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}

		/// <summary>
		/// Creates the owned collections and puts the window in its closed shape. FFieldNoOfs
		/// starts at 1, so the first definition binds as field number 1, and FAggFields accepts
		/// only aggregate fields. ClearBuffers leaves FCurrentRecord at -1 with BOF and EOF set, so
		/// IsEmpty is true before any open. FNestedDatasetClass comes from ClassType(), cast to tq.
		/// </summary>
		public TDataSet(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FIsUniDirectional = false;
			FFieldDefs = new TFieldDefs(this);
			FFieldDefList = new TFieldDefList(this);
			FFields = new TFields(this);
			FFieldList = new TFieldList(this);
			FDataSources = new TObjectList(false);
			FAutoCalcFields = true;
			FConstraints = new TCheckConstraints(this);
			FNestedDatasetClass = ClassType() as Elrevia.Vcl.TDataSet.tq;
			FAggFields = new TFields(this);
			FAggFields.ValidFieldKinds = TFieldKinds.fkAggregate;
			FFieldNoOfs = 1;
			ClearBuffers();
			Elrevia.Vcl.Units.Db.RPR();
		}

		//
		// Methods
		//
		private static object ExceptObject(Exception ex)
		{
			// Unwraps a RuntimeWrappedException, which the runtime uses for thrown objects that
			// are not Exception instances, so the catch blocks see the thrown object itself.
			RuntimeWrappedException wrapped = ex as RuntimeWrappedException;
			return wrapped != null ? wrapped.WrappedException : ex;
		}

		/// <summary>
		/// Cursor primitives every descendant must supply. GetRecord fills a buffer for a move
		/// relative to the cursor, InternalOpen and InternalClose manage the cursor,
		/// InternalInitFieldDefs fills FieldDefs, and IsCursorOpen reports whether the cursor
		/// exists.
		/// </summary>
		protected internal abstract TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck);
		protected internal abstract void InternalClose();
		protected internal abstract void InternalInitFieldDefs();
		protected internal abstract void InternalOpen();
		protected internal abstract bool IsCursorOpen();

		/// <summary>
		/// Registers a data source and points it back at this dataset. The buffer count is
		/// recomputed before the source refreshes its state, so its links already see a window of
		/// the right size.
		/// </summary>
		internal void AddDataSource(TDataSource DataSource)
		{
			FDataSources.Add(DataSource);
			DataSource.FDataSet = this;
			UpdateBufferCount();
			DataSource.UpdateState();
		}

		/// <summary>
		/// Shared body of InsertRecord and AppendRecord. It builds a new row in the active slot,
		/// fills it from Values and posts it in one step with controls disabled. FState is assigned
		/// directly rather than through SetState, so no deUpdateState reaches the data sources in
		/// between.
		/// </summary>
		internal void AddRecord([In] object[] Values, bool Append)
		{
			BeginInsertAppend();
			if (!Append)
			{
				UpdateCursorPos();
			}
			DisableControls();
			try
			{
				// Rotates the spare slot at FRecordCount into the active position. For example,
				// with rows [A,B,C], spare S and FActiveRecord 1, the array becomes [A,S,B,C].
				MoveBuffer(FRecordCount, FActiveRecord);
				try
				{
					IntPtr buffer = ActiveBuffer();
					InitRecord(buffer);
					FState = TDataSetState.dsInsert;
					try
					{
						DoOnNewRecord();
						DoAfterInsert();
						SetFields(Values);
						DoBeforePost();
						InternalAddRecord(buffer, Append);
					}
					finally
					{
						// Whether or not the add succeeds, field buffers are released and the
						// dataset returns to browse with Modified cleared.
						FreeFieldBuffers();
						FState = TDataSetState.dsBrowse;
						FModified = false;
					}
				}
				catch (Exception ex)
				{
					Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
					// Undoes the earlier rotation, so the spare returns to index FRecordCount and
					// the loaded rows keep their order.
					MoveBuffer(FActiveRecord, FRecordCount);
					throw;
				}
				// Rereads the window around the new row with the default mode; AfterPost follows
				// only when every step above succeeded.
				Resync(default(TResyncMode));
				DoAfterPost();
			}
			finally
			{
				// Balances DisableControls; if this was the outermost call, data sources receive
				// the deferred event.
				EnableControls();
			}
		}

		/// <summary>
		/// Checks shared by Insert, Append and AddRecord, in this order: any pending edit is posted
		/// or cancelled, the dataset must be modifiable, BeforeInsert fires, a nested dataset puts
		/// its parent into edit, and BeforeScroll fires.
		/// </summary>
		internal void BeginInsertAppend()
		{
			CheckBrowseMode();
			CheckCanModify();
			DoBeforeInsert();
			CheckParentState();
			DoBeforeScroll();
		}

		/// <summary>
		/// Reports SDataSetReadOnly when CanModify is false; GetCanModify is virtual and true in
		/// the base class.
		/// </summary>
		internal void CheckCanModify()
		{
			if (!CanModify)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSetReadOnly"), this);
			}
		}

		/// <summary>
		/// Runs Operation after syncing the cursor, repeating it on EDatabaseError as the handler
		/// directs. The action starts as daFail, so with no handler, or a handler that leaves it,
		/// the original error is rethrown. daAbort calls SysUtils.Abort, and any other value loops
		/// and runs the operation again. Exceptions of other types pass straight through.
		/// </summary>
		internal void CheckOperation(TDataOperation Operation, TDataSetErrorEvent ErrorEvent)
		{
			bool done = false;
			do
			{
				try
				{
					UpdateCursorPos();
					Operation.Invoke();
					done = true;
				}
				catch (EDatabaseError ex)
				{
					Elrevia.Delphi.Units.System.bns = ex;
					TDataAction action = TDataAction.daFail;
					if (ErrorEvent != null)
					{
						ErrorEvent.Invoke(this, ex, ref action);
					}
					if (action == TDataAction.daFail)
					{
						throw;
					}
					if (action == TDataAction.daAbort)
					{
						SysUtils.Abort();
					}
					Elrevia.Delphi.Units.System.bns = null;
				}
			}
			while (!done);
		}

		/// <summary>
		/// Before a nested dataset inserts, the dataset owning its DataSetField is switched to edit
		/// through Edit.
		/// </summary>
		internal void CheckParentState()
		{
			if (DataSetField != null)
			{
				DataSetField.DataSet.Edit();
			}
		}

		/// <summary>
		/// Validation called by InternalPost. The first required, writable fkData field that is
		/// null gets focus and an SFieldRequired error naming its DisplayName. Calculated, lookup
		/// and read-only fields are not checked.
		/// </summary>
		internal void CheckRequiredFields()
		{
			for (int i = 0; i <= FFields.Count - 1; i++)
			{
				TField field = FFields[i];
				if (field.Required && !field.ReadOnly && field.FieldKind == TFieldKind.fkData && field.IsNull)
				{
					field.FocusControl();
					Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldRequired"), new object[]
					{
						field.DisplayName
					}, null);
				}
			}
		}

		/// <summary>
		/// Opens the cursor and builds the first window. DefaultFields is decided before
		/// InternalOpen from whether any fields exist, and FInternalOpenComplete is set only if
		/// InternalOpen returns. UpdateBufferCount then sizes the buffers and reads rows, and BOF
		/// is set because the window starts at the first row.
		/// </summary>
		internal void DoInternalOpen()
		{
			FDefaultFields = FieldCount == 0;
			InternalOpen();
			FInternalOpenComplete = true;
			UpdateBufferCount();
			FBOF = true;
		}

		/// <summary>
		/// Completes Insert and Append once the new buffer is in place. It enters dsInsert and runs
		/// OnNewRecord, and only afterwards clears Modified, so values the handler assigns leave
		/// Modified false. If OnNewRecord throws, the new row is discarded by returning to browse
		/// and resyncing before rethrowing.
		/// </summary>
		internal void EndInsertAppend()
		{
			SetState(TDataSetState.dsInsert);
			try
			{
				DoOnNewRecord();
			}
			catch (Exception ex)
			{
				Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
				UpdateCursorPos();
				FreeFieldBuffers();
				SetState(TDataSetState.dsBrowse);
				Resync(default(TResyncMode));
				throw;
			}
			FModified = false;
			DataEvent(TDataEvent.deDataSetChange, 0);
			DoAfterInsert();
			DoAfterScroll();
		}

		/// <summary>
		/// dsOpening counts as inactive, which lets SetActive open a dataset that OpenParentDataSet
		/// has marked as opening.
		/// </summary>
		internal bool GetActive()
		{
			return State != TDataSetState.dsInactive && State != TDataSetState.dsOpening;
		}

		/// <summary>
		/// Only the upper bound is checked. Any index past the end of FBuffers, and any index at
		/// all when FBuffers is null, yields IntPtr.Zero.
		/// </summary>
		internal IntPtr GetBuffer(int Index)
		{
			if (Index <= (FBuffers != null ? FBuffers.Length : 0) - 1)
			{
				return FBuffers[Index];
			}
			return IntPtr.Zero;
		}

		internal int GetFieldCount()
		{
			return FFields.Count;
		}

		/// <summary>
		/// A name list containing ';' returns an object array with one value per field in list
		/// order; for example, "ID;Name" gives the ID value and then the Name value. A single name
		/// returns that field's Value, and unknown names raise through FieldByName.
		/// </summary>
		[return: Variant]
		internal object GetFieldValue([In] string FieldName)
		{
			object result;
			if (Elrevia.Delphi.Units.System.Pos(";", FieldName) != 0)
			{
				TObjectList fieldList = new TObjectList(false);
				try
				{
					GetFieldList(fieldList, FieldName);
					result = Array.CreateInstance(typeof(object), fieldList.Count);
					for (int i = 0; i <= fieldList.Count - 1; i++)
					{
						VariantHelper.set_Items(result, new int[] { i }, ((TField)fieldList[i]).Value);
					}
				}
				finally
				{
					fieldList.Free();
				}
			}
			else
			{
				result = FieldByName(FieldName).Value;
			}
			return result;
		}

		internal bool GetFound()
		{
			return FFound;
		}

		/// <summary>
		/// Created on first access. DestroyFields, CancelNestedDataSets and the notification
		/// helpers test the field directly, so they treat a list that was never created as empty.
		/// </summary>
		internal TObjectList GetNestedDataSets()
		{
			if (FNestedDataSets == null)
			{
				FNestedDataSets = new TObjectList(false);
			}
			return FNestedDataSets;
		}

		/// <summary>
		/// Moves the buffer at CurIndex to NewIndex and shifts the entries between them by one; no
		/// record data is copied. For example, [A,B,C,D] with MoveBuffer(0,3) becomes [B,C,D,A],
		/// and MoveBuffer(3,0) gives [D,A,B,C]. Unidirectional datasets never rotate.
		/// </summary>
		internal void MoveBuffer(int CurIndex, int NewIndex)
		{
			if (!IsUniDirectional && CurIndex != NewIndex)
			{
				IntPtr buffer = FBuffers[CurIndex];
				if (CurIndex < NewIndex)
				{
					for (int i = CurIndex; i <= NewIndex - 1; i++)
					{
						FBuffers[i] = FBuffers[i + 1];
					}
				}
				else
				{
					for (int i = CurIndex; i >= NewIndex + 1; i--)
					{
						FBuffers[i] = FBuffers[i - 1];
					}
				}
				FBuffers[NewIndex] = buffer;
			}
		}

		/// <summary>
		/// Reverse of AddDataSource. The source is detached and updates its state before the window
		/// shrinks to what the remaining links need.
		/// </summary>
		internal void RemoveDataSource(TDataSource DataSource)
		{
			DataSource.FDataSet = null;
			FDataSources.Remove(DataSource);
			DataSource.UpdateState();
			UpdateBufferCount();
		}

		/// <summary>
		/// Resizes the window. When a non-empty window shrinks, the rows kept start at delta, the
		/// smallest of FActiveRecord and each active link's FFirstRecord, clamped so delta plus
		/// Value stays below the array length. Indexes and link offsets then shift down by delta.
		/// For example, with 10 slots plus a spare, Value 3, active row 7 and no links, delta is 7:
		/// slots 7 to 9 move to 0 to 2, FActiveRecord becomes 0 and FRecordCount becomes 3.
		/// </summary>
		internal void SetBufferCount(int Value)
		{
			if (FBufferCount != Value)
			{
				if (FBufferCount > Value && FRecordCount > 0)
				{
					int delta = FActiveRecord;
					for (TDataLink link = FFirstDataLink; link != null; link = link.FNext)
					{
						if (link.Active && link.FFirstRecord < delta)
						{
							delta = link.FFirstRecord;
						}
					}
					int bufferLength = FBuffers != null ? FBuffers.Length : 0;
					if (delta + Value >= bufferLength)
					{
						delta = bufferLength - Value - 1;
					}
					for (int i = 0; i <= Value - 1; i++)
					{
						MoveBuffer(i + delta, i);
					}
					FActiveRecord -= delta;
					if (FCurrentRecord != -1)
					{
						FCurrentRecord -= delta;
					}
					if (FRecordCount > Value)
					{
						FRecordCount = Value;
					}
					UpdateFirstRecords(this, -delta);
				}
				// The array always has one more slot than the window, for the spare. Unless the
				// component is being destroyed, the window is then topped up with following rows
				// and then with preceding rows, and link offsets shift by the number of preceding
				// rows added.
				SetBufListSize(Value + 1);
				FBufferCount = Value;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
				{
					GetNextRecords();
					UpdateFirstRecords(this, GetPriorRecords());
				}
			}
		}

		/// <summary>
		/// Assign is called on the owned collection, so the FConstraints reference itself never
		/// changes.
		/// </summary>
		internal void SetConstraints(TCheckConstraints Value)
		{
			FConstraints.Assign(Value);
		}

		internal void SetFieldDefs(TFieldDefs Value)
		{
			FieldDefs.Assign(Value);
		}

		/// <summary>
		/// Mirror of GetFieldValue. For a ';' list, Value is indexed by position, so element 0 goes
		/// to the first named field; Value needs at least as many elements as there are names.
		/// </summary>
		internal void SetFieldValue([In] string FieldName, [In] [Variant] object Value)
		{
			if (Elrevia.Delphi.Units.System.Pos(";", FieldName) != 0)
			{
				TObjectList fieldList = new TObjectList(false);
				try
				{
					GetFieldList(fieldList, FieldName);
					for (int i = 0; i <= fieldList.Count - 1; i++)
					{
						TField field = fieldList[i] as TField;
						field.Value = VariantHelper.get_Items(Value, new int[] { i });
					}
				}
				finally
				{
					fieldList.Free();
				}
			}
			else
			{
				FieldByName(FieldName).Value = Value;
			}
		}

		/// <summary>
		/// Only allowed while closed: CheckInactive reports an error, or closes the dataset at
		/// design time.
		/// </summary>
		internal void SetSparseArrays(bool Value)
		{
			CheckInactive();
			FSparseArrays = Value;
		}

		/// <summary>
		/// Default IProviderSupport behaviour. Transaction and parameter hooks do nothing,
		/// PSExecute and PSExecuteStatement report a not-supported error, and queries for
		/// parameters, index order and index definitions return null. Each explicit interface
		/// member forwards to its virtual method, so descendants override the virtual ones.
		/// </summary>
		protected internal virtual void PSEndTransaction(bool Commit)
		{
		}

		void IProviderSupport.PSEndTransaction(bool Commit)
		{
			this.PSEndTransaction(Commit);
		}

		protected internal virtual void PSExecute()
		{
			Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SProviderExecuteNotSupported"), this);
		}

		void IProviderSupport.PSExecute()
		{
			this.PSExecute();
		}

		protected internal virtual int PSExecuteStatement([In] string ASQL, TParams AParams, ref object ResultSet)
		{
			Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SProviderSQLNotSupported"), this);
			return 0;
		}

		int IProviderSupport.PSExecuteStatement(string ASQL, TParams AParams, ref object ResultSet)
		{
			return this.PSExecuteStatement(ASQL, AParams, ref ResultSet);
		}

		protected internal virtual void PSGetAttributes(TList List)
		{
		}

		void IProviderSupport.PSGetAttributes(TList List)
		{
			this.PSGetAttributes(List);
		}

		protected internal virtual TIndexDef PSGetDefaultOrder()
		{
			return null;
		}

		TIndexDef IProviderSupport.PSGetDefaultOrder()
		{
			return this.PSGetDefaultOrder();
		}

		/// <summary>
		/// Joins the FieldName of each field flagged pfInKey with ';' in Fields order, for example
		/// "ID;Code". With no flagged fields the result stays null.
		/// </summary>
		protected internal virtual string PSGetKeyFields()
		{
			string result = null;
			for (int i = 0; i <= Fields.Count - 1; i++)
			{
				if ((Fields[i].ProviderFlags & TProviderFlags.pfInKey) != 0)
				{
					if (Elrevia.Delphi.Units.System.bpe(result, "") != 0)
					{
						result += ";";
					}
					result += Fields[i].FieldName;
				}
			}
			return result;
		}

		string IProviderSupport.PSGetKeyFields()
		{
			return this.PSGetKeyFields();
		}

		protected internal virtual TParams PSGetParams()
		{
			return null;
		}

		TParams IProviderSupport.PSGetParams()
		{
			return this.PSGetParams();
		}

		protected internal virtual string PSGetQuoteChar()
		{
			return "";
		}

		string IProviderSupport.PSGetQuoteChar()
		{
			return this.PSGetQuoteChar();
		}

		protected internal virtual string PSGetTableName()
		{
			return "";
		}

		string IProviderSupport.PSGetTableName()
		{
			return this.PSGetTableName();
		}

		protected internal virtual TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes)
		{
			return null;
		}

		TIndexDefs IProviderSupport.PSGetIndexDefs(TIndexOptions IndexTypes)
		{
			return this.PSGetIndexDefs(IndexTypes);
		}

		/// <summary>
		/// Builds an EUpdateError from E.Message, an empty string, 1, the previous error's
		/// ErrorCode (0 when Prev is null) and E itself.
		/// </summary>
		protected internal virtual EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			int prevError;
			if (Prev != null)
			{
				prevError = Prev.ErrorCode;
			}
			else
			{
				prevError = 0;
			}
			return new EUpdateError(E.Message, "", 1, prevError, E);
		}

		EUpdateError IProviderSupport.PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			return this.PSGetUpdateException(E, Prev);
		}

		protected internal virtual bool PSInTransaction()
		{
			return false;
		}

		bool IProviderSupport.PSInTransaction()
		{
			return this.PSInTransaction();
		}

		/// <summary>
		/// In the base class the dataset reports that it is not in a transaction, not SQL based and
		/// without SQL support, and PSUpdateRecord returns false.
		/// </summary>
		protected internal virtual bool PSIsSQLBased()
		{
			return false;
		}

		bool IProviderSupport.PSIsSQLBased()
		{
			return this.PSIsSQLBased();
		}

		protected internal virtual bool PSIsSQLSupported()
		{
			return false;
		}

		bool IProviderSupport.PSIsSQLSupported()
		{
			return this.PSIsSQLSupported();
		}

		protected internal virtual void PSReset()
		{
		}

		void IProviderSupport.PSReset()
		{
			this.PSReset();
		}

		protected internal virtual void PSSetParams(TParams AParams)
		{
		}

		void IProviderSupport.PSSetParams(TParams AParams)
		{
			this.PSSetParams(AParams);
		}

		protected internal virtual void PSSetCommandText([In] string CommandText)
		{
		}

		void IProviderSupport.PSSetCommandText(string CommandText)
		{
			this.PSSetCommandText(CommandText);
		}

		protected internal virtual void PSStartTransaction()
		{
		}

		void IProviderSupport.PSStartTransaction()
		{
			this.PSStartTransaction();
		}

		protected internal virtual bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
		{
			return false;
		}

		bool IProviderSupport.PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
		{
			return this.PSUpdateRecord(UpdateKind, Delta);
		}

		protected internal virtual void ResetAggField(TField Field)
		{
		}

		/// <summary>
		/// Resets the per-binding totals before BindFieldList recomputes them. Because of this
		/// reset, binding again after a layout change does not double-count calculated-field bytes
		/// or blob slots.
		/// </summary>
		protected internal void BindFields(bool Binding)
		{
			BindFieldsState state;
			state.Binding = Binding;
			FCalcFieldsSize = 0;
			FBlobFieldCount = 0;
			FInternalCalcFields = false;
			BindFieldList(this, ref state, Fields);
		}

		/// <summary>
		/// A bookmark exists only for a bidirectional, non-empty dataset in browse, edit or insert
		/// whose active buffer reports bfCurrent.
		/// </summary>
		protected internal bool BookmarkAvailable()
		{
			if (IsUniDirectional)
			{
				return false;
			}
			TDataSetState state = State;
			return (state == TDataSetState.dsBrowse || state == TDataSetState.dsEdit || state == TDataSetState.dsInsert)
				&& !IsEmpty()
				&& GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent;
		}

		/// <summary>
		/// Records Buffer as CalcBuffer. Outside dsInternalCalc and for bidirectional datasets, it
		/// then clears calculated storage and recomputes each lookup field. OnCalcFields runs in
		/// every case.
		/// </summary>
		protected internal virtual void CalculateFields(IntPtr Buffer)
		{
			FCalcBuffer = Buffer;
			if (State != TDataSetState.dsInternalCalc && !IsUniDirectional)
			{
				ClearCalcFields(CalcBuffer);
				for (int i = 0; i <= FFields.Count - 1; i++)
				{
					TField field = FFields[i];
					if (field.FieldKind == TFieldKind.fkLookup)
					{
						field.CalcLookupValue();
					}
				}
			}
			DoOnCalcFields();
		}

		protected internal virtual void CheckActive()
		{
			if (State == TDataSetState.dsInactive)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSetClosed"), this);
			}
		}

		protected internal void CheckBiDirectional()
		{
			if (IsUniDirectional)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSetUnidirectional"), this);
			}
		}

		/// <summary>
		/// Compares a field with its definition. Base types from Db.BaseFieldTypes must match, and
		/// BCD, bytes, varbytes and reference fields must have equal sizes. A writable string field
		/// larger than its definition is shrunk to fit; for example, Size 50 against a definition
		/// of 30 becomes 30.
		/// </summary>
		protected internal virtual void CheckFieldCompatibility(TField Field, TFieldDef FieldDef)
		{
			if (Db.BaseFieldTypes[(int)Field.DataType] != Db.BaseFieldTypes[(int)FieldDef.DataType])
			{
				Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldTypeMismatch"), new object[]
				{
					Field.DisplayName,
					Db.FieldTypeNames[(int)Field.DataType],
					Db.FieldTypeNames[(int)FieldDef.DataType]
				}, this);
			}
			TFieldType dataType = Field.DataType;
			if (dataType == TFieldType.ftBCD || dataType == TFieldType.ftBytes || dataType == TFieldType.ftVarBytes || dataType == TFieldType.ftReference)
			{
				if (Field.Size != FieldDef.Size)
				{
					Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldSizeMismatch"), new object[]
					{
						Field.DisplayName,
						Field.Size,
						FieldDef.Size
					}, this);
				}
			}
			dataType = Field.DataType;
			if (dataType == TFieldType.ftString || dataType == TFieldType.ftFixedChar || dataType == TFieldType.ftWideString)
			{
				if (Field.Size > FieldDef.Size && !Field.ReadOnly)
				{
					Field.Size = FieldDef.Size;
				}
			}
		}

		/// <summary>
		/// An open dataset is closed instead of failing while the component is designing or
		/// updating; otherwise SDataSetOpen is reported.
		/// </summary>
		protected internal virtual void CheckInactive()
		{
			if (Active)
			{
				if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csDesigning | TComponentState.csUpdating)) != 0)
				{
					Close();
				}
				else
				{
					Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSetOpen"), this);
				}
			}
		}

		/// <summary>
		/// Empties the window without freeing buffers: no rows, the active index at 0, the cursor
		/// position unknown (-1), and both BOF and EOF set.
		/// </summary>
		protected internal virtual void ClearBuffers()
		{
			FRecordCount = 0;
			FActiveRecord = 0;
			FCurrentRecord = -1;
			FBOF = true;
			FEOF = true;
		}

		protected internal virtual void ClearCalcFields(IntPtr Buffer)
		{
		}

		protected internal virtual void CloseBlob(TField Field)
		{
		}

		/// <summary>
		/// Tears down in a fixed order. Setting BlockReadSize to 0 leaves block-read state, and
		/// field buffers and the window are released before the buffer array shrinks to nothing.
		/// Only then does InternalClose close the cursor.
		/// </summary>
		protected internal virtual void CloseCursor()
		{
			BlockReadSize = 0;
			FInternalOpenComplete = false;
			FreeFieldBuffers();
			ClearBuffers();
			SetBufListSize(0);
			InternalClose();
			FBufferCount = 0;
			FDefaultFields = false;
		}

		/// <summary>
		/// Builds default fields from definitions. With ObjectView the top-level FieldDefs are
		/// used; otherwise the flattened FieldDefList is used, skipping types from ftADT through
		/// ftDataSet and naming each field from the list's string entry. Unknown types are skipped,
		/// hidden columns are included only when HiddenFields is set, and key flags are applied
		/// last.
		/// </summary>
		protected internal virtual void CreateFields()
		{
			if (ObjectView)
			{
				for (int i = 0; i <= FieldDefs.Count - 1; i++)
				{
					TFieldDef fieldDef = FieldDefs[i];
					if (fieldDef.DataType != TFieldType.ftUnknown)
					{
						if ((fieldDef.Attributes & TFieldAttributes.faHiddenCol) == 0 || FieldDefs.HiddenFields)
						{
							fieldDef.CreateField(this, null, "", true);
						}
					}
				}
			}
			else
			{
				for (int i = 0; i <= FieldDefList.Count - 1; i++)
				{
					TFieldDef fieldDef = FieldDefList[i];
					if (fieldDef.DataType != TFieldType.ftUnknown)
					{
						TFieldType dataType = fieldDef.DataType;
						if (dataType < TFieldType.ftADT || dataType > TFieldType.ftDataSet)
						{
							if ((fieldDef.Attributes & TFieldAttributes.faHiddenCol) == 0 || FieldDefs.HiddenFields)
							{
								fieldDef.CreateField(this, null, ((TStrings)FieldDefList)[i], true);
							}
						}
					}
				}
			}
			SetKeyFieldFlags(this);
		}

		/// <summary>
		/// The child is put in object view and attached to DataSetField. If either assignment
		/// throws, the half-built dataset is freed before rethrowing.
		/// </summary>
		protected internal virtual TDataSet CreateNestedDataSet(TDataSetField DataSetField)
		{
			TDataSet result = NestedDataSetClass.__n44d8890f883820620ec58307(DataSetField) as TDataSet;
			try
			{
				result.ObjectView = true;
				result.DataSetField = DataSetField;
			}
			catch (Exception ex)
			{
				Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
				result.Free();
				throw;
			}
			return result;
		}

		/// <summary>
		/// Converts one field value between the in-memory form read by fields and the native record
		/// form. ToNative true reads the in-memory form from Source and writes the native form to
		/// Dest; ToNative false does the reverse.
		/// </summary>
		protected internal virtual void DataConvert(TField Field, IntPtr Source, IntPtr Dest, bool ToNative)
		{
			TTimeStamp timeStamp;
			byte[] bytes;
			ushort size;
			switch (Field.DataType)
			{
				// BCD: the in-memory value is an 8-byte OLE currency, and the native form is a
				// 34-byte block from TBcd.ToBytes.
				case TFieldType.ftBCD:
					if (ToNative)
					{
						TBcd bcd = new TBcd(Currency.FromOACurrency(Marshal.ReadInt64(Source)), 32, Field.Size);
						bcd.aqw();
						bytes = TBcd.ToBytes(bcd);
						Marshal.Copy(bytes, 0, Dest, 34);
					}
					else
					{
						bytes = new byte[34];
						Marshal.Copy(Source, bytes, 0, 34);
						Currency value = (Currency)TBcd.FromBytes(bytes);
						Marshal.WriteInt64(Dest, value.ToOACurrency());
					}
					break;
				// Date: native storage keeps only the Date part of the TTimeStamp as a 32-bit
				// integer, and reading back sets Time to 0.
				case TFieldType.ftDate:
					if (ToNative)
					{
						timeStamp = SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
						Marshal.WriteInt32(Dest, timeStamp.Date);
					}
					else
					{
						timeStamp.Time = 0;
						timeStamp.Date = Marshal.ReadInt32(Source);
						Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(timeStamp)));
					}
					break;
				// Time: native storage keeps only the Time part, and reading back pairs it with
				// the fixed Date value 693594 before converting to TDateTime.
				case TFieldType.ftTime:
					if (ToNative)
					{
						timeStamp = SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
						Marshal.WriteInt32(Dest, timeStamp.Time);
					}
					else
					{
						timeStamp.Time = Marshal.ReadInt32(Source);
						timeStamp.Date = 693594;
						Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(timeStamp)));
					}
					break;
				// DateTime: native storage is the millisecond count from TimeStampToMSecs as a
				// double. A NaN or infinite count raises OverflowException instead of being
				// stored.
				case TFieldType.ftDateTime:
					if (ToNative)
					{
						double msecs = (double)SysUtils.TimeStampToMSecs(SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
						if (double.IsNaN(msecs) || double.IsInfinity(msecs))
						{
							throw new OverflowException();
						}
						Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits(msecs));
					}
					else
					{
						timeStamp = SysUtils.MSecsToTimeStamp(Elrevia.Delphi.Units.System.bnu(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
						Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(timeStamp)));
					}
					break;
				// Bytes, like TimeStamp and FMTBcd below, has the same layout in both directions,
				// so the field copies the data unchanged.
				case TFieldType.ftBytes:
					Field.CopyData(Source, Dest);
					break;
				// VarBytes: the native form is a 2-byte length in machine byte order followed by
				// the data. For example, FActualSize 3 writes the length and then bytes 0 to 2 at
				// offsets 2 to 4; reading back restores FActualSize from that prefix.
				case TFieldType.ftVarBytes:
					if (ToNative)
					{
						size = (ushort)((TVarBytesField)Field).FActualSize;
						bytes = BitConverter.GetBytes(size);
						Marshal.Copy(bytes, 0, Dest, 2);
						for (int i = 0; i <= size - 1; i++)
						{
							Marshal.WriteByte(Dest, i + 2, Marshal.ReadByte(Source, i));
						}
					}
					else
					{
						size = (ushort)Marshal.ReadInt16(Source);
						((TVarBytesField)Field).FActualSize = size;
						for (int i = 0; i <= size - 1; i++)
						{
							Marshal.WriteByte(Dest, i, Marshal.ReadByte(Source, i + 2));
						}
					}
					break;
				case TFieldType.ftTimeStamp:
					Field.CopyData(Source, Dest);
					break;
				case TFieldType.ftFMTBcd:
					Field.CopyData(Source, Dest);
					break;
			}
		}

		/// <summary>
		/// Central event dispatcher. Each event is first applied to this dataset, for example by
		/// marking the record modified, invalidating field or definition lists, or cascading to
		/// nested datasets. It is then forwarded to every data source and the designer, unless
		/// controls are disabled or the dataset is in dsBlockRead.
		/// </summary>
		protected internal virtual void DataEvent(TDataEvent Event, object Info)
		{
			DataEventState state;
			state.Info = Info;
			state.Event = Event;
			bool notifyDataSources = !(ControlsDisabled() || State == TDataSetState.dsBlockRead);
			switch (state.Event)
			{
				// Only data and internal calc field changes mark the record modified.
				// NotifyFieldChange then recalculates dependent fields and runs the field's change
				// handling.
				case TDataEvent.deFieldChange:
				{
					TFieldKind fieldKind = ((TField)state.Info).FieldKind;
					if (fieldKind == TFieldKind.fkData || fieldKind == TFieldKind.fkInternalCalc)
					{
						SetModified(true);
					}
					NotifyFieldChange(ref state, this);
					break;
				}
				case TDataEvent.deFieldListChange:
					FieldList.Updated = false;
					break;
				case TDataEvent.dePropertyChange:
					FieldDefs.Updated = false;
					break;
				case TDataEvent.deCheckBrowseMode:
					CheckNestedBrowseMode(this);
					break;
				case TDataEvent.deDataSetChange:
				case TDataEvent.deDataSetScroll:
					NotifyDataSetChange(ref state, this);
					break;
				// A layout change made while controls are disabled is remembered in FEnableEvent
				// for EnableControls.
				case TDataEvent.deLayoutChange:
					FieldList.Updated = false;
					if (ControlsDisabled())
					{
						FEnableEvent = TDataEvent.deLayoutChange;
					}
					break;
				// While controls are disabled, a state change is still forwarded, as
				// deDisabledStateChange with Info saying whether the dataset is open, and
				// FEnableEvent is raised to deLayoutChange for the eventual EnableControls.
				case TDataEvent.deUpdateState:
					if (ControlsDisabled())
					{
						state.Event = TDataEvent.deDisabledStateChange;
						state.Info = State != TDataSetState.dsInactive;
						notifyDataSources = true;
						FEnableEvent = TDataEvent.deLayoutChange;
					}
					break;
			}
			if (notifyDataSources)
			{
				for (int i = 0; i <= FDataSources.Count - 1; i++)
				{
					(FDataSources[i] as TDataSource).DataEvent(state.Event, state.Info);
				}
				if (FDesigner != null)
				{
					FDesigner.DataEvent(state.Event, state.Info);
				}
			}
		}

		protected internal virtual void DefChanged(object Sender)
		{
		}

		/// <summary>
		/// Clears all fields and empties the nested dataset list, if one was created.
		/// </summary>
		protected internal virtual void DestroyFields()
		{
			FFields.Clear();
			if (FNestedDataSets != null)
			{
				FNestedDataSets.Clear();
			}
		}

		/// <summary>
		/// Each Do method raises its handler only when one is assigned; they are virtual so
		/// descendants can add behaviour around the event.
		/// </summary>
		protected internal virtual void DoAfterCancel()
		{
			if (FAfterCancel != null)
			{
				FAfterCancel.Invoke(this);
			}
		}

		protected internal virtual void DoAfterClose()
		{
			if (FAfterClose != null)
			{
				FAfterClose.Invoke(this);
			}
		}

		protected internal virtual void DoAfterDelete()
		{
			if (FAfterDelete != null)
			{
				FAfterDelete.Invoke(this);
			}
		}

		protected internal virtual void DoAfterEdit()
		{
			if (FAfterEdit != null)
			{
				FAfterEdit.Invoke(this);
			}
		}

		protected internal virtual void DoAfterInsert()
		{
			if (FAfterInsert != null)
			{
				FAfterInsert.Invoke(this);
			}
		}

		/// <summary>
		/// Opening also counts as a scroll: AfterScroll follows AfterOpen whenever a first row
		/// exists.
		/// </summary>
		protected internal virtual void DoAfterOpen()
		{
			if (FAfterOpen != null)
			{
				FAfterOpen.Invoke(this);
			}
			if (!IsEmpty())
			{
				DoAfterScroll();
			}
		}

		protected internal virtual void DoAfterPost()
		{
			if (FAfterPost != null)
			{
				FAfterPost.Invoke(this);
			}
		}

		protected internal virtual void DoAfterRefresh()
		{
			if (FAfterRefresh != null)
			{
				FAfterRefresh.Invoke(this);
			}
		}

		protected internal virtual void DoAfterScroll()
		{
			if (FAfterScroll != null)
			{
				FAfterScroll.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeCancel()
		{
			if (FBeforeCancel != null)
			{
				FBeforeCancel.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeClose()
		{
			if (FBeforeClose != null)
			{
				FBeforeClose.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeDelete()
		{
			if (FBeforeDelete != null)
			{
				FBeforeDelete.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeEdit()
		{
			if (FBeforeEdit != null)
			{
				FBeforeEdit.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeInsert()
		{
			if (FBeforeInsert != null)
			{
				FBeforeInsert.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeOpen()
		{
			if (FBeforeOpen != null)
			{
				FBeforeOpen.Invoke(this);
			}
		}

		protected internal virtual void DoBeforePost()
		{
			if (FBeforePost != null)
			{
				FBeforePost.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeRefresh()
		{
			if (FBeforeRefresh != null)
			{
				FBeforeRefresh.Invoke(this);
			}
		}

		protected internal virtual void DoBeforeScroll()
		{
			if (FBeforeScroll != null)
			{
				FBeforeScroll.Invoke(this);
			}
		}

		protected internal virtual void DoOnCalcFields()
		{
			if (FOnCalcFields != null)
			{
				FOnCalcFields.Invoke(this);
			}
		}

		protected internal virtual void DoOnNewRecord()
		{
			if (FOnNewRecord != null)
			{
				FOnNewRecord.Invoke(this);
			}
		}

		protected internal TField FieldByNumber(int FieldNo)
		{
			return FFields.FieldByNumber(FieldNo);
		}

		/// <summary>
		/// The base search finds nothing, so FindFirst, FindLast, FindNext and FindPrior all return
		/// false here. Restart and GoForward encode which of them called.
		/// </summary>
		protected internal virtual bool FindRecord(bool Restart, bool GoForward)
		{
			return false;
		}

		protected internal virtual void FreeFieldBuffers()
		{
			for (int i = 0; i <= FFields.Count - 1; i++)
			{
				FFields[i].FreeBuffers();
			}
		}

		/// <summary>
		/// In the base class aggregates are Null with a group record count of 0.
		/// </summary>
		[return: Variant]
		protected internal virtual object GetAggregateValue(TField Field)
		{
			return Variants.Null();
		}

		protected internal virtual int GetAggRecordCount(TGroupPosInd Grp)
		{
			return 0;
		}

		/// <summary>
		/// Turns an empty window into a single-row one after the first successful read into slot 0,
		/// with the cursor on that row and neither BOF nor EOF set.
		/// </summary>
		protected internal virtual void ActivateBuffers()
		{
			FRecordCount = 1;
			FActiveRecord = 0;
			FCurrentRecord = 0;
			FBOF = false;
			FEOF = false;
		}

		/// <summary>
		/// Packs the active row's bookmark into a string. A zeroed native block of BookmarkSize
		/// bytes is filled by GetBookmarkData, read back as BookmarkSize ANSI characters and then
		/// freed. Insert and SetBookmarkStr turn such strings back into native memory with
		/// StringToHGlobalAnsi, and an empty string is returned when no bookmark is available.
		/// </summary>
		protected internal virtual string GetBookmarkStr()
		{
			string result;
			if (BookmarkAvailable())
			{
				IntPtr bookmark = Marshal.AllocHGlobal(BookmarkSize);
				try
				{
					DBCommon.InitializeBuffer(bookmark, BookmarkSize, 0);
					GetBookmarkData(ActiveBuffer(), ref bookmark);
					result = Marshal.PtrToStringAnsi(bookmark, BookmarkSize);
				}
				finally
				{
					Marshal.FreeHGlobal(bookmark);
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Recalculates a buffer's calculated fields under dsCalcFields and restores the previous
		/// state in finally. When the dataset is closed, EOF is cleared for the duration and
		/// restored afterwards. Nothing happens when there is neither calculated storage nor an
		/// internal calc field.
		/// </summary>
		protected internal virtual void GetCalcFields(IntPtr Buffer)
		{
			bool savedEof = false;
			if (FState == TDataSetState.dsInactive)
			{
				savedEof = FEOF;
				FEOF = false;
			}
			if (FCalcFieldsSize > 0 || FInternalCalcFields)
			{
				TDataSetState savedState = FState;
				FState = TDataSetState.dsCalcFields;
				try
				{
					CalculateFields(Buffer);
				}
				finally
				{
					FState = savedState;
					if (FState == TDataSetState.dsInactive)
					{
						FEOF = savedEof;
					}
				}
			}
		}

		/// <summary>
		/// In the base class every dataset is modifiable and has no master data source.
		/// </summary>
		protected internal virtual bool GetCanModify()
		{
			return true;
		}

		protected internal virtual TDataSource GetDataSource()
		{
			return null;
		}

		/// <summary>
		/// Default field classes come from Db.DefaultFieldClasses, indexed by the field type's
		/// ordinal.
		/// </summary>
		[return: TAliasType(typeof(TField.to))]
		protected internal virtual TField.to GetFieldClass(TFieldType FieldType)
		{
			return Db.DefaultFieldClasses[(int)FieldType];
		}

		/// <summary>
		/// Prefixes the name with each named, non-array ancestor, nearest first. For example, City
		/// under ADT Address under ADT Customer gives Customer.Address.City, while array parents
		/// and unnamed parents add nothing.
		/// </summary>
		protected internal virtual string GetFieldFullName(TField Field)
		{
			string result = Field.FieldName;
			for (TObjectField parent = Field.ParentField; parent != null; parent = parent.ParentField)
			{
				if (parent.DataType != TFieldType.ftArray && !parent.UnNamed)
				{
					result = SysUtils.Format("%s.%s", new object[]
					{
						parent.FieldName,
						result
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Reads Field as it appears in another dataset state by switching FState for the read and
		/// restoring it in finally. Fields other than data and internal calc fields give Null.
		/// </summary>
		[return: Variant]
		protected internal virtual object GetStateFieldValue(TDataSetState State, TField Field)
		{
			object result;
			TFieldKind fieldKind = Field.FieldKind;
			if (fieldKind == TFieldKind.fkData || fieldKind == TFieldKind.fkInternalCalc)
			{
				TDataSetState savedState = FState;
				FState = State;
				try
				{
					result = Field.AsVariant;
				}
				finally
				{
					FState = savedState;
				}
			}
			else
			{
				result = Variants.Null();
			}
			return result;
		}

		protected internal virtual bool GetIsIndexField(TField Field)
		{
			return false;
		}

		/// <summary>
		/// Returns a filtered copy of IndexDefs, or null. An IndexTypes of 0 keeps every kind;
		/// otherwise a definition must share at least one option with it. Definitions whose Fields
		/// do not all resolve through GetFieldList are dropped, any other failure empties the copy,
		/// and an empty copy is freed so null is returned. The caller owns a non-null result.
		/// </summary>
		protected internal TIndexDefs GetIndexDefs(TIndexDefs IndexDefs, TIndexOptions IndexTypes)
		{
			TIndexDefs result = null;
			try
			{
				IndexDefs.Update();
				if (IndexDefs.Count == 0)
				{
					Elrevia.Delphi.Units.System.bns = null;
					return result;
				}
				result = new TIndexDefs(null);
				result.Assign(IndexDefs);
				// Walks backwards so that freeing an entry does not shift the entries still to be
				// checked.
				for (int i = result.Count - 1; i >= 0; i--)
				{
					if (IndexTypes != 0 && (result[i].Options & IndexTypes) == 0)
					{
						result[i].Free();
					}
					else
					{
						try
						{
							GetFieldList(null, result[i].Fields);
						}
						catch (Exception ex)
						{
							Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
							result[i].Free();
							Elrevia.Delphi.Units.System.bns = null;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
				if (result != null)
				{
					result.Clear();
				}
				Elrevia.Delphi.Units.System.bns = null;
			}
			if (result != null && result.Count == 0)
			{
				result.Free();
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Reads following rows until the window is full or GetNextRecord fails, and returns how
		/// many were read.
		/// </summary>
		protected internal virtual int GetNextRecords()
		{
			int result = 0;
			while (FRecordCount < FBufferCount && GetNextRecord())
			{
				result++;
			}
			return result;
		}

		/// <summary>
		/// Fetches the row after the last buffered one into the spare slot. In insert mode, when
		/// the last row is the active row and reports bfCurrent, gmCurrent is requested instead of
		/// gmNext, and an empty nested window first syncs a parent that is not inserting. On
		/// success an empty window becomes one row, a part-full window grows by one, and a full
		/// window rotates slot 0 to the end. For example, three slots [r1,r2,r3] with r4 read into
		/// the spare become [r2,r3,r4], and r1's buffer becomes the spare. A failed read marks the
		/// cursor position unknown.
		/// </summary>
		protected internal virtual bool GetNextRecord()
		{
			TGetMode getMode = TGetMode.gmNext;
			if (FRecordCount > 0)
			{
				SetCurrentRecord(FRecordCount - 1);
				if (State == TDataSetState.dsInsert && FCurrentRecord == FActiveRecord && GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent)
				{
					getMode = TGetMode.gmCurrent;
				}
			}
			else if (DataSetField != null && DataSetField.DataSet.State != TDataSetState.dsInsert)
			{
				DataSetField.DataSet.UpdateCursorPos();
			}
			bool result = GetRecord(GetBuffer(FRecordCount), getMode, true) == TGetResult.grOK;
			if (result)
			{
				if (FRecordCount == 0)
				{
					ActivateBuffers();
				}
				else if (FRecordCount < FBufferCount)
				{
					FRecordCount++;
				}
				else
				{
					MoveBuffer(0, FRecordCount);
				}
				FCurrentRecord = FRecordCount - 1;
			}
			else
			{
				CursorPosChanged();
			}
			return result;
		}

		/// <summary>
		/// Unidirectional datasets return 0 without reading.
		/// </summary>
		protected internal virtual int GetPriorRecords()
		{
			int result = 0;
			if (!IsUniDirectional)
			{
				while (FRecordCount < FBufferCount && GetPriorRecord())
				{
					result++;
				}
			}
			return result;
		}

		/// <summary>
		/// Fetches the row before slot 0 into the spare slot and rotates it to the front. If the
		/// window had room, it grows and FActiveRecord moves down one to stay on the same row; if
		/// full, the last row's buffer becomes the spare. For example, window [r5,r6] with room for
		/// 3 and active index 1: reading r4 gives [r4,r5,r6] with active index 2.
		/// </summary>
		protected internal virtual bool GetPriorRecord()
		{
			CheckBiDirectional();
			if (FRecordCount > 0)
			{
				SetCurrentRecord(0);
			}
			bool result = GetRecord(GetBuffer(FRecordCount), TGetMode.gmPrior, true) == TGetResult.grOK;
			if (result)
			{
				if (FRecordCount == 0)
				{
					ActivateBuffers();
				}
				else
				{
					MoveBuffer(FRecordCount, 0);
					if (FRecordCount < FBufferCount)
					{
						FRecordCount++;
						FActiveRecord++;
					}
				}
				FCurrentRecord = 0;
			}
			else
			{
				CursorPosChanged();
			}
			return result;
		}

		/// <summary>
		/// RecordCount and RecNo report -1 in the base class, and SetRecNo does nothing.
		/// </summary>
		protected internal virtual int GetRecordCount()
		{
			return -1;
		}

		protected internal virtual int GetRecNo()
		{
			return -1;
		}

		/// <summary>
		/// Fills FieldDefs from the open cursor, or while the designer keeps the active state
		/// saved. Otherwise it uses an info-only OpenCursor(true), which is always followed by
		/// CloseCursor.
		/// </summary>
		protected internal virtual void InitFieldDefs()
		{
			if (IsCursorOpen() || (FDesigner != null && FDesigner.FSaveActive))
			{
				InternalInitFieldDefs();
			}
			else
			{
				try
				{
					OpenCursor(true);
				}
				finally
				{
					CloseCursor();
				}
			}
		}

		/// <summary>
		/// Only when there are no definitions yet, derives them from the fields. The update is
		/// bracketed by FInternalUpdateCount as well as BeginUpdate and EndUpdate.
		/// </summary>
		protected internal void InitFieldDefsFromFields()
		{
			if (FieldDefs.Count == 0)
			{
				FieldDefs.FInternalUpdateCount++;
				FieldDefs.BeginUpdate();
				try
				{
					CopyFieldDefs(FFields, FieldDefs);
				}
				finally
				{
					FieldDefs.EndUpdate();
					FieldDefs.FInternalUpdateCount--;
				}
			}
		}

		/// <summary>
		/// Prepares a new-row buffer with descendant initialisation, cleared calculated storage and
		/// the bfInserted flag; Insert and Append may overwrite the flag afterwards.
		/// </summary>
		protected internal virtual void InitRecord(IntPtr Buffer)
		{
			InternalInitRecord(Buffer);
			ClearCalcFields(Buffer);
			SetBookmarkFlag(Buffer, TBookmarkFlag.bfInserted);
		}

		protected internal virtual void InternalCancel()
		{
		}

		protected internal virtual void InternalEdit()
		{
		}

		protected internal virtual void InternalInsert()
		{
		}

		protected internal virtual void InternalRefresh()
		{
		}

		/// <summary>
		/// Applies a streamed Active after component loading. A failure to open goes to
		/// InternalHandleException at design time and is rethrown at run time.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			try
			{
				if (FStreamedActive)
				{
					Active = true;
				}
			}
			catch (Exception ex)
			{
				Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					InternalHandleException();
				}
				else
				{
					throw;
				}
				Elrevia.Delphi.Units.System.bns = null;
			}
		}

		void u.Loaded()
		{
			this.Loaded();
		}

		/// <summary>
		/// InfoQuery only fetches field definitions. A real open calls DoInternalOpen unless the
		/// dataset is in dsOpening, in which case OpenCursorComplete does it later.
		/// </summary>
		protected internal virtual void OpenCursor([DefaultParameterValue(false)] bool InfoQuery)
		{
			if (InfoQuery)
			{
				InternalInitFieldDefs();
			}
			else if (State != TDataSetState.dsOpening)
			{
				DoInternalOpen();
			}
		}

		/// <summary>
		/// Finishes an open in finally, so a failing DoInternalOpen still leaves a consistent
		/// dataset. After a complete InternalOpen the state becomes browse and AfterOpen runs;
		/// otherwise the state returns to inactive, the cursor is closed and the exception
		/// continues.
		/// </summary>
		protected internal virtual void OpenCursorComplete()
		{
			try
			{
				if (State == TDataSetState.dsOpening)
				{
					DoInternalOpen();
				}
			}
			finally
			{
				if (FInternalOpenComplete)
				{
					SetState(TDataSetState.dsBrowse);
					DoAfterOpen();
				}
				else
				{
					SetState(TDataSetState.dsInactive);
					CloseCursor();
				}
			}
		}

		/// <summary>
		/// Opens the dataset that owns a nested dataset's field. While the parent opens, this
		/// dataset reports dsOpening, which SetActive and OpenCursor treat as not yet open, and it
		/// is put back to dsInactive afterwards. The parent cursor is then synced to its active row
		/// unless it is inserting.
		/// </summary>
		protected internal void OpenParentDataSet(TDataSet ParentDataSet)
		{
			if (!ParentDataSet.IsCursorOpen())
			{
				FState = TDataSetState.dsOpening;
				try
				{
					ParentDataSet.Open();
				}
				finally
				{
					FState = TDataSetState.dsInactive;
				}
			}
			if (ParentDataSet.State != TDataSetState.dsInsert)
			{
				ParentDataSet.UpdateCursorPos();
			}
		}

		/// <summary>
		/// Assigns each internal calc field its own current Value, so the value passes through the
		/// field's setter again.
		/// </summary>
		protected internal virtual void RefreshInternalCalcFields(IntPtr Buffer)
		{
			for (int i = 0; i <= FieldCount - 1; i++)
			{
				TField field = Fields[i];
				if (field.FieldKind == TFieldKind.fkInternalCalc)
				{
					field.Value = field.Value;
				}
			}
		}

		/// <summary>
		/// Undoes SetTempState: it restores the saved state, lowers FDisableCount and clears
		/// Modified. Each SetTempState needs exactly one RestoreState, or DataEvent stays muted.
		/// </summary>
		protected internal void RestoreState([In] TDataSetState Value)
		{
			FState = Value;
			FDisableCount--;
			FModified = false;
		}

		/// <summary>
		/// Next goes through this method while BlockReadSize is positive; in the base class it
		/// moves one row.
		/// </summary>
		protected internal virtual void BlockReadNext()
		{
			MoveBy(1);
		}

		/// <summary>
		/// While the component is being read from a stream, only FStreamedActive is recorded.
		/// Opening fires BeforeOpen, opens the cursor and, unless the dataset is left in dsOpening,
		/// completes the open even if OpenCursor threw. Closing switches to inactive before
		/// CloseCursor, and the BeforeClose and AfterClose handlers are skipped during destruction.
		/// </summary>
		protected internal virtual void SetActive(bool Value)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
			{
				FStreamedActive = Value;
			}
			else if (Active != Value)
			{
				if (Value)
				{
					DoBeforeOpen();
					try
					{
						OpenCursor(false);
					}
					finally
					{
						if (State != TDataSetState.dsOpening)
						{
							OpenCursorComplete();
						}
					}
				}
				else
				{
					if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
					{
						DoBeforeClose();
					}
					SetState(TDataSetState.dsInactive);
					CloseCursor();
					if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
					{
						DoAfterClose();
					}
				}
			}
		}

		/// <summary>
		/// Turns a string from Bookmark back into native memory and moves there; the block is freed
		/// whether or not GotoBookmark succeeds.
		/// </summary>
		protected internal virtual void SetBookmarkStr([In] string Value)
		{
			IntPtr bookmark = IntPtr.Zero;
			try
			{
				bookmark = Marshal.StringToHGlobalAnsi(Value);
				GotoBookmark(bookmark);
			}
			finally
			{
				Marshal.FreeHGlobal(bookmark);
			}
		}

		/// <summary>
		/// A positive size needs an open dataset and enters dsBlockRead, where DataEvent stops
		/// notifying data sources. Zero or less returns to browse only if block read was active.
		/// The new size is stored after the state change succeeds.
		/// </summary>
		protected internal virtual void SetBlockReadSize(int Value)
		{
			if (Value > 0)
			{
				CheckActive();
				SetState(TDataSetState.dsBlockRead);
			}
			else if (State == TDataSetState.dsBlockRead)
			{
				SetState(TDataSetState.dsBrowse);
			}
			FBlockReadSize = Value;
		}

		/// <summary>
		/// Resizes FBuffers to Value slots, treating zero or negative as zero, which leaves
		/// FBuffers null. When shrinking, slots from Value up are released through
		/// FreeRecordBuffer. When growing, the old pointers are copied to the front of a new array
		/// and each new slot gets AllocRecordBuffer. If an allocation throws, the exception is
		/// rethrown and FBuffers keeps its old array.
		/// </summary>
		protected internal virtual void SetBufListSize(int Value)
		{
			IntPtr[] newBuffers = null;
			int oldCount = FBuffers != null ? FBuffers.Length : 0;
			if (oldCount != Value)
			{
				if (Value <= 0)
				{
					Value = 0;
					newBuffers = null;
				}
				if (oldCount > Value)
				{
					if (Value != 0)
					{
						newBuffers = (IntPtr[])Elrevia.Delphi.Units.System.boa(FBuffers, typeof(IntPtr).TypeHandle, 0, Value);
					}
					for (int i = Value; i <= oldCount - 1; i++)
					{
						FreeRecordBuffer(ref FBuffers[i]);
					}
				}
				else
				{
					if (oldCount != 0)
					{
						newBuffers = (IntPtr[])Elrevia.Delphi.Units.System.boa(FBuffers, typeof(IntPtr).TypeHandle, 0, oldCount);
					}
					IntPtr[] resized = new IntPtr[Value];
					if (Value > 0 && newBuffers != null)
					{
						int copyCount = newBuffers.Length;
						if (copyCount > Value)
						{
							copyCount = Value;
						}
						if (copyCount > 0)
						{
							Array.Copy(newBuffers, resized, copyCount);
						}
					}
					newBuffers = resized;
					int index = oldCount;
					try
					{
						while (index < Value)
						{
							newBuffers[index] = AllocRecordBuffer();
							index++;
						}
					}
					catch (Exception ex)
					{
						Elrevia.Delphi.Units.System.bns = ExceptObject(ex);
						while (index > oldCount)
						{
							FreeRecordBuffer(ref newBuffers[index]);
							index--;
						}
						throw;
					}
				}
				FBuffers = newBuffers;
			}
		}

		/// <summary>
		/// Reorders only fields found in Fields; other components, aggregate fields included, are
		/// ignored.
		/// </summary>
		protected internal virtual void SetChildOrder(Component Component, int Order)
		{
			TField field = (TField)Component;
			if (FFields.IndexOf(field) >= 0)
			{
				field.Index = Order;
			}
		}

		void u.SetChildOrder(Component Component, int Order)
		{
			this.SetChildOrder(Component, Order);
		}

		/// <summary>
		/// Positions the underlying cursor on buffer Index according to its bookmark flag. Current
		/// and inserted rows go through InternalSetToRecord, bfBOF through InternalFirst and bfEOF
		/// through InternalLast. Nested datasets reposition even when Index is unchanged, after
		/// syncing a parent that is not inserting, and unidirectional datasets only update
		/// FCurrentRecord.
		/// </summary>
		protected internal virtual void SetCurrentRecord(int Index)
		{
			if (FCurrentRecord != Index || FDataSetField != null)
			{
				if (DataSetField != null && DataSetField.DataSet.State != TDataSetState.dsInsert)
				{
					DataSetField.DataSet.UpdateCursorPos();
				}
				if (!IsUniDirectional)
				{
					IntPtr buffer = FBuffers[Index];
					switch (GetBookmarkFlag(buffer))
					{
						case TBookmarkFlag.bfCurrent:
						case TBookmarkFlag.bfInserted:
							InternalSetToRecord(buffer);
							break;
						case TBookmarkFlag.bfBOF:
							InternalFirst();
							break;
						case TBookmarkFlag.bfEOF:
							InternalLast();
							break;
					}
				}
				FCurrentRecord = Index;
			}
		}

		/// <summary>
		/// Attaches this dataset as the nested dataset of Value. Linking to a field of itself, or
		/// of a dataset whose master is this one, reports SCircularDataLink, and this dataset's
		/// class must inherit from the parent's NestedDataSetClass. The dataset is then closed,
		/// detached from its old field, attached to the new one, and reopened if the new parent is
		/// already active.
		/// </summary>
		protected internal virtual void SetDataSetField([In] TDataSetField Value)
		{
			if (!object.Equals(Value, FDataSetField))
			{
				if (Value != null)
				{
					if (object.Equals(Value.DataSet, this) || (Value.DataSet.GetDataSource() != null && object.Equals(Value.DataSet.GetDataSource().DataSet, this)))
					{
						Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
					}
				}
				if (Value != null && !InheritsFrom(Elrevia.Delphi.Units.System.boe(this) as TDataSet.tq, Value.DataSet.FNestedDatasetClass))
				{
					Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SNestedDataSetClass"), new object[]
					{
						ClassName(Value.DataSet.FNestedDatasetClass)
					}, this);
				}
				if (Active)
				{
					Close();
				}
				if (FDataSetField != null)
				{
					FDataSetField.AssignNestedDataSet(null);
				}
				FDataSetField = Value;
				if (Value != null)
				{
					Value.AssignNestedDataSet(this);
					if (Value.DataSet.Active)
					{
						Open();
					}
				}
			}
		}

		protected internal void SetDefaultFields([In] bool Value)
		{
			FDefaultFields = Value;
		}

		/// <summary>
		/// Filter settings need a bidirectional dataset; turning Filtered off is the only filter
		/// change allowed on a unidirectional one.
		/// </summary>
		protected internal virtual void SetFiltered(bool Value)
		{
			if (Value)
			{
				CheckBiDirectional();
			}
			FFiltered = Value;
		}

		protected internal virtual void SetFilterOptions(TFilterOptions Value)
		{
			CheckBiDirectional();
			FFilterOptions = Value;
		}

		protected internal virtual void SetFilterText([In] string Value)
		{
			CheckBiDirectional();
			FFilterText = Value;
		}

		protected internal void SetFound([In] bool Value)
		{
			FFound = Value;
		}

		protected internal void SetModified(bool Value)
		{
			FModified = Value;
		}

		/// <summary>
		/// After the component rename, and only at design time when the name actually changed,
		/// field names beginning with the old dataset name are changed to begin with the new name.
		/// </summary>
		protected internal virtual void SetName([In] [TComponentName] string Value)
		{
			RenameState state;
			state.Value = Value;
			state.OldName = GetName();
			TComponentHelper.SetName(this, state.Value);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Elrevia.Delphi.Units.System.bpe(GetName(), state.OldName) != 0)
			{
				RenameNestedFields(ref state, this, Fields);
				RenameNestedFields(ref state, this, AggFields);
			}
		}

		void u.SetName(string Value)
		{
			this.SetName(Value);
		}

		protected internal void SetObjectView([In] bool Value)
		{
			CheckInactive();
			FObjectView = Value;
		}

		protected internal virtual void SetOnFilterRecord([In] TFilterRecordEvent Value)
		{
			CheckBiDirectional();
			FOnFilterRecord = Value;
		}

		protected internal virtual void SetRecNo(int Value)
		{
		}

		/// <summary>
		/// Central path for visible state changes. It clears Modified and sends deUpdateState, and
		/// does nothing when the state is unchanged.
		/// </summary>
		protected internal void SetState(TDataSetState Value)
		{
			if (FState != Value)
			{
				FState = Value;
				FModified = false;
				DataEvent(TDataEvent.deUpdateState, null);
			}
		}

		/// <summary>
		/// Writes a data field as seen in another state by switching FState around the assignment;
		/// other field kinds are ignored without error.
		/// </summary>
		protected internal virtual void SetStateFieldValue(TDataSetState State, TField Field, [In] [Variant] object Value)
		{
			if (Field.FieldKind == TFieldKind.fkData)
			{
				TDataSetState savedState = FState;
				FState = State;
				try
				{
					Field.AsVariant = Value;
				}
				finally
				{
					FState = savedState;
				}
			}
		}

		/// <summary>
		/// Switches state without notifying anyone. FDisableCount rises so DataEvent withholds
		/// events, and the previous state is returned for RestoreState.
		/// </summary>
		protected internal TDataSetState SetTempState([In] TDataSetState Value)
		{
			TDataSetState result = FState;
			FState = Value;
			FDisableCount++;
			FModified = false;
			return result;
		}

		protected internal void SetUniDirectional([In] bool Value)
		{
			FIsUniDirectional = Value;
		}

		/// <summary>
		/// The spare slot just past the loaded rows. It is valid while FBuffers is allocated, since
		/// the array has FBufferCount + 1 entries and FRecordCount never exceeds FBufferCount.
		/// </summary>
		protected internal IntPtr TempBuffer()
		{
			return FBuffers[FRecordCount];
		}

		/// <summary>
		/// Rebuilds the FFirstDataLink chain from all data sources and requests as many buffers as
		/// the most demanding link, with a minimum of one. Walking sources and links backwards
		/// while prepending leaves the first source's first link at the head. Nothing happens while
		/// the cursor is closed; DoInternalOpen calls this again once it is open.
		/// </summary>
		protected internal void UpdateBufferCount()
		{
			if (IsCursorOpen())
			{
				int maxBufferCount = 1;
				FFirstDataLink = null;
				for (int i = FDataSources.Count - 1; i >= 0; i--)
				{
					TDataSource dataSource = FDataSources[i] as TDataSource;
					for (int j = dataSource.FDataLinks.Count - 1; j >= 0; j--)
					{
						TDataLink link = (TDataLink)dataSource.FDataLinks[j];
						link.FNext = FFirstDataLink;
						FFirstDataLink = link;
						if (link.FBufferCount > maxBufferCount)
						{
							maxBufferCount = link.FBufferCount;
						}
					}
				}
				SetBufferCount(maxBufferCount);
			}
		}

		protected internal virtual void UpdateIndexDefs()
		{
		}

		/// <summary>
		/// Of the descendant properties that follow, only BookmarkSize, Constraints, FieldNoOfs,
		/// NestedDataSetClass and Reserved are writable; the others expose window and binding state
		/// read-only.
		/// </summary>
		protected internal int ActiveRecord
		{
			get { return FActiveRecord; }
		}

		protected internal int CurrentRecord
		{
			get { return FCurrentRecord; }
		}

		protected internal int BlobFieldCount
		{
			get { return FBlobFieldCount; }
		}

		/// <summary>
		/// GetBookmark and GetBookmarkStr allocate exactly this many bytes, so a descendant sets it
		/// before bookmarks are used.
		/// </summary>
		protected internal int BookmarkSize
		{
			get { return FBookmarkSize; }
			set { FBookmarkSize = value; }
		}

		/// <summary>
		/// Exposes record buffers by index through GetBuffer, so indexes past the end give
		/// IntPtr.Zero.
		/// </summary>
		[IndexerName("Buffers")]
		protected internal IntPtr this[int Index]
		{
			get { return GetBuffer(Index); }
		}

		protected internal int BufferCount
		{
			get { return FBufferCount; }
		}

		protected internal IntPtr CalcBuffer
		{
			get { return FCalcBuffer; }
		}

		protected internal int CalcFieldsSize
		{
			get { return FCalcFieldsSize; }
		}

		protected internal TCheckConstraints Constraints
		{
			get { return FConstraints; }
			set { SetConstraints(value); }
		}

		protected internal int FieldNoOfs
		{
			get { return FFieldNoOfs; }
			set { FFieldNoOfs = value; }
		}

		protected internal bool InternalCalcFields
		{
			get { return FInternalCalcFields; }
		}

		protected internal TObjectList NestedDataSets
		{
			get { return GetNestedDataSets(); }
		}

		[TAliasType(typeof(TDataSet.tq))]
		protected internal TDataSet.tq NestedDataSetClass
		{
			[return: TAliasType(typeof(TDataSet.tq))]
			get { return FNestedDatasetClass; }
			[param: TAliasType(typeof(TDataSet.tq))]
			set { FNestedDatasetClass = value; }
		}

		protected internal object Reserved
		{
			get { return FReserved; }
			set { FReserved = value; }
		}

		/// <summary>
		/// Record-buffer hooks for descendants. In the base class AllocRecordBuffer returns
		/// IntPtr.Zero, and FreeRecordBuffer, GetBookmarkData and the other buffer hooks below do
		/// nothing.
		/// </summary>
		protected internal virtual IntPtr AllocRecordBuffer()
		{
			return IntPtr.Zero;
		}

		protected internal virtual void FreeRecordBuffer(ref IntPtr Buffer)
		{
		}

		protected internal virtual void GetBookmarkData(IntPtr Buffer, ref IntPtr Bookmark)
		{
		}

		/// <summary>
		/// In the base class the flag is always bfCurrent, so SetCurrentRecord always uses
		/// InternalSetToRecord and BookmarkAvailable depends only on state, direction and
		/// emptiness.
		/// </summary>
		protected internal virtual TBookmarkFlag GetBookmarkFlag(IntPtr Buffer)
		{
			return TBookmarkFlag.bfCurrent;
		}

		/// <summary>
		/// RecordSize is 0 in the base class.
		/// </summary>
		protected internal virtual ushort GetRecordSize()
		{
			return 0;
		}

		protected internal virtual void InternalAddRecord(IntPtr Buffer, bool Append)
		{
		}

		protected internal virtual void InternalDelete()
		{
		}

		protected internal virtual void InternalFirst()
		{
		}

		protected internal virtual void InternalGotoBookmark([In] IntPtr Bookmark)
		{
		}

		/// <summary>
		/// Passes this dataset to the application-wide exception hook when one is installed; Loaded
		/// uses this at design time.
		/// </summary>
		protected internal virtual void InternalHandleException()
		{
			if (Classes.ApplicationHandleException != null)
			{
				Classes.ApplicationHandleException.Invoke(this);
			}
		}

		protected internal virtual void InternalInitRecord(IntPtr Buffer)
		{
		}

		protected internal virtual void InternalLast()
		{
		}

		/// <summary>
		/// In the base class, posting only checks required fields.
		/// </summary>
		protected internal virtual void InternalPost()
		{
			CheckRequiredFields();
		}

		protected internal virtual void InternalSetToRecord(IntPtr Buffer)
		{
		}

		protected internal virtual void SetBookmarkFlag(IntPtr Buffer, TBookmarkFlag Value)
		{
		}

		protected internal virtual void SetBookmarkData(IntPtr Buffer, [In] IntPtr Bookmark)
		{
		}

		protected internal virtual void SetFieldData(TField Field, IntPtr Buffer)
		{
		}

		/// <summary>
		/// Native-format data, and fields with a DataSize of 0, go straight to the two-argument
		/// overload. Otherwise Buffer is converted into a temporary native block of DataSize bytes,
		/// which is freed after the write even on failure.
		/// </summary>
		protected internal virtual void SetFieldData(TField Field, IntPtr Buffer, bool NativeFormat)
		{
			if (NativeFormat || Field.DataSize == 0)
			{
				SetFieldData(Field, Buffer);
			}
			else
			{
				IntPtr converted = Marshal.AllocHGlobal(Field.DataSize);
				try
				{
					DataConvert(Field, Buffer, converted, true);
					SetFieldData(Field, converted);
				}
				finally
				{
					Marshal.FreeHGlobal(converted);
				}
			}
		}

		/// <summary>
		/// Tears the dataset down once. The component is marked as destroying, the dataset is
		/// closed and detached from any parent field, and the designer is freed. Data sources are
		/// then removed one at a time from the end, so each sees its link cleared, and the owned
		/// collections are freed. FreeAndNil takes an object by reference, so each field goes
		/// through a local and is written back afterwards.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Destroying();
				Close();
				SetDataSetField(null);
				object designer = FDesigner;
				SysUtils.FreeAndNil(ref designer);
				FDesigner = (designer as TDataSetDesigner);
				if (FDataSources != null)
				{
					while (FDataSources.Count > 0)
					{
						RemoveDataSource((TDataSource)FDataSources.Last());
					}
				}
				object dataSources = FDataSources;
				SysUtils.FreeAndNil(ref dataSources);
				FDataSources = (dataSources as TObjectList);
				object fields = FFields;
				SysUtils.FreeAndNil(ref fields);
				FFields = (fields as TFields);
				object aggFields = FAggFields;
				SysUtils.FreeAndNil(ref aggFields);
				FAggFields = (aggFields as TFields);
				object fieldList = FFieldList;
				SysUtils.FreeAndNil(ref fieldList);
				FFieldList = (fieldList as TFieldList);
				object fieldDefList = FFieldDefList;
				SysUtils.FreeAndNil(ref fieldDefList);
				FFieldDefList = (fieldDefList as TFieldDefList);
				object fieldDefs = FFieldDefs;
				SysUtils.FreeAndNil(ref fieldDefs);
				FFieldDefs = (fieldDefs as TFieldDefs);
				object constraints = FConstraints;
				SysUtils.FreeAndNil(ref constraints);
				FConstraints = (constraints as TCheckConstraints);
				object nestedDataSets = FNestedDataSets;
				SysUtils.FreeAndNil(ref nestedDataSets);
				FNestedDataSets = (nestedDataSets as TObjectList);
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Buffer of the current row; requires FBuffers to be allocated.
		/// </summary>
		public IntPtr ActiveBuffer()
		{
			return FBuffers[FActiveRecord];
		}

		/// <summary>
		/// Starts a new row after the last record. The window is cleared, slot 0 becomes the new
		/// row flagged bfEOF, and GetPriorRecords fills the window upward from the end while
		/// FActiveRecord follows the new row down. The bfEOF flag makes the first GetPriorRecord
		/// position the cursor through InternalLast.
		/// </summary>
		public void Append()
		{
			BeginInsertAppend();
			ClearBuffers();
			IntPtr buffer = FBuffers[0];
			InitRecord(buffer);
			SetBookmarkFlag(buffer, TBookmarkFlag.bfEOF);
			FRecordCount = 1;
			FBOF = false;
			GetPriorRecords();
			InternalInsert();
			EndInsertAppend();
		}

		/// <summary>
		/// AppendRecord and InsertRecord both go through AddRecord; they differ only in whether the
		/// cursor is first synced to the active row.
		/// </summary>
		public void AppendRecord([In] params object[] Values)
		{
			AddRecord(Values, true);
		}

		public virtual bool BookmarkValid([In] IntPtr Bookmark)
		{
			return false;
		}

		/// <summary>
		/// Only acts in edit or insert mode. Nested datasets cancel first, then the edit is
		/// abandoned and the window resynced. The scroll events surround the cancel only for
		/// inserts.
		/// </summary>
		public virtual void Cancel()
		{
			TDataSetState state = State;
			if (state == TDataSetState.dsEdit || state == TDataSetState.dsInsert)
			{
				CancelNestedDataSets(this);
				DataEvent(TDataEvent.deCheckBrowseMode, null);
				DoBeforeCancel();
				bool wasInserting = State == TDataSetState.dsInsert;
				if (wasInserting)
				{
					DoBeforeScroll();
				}
				UpdateCursorPos();
				InternalCancel();
				FreeFieldBuffers();
				SetState(TDataSetState.dsBrowse);
				Resync(default(TResyncMode));
				DoAfterCancel();
				if (wasInserting)
				{
					DoAfterScroll();
				}
			}
		}

		/// <summary>
		/// Requires an open dataset, lets nested datasets settle, then ends any edit. In edit or
		/// insert, pending control values are collected with UpdateRecord, and the row is posted
		/// when Modified and cancelled otherwise; dsSetKey is ended with Post.
		/// </summary>
		public void CheckBrowseMode()
		{
			CheckActive();
			DataEvent(TDataEvent.deCheckBrowseMode, null);
			switch (State)
			{
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
					UpdateRecord();
					if (Modified)
					{
						Post();
					}
					else
					{
						Cancel();
					}
					break;
				case TDataSetState.dsSetKey:
					Post();
					break;
			}
		}

		/// <summary>
		/// Only valid while editing, inserting or setting keys. After field buffers are freed, the
		/// active buffer is reset through InternalInitRecord, calculated fields are recomputed
		/// except in set-key mode, and controls receive deRecordChange.
		/// </summary>
		public void ClearFields()
		{
			TDataSetState state = State;
			if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert && state != TDataSetState.dsSetKey)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
			}
			DataEvent(TDataEvent.deCheckBrowseMode, null);
			FreeFieldBuffers();
			InternalInitRecord(ActiveBuffer());
			if (State != TDataSetState.dsSetKey)
			{
				GetCalcFields(ActiveBuffer());
			}
			DataEvent(TDataEvent.deRecordChange, null);
		}

		public void Close()
		{
			Active = false;
		}

		public bool ControlsDisabled()
		{
			return FDisableCount != 0;
		}

		public virtual int CompareBookmarks([In] IntPtr Bookmark1, [In] IntPtr Bookmark2)
		{
			return 0;
		}

		public virtual TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
		{
			return null;
		}

		/// <summary>
		/// Marks the cursor position unknown, so the next SetCurrentRecord repositions even for the
		/// same index.
		/// </summary>
		public void CursorPosChanged()
		{
			FCurrentRecord = -1;
		}

		/// <summary>
		/// In insert or set-key mode, deleting means cancelling. Otherwise an empty dataset reports
		/// SDataSetEmpty, and the active row is deleted through CheckOperation, so OnDeleteError
		/// can retry or abort.
		/// </summary>
		public void Delete()
		{
			CheckActive();
			TDataSetState state = State;
			if (state == TDataSetState.dsInsert || state == TDataSetState.dsSetKey)
			{
				Cancel();
			}
			else
			{
				if (FRecordCount == 0)
				{
					Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSetEmpty"), this);
				}
				DataEvent(TDataEvent.deCheckBrowseMode, null);
				DoBeforeDelete();
				DoBeforeScroll();
				CheckOperation(new TDataOperation(InternalDelete), FOnDeleteError);
				FreeFieldBuffers();
				SetState(TDataSetState.dsBrowse);
				Resync(default(TResyncMode));
				DoAfterDelete();
				DoAfterScroll();
			}
		}

		/// <summary>
		/// Only the outermost call captures the state and resets the pending event; nested calls
		/// just increase the count.
		/// </summary>
		public void DisableControls()
		{
			if (FDisableCount == 0)
			{
				FDisableState = FState;
				FEnableEvent = TDataEvent.deDataSetChange;
			}
			FDisableCount++;
		}

		/// <summary>
		/// Does nothing when already editing or inserting, and an empty dataset inserts instead.
		/// Otherwise InternalEdit runs through CheckOperation with OnEditError, calculated fields
		/// are refreshed, the state becomes dsEdit, and controls receive deRecordChange.
		/// </summary>
		public void Edit()
		{
			TDataSetState state = State;
			if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert)
			{
				if (FRecordCount == 0)
				{
					Insert();
				}
				else
				{
					CheckBrowseMode();
					CheckCanModify();
					DoBeforeEdit();
					CheckParentState();
					CheckOperation(new TDataOperation(InternalEdit), FOnEditError);
					GetCalcFields(ActiveBuffer());
					SetState(TDataSetState.dsEdit);
					DataEvent(TDataEvent.deRecordChange, null);
					DoAfterEdit();
				}
			}
		}

		/// <summary>
		/// Extra calls at zero are ignored. When the count returns to zero, a state change since
		/// DisableControls produces deUpdateState. If the dataset was open both then and now, the
		/// pending FEnableEvent follows: deDataSetChange, unless it was raised to deLayoutChange.
		/// </summary>
		public void EnableControls()
		{
			if (FDisableCount != 0)
			{
				FDisableCount--;
				if (FDisableCount == 0)
				{
					if (FDisableState != FState)
					{
						DataEvent(TDataEvent.deUpdateState, null);
					}
					if (FDisableState != TDataSetState.dsInactive && FState != TDataSetState.dsInactive)
					{
						DataEvent(FEnableEvent, 0);
					}
				}
			}
		}

		/// <summary>
		/// Like FindField, but a missing name reports SFieldNotFound.
		/// </summary>
		public TField FieldByName([In] string FieldName)
		{
			TField result = FindField(FieldName);
			if (result == null)
			{
				Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[]
				{
					FieldName
				}, this);
			}
			return result;
		}

		/// <summary>
		/// Search order is Fields, then FieldList in object view, then AggFields; the result is
		/// null when none matches.
		/// </summary>
		public TField FindField([In] string FieldName)
		{
			TField result = FFields.FindField(FieldName);
			if (result == null && ObjectView)
			{
				result = FieldList.Find(FieldName);
			}
			if (result == null)
			{
				result = FAggFields.FindField(FieldName);
			}
			return result;
		}

		public bool FindFirst()
		{
			return FindRecord(true, true);
		}

		public bool FindLast()
		{
			return FindRecord(true, false);
		}

		public bool FindNext()
		{
			return FindRecord(false, true);
		}

		public bool FindPrior()
		{
			return FindRecord(false, false);
		}

		/// <summary>
		/// A unidirectional dataset can only restart: unless it is already at BOF, it is closed and
		/// reopened, and no rows are read here. A bidirectional one clears the window, moves the
		/// cursor to the start, and reads the first row and then the rest. BOF, the change event
		/// and AfterScroll follow even if reading fails.
		/// </summary>
		public void First()
		{
			CheckBrowseMode();
			DoBeforeScroll();
			bool reopened = false;
			if (IsUniDirectional)
			{
				if (!Bof)
				{
					Active = false;
					Active = true;
				}
				reopened = true;
			}
			else
			{
				ClearBuffers();
			}
			try
			{
				InternalFirst();
				if (!reopened)
				{
					GetNextRecord();
					GetNextRecords();
				}
			}
			finally
			{
				FBOF = true;
				DataEvent(TDataEvent.deDataSetChange, 0);
				DoAfterScroll();
			}
		}

		/// <summary>
		/// Releases a bookmark from GetBookmark through the same Db.NativeBuffers() allocator.
		/// </summary>
		public virtual void FreeBookmark(ref IntPtr Bookmark)
		{
			Db.NativeBuffers().FreeHGlobal(Bookmark);
		}

		/// <summary>
		/// Reports only fields owned by Root, persistent fields first and then aggregates.
		/// </summary>
		public virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			for (int i = 0; i <= FFields.Count - 1; i++)
			{
				TField field = FFields[i];
				if (object.Equals(TComponentHelper.get_Owner(field), Root))
				{
					Proc.Invoke(field);
				}
			}
			for (int i = 0; i <= FAggFields.Count - 1; i++)
			{
				TField field = FAggFields[i];
				if (object.Equals(TComponentHelper.get_Owner(field), Root))
				{
					Proc.Invoke(field);
				}
			}
		}

		/// <summary>
		/// Allocates FBookmarkSize bytes from Db.NativeBuffers() and fills them from the active
		/// buffer; the caller owns the block and releases it with FreeBookmark. Returns IntPtr.Zero
		/// when no bookmark is available, which GotoBookmark ignores.
		/// </summary>
		public virtual IntPtr GetBookmark()
		{
			IntPtr result;
			if (BookmarkAvailable())
			{
				result = Db.NativeBuffers().AllocHGlobal(FBookmarkSize);
				GetBookmarkData(ActiveBuffer(), ref result);
			}
			else
			{
				result = IntPtr.Zero;
			}
			return result;
		}

		public virtual bool GetCurrentRecord(IntPtr Buffer)
		{
			return false;
		}

		/// <summary>
		/// Replaces List's contents with every detail dataset linked through a TDetailDataLink on
		/// one of this dataset's sources. Nested datasets, which have a DataSetField, are excluded.
		/// </summary>
		public virtual void GetDetailDataSets(TObjectList List)
		{
			List.Clear();
			for (int i = FDataSources.Count - 1; i >= 0; i--)
			{
				TDataSource dataSource = FDataSources[i] as TDataSource;
				for (int j = dataSource.FDataLinks.Count - 1; j >= 0; j--)
				{
					TDetailDataLink detailLink = dataSource.FDataLinks[j] as TDetailDataLink;
					if (detailLink != null && detailLink.DetailDataSet != null && detailLink.DetailDataSet.DataSetField == null)
					{
						List.Add(detailLink.DetailDataSet);
					}
				}
			}
		}

		public virtual void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
		{
		}

		/// <summary>
		/// Reads a whole blob field into Buffer and returns its size. Buffer grows to the size plus
		/// a quarter whenever its length is not larger than the size, keeping its existing bytes;
		/// for example, 100 bytes into a null buffer gives a new 125-byte array. An empty blob
		/// leaves Buffer unchanged and returns 0.
		/// </summary>
		public virtual int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
		{
			int result;
			TStream stream = CreateBlobStream((TBlobField)FieldByNumber(FieldNo), TBlobStreamMode.bmRead);
			try
			{
				result = (int)stream.Size;
				if (result > 0)
				{
					if ((Buffer != null ? Buffer.Length : 0) <= result)
					{
						int newLength = result + result / 4;
						byte[] grown = new byte[newLength];
						if (Buffer != null)
						{
							int copyCount = Buffer.Length;
							if (copyCount > newLength)
							{
								copyCount = newLength;
							}
							if (copyCount > 0)
							{
								Array.Copy(Buffer, grown, copyCount);
							}
						}
						Buffer = grown;
					}
					stream.Read(ref Buffer, result);
				}
			}
			finally
			{
				stream.Free();
			}
			return result;
		}

		public virtual bool GetFieldData(TField Field, IntPtr Buffer)
		{
			return false;
		}

		public virtual bool GetFieldData(int FieldNo, IntPtr Buffer)
		{
			return GetFieldData(FieldByNumber(FieldNo), Buffer);
		}

		/// <summary>
		/// Reads native data into a temporary block of DataSize bytes and converts it into Buffer
		/// only when the read succeeded; the block is freed in all cases.
		/// </summary>
		public virtual bool GetFieldData(TField Field, IntPtr Buffer, bool NativeFormat)
		{
			bool result;
			if (NativeFormat || Field.DataSize == 0)
			{
				result = GetFieldData(Field, Buffer);
			}
			else
			{
				IntPtr nativeBuffer = Marshal.AllocHGlobal(Field.DataSize);
				try
				{
					result = GetFieldData(Field, nativeBuffer);
					if (result)
					{
						DataConvert(Field, nativeBuffer, Buffer, false);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(nativeBuffer);
				}
			}
			return result;
		}

		/// <summary>
		/// Splits a ';'-separated list with Db.ExtractFieldName, which advances the position
		/// starting at 1, and each name must resolve through FieldByName. With a null List this
		/// only validates the names, which is how GetIndexDefs uses it.
		/// </summary>
		public void GetFieldList(TObjectList List, [In] string FieldNames)
		{
			int position = 1;
			while (position <= (FieldNames != null ? FieldNames.Length : 0))
			{
				TField field = FieldByName(Db.ExtractFieldName(FieldNames, ref position));
				if (List != null)
				{
					List.Add(field);
				}
			}
		}

		/// <summary>
		/// Uses the current field names when fields exist; otherwise refreshes FieldDefs first and
		/// lists the definition names.
		/// </summary>
		public virtual void GetFieldNames(TStrings List)
		{
			if (FFields.Count > 0)
			{
				List.Assign(FieldList);
			}
			else
			{
				FieldDefs.Update();
				List.Assign(FieldDefList);
			}
		}

		/// <summary>
		/// A zero pointer is ignored. Resync with rmExact | rmCenter centres the target row in the
		/// window and reports SRecordNotFound if it cannot be read.
		/// </summary>
		public void GotoBookmark(IntPtr Bookmark)
		{
			if (Bookmark != IntPtr.Zero)
			{
				CheckBrowseMode();
				DoBeforeScroll();
				InternalGotoBookmark(Bookmark);
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
		}

		/// <summary>
		/// Inserts a new row before the active one. The active row's bookmark string is captured
		/// before the buffers shift. The spare slot is then rotated into the active position and
		/// given that bookmark, or flagged bfBOF when the dataset is empty. The window grows by one
		/// if it has room; otherwise the last row's buffer becomes the spare.
		/// </summary>
		public void Insert()
		{
			BeginInsertAppend();
			string bookmark = Bookmark;
			MoveBuffer(FRecordCount, FActiveRecord);
			IntPtr buffer = ActiveBuffer();
			InitRecord(buffer);
			IntPtr bookmarkData = IntPtr.Zero;
			if (FRecordCount == 0)
			{
				SetBookmarkFlag(buffer, TBookmarkFlag.bfBOF);
			}
			else
			{
				try
				{
					bookmarkData = Marshal.StringToHGlobalAnsi(bookmark);
					SetBookmarkData(buffer, bookmarkData);
				}
				finally
				{
					Marshal.FreeHGlobal(bookmarkData);
				}
			}
			if (FRecordCount < FBufferCount)
			{
				FRecordCount++;
			}
			InternalInsert();
			EndInsertAppend();
		}

		public void InsertRecord([In] params object[] Values)
		{
			AddRecord(Values, false);
		}

		/// <summary>
		/// True after ClearBuffers, because both indexes are then 0.
		/// </summary>
		public bool IsEmpty()
		{
			return FActiveRecord >= FRecordCount;
		}

		/// <summary>
		/// Walks up the master chain from DataSource through each dataset's DataSource. It reports
		/// whether this dataset is one of those masters or owns a master's nested DataSetField.
		/// </summary>
		public bool IsLinkedTo(TDataSource DataSource)
		{
			while (DataSource != null)
			{
				TDataSet dataSet = DataSource.DataSet;
				if (dataSet == null)
				{
					break;
				}
				if (object.Equals(dataSet, this) || (dataSet.DataSetField != null && object.Equals(dataSet.DataSetField.DataSet, this)))
				{
					return true;
				}
				DataSource = dataSet.DataSource;
			}
			return false;
		}

		public virtual bool IsSequenced()
		{
			return true;
		}

		/// <summary>
		/// Bidirectional only. The window is cleared, the cursor is moved to the end by
		/// InternalLast, and rows are read backwards until the window is full. EOF, the change
		/// event and AfterScroll follow even on failure.
		/// </summary>
		public void Last()
		{
			CheckBiDirectional();
			CheckBrowseMode();
			DoBeforeScroll();
			ClearBuffers();
			try
			{
				InternalLast();
				GetPriorRecord();
				GetPriorRecords();
			}
			finally
			{
				FEOF = true;
				DataEvent(TDataEvent.deDataSetChange, 0);
				DoAfterScroll();
			}
		}

		/// <summary>
		/// In the base class Locate finds nothing and Lookup returns false.
		/// </summary>
		public virtual bool Locate([In] string KeyFields, [In] [Variant] object KeyValues, TLocateOptions Options)
		{
			return false;
		}

		[return: Variant]
		public virtual object Lookup([In] string KeyFields, [In] [Variant] object KeyValues, [In] string ResultFields)
		{
			object result = false;
			return result;
		}

		/// <summary>
		/// Moves up to Distance rows and returns how many were moved, negative when moving
		/// backward. Inside the window only FActiveRecord changes; at an edge a new row is read,
		/// and when the window is full it scrolls, which scrolled counts (-1 per row forward, +1
		/// per row backward). Running out of rows sets EOF or BOF. Data sources then receive
		/// deDataSetChange if the row count changed, otherwise deDataSetScroll with scrolled.
		/// </summary>
		public int MoveBy(int Distance)
		{
			CheckBrowseMode();
			int result = 0;
			DoBeforeScroll();
			// Already at EOF moving forward, or at BOF moving backward, nothing moves and 0 is
			// returned; BeforeScroll has still fired, but AfterScroll does not.
			if ((Distance > 0 && !FEOF) || (Distance < 0 && !FBOF))
			{
				FBOF = false;
				FEOF = false;
				int oldRecordCount = FRecordCount;
				int scrolled = 0;
				try
				{
					int shift;
					while (Distance > 0)
					{
						if (FActiveRecord < FRecordCount - 1)
						{
							FActiveRecord++;
						}
						else
						{
							// Example: three slots, all loaded, active row 2. Next reads the
							// following row and rotates the window; shift is 1, so scrolled
							// becomes -1, and FActiveRecord stays 2 on the new last row.
							shift = FRecordCount < FBufferCount ? 0 : 1;
							if (GetNextRecord())
							{
								scrolled -= shift;
								if (FActiveRecord < FRecordCount - 1)
								{
									FActiveRecord++;
								}
							}
							else
							{
								FEOF = true;
								break;
							}
						}
						Distance--;
						result++;
					}
					while (Distance < 0)
					{
						if (FActiveRecord > 0)
						{
							FActiveRecord--;
						}
						else
						{
							shift = FRecordCount < FBufferCount ? 0 : 1;
							if (GetPriorRecord())
							{
								scrolled += shift;
								if (FActiveRecord > 0)
								{
									FActiveRecord--;
								}
							}
							else
							{
								FBOF = true;
								break;
							}
						}
						Distance++;
						result--;
					}
				}
				finally
				{
					if (FRecordCount != oldRecordCount)
					{
						DataEvent(TDataEvent.deDataSetChange, 0);
					}
					else
					{
						DataEvent(TDataEvent.deDataSetScroll, scrolled);
					}
					DoAfterScroll();
				}
			}
			return result;
		}

		/// <summary>
		/// Uses BlockReadNext while BlockReadSize is positive, otherwise MoveBy(1).
		/// </summary>
		public void Next()
		{
			if (BlockReadSize > 0)
			{
				BlockReadNext();
			}
			else
			{
				MoveBy(1);
			}
		}

		public void Open()
		{
			Active = true;
		}

		/// <summary>
		/// UpdateRecord first collects pending control values and reports SNotEditing outside edit,
		/// insert and set-key modes. Only edit and insert are written: BeforePost, InternalPost
		/// through CheckOperation with OnPostError, then browse state, a resync and AfterPost. In
		/// set-key mode the call ends after UpdateRecord.
		/// </summary>
		public virtual void Post()
		{
			UpdateRecord();
			TDataSetState state = State;
			if (state == TDataSetState.dsEdit || state == TDataSetState.dsInsert)
			{
				DataEvent(TDataEvent.deCheckBrowseMode, null);
				DoBeforePost();
				CheckOperation(new TDataOperation(InternalPost), FOnPostError);
				FreeFieldBuffers();
				SetState(TDataSetState.dsBrowse);
				Resync(default(TResyncMode));
				DoAfterPost();
			}
		}

		public void Prior()
		{
			MoveBy(-1);
		}

		/// <summary>
		/// BeforeRefresh fires before pending edits are posted or cancelled. The window is
		/// resynced, and AfterRefresh fires, even if InternalRefresh throws.
		/// </summary>
		public void Refresh()
		{
			DoBeforeRefresh();
			CheckBrowseMode();
			UpdateCursorPos();
			try
			{
				InternalRefresh();
			}
			finally
			{
				Resync(default(TResyncMode));
				DoAfterRefresh();
			}
		}

		/// <summary>
		/// Rebuilds the window around the cursor row; unidirectional datasets skip it. rmExact
		/// requires the current row to be readable. Otherwise the current, next and prior rows are
		/// tried in turn, and if none exists the window is emptied. The row found moves to slot 0,
		/// up to priorCount earlier rows are read above it, following rows fill the rest, and more
		/// earlier rows fill any space left.
		/// </summary>
		public virtual void Resync(TResyncMode Mode)
		{
			if (IsUniDirectional)
			{
				return;
			}
			if ((Mode & TResyncMode.rmExact) != 0)
			{
				CursorPosChanged();
				if (GetRecord(FBuffers[FRecordCount], TGetMode.gmCurrent, true) != TGetResult.grOK)
				{
					Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SRecordNotFound"), this);
				}
			}
			else if (GetRecord(FBuffers[FRecordCount], TGetMode.gmCurrent, false) != TGetResult.grOK
				&& GetRecord(FBuffers[FRecordCount], TGetMode.gmNext, false) != TGetResult.grOK
				&& GetRecord(FBuffers[FRecordCount], TGetMode.gmPrior, false) != TGetResult.grOK)
			{
				ClearBuffers();
				DataEvent(TDataEvent.deDataSetChange, 0);
				return;
			}
			int priorCount;
			// rmCenter aims for the middle, e.g. 10 buffers allow up to 4 rows above; otherwise
			// the row keeps its previous window index.
			if ((Mode & TResyncMode.rmCenter) != 0)
			{
				priorCount = (FBufferCount - 1) / 2;
			}
			else
			{
				priorCount = FActiveRecord;
			}
			MoveBuffer(FRecordCount, 0);
			ActivateBuffers();
			try
			{
				while (priorCount > 0 && GetPriorRecord())
				{
					priorCount--;
				}
				GetNextRecords();
				GetPriorRecords();
			}
			finally
			{
				DataEvent(TDataEvent.deDataSetChange, 0);
			}
		}

		/// <summary>
		/// Assigns Values to Fields by position, so Values[0] goes to the first field; Values must
		/// not outnumber the fields.
		/// </summary>
		public void SetFields([In] params object[] Values)
		{
			for (int i = 0; i <= (Values != null ? Values.Length : 0) - 1; i++)
			{
				Fields[i].AssignValue(Values[i]);
			}
		}

		/// <summary>
		/// Copies Src into Dest when they are different references. Returns the byte length from
		/// BytesOf of Dest after '\0' characters are trimmed from both ends. An empty or null Src
		/// returns 0 and leaves Dest untouched.
		/// </summary>
		public virtual int Translate([In] string Src, ref string Dest, bool ToOem)
		{
			int result;
			if ((Src != null ? Src.Length : 0) != 0)
			{
				if (!object.ReferenceEquals(Src, Dest))
				{
					Dest = Src;
				}
				byte[] bytes = Elrevia.Delphi.Units.System.BytesOf(Dest.Trim(new char[] { '\0' }));
				result = bytes != null ? bytes.Length : 0;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Moves the underlying cursor to the active row before cursor-relative work; skipped when
		/// the window is empty.
		/// </summary>
		public void UpdateCursorPos()
		{
			if (FRecordCount > 0)
			{
				SetCurrentRecord(FActiveRecord);
			}
		}

		/// <summary>
		/// Sends deUpdateRecord so linked data sources can write pending edits into fields; only
		/// valid while editing, inserting or setting keys.
		/// </summary>
		public void UpdateRecord()
		{
			TDataSetState state = State;
			if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert && state != TDataSetState.dsSetKey)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
			}
			DataEvent(TDataEvent.deUpdateRecord, null);
		}

		/// <summary>
		/// In the base class every row reports usUnmodified.
		/// </summary>
		public virtual TUpdateStatus UpdateStatus()
		{
			return TUpdateStatus.usUnmodified;
		}

		[Browsable(false)]
		public TFields AggFields
		{
			get { return FAggFields; }
		}

		/// <summary>
		/// Bof and Eof are flags set by navigation rather than position tests: MoveBy, First, Last
		/// and ActivateBuffers update them, and ClearBuffers sets both.
		/// </summary>
		[Browsable(false)]
		public bool Bof
		{
			get { return FBOF; }
		}

		/// <summary>
		/// String form built by GetBookmarkStr; assigning a string navigates through
		/// SetBookmarkStr.
		/// </summary>
		[Browsable(false)]
		public string Bookmark
		{
			get { return GetBookmarkStr(); }
			[param: In]
			set { SetBookmarkStr(value); }
		}

		[Browsable(false)]
		public bool CanModify
		{
			get { return GetCanModify(); }
		}

		[Browsable(false)]
		public TDataSetField DataSetField
		{
			get { return FDataSetField; }
			[param: In]
			set { SetDataSetField(value); }
		}

		[Browsable(false)]
		public TDataSource DataSource
		{
			get { return GetDataSource(); }
		}

		[Browsable(false)]
		public bool DefaultFields
		{
			get { return FDefaultFields; }
		}

		[Browsable(false)]
		public TDataSetDesigner Designer
		{
			get { return FDesigner; }
		}

		[Browsable(false)]
		public bool Eof
		{
			get { return FEOF; }
		}

		[Browsable(false)]
		public int BlockReadSize
		{
			get { return FBlockReadSize; }
			set { SetBlockReadSize(value); }
		}

		[Browsable(false)]
		public int FieldCount
		{
			get { return GetFieldCount(); }
		}

		[Browsable(false)]
		public TFieldDefs FieldDefs
		{
			get { return FFieldDefs; }
			set { SetFieldDefs(value); }
		}

		[Browsable(false)]
		public TFieldDefList FieldDefList
		{
			get { return FFieldDefList; }
		}

		[Browsable(false)]
		public TFields Fields
		{
			get { return FFields; }
		}

		[Browsable(false)]
		public TFieldList FieldList
		{
			get { return FFieldList; }
		}

		/// <summary>
		/// Indexed access by a name or a ';' list; see GetFieldValue and SetFieldValue for how
		/// multiple names map to array elements.
		/// </summary>
		[SpecialName]
		[return: Variant]
		public object get_FieldValues([In] string FieldName)
		{
			return GetFieldValue(FieldName);
		}

		[SpecialName]
		public void set_FieldValues([In] string FieldName, [In] [Variant] object Value)
		{
			SetFieldValue(FieldName, Value);
		}

		[Browsable(false)]
		public bool Found
		{
			get { return GetFound(); }
		}

		[Browsable(false)]
		public bool IsUniDirectional
		{
			get { return FIsUniDirectional; }
		}

		/// <summary>
		/// Set by data and internal calc field changes in DataEvent, and cleared by SetState,
		/// SetTempState and RestoreState.
		/// </summary>
		[Browsable(false)]
		public bool Modified
		{
			get { return FModified; }
		}

		[Browsable(false)]
		public bool ObjectView
		{
			get { return FObjectView; }
			[param: In]
			set { SetObjectView(value); }
		}

		[Browsable(false)]
		public int RecordCount
		{
			get { return GetRecordCount(); }
		}

		[Browsable(false)]
		public int RecNo
		{
			get { return GetRecNo(); }
			set { SetRecNo(value); }
		}

		[Browsable(false)]
		public ushort RecordSize
		{
			get { return GetRecordSize(); }
		}

		[Browsable(false)]
		public bool SparseArrays
		{
			get { return FSparseArrays; }
			set { SetSparseArrays(value); }
		}

		[Browsable(false)]
		public TDataSetState State
		{
			get { return FState; }
		}

		[Browsable(false)]
		public string Filter
		{
			get { return FFilterText; }
			[param: In]
			set { SetFilterText(value); }
		}

		[Browsable(false)]
		public bool Filtered
		{
			get { return FFiltered; }
			set { SetFiltered(value); }
		}

		[Browsable(false)]
		public TFilterOptions FilterOptions
		{
			get { return FFilterOptions; }
			set { SetFilterOptions(value); }
		}

		[Browsable(false)]
		public bool Active
		{
			get { return GetActive(); }
			set { SetActive(value); }
		}

		/// <summary>
		/// When false, data-field changes no longer trigger CalculateFields through
		/// NotifyFieldChange; refreshing internal calc fields is unaffected.
		/// </summary>
		[Browsable(false)]
		public bool AutoCalcFields
		{
			get { return FAutoCalcFields; }
			set { FAutoCalcFields = value; }
		}

		/// <summary>
		/// Each handler slot holds a single delegate. The accessors are synchronized on the
		/// instance, add replaces any handler already present instead of chaining, and remove
		/// clears the slot only when given the same delegate. The same pattern repeats for each
		/// event below.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeOpen()
		{
			return FBeforeOpen;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeOpen(TDataSetNotifyEvent Value)
		{
			FBeforeOpen = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeOpen(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeOpen() == value) set_BeforeOpen(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterOpen()
		{
			return FAfterOpen;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterOpen(TDataSetNotifyEvent Value)
		{
			FAfterOpen = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterOpen(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterOpen() == value) set_AfterOpen(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeClose()
		{
			return FBeforeClose;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeClose(TDataSetNotifyEvent Value)
		{
			FBeforeClose = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeClose(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeClose() == value) set_BeforeClose(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterClose()
		{
			return FAfterClose;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterClose(TDataSetNotifyEvent Value)
		{
			FAfterClose = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterClose(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterClose() == value) set_AfterClose(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeInsert()
		{
			return FBeforeInsert;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeInsert(TDataSetNotifyEvent Value)
		{
			FBeforeInsert = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeInsert(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeInsert() == value) set_BeforeInsert(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterInsert()
		{
			return FAfterInsert;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterInsert(TDataSetNotifyEvent Value)
		{
			FAfterInsert = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterInsert(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterInsert() == value) set_AfterInsert(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeEdit()
		{
			return FBeforeEdit;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeEdit(TDataSetNotifyEvent Value)
		{
			FBeforeEdit = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeEdit(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeEdit() == value) set_BeforeEdit(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterEdit()
		{
			return FAfterEdit;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterEdit(TDataSetNotifyEvent Value)
		{
			FAfterEdit = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterEdit(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterEdit() == value) set_AfterEdit(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforePost()
		{
			return FBeforePost;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforePost(TDataSetNotifyEvent Value)
		{
			FBeforePost = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforePost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforePost(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforePost() == value) set_BeforePost(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterPost()
		{
			return FAfterPost;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterPost(TDataSetNotifyEvent Value)
		{
			FAfterPost = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterPost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterPost(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterPost() == value) set_AfterPost(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeCancel()
		{
			return FBeforeCancel;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeCancel(TDataSetNotifyEvent Value)
		{
			FBeforeCancel = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeCancel(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeCancel() == value) set_BeforeCancel(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterCancel()
		{
			return FAfterCancel;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterCancel(TDataSetNotifyEvent Value)
		{
			FAfterCancel = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterCancel(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterCancel() == value) set_AfterCancel(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeDelete()
		{
			return FBeforeDelete;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeDelete(TDataSetNotifyEvent Value)
		{
			FBeforeDelete = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeDelete(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeDelete() == value) set_BeforeDelete(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterDelete()
		{
			return FAfterDelete;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterDelete(TDataSetNotifyEvent Value)
		{
			FAfterDelete = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterDelete(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterDelete() == value) set_AfterDelete(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeScroll()
		{
			return FBeforeScroll;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeScroll(TDataSetNotifyEvent Value)
		{
			FBeforeScroll = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeScroll(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeScroll() == value) set_BeforeScroll(null); }
		}

		/// <summary>
		/// Raised through DoAfterScroll after moves, after opens that have rows, and after inserts,
		/// deletes, bookmark jumps and cancelled inserts.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterScroll()
		{
			return FAfterScroll;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterScroll(TDataSetNotifyEvent Value)
		{
			FAfterScroll = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterScroll(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterScroll() == value) set_AfterScroll(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeRefresh()
		{
			return FBeforeRefresh;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeRefresh(TDataSetNotifyEvent Value)
		{
			FBeforeRefresh = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_BeforeRefresh(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_BeforeRefresh() == value) set_BeforeRefresh(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterRefresh()
		{
			return FAfterRefresh;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterRefresh(TDataSetNotifyEvent Value)
		{
			FAfterRefresh = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_AfterRefresh(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_AfterRefresh() == value) set_AfterRefresh(null); }
		}

		/// <summary>
		/// Run by DoOnCalcFields from CalculateFields while the state is dsCalcFields.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnCalcFields()
		{
			return FOnCalcFields;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCalcFields(TDataSetNotifyEvent Value)
		{
			FOnCalcFields = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent OnCalcFields
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnCalcFields(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnCalcFields() == value) set_OnCalcFields(null); }
		}

		/// <summary>
		/// Handler consulted by CheckOperation during Delete; the action it sets decides between
		/// retrying, aborting and failing.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnDeleteError()
		{
			return FOnDeleteError;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDeleteError(TDataSetErrorEvent Value)
		{
			FOnDeleteError = Value;
		}

		[Browsable(false)]
		public event TDataSetErrorEvent OnDeleteError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnDeleteError(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnDeleteError() == value) set_OnDeleteError(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnEditError()
		{
			return FOnEditError;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEditError(TDataSetErrorEvent Value)
		{
			FOnEditError = Value;
		}

		[Browsable(false)]
		public event TDataSetErrorEvent OnEditError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnEditError(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnEditError() == value) set_OnEditError(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFilterRecordEvent get_OnFilterRecord()
		{
			return FOnFilterRecord;
		}

		/// <summary>
		/// Unlike the other setters, this goes through SetOnFilterRecord. Assigning a handler, and
		/// also removing one through the event, therefore reports SDataSetUnidirectional on a
		/// unidirectional dataset.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFilterRecord([In] TFilterRecordEvent Value)
		{
			SetOnFilterRecord(Value);
		}

		[Browsable(false)]
		public event TFilterRecordEvent OnFilterRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnFilterRecord(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnFilterRecord() == value) set_OnFilterRecord(null); }
		}

		/// <summary>
		/// Called from EndInsertAppend and AddRecord while the new row is in dsInsert; in
		/// EndInsertAppend a throw here discards the row.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnNewRecord()
		{
			return FOnNewRecord;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnNewRecord(TDataSetNotifyEvent Value)
		{
			FOnNewRecord = Value;
		}

		[Browsable(false)]
		public event TDataSetNotifyEvent OnNewRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnNewRecord(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnNewRecord() == value) set_OnNewRecord(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnPostError()
		{
			return FOnPostError;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnPostError(TDataSetErrorEvent Value)
		{
			FOnPostError = Value;
		}

		[Browsable(false)]
		public event TDataSetErrorEvent OnPostError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnPostError(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnPostError() == value) set_OnPostError(null); }
		}

		/// <summary>
		/// Name storage is kept by TComponentHelper, but set_Name goes through the virtual SetName,
		/// so the field renaming there takes place.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}

		[SpecialName]
		[return: TComponentName]
		public string get_Name()
		{
			return GetName();
		}

		[SpecialName]
		public void set_Name([In] [TComponentName] string Value)
		{
			SetName(Value);
		}

		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}

		[return: Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}

		/// <summary>
		/// Tag storage is kept by TComponentHelper.
		/// </summary>
		[Variant]
		[Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get { return GetTag(); }
			[param: Variant]
			set { SetTag(value); }
		}

		protected internal void SetTag([Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}

		protected internal void ChangeName([In] [TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}

		/// <summary>
		/// Each explicit interface member here and below forwards to a protected virtual method, so
		/// descendant overrides also apply to calls made through the interface.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}

		void ac.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}

		Component u.GetChildOwner()
		{
			return this.GetChildOwner();
		}

		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}

		Component u.GetChildParent()
		{
			return this.GetChildParent();
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}

		MarshalByRefObject ac.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}

		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}

		/// <summary>
		/// Component notifications are delegated to TComponentHelper.
		/// </summary>
		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
		}

		void u.Notification(Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}

		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}

		void u.PaletteCreated()
		{
			this.PaletteCreated();
		}

		protected internal virtual void ReadState(TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}

		void u.ReadState(TReader Reader)
		{
			this.ReadState(Reader);
		}

		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}

		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}

		protected internal void SetInline(bool Value)
		{
			TComponentHelper.SetInline(this, Value);
		}

		protected internal void SetDesignInstance(bool Value)
		{
			TComponentHelper.SetDesignInstance(this, Value);
		}

		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}

		void u.Updating()
		{
			this.Updating();
		}

		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}

		void u.Updated()
		{
			this.Updated();
		}

		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}

		void u.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}

		protected internal virtual void ValidateContainer(Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}

		void u.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}

		protected internal virtual void ValidateInsert(Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}

		void u.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}

		protected internal virtual void WriteState(TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}

		void u.WriteState(TWriter Writer)
		{
			this.WriteState(Writer);
		}

		/// <summary>
		/// The public component services below delegate to TComponentHelper with this instance.
		/// </summary>
		public void DestroyComponents()
		{
			TComponentHelper.DestroyComponents(this);
		}

		public void Destroying()
		{
			TComponentHelper.Destroying(this);
		}

		public virtual bool ExecuteAction(TBasicAction Action)
		{
			return TComponentHelper.ExecuteAction(this, Action);
		}

		public Component FindComponent([In] string AName)
		{
			return TComponentHelper.FindComponent(this, AName);
		}

		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}

		public void RemoveFreeNotification(Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}

		public TComponentEnumerator GetEnumerator()
		{
			return TComponentHelper.GetEnumerator(this);
		}

		public virtual Component GetParentComponent()
		{
			return TComponentHelper.GetParentComponent(this);
		}

		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}

		public virtual bool HasParent()
		{
			return TComponentHelper.HasParent(this);
		}

		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}

		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}

		public virtual void SetParentComponent(Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}

		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}

		public bool IsImplementorOf([In] [IInterface] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}

		public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}

		public static void ChangeComponentName(Component Instance, [In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}

		public static void SetComponentParent(Component Instance, Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}

		/// <summary>
		/// Copying between persistent objects is handled by TPersistentHelper.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void ac.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		/// <summary>
		/// Object services delegate to TObjectHelper; Free is what CreateNestedDataSet and
		/// GetIndexDefs call to dispose of objects.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(e))]
		public e ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Static class-reference helpers take the tq object as Self; SetDataSetField uses
		/// ClassName and InheritsFrom to check nested dataset classes.
		/// </summary>
		[TMethodAttribute(4u)]
		public static string ClassName(TDataSet.tq Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static bool ClassNameIs(TDataSet.tq Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(e))]
		public static e ClassParent(TDataSet.tq Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static Type ClassInfo(TDataSet.tq Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(TDataSet.tq Self, e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(TDataSet.tq Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static string MethodName(TDataSet.tq Self, MemberInfo ACode)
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

		/// <summary>
		/// Replaces a leading OldName, compared without case, in the component name of each field
		/// owned by the dataset's owner. For example, OldName Table1, Value Orders and field
		/// Table1Name give OrdersName. Names no longer than OldName are left alone, a name the
		/// component system rejects with EComponentError is kept unchanged, and ADT and array
		/// fields are processed recursively.
		/// </summary>
		private static void RenameNestedFields([In] ref RenameState state, [In] TDataSet Self, TFields Fields)
		{
			for (int i = 0; i <= Fields.Count - 1; i++)
			{
				TField field = Fields[i];
				if (object.Equals(TComponentHelper.get_Owner(field), TComponentHelper.get_Owner(Self)))
				{
					string fieldName = field.Name;
					string prefix = fieldName;
					int oldNameLength = state.OldName != null ? state.OldName.Length : 0;
					if ((prefix != null ? prefix.Length : 0) > oldNameLength)
					{
						if (prefix == null)
						{
							prefix = string.Empty;
						}
						if (oldNameLength > prefix.Length)
						{
							prefix = prefix.PadRight(oldNameLength);
						}
						else
						{
							prefix = prefix.Substring(0, oldNameLength);
						}
						if (SysUtils.CompareText(state.OldName, prefix) == 0)
						{
							// The leading oldNameLength characters, counted from position 1, give
							// way to Value.
							Db.StrDelete(ref fieldName, 1, oldNameLength);
							Db.StrInsert(state.Value, ref fieldName, 1);
							try
							{
								field.Name = fieldName;
							}
							catch (EComponentError ex)
							{
								Elrevia.Delphi.Units.System.bns = ex;
								Elrevia.Delphi.Units.System.bns = null;
							}
						}
					}
					TFieldType dataType = field.DataType;
					if (dataType == TFieldType.ftADT || dataType == TFieldType.ftArray)
					{
						RenameNestedFields(ref state, Self, (field as TObjectField).Fields);
					}
				}
			}
		}

		/// <summary>
		/// Creates one definition per data field and recurses into object fields' children;
		/// calculated and lookup fields are left out. Required sets the attributes to faRequired,
		/// ReadOnly then adds faReadonly, and precision is copied only for BCD and FMTBcd fields of
		/// the matching classes.
		/// </summary>
		private static void CopyFieldDefs(TFields Fields, TFieldDefs FieldDefs)
		{
			for (int i = 0; i <= Fields.Count - 1; i++)
			{
				TField field = Fields[i];
				if (field.FieldKind == TFieldKind.fkData)
				{
					TFieldDef fieldDef = FieldDefs.AddFieldDef();
					fieldDef.Name = field.FieldName;
					fieldDef.DataType = field.DataType;
					fieldDef.Size = field.Size;
					if (field.Required)
					{
						fieldDef.Attributes = TFieldAttributes.faRequired;
					}
					if (field.ReadOnly)
					{
						fieldDef.Attributes = (fieldDef.Attributes | TFieldAttributes.faReadonly);
					}
					if (field.DataType == TFieldType.ftBCD && field is TBCDField)
					{
						fieldDef.Precision = (field as TBCDField).Precision;
					}
					else
					{
						if (field.DataType == TFieldType.ftFMTBcd && field is TFMTBCDField)
						{
							fieldDef.Precision = (field as TFMTBCDField).Precision;
						}
					}
					if (field is TObjectField)
					{
						CopyFieldDefs((field as TObjectField).Fields, fieldDef.ChildDefs);
					}
				}
			}
		}

		/// <summary>
		/// Parses PSGetKeyFields and sets pfInKey on the first field whose FieldName matches each
		/// name without regard to case; names with no match are ignored.
		/// </summary>
		private static void SetKeyFieldFlags([In] TDataSet Self)
		{
			string keyFields = Self.PSGetKeyFields();
			int position = 1;
			while (position <= (keyFields != null ? keyFields.Length : 0))
			{
				string keyField = Db.ExtractFieldName(keyFields, ref position);
				for (int i = 0; i <= Self.FieldCount - 1; i++)
				{
					string fieldName = Self.Fields[i].FieldName;
					int compareResult = string.Compare(keyField, fieldName, true);
					if (compareResult == 0)
					{
						Self.Fields[i].ProviderFlags = (Self.Fields[i].ProviderFlags | TProviderFlags.pfInKey);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Binds or unbinds a field list and recurses into ADT and array fields. Calculated and
		/// lookup fields need a supported type; they get field number -1 and consecutive offsets
		/// using DataSize plus one byte each, so DataSize 4 then 8 gives offsets 0 and 5 and a
		/// total of 14. Aggregates get -1. Data fields must appear in FieldDefList under FullName
		/// and take index plus FFieldNoOfs, or the definition's FieldNo for internal calc fields.
		/// Blob fields also take the next blob slot as their offset, and unbinding resets field
		/// numbers to 0.
		/// </summary>
		private static void BindFieldList([In] TDataSet Self, [In] ref BindFieldsState state, TFields Fields)
		{
			for (int i = 0; i <= Fields.Count - 1; i++)
			{
				TField field = Fields[i];
				if (state.Binding)
				{
					TFieldKind fieldKind = field.FieldKind;
					if (fieldKind == TFieldKind.fkCalculated || fieldKind == TFieldKind.fkLookup)
					{
						TFieldType dataType = field.DataType;
						// Rejected calculated types: ftUnknown, anything from ftBytes up to but
						// excluding ftWideString, and anything after ftLargeint other than
						// ftVariant, ftTimeStamp and ftFMTBcd.
						if (dataType == TFieldType.ftUnknown
							|| (dataType >= TFieldType.ftBytes && dataType < TFieldType.ftWideString)
							|| (dataType > TFieldType.ftLargeint && dataType != TFieldType.ftVariant && dataType != TFieldType.ftTimeStamp && dataType != TFieldType.ftFMTBcd))
						{
							Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SInvalidCalcType"), new object[]
							{
								field.DisplayName
							}, Self);
						}
						field.FFieldNo = -1;
						field.FOffset = Self.FCalcFieldsSize;
						Self.FCalcFieldsSize += field.DataSize + 1;
					}
					else
					{
						if (field.FieldKind == TFieldKind.fkAggregate)
						{
							field.FFieldNo = -1;
						}
						else
						{
							TFieldDef fieldDef = null;
							int index = ((TStringList)Self.FieldDefList).IndexOf(field.FullName);
							if (index != -1)
							{
								fieldDef = Self.FieldDefList[index];
							}
							else
							{
								Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[]
								{
									field.DisplayName
								}, Self);
							}
							if (field.FieldKind == TFieldKind.fkInternalCalc)
							{
								field.FFieldNo = fieldDef.FieldNo;
							}
							else
							{
								field.FFieldNo = index + Self.FFieldNoOfs;
							}
							Self.CheckFieldCompatibility(Fields[i], fieldDef);
							if (fieldDef.InternalCalcField)
							{
								Self.FInternalCalcFields = true;
							}
							if ((Elrevia.Delphi.Units.System.boe(field) as TField.to).IsBlob())
							{
								field.FSize = fieldDef.Size;
								field.FOffset = Self.FBlobFieldCount;
								Self.FBlobFieldCount++;
							}
						}
					}
					field.Bind(true);
				}
				else
				{
					field.Bind(false);
					field.FFieldNo = 0;
				}
				TFieldType fieldType = Fields[i].DataType;
				if (fieldType == TFieldType.ftADT || fieldType == TFieldType.ftArray)
				{
					BindFieldList(Self, ref state, (Fields[i] as TObjectField).Fields);
				}
			}
		}

		/// <summary>
		/// Skipped in dsSetKey. A changed data field refreshes internal calc fields if any exist,
		/// or else recalculates calculated fields when AutoCalcFields is on and calculated storage
		/// exists. The field's own change handling then runs for every field kind.
		/// </summary>
		private static void NotifyFieldChange([In] ref DataEventState state, [In] TDataSet Self)
		{
			if (Self.State != TDataSetState.dsSetKey)
			{
				TField field = (TField)state.Info;
				if (Self.FInternalCalcFields && field.FieldKind == TFieldKind.fkData)
				{
					Self.RefreshInternalCalcFields(Self.ActiveBuffer());
				}
				else
				{
					if (Self.FCalcFieldsSize != 0 && Self.FAutoCalcFields && field.FieldKind == TFieldKind.fkData)
					{
						Self.CalculateFields(Self.ActiveBuffer());
					}
				}
				field.Change();
			}
		}

		/// <summary>
		/// After a change or scroll, active nested datasets receive deParentScroll once the cursor
		/// is synced, unless the dataset is inserting. In dsBlockRead, where DataEvent skips normal
		/// forwarding, the data sources instead receive NotifyLinkTypes with false.
		/// </summary>
		private static void NotifyDataSetChange([In] ref DataEventState state, [In] TDataSet Self)
		{
			if (Self.FNestedDataSets != null)
			{
				if (Self.State != TDataSetState.dsInsert)
				{
					Self.UpdateCursorPos();
				}
				for (int i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					TDataSet childDataSet = Self.FNestedDataSets[i] as TDataSet;
					if (childDataSet.Active)
					{
						childDataSet.DataEvent(TDataEvent.deParentScroll, null);
					}
				}
			}
			if (Self.State == TDataSetState.dsBlockRead)
			{
				for (int i = 0; i <= Self.FDataSources.Count - 1; i++)
				{
					(Self.FDataSources[i] as TDataSource).NotifyLinkTypes(state.Event, state.Info, false);
				}
			}
		}

		/// <summary>
		/// Ends pending edits in every active nested dataset; DataEvent runs this on
		/// deCheckBrowseMode.
		/// </summary>
		private static void CheckNestedBrowseMode([In] TDataSet Self)
		{
			if (Self.FNestedDataSets != null)
			{
				for (int i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					TDataSet childDataSet = Self.FNestedDataSets[i] as TDataSet;
					if (childDataSet.Active)
					{
						childDataSet.CheckBrowseMode();
					}
				}
			}
		}

		/// <summary>
		/// Shifts FFirstRecord of each active link by Delta, for example by -7 after SetBufferCount
		/// drops seven leading slots; inactive links keep their value.
		/// </summary>
		private static void UpdateFirstRecords([In] TDataSet Self, int Delta)
		{
			if (Delta != 0)
			{
				TDataLink link = Self.FFirstDataLink;
				while (link != null)
				{
					if (link.Active)
					{
						link.FFirstRecord += Delta;
					}
					link = link.FNext;
				}
			}
		}

		/// <summary>
		/// Cancels edits in every active nested dataset; Cancel calls this before it abandons the
		/// parent row.
		/// </summary>
		private static void CancelNestedDataSets([In] TDataSet Self)
		{
			if (Self.FNestedDataSets != null)
			{
				for (int i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					TDataSet childDataSet = Self.FNestedDataSets[i] as TDataSet;
					if (childDataSet.Active)
					{
						childDataSet.Cancel();
					}
				}
			}
		}
	}
}
