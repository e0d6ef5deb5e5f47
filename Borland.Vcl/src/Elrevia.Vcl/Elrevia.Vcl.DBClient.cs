/*
 * Connects a client dataset to a native data engine reached through the DSBase and DSCursor
 * wrappers. Filters, calculated fields and change notifications are handed to the engine as
 * callbacks. Each callback switches the dataset into a temporary state so that field reads
 * resolve, through GetActiveRecBuf, to the buffer the engine supplied. InitBufferPointers lays out
 * every record buffer as engine record, calculated fields, record info, bookmark, group indicators
 * and aggregate values, and later code reads aggregates and parent bookmarks at those offsets.
 * Data packets, properties and filter expressions cross to the engine through short-lived
 * unmanaged blocks that are freed in finally blocks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Vcl
{
	[TUnitName("Elrevia.Vcl.DBClient")]
	public partial class TCustomClientDataSet: TDataSet
	{
		
		/// <summary>
		/// One TList per entry; GetActiveAggs returns null for an index at or past Count, and
		/// ClearActiveAggs frees the inner lists before emptying this one.
		/// </summary>
		internal TList FActiveAggLists;
		
		/// <summary>
		/// One bit per field index; DoAggUpdates uses it to select aggregates whose dependent
		/// fields changed, then resets every bit.
		/// </summary>
		internal TBits FAggFieldsUpdated;
		
		internal System.Boolean FAggFieldsInit;
		
		/// <summary>
		/// Together with FAggGrpIndSize, an input to InitBufferPointers, which places these bytes
		/// at the end of each record buffer.
		/// </summary>
		internal System.Int32 FAggFieldsSize;
		
		/// <summary>
		/// Derived offsets written only by InitBufferPointers; GetAggFieldData adds FAggFieldsOfs
		/// to each aggregate's RecBufOfs.
		/// </summary>
		internal System.Int32 FAggGrpIndOfs;
		
		internal System.Int32 FAggFieldsOfs;
		
		internal System.Int32 FAggGrpIndSize;
		
		internal TAggregates FAggregates;
		
		internal System.Boolean FAggregatesActive;
		
		internal TDBBufferList FBufferManager;
		
		internal System.String FCommandText;
		
		internal System.Boolean FDisableStringTrim;
		
		/// <summary>
		/// Getters return null when this wrapper or FDSCursor is absent, so DSBase and DSCursor can
		/// be read before the engine objects exist.
		/// </summary>
		internal TDSBaseWrapper FDSBase;
		
		/// <summary>
		/// Besides the cursor, holds the expression and callback filter handles that AddExprFilter
		/// and AddFuncFilter replace.
		/// </summary>
		internal TCursorWrapper FDSCursor;
		
		internal TDataSetOptions FDSOptions;
		
		internal IDSCursor FFindCursor;
		
		/// <summary>
		/// When set, GetProviderEOF copies the end-of-data flag from this source into FProviderEOF.
		/// </summary>
		internal TCustomClientDataSet FCloneSource;
		
		internal TCustomClientDataSet FReconcileDataSet;
		
		/// <summary>
		/// Packet kept while the dataset is closed; GetData and GetDataSize fall back to it when
		/// not Active.
		/// </summary>
		internal TDataPacketWrapper FSavedPacket;
		
		/// <summary>
		/// Reused by GetDelta, which frees the previous packet before streaming a new one, so only
		/// one delta is held at a time.
		/// </summary>
		internal TDataPacketWrapper FDeltaPacket;
		
		internal TParams FParams;
		
		internal TIndexDefs FIndexDefs;
		
		/// <summary>
		/// Holds either an index name or a field list; FFieldsIndex decides which of GetIndexName
		/// and GetIndexFieldNames reports it.
		/// </summary>
		internal System.String FIndexName;
		
		internal System.String FFileName;
		
		/// <summary>
		/// Points at the engine's record only while FilterCallback runs, under the dsFilter state.
		/// </summary>
		internal System.IntPtr FFilterBuffer;
		
		internal System.Int32 FGroupingLevel;
		
		/// <summary>
		/// Parent bookmark last seen by MasterChanged; InitBufferPointers resizes it to
		/// BookmarkSize, keeping the leading bytes.
		/// </summary>
		internal System.Byte[] FLastParentBM;
		
		internal TMasterDataLink FMasterLink;
		
		internal System.Int32[] FIndexFieldMap;
		
		internal TKeyBuffer[] FKeyBuffers;
		
		internal TKeyIndex FKeyBuffer;
		
		internal System.IntPtr FNewValueBuffer;
		
		internal System.IntPtr FOldValueBuffer;
		
		internal System.IntPtr FCurValueBuffer;
		
		internal System.Int32 FIndexFieldCount;
		
		internal System.Int32 FIndexGroupingLevel;
		
		internal IAppServer FAppServer;
		
		internal System.String FProviderName;
		
		internal TCustomRemoteServer FRemoteServer;
		
		internal System.Int32 FPacketRecords;
		
		internal System.Int32 FConstDisableCount;
		
		internal System.Int32 FMaxAggGroupingLevel;
		
		/// <summary>
		/// InternalFetch walks this chain to the topmost dataset, which issues the row request.
		/// </summary>
		internal TCustomClientDataSet FParentDataSet;
		
		internal System.UInt16 FKeySize;
		
		internal System.Int32 FRecordSize;
		
		internal System.Int32 FBookmarkOfs;
		
		internal System.Int32 FRecInfoOfs;
		
		internal System.Int32 FRecBufSize;
		
		internal System.Boolean FReadOnly;
		
		internal System.Boolean FFieldsIndex;
		
		internal System.Boolean FCanModify;
		
		internal System.Boolean FInReconcileCallback;
		
		internal System.Boolean FNotifyCallback;
		
		internal pfCHANGECallBack FNotifyCallbackDelegate;
		
		internal System.Boolean FOpeningFile;
		
		internal System.Boolean FProviderEOF;
		
		internal System.Boolean FFetchOnDemand;
		
		internal System.Boolean FStoreDefs;
		
		internal System.Boolean FSavePacketOnClose;
		
		internal TReconcileErrorEvent FOnReconcileError;
		
		internal TUpdateStatusSet FStatusFilter;
		
		internal TRemoteEvent FBeforeApplyUpdates;
		
		internal TRemoteEvent FAfterApplyUpdates;
		
		internal TRemoteEvent FBeforeGetRecords;
		
		internal TRemoteEvent FAfterGetRecords;
		
		internal TRemoteEvent FBeforeRowRequest;
		
		internal TRemoteEvent FAfterRowRequest;
		
		internal TRemoteEvent FBeforeExecute;
		
		internal TRemoteEvent FAfterExecute;
		
		internal TRemoteEvent FBeforeGetParams;
		
		internal TRemoteEvent FAfterGetParams;
		
		internal TConnectionBroker FConnectionBroker;

		/// <summary>
		/// Replaces the expression filter. Any existing filter is dropped first, so a null or empty
		/// Expr leaves no expression filter. Otherwise the parser output is copied into an
		/// unmanaged block for AddFilter, and the new handle is written directly into
		/// FDSCursor.FExprFilter.
		/// </summary>
		internal void AddExprFilter([In] System.String Expr, TFilterOptions Options)
		{
			// ExprFilter reads zero while FDSCursor is null, so DropFilter is reached only when a
			// wrapper already exists.
			if (ExprFilter != System.IntPtr.Zero) DSCursor.DropFilter(ExprFilter);
			if (FDSCursor == null) FDSCursor = new TCursorWrapper();
			if (Expr != null && Expr.Length > 0)
			{
				TExprParser parser = new TExprParser(this, Expr, Options, TParserOptions.poExtSyntax, "", null, Elrevia.Vcl.Units.DSIntf.FieldTypeMap);
				try
				{
					CheckProviderEOF();
					System.IntPtr ptr = Marshal.AllocHGlobal(parser.DataSize);
					try
					{
						Marshal.Copy(parser.FilterData, 0, ptr, parser.DataSize);
						Check(DSCursor.AddFilter(ptr, (System.UInt32) parser.DataSize, ref FDSCursor.FExprFilter));
					}
					finally
					{
						// Released whether AddFilter succeeds or throws.
						Marshal.FreeHGlobal(ptr);
					}
				}
				finally
				{
					parser.Free();
				}
			}
		}

		/// <summary>
		/// Registers FilterCallback with the engine, after dropping any earlier callback filter;
		/// the returned handle lands in FFuncFilter.
		/// </summary>
		internal void AddFuncFilter()
		{
			if (FuncFilter != System.IntPtr.Zero) DSCursor.DropFilter(FuncFilter);
			CheckProviderEOF();
			if (FDSCursor == null) FDSCursor = new TCursorWrapper();
			Check(DSCursor.AddFilterCallBack((System.UInt32) 0, new pfDSFilter(FilterCallback), ref FDSCursor.FFuncFilter));
		}

		/// <summary>
		/// Engine callback that computes the calculated fields of RecBuf under the dsInternalCalc
		/// state. The previous state is restored in finally. Exceptions are caught and ExceptObject
		/// is set then cleared, so none propagate into the engine, and the method returns 0 in
		/// every case.
		/// </summary>
		internal System.UInt16 CalcFieldsCallBack(System.Int32 ClientData, System.IntPtr RecBuf)
		{
			try
			{
				TDataSetState _w = SetTempState(TDataSetState.dsInternalCalc);
				try
				{
					CalculateFields(RecBuf);
				}
				finally
				{
					RestoreState(_w);
				}
			}
			catch (System.Exception e)
			{
				System.Object E = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
				Elrevia.Delphi.Units.System.ExceptObject = E;
				Elrevia.Delphi.Units.System.ExceptObject = null;
			}
			System.UInt16 Result = 0;
			return Result;
		}

		/// <summary>
		/// For every field, reads three optional engine parameters by field number: ORIGIN sets
		/// Origin, PROVFLAGS sets ProviderFlags after masking with BitSet, and FIELDPROPS holds a
		/// byte array of streamed properties read onto the field. A null or clear variant leaves
		/// that property untouched. Object fields are checked first.
		/// </summary>
		internal void CheckFieldProps()
		{
			System.Object PropValue = null;
			TGrPropertyReader Reader = null;
			System.Int32 i = 0;
			// One stream serves every field; it is cleared after each property read and freed once
			// at the end.
			TMemoryStream PropStream = new TMemoryStream();
			try
			{
				for (i = 0; i < FieldCount; i++)
				{
					if (((object) Fields[i]) is TObjectField) CheckObjectField(this, (object) Fields[i] as TObjectField);
					PropValue = InternalGetOptionalParam("ORIGIN", Fields[i].FieldNo);
					if (!Elrevia.Vcl.Units.Variants.VarIsNull(PropValue) && !Elrevia.Vcl.Units.Variants.VarIsClear(PropValue)) Fields[i].Origin = Elrevia.Vcl.Units.Variants.VarToStr(PropValue);
					PropValue = InternalGetOptionalParam("PROVFLAGS", Fields[i].FieldNo);
					if (!Elrevia.Vcl.Units.Variants.VarIsNull(PropValue) && !Elrevia.Vcl.Units.Variants.VarIsClear(PropValue))
					{
						System.Int32 f = System.Convert.ToInt32(PropValue);
						Fields[i].ProviderFlags = (TProviderFlags) (System.Byte) Elrevia.Delphi.Units.System.BitSet((System.UInt32) f, 1, 0, 4, 0);
					}
					PropValue = InternalGetOptionalParam("FIELDPROPS", Fields[i].FieldNo);
					if (!Elrevia.Vcl.Units.Variants.VarIsNull(PropValue) && !Elrevia.Vcl.Units.Variants.VarIsClear(PropValue) && Elrevia.Vcl.Units.Variants.VarIsArray(PropValue))
					{
						// The stream is sized to the array, filled, then rewound so the reader
						// starts at byte 0.
						PropStream.Size = (System.Byte[]) PropValue == null ? 0 : ((System.Byte[]) PropValue).Length;
						PropStream.Position = 0;
						PropStream.Write((System.Byte[]) PropValue, (System.Int32) PropStream.Size);
						PropStream.Position = 0;
						PropValue = Elrevia.Vcl.Units.Variants.Null();
						Reader = new TGrPropertyReader(PropStream, 1024);
						try
						{
							Reader.ReadListBegin();
							while (!Reader.EndOfList()) Reader.ReadProperty(Fields[i]);
						}
						finally
						{
							PropStream.Clear();
							Reader.Free();
						}
					}
				}
			}
			finally
			{
				PropStream.Free();
			}
		}

		/// <summary>
		/// Acts only when the master link is active and names fields: builds the key range from
		/// them, applies it to the cursor, then checks detail records when FetchOnDemand is set.
		/// </summary>
		internal void CheckMasterRange()
		{
			if (FMasterLink.Active && FMasterLink.Fields.Count > 0)
			{
				SetLinkRanges(FMasterLink.Fields);
				SetCursorRange();
				if (FetchOnDemand) CheckDetailRecords();
			}
		}

		/// <summary>
		/// Frees each non-null inner list, then empties the outer list.
		/// </summary>
		internal void ClearActiveAggs()
		{
			if (FActiveAggLists != null)
			{
				for (System.Int32 i = 0; i < FActiveAggLists.Count; i++)
				{
					if (FActiveAggLists[i] != null) (FActiveAggLists[i] as TList).Free();
				}
			}
			FActiveAggLists.Clear();
		}

		internal void ClearSavedPacket()
		{
			if (FSavedPacket != null) Elrevia.Vcl.Units.DSIntf.FreeDataPacket(ref FSavedPacket.FPacket);
		}

		/// <summary>
		/// Drops engine aggregate handles when a cursor exists. Handles and InUse are reset even
		/// without a cursor, so a later open starts from zero. The TAggregate objects attached to
		/// aggregate fields are freed and FAggFieldsInit is cleared.
		/// </summary>
		internal void CloseAggs()
		{
			for (System.Int32 i = 0; i < FAggregates.Count; i++)
			{
				if (FAggregates[i].AggHandle != 0 && DSCursor != null) DSCursor.DropAggregate(FAggregates[i].AggHandle);
				FAggregates[i].AggHandle = 0;
				FAggregates[i].FInUse = false;
			}
			for (System.Int32 i = 0; i < AggFields.Count; i++)
			{
				TAggregateField f = (TAggregateField) (System.Object) AggFields[i];
				if (f.Handle != null)
				{
					(f.Handle as TAggregate).Free();
					f.Handle = null;
				}
			}
			FAggFieldsInit = false;
		}

		/// <summary>
		/// Creates the engine object by class and interface id; the as cast leaves null if the
		/// returned object does not implement IDSBase.
		/// </summary>
		internal IDSBase CreateDSBase()
		{
			IDSBase Result = null;
			System.Guid ClassID = new System.Guid(Elrevia.Vcl.Units.DSIntf.CLSID_DSBase);
			System.Guid IID = new System.Guid("9E8D2FA2-591C-11D0-BF52-0020AF32BD64");
			System.Object Res;
			Elrevia.Vcl.Units.DSIntf.CreateDbClientObject(ClassID, IID, out Res);
			Result = Res as IDSBase;
			return Result;
		}

		/// <summary>
		/// With a source cursor the new cursor clones its position and view; without one it is
		/// initialised on this dataset's DSBase. A failing status raises through Check.
		/// </summary>
		internal IDSCursor CreateDSCursor(IDSCursor SourceCursor)
		{
			IDSCursor Result = null;
			System.Guid ClassID = new System.Guid(Elrevia.Vcl.Units.DSIntf.CLSID_DSCursor);
			System.Guid IID = new System.Guid("9E8D2FA4-591C-11D0-BF52-0020AF32BD64");
			System.Object Res;
			Elrevia.Vcl.Units.DSIntf.CreateDbClientObject(ClassID, IID, out Res);
			Result = Res as IDSCursor;
			if (SourceCursor != null) Check(Result.CloneCursor(SourceCursor));
			else Check(Result.InitCursor(DSBase));
			return Result;
		}

		/// <summary>
		/// Fills an engine field descriptor. Wide strings get a fixed type code instead of a
		/// FieldTypeMap entry, and their iUnits1 is doubled (Size 20 gives 40). For BCD types a
		/// Precision of 10 stays 10, while 0 or 40 becomes 32, and iUnits2 carries Size. Types
		/// outside the switch keep whatever units the descriptor already held.
		/// </summary>
		internal void EncodeFieldDesc(ref DSFLDDesc FieldDesc, [In] System.String Name, TFieldType DataType, System.Int32 Size, System.Int32 Precision, System.Boolean Calculated, TFieldAttributes Attributes)
		{
			FieldDesc.szName = Name;
			if (DataType == TFieldType.ftWideString) FieldDesc.iFldType = 4103;
			else FieldDesc.iFldType = Elrevia.Vcl.Units.DSIntf.FieldTypeMap[(System.Int32) (System.Byte) DataType];
			FieldDesc.iFldSubType = Elrevia.Vcl.Units.DSIntf.FldSubTypeMap[(System.Int32) (System.Byte) DataType];
			FieldDesc.bCalculated = (Elrevia.Delphi.LongBool) (Calculated ? -1 : 0);
			FieldDesc.iFldAttr = (System.Byte) Attributes;
			switch (DataType)
			{
				
				case TFieldType.ftString: case TFieldType.ftBytes: case TFieldType.ftVarBytes: case TFieldType.ftBlob: case TFieldType.ftMemo: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftParadoxOle: case TFieldType.ftDBaseOle: case TFieldType.ftTypedBinary: case TFieldType.ftFixedChar: case TFieldType.ftADT: case TFieldType.ftArray: case TFieldType.ftDataSet: case TFieldType.ftOraBlob: case TFieldType.ftOraClob: case TFieldType.ftGuid: 
				FieldDesc.iUnits1 = Size;
				break;

				case TFieldType.ftWideString: 
				FieldDesc.iUnits1 = Size << 1;
				break;

				case TFieldType.ftBCD: case TFieldType.ftFMTBcd: 
				if (Precision > 0 && Precision <= 32) FieldDesc.iUnits1 = Precision;
				else FieldDesc.iUnits1 = 32;
				FieldDesc.iUnits2 = Size;
				break;

				default:
				
				break;

			}
		}

		/// <summary>
		/// Fills an engine index descriptor, appending key fields from the iFields count already
		/// present, up to 16. Per-field flags come from ixDescending and ixCaseInsensitive only
		/// when no explicit list is given. Otherwise only the listed fields are flagged: Fields
		/// "A;B" with DescFields "B" gives bDescending 0,1. ExtractFieldName advances the 1-based i
		/// past each name.
		/// </summary>
		internal void EncodeIndexDesc(ref DSIDXDesc IndexDesc, [In] System.String Name, [In] System.String Fields, [In] System.String DescFields, [In] System.String CaseInsFields, TIndexOptions Options)
		{
			IndexDesc.szName = Name;
			IndexDesc.bUnique = (Elrevia.Delphi.LongBool) (((Options & TIndexOptions.ixUnique) != 0) ? -1 : 0);
			Elrevia.Delphi.LongBool Descending = (Elrevia.Delphi.LongBool) (((Options & TIndexOptions.ixDescending) != 0 && (DescFields == null || DescFields.Length == 0)) ? -1 : 0);
			Elrevia.Delphi.LongBool CaseInsensitive = (Elrevia.Delphi.LongBool) (((Options & TIndexOptions.ixCaseInsensitive) != 0 && (CaseInsFields == null || CaseInsFields.Length == 0)) ? -1 : 0);
			System.Int32 i = 1;
			while (i <= (Fields == null ? 0 : Fields.Length) && IndexDesc.iFields < 16)
			{
				IndexDesc.iKeyFields[IndexDesc.iFields] = FieldDefList.FieldByName(Elrevia.Vcl.Units.Db.ExtractFieldName(Fields, ref i)).FieldNo;
				IndexDesc.bDescending[IndexDesc.iFields] = (System.Int32) Descending;
				IndexDesc.bCaseInsensitive[IndexDesc.iFields] = (System.Int32) CaseInsensitive;
				IndexDesc.iFields = IndexDesc.iFields + 1;
			}
			i = 1;
			while (i <= (DescFields == null ? 0 : DescFields.Length))
			{
				IndexDesc.bDescending[IndexOfKeyField(ref IndexDesc, this, Elrevia.Vcl.Units.Db.ExtractFieldName(DescFields, ref i))] = 1;
			}
			i = 1;
			while (i <= (CaseInsFields == null ? 0 : CaseInsFields.Length))
			{
				IndexDesc.bCaseInsensitive[IndexOfKeyField(ref IndexDesc, this, Elrevia.Vcl.Units.Db.ExtractFieldName(CaseInsFields, ref i))] = 1;
			}
		}

		/// <summary>
		/// Engine callback run for each candidate record. Under dsFilter, GetActiveRecBuf returns
		/// FFilterBuffer, so field reads in OnFilterRecord see RecBuf. Accept starts true. If the
		/// handler throws, the application exception handler runs when assigned and Accept keeps
		/// its value at that point. The result is -1 for accept and 0 for reject.
		/// </summary>
		internal Elrevia.Delphi.LongBool FilterCallback(System.Int32 ClientData, System.IntPtr RecBuf)
		{
			TDataSetState _w = SetTempState(TDataSetState.dsFilter);
			FFilterBuffer = RecBuf;
			bool Accept = default(bool);
			try
			{
				Accept = true;
				OnFilterRecord(this, ref Accept);
			}
			catch (System.Exception e)
			{
				System.Object E = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
				Elrevia.Delphi.Units.System.ExceptObject = E;
				if (Elrevia.Vcl.Units.Classes.ApplicationHandleException != null) Elrevia.Vcl.Units.Classes.ApplicationHandleException(this);
				Elrevia.Delphi.Units.System.ExceptObject = null;
			}
			RestoreState(_w);
			Elrevia.Delphi.LongBool Result = (Elrevia.Delphi.LongBool) (Accept ? -1 : 0);
			return Result;
		}

		/// <summary>
		/// With IsUpdate false, fires every active, in-use aggregate that has an OnUpdate handler.
		/// With true, it fires only those whose dependent fields are flagged in FAggFieldsUpdated.
		/// Afterwards all flags are cleared for the next edit.
		/// </summary>
		internal void DoAggUpdates(System.Boolean IsUpdate)
		{
			for (System.Int32 i = 0; i < FAggregates.Count; i++)
			{
				TAggregate Agg = FAggregates[i];
				if (Agg.OnUpdate != null && Agg.Active && Agg.InUse)
				{
					if (!IsUpdate || AnyFieldUpdated(FAggFieldsUpdated, Agg.DependentFields))
					{
						Agg.OnUpdate(Agg);
					}
				}
			}
			for (System.Int32 i = 0; i < FAggFieldsUpdated.Size; i++)
			{
				FAggFieldsUpdated[i] = false;
			}
		}

		internal TList GetActiveAggs(System.Int32 Index)
		{
			TList Result = null;
			if (Index < FActiveAggLists.Count) Result = FActiveAggLists[Index] as TList;
			else Result = null;
			return Result;
		}

		/// <summary>
		/// Maps the current state to the buffer field reads should use; the result is false when
		/// that buffer is zero. Browse mode on an empty dataset, dsInactive and unlisted states all
		/// give false. dsOldValue uses the cached buffer when set, otherwise GetOldValueBuffer.
		/// </summary>
		internal System.Boolean GetActiveRecBuf(ref System.IntPtr RecBuf)
		{
			switch (State)
			{
				
				case TDataSetState.dsBrowse: case TDataSetState.dsBlockRead: 
				if (IsEmpty()) RecBuf = System.IntPtr.Zero;
				else RecBuf = ActiveBuffer();
				break;

				case TDataSetState.dsEdit: case TDataSetState.dsInsert: 
				RecBuf = ActiveBuffer();
				break;

				case TDataSetState.dsSetKey: 
				RecBuf = FKeyBuffers[(System.Int32) FKeyBuffer].Data;
				break;

				case TDataSetState.dsCalcFields: case TDataSetState.dsInternalCalc: 
				RecBuf = CalcBuffer;
				break;

				case TDataSetState.dsFilter: 
				RecBuf = FFilterBuffer;
				break;

				case TDataSetState.dsNewValue: 
				RecBuf = FNewValueBuffer;
				break;

				case TDataSetState.dsOldValue: 
				if (FOldValueBuffer != System.IntPtr.Zero) RecBuf = FOldValueBuffer;
				else RecBuf = GetOldValueBuffer(this);
				break;

				case TDataSetState.dsCurValue: 
				RecBuf = FCurValueBuffer;
				break;

				case TDataSetState.dsInactive: 
				RecBuf = System.IntPtr.Zero;
				break;

				default:
				RecBuf = System.IntPtr.Zero;
				break;

			}
			System.Boolean Result = RecBuf != System.IntPtr.Zero;
			return Result;
		}

		/// <summary>
		/// For each aggregate field whose aggregate is in use, the slot at Buffer + FAggFieldsOfs +
		/// RecBufOfs holds a flag byte, and the engine writes the value from the next byte on. The
		/// flag is 0 only when the aggregate is active, the call returns status 0 and HasData is
		/// zero. Any other outcome writes 1.
		/// </summary>
		internal void GetAggFieldData(System.IntPtr Buffer)
		{
			Elrevia.Delphi.LongBool HasData = default(Elrevia.Delphi.LongBool);
			for (System.Int32 i = 0; i < AggFields.Count; i++)
			{
				TAggregate Agg = (AggFields[i] as TAggregateField).Handle as TAggregate;
				if (Agg != null && Agg.InUse)
				{
					System.IntPtr Data = (System.IntPtr) (Buffer.ToInt32() + FAggFieldsOfs + Agg.RecBufOfs);
					if (Agg.InUse && Agg.Active && DSCursor.GetAggregateValue(Agg.AggHandle, (System.IntPtr) (Data.ToInt32() + 1), ref HasData) == 0 && (System.Int32) HasData == 0)
					{
						Marshal.WriteByte(Data, (System.Byte) 0);
					}
					else
					{
						Marshal.WriteByte(Data, (System.Byte) 1);
					}
				}
			}
		}

		/// <summary>
		/// The engine writes the change count into a 4-byte unmanaged block; a closed dataset
		/// reports 0 without calling the engine.
		/// </summary>
		internal System.Int32 GetChangeCount()
		{
			System.Int32 Result = 0;
			if (Active)
			{
				System.IntPtr Buf = Marshal.AllocHGlobal(4);
				try
				{
					Check(DSBase.GetProp(DSProp.dspropNOOFCHANGES, Buf));
					Result = Marshal.ReadInt32(Buf);
				}
				finally
				{
					Marshal.FreeHGlobal(Buf);
				}
			}
			else Result = 0;
			return Result;
		}

		/// <summary>
		/// An active dataset is checked for browse mode, its XML stream mode property is set to 0,
		/// and the whole dataset is streamed. A closed one uses the saved packet. With neither, a
		/// zero pointer is converted.
		/// </summary>
		[return: OleVariant]
		internal System.Object GetData()
		{
			System.Object Result = null;
			System.IntPtr Packet = System.IntPtr.Zero;
			if (Active)
			{
				CheckBrowseMode();
				DSBase.SetProp(DSProp.dspropXML_STREAMMODE, (System.UInt32) 0);
				Check(this.DSBase.StreamDS(out Packet));
			}
			else if (FSavedPacket != null) Packet = FSavedPacket.FPacket;
			else Packet = System.IntPtr.Zero;
			Elrevia.Vcl.Units.DSIntf.DataPacketToVariant(Packet, ref Result);
			return Result;
		}

		/// <summary>
		/// Returns -1 for a nested dataset, where DataSetField is set. An active dataset is saved
		/// to a binary packet only to measure it, and that packet is released again. A closed one
		/// measures FSavedPacket, or reports 0 without it.
		/// </summary>
		internal System.Int32 GetDataSize()
		{
			System.Int32 Result = 0;
			if (DataSetField != null) Result = -1;
			else if (Active)
			{
				SaveDataPacket(TDataPacketFormat.dfBinary);
				if (FSavedPacket != null && this.FSavedPacket.FPacket != System.IntPtr.Zero) Result = Elrevia.Vcl.Units.DSIntf.DataPacketSize(FSavedPacket.FPacket);
				else Result = 0;
				ClearSavedPacket();
			}
			else if (FSavedPacket != null && this.FSavedPacket.FPacket != System.IntPtr.Zero) Result = Elrevia.Vcl.Units.DSIntf.DataPacketSize(FSavedPacket.FPacket);
			else Result = 0;
			return Result;
		}

		/// <summary>
		/// Requires browse mode; the engine delta is streamed into FDeltaPacket, which is created
		/// on first use and otherwise freed before refilling.
		/// </summary>
		[return: OleVariant]
		internal System.Object GetDelta()
		{
			System.Object Result = null;
			IDSBase Delta;
			CheckBrowseMode();
			Check(DSBase.GetDelta(out Delta));
			if (FDeltaPacket != null) Elrevia.Vcl.Units.DSIntf.FreeDataPacket(ref FDeltaPacket.FPacket);
			else FDeltaPacket = new TDataPacketWrapper();
			Check(Delta.StreamDS(out FDeltaPacket.FPacket));
			Elrevia.Vcl.Units.DSIntf.DataPacketToVariant(FDeltaPacket.FPacket, ref Result);
			return Result;
		}

		internal IDSBase GetDSBase()
		{
			IDSBase Result = null;
			if (FDSBase != null) Result = FDSBase.FDSBase;
			else Result = null;
			return Result;
		}

		internal IDSCursor GetDSCursor()
		{
			IDSCursor Result = null;
			if (FDSCursor != null) Result = FDSCursor.FCursor;
			else Result = null;
			return Result;
		}

		internal System.IntPtr GetExprFilter()
		{
			System.IntPtr Result = System.IntPtr.Zero;
			if (FDSCursor != null) Result = FDSCursor.FExprFilter;
			else Result = System.IntPtr.Zero;
			return Result;
		}

		internal System.IntPtr GetFuncFilter()
		{
			System.IntPtr Result = System.IntPtr.Zero;
			if (FDSCursor != null) Result = FDSCursor.FFuncFilter;
			else Result = System.IntPtr.Zero;
			return Result;
		}

		internal TIndexDefs GetIndexDefs()
		{
			TIndexDefs Result;
			if (FIndexDefs == null) FIndexDefs = new TIndexDefs(this);
			Result = FIndexDefs;
			return Result;
		}

		/// <summary>
		/// Returns FIndexName only when it holds a field list; GetIndexName below is the mirror
		/// case, so one of the two always reports an empty string.
		/// </summary>
		internal System.String GetIndexFieldNames()
		{
			System.String Result;
			if (FFieldsIndex) Result = FIndexName;
			else Result = "";
			return Result;
		}

		internal System.String GetIndexName()
		{
			System.String Result;
			if (!FFieldsIndex) Result = FIndexName;
			else Result = "";
			return Result;
		}

		/// <summary>
		/// Any nonzero 4-byte value from the engine means change logging is on.
		/// </summary>
		internal System.Boolean GetLogChanges()
		{
			CheckBrowseMode();
			System.Boolean Result;
			System.IntPtr ptr = Marshal.AllocHGlobal(4);
			try
			{
				Check(DSBase.GetProp(DSProp.dspropLOGCHANGES, ptr));
				Result = Marshal.ReadInt32(ptr) != 0;
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return Result;
		}

		internal System.String GetMasterFields()
		{
			System.String Result = FMasterLink.FieldNames;
			return Result;
		}

		/// <summary>
		/// A clone reads its source's flag and caches it locally, so both report the same
		/// end-of-data state.
		/// </summary>
		internal System.Boolean GetProviderEOF()
		{
			if (FCloneSource != null) FProviderEOF = FCloneSource.ProviderEOF;
			System.Boolean Result = FProviderEOF;
			return Result;
		}

		/// <summary>
		/// Reads the engine's 4-byte save point value after ensuring browse mode.
		/// </summary>
		internal System.Int32 GetSavePoint()
		{
			CheckBrowseMode();
			System.Int32 Result;
			System.IntPtr ptr = Marshal.AllocHGlobal(4);
			try
			{
				DSBase.GetProp(DSProp.dspropGETSAVEPOINT, ptr);
				Result = Marshal.ReadInt32(ptr);
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return Result;
		}

		internal System.Boolean GetHasAppServer()
		{
			System.Boolean Result = FAppServer != null;
			return Result;
		}

		/// <summary>
		/// Computes record buffer offsets. Example: RecordSize 100 and CalcFieldsSize 8 put record
		/// info at 108, the bookmark after sizeof(TRecInfo), then group indicators, then
		/// aggregates, and FRecBufSize is the end. With GetProps false, the stored record and
		/// bookmark sizes are reused, so only the offsets are recomputed.
		/// </summary>
		internal unsafe void InitBufferPointers(System.Boolean GetProps)
		{
			DSProps dSProps = new DSProps();
			dSProps.__Initialize__();
			if (GetProps)
			{
				Check(DSCursor.GetCursorProps(ref dSProps));
				BookmarkSize = dSProps.iBookMarkSize;
				System.Byte[] NewBM = new System.Byte[System.Math.Max(BookmarkSize, 0)];
				if (FLastParentBM != null) System.Array.Copy(FLastParentBM, NewBM, System.Math.Min(FLastParentBM.Length, NewBM.Length));
				FLastParentBM = NewBM;
				FRecordSize = dSProps.iRecBufSize;
			}
			FRecInfoOfs = FRecordSize + (System.Int32) CalcFieldsSize;
			FBookmarkOfs = FRecInfoOfs + sizeof(TRecInfo);
			FAggGrpIndOfs = FBookmarkOfs + (System.Int32) BookmarkSize;
			FAggFieldsOfs = FAggGrpIndOfs + FAggGrpIndSize;
			FRecBufSize = FAggFieldsOfs + FAggFieldsSize;
		}

		/// <summary>
		/// Converts the engine's subgroup state at Level into position flags. Status 0 and the two
		/// other accepted codes map the state, and FIRSTLAST sets both gbFirst and gbLast. Any
		/// other status returns an empty set.
		/// </summary>
		internal TGroupPosInds InternalGetGroupState(System.Int32 Level)
		{
			TGroupPosInds Result = 0;
			GROUPSTATE GroupState = GROUPSTATE.grSTATEMIDDLE;
			System.UInt16 status_ = DSCursor.GetSubGroupState((System.UInt32) Level, ref GroupState);
			if (status_ == 0 || status_ == 8705 || status_ == 8706)
			{
				switch (GroupState)
				{
					
					case GROUPSTATE.grSTATEMIDDLE: 
					Result = TGroupPosInds.gbMiddle;
					break;

					case GROUPSTATE.grSTATEFIRST: 
					Result = TGroupPosInds.gbFirst;
					break;

					case GROUPSTATE.grSTATELAST: 
					Result = TGroupPosInds.gbLast;
					break;

					case GROUPSTATE.grSTATEFIRSTLAST: 
					Result = TGroupPosInds.gbFirst | TGroupPosInds.gbLast;
					break;

					default:
					
					break;

				}
			}
			else Result = 0;
			return Result;
		}

		/// <summary>
		/// Builds a row request packet for the current record from the foRecord, foBlobs and
		/// foDetails flags. The request goes to the topmost parent dataset, and the record is
		/// refreshed from the returned packet. When still active, the engine copy goes into the
		/// active buffer. A dataset change event fires only when Options is exactly foDetails.
		/// </summary>
		internal void InternalFetch(TFetchOptions Options)
		{
			if (DSCursor == null) CheckActive();
			UpdateCursorPos();
			TDataPacketWrapper Row = new TDataPacketWrapper();
			Check(DSCursor.GetRowRequestPacket((Elrevia.Delphi.LongBool) (((Options & TFetchOptions.foRecord) != 0) ? -1 : 0), (Elrevia.Delphi.LongBool) (((Options & TFetchOptions.foBlobs) != 0) ? -1 : 0), (Elrevia.Delphi.LongBool) (((Options & TFetchOptions.foDetails) != 0) ? -1 : 0), (Elrevia.Delphi.LongBool) (-1), out Row.FPacket));
			System.Object Packet = null;
			Elrevia.Vcl.Units.DSIntf.DataPacketToVariant(Row.FPacket, ref Packet);
			TCustomClientDataSet Owner;
			for (Owner = this; Owner.FParentDataSet != null; Owner = Owner.FParentDataSet) { }
			Packet = Owner.DoRowRequest(Packet, (System.Byte) Options);
			// Realigns the engine cursor with the active record again before RefreshRecord, since
			// DoRowRequest ran code outside this dataset.
			UpdateCursorPos();
			Check(DSCursor.RefreshRecord(Elrevia.Vcl.Units.DSIntf.VarToDataPacket(Packet)));
			if (Active)
			{
				DSCursor.GetCurrentRecord(ActiveBuffer());
				if (Options == TFetchOptions.foDetails) DataEvent(TDataEvent.deDataSetChange, 0);
			}
		}

		/// <summary>
		/// Handles three cases. A linked master reapplies the key range. A nested dataset whose
		/// parent is inserting moves to First. Otherwise the parent's current bookmark, read at its
		/// FBookmarkOfs, is compared with FLastParentBM. On a change, details are fetched when on
		/// demand, the cursor moves to First and the new bookmark is stored; on no change, the view
		/// is resynced in place.
		/// </summary>
		internal void MasterChanged(System.Object Sender)
		{
			CheckBrowseMode();
			System.Byte[] bm = null;
			if (DataSetField == null)
			{
				SetLinkRanges(FMasterLink.Fields);
				ApplyRange();
				if (FetchOnDemand) CheckDetailRecords();
			}
			else if (FParentDataSet.State == TDataSetState.dsInsert) First();
			else
			{
				bm = new System.Byte[System.Math.Max(FParentDataSet.BookmarkSize, 0)];
				System.IntPtr Buffer = FParentDataSet.ActiveBuffer();
				Marshal.Copy((System.IntPtr) (Buffer.ToInt32() + FParentDataSet.FBookmarkOfs), bm, 0, FParentDataSet.BookmarkSize);
				if (!Elrevia.Vcl.Units.DBClient.SameBookmarkBits(FLastParentBM, bm))
				{
					if (FetchOnDemand) CheckDetailRecords();
					First();
					System.Byte[] LastBM = new System.Byte[System.Math.Max(FParentDataSet.BookmarkSize, 0)];
					if (FLastParentBM != null) System.Array.Copy(FLastParentBM, LastBM, System.Math.Min(FLastParentBM.Length, LastBM.Length));
					FLastParentBM = LastBM;
					System.IntPtr Buffer2 = FParentDataSet.ActiveBuffer();
					Marshal.Copy((System.IntPtr) (Buffer2.ToInt32() + FParentDataSet.FBookmarkOfs), FLastParentBM, 0, FParentDataSet.BookmarkSize);
				}
				else
				{
					UpdateCursorPos();
					Resync(0);
				}
			}
		}

		internal void MasterDisabled(System.Object Sender)
		{
			CancelRange();
		}

		/// <summary>
		/// Engine change notification: refreshes the view only in browse mode. Exceptions are
		/// caught and cleared so none return to the engine.
		/// </summary>
		internal void NotifyCallback(System.Int32 ClientData)
		{
			try
			{
				if (State == TDataSetState.dsBrowse)
				{
					UpdateCursorPos();
					Resync(0);
					UpdateCursorPos();
				}
			}
			catch (System.Exception e)
			{
				System.Object E = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
				Elrevia.Delphi.Units.System.ExceptObject = E;
				Elrevia.Delphi.Units.System.ExceptObject = null;
			}
		}

		internal void ReadData(TStream Stream)
		{
			ReadDataPacket(Stream, true);
		}
	}
}
