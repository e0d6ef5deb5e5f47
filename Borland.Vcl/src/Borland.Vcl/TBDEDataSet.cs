/*
 * Implements a dataset over a native BDE cursor held in FHandle. Every navigation, edit, filter,
 * range and cached-update operation is a BDE call on that handle. InitBufferPointers fixes one
 * record-buffer layout that everything else reads by offset: engine record bytes, calculated-field
 * area, blob-cache slots, a record-info block and the bookmark. OpenCursor obtains the handle
 * through the virtual CreateHandle, and InternalOpen then layers delayed updates, constraints,
 * fields, buffers and filters onto it. InternalClose and CloseCursor undo these steps. Key buffers
 * back SetKey, ranges and master links, and CachedUpdateCallBack routes engine apply callbacks to
 * OnUpdateRecord, UpdateObject or OnUpdateError.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	using BDE = Borland.Vcl.Units.BDE;
	using UnitDBTables = Borland.Vcl.Units.DBTables;
	using UnitDb = Borland.Vcl.Units.Db;
	using UnitDBCommon = Borland.Vcl.Units.DBCommon;
	using UnitWinUtils = Borland.Vcl.Units.WinUtils;
	using UnitVariants = Borland.Vcl.Units.Variants;
	using SysUtils = Borland.Vcl.Units.SysUtils;
	using BDEConst = Borland.Vcl.Units.BDEConst;
	using DBConsts = Borland.Vcl.Units.DBConsts;
	using DelphiSystem = Borland.Delphi.Units.System;

	/// <summary>
	/// The dataset keeps one engine cursor per instance and exposes it through Handle. Subclasses
	/// supply the cursor by overriding CreateHandle. They can also plug in a secondary lookup
	/// cursor through GetLookupCursor and DestroyLookupCursor, and extra setup through
	/// PrepareCursor; all of these are empty or return zero here.
	/// </summary>
	[TUnitName("Borland.Vcl.DBTables")]
	public class TBDEDataSet : TDataSet
	{
		/// <summary>
		/// Native cursor handle. DbiBeginDelayedUpdates, DbiBeginConstraintLayer, DbiSwitchToIndex
		/// and their end calls receive it by ref and may replace it, so code must read this field
		/// again after those calls rather than keep a copy.
		/// </summary>
		internal IntPtr FHandle;

		/// <summary>
		/// Only stored and returned through StmtHandle; nothing else in this class reads it.
		/// </summary>
		internal IntPtr FStmtHandle;

		/// <summary>
		/// Filled by every fetch in GetRecord and read straight afterwards for the record number
		/// and update status.
		/// </summary>
		internal RECProps FRecProps;

		/// <summary>
		/// Language-driver handle passed to the native/ANSI string conversions. It is taken from
		/// the cursor in OpenCursor and reset to the default session's locale by the constructor
		/// and CloseCursor.
		/// </summary>
		internal IntPtr FLocale;

		/// <summary>
		/// Engine filter built from the Filter text at priority 0. It exists whenever the text is
		/// non-empty, but it is only activated while Filtered is true.
		/// </summary>
		internal IntPtr FExprFilter;

		/// <summary>
		/// Engine filter at priority 1 that calls RecordFilter for each record. It exists only
		/// while an OnFilterRecord handler is assigned.
		/// </summary>
		internal IntPtr FFuncFilter;

		/// <summary>
		/// Holds the delegate handed to the engine so that it stays reachable by the garbage
		/// collector for as long as the native filter may call it.
		/// </summary>
		internal pfGENFilter FFuncFilterDelegate;

		/// <summary>
		/// Record buffer that GetActiveRecBuf returns in dsFilter state. It is either the record
		/// the engine passes to RecordFilter or the temporary buffer LocateRecord fills with key
		/// values.
		/// </summary>
		internal IntPtr FFilterBuffer;

		/// <summary>
		/// Field numbers of the current index key, 16 slots copied by GetIndexInfo. Only the first
		/// FIndexFieldCount entries are meaningful; for an expression index nothing is copied and
		/// the count stays 0.
		/// </summary>
		internal ushort[] FIndexFieldMap;

		/// <summary>
		/// True when the current index is an expression index. GetIsIndexField then accepts any
		/// field in dsSetKey, and SetKeyFields refuses to run.
		/// </summary>
		internal bool FExpIndex;

		/// <summary>
		/// Case-insensitivity of the current index. MapsToIndex compares it with the Locate options
		/// before it reuses the index for string keys.
		/// </summary>
		internal bool FCaseInsIndex;

		/// <summary>
		/// Changed only through SetCachedUpdates, which also reshapes the cursor and buffers when
		/// the dataset is open.
		/// </summary>
		internal bool FCachedUpdates;

		/// <summary>
		/// Keeps the cached-update callback delegate reachable while the engine holds it.
		/// </summary>
		internal TBDECallbackEvent FCachedUpdateCBDelegate;

		/// <summary>
		/// True only while CachedUpdateCallBack runs. It redirects dsOldValue and dsNewValue reads
		/// to the record buffers the engine supplied for that callback.
		/// </summary>
		internal bool FInUpdateCallback;

		/// <summary>
		/// Set in InternalOpen from the cursor's open mode and temp-table flag. GetCanModify can
		/// still report true when cached updates go through a handler.
		/// </summary>
		internal bool FCanModify;

		/// <summary>
		/// When false, InitBlobCache and ClearBlobCache do nothing and the blob slots are never
		/// touched by them. The constructor sets it to true.
		/// </summary>
		internal bool FCacheBlobs;

		/// <summary>
		/// Key length of the current index. SetCursorRange allocates twice this size to hold a
		/// start key and an end key side by side.
		/// </summary>
		internal ushort FKeySize;

		/// <summary>
		/// Descriptor exchanged with the engine during cached-update callbacks. Its two record
		/// buffers also serve GetOldRecord outside callbacks. CachedUpdateCallBack overwrites the
		/// whole struct from the engine's copy.
		/// </summary>
		internal DELAYUPDCbDesc FUpdateCBBuf;

		/// <summary>
		/// Registration of the delayed-update callback; null whenever no callback is installed.
		/// </summary>
		internal TBDECallback FUpdateCallback;

		/// <summary>
		/// Six key buffers indexed by TKeyIndex from kiLookup to kiSave. Each is a TKeyBuffer
		/// header followed by FRecordSize record bytes. In the header, byte 0 is a modified/in-use
		/// flag, byte 1 the exclusive flag, and the Int32 at offset 2 the key field count.
		/// </summary>
		internal IntPtr[] FKeyBuffers;

		/// <summary>
		/// Points at whichever entry of FKeyBuffers is being edited in dsSetKey. GetActiveRecBuf
		/// and the key header accessors work on this buffer.
		/// </summary>
		internal IntPtr FKeyBuffer;

		/// <summary>
		/// Decides which record number GetRecord stores: rnDbase uses the physical number,
		/// rnParadox the sequence number, and any other value stores -1. Only rnParadox enables
		/// SetRecNo and IsSequenced.
		/// </summary>
		internal TRecNoStatus FRecNoStatus;

		/// <summary>
		/// Number of leading fields in the current index key. It is reset to 0 on close and on
		/// index switch before GetIndexInfo refills it.
		/// </summary>
		internal int FIndexFieldCount;

		/// <summary>
		/// Nesting depth of DisableConstraints calls; the engine property changes only on the
		/// transitions between 0 and 1.
		/// </summary>
		internal int FConstDisableCount;

		/// <summary>
		/// FRecordSize is the engine's record size. The four offsets below are positions inside
		/// each record buffer, computed by InitBufferPointers, and FRecBufSize is the total size
		/// allocated per buffer.
		/// </summary>
		internal ushort FRecordSize;

		internal ushort FBookmarkOfs;

		internal ushort FRecInfoOfs;

		internal ushort FBlobCacheOfs;

		internal ushort FRecBufSize;

		/// <summary>
		/// True while a constraint layer wraps FHandle. It has to be ended before delayed-update
		/// mode is toggled and started again afterwards.
		/// </summary>
		internal bool FConstraintLayer;

		/// <summary>
		/// Keeps the constraint callback delegate reachable while the engine holds it.
		/// </summary>
		internal pfDataSourcesCallback FConstraintCBDelegate;

		/// <summary>
		/// Block reading state: FBlockBufSize is the buffer capacity in records, FBlockBufCount the
		/// records returned by the last read, FBlockBufOfs the current slot, and FBlockReadCount
		/// the running total of records read.
		/// </summary>
		internal int FBlockBufSize;

		internal int FBlockBufOfs;

		internal int FBlockBufCount;

		internal int FBlockReadCount;

		/// <summary>
		/// Sum of the parent's bookmark bytes as last seen by CheckParentScroll; 0 means no
		/// position has been recorded yet.
		/// </summary>
		internal int FLastParentPos;

		/// <summary>
		/// Native buffer for block reads, sized by SetBlockReadSize and freed by
		/// FreeBlockReadBuffer or Dispose.
		/// </summary>
		internal IntPtr FBlockReadBuf;

		/// <summary>
		/// Parent dataset consulted on deParentScroll; CloseCursor clears it.
		/// </summary>
		internal TBDEDataSet FParentDataSet;

		/// <summary>
		/// Update object applied during cached-update callbacks. SetUpdateObject keeps its DataSet
		/// pointing back at this dataset.
		/// </summary>
		internal TDataSetUpdateObject FUpdateObject;

		internal TUpdateErrorEvent FOnUpdateError;

		internal TUpdateRecordEvent FOnUpdateRecord;

		/// <summary>
		/// Releases every cached blob in a record buffer. Each slot at FBlobCacheOfs holds either
		/// zero or a GCHandle to a byte array. The handle is freed and the slot zeroed so
		/// IsBlobDataCached reports false afterwards. Callers run this whenever a buffer receives
		/// different record content or is about to be freed.
		/// </summary>
		unsafe internal void ClearBlobCache(IntPtr Buffer)
		{
			if (this.FCacheBlobs)
			{
				int start = 0;
				int offset;
				int stop = (this.BlobFieldCount - 1);
				int blobIndex = start;
				// Walks the slots from 0 to BlobFieldCount-1; with no blob fields, stop is -1 and
				// the loop is skipped.
				if (stop >= blobIndex)
				{
					stop++;
					do
					{
						// Slot i sits i pointer-widths past FBlobCacheOfs; with 8-byte pointers,
						// slot 2 is at FBlobCacheOfs + 16.
						offset = (blobIndex * sizeof(IntPtr));
						IntPtr value = Marshal.ReadIntPtr(Buffer, (this.FBlobCacheOfs + offset));
						if (value != IntPtr.Zero)
						{
							GCHandle cache = (GCHandle)value;
							if (cache.IsAllocated)
							{
								cache.Free();
							}
							Marshal.WriteIntPtr(Buffer, (this.FBlobCacheOfs + offset), IntPtr.Zero);
						}
						blobIndex++;
					} while (blobIndex != stop);
				}
			}
		}

		/// <summary>
		/// Marks the blob slots of a freshly allocated buffer as empty. Native memory starts
		/// undefined, and ClearBlobCache would otherwise treat leftover bytes as GCHandles.
		/// </summary>
		unsafe internal void InitBlobCache(IntPtr Buffer)
		{
			if (this.FCacheBlobs)
			{
				int start = 0;
				int stop = (this.BlobFieldCount - 1);
				int blobIndex = start;
				if (stop >= blobIndex)
				{
					stop++;
					do
					{
						Marshal.WriteInt32(Buffer, (this.FBlobCacheOfs + (blobIndex * sizeof(IntPtr))), 0);
						blobIndex++;
					} while (blobIndex != stop);
				}
			}
		}

		/// <summary>
		/// Picks the record buffer that field reads and writes should use in the current state. It
		/// returns false when there is none, so callers then report the field as blank.
		/// </summary>
		internal bool GetActiveRecBuf(ref IntPtr RecBuf)
		{
			bool GetActiveRecBufRet;
			switch (this.State)
			{
				case TDataSetState.dsBlockRead:
					// Block reads keep records packed back to back: with FRecordSize 200 and
					// FBlockBufOfs 3, the record starts 600 bytes into FBlockReadBuf.
					RecBuf = (this.FBlockReadBuf + (this.FBlockBufOfs * this.FRecordSize));
					break;
				case TDataSetState.dsBrowse:
					// An empty dataset in browse state has no valid active record, so a zero
					// pointer is returned.
					if (this.IsEmpty())
					{
						RecBuf = IntPtr.Zero;
					}
					else
					{
						RecBuf = this.ActiveBuffer();
					}
					break;
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
					RecBuf = this.ActiveBuffer();
					break;
				case TDataSetState.dsSetKey:
					// In SetKey mode the record part lies after the TKeyBuffer header of the key
					// buffer being edited.
					RecBuf = (this.FKeyBuffer + Marshal.SizeOf(typeof(TKeyBuffer)));
					break;
				case TDataSetState.dsCalcFields:
					RecBuf = this.CalcBuffer;
					break;
				case TDataSetState.dsFilter:
					RecBuf = this.FFilterBuffer;
					break;
				// Inside the update callback, new and old values come from the engine's buffers;
				// outside it, new values are the active buffer.
				case TDataSetState.dsNewValue:
					if (this.FInUpdateCallback)
					{
						RecBuf = this.FUpdateCBBuf.pNewRecBuf;
					}
					else
					{
						RecBuf = this.ActiveBuffer();
					}
					break;
				case TDataSetState.dsOldValue:
					if (this.FInUpdateCallback)
					{
						RecBuf = this.FUpdateCBBuf.pOldRecBuf;
					}
					else
					{
						// GetOldRecord returns zero when the engine refuses the property, and the
						// method then returns false.
						RecBuf = this.GetOldRecord();
					}
					break;
				case TDataSetState.dsInactive:
				default:
					RecBuf = IntPtr.Zero;
					break;
			}
			GetActiveRecBufRet = (RecBuf != IntPtr.Zero);
			return GetActiveRecBufRet;
		}

		/// <summary>
		/// Returns the byte array cached for a blob field, or null when the slot is empty or its
		/// handle has been freed. The slot is chosen by Field.Offset.
		/// </summary>
		unsafe internal byte[] GetBlobData(TField Field, IntPtr Buffer)
		{
			byte[] GetBlobDataRet = default;
			IntPtr value = Marshal.ReadIntPtr(Buffer, (this.FBlobCacheOfs + (Field.Offset * sizeof(IntPtr))));
			if (value != IntPtr.Zero)
			{
				GCHandle cache = (GCHandle)value;
				if (cache.IsAllocated)
				{
					GetBlobDataRet = cache.Target as byte[];
				}
			}
			return GetBlobDataRet;
		}

		/// <summary>
		/// Reports the length of the cached blob without copying it; 0 when nothing is cached or
		/// the handle's target is not a byte array.
		/// </summary>
		unsafe internal int GetBlobDataSize(TField Field, IntPtr Buffer)
		{
			int GetBlobDataSizeRet = default;
			GetBlobDataSizeRet = 0;
			IntPtr value = Marshal.ReadIntPtr(Buffer, (this.FBlobCacheOfs + (Field.Offset * sizeof(IntPtr))));
			GCHandle cache = default;
			if (value != IntPtr.Zero)
			{
				cache = (GCHandle)value;
			}
			if (cache.IsAllocated)
			{
				byte[] data = cache.Target as byte[];
				GetBlobDataSizeRet = data?.Length ?? 0;
			}
			return GetBlobDataSizeRet;
		}

		/// <summary>
		/// Reads the pre-edit version of the current record into the callback's old-record buffer.
		/// It turns on cursor property 84213764 for the duration of the read and turns it off again
		/// in the finally block even if the read fails. If the property cannot be set, it returns
		/// zero.
		/// </summary>
		internal IntPtr GetOldRecord()
		{
			IntPtr GetOldRecordRet;
			// Synchronises the engine cursor with the dataset's current record before the engine
			// is asked for it.
			this.UpdateCursorPos();
			if (UnitDBTables.SetBoolProp(this.Handle, 84213764, (LongBool)(-1)))
			{
				try
				{
					UnitDBTables.Check(BDE.DbiGetRecord(this.FHandle, DBILockType.dbiNOLOCK, this.FUpdateCBBuf.pOldRecBuf, IntPtr.Zero));
					GetOldRecordRet = this.FUpdateCBBuf.pOldRecBuf;
				}
				finally
				{
					UnitDBTables.SetBoolProp(this.Handle, 84213764, (LongBool)0);
				}
			}
			else
			{
				GetOldRecordRet = IntPtr.Zero;
			}
			return GetOldRecordRet;
		}

		/// <summary>
		/// Computes the record-buffer layout. Example with FRecordSize 100, CalcFieldsSize 20, two
		/// blob fields and 8-byte pointers: FBlobCacheOfs = 120, FRecInfoOfs = 136, FBookmarkOfs =
		/// 136 + SizeOf(TRecInfo), and FRecBufSize adds BookmarkSize on top. The offsets are
		/// ushort, so the whole layout must fit in 65535 bytes.
		/// </summary>
		unsafe internal void InitBufferPointers(bool GetProps)
		{
			CURProps Props = default;
			Props.__Initialize__();
			// Passing true re-reads record and bookmark sizes from the cursor. This is needed
			// after an index switch or a cached-update toggle; InternalOpen passes false because
			// it has just read them.
			if (GetProps)
			{
				UnitDBTables.Check(BDE.DbiGetCursorProps(this.FHandle, out Props));
				this.BookmarkSize = Props.iBookMarkSize;
				this.FRecordSize = Props.iRecBufSize;
			}
			this.FBlobCacheOfs = ((ushort)(this.FRecordSize + this.CalcFieldsSize));
			this.FRecInfoOfs = ((ushort)(this.FBlobCacheOfs + (this.BlobFieldCount * sizeof(IntPtr))));
			this.FBookmarkOfs = ((ushort)(this.FRecInfoOfs + Marshal.SizeOf(typeof(TRecInfo))));
			this.FRecBufSize = ((ushort)(this.FBookmarkOfs + this.BookmarkSize));
		}

		/// <summary>
		/// Reports only whether a blob slot is non-zero; it does not check whether the handle is
		/// still allocated.
		/// </summary>
		unsafe internal bool IsBlobDataCached(TField Field, IntPtr Buffer)
		{
			bool IsBlobDataCachedRet = default;
			IntPtr value = Marshal.ReadIntPtr(Buffer, (this.FBlobCacheOfs + (Field.Offset * sizeof(IntPtr))));
			IsBlobDataCachedRet = (value != IntPtr.Zero);
			return IsBlobDataCachedRet;
		}

		/// <summary>
		/// Callback run by the engine's function filter for each candidate record. It switches to
		/// dsFilter with FFilterBuffer pointing at the engine's record, so the OnFilterRecord
		/// handler reads that record's fields.
		/// </summary>
		internal short RecordFilter(int ulClientData, IntPtr RecBuf, int RecNo)
		{
			short RecordFilterRet;
			TDataSetState SaveState = this.SetTempState(TDataSetState.dsFilter);
			this.FFilterBuffer = RecBuf;
			bool Accept = default;
			try
			{
				Accept = true;
				// Accept starts true, so a handler that never assigns it keeps the record.
				this.get_OnFilterRecord().Invoke(this, ref Accept);
			}
			catch (Exception E)
			{
				DelphiSystem.bns = E;
				UnitDBTables.ApplicationHandleException(this);
				DelphiSystem.bns = null;
			}
			this.RestoreState(SaveState);
			// Returns 1 to keep the record and 0 to skip it.
			RecordFilterRet = Convert.ToInt16(Accept);
			return RecordFilterRet;
		}

		/// <summary>
		/// Caches blob bytes for a field, but only when the target is the active buffer; calls for
		/// any other buffer are ignored.
		/// </summary>
		unsafe internal void SetBlobData(TField Field, IntPtr Buffer, byte[] Value)
		{
			if (Buffer == this.ActiveBuffer())
			{
				IntPtr value = Marshal.ReadIntPtr(Buffer, (this.FBlobCacheOfs + (Field.Offset * sizeof(IntPtr))));
				if (value != IntPtr.Zero)
				{
					GCHandle cache = (GCHandle)value;
					if (cache.IsAllocated)
					{
						cache.Free();
					}
				}
				// Any previous handle in the slot is freed first, then a new GCHandle to Value is
				// stored.
				Marshal.WriteIntPtr(Buffer, (this.FBlobCacheOfs + (Field.Offset * sizeof(IntPtr))), (IntPtr)GCHandle.Alloc(Value));
			}
		}

		/// <summary>
		/// Returns true when the dataset has table-level check constraints or any field has
		/// constraints. InternalOpen uses the result to decide whether to start a constraint layer.
		/// </summary>
		internal bool HasConstraints()
		{
			bool HasConstraintsRet;
			int start;
			int stop;
			int fieldIndex;
			HasConstraintsRet = true;
			if (this.Constraints.Count <= 0)
			{
				HasConstraintsRet = false;
				start = 0;
				stop = (this.FieldCount - 1);
				fieldIndex = start;
				if (stop >= fieldIndex)
				{
					stop++;
					do
					{
						// Stops at the first field with constraints; the remaining fields are not
						// examined.
						if (this.Fields[fieldIndex].HasConstraints)
						{
							HasConstraintsRet = true;
							break;
						}
						fieldIndex++;
					} while (fieldIndex != stop);
				}
			}
			return HasConstraintsRet;
		}

		/// <summary>
		/// Converts a BDE engine exception into EUpdateError, carrying the first engine error's
		/// code and the previous error's code (0 when there is none). Other exceptions use the base
		/// conversion.
		/// </summary>
		protected internal override EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			EUpdateError PSGetUpdateExceptionRet;
			int PrevError = default;
			EUpdateError FUError = default;
			if (E is EDBEngineError)
			{
				if (Prev != null)
				{
					PrevError = Prev.ErrorCode;
				}
				else
				{
					PrevError = 0;
				}
				TDBError FirstEngineError = (E as EDBEngineError)[0];
				FUError = new EUpdateError(E.Message, "", FirstEngineError.ErrorCode, PrevError, E);
				PSGetUpdateExceptionRet = FUError;
			}
			else
			{
				PSGetUpdateExceptionRet = base.PSGetUpdateException(E, Prev);
			}
			return PSGetUpdateExceptionRet;
		}

		/// <summary>
		/// Always reports that SQL is supported.
		/// </summary>
		protected internal override bool PSIsSQLSupported()
		{
			bool PSIsSQLSupportedRet;
			PSIsSQLSupportedRet = true;
			return PSIsSQLSupportedRet;
		}

		/// <summary>
		/// After the base reset, forces the engine to re-read the cursor, but only when a cursor is
		/// open.
		/// </summary>
		protected internal override void PSReset()
		{
			base.PSReset();
			if (this.Handle != IntPtr.Zero)
			{
				BDE.DbiForceReread(this.Handle);
			}
		}

		/// <summary>
		/// Returns true only when an OnUpdateRecord handler is assigned and sets Action to
		/// uaApplied. Action starts as uaFail, so a handler that leaves it alone counts as not
		/// applied.
		/// </summary>
		protected internal override bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
		{
			bool Applied;
			TUpdateAction Action = default;
			Applied = false;
			if (this.get_OnUpdateRecord() != null)
			{
				Action = TUpdateAction.uaFail;
				if (this.FOnUpdateRecord != null)
				{
					this.FOnUpdateRecord.Invoke(Delta, UpdateKind, ref Action);
					Applied = (Action == TUpdateAction.uaApplied);
				}
			}
			return Applied;
		}

		/// <summary>
		/// Activates whichever filters exist. If activation fails, the old filter is dropped and
		/// rebuilt from the current Filter text or handler, and activation is retried with Check so
		/// that a second failure surfaces as an error.
		/// </summary>
		protected internal void ActivateFilters()
		{
			if (this.FExprFilter != IntPtr.Zero)
			{
				int ret = BDE.DbiActivateFilter(this.FHandle, this.FExprFilter);
				if (ret != 0)
				{
					BDE.DbiDropFilter(this.FHandle, this.FExprFilter);
					this.FExprFilter = this.CreateExprFilter(this.Filter, this.FilterOptions, 0);
					UnitDBTables.Check(BDE.DbiActivateFilter(this.FHandle, this.FExprFilter));
				}
			}
			if (this.FFuncFilter != IntPtr.Zero)
			{
				int ret = BDE.DbiActivateFilter(this.FHandle, this.FFuncFilter);
				if (ret != 0)
				{
					BDE.DbiDropFilter(this.FHandle, this.FFuncFilter);
					this.FFuncFilterDelegate = new pfGENFilter(this.RecordFilter);
					this.FFuncFilter = this.CreateFuncFilter(this.FFuncFilterDelegate, 1);
					UnitDBTables.Check(BDE.DbiActivateFilter(this.FHandle, this.FFuncFilter));
				}
			}
		}

		/// <summary>
		/// Turns one engine field descriptor into a TFieldDef and then recurses into child
		/// descriptors for ADT and array types. DescNo advances past every descriptor consumed and
		/// FieldID past every field number used, so the caller can loop until all descriptors are
		/// taken.
		/// </summary>
		protected internal void AddFieldDesc(FLDDesc[] FieldDescs, ref int DescNo, ref int FieldID, TBits RequiredFields, TFieldDefs FieldDefs)
		{
			TFieldDef FieldDef;
			TFieldType FieldType;
			int i;
			ushort Size;
			bool Required;
			int offset;
			string Name = default, xName;
			FLDDesc FieldDesc = default;
			FieldDesc.__Initialize__();
			FieldDesc = FieldDescs[DescNo];
			// Descriptor names come in the native character set and are converted using the
			// dataset's locale.
			FieldDesc.asc();
			DescNo = (DescNo + 1);
			UnitDBTables.NativeToAnsi(this.Locale, FieldDesc.szName, ref Name);
			offset = 0;
			xName = Name;
			// Duplicate names get a numeric suffix: if "ID" and "ID_1" already exist, the new
			// field becomes "ID_2".
			while (FieldDefs.IndexOf(xName) >= 0)
			{
				offset++;
				xName = SysUtils.Format("%s_%d", new object[] { Name, offset });
			}
			// Field types outside the DataTypeMap range become ftUnknown.
			if (FieldDesc.iFldType < ((ushort)25))
			{
				FieldType = UnitDBTables.DataTypeMap[FieldDesc.iFldType];
			}
			else
			{
				FieldType = TFieldType.ftUnknown;
			}
			Size = 0;
			offset = 0;
			// Field IDs beyond the size of the required-field bit set count as not required.
			if (RequiredFields.Size > FieldID)
			{
				Required = RequiredFields[FieldID];
			}
			else
			{
				Required = false;
			}
			// Adjusts the mapped type and size using the descriptor's units, length and subtype.
			// Type codes listed with no match leave the DataTypeMap result unchanged.
			switch (FieldDesc.iFldType)
			{
				case 1:
				case 9:
				case 15:
				case 20:
				case 21:
				case 22:
				{
					// For these types iUnits1 is the size, and a zero size makes the field
					// ftUnknown.
					if (FieldDesc.iUnits1 == 0)
					{
						FieldType = TFieldType.ftUnknown;
					}
					else
					{
						Size = ((ushort)FieldDesc.iUnits1);
					}
					break;
				}
				case 5:
				case 12:
				{
					if (FieldDesc.iLen != 2)
					{
						FieldType = TFieldType.ftUnknown;
					}
					break;
				}
				case 6:
				{
					// Subtype 29 on this type becomes ftAutoInc and is never required.
					if (FieldDesc.iSubType == 29)
					{
						FieldType = TFieldType.ftAutoInc;
						Required = false;
					}
					break;
				}
				case 7:
				{
					if (FieldDesc.iSubType == 21)
					{
						FieldType = TFieldType.ftCurrency;
					}
					break;
				}
				case 8:
				{
					// Size is the absolute value of iUnits2 and precision is iUnits1; offset
					// carries the precision until FieldDef.Precision is set below.
					Size = ((ushort)Math.Abs((int)FieldDesc.iUnits2));
					offset = FieldDesc.iUnits1;
					break;
				}
				case 3:
				{
					Size = ((ushort)FieldDesc.iUnits1);
					// Blob subtypes 22 to 36 index BlobTypeMap from 0: subtype 22 uses entry 0 and
					// subtype 36 uses entry 14.
					if ((FieldDesc.iSubType >= 22) && (FieldDesc.iSubType <= 36))
					{
						FieldType = UnitDBTables.BlobTypeMap[FieldDesc.iSubType - 22];
					}
					break;
				}
				case 0:
				{
					break;
				}
			}
			FieldDef = FieldDefs.AddFieldDef();
			// Each definition takes the current FieldID and bumps it, so nested children receive
			// the numbers that follow their parent.
			FieldDef.FieldNo = FieldID;
			FieldID++;
			FieldDef.Name = xName;
			FieldDef.DataType = FieldType;
			FieldDef.Size = Size;
			FieldDef.Precision = offset;
			// Assignment rather than OR sets the attributes; it runs first so the read-only, fixed
			// and other flags below are added on top.
			if (Required)
			{
				FieldDef.Attributes = TFieldAttributes.faRequired;
			}
			if (FieldDesc.efldrRights == FLDRights.fldrREADONLY)
			{
				FieldDef.Attributes |= TFieldAttributes.faReadonly;
			}
			if (FieldDesc.iSubType == 31)
			{
				FieldDef.Attributes |= TFieldAttributes.faFixed;
			}
			FieldDef.InternalCalcField = (((short)FieldDesc.bCalcField) != 0);
			switch (FieldType)
			{
				// An ADT owns the next iUnits1 descriptors as children. Each recursive call
				// consumes one or more descriptors and field numbers.
				case TFieldType.ftADT:
				{
					if (FieldDesc.iSubType == 35)
					{
						FieldDef.Attributes |= TFieldAttributes.faUnNamed;
					}
					int first = 0;
					i = (FieldDesc.iUnits1 - 1);
					offset = first;
					if (i >= offset)
					{
						i++;
						do
						{
							this.AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, RequiredFields, FieldDef.ChildDefs);
							offset++;
						} while (offset != i);
					}
					break;
				}
				// An array contributes one child definition built from the next descriptor,
				// renamed to the parent's name plus "[0]". The child is numbered through a copy of
				// FieldID, and FieldID then skips iUnits2 numbers. Example: an array numbered 5
				// with iUnits2 3 leaves FieldID at 9, with the child numbered 6.
				case TFieldType.ftArray:
				{
					offset = FieldID;
					FieldDescs[DescNo].szName = FieldDesc.szName + "[0]";
					this.AddFieldDesc(FieldDescs, ref DescNo, ref offset, RequiredFields, FieldDef.ChildDefs);
					FieldID += FieldDesc.iUnits2;
					break;
				}
			}
		}

		/// <summary>
		/// Allocates or frees the two record buffers the engine uses to pass new and old versions
		/// during cached-update callbacks. Allocation needs FRecBufSize, so InitBufferPointers must
		/// have run first.
		/// </summary>
		protected internal void AllocCachedUpdateBuffers(bool Allocate)
		{
			if (Allocate)
			{
				this.FUpdateCBBuf.pNewRecBuf = UnitDBTables.BDEBuffers.AllocHGlobal(this.FRecBufSize);
				this.FUpdateCBBuf.pOldRecBuf = UnitDBTables.BDEBuffers.AllocHGlobal(this.FRecBufSize);
				this.FUpdateCBBuf.iRecBufSize = this.FRecordSize;
			}
			else
			{
				if (this.FUpdateCBBuf.pNewRecBuf != IntPtr.Zero)
				{
					UnitDBTables.BDEBuffers.FreeHGlobal(this.FUpdateCBBuf.pNewRecBuf);
				}
				if (this.FUpdateCBBuf.pOldRecBuf != IntPtr.Zero)
				{
					UnitDBTables.BDEBuffers.FreeHGlobal(this.FUpdateCBBuf.pOldRecBuf);
				}
			}
		}

		/// <summary>
		/// Allocates every key buffer from kiLookup through kiSave as a header plus a record, each
		/// initialised by InitKeyBuffer. If any allocation fails, all buffers are freed and the
		/// exception is rethrown.
		/// </summary>
		protected internal void AllocKeyBuffers()
		{
			try
			{
				TKeyIndex BufIndex = TKeyIndex.kiLookup;
				do
				{
					ref IntPtr keyBuffer = ref this.FKeyBuffers[(int)((byte)BufIndex)];
					keyBuffer = this.InitKeyBuffer(UnitDBTables.BDEBuffers.AllocHGlobal(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
					// The enum is advanced through its byte value until it passes kiSave.
					BufIndex = unchecked((TKeyIndex)(byte)((byte)BufIndex + 1));
				} while (BufIndex <= TKeyIndex.kiSave);
			}
			catch (Exception E)
			{
				DelphiSystem.bns = E;
				this.FreeKeyBuffers();
				throw;
			}
		}

		/// <summary>
		/// Allocates one record buffer of FRecBufSize bytes and marks its blob slots empty before
		/// the dataset uses it.
		/// </summary>
		protected internal override IntPtr AllocRecordBuffer()
		{
			IntPtr AllocRecordBufferRet;
			AllocRecordBufferRet = UnitDBTables.BDEBuffers.AllocHGlobal(this.FRecBufSize);
			this.InitBlobCache(AllocRecordBufferRet);
			return AllocRecordBufferRet;
		}

		/// <summary>
		/// Engine callback run for each cached change while updates are applied. It copies the
		/// engine's descriptor into FUpdateCBBuf, dispatches to OnUpdateRecord, the update object,
		/// or the engine's own error, and writes the descriptor back with the resulting error code.
		/// </summary>
		protected internal CBRType CachedUpdateCallBack(IntPtr CBInfo)
		{
			CBRType CachedUpdateCallBackRet;
			Exception E;
			TUpdateKind UpdateKind;
			CBRType CBRetCode;
			TUpdateAction Action = TUpdateAction.uaFail;
			// Set before the descriptor is copied so that old and new value reads inside the
			// handlers use the callback's buffers.
			this.FInUpdateCallback = true;
			this.FUpdateCBBuf = (DELAYUPDCbDesc)Marshal.PtrToStructure(CBInfo, typeof(DELAYUPDCbDesc));
			// The engine's operation type is one higher than TUpdateKind: engine value 1 becomes
			// kind 0.
			UpdateKind = unchecked((TUpdateKind)(byte)(((int)((uint)this.FUpdateCBBuf.eDelayUpdOpType)) - 1));
			try
			{
				if (this.FOnUpdateRecord != null)
				{
					this.FOnUpdateRecord.Invoke(this, UpdateKind, ref Action);
				}
				else if (this.FUpdateObject != null)
				{
					this.FUpdateObject.Apply(UpdateKind);
					// A successful Apply by the update object counts as applied.
					Action = TUpdateAction.uaApplied;
				}
				else
				{
					// With no handler or update object, the engine's pending error is raised and
					// then handled by the catch below like any other failure.
					UnitDBTables.DbiError(this.FUpdateCBBuf.iErrCode);
				}
			}
			catch (Exception E_)
			{
				DelphiSystem.bns = E_;
				E = E_;
				if (E is EDBEngineError)
				{
					// Engine errors replace the reported error code with the code of the
					// exception's first error.
					this.FUpdateCBBuf.iErrCode = (E as EDBEngineError)[0].ErrorCode;
				}
				if ((E is EDatabaseError) && (this.FOnUpdateError != null))
				{
					// OnUpdateError decides the action for database errors; any other exception,
					// or a missing handler, is passed to the application handler and aborts the
					// apply.
					this.FOnUpdateError.Invoke(this, E as EDatabaseError, UpdateKind, ref Action);
				}
				else
				{
					UnitDBTables.ApplicationHandleException(this);
					Action = TUpdateAction.uaAbort;
				}
				DelphiSystem.bns = null;
			}
			// Maps the chosen action to the engine's callback return code through the CBRetCode
			// table.
			CBRetCode = UnitDBTables.CBRetCode[(int)((byte)Action)];
			if (Action == TUpdateAction.uaAbort)
			{
				// Abort stores 13062, the status ApplyUpdates watches for to end silently with
				// Abort.
				this.FUpdateCBBuf.iErrCode = 13062;
			}
			this.FInUpdateCallback = false;
			// Writes the possibly changed error code back into the engine's descriptor before
			// returning to native code.
			Marshal.StructureToPtr(this.FUpdateCBBuf, CBInfo, true);
			CachedUpdateCallBackRet = CBRetCode;
			return CachedUpdateCallBackRet;
		}

		/// <summary>
		/// Used as a guard: reports SNoCachedUpdates through DatabaseError when cached updates are
		/// off.
		/// </summary>
		protected internal void CheckCachedUpdateMode()
		{
			if (!this.CachedUpdates)
			{
				UnitDb.DatabaseError(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SNoCachedUpdates"), this);
			}
		}

		/// <summary>
		/// Used as a guard before touching key buffer headers: reports SNotEditing unless the
		/// dataset is in dsSetKey.
		/// </summary>
		protected internal void CheckSetKeyMode()
		{
			if (this.State != TDataSetState.dsSetKey)
			{
				UnitDb.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SNotEditing"), this);
			}
		}

		/// <summary>
		/// Zeroes the calculated-field area that follows the engine record; a zero flag byte means
		/// a calculated field is blank.
		/// </summary>
		protected internal override void ClearCalcFields(IntPtr Buffer)
		{
			int start = 0;
			int stop = (this.CalcFieldsSize - 1);
			int fieldIndex = start;
			if (stop >= fieldIndex)
			{
				stop++;
				do
				{
					Marshal.WriteByte(Buffer, (fieldIndex + this.RecordSize), ((byte)0));
					fieldIndex++;
				} while (fieldIndex != stop);
			}
		}

		/// <summary>
		/// Runs the base close first, then returns the locale to the session default, closes the
		/// cursor and forgets the parent dataset.
		/// </summary>
		protected internal override void CloseCursor()
		{
			base.CloseCursor();
			this.SetLocale(UnitDBTables.DefaultSession().Locale);
			if (this.FHandle != IntPtr.Zero)
			{
				this.DestroyHandle();
				this.FHandle = IntPtr.Zero;
			}
			this.FParentDataSet = null;
		}

		/// <summary>
		/// Releases the engine's open blob for this field in the active record.
		/// </summary>
		protected internal override void CloseBlob(TField Field)
		{
			BDE.DbiFreeBlob(this.Handle, this.ActiveBuffer(), (ushort)Field.FieldNo);
		}

		/// <summary>
		/// Parses a filter expression into the engine's filter format and registers it with the
		/// given priority. The parser is freed even if registration fails.
		/// </summary>
		protected internal IntPtr CreateExprFilter(string Expr, TFilterOptions Options, int Priority)
		{
			IntPtr CreateExprFilterRet;
			TExprParser Parser = new TExprParser(this, Expr, Options, (TParserOptions)(0), "", null, UnitDBTables.FldTypeMap);
			try
			{
				UnitDBTables.Check(BDE.DbiAddFilter(this.FHandle, 0, (ushort)Priority, (LongBool)0, Parser.FilterData, null, out CreateExprFilterRet));
			}
			finally
			{
				Parser.Free();
			}
			return CreateExprFilterRet;
		}

		/// <summary>
		/// Registers a native callback filter; the caller must keep the delegate alive for as long
		/// as the filter exists.
		/// </summary>
		protected internal IntPtr CreateFuncFilter(pfGENFilter FilterFunc, int Priority)
		{
			IntPtr CreateFuncFilterRet;
			UnitDBTables.Check(BDE.DbiAddFilter(this.FHandle, 0, (ushort)Priority, (LongBool)0, null, FilterFunc, out CreateFuncFilterRet));
			return CreateFuncFilterRet;
		}

		/// <summary>
		/// Returns zero here, so OpenCursor raises SHandleError unless a subclass overrides this to
		/// produce a cursor.
		/// </summary>
		protected internal virtual IntPtr CreateHandle()
		{
			IntPtr CreateHandleRet;
			CreateHandleRet = IntPtr.Zero;
			return CreateHandleRet;
		}

		/// <summary>
		/// Builds a temporary engine filter that matches the locate key: one equality test per
		/// field, joined with AND. Partial-key options mark the last comparison as partial, and the
		/// case-insensitive option switches the filter to case-insensitive comparison.
		/// </summary>
		protected internal IntPtr CreateLookupFilter(TList Fields, [Variant] object Values, TLocateOptions Options, int Priority)
		{
			IntPtr CreateLookupFilterRet;
			int FieldNo;
			TFilterOptions FilterOptions;
			if ((Options & TLocateOptions.loCaseInsensitive) != 0)
			{
				FilterOptions = TFilterOptions.foCaseInsensitive | TFilterOptions.foNoPartialCompare;
			}
			else
			{
				FilterOptions = TFilterOptions.foNoPartialCompare;
			}
			TFilterExpr FilterExpr = new TFilterExpr(this, FilterOptions, (TParserOptions)(0), "", null, UnitDBTables.FldTypeMap);
			try
			{
				TExprNode Node = default, Root = default;
				if (Fields.Count == 1)
				{
					// With a single field the whole Values argument is compared, without indexing
					// into it.
					Node = FilterExpr.NewCompareNode(Fields[0] as TField, TCANOperator.coEQ, Values);
					Root = Node;
				}
				else
				{
					int first = 0;
					int stop = (Fields.Count - 1);
					FieldNo = first;
					if (stop >= FieldNo)
					{
						stop++;
						do
						{
							Node = FilterExpr.NewCompareNode(Fields[FieldNo] as TField, TCANOperator.coEQ, VariantHelper.get_Items(Values, new int[] { FieldNo }));
							if (FieldNo == 0)
							{
								Root = Node;
							}
							else
							{
								// Nodes chain to the left: three fields give ((f0 = v0 AND f1 =
								// v1) AND f2 = v2).
								Root = FilterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coAND, UnitVariants.Unassigned(), Root, Node);
							}
							FieldNo++;
						} while (FieldNo != stop);
					}
				}
				if ((Options & TLocateOptions.loPartialKey) != 0)
				{
					// Node is the last comparison built, so only the final key field is compared
					// as a prefix.
					Node.FPartial = true;
				}
				UnitDBTables.Check(BDE.DbiAddFilter(this.FHandle, 0, (ushort)Priority, (LongBool)0, FilterExpr.GetFilterData(Root), null, out CreateLookupFilterRet));
			}
			finally
			{
				FilterExpr.Free();
			}
			return CreateLookupFilterRet;
		}

		/// <summary>
		/// On a parent scroll this dataset repositions itself first, then passes the event on to
		/// the base.
		/// </summary>
		protected internal override void DataEvent(TDataEvent Event, object Info)
		{
			if (Event == TDataEvent.deParentScroll)
			{
				CheckParentScroll(this);
			}
			base.DataEvent(Event, Info);
		}

		/// <summary>
		/// Deactivates the function filter and then the expression filter, the reverse of the order
		/// ActivateFilters uses. The filters stay registered so they can be activated again.
		/// </summary>
		protected internal void DeactivateFilters()
		{
			if (this.FFuncFilter != IntPtr.Zero)
			{
				UnitDBTables.Check(BDE.DbiDeactivateFilter(this.FHandle, this.FFuncFilter));
			}
			if (this.FExprFilter != IntPtr.Zero)
			{
				UnitDBTables.Check(BDE.DbiDeactivateFilter(this.FHandle, this.FExprFilter));
			}
		}

		/// <summary>
		/// Releases any record locks held on the cursor before closing it; DbiCloseCursor receives
		/// FHandle by ref.
		/// </summary>
		protected internal virtual void DestroyHandle()
		{
			BDE.DbiRelRecordLock(this.FHandle, (LongBool)0);
			BDE.DbiCloseCursor(ref this.FHandle);
		}

		/// <summary>
		/// Hook run whenever ranges or filters change; empty here.
		/// </summary>
		protected internal virtual void DestroyLookupCursor()
		{

		}

		/// <summary>
		/// Implements FindFirst, FindNext and similar searches. When the dataset is not Filtered,
		/// the filters are switched on just for this search and switched off in the finally block.
		/// The engine cursor moves without filling a record buffer; on success the buffers are
		/// resynced around the found record. AfterScroll fires only when a record is found.
		/// </summary>
		protected internal override bool FindRecord(bool Restart, bool GoForward)
		{
			bool FindRecordRet;
			ushort Result;
			this.CheckBrowseMode();
			this.DoBeforeScroll();
			this.SetFound(false);
			this.UpdateCursorPos();
			// Marks the dataset's buffers as out of step with the engine cursor, because the
			// engine cursor is about to move.
			this.CursorPosChanged();
			if (!this.Filtered)
			{
				this.ActivateFilters();
			}
			try
			{
				if (GoForward)
				{
					if (Restart)
					{
						UnitDBTables.Check(BDE.DbiSetToBegin(this.FHandle));
					}
					Result = BDE.DbiGetNextRecord(this.FHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero);
				}
				else
				{
					if (Restart)
					{
						UnitDBTables.Check(BDE.DbiSetToEnd(this.FHandle));
					}
					Result = BDE.DbiGetPriorRecord(this.FHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero);
				}
			}
			finally
			{
				if (!this.Filtered)
				{
					this.DeactivateFilters();
				}
			}
			if (Result == 0)
			{
				this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				this.SetFound(true);
			}
			FindRecordRet = this.Found;
			if (FindRecordRet)
			{
				this.DoAfterScroll();
			}
			return FindRecordRet;
		}

		/// <summary>
		/// True when cached updates are on and either OnUpdateRecord or an update object will
		/// handle the writes.
		/// </summary>
		protected internal bool ForceUpdateCallback()
		{
			bool ForceUpdateCallbackRet;
			if ((!this.FCachedUpdates) || ((this.FOnUpdateRecord == null) && (this.FUpdateObject == null)))
			{
				ForceUpdateCallbackRet = false;
			}
			else
			{
				ForceUpdateCallbackRet = true;
			}
			return ForceUpdateCallbackRet;
		}

		/// <summary>
		/// Frees all six key buffers in index order.
		/// </summary>
		protected internal void FreeKeyBuffers()
		{
			TKeyIndex BufIndex = TKeyIndex.kiLookup;
			do
			{
				UnitDBTables.BDEBuffers.FreeHGlobal(this.FKeyBuffers[(int)((byte)BufIndex)]);
				BufIndex = unchecked((TKeyIndex)(byte)((byte)BufIndex + 1));
			} while (BufIndex <= TKeyIndex.kiSave);
		}

		/// <summary>
		/// Blob handles are released before the memory is freed; otherwise the GCHandles would stay
		/// allocated and keep their arrays alive.
		/// </summary>
		protected internal override void FreeRecordBuffer(ref IntPtr Buffer)
		{
			this.ClearBlobCache(Buffer);
			UnitDBTables.BDEBuffers.FreeHGlobal(Buffer);
		}

		/// <summary>
		/// Copies BookmarkSize bytes from the bookmark area at the end of the record buffer.
		/// </summary>
		protected internal override void GetBookmarkData(IntPtr Buffer, ref IntPtr Data)
		{
			UnitDBCommon.CopyBuffer(Buffer + this.FBookmarkOfs, Data, (uint)this.BookmarkSize);
		}

		/// <summary>
		/// The bookmark flag is byte 5 of the record-info block.
		/// </summary>
		protected internal override TBookmarkFlag GetBookmarkFlag(IntPtr Buffer)
		{
			TBookmarkFlag GetBookmarkFlagRet = default;
			GetBookmarkFlagRet = (TBookmarkFlag)Marshal.ReadByte(Buffer, (this.FRecInfoOfs + 5));
			return GetBookmarkFlagRet;
		}

		/// <summary>
		/// Reports true for cursors opened in a modifiable mode, and also for read-only cursors
		/// whose cached updates are routed through a handler.
		/// </summary>
		protected internal override bool GetCanModify()
		{
			bool GetCanModifyRet;
			if ((!this.FCanModify) && (!this.ForceUpdateCallback()))
			{
				GetCanModifyRet = false;
			}
			else
			{
				GetCanModifyRet = true;
			}
			return GetCanModifyRet;
		}

		/// <summary>
		/// For physical fields, asks the engine (property 327696) for the attribute name into a
		/// 1025-byte native buffer and converts it with the dataset's locale. The buffer is freed
		/// even on failure. Calculated fields use the base name.
		/// </summary>
		protected internal override string GetFieldFullName(TField Field)
		{
			string GetFieldFullNameRet = default;
			if (Field.FieldNo > 0)
			{
				ushort ActualLen;
				ObjAttrDesc AttrDesc;
				AttrDesc.iFldNum = ((ushort)Field.FieldNo);
				AttrDesc.pszAttributeName = Marshal.AllocHGlobal(1025);
				try
				{
					UnitDBTables.Check(BDE.DbiGetProp(this.Handle, 327696, out AttrDesc, ((ushort)1025), out ActualLen));
					string AttrName = Marshal.PtrToStringAnsi(AttrDesc.pszAttributeName);
					UnitDBTables.NativeToAnsi(this.Locale, AttrName, ref GetFieldFullNameRet);
				}
				finally
				{
					Marshal.FreeHGlobal(AttrDesc.pszAttributeName);
				}
			}
			else
			{
				GetFieldFullNameRet = base.GetFieldFullName(Field);
			}
			return GetFieldFullNameRet;
		}

		protected internal IntPtr GetHandle()
		{
			IntPtr GetHandleRet;
			GetHandleRet = this.FHandle;
			return GetHandleRet;
		}

		/// <summary>
		/// Returns the field at position Index of the current index key. Indexes outside
		/// 0..FIndexFieldCount-1 are reported as SFieldIndexError. A key field with no TField
		/// object is reported as SIndexFieldMissing, named from FieldDefs, whose position is the
		/// field number minus 1.
		/// </summary>
		protected internal TField GetIndexField(int Index)
		{
			TField GetIndexFieldRet;
			int FieldNo;
			if ((Index < 0) || (Index >= this.FIndexFieldCount))
			{
				UnitDb.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SFieldIndexError"), this);
			}
			FieldNo = this.FIndexFieldMap[Index];
			GetIndexFieldRet = this.FieldByNumber(FieldNo);
			if (GetIndexFieldRet == null)
			{
				UnitDb.DatabaseErrorFmt(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SIndexFieldMissing"), new object[] { this.FieldDefs[FieldNo - 1].Name }, this);
			}
			return GetIndexFieldRet;
		}

		protected internal int GetIndexFieldCount()
		{
			int GetIndexFieldCountRet;
			GetIndexFieldCountRet = this.FIndexFieldCount;
			return GetIndexFieldCountRet;
		}

		/// <summary>
		/// During SetKey on an expression index every field counts as an index field. Otherwise a
		/// field qualifies only if it is physical and its number appears in the first
		/// FIndexFieldCount entries of FIndexFieldMap.
		/// </summary>
		protected internal override bool GetIsIndexField(TField Field)
		{
			bool GetIsIndexFieldRet;
			int start;
			int stop;
			int i;
			if ((this.State == TDataSetState.dsSetKey) && (this.FIndexFieldCount == 0) && (this.FExpIndex))
			{
				GetIsIndexFieldRet = true;
			}
			else
			{
				GetIsIndexFieldRet = false;
				if (Field.FieldNo > 0)
				{
					start = 0;
					stop = (this.FIndexFieldCount - 1);
					i = start;
					if (stop >= i)
					{
						stop++;
						do
						{
							if (this.FIndexFieldMap[i] == Field.FieldNo)
							{
								GetIsIndexFieldRet = true;
								break;
							}
							i++;
						} while (i != stop);
					}
				}
			}
			return GetIsIndexFieldRet;
		}

		/// <summary>
		/// Returns the raw key buffer pointer; no state check is made.
		/// </summary>
		protected internal IntPtr GetKeyBuffer(TKeyIndex KeyIndex)
		{
			IntPtr GetKeyBufferRet;
			GetKeyBufferRet = this.FKeyBuffers[(int)((byte)KeyIndex)];
			return GetKeyBufferRet;
		}

		protected internal bool GetKeyExclusive()
		{
			bool GetKeyExclusiveRet;
			this.CheckSetKeyMode();
			// The exclusive flag is header byte 1 of the key buffer being edited.
			GetKeyExclusiveRet = (Marshal.ReadByte(this.FKeyBuffer, 1) != 0);
			return GetKeyExclusiveRet;
		}

		protected internal int GetKeyFieldCount()
		{
			int GetKeyFieldCountRet;
			this.CheckSetKeyMode();
			// The key field count is the Int32 at header offset 2.
			GetKeyFieldCountRet = Marshal.ReadInt32(this.FKeyBuffer, 2);
			return GetKeyFieldCountRet;
		}

		/// <summary>
		/// Returns zero here, so LocateRecord falls back to a temporary filter when the key does
		/// not match the current index.
		/// </summary>
		protected internal virtual IntPtr GetLookupCursor(string KeyFields, bool CaseInsensitive)
		{
			IntPtr GetLookupCursorRet;
			GetLookupCursorRet = IntPtr.Zero;
			return GetLookupCursorRet;
		}

		/// <summary>
		/// Fetches the current, next or prior record into Buffer and fills its record-info block.
		/// Engine status 0 is success, 8705 maps to grBOF and 8706 to grEOF. Any other status gives
		/// grError, raised through Check only when DoCheck is set.
		/// </summary>
		protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
		{
			TGetResult GetRecordRet;
			ushort Result = default;
			switch (GetMode)
			{
				case TGetMode.gmCurrent:
					Result = BDE.DbiGetRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer, out this.FRecProps);
					break;
				case TGetMode.gmNext:
					Result = BDE.DbiGetNextRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer, out this.FRecProps);
					break;
				case TGetMode.gmPrior:
					Result = BDE.DbiGetPriorRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer, out this.FRecProps);
					break;
			}
			switch (Result)
			{
				case 0:
					int recNo;
					// Record number 0..3 bytes of record info: physical number for rnDbase,
					// sequence number for rnParadox, otherwise -1.
					if (this.FRecNoStatus == TRecNoStatus.rnDbase)
					{
						recNo = this.FRecProps.iPhyRecNum;
					}
					else if (this.FRecNoStatus == TRecNoStatus.rnParadox)
					{
						recNo = this.FRecProps.iSeqNum;
					}
					else
					{
						recNo = -1;
					}
					Marshal.WriteInt32(Buffer, (int)this.FRecInfoOfs, recNo);
					Marshal.WriteByte(Buffer, (this.FRecInfoOfs + 4), ((byte)this.FRecProps.iRecStatus));
					Marshal.WriteByte(Buffer, (this.FRecInfoOfs + 5), ((byte)0));
					// The buffer may still hold blobs cached for a different record, so they are
					// dropped before calculated fields are computed.
					this.ClearBlobCache(Buffer);
					this.GetCalcFields(Buffer);
					// The bookmark is written last, at FBookmarkOfs, so InternalSetToRecord can
					// return to this record later.
					UnitDBTables.Check(BDE.DbiGetBookMark(this.FHandle, Buffer + this.FBookmarkOfs));
					GetRecordRet = TGetResult.grOK;
					break;
				case 8705:
					GetRecordRet = TGetResult.grBOF;
					break;
				case 8706:
					GetRecordRet = TGetResult.grEOF;
					break;
				default:
					GetRecordRet = TGetResult.grError;
					if (DoCheck)
					{
						UnitDBTables.Check(Result);
					}
					break;
			}
			return GetRecordRet;
		}

		/// <summary>
		/// Tries the exact record count first and falls back to the engine's count; returns -1 when
		/// both calls fail.
		/// </summary>
		protected internal override int GetRecordCount()
		{
			int GetRecordCountRet;
			int CurRecNo = default;
			this.CheckActive();
			if ((BDE.DbiGetExactRecordCount(this.FHandle, ref CurRecNo) != 0) && (BDE.DbiGetRecordCount(this.FHandle, ref CurRecNo) != 0))
			{
				CurRecNo = -1;
			}
			GetRecordCountRet = CurRecNo;
			return GetRecordCountRet;
		}

		/// <summary>
		/// Reads the record number that GetRecord stored, from the calc buffer while calculating
		/// and from the active buffer otherwise. It is -1 for new records and for cursors without
		/// numbering.
		/// </summary>
		protected internal override int GetRecNo()
		{
			int GetRecNoRet;
			IntPtr Buffer;
			int RecNo;
			this.CheckActive();
			if (this.State == TDataSetState.dsCalcFields)
			{
				Buffer = this.CalcBuffer;
			}
			else
			{
				Buffer = this.ActiveBuffer();
			}
			RecNo = Marshal.ReadInt32(Buffer, (int)this.FRecInfoOfs);
			GetRecNoRet = RecNo;
			return GetRecNoRet;
		}

		protected internal override ushort GetRecordSize()
		{
			ushort GetRecordSizeRet;
			GetRecordSizeRet = this.FRecordSize;
			return GetRecordSizeRet;
		}

		/// <summary>
		/// Old, new and current value access requires cached updates; without them SNoCachedUpdates
		/// is reported.
		/// </summary>
		[return: Variant]
		protected internal override object GetStateFieldValue(TDataSetState State, TField Field)
		{
			object GetStateFieldValueRet;
			this.CheckCachedUpdateMode();
			GetStateFieldValueRet = base.GetStateFieldValue(State, Field);
			return GetStateFieldValueRet;
		}

		/// <summary>
		/// Walks fields recursively and copies each object field's engine type name (property
		/// 327697) into ObjectType, skipping it when the call fails or returns no data. For sparse
		/// arrays of ADTs it descends into the element's fields rather than into the array's own
		/// list.
		/// </summary>
		protected internal void GetObjectTypeNames(TFields Fields)
		{
			int start;
			int stop;
			int i;
			TObjectField ObjField;
			ObjTypeDesc TypeDesc = default;
			ushort Size;
			start = 0;
			stop = (Fields.Count - 1);
			i = start;
			if (stop >= i)
			{
				stop++;
				do
				{
					if (Fields[i] is TObjectField)
					{
						ObjField = (Fields[i] as TObjectField);
						TypeDesc.iFldNum = ((ushort)ObjField.FieldNo);
						if ((BDE.DbiGetProp(this.Handle, 327697, out TypeDesc, ((ushort)Marshal.SizeOf(TypeDesc)), out Size) == 0) && (Size > 0))
						{
							ObjField.ObjectType = TypeDesc.szTypeName;
						}
						switch (ObjField.DataType)
						{
							case TFieldType.ftADT:
							case TFieldType.ftArray:
							{
								if ((ObjField.DataType == TFieldType.ftArray) && (this.SparseArrays) && (ObjField.Fields[0].DataType == TFieldType.ftADT))
								{
									this.GetObjectTypeNames((ObjField.Fields[0] as TObjectField).Fields);
								}
								else
								{
									this.GetObjectTypeNames(ObjField.Fields);
								}

								break;
							}
						}
					}
					i++;
				} while (i != stop);
			}
		}

		/// <summary>
		/// True when the engine's pending-change count (property 84213765) is above zero.
		/// </summary>
		protected internal bool GetUpdatesPending()
		{
			bool GetUpdatesPendingRet;
			GetUpdatesPendingRet = UnitDBTables.GetIntProp(this.FHandle, 84213765) > 0;
			return GetUpdatesPendingRet;
		}

		/// <summary>
		/// Returns the record kinds visible under cached updates, read from engine property
		/// 84213763. An inactive dataset reports an empty set.
		/// </summary>
		protected internal TUpdateRecordTypes GetUpdateRecordSet()
		{
			TUpdateRecordTypes GetUpdateRecordSetRet;
			if (this.Active)
			{
				this.CheckCachedUpdateMode();
				GetUpdateRecordSetRet = (TUpdateRecordTypes)((byte)DelphiSystem.bon((byte)UnitDBTables.GetIntProp(this.FHandle, 84213763), 1, 0, 1, 0));
			}
			else
			{
				GetUpdateRecordSetRet = (TUpdateRecordTypes)0;
			}
			return GetUpdateRecordSetRet;
		}

		/// <summary>
		/// Zeroes the header and record, then lets the engine give the record part its initial
		/// values. It returns the same pointer so callers can assign and initialise in one step.
		/// </summary>
		protected internal IntPtr InitKeyBuffer(IntPtr Buffer)
		{
			IntPtr InitKeyBufferRet;
			UnitDBCommon.InitializeBuffer(Buffer, (Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize), 0);
			BDE.DbiInitRecord(this.FHandle, Buffer + Marshal.SizeOf(typeof(TKeyBuffer)));
			InitKeyBufferRet = Buffer;
			return InitKeyBufferRet;
		}

		/// <summary>
		/// Marks a new record: blob cache cleared, record number -1, status byte 2 and
		/// bookmark-flag byte 3 in the record-info block.
		/// </summary>
		protected internal override void InitRecord(IntPtr Buffer)
		{
			base.InitRecord(Buffer);
			this.ClearBlobCache(Buffer);
			Marshal.WriteInt32(Buffer, (int)this.FRecInfoOfs, -1);
			Marshal.WriteByte(Buffer, (this.FRecInfoOfs + 4), ((byte)2));
			Marshal.WriteByte(Buffer, (this.FRecInfoOfs + 5), ((byte)3));
		}

		/// <summary>
		/// Append uses DbiAppendRecord; otherwise the record is inserted at the cursor without a
		/// lock.
		/// </summary>
		protected internal override void InternalAddRecord(IntPtr Buffer, bool Append)
		{
			if (Append)
			{
				UnitDBTables.Check(BDE.DbiAppendRecord(this.FHandle, Buffer));
			}
			else
			{
				UnitDBTables.Check(BDE.DbiInsertRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer));
			}
		}

		/// <summary>
		/// Releases the write lock taken by InternalEdit; an insert holds no such lock.
		/// </summary>
		protected internal override void InternalCancel()
		{
			if (this.State == TDataSetState.dsEdit)
			{
				BDE.DbiRelRecordLock(this.FHandle, (LongBool)0);
			}
		}

		/// <summary>
		/// Undoes InternalOpen in reverse. Filter handles are forgotten because they die with the
		/// cursor, and key buffers are freed. In cached mode the callback and buffers go, then the
		/// constraint layer and delayed updates are ended, each able to replace FHandle. Default
		/// fields are destroyed and index information is reset.
		/// </summary>
		protected internal override void InternalClose()
		{
			this.FFuncFilter = IntPtr.Zero;
			this.FExprFilter = IntPtr.Zero;
			this.FreeKeyBuffers();
			if (this.CachedUpdates)
			{
				this.SetupCallBack(false);
				this.AllocCachedUpdateBuffers(false);
				if (this.FConstraintLayer)
				{
					BDE.DbiEndConstraintLayer(ref this.FHandle);
				}
				if (this.FHandle != IntPtr.Zero)
				{
					BDE.DbiEndDelayedUpdates(ref this.FHandle);
				}
			}
			this.BindFields(false);
			if (this.DefaultFields)
			{
				this.DestroyFields();
			}
			this.FIndexFieldCount = 0;
			this.FKeySize = 0;
			this.FExpIndex = false;
			this.FCaseInsIndex = false;
			this.FCanModify = false;
		}

		protected internal override void InternalDelete()
		{
			// Engine errors whose category is 34 are ignored; all other failures are checked.
			ushort Result = BDE.DbiDeleteRecord(this.FHandle, null);
			if ((Result != 0) && (BDE.ErrCat(Result) != 34))
			{
				UnitDBTables.Check(Result);
			}
		}

		/// <summary>
		/// Re-reads the current record into the active buffer with a write lock, so editing starts
		/// from fresh data. The cached blobs belonged to the old copy and are dropped.
		/// </summary>
		protected internal override void InternalEdit()
		{
			UnitDBTables.Check(BDE.DbiGetRecord(this.FHandle, DBILockType.dbiWRITELOCK, this.ActiveBuffer(), IntPtr.Zero));
			this.ClearBlobCache(this.ActiveBuffer());
		}

		protected internal override void InternalFirst()
		{
			UnitDBTables.Check(BDE.DbiSetToBegin(this.FHandle));
		}

		/// <summary>
		/// Bookmark must point to bookmark bytes from GetBookmarkData or from a record buffer.
		/// </summary>
		protected internal override void InternalGotoBookmark(IntPtr Bookmark)
		{
			UnitDBTables.Check(BDE.DbiSetToBookMark(this.FHandle, Bookmark));
		}

		protected internal override void InternalHandleException()
		{
			UnitDBTables.ApplicationHandleException(this);
		}

		/// <summary>
		/// Builds FieldDefs from the engine's field descriptors and marks the required and hidden
		/// columns.
		/// </summary>
		protected internal override void InternalInitFieldDefs()
		{
			int NumFields;
			TBits RequiredFields;
			int DescNo, FieldID;
			int j, xj;
			FLDDesc[] FieldDescs = default;
			int PFieldDescs;
			VCHKDesc ValChk = default;
			ValChk.__Initialize__();
			CURProps Props = default;
			Props.__Initialize__();
			BDE.DbiGetCursorProps(this.FHandle, out Props);
			NumFields = Props.iFields;
			int HiddenFieldCount = 0;
			// When hidden fields are wanted and property 67436548 can be switched on, the cursor
			// reports extra fields. The difference in field count is how many of them are hidden,
			// and they are the last ones.
			if (this.FieldDefs.HiddenFields && UnitDBTables.SetBoolProp(this.Handle, 67436548, (LongBool)(-1)))
			{
				BDE.DbiGetCursorProps(this.FHandle, out Props);
				HiddenFieldCount = (Props.iFields - NumFields);
				NumFields = Props.iFields;
			}
			RequiredFields = new TBits();
			try
			{
				int NumReqFlds = UnitDBTables.GetIntProp(this.Handle, 327695);
				if (NumReqFlds > 0)
				{
					// Field numbers start at 1, so the bit set is one larger than the count.
					// Example: 5 fields need bits 0 to 5.
					RequiredFields.Size = (NumReqFlds + 1);
				}
				else
				{
					RequiredFields.Size = (NumFields + 1);
				}
				int x = 1;
				j = (Props.iValChecks);
				DescNo = x;
				if (j >= DescNo)
				{
					j++;
					do
					{
						BDE.DbiGetVchkDesc(this.FHandle, ((ushort)DescNo), out ValChk);
						// Only required fields without a default value are marked required.
						if ((((short)ValChk.bRequired) != 0) && (((short)ValChk.bHasDefVal) == 0))
						{
							RequiredFields[ValChk.iFldNum] = true;
						}
						DescNo++;
					} while (DescNo != j);
				}
				FieldDescs = new FLDDesc[NumFields < 0 ? 0 : NumFields];
				for (int descIndex = 0; descIndex < NumFields; descIndex++)
				{
					FieldDescs[descIndex].__Initialize__();
				}
				PFieldDescs = Marshal.SizeOf(typeof(FLDDesc));
				// Descriptors are fetched into native memory in one call and then copied into the
				// managed array; the native block is always freed.
				IntPtr DescBuffer = Marshal.AllocHGlobal(NumFields * PFieldDescs);
				try
				{
					BDE.DbiGetFieldDescs(this.FHandle, DescBuffer);
					FieldDescs = UnitWinUtils.NativeBufToArray(DescBuffer, (Array)FieldDescs) as FLDDesc[];
				}
				finally
				{
					Marshal.FreeHGlobal(DescBuffer);
				}
				// Numbering starts at FieldNoOfs and the descriptor index one below it. Each
				// AddFieldDesc call consumes a descriptor plus any children, so the loop ends once
				// every descriptor is used.
				FieldID = this.FieldNoOfs;
				DescNo = (FieldID - 1);
				this.FieldDefs.Clear();
				if (DescNo < NumFields)
				{
					do
					{
						this.AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, RequiredFields, this.FieldDefs);
					} while (DescNo < NumFields);
				}
				if (this.FieldDefs.HiddenFields)
				{
					// The hidden-fields property is switched back off once the definitions are
					// built.
					UnitDBTables.SetBoolProp(this.Handle, 67436548, (LongBool)0);
					if (HiddenFieldCount > 0)
					{
						// Example: 7 fields of which 2 are hidden marks FieldDefs[5] and
						// FieldDefs[6] with faHiddenCol.
						DescNo = NumFields - HiddenFieldCount;
						xj = NumFields - 1;
						j = DescNo;
						if (xj >= j)
						{
							xj++;
							do
							{
								this.FieldDefs[j].Attributes |= TFieldAttributes.faHiddenCol;
								j++;
							} while (j != xj);
						}
					}
				}
			}
			finally
			{
				RequiredFields.Free();
			}
		}

		protected internal override void InternalInitRecord(IntPtr Buffer)
		{
			BDE.DbiInitRecord(this.FHandle, Buffer);
		}

		protected internal override void InternalInsert()
		{
			// Sets cursor property 327700 to true, then marks the buffers out of step with the
			// cursor.
			UnitDBTables.SetBoolProp(this.Handle, 327700, (LongBool)(-1));
			this.CursorPosChanged();
		}

		protected internal override void InternalLast()
		{
			UnitDBTables.Check(BDE.DbiSetToEnd(this.FHandle));
		}

		/// <summary>
		/// Prepares an open cursor for use, and the order matters. Delayed updates must wrap the
		/// handle before properties are read. Sizes must be known before buffer offsets are
		/// computed. Offsets must exist before the cached-update and key buffers are allocated.
		/// Filters are created from the current Filter text and handler but activated only when
		/// Filtered.
		/// </summary>
		protected internal override void InternalOpen()
		{
			CURProps Props = default;
			Props.__Initialize__();
			if (this.CachedUpdates)
			{
				UnitDBTables.Check(BDE.DbiBeginDelayedUpdates(ref this.FHandle));
			}
			BDE.DbiGetCursorProps(this.FHandle, out Props);
			this.FRecordSize = Props.iRecBufSize;
			this.BookmarkSize = Props.iBookMarkSize;
			// Modifiable only when the open mode is 0 and the cursor is not a temporary table.
			this.FCanModify = ((((uint)Props.eOpenMode) == 0) && (((short)Props.bTempTable) == 0));
			// CanModify goes through GetCanModify, so cached updates with a handler can also
			// enable the constraint layer.
			this.FConstraintLayer = (this.HasConstraints() && this.CanModify);
			// The delegate is stored in a field so it outlives this call while the engine holds
			// it.
			this.FConstraintCBDelegate = new pfDataSourcesCallback(this.ConstraintCallBack);
			if (this.FConstraintLayer)
			{
				UnitDBTables.Check(BDE.DbiBeginConstraintLayer(IntPtr.Zero, ref this.FHandle, this.FConstraintCBDelegate, 0));
			}
			this.FRecNoStatus = (TRecNoStatus)(byte)Props.iSeqNums;
			this.FieldDefs.Updated = false;
			this.FieldDefs.Update();
			this.GetIndexInfo();
			if (this.DefaultFields)
			{
				this.CreateFields();
			}
			this.BindFields(true);
			if (this.ObjectView)
			{
				this.GetObjectTypeNames(this.Fields);
			}
			// false: record and bookmark sizes were just read above, so they need not be read
			// again.
			this.InitBufferPointers(false);
			if (this.CachedUpdates)
			{
				this.AllocCachedUpdateBuffers(true);
				this.SetupCallBack(this.UpdateCallbackRequired());
			}
			this.AllocKeyBuffers();
			BDE.DbiSetToBegin(this.FHandle);
			this.PrepareCursor();
			if (DelphiSystem.bpe(this.Filter, "") != 0)
			{
				this.FExprFilter = this.CreateExprFilter(this.Filter, this.FilterOptions, 0);
			}
			if (this.get_OnFilterRecord() != null)
			{
				this.FFuncFilterDelegate = new pfGENFilter(this.RecordFilter);
				this.FFuncFilter = this.CreateFuncFilter(this.FFuncFilterDelegate, 1);
			}
			if (this.Filtered)
			{
				this.ActivateFilters();
			}
		}

		/// <summary>
		/// Writes the edited record in place in dsEdit; in any other state the active buffer is
		/// inserted as a new record.
		/// </summary>
		protected internal override void InternalPost()
		{
			base.InternalPost();
			if (this.State == TDataSetState.dsEdit)
			{
				UnitDBTables.Check(BDE.DbiModifyRecord(this.FHandle, this.ActiveBuffer(), (LongBool)(-1)));
			}
			else
			{
				UnitDBTables.Check(BDE.DbiInsertRecord(this.FHandle, DBILockType.dbiNOLOCK, this.ActiveBuffer()));
			}
		}

		/// <summary>
		/// For a dataset behind a reference field only the current record is re-read; otherwise the
		/// whole cursor is.
		/// </summary>
		protected internal override void InternalRefresh()
		{
			if (this.DataSetField != null && (this.DataSetField.DataType == TFieldType.ftReference))
			{
				UnitDBTables.Check(BDE.DbiForceRecordReread(this.FHandle, this.ActiveBuffer()));
			}
			else
			{
				UnitDBTables.Check(BDE.DbiForceReread(this.FHandle));
			}
		}

		/// <summary>
		/// Positions the cursor using the bookmark stored inside the record buffer.
		/// </summary>
		protected internal override void InternalSetToRecord(IntPtr Buffer)
		{
			this.InternalGotoBookmark(Buffer + this.FBookmarkOfs);
		}

		protected internal override bool IsCursorOpen()
		{
			bool IsCursorOpenRet;
			IsCursorOpenRet = (this.Handle != IntPtr.Zero);
			return IsCursorOpenRet;
		}

		/// <summary>
		/// Shared by Locate and Lookup; returns true when a record matching the key values becomes
		/// current on the engine cursor.
		/// </summary>
		protected internal bool LocateRecord(string KeyFields, [Variant] object KeyValues, TLocateOptions Options, bool SyncCursor)
		{
			bool LocateRecordRet;
			ushort Result;
			TObjectList Fields;
			int TextLen;
			int fieldsCount;
			int fieldIndex;
			int last;
			this.CheckBrowseMode();
			this.CursorPosChanged();
			IntPtr Buffer = this.TempBuffer();
			Fields = new TObjectList();
			try
			{
				this.GetFieldList(Fields, KeyFields);
				IntPtr LookupHandle;
				IntPtr LookupFilter;
				bool CaseInsensitive = (Options & TLocateOptions.loCaseInsensitive) != 0;
				// Cached updates always use the filter path. Otherwise the current index is used
				// when the fields are a prefix of it, and the lookup cursor hook is tried as a
				// last resort.
				if (this.CachedUpdates)
				{
					LookupHandle = IntPtr.Zero;
				}
				else if (this.MapsToIndex(Fields, CaseInsensitive))
				{
					LookupHandle = this.FHandle;
				}
				else
				{
					LookupHandle = this.GetLookupCursor(KeyFields, CaseInsensitive);
				}
				if (LookupHandle != IntPtr.Zero)
				{
					// In dsFilter, field value assignments land in the temporary Buffer through
					// FFilterBuffer, building a search record.
					this.SetTempState(TDataSetState.dsFilter);
					this.FFilterBuffer = Buffer;
					try
					{
						BDE.DbiInitRecord(LookupHandle, Buffer);
						fieldsCount = Fields.Count;
						if (fieldsCount == 1)
						{
							// A single key field accepts either a plain value or an array, in
							// which case only element 0 is used.
							if (UnitVariants.VarIsArray(KeyValues))
							{
								(Fields.First() as TField).Value = VariantHelper.get_Items(KeyValues, new int[] { 0 });
							}
							else
							{
								(Fields.First() as TField).Value = KeyValues;
							}
						}
						else
						{
							int start = 0;
							last = (fieldsCount - 1);
							fieldIndex = start;
							if (last >= fieldIndex)
							{
								last++;
								do
								{
									TField Field = Fields[fieldIndex] as TField;
									Field.Value = VariantHelper.get_Items(KeyValues, new int[] { fieldIndex });
									fieldIndex++;
								} while (fieldIndex != last);
							}
						}
						TextLen = 0;
						// For a partial string key, the last field is excluded from the full-match
						// count and its text length is passed instead. Example: keys "A;B" with
						// values ("x", "ab") search on one full field plus 2 characters of B.
						if (((Options & TLocateOptions.loPartialKey) != 0) && ((Fields.Last() as TField).DataType == TFieldType.ftString))
						{
							fieldsCount--;
							string lastField = (Fields.Last() as TField).AsString;
							TextLen = lastField?.Length ?? 0;
						}
						Result = BDE.DbiGetRecordForKey(LookupHandle, (LongBool)0, ((ushort)fieldsCount), ((ushort)TextLen), Buffer, Buffer);
					}
					finally
					{
						// State goes back to dsBrowse, which CheckBrowseMode guaranteed on entry.
						this.RestoreState(TDataSetState.dsBrowse);
					}
					if (Result == 0 && SyncCursor && (LookupHandle != this.FHandle))
					{
						// After a match on a separate lookup cursor, the main cursor is moved to
						// the same record when syncing is requested.
						Result = BDE.DbiSetToCursor(this.FHandle, LookupHandle);
					}
				}
				else
				{
					UnitDBTables.Check(BDE.DbiSetToBegin(this.FHandle));
					// Fallback path: scan from the start with a temporary priority-2 filter, which
					// is dropped after the first match.
					LookupFilter = this.CreateLookupFilter(Fields, KeyValues, Options, 2);
					BDE.DbiActivateFilter(this.FHandle, LookupFilter);
					Result = BDE.DbiGetNextRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer, IntPtr.Zero);
					BDE.DbiDropFilter(this.FHandle, LookupFilter);
				}
			}
			finally
			{
				Fields.Free();
			}
			LocateRecordRet = (Result == 0);
			return LocateRecordRet;
		}

		/// <summary>
		/// Decides whether Fields can be searched with the current index. String keys are excluded
		/// when the requested case sensitivity differs from the index's. The fields must be a
		/// leading prefix of the index in the same order. Example: with an index on fields 3 and 7,
		/// fields (3) match, but (7) or (7, 3) do not.
		/// </summary>
		protected internal bool MapsToIndex(TList Fields, bool CaseInsensitive)
		{
			bool MapsToIndexRet;
			int i;
			bool StringsOnly;
			int start;
			int stop;
			MapsToIndexRet = false;
			StringsOnly = false;
			start = 0;
			stop = (Fields.Count - 1);
			i = start;
			if (stop >= i)
			{
				stop++;
				do
				{
					// The loop stops at the first string-typed field, so StringsOnly ends true if
					// any field is a string type.
					switch ((Fields[i] as TField).DataType)
					{
						case TFieldType.ftString:
						case TFieldType.ftFixedChar:
						case TFieldType.ftWideString:
							StringsOnly = true;
							break;
						default:
							StringsOnly = false;
							break;
					}
					if (StringsOnly)
					{
						break;
					}
					i++;
				} while (i != stop);
			}
			if (!((CaseInsensitive != this.FCaseInsIndex) && StringsOnly) && (Fields.Count <= this.FIndexFieldCount))
			{
				MapsToIndexRet = true;
				start = 0;
				stop = (Fields.Count - 1);
				i = start;
				if (stop >= i)
				{
					stop++;
					do
					{
						if ((Fields[i] as TField).FieldNo != this.FIndexFieldMap[i])
						{
							MapsToIndexRet = false;
							break;
						}
						i++;
					} while (i != stop);
				}
			}
			return MapsToIndexRet;
		}

		/// <summary>
		/// Obtains the cursor through CreateHandle when none exists yet. With no cursor it calls
		/// FreeTimer and raises ENoResultSet. The cursor's language driver replaces the session
		/// locale when the engine reports one.
		/// </summary>
		protected internal override void OpenCursor(bool InfoQuery)
		{
			IntPtr SessionLdObj;
			if (this.FHandle == IntPtr.Zero)
			{
				this.FHandle = this.CreateHandle();
			}
			if (this.FHandle == IntPtr.Zero)
			{
				UnitDBTables.FreeTimer(true);
				throw new ENoResultSet(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SHandleError"));
			}
			if (BDE.DbiGetLdObj(this.FHandle, out SessionLdObj) == 0)
			{
				this.SetLocale(SessionLdObj);
			}
			base.OpenCursor(InfoQuery);
		}

		/// <summary>
		/// Leaves SetKey mode. Commit stores the Modified flag in header byte 0. Cancel restores
		/// the copy that SetKeyBuffer saved in kiSave, undoing the edits.
		/// </summary>
		protected internal void PostKeyBuffer(bool Commit)
		{
			this.DataEvent(TDataEvent.deCheckBrowseMode, null);
			if (Commit)
			{
				Marshal.WriteByte(this.FKeyBuffer, (byte)(this.Modified ? 1 : 0));
			}
			else
			{
				UnitDBCommon.CopyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiSave)], this.FKeyBuffer, (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
			}
			this.SetState(TDataSetState.dsBrowse);
			this.DataEvent(TDataEvent.deDataSetChange, 0);
		}

		protected internal virtual void PrepareCursor()
		{

		}

		/// <summary>
		/// Applies, commits or cancels cached changes on the engine after syncing the cursor
		/// position. The raw status is returned so each caller can decide which codes to tolerate.
		/// </summary>
		protected internal ushort ProcessUpdates(DBIDelayedUpdCmd UpdCmd)
		{
			ushort ProcessUpdatesRet;
			this.CheckCachedUpdateMode();
			this.UpdateCursorPos();
			ProcessUpdatesRet = BDE.DbiApplyDelayedUpdates(this.Handle, UpdCmd);
			return ProcessUpdatesRet;
		}

		/// <summary>
		/// Clears an active range if either current-range buffer is flagged in byte 0. The engine
		/// range is reset, both buffers are re-initialised and the lookup cursor is dropped.
		/// Returns whether anything was cleared.
		/// </summary>
		protected internal bool ResetCursorRange()
		{
			bool ResetCursorRangeRet;
			ResetCursorRangeRet = false;
			if ((Marshal.ReadByte(this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeStart)]) != 0) || (Marshal.ReadByte(this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeEnd)]) != 0))
			{
				UnitDBTables.Check(BDE.DbiResetRange(this.FHandle));
				this.InitKeyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeStart)]);
				this.InitKeyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeEnd)]);
				this.DestroyLookupCursor();
				ResetCursorRangeRet = true;
			}
			return ResetCursorRangeRet;
		}

		/// <summary>
		/// Advances one record in block-read mode. Records come from FBlockReadBuf, and the next
		/// block is read only once the last slot has been used. A block shorter than the buffer's
		/// capacity means the data is exhausted, so the next advance moves to Last. Example:
		/// capacity 10, a read returns 4, and after slot 3 the dataset goes to Last.
		/// </summary>
		protected internal override void BlockReadNext()
		{
			if (this.FBlockBufOfs >= (this.FBlockBufCount - 1))
			{
				if (this.FBlockBufCount < this.FBlockBufSize)
				{
					this.Last();
				}
				else
				{
					ushort Result = BDE.DbiReadBlock(this.FHandle, ref this.FBlockBufCount, this.FBlockReadBuf);
					switch (Result)
					{
						case 0:
						// End-of-data (8706) is not an error here; it only matters when the read
						// returned no records at all.
						case 8706:
							break;
						default:
							UnitDBTables.Check(Result);
							break;
					}
					if ((this.FBlockBufCount == 0) && (Result == 8706))
					{
						this.Last();
					}
					this.FBlockReadCount += this.FBlockBufCount;
					this.FBlockBufOfs = 0;
				}
			}
			else
			{
				this.FBlockBufOfs++;
			}
			// Calculated fields for the current block record are computed into TempBuffer, where
			// GetFieldData reads them in dsBlockRead.
			if (this.CalcFieldsSize > 0)
			{
				this.GetCalcFields(this.TempBuffer());
			}
			this.DataEvent(TDataEvent.deDataSetScroll, -1);
		}

		protected internal override void SetBookmarkData(IntPtr Buffer, IntPtr Data)
		{
			UnitDBCommon.CopyBuffer(Data, Buffer + this.FBookmarkOfs, (uint)this.BookmarkSize);
		}

		/// <summary>
		/// Writes the bookmark flag into byte 5 of the record-info block.
		/// </summary>
		protected internal override void SetBookmarkFlag(IntPtr Buffer, TBookmarkFlag Value)
		{
			Marshal.WriteByte(Buffer, (this.FRecInfoOfs + 5), ((byte)Value));
		}

		/// <summary>
		/// While inactive or at design time only the flag changes. On an open dataset the cursor is
		/// rewrapped: the constraint layer is ended, delayed updates are toggled, the layer is
		/// restarted, and then buffers, callback and display are rebuilt for the new mode.
		/// </summary>
		protected internal void SetCachedUpdates(bool Value)
		{
			if ((this.State == TDataSetState.dsInactive) || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				this.FCachedUpdates = Value;
			}
			else if (this.FCachedUpdates != Value)
			{
				this.CheckBrowseMode();
				this.UpdateCursorPos();
				if (this.FConstraintLayer)
				{
					BDE.DbiEndConstraintLayer(ref this.FHandle);
				}
				if (this.FCachedUpdates)
				{
					UnitDBTables.Check(BDE.DbiEndDelayedUpdates(ref this.FHandle));
				}
				else
				{
					UnitDBTables.Check(BDE.DbiBeginDelayedUpdates(ref this.FHandle));
				}
				if (this.FConstraintLayer)
				{
					this.FConstraintCBDelegate = new pfDataSourcesCallback(this.ConstraintCallBack);
					UnitDBTables.Check(BDE.DbiBeginConstraintLayer(IntPtr.Zero, ref this.FHandle, this.FConstraintCBDelegate, 0));
				}
				this.FCachedUpdates = Value;
				// Toggling delayed updates can change record and bookmark sizes, so every buffer
				// is reallocated from fresh cursor properties.
				ReallocateBuffers(this);
				this.AllocCachedUpdateBuffers(Value);
				this.SetupCallBack(this.UpdateCallbackRequired());
				this.Resync(0);
			}
		}

		/// <summary>
		/// Applies the pending range held in kiRangeStart and kiRangeEnd when it differs from the
		/// range currently applied. When both sides can be turned into index keys, the keys are
		/// passed; otherwise the raw record data is. Afterwards the pending range is recorded as
		/// current. Returns true only when the engine range was set.
		/// </summary>
		protected internal bool SetCursorRange()
		{
			bool SetCursorRangeRet = default;
			bool Changed = false;
			if ((!UnitDb.BuffersEqual(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeStart)], this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeStart)], (Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize))) || (!UnitDb.BuffersEqual(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeEnd)], this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeEnd)], (Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize))))
			{
				bool Exact;
				bool KeyChanged;
				IntPtr BufferStart;
				IntPtr BufferEnd;
				IntPtr StartData, EndData;
				// One allocation holds both keys: the start key at offset 0 and the end key at
				// offset KeySize.
				IntPtr KeyBuffer = Marshal.AllocHGlobal((this.KeySize << 1));
				try
				{
					Exact = true;
					KeyChanged = true;
					BufferStart = this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeStart)];
					// Header byte 0 shows whether that side of the range was given; an unset side
					// passes a null pointer, which leaves that end open.
					if (Marshal.ReadByte(BufferStart) != 0)
					{
						StartData = (BufferStart + Marshal.SizeOf(typeof(TKeyBuffer)));
						Exact = (BDE.DbiExtractKey(this.Handle, StartData, KeyBuffer) == 0);
					}
					else
					{
						StartData = IntPtr.Zero;
					}
					BufferEnd = this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeEnd)];
					if (Marshal.ReadByte(BufferEnd) != 0)
					{
						EndData = (BufferEnd + Marshal.SizeOf(typeof(TKeyBuffer)));
						KeyChanged = (BDE.DbiExtractKey(this.Handle, EndData, (KeyBuffer + this.KeySize)) == 0);
					}
					else
					{
						EndData = IntPtr.Zero;
					}
					SetCursorRangeRet = (Exact && KeyChanged);
					if (SetCursorRangeRet)
					{
						if (StartData != IntPtr.Zero)
						{
							StartData = KeyBuffer;
						}
						if (EndData != IntPtr.Zero)
						{
							EndData = (KeyBuffer + this.KeySize);
						}
					}
					// The key-format flag, the field count from the header Int32 at offset 2, and
					// the inclusive flag (exclusive byte equal to 0) go to the engine for each
					// side. A true LongBool is passed as -1.
					UnitDBTables.Check(BDE.DbiSetRange(this.FHandle, (LongBool)(-(SetCursorRangeRet ? 1 : 0)), ((ushort)Marshal.ReadInt32(BufferStart, 2)), 0, StartData, (LongBool)(-((Marshal.ReadByte(BufferStart, 1) == 0) ? 1 : 0)), ((ushort)Marshal.ReadInt32(BufferEnd, 2)), 0, EndData, (LongBool)(-((Marshal.ReadByte(BufferEnd, 1) == 0) ? 1 : 0))));
					UnitDBCommon.CopyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeStart)], this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeStart)], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
					UnitDBCommon.CopyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeEnd)], this.FKeyBuffers[(int)((byte)TKeyIndex.kiCurRangeEnd)], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
					this.DestroyLookupCursor();
					Changed = true;
				}
				finally
				{
					Marshal.FreeHGlobal(KeyBuffer);
				}
			}
			return Changed;
		}

		/// <summary>
		/// Starts or stops block reading. A positive size allocates room for that many records, or
		/// 65536 bytes when the size is int.MaxValue. Example: with 200-byte records that gives 327
		/// slots. Offset and count are set to the capacity so the first BlockReadNext reads a block
		/// at once. Positive sizes have no effect at EOF or when CanBlockRead is false.
		/// </summary>
		protected internal override void SetBlockReadSize(int Value)
		{
			int BufferSize;
			if (Value != this.BlockReadSize)
			{
				if (Value > 0)
				{
					if (!this.Eof && CanBlockRead(this))
					{
						FreeBlockReadBuffer(this);
						this.UpdateCursorPos();
						// Sets cursor property 327700 to 0 before block reading begins.
						BDE.DbiSetProp(this.FHandle, 327700, 0);
						if (Value == int.MaxValue)
						{
							BufferSize = 65536;
						}
						else
						{
							BufferSize = (Value * this.FRecordSize);
						}
						this.FBlockReadBuf = UnitDBTables.BDEBuffers.AllocHGlobal(BufferSize);
						this.FBlockBufSize = (BufferSize / this.FRecordSize);
						this.FBlockBufOfs = this.FBlockBufSize;
						this.FBlockBufCount = this.FBlockBufSize;
						this.FBlockReadCount = 0;
						base.SetBlockReadSize(Value);
						this.BlockReadNext();
					}
				}
				else
				{
					base.SetBlockReadSize(Value);
					FreeBlockReadBuffer(this);
				}
			}
		}

		/// <summary>
		/// Writes a field value into the current state's record buffer. Physical fields go through
		/// engine validation and DbiPutField. Calculated fields are written directly into the calc
		/// area as a null-flag byte followed by DataSize data bytes. A deFieldChange notification
		/// follows, except in calc, filter and new-value states.
		/// </summary>
		protected internal override void SetFieldData(TField Field, IntPtr Buffer)
		{
			IntPtr RecBuf = default;
			LongBool Modified;
			switch (this.State)
			{
				case TDataSetState.dsSetKey:
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
				case TDataSetState.dsCalcFields:
				case TDataSetState.dsFilter:
				case TDataSetState.dsNewValue:
				case TDataSetState.dsInternalCalc:
					break;
				default:
					UnitDb.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SNotEditing"), this);
					break;
			}
			if (this.State == TDataSetState.dsSetKey)
			{
				// In SetKey mode only index fields can be set, unless the index has no field map
				// (an expression index).
				if ((Field.FieldNo < 0) || ((this.FIndexFieldCount > 0) && (!Field.IsIndexField)))
				{
					UnitDb.DatabaseErrorFmt(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SNotIndexField"), new object[] { Field.DisplayName }, null);
				}
			}
			this.GetActiveRecBuf(ref RecBuf);
			if (Field.FieldNo > 0)
			{
				if (this.State == TDataSetState.dsCalcFields)
				{
					UnitDb.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SNotEditing"), this);
				}
				if (Field.ReadOnly)
				{
					// Read-only fields can still take values in SetKey and filter states, which
					// build search records rather than edit data.
					switch (this.State)
					{
						case TDataSetState.dsSetKey:
						case TDataSetState.dsFilter:
							break;
						default:
							UnitDb.DatabaseErrorFmt(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SFieldReadOnly"), new object[] { Field.DisplayName }, null);
							break;
					}
				}
				Field.Validate(Buffer);
				if (Field.FieldKind != TFieldKind.fkInternalCalc)
				{
					// With a constraint layer, edited and inserted values are checked by the
					// engine before being stored.
					if (this.FConstraintLayer && (Field.HasConstraints))
					{
						switch (this.State)
						{
							case TDataSetState.dsEdit:
							case TDataSetState.dsInsert:
								UnitDBTables.Check(BDE.DbiVerifyField(this.FHandle, ((ushort)Field.FieldNo), Buffer, out Modified));
								break;
						}
					}
					UnitDBTables.Check(BDE.DbiPutField(this.FHandle, ((ushort)Field.FieldNo), RecBuf, Buffer));
				}
			}
			else
			{
				// A zero Buffer marks the calculated field blank by writing a 0 flag byte and
				// copying nothing.
				RecBuf = (RecBuf + this.FRecordSize + Field.Offset);
				Marshal.WriteByte(RecBuf, ((byte)(Buffer != IntPtr.Zero ? 1 : 0)));
				if (Buffer != IntPtr.Zero)
				{
					UnitDBCommon.CopyBuffer(Buffer, (RecBuf + 1), (uint)Field.DataSize);
				}
			}
			switch (this.State)
			{
				case TDataSetState.dsCalcFields:
				case TDataSetState.dsFilter:
				case TDataSetState.dsNewValue:
					break;
				default:
					this.DataEvent(TDataEvent.deFieldChange, Field);
					break;
			}
		}

		/// <summary>
		/// Shared by the Filter and FilterOptions setters. On an open dataset the expression filter
		/// is rebuilt only when the text or the options actually change, and empty text removes it.
		/// Once the base values are stored, a filtered dataset moves to its first record.
		/// </summary>
		protected internal void SetFilterData(string Text, TFilterOptions Options)
		{
			if (this.Active)
			{
				this.CheckBrowseMode();
				if ((DelphiSystem.bpe(this.Filter, Text) != 0) || (this.FilterOptions != Options))
				{
					IntPtr Filter;
					if (DelphiSystem.bpe(Text, "") != 0)
					{
						Filter = this.CreateExprFilter(Text, Options, 0);
					}
					else
					{
						Filter = IntPtr.Zero;
					}
					this.SetFilterHandle(ref this.FExprFilter, Filter);
				}
			}
			base.SetFilterText(Text);
			base.SetFilterOptions(Options);
			if (this.Active && this.Filtered)
			{
				this.First();
			}
		}

		/// <summary>
		/// Swaps a filter handle held in a field passed by ref. The old filter is dropped and the
		/// new one stored. When Filtered, the cursor is also reset to the start and the new filter
		/// is activated at once.
		/// </summary>
		protected internal void SetFilterHandle(ref IntPtr Filter, IntPtr Value)
		{
			if (this.Filtered)
			{
				this.CursorPosChanged();
				this.DestroyLookupCursor();
				BDE.DbiSetToBegin(this.FHandle);
				if (Filter != IntPtr.Zero)
				{
					BDE.DbiDropFilter(this.FHandle, Filter);
				}
				Filter = Value;
				if (Filter != IntPtr.Zero)
				{
					BDE.DbiActivateFilter(this.FHandle, Filter);
				}
			}
			else
			{
				if (Filter != IntPtr.Zero)
				{
					BDE.DbiDropFilter(this.FHandle, Filter);
				}
				Filter = Value;
			}
		}

		/// <summary>
		/// Activates or deactivates the existing engine filters and then rewinds. First runs even
		/// if the value did not change, once the dataset is open.
		/// </summary>
		protected internal override void SetFiltered(bool Value)
		{
			if (this.Active)
			{
				this.CheckBrowseMode();
				if (this.Filtered != Value)
				{
					this.DestroyLookupCursor();
					BDE.DbiSetToBegin(this.FHandle);
					if (Value)
					{
						this.ActivateFilters();
					}
					else
					{
						this.DeactivateFilters();
					}
					base.SetFiltered(Value);
				}
				this.First();
			}
			else
			{
				base.SetFiltered(Value);
			}
		}

		protected internal override void SetFilterOptions(TFilterOptions Value)
		{
			this.SetFilterData(this.Filter, Value);
		}

		protected internal override void SetFilterText(string Value)
		{
			SetFilterData(Value, this.FilterOptions);
		}

		/// <summary>
		/// Copies Value into the TField at key position Index of the current index.
		/// </summary>
		protected internal void SetIndexField(int Index, TField Value)
		{
			this.GetIndexField(Index).Assign(Value);
		}

		/// <summary>
		/// Enters SetKey mode on the chosen key buffer. A copy goes to kiSave first, so Cancel can
		/// restore it through PostKeyBuffer. Clear starts from a blank key, and Modified is
		/// restored from header byte 0.
		/// </summary>
		protected internal void SetKeyBuffer(TKeyIndex KeyIndex, bool Clear)
		{
			this.CheckBrowseMode();
			this.FKeyBuffer = this.FKeyBuffers[(int)((byte)KeyIndex)];
			UnitDBCommon.CopyBuffer(this.FKeyBuffer, this.FKeyBuffers[(int)((byte)TKeyIndex.kiSave)], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
			if (Clear)
			{
				this.InitKeyBuffer(this.FKeyBuffer);
			}
			this.SetState(TDataSetState.dsSetKey);
			this.SetModified(Marshal.ReadByte(this.FKeyBuffer) != 0);
			this.DataEvent(TDataEvent.deDataSetChange, 0);
		}

		/// <summary>
		/// Requires dsSetKey; stores 1 or 0 in header byte 1.
		/// </summary>
		protected internal void SetKeyExclusive(bool Value)
		{
			this.CheckSetKeyMode();
			Marshal.WriteByte(this.FKeyBuffer, 1, ((byte)(Value ? 1 : 0)));
		}

		/// <summary>
		/// Requires dsSetKey; stores the count as the Int32 at header offset 2.
		/// </summary>
		protected internal void SetKeyFieldCount(int Value)
		{
			this.CheckSetKeyMode();
			Marshal.WriteInt32(this.FKeyBuffer, 2, Value);
		}

		/// <summary>
		/// Fills a key buffer from a list of values, taking index fields in order, without leaving
		/// the caller's state. It refuses expression indexes and indexes with no field map. The
		/// header records how many values were given and whether anything changed.
		/// </summary>
		protected internal void SetKeyFields(TKeyIndex KeyIndex, params object[] Values)
		{
			int i;
			int stop;
			if (this.ExpIndex)
			{
				UnitDb.DatabaseError(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SCompositeIndexError"), this);
			}
			if (this.FIndexFieldCount == 0)
			{
				UnitDb.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SNoFieldIndexes"), this);
			}
			TDataSetState saveState = this.SetTempState(TDataSetState.dsSetKey);
			try
			{
				this.FKeyBuffer = this.InitKeyBuffer(this.FKeyBuffers[(int)((byte)KeyIndex)]);
				int x = 0;
				stop = ((Values != null) ? (Values.Length) : 0) - 1;
				i = x;
				if (stop >= i)
				{
					stop++;
					do
					{
						this.GetIndexField(i).AssignValue(Values[i]);
						i++;
					} while (i != stop);
				}
				// Stores Values.Length as the key field count, or 0 when Values is null.
				Marshal.WriteInt32(this.FKeyBuffer, 2, (((Values != null) ? (Values.Length) : 0) - 1) + 1);
				Marshal.WriteByte(this.FKeyBuffer, ((byte)(Modified ? 1 : 0)));
			}
			finally
			{
				this.RestoreState(saveState);
			}
		}

		/// <summary>
		/// Builds a range that matches the master fields exactly. The start buffer is flagged used
		/// and filled from the master values, and is then copied unchanged into the end buffer.
		/// </summary>
		protected internal void SetLinkRanges(TList MasterFields)
		{
			int i;
			int start;
			int stop;
			TDataSetState SaveState = this.SetTempState(TDataSetState.dsSetKey);
			try
			{
				this.FKeyBuffer = this.InitKeyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeStart)]);
				Marshal.WriteByte(this.FKeyBuffer, (byte)1);
				start = 0;
				stop = (MasterFields.Count - 1);
				i = start;
				if (stop >= i)
				{
					stop++;
					do
					{
						this.GetIndexField(i).Assign(MasterFields[i] as TField);
						i++;
					} while (i != stop);
				}
				Marshal.WriteInt32(this.FKeyBuffer, 2, MasterFields.Count);
			}
			finally
			{
				this.RestoreState(SaveState);
			}
			UnitDBCommon.CopyBuffer(this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeStart)], this.FKeyBuffers[(int)((byte)TKeyIndex.kiRangeEnd)], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + this.FRecordSize));
		}

		protected internal void SetLocale(IntPtr Value)
		{
			this.FLocale = Value;
		}

		/// <summary>
		/// Writing old, new or current values requires cached updates.
		/// </summary>
		protected internal override void SetStateFieldValue(TDataSetState State, TField Field, [Variant] object Value)
		{
			this.CheckCachedUpdateMode();
			base.SetStateFieldValue(State, Field, Value);
		}

		/// <summary>
		/// A function filter exists only while a handler is assigned, so it is created or dropped
		/// only when the handler goes from none to some or back. Swapping one handler for another
		/// reuses the filter, since RecordFilter calls whichever handler is current.
		/// </summary>
		protected internal override void SetOnFilterRecord(TFilterRecordEvent Value)
		{
			IntPtr Filter = default;
			if (this.Active)
			{
				this.CheckBrowseMode();
				if ((this.get_OnFilterRecord() != null) != (Value != null))
				{
					if (Value != null)
					{
						this.FFuncFilterDelegate = new pfGENFilter(this.RecordFilter);
						Filter = this.CreateFuncFilter(this.FFuncFilterDelegate, 1);
					}
					else
					{
						Filter = IntPtr.Zero;
					}
					this.SetFilterHandle(ref this.FFuncFilter, Filter);
				}
				base.SetOnFilterRecord(Value);
				if (this.Filtered)
				{
					this.First();
				}
			}
			else
			{
				base.SetOnFilterRecord(Value);
			}
		}

		/// <summary>
		/// Changing the error handler may change whether a callback is needed, so the callback is
		/// installed or removed on an open dataset.
		/// </summary>
		protected internal void SetOnUpdateError(TUpdateErrorEvent UpdateEvent)
		{
			this.FOnUpdateError = UpdateEvent;
			if (this.Active)
			{
				this.SetupCallBack(this.UpdateCallbackRequired());
			}
		}

		/// <summary>
		/// Moving by record number works only on rnParadox cursors; other cursors and the current
		/// number do nothing. BeforeScroll fires before the move, and resync and AfterScroll happen
		/// only if the engine accepts the number.
		/// </summary>
		protected internal override void SetRecNo(int Value)
		{
			this.CheckBrowseMode();
			if ((this.FRecNoStatus == TRecNoStatus.rnParadox) && (Value != this.RecNo))
			{
				this.DoBeforeScroll();
				if (BDE.DbiSetToSeqNo(this.Handle, Value) == 0)
				{
					this.Resync(TResyncMode.rmCenter);
					this.DoAfterScroll();
				}
			}
		}

		/// <summary>
		/// Installs the delayed-update callback once, never at design time, with a native copy of
		/// FUpdateCBBuf as its descriptor. Passing false frees the registration.
		/// </summary>
		protected internal void SetupCallBack(bool Value)
		{
			if (Value)
			{
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && (this.FUpdateCallback == null))
				{
					this.FCachedUpdateCBDelegate = new TBDECallbackEvent(this.CachedUpdateCallBack);
					IntPtr CBDesc = UnitDBTables.BDEBuffers.AllocHGlobal(Marshal.SizeOf(typeof(DELAYUPDCbDesc)));
					Marshal.StructureToPtr(this.FUpdateCBBuf, CBDesc, false);
					this.FUpdateCallback = new TBDECallback(this, this.Handle, CBType.cbDELAYEDUPD, CBDesc, Marshal.SizeOf(typeof(DELAYUPDCbDesc)), this.FCachedUpdateCBDelegate, true);
				}
			}
			else if (this.FUpdateCallback != null)
			{
				this.FUpdateCallback.Free();
				this.FUpdateCallback = null;
			}
		}

		/// <summary>
		/// Changes which cached record kinds are visible (engine property 84213763) and redisplays.
		/// </summary>
		protected internal void SetUpdateRecordSet(TUpdateRecordTypes RecordTypes)
		{
			this.CheckCachedUpdateMode();
			this.CheckBrowseMode();
			this.UpdateCursorPos();
			UnitDBTables.Check(BDE.DbiSetProp(this.Handle, 84213763, (byte)RecordTypes));
			this.Resync(0);
		}

		/// <summary>
		/// Keeps a one-to-one link between dataset and update object. The old object is released if
		/// it points here. A new object is detached from any other BDE dataset, whose setter clears
		/// its own link, before it is pointed at this one.
		/// </summary>
		protected internal void SetUpdateObject(TDataSetUpdateObject Value)
		{
			if (!object.Equals(Value, this.FUpdateObject))
			{
				if (this.FUpdateObject != null && object.Equals(this.FUpdateObject.DataSet, this))
				{
					this.FUpdateObject.DataSet = null;
				}
				this.FUpdateObject = Value;
				if (this.FUpdateObject != null)
				{
					if (this.FUpdateObject.DataSet != null && (this.FUpdateObject.DataSet is TBDEDataSet)  && !object.Equals(this.FUpdateObject.DataSet, this))
					{
						(this.FUpdateObject.DataSet as TBDEDataSet).UpdateObject = null;
					}
					this.FUpdateObject.DataSet = this;
				}
			}
		}

		/// <summary>
		/// Switches the cursor to another index. Any range is cleared first. If the first attempt
		/// returns 8709, the switch is retried with the last flag false. Index info is reset, and
		/// the buffer list is freed and rebuilt because record and bookmark sizes are read again. A
		/// failed reallocation closes the dataset and rethrows.
		/// </summary>
		protected internal void SwitchToIndex(string IndexName, string TagName)
		{
			ushort Result;
			this.ResetCursorRange();
			this.UpdateCursorPos();
			Result = BDE.DbiSwitchToIndex(ref this.FHandle, IndexName, TagName, 0, (LongBool)(-1));
			if (Result == 8709)
			{
				Result = BDE.DbiSwitchToIndex(ref this.FHandle, IndexName, TagName, 0, (LongBool)0);
			}
			UnitDBTables.Check(Result);
			this.FKeySize = 0;
			this.FExpIndex = false;
			this.FCaseInsIndex = false;
			this.FIndexFieldCount = 0;
			this.SetBufListSize(0);
			this.InitBufferPointers(true);
			try
			{
				this.SetBufListSize(this.BufferCount + 1);
			}
			catch (Exception E)
			{
				DelphiSystem.bns = E;
				this.SetState(TDataSetState.dsInactive);
				this.CloseCursor();
				throw;
			}
			this.GetIndexInfo();
		}

		/// <summary>
		/// A callback is needed only in cached mode with at least one of OnUpdateError,
		/// OnUpdateRecord or an update object.
		/// </summary>
		protected internal bool UpdateCallbackRequired()
		{
			bool UpdateCallbackRequiredRet;
			if ((!this.FCachedUpdates) || ((this.FOnUpdateError == null) && (this.FOnUpdateRecord == null) && (this.FUpdateObject == null)))
			{
				UpdateCallbackRequiredRet = false;
			}
			else
			{
				UpdateCallbackRequiredRet = true;
			}
			return UpdateCallbackRequiredRet;
		}

		protected internal IntPtr StmtHandle
		{
			get
			{
				IntPtr StmtHandleRet;
				StmtHandleRet = this.FStmtHandle;
				return StmtHandleRet;
			}
			set
			{
				this.FStmtHandle = value;
			}
		}

		/// <summary>
		/// Allocates the 16-entry index map that GetIndexInfo copies into, and the array for six
		/// key buffers. It starts with the default session's locale and with blob caching on.
		/// </summary>
		public TBDEDataSet(Component AOwner) : base(AOwner)
		{
			this.FIndexFieldMap = new ushort[16];
			this.FKeyBuffers = new IntPtr[6];
			this.SetLocale(UnitDBTables.DefaultSession().Locale);
			this.FCacheBlobs = true;
			this.NestedDataSetClass = TNestedTable.xy.blf;
		}

		/// <summary>
		/// Runs once. The base teardown comes first, then the block-read buffer is freed and the
		/// update object is detached.
		/// </summary>
		public override void Dispose()
		{
			if (!this.Disposed_)
			{
				base.Dispose();
				if (this.FBlockReadBuf != IntPtr.Zero)
				{
					UnitDBTables.BDEBuffers.FreeHGlobal(this.FBlockReadBuf);
					this.FBlockReadBuf = IntPtr.Zero;
				}
				this.SetUpdateObject(null);
				this.Disposed_ = true;
			}
		}

		/// <summary>
		/// Posts any pending edit and runs only the prepare phase of applying cached changes;
		/// CommitUpdates finalises them. Status 13062, set when a callback aborts, ends silently
		/// through Abort; other failures are raised.
		/// </summary>
		public void ApplyUpdates()
		{
			ushort Status;
			if (this.State != TDataSetState.dsBrowse)
			{
				this.Post();
			}
			Status = this.ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdPrepare);
			if (Status != 0)
			{
				if (Status == 13062)
				{
					SysUtils.Abort();
				}
				else
				{
					UnitDBTables.DbiError(Status);
				}
			}
		}

		/// <summary>
		/// Checks a bookmark by moving the engine cursor to it and reading the record. The buffers
		/// are marked out of step first because the cursor moves. Without an open cursor it returns
		/// false.
		/// </summary>
		public override bool BookmarkValid(IntPtr Bookmark)
		{
			bool BookmarkValidRet;
			BookmarkValidRet = (this.Handle != IntPtr.Zero);
			if (BookmarkValidRet)
			{
				this.CursorPosChanged();
				BookmarkValidRet = ((BDE.DbiSetToBookMark(this.FHandle, Bookmark) == 0) && (BDE.DbiGetRecord(this.FHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero) == 0));
			}
			return BookmarkValidRet;
		}

		/// <summary>
		/// After the base cancel, a dataset still in dsSetKey restores its saved key buffer.
		/// </summary>
		public override void Cancel()
		{
			base.Cancel();
			if (this.State == TDataSetState.dsSetKey)
			{
				this.PostKeyBuffer(false);
			}
		}

		/// <summary>
		/// Cancels any edit, discards all cached changes and redisplays if the dataset is open.
		/// </summary>
		public void CancelUpdates()
		{
			this.Cancel();
			this.ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCancel);
			if (this.Active)
			{
				this.Resync(0);
			}
		}

		/// <summary>
		/// Exposes the FCacheBlobs switch used by InitBlobCache and ClearBlobCache.
		/// </summary>
		[Browsable(false)]
		public bool CacheBlobs
		{
			get
			{
				bool CacheBlobsRet;
				CacheBlobsRet = this.FCacheBlobs;
				return CacheBlobsRet;
			}
			set
			{
				this.FCacheBlobs = value;
			}
		}

		/// <summary>
		/// RetCodes, indexed by whether each bookmark is null, decides the result directly. An
		/// entry of 2 defers to the engine's comparison, and a result still 2 afterwards, for
		/// example with no cursor, becomes 0.
		/// </summary>
		public override int CompareBookmarks(IntPtr Bookmark1, IntPtr Bookmark2)
		{
			int CompareBookmarksRet;
			CompareBookmarksRet = UnitDBTables.RetCodes[(Bookmark1 == IntPtr.Zero ? 1 : 0), (Bookmark2 == IntPtr.Zero ? 1 : 0)];
			if (CompareBookmarksRet == 2)
			{
				if (this.Handle != IntPtr.Zero)
				{
					BDE.DbiCompareBookMarks(this.Handle, Bookmark1, Bookmark2, ref CompareBookmarksRet);
				}
				if (CompareBookmarksRet == 2)
				{
					CompareBookmarksRet = 0;
				}
			}
			return CompareBookmarksRet;
		}

		/// <summary>
		/// Finalises changes already prepared by ApplyUpdates and redisplays.
		/// </summary>
		public void CommitUpdates()
		{
			UnitDBTables.Check(this.ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCommit));
			this.Resync(0);
		}

		/// <summary>
		/// Answers the constraint layer's questions about field sources, domain expressions,
		/// defaults and table constraints. Each handled request returns 0; anything unhandled
		/// returns 10756. Exceptions are swallowed and the code set so far is returned.
		/// </summary>
		public ushort ConstraintCallBack(int lUserVal, DsInfoReq Req, ref DataSources ADataSources)
		{
			ushort ConstraintCallBackRet;
			ConstraintCallBackRet = 10756;
			try
			{
				switch (Req)
				{
					case DsInfoReq.dsFieldSource:
					{
						if (UnitDBTables.GetFieldSource(this, ref ADataSources))
						{
							ConstraintCallBackRet = 0;
						}

						break;
					}
					case DsInfoReq.dsFieldDomainExpr:
					{
						if (GetFieldDomainExpr(ref ADataSources, this))
						{
							ConstraintCallBackRet = 0;
						}

						break;
					}
					case DsInfoReq.dsFieldDefault:
					{
						if (GetFieldDefault(ref ADataSources, this))
						{
							ConstraintCallBackRet = 0;
						}

						break;
					}
					case DsInfoReq.dsNumTblConstraint:
					{
						// Reports how many table constraints exist; the engine then asks for each
						// by a 1-based iNumElem.
						ADataSources.iNumElem = (ushort)this.Constraints.Count;
						ConstraintCallBackRet = 0;
						break;
					}
					case DsInfoReq.dsTblConstraint:
					{
						GetTableConstraint(ref ADataSources, this);
						ConstraintCallBackRet = 0;
						break;
					}
				}
			}
			catch (Exception E)
			{
				DelphiSystem.bns = E;
				DelphiSystem.bns = null;
			}
			return ConstraintCallBackRet;
		}

		public bool ConstraintsDisabled()
		{
			bool ConstraintsDisabledRet;
			ConstraintsDisabledRet = (this.FConstDisableCount > 0);
			return ConstraintsDisabledRet;
		}

		/// <summary>
		/// Field must be a TBlobField; the cast throws otherwise.
		/// </summary>
		public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
		{
			TStream CreateBlobStreamRet;
			CreateBlobStreamRet = new TBlobStream((TBlobField)(Field), Mode);
			return CreateBlobStreamRet;
		}

		/// <summary>
		/// Nested: only the first call switches engine property 67436699 off and only the matching
		/// last EnableConstraints switches it back on. Example: two Disable calls and one Enable
		/// leave constraints off.
		/// </summary>
		public void DisableConstraints()
		{
			if (this.FConstDisableCount == 0)
			{
				UnitDBTables.SetBoolProp(this.Handle, 67436699, (LongBool)0);
			}
			this.FConstDisableCount++;
		}

		public void EnableConstraints()
		{
			if (this.FConstDisableCount != 0)
			{
				this.FConstDisableCount--;
				if (this.FConstDisableCount == 0)
				{
					UnitDBTables.SetBoolProp(this.Handle, 67436699, (LongBool)(-1));
				}
			}
		}

		/// <summary>
		/// Makes the engine read to the end of the data by moving to the end and stepping back one
		/// record. The buffers are then marked out of step, and the visible record is not changed
		/// here.
		/// </summary>
		public void FetchAll()
		{
			if (!this.Eof)
			{
				this.CheckBrowseMode();
				UnitDBTables.Check(BDE.DbiSetToEnd(this.Handle));
				UnitDBTables.Check(BDE.DbiGetPriorRecord(this.FHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero));
				this.CursorPosChanged();
			}
		}

		/// <summary>
		/// Outside edit modes, asks the engine to write pending changes for this cursor.
		/// </summary>
		public void FlushBuffers()
		{
			this.CheckBrowseMode();
			UnitDBTables.Check(BDE.DbiSaveChanges(this.Handle));
		}

		/// <summary>
		/// Re-reads the current record into Buffer only when the active buffer holds a real current
		/// record (bfCurrent); new or empty positions return false.
		/// </summary>
		public override bool GetCurrentRecord(IntPtr Buffer)
		{
			bool GetCurrentRecordRet;
			if ((!this.IsEmpty()) && (this.GetBookmarkFlag(this.ActiveBuffer()) == TBookmarkFlag.bfCurrent))
			{
				this.UpdateCursorPos();
				GetCurrentRecordRet = (BDE.DbiGetRecord(this.FHandle, DBILockType.dbiNOLOCK, Buffer, IntPtr.Zero) == 0);
			}
			else
			{
				GetCurrentRecordRet = false;
			}
			return GetCurrentRecordRet;
		}

		/// <summary>
		/// Reads a whole blob into Buffer and returns its size. A buffer too small is grown with
		/// 25% spare: a 1000-byte blob and an 800-byte buffer give 1250 bytes. Any failure returns
		/// 0. The engine blob is always freed. Errors are raised only outside block reading.
		/// </summary>
		public override int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
		{
			bool CheckStatus;
			ushort Status;
			int Size = 0;
			IntPtr RecBuf = IntPtr.Zero;
			CheckStatus = (this.BlockReadSize == 0);
			if (this.BlockReadSize > 0)
			{
				RecBuf = (this.FBlockReadBuf + this.FBlockBufOfs * this.FRecordSize);
			}
			else if (!this.GetActiveRecBuf(ref RecBuf))
			{
				return Size;
			}
			Status = BDE.DbiOpenBlob(this.FHandle, RecBuf, ((ushort)FieldNo), DBIOpenMode.dbiREADONLY);
			if (Status == 0)
			{
				try
				{
					Status = BDE.DbiGetBlobSize(this.FHandle, RecBuf, ((ushort)FieldNo), out Size);
					if ((Status == 0) && (Size != 0))
					{
						if ((Buffer?.Length ?? 0) <= Size)
						{
							Array.Resize(ref Buffer, Size + Size / 4);
						}
						Status = BDE.DbiGetBlob(this.FHandle, RecBuf, ((ushort)FieldNo), 0, Size, Buffer, out Size);
					}
				}
				finally
				{
					if (Status != 0)
					{
						Size = 0;
					}
					BDE.DbiFreeBlob(this.FHandle, RecBuf, ((ushort)FieldNo));
					if (CheckStatus)
					{
						UnitDBTables.Check(Status);
					}
				}
			}
			return Size;
		}

		/// <summary>
		/// Physical fields are read by number from the engine record. Calculated fields come from
		/// the calc area: a zero flag byte means blank, and otherwise DataSize bytes are copied
		/// when Buffer is not zero. Block reads take calculated values from TempBuffer.
		/// </summary>
		public override bool GetFieldData(TField Field, IntPtr Buffer)
		{
			bool GetFieldDataRet;
			IntPtr RecBuf = default;
			if (Field.FieldNo > 0)
			{
				GetFieldDataRet = this.GetFieldData(Field.FieldNo, Buffer);
			}
			else
			{
				if (this.State == TDataSetState.dsBlockRead)
				{
					RecBuf = this.TempBuffer();
					GetFieldDataRet = true;
				}
				else
				{
					GetFieldDataRet = this.GetActiveRecBuf(ref RecBuf);
				}
				if (GetFieldDataRet)
				{
					switch (this.State)
					{
						case TDataSetState.dsBrowse:
						case TDataSetState.dsEdit:
						case TDataSetState.dsInsert:
						case TDataSetState.dsCalcFields:
						case TDataSetState.dsBlockRead:
							RecBuf = (RecBuf + this.FRecordSize + Field.Offset);
							GetFieldDataRet = (Marshal.ReadByte(RecBuf) != 0);
							if (GetFieldDataRet && Buffer != IntPtr.Zero)
							{
								UnitDBCommon.CopyBuffer(RecBuf + 1, Buffer, (uint)Field.DataSize);
							}
							break;
					}
				}
			}
			return GetFieldDataRet;
		}

		/// <summary>
		/// In block-read mode the field is taken from the current slot and errors return false
		/// without raising. Otherwise engine errors are raised, and the result is true only for
		/// non-blank values.
		/// </summary>
		public override bool GetFieldData(int FieldNo, IntPtr Buffer)
		{
			bool GetFieldDataRet;
			ushort Status;
			LongBool IsBlank;
			IntPtr RecBuf = default;
			if (this.BlockReadSize > 0)
			{
				Status = BDE.DbiGetField(this.FHandle, ((ushort)FieldNo), this.FBlockReadBuf + this.FBlockBufOfs * this.FRecordSize, Buffer, out IsBlank);
				GetFieldDataRet = ((Status == 0) && (((int)IsBlank) == 0));
			}
			else
			{
				GetFieldDataRet = this.GetActiveRecBuf(ref RecBuf);
				if (GetFieldDataRet)
				{
					UnitDBTables.Check(BDE.DbiGetField(this.FHandle, ((ushort)FieldNo), RecBuf, Buffer, out IsBlank));
					GetFieldDataRet = (IsBlank == (LongBool)0);
				}
			}
			return GetFieldDataRet;
		}

		/// <summary>
		/// Loads the active index's description (index 0 in the cursor's view). An expression index
		/// leaves the field count and map as they were, which callers have already reset to empty.
		/// </summary>
		public void GetIndexInfo()
		{
			IDXDesc IndexDesc = default;
			IndexDesc.__Initialize__();
			if (BDE.DbiGetIndexDesc(this.FHandle, 0, out IndexDesc) == 0)
			{
				this.FExpIndex = ((short)IndexDesc.bExpIdx) != 0;
				this.FCaseInsIndex = ((short)IndexDesc.bCaseInsensitive) != 0;
				if (!this.ExpIndex)
				{
					this.FIndexFieldCount = IndexDesc.iFldsInKey;
					Array.Copy(IndexDesc.aiKeyFld, FIndexFieldMap, 16);
				}
				this.FKeySize = IndexDesc.iKeyLen;
			}
		}

		/// <summary>
		/// BeforeScroll fires even when no match is found; resync and AfterScroll happen only on
		/// success.
		/// </summary>
		public override bool Locate(string KeyFields, [Variant] object KeyValues, TLocateOptions Options)
		{
			bool LocateRet;
			this.DoBeforeScroll();
			LocateRet = this.LocateRecord(KeyFields, KeyValues, Options, true);
			if (LocateRet)
			{
				this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				this.DoAfterScroll();
			}
			return LocateRet;
		}

		/// <summary>
		/// Returns Null when no record matches. Otherwise the found record sits in TempBuffer, and
		/// its calculated fields are computed in a temporary dsCalcFields state before ResultFields
		/// are read. Since no sync is requested, a separate lookup cursor's match is not copied to
		/// the main cursor.
		/// </summary>
		[return: Variant]
		public override object Lookup(string KeyFields, [Variant] object KeyValues, string ResultFields)
		{
			object LookupRet;
			LookupRet = UnitVariants.Null();
			if (this.LocateRecord(KeyFields, KeyValues, (TLocateOptions)0, false))
			{
				this.SetTempState(TDataSetState.dsCalcFields);
				try
				{
					this.CalculateFields(this.TempBuffer());
					LookupRet = this.get_FieldValues(ResultFields);
				}
				finally
				{
					this.RestoreState(TDataSetState.dsBrowse);
				}
			}
			return LookupRet;
		}

		/// <summary>
		/// Sequence numbers are usable only on rnParadox cursors and only while no filter is
		/// active.
		/// </summary>
		public override bool IsSequenced()
		{
			bool IsSequencedRet;
			IsSequencedRet = ((this.FRecNoStatus == TRecNoStatus.rnParadox) && (!this.Filtered));
			return IsSequencedRet;
		}

		/// <summary>
		/// A post in dsSetKey commits the key buffer; ordinary edits are posted by the base.
		/// </summary>
		public override void Post()
		{
			base.Post();
			if (this.State == TDataSetState.dsSetKey)
			{
				this.PostKeyBuffer(true);
			}
		}

		/// <summary>
		/// Cancels any edit or key edit, then discards the cached change for the current record.
		/// Status 12289 is tolerated alongside success.
		/// </summary>
		public void RevertRecord()
		{
			ushort Result;
			TDataSetState saveState = this.State;
			switch (saveState)
			{
				case TDataSetState.dsSetKey:
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
					this.Cancel();
					break;
			}
			Result = ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCancelCurrent);
			switch (Result)
			{
				case 0:
				case 12289:
					break;
				default:
					UnitDBTables.Check(Result);
					break;
			}
			this.Resync(0);
		}

		/// <summary>
		/// In cached mode the status is byte 4 of the record-info block, from the calc buffer while
		/// calculating; otherwise every record reports usUnmodified.
		/// </summary>
		public override TUpdateStatus UpdateStatus()
		{
			TUpdateStatus UpdateStatusRet;
			if (this.CachedUpdates)
			{
				IntPtr RecBuf;
				if (this.State == TDataSetState.dsCalcFields)
				{
					RecBuf = this.CalcBuffer;
				}
				else
				{
					RecBuf = this.ActiveBuffer();
				}
				UpdateStatusRet = (TUpdateStatus)(Marshal.ReadByte(RecBuf, (this.FRecInfoOfs + 4)));
			}
			else
			{
				UpdateStatusRet = TUpdateStatus.usUnmodified;
			}
			return UpdateStatusRet;
		}

		/// <summary>
		/// Converts between ANSI and the native character set using the dataset's locale and
		/// returns the byte length of Src. A NUL character is appended to Dest when
		/// DelphiSystem.bpe(Src, Dest) is nonzero.
		/// </summary>
		public override int Translate(string Src, ref string Dest, bool ToOem)
		{
			int SrcLen = DelphiSystem.BytesOf(Src)?.Length ?? 0;
			if (ToOem)
			{
				UnitDBTables.AnsiToNativeBuf(this.Locale, Src, ref Dest, SrcLen);
			}
			else
			{
				UnitDBTables.NativeToAnsiBuf(this.Locale, Src, ref Dest, SrcLen);
			}
			if (DelphiSystem.bpe(Src, Dest) != 0)
			{
				Dest = Dest + '\x0';
			}
			return SrcLen;
		}

		/// <summary>
		/// True when the active index is an expression index.
		/// </summary>
		[Browsable(false)]
		public bool ExpIndex
		{
			get
			{
				bool ExpIndexRet;
				ExpIndexRet = this.FExpIndex;
				return ExpIndexRet;
			}
		}

		/// <summary>
		/// The open engine cursor, or zero when closed; IsCursorOpen is based on it.
		/// </summary>
		[Browsable(false)]
		public IntPtr Handle
		{
			get
			{
				IntPtr HandleRet;
				HandleRet = this.FHandle;
				return HandleRet;
			}
		}

		[Browsable(false)]
		public ushort KeySize
		{
			get
			{
				ushort KeySizeRet;
				KeySizeRet = this.FKeySize;
				return KeySizeRet;
			}
		}

		/// <summary>
		/// The language driver used for name and text conversions.
		/// </summary>
		[Browsable(false)]
		public IntPtr Locale
		{
			get
			{
				IntPtr LocaleRet;
				LocaleRet = this.FLocale;
				return LocaleRet;
			}
		}

		[Browsable(false)]
		public TDataSetUpdateObject UpdateObject
		{
			get
			{
				TDataSetUpdateObject UpdateObjectRet;
				UpdateObjectRet = this.FUpdateObject;
				return UpdateObjectRet;
			}
			set
			{
				this.SetUpdateObject(value);
			}
		}

		/// <summary>
		/// Asks the engine each time, through GetUpdatesPending.
		/// </summary>
		[Browsable(false)]
		public bool UpdatesPending
		{
			get
			{
				bool UpdatesPendingRet;
				UpdatesPendingRet = this.GetUpdatesPending();
				return UpdatesPendingRet;
			}
		}

		[Browsable(false)]
		public TUpdateRecordTypes UpdateRecordTypes
		{
			get
			{
				TUpdateRecordTypes UpdateRecordTypesRet;
				UpdateRecordTypesRet = this.GetUpdateRecordSet();
				return UpdateRecordTypesRet;
			}
			set
			{
				this.SetUpdateRecordSet(value);
			}
		}

		/// <summary>
		/// The paired get_/set_ methods and the new event declarations below re-expose the base
		/// dataset events under this class. Each accessor is marked Synchronized, so calls on the
		/// same instance are serialised; all of them forward to the base member.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeOpen()
		{
			TDataSetNotifyEvent BeforeOpenRet;
			BeforeOpenRet = base.get_BeforeOpen();
			return BeforeOpenRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeOpen(TDataSetNotifyEvent Value)
		{
			base.set_BeforeOpen(Value);
		}

		public new event TDataSetNotifyEvent BeforeOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeOpen += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeOpen -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterOpen()
		{
			TDataSetNotifyEvent AfterOpenRet;
			AfterOpenRet = base.get_AfterOpen();
			return AfterOpenRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterOpen(TDataSetNotifyEvent Value)
		{
			base.set_AfterOpen(Value);
		}

		public new event TDataSetNotifyEvent AfterOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterOpen += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterOpen -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeClose()
		{
			TDataSetNotifyEvent BeforeCloseRet;
			BeforeCloseRet = base.get_BeforeClose();
			return BeforeCloseRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeClose(TDataSetNotifyEvent Value)
		{
			base.set_BeforeClose(Value);
		}

		public new event TDataSetNotifyEvent BeforeClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeClose += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeClose -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterClose()
		{
			TDataSetNotifyEvent AfterCloseRet;
			AfterCloseRet = base.get_AfterClose();
			return AfterCloseRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterClose(TDataSetNotifyEvent Value)
		{
			base.set_AfterClose(Value);
		}

		public new event TDataSetNotifyEvent AfterClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterClose += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterClose -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeInsert()
		{
			TDataSetNotifyEvent BeforeInsertRet;
			BeforeInsertRet = base.get_BeforeInsert();
			return BeforeInsertRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeInsert(TDataSetNotifyEvent Value)
		{
			base.set_BeforeInsert(Value);
		}

		public new event TDataSetNotifyEvent BeforeInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeInsert += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeInsert -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterInsert()
		{
			TDataSetNotifyEvent AfterInsertRet;
			AfterInsertRet = base.get_AfterInsert();
			return AfterInsertRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterInsert(TDataSetNotifyEvent Value)
		{
			base.set_AfterInsert(Value);
		}

		public new event TDataSetNotifyEvent AfterInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterInsert += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterInsert -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeEdit()
		{
			TDataSetNotifyEvent BeforeEditRet;
			BeforeEditRet = base.get_BeforeEdit();
			return BeforeEditRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeEdit(TDataSetNotifyEvent Value)
		{
			base.set_BeforeEdit(Value);
		}

		public new event TDataSetNotifyEvent BeforeEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeEdit += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeEdit -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterEdit()
		{
			TDataSetNotifyEvent AfterEditRet;
			AfterEditRet = base.get_AfterEdit();
			return AfterEditRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterEdit(TDataSetNotifyEvent Value)
		{
			base.set_AfterEdit(Value);
		}

		public new event TDataSetNotifyEvent AfterEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterEdit += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterEdit -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforePost()
		{
			TDataSetNotifyEvent BeforePostRet;
			BeforePostRet = base.get_BeforePost();
			return BeforePostRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforePost(TDataSetNotifyEvent Value)
		{
			base.set_BeforePost(Value);
		}

		public new event TDataSetNotifyEvent BeforePost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforePost += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforePost -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterPost()
		{
			TDataSetNotifyEvent AfterPostRet;
			AfterPostRet = base.get_AfterPost();
			return AfterPostRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterPost(TDataSetNotifyEvent Value)
		{
			base.set_AfterPost(Value);
		}

		public new event TDataSetNotifyEvent AfterPost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterPost += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterPost -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeCancel()
		{
			TDataSetNotifyEvent BeforeCancelRet;
			BeforeCancelRet = base.get_BeforeCancel();
			return BeforeCancelRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeCancel(TDataSetNotifyEvent Value)
		{
			base.set_BeforeCancel(Value);
		}

		public new event TDataSetNotifyEvent BeforeCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeCancel += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeCancel -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterCancel()
		{
			TDataSetNotifyEvent AfterCancelRet;
			AfterCancelRet = base.get_AfterCancel();
			return AfterCancelRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterCancel(TDataSetNotifyEvent Value)
		{
			base.set_AfterCancel(Value);
		}

		public new event TDataSetNotifyEvent AfterCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterCancel += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterCancel -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeDelete()
		{
			TDataSetNotifyEvent BeforeDeleteRet;
			BeforeDeleteRet = base.get_BeforeDelete();
			return BeforeDeleteRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeDelete(TDataSetNotifyEvent Value)
		{
			base.set_BeforeDelete(Value);
		}

		public new event TDataSetNotifyEvent BeforeDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeDelete += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeDelete -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterDelete()
		{
			TDataSetNotifyEvent AfterDeleteRet;
			AfterDeleteRet = base.get_AfterDelete();
			return AfterDeleteRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterDelete(TDataSetNotifyEvent Value)
		{
			base.set_AfterDelete(Value);
		}

		public new event TDataSetNotifyEvent AfterDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterDelete += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterDelete -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeScroll()
		{
			TDataSetNotifyEvent BeforeScrollRet;
			BeforeScrollRet = base.get_BeforeScroll();
			return BeforeScrollRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeScroll(TDataSetNotifyEvent Value)
		{
			base.set_BeforeScroll(Value);
		}

		public new event TDataSetNotifyEvent BeforeScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeScroll += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeScroll -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterScroll()
		{
			TDataSetNotifyEvent AfterScrollRet;
			AfterScrollRet = base.get_AfterScroll();
			return AfterScrollRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterScroll(TDataSetNotifyEvent Value)
		{
			base.set_AfterScroll(Value);
		}

		public new event TDataSetNotifyEvent AfterScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterScroll += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterScroll -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeRefresh()
		{
			TDataSetNotifyEvent BeforeRefreshRet;
			BeforeRefreshRet = base.get_BeforeRefresh();
			return BeforeRefreshRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeRefresh(TDataSetNotifyEvent Value)
		{
			base.set_BeforeRefresh(Value);
		}

		public new event TDataSetNotifyEvent BeforeRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeRefresh += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeRefresh -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterRefresh()
		{
			TDataSetNotifyEvent AfterRefreshRet;
			AfterRefreshRet = base.get_AfterRefresh();
			return AfterRefreshRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterRefresh(TDataSetNotifyEvent Value)
		{
			base.set_AfterRefresh(Value);
		}

		public new event TDataSetNotifyEvent AfterRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterRefresh += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterRefresh -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnCalcFields()
		{
			TDataSetNotifyEvent OnCalcFieldsRet;
			OnCalcFieldsRet = base.get_OnCalcFields();
			return OnCalcFieldsRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCalcFields(TDataSetNotifyEvent Value)
		{
			base.set_OnCalcFields(Value);
		}

		public new event TDataSetNotifyEvent OnCalcFields
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnCalcFields += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCalcFields -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnDeleteError()
		{
			TDataSetErrorEvent OnDeleteErrorRet;
			OnDeleteErrorRet = base.get_OnDeleteError();
			return OnDeleteErrorRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDeleteError(TDataSetErrorEvent Value)
		{
			base.set_OnDeleteError(Value);
		}

		public new event TDataSetErrorEvent OnDeleteError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDeleteError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDeleteError -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnEditError()
		{
			TDataSetErrorEvent OnEditErrorRet;
			OnEditErrorRet = base.get_OnEditError();
			return OnEditErrorRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEditError(TDataSetErrorEvent Value)
		{
			base.set_OnEditError(Value);
		}

		public new event TDataSetErrorEvent OnEditError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnEditError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEditError -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnNewRecord()
		{
			TDataSetNotifyEvent OnNewRecordRet;
			OnNewRecordRet = base.get_OnNewRecord();
			return OnNewRecordRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnNewRecord(TDataSetNotifyEvent Value)
		{
			base.set_OnNewRecord(Value);
		}

		public new event TDataSetNotifyEvent OnNewRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnNewRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnNewRecord -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnPostError()
		{
			TDataSetErrorEvent OnPostErrorRet;
			OnPostErrorRet = base.get_OnPostError();
			return OnPostErrorRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnPostError(TDataSetErrorEvent Value)
		{
			base.set_OnPostError(Value);
		}

		public new event TDataSetErrorEvent OnPostError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnPostError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnPostError -= value;
			}
		}

		/// <summary>
		/// OnUpdateError is single-handler: adding a handler replaces the previous one, and
		/// removing clears it only when the same delegate is passed. Each change goes through
		/// SetOnUpdateError so the engine callback is updated.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TUpdateErrorEvent get_OnUpdateError()
		{
			TUpdateErrorEvent OnUpdateErrorRet;
			OnUpdateErrorRet = this.FOnUpdateError;
			return OnUpdateErrorRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateError(TUpdateErrorEvent UpdateEvent)
		{
			this.SetOnUpdateError(UpdateEvent);
		}

		public event TUpdateErrorEvent OnUpdateError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnUpdateError(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (this.get_OnUpdateError() == value)
				{
					this.set_OnUpdateError(null);
				}
			}
		}

		/// <summary>
		/// OnUpdateRecord is single-handler too: adding replaces, and removing clears only the
		/// matching delegate. CachedUpdateCallBack and PSUpdateRecord read this field.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TUpdateRecordEvent get_OnUpdateRecord()
		{
			TUpdateRecordEvent OnUpdateRecordRet;
			OnUpdateRecordRet = this.FOnUpdateRecord;
			return OnUpdateRecordRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateRecord(TUpdateRecordEvent Value)
		{
			this.FOnUpdateRecord = Value;
		}

		public event TUpdateRecordEvent OnUpdateRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnUpdateRecord(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (this.get_OnUpdateRecord() == value)
				{
					this.set_OnUpdateRecord(null);
				}
			}
		}

		/// <summary>
		/// Re-exposes Active with design-time attributes; behaviour is the base property's.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)0)]
		public new bool Active
		{
			get
			{
				bool ActiveRet;
				ActiveRet = base.Active;
				return ActiveRet;
			}
			set
			{
				base.Active = value;
			}
		}

		/// <summary>
		/// Assigning goes through SetCachedUpdates, which rebuilds the cursor and buffers when the
		/// dataset is open.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool CachedUpdates
		{
			get
			{
				bool CachedUpdatesRet;
				CachedUpdatesRet = this.FCachedUpdates;
				return CachedUpdatesRet;
			}
			set
			{
				this.SetCachedUpdates(value);
			}
		}

		/// <summary>
		/// Re-exposes AutoCalcFields with a default of true for the designer.
		/// </summary>
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public new bool AutoCalcFields
		{
			get
			{
				bool AutoCalcFieldsRet;
				AutoCalcFieldsRet = base.AutoCalcFields;
				return AutoCalcFieldsRet;
			}
			set
			{
				base.AutoCalcFields = value;
			}
		}

		/// <summary>
		/// When ObjectView is on, InternalOpen also fills in object type names for object fields.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)0)]
		public new bool ObjectView
		{
			get
			{
				bool ObjectViewRet;
				ObjectViewRet = base.ObjectView;
				return ObjectViewRet;
			}
			set
			{
				base.ObjectView = value;
			}
		}

		/// <summary>
		/// Forces the DBTables unit's static initialiser to run, so tables such as DataTypeMap,
		/// FldTypeMap and CBRetCode are ready before any dataset uses them.
		/// </summary>
		static TBDEDataSet()
		{
			RuntimeHelpers.RunClassConstructor(typeof(UnitDBTables).TypeHandle);
		}

		/// <summary>
		/// Block reading is allowed only with at most one record buffer, no DataSetField, and no
		/// reference or nested dataset fields.
		/// </summary>
		private static bool CanBlockRead([In] TBDEDataSet Self)
		{
			int start;
			int stop;
			int i;
			bool CanBlockReadRet;
			CanBlockReadRet = (Self.BufferCount <= 1) && (Self.DataSetField == null);
			if (CanBlockReadRet)
			{
				start = 0;
				stop = (Self.FieldCount - 1);
				i = start;
				if (stop >= i)
				{
					stop++;
					do
					{
						TFieldType fieldType = Self.Fields[i].DataType;
						if ((fieldType == TFieldType.ftReference) || (fieldType == TFieldType.ftDataSet))
						{
							CanBlockReadRet = false;
							break;
						}
						i++;
					} while (i != stop);
				}
			}
			return CanBlockReadRet;
		}

		/// <summary>
		/// Frees the block-read buffer and zeroes the pointer, so calling it twice is harmless.
		/// </summary>
		private static void FreeBlockReadBuffer([In] TBDEDataSet Self)
		{
			if (Self.FBlockReadBuf != IntPtr.Zero)
			{
				UnitDBTables.BDEBuffers.FreeHGlobal(Self.FBlockReadBuf);
				Self.FBlockReadBuf = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Answers a constraint request for one field by name. It copies imported and custom
		/// expressions, the error message and the required flag, but only when the field is
		/// required or has either expression.
		/// </summary>
		private static bool GetFieldDomainExpr([In] ref DataSources ADataSources, [In] TBDEDataSet Self)
		{
			TField Field;
			bool GetFieldDomainExprRet;
			GetFieldDomainExprRet = false;
			Field = Self.FindField(ADataSources.szSourceFldName);
			if (Field != null)
			{
				if (Field.Required || (DelphiSystem.bpe(Field.ImportedConstraint, "") != 0) || (DelphiSystem.bpe(Field.CustomConstraint, "") != 0))
				{
					ADataSources.szSQLExprImport = Field.ImportedConstraint;
					ADataSources.szSQLExprCustom = Field.CustomConstraint;
					ADataSources.szErrStrCustom = Field.ConstraintErrorMessage;
					ADataSources.szErrStrImport = Field.ConstraintErrorMessage;
					ADataSources.bRequired = (LongBool)(-(Field.Required ? 1 : 0));
					GetFieldDomainExprRet = true;
				}
			}
			return GetFieldDomainExprRet;
		}

		/// <summary>
		/// iNumElem is 1-based: request 1 returns Constraints[0].
		/// </summary>
		private static void GetTableConstraint([In] ref DataSources ADataSources, [In] TBDEDataSet Self)
		{
			TCheckConstraint Constraint;
			Constraint = Self.Constraints[ADataSources.iNumElem - 1];
			ADataSources.szSQLExprImport = Constraint.ImportedConstraint;
			ADataSources.szSQLExprCustom = Constraint.CustomConstraint;
			ADataSources.szErrStrCustom = Constraint.ErrorMessage;
			ADataSources.szErrStrImport = Constraint.ErrorMessage;
		}

		/// <summary>
		/// Supplies a field's DefaultExpression when the field exists and DelphiSystem.bpe of the
		/// expression against an empty string is nonzero.
		/// </summary>
		private static bool GetFieldDefault([In] ref DataSources ADataSources, [In] TBDEDataSet Self)
		{
			TField Field;
			bool GetFieldDefaultRet;
			GetFieldDefaultRet = false;
			Field = Self.FindField(ADataSources.szSourceFldName);
			if ((Field != null) && (DelphiSystem.bpe(Field.DefaultExpression, "") != 0))
			{
				ADataSources.szSQLExprImport = Field.DefaultExpression;
				GetFieldDefaultRet = true;
			}
			return GetFieldDefaultRet;
		}

		/// <summary>
		/// Frees field buffers, key buffers and the buffer list, then rebuilds them from fresh
		/// cursor sizes. On failure the dataset is made inactive and closed before the exception is
		/// rethrown.
		/// </summary>
		private static void ReallocateBuffers([In] TBDEDataSet Self)
		{
			Self.FreeFieldBuffers();
			Self.FreeKeyBuffers();
			Self.SetBufListSize(0);
			try
			{
				Self.InitBufferPointers(true);
				Self.SetBufListSize(Self.BufferCount + 1);
				Self.AllocKeyBuffers();
			}
			catch (Exception E)
			{
				DelphiSystem.bns = E;
				Self.SetState(TDataSetState.dsInactive);
				Self.CloseCursor();
				throw;
			}
		}

		/// <summary>
		/// Detects whether the parent moved by summing the bytes of its current bookmark. Example:
		/// bytes 01 00 02 00 give 3. A new sum, or no earlier sum, rewinds to First and records it;
		/// the same sum just resyncs in place. An empty parent gives 0.
		/// </summary>
		private static void CheckParentScroll([In] TBDEDataSet Self)
		{
			TBDEDataSet SaveParentDataSet;
			int i;
			int ParentPosition = 0;
			SaveParentDataSet = Self.FParentDataSet;
			if (!SaveParentDataSet.IsEmpty())
			{
				int x = 0;
				int stop = (SaveParentDataSet.BookmarkSize - 1);
				i = x;
				if (stop >= i)
				{
					stop++;
					do
					{
						ParentPosition += Marshal.ReadByte((SaveParentDataSet.ActiveBuffer()), (SaveParentDataSet.FBookmarkOfs + i));
						i++;
					} while (i != stop);
				}
			}
			if ((Self.FLastParentPos == 0) || ParentPosition != Self.FLastParentPos)
			{
				Self.First();
				Self.FLastParentPos = ParentPosition;
			}
			else
			{
				Self.UpdateCursorPos();
				Self.Resync(0);
			}
		}

		/// <summary>
		/// Class descriptor that pairs TBDEDataSet's type handle with the TDataSet descriptor
		/// TDataSet.tq.bgx as its parent. One shared instance is kept in bkx.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class xq : TDataSet.tq
		{
			public static xq bkx;

			public xq()
			{
				this.FInstanceTypeHandle = typeof(TBDEDataSet).TypeHandle;
				this.FClassParent = TDataSet.tq.bgx;
			}

			/// <summary>
			/// Creates the shared descriptor and makes sure TBDEDataSet's static constructor has
			/// run.
			/// </summary>
			static xq()
			{
				TBDEDataSet.xq.bkx = new xq();
				RuntimeHelpers.RunClassConstructor(typeof(TBDEDataSet).TypeHandle);
			}

			/// <summary>
			/// Constructs a new TBDEDataSet owned by AOwner, giving code that holds only the
			/// descriptor a way to create instances.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object __n44d8890f883820620ec58307Ret;
				__n44d8890f883820620ec58307Ret = new TBDEDataSet(AOwner);
				return __n44d8890f883820620ec58307Ret;
			}
		}
	}
}
