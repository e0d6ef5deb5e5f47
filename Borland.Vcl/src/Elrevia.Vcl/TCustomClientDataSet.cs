/*
 * Part of a client dataset that keeps its records in a native store reached through DSBase and
 * DSCursor and fills it from an application server in packets. Every native status passes through
 * Check, which turns a nonzero value into an EDBClient carrying the store's message. GetRecord,
 * FindRecord and CheckProviderEOF pull further packets through FetchMoreData, which passes them to
 * AddDataPacket and updates ProviderEOF. Record buffers hold FRecordSize bytes of record data
 * followed by calculated fields, with a TRecInfo at FRecInfoOfs and a bookmark at FBookmarkOfs.
 * AllocKeyBuffers must run before InitKeyBuffer or the key getters use FKeyBuffers, and
 * FreeKeyBuffers releases them.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// OwnerData is passed by reference through the before hook, the server call and the after
		/// hook, so handlers can hand state to each other. Params returns from AS_Execute with
		/// output values, which are then unpacked into this.Params.
		/// </summary>
		protected internal virtual void DoExecute([OleVariant] object Params)
		{
			object OwnerData = null;
			
			DoBeforeExecute(ref OwnerData);
			AppServer.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
			Elrevia.Vcl.Units.DBClient.UnpackParams(Params, this.Params);
			DoAfterExecute(ref OwnerData);
		}
		/// <summary>
		/// Installs an expression filter when Filter is nonempty and a function filter when
		/// OnFilterRecord is assigned; both can be active at once. DeactivateFilters drops them
		/// again.
		/// </summary>
		protected internal void ActivateFilters()
		{
			if (!String.IsNullOrEmpty(Filter))
			{
				AddExprFilter(Filter, FilterOptions);
			}
			if (get_OnFilterRecord() != null)
			{
				AddFuncFilter();
			}
		}
		/// <summary>
		/// HitEOF is passed to the store as a LongBool of -1 or 0; a failing append raises through
		/// Check.
		/// </summary>
		protected internal virtual void AddDataPacket([In] IntPtr Data, bool HitEOF)
		{
			Check(DSBase.AppendData(Data, (LongBool)(HitEOF ? -1 : 0)));
		}
		/// <summary>
		/// Reads the descriptor at DescNo, advances DescNo past it and appends at most one
		/// TFieldDef to FieldDefs. It calls itself for ADT and array children, and those calls
		/// share DescNo and FieldID, so one pass over FieldDescs builds the whole tree.
		/// </summary>
		protected internal void AddFieldDesc(DSFLDDesc[] FieldDescs, ref int DescNo, ref int FieldID, TFieldDefs FieldDefs)
		{
			TFieldDef FieldDef = default;
			int Size = 0;
			TFieldType FieldType;
			string Name;
			int Prec;
			int Scale;
			object AltName;
			DSFLDDesc FldDesc = FieldDescs[DescNo];
			DescNo++;
			// With attribute bit 8 set, no definition is made, but a field number is still used up
			// so that later FieldNo values stay aligned.
			if ((FldDesc.iFldAttr & 8) != 0)
			{
				FieldID++;
			}
			else
			{
				Name = Elrevia.Vcl.Units.SysUtils.TrimRight(FldDesc.szName);
				// A name exactly 31 characters long is replaced by the optional FIELDNAME
				// parameter for this field ID, when that parameter is neither null nor clear.
				if (Name?.Length == 31)
				{
					AltName = InternalGetOptionalParam("FIELDNAME", FieldID);
					if (!Elrevia.Vcl.Units.Variants.VarIsNull(AltName) && !Elrevia.Vcl.Units.Variants.VarIsClear(AltName))
					{
						Name = Elrevia.Vcl.Units.Variants.VarToStr(AltName);
					}
				}
				{
					// While the name is taken, it is cut back to its first length and given a
					// numbered suffix. If "Amount" exists it becomes "Amount_1"; if that exists
					// too, it is cut to "Amount" and becomes "Amount_2".
					int NameLength = Name?.Length ?? 0 ;
					for (int DupNo = 0; FieldDefs.IndexOf(Name) >= 0; )
					{
						DupNo++;
						if (Name == null) 
						{
							Name = String.Empty;
						}
						if (NameLength > Name.Length)
						{
							Name = Name.PadRight(NameLength);
						}
						else
						{
							Name = Name.Substring(0, NameLength);
						}
						Name = Elrevia.Vcl.Units.SysUtils.Format("%s_%d", new object[] { Name, DupNo });
					}
				}
				// Native types below 26 map through DataTypeMap and 4103 maps to a wide string.
				// Any other type stays ftUnknown, and that descriptor is dropped at the ftUnknown
				// check further down.
				if (FldDesc.iFldType < 26)
				{
					FieldType = Elrevia.Vcl.Units.DSIntf.DataTypeMap[FldDesc.iFldType];
				}
				else if (FldDesc.iFldType == 4103)
				{
					FieldType = TFieldType.ftWideString;
				}
				else
				{
					FieldType = TFieldType.ftUnknown;
				}
				Scale = 0;
				Prec = 0;
				// Refines Size, Prec and the field type per native type. For type 8 or 25 with
				// iUnits1 = 18 and iUnits2 = -4, Prec is 18 and Size is 4. For 4103, a byte length
				// of 40 gives a Size of 20 characters.
				switch (FldDesc.iFldType)
				{
                    case 1:
                    case 9:
                    case 15:
                    case 20:
                    case 21:
                    {
                        Size = FldDesc.iUnits1;
                        if (FldDesc.iFldSubType == 38)
                        {
                            FieldType = TFieldType.ftGuid;
                        }
                        break;
                    }
                    case 4103:
                    {
                        Size = FldDesc.iUnits1 / sizeof(char);
                        break;
                    }
                    // For these types, a field length other than 2 turns the field into ftUnknown,
                    // so it is not added.
                    case 5:
                    case 12:
                    {
                        if (FldDesc.iFldLen != 2)
                        {
                            FieldType = TFieldType.ftUnknown;
                        }
                        break;
                    }
                    case 6:
                    {
                        if (FldDesc.iFldSubType == 29)
                        {
                            FieldType = TFieldType.ftAutoInc;
                        }
                        break;
                    }
                    case 7:
                    {
                        if (FldDesc.iFldSubType == 21)
                        {
                            FieldType = TFieldType.ftCurrency;
                        }
                        break;
                    }
                    case 8:
                    case 25:
                    {
                        Size = Math.Abs(FldDesc.iUnits2);
                        Prec = FldDesc.iUnits1;
                        if (FldDesc.iFldType == 25)
                        {
                            FieldType = TFieldType.ftFMTBcd;
                        }
                        break;
                    }
                    case 3:
                    {
                        Size = FldDesc.iUnits1;
                        // Blob subtypes 22 to 28, 33 and 34 index BlobTypeMap from zero, so
                        // subtype 22 reads entry 0 and subtype 34 reads entry 12.
                        if ((FldDesc.iFldSubType >= 22 && FldDesc.iFldSubType <= 28) || 
                            (FldDesc.iFldSubType == 33 || FldDesc.iFldSubType == 34))
                        {
                            FieldType = Elrevia.Vcl.Units.DSIntf.BlobTypeMap[FldDesc.iFldSubType - 22];
                        }
                        break;
                    }
                    case 23:
                    {
                        if (FldDesc.iFldSubType == 70)
                        {
                            FieldType = TFieldType.ftReference;
                        }
                        break;
                    }
				}
				// Only known types become definitions. In this branch FieldID advances only when a
				// definition is made.
				if (FieldType != TFieldType.ftUnknown)
				{
					FieldDef = FieldDefs.AddFieldDef();
					FieldDef.FieldNo = FieldID;
					FieldID++;
					FieldDef.Name = Name;
					FieldDef.DataType = FieldType;
					FieldDef.Size = Size;
					FieldDef.Precision = Prec;
					// The attribute byte is converted into TFieldAttributes. Subtype 31 adds
					// faFixed on top.
					FieldDef.Attributes = (TFieldAttributes)(byte)Elrevia.Delphi.Units.System.bre((byte)FldDesc.iFldAttr, 1, 0, 1, 0);
					if (FldDesc.iFldSubType == 31)
					{
						FieldDef.Attributes |= TFieldAttributes.faFixed;
					}
					FieldDef.InternalCalcField = ((uint)FldDesc.bCalculated) != 0;
					switch (FieldType)
					{
						case TFieldType.ftADT:
						{
							// iUnits1 child descriptors follow the ADT descriptor directly and are
							// read recursively into ChildDefs. They take the next field numbers
							// from the shared FieldID.
							for (int I = 0, LastChild = FldDesc.iUnits1 - 1; I <= LastChild; I++)
							{
								AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, FieldDef.ChildDefs);
							}
							break;
						}
						case TFieldType.ftArray:
						{
							// The single element descriptor is read with a copy of FieldID, so its
							// numbering does not move the parent counter. FieldID then skips
							// iUnits2 numbers: at 5 with iUnits2 = 3, the next field gets 8.
							int I = FieldID;
							AddFieldDesc(FieldDescs, ref DescNo, ref I, FieldDef.ChildDefs);
							FieldID += FldDesc.iUnits2;
							break;
						}
					}
				}
			}
		}
		protected internal void AllocKeyBuffers()
		{
			// Every Data pointer is cleared before any allocation, so FreeKeyBuffers in the catch
			// block frees only the buffers that were actually allocated. A clone then copies each
			// key buffer from its source.
			try
			{
				TKeyIndex Index = TKeyIndex.kiLookup;
				do
				{
					FKeyBuffers[(int)Index].Data = IntPtr.Zero;
					Index = (TKeyIndex)((byte)Index + 1);
				} while (Index != TKeyIndex.kiMax);
				Index = TKeyIndex.kiLookup;
				do
				{
					FKeyBuffers[(int)Index].Data = FBufferManager.AllocHGlobal(FRecordSize);
					Index = (TKeyIndex)((byte)Index + 1);
				} while (Index != TKeyIndex.kiMax);
				if (FCloneSource != null)
				{
					Index = TKeyIndex.kiLookup;
					do
					{
						CopyKeyBuffer(FCloneSource.FKeyBuffers[(int)Index], ref FKeyBuffers[(int)Index]);
						Index = (TKeyIndex)((byte)Index + 1);
					} while (Index != TKeyIndex.kiMax);
				}
			}
			catch (Exception E)
			{
                // A wrapped non-Exception object is unwrapped before it is stored. The buffers are
                // then freed and the original exception is rethrown.
                object err = E is System.Runtime.CompilerServices.RuntimeWrappedException ? 
                    ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Elrevia.Delphi.Units.System.bql = err;
				FreeKeyBuffers();
				throw;
			}
		}
		protected internal override IntPtr AllocRecordBuffer()
		{
			// Allocates FRecBufSize bytes from FBufferManager; FreeRecordBuffer returns the buffer
			// to the same manager.
			IntPtr p1 = FBufferManager.AllocHGlobal(FRecBufSize);
			return p1;
		}
		protected internal void Check(ushort Status)
		{
			// Status 0 passes. For any other status, the message text is read into a 2048-byte
			// ANSI buffer, which is freed before EDBClient is thrown with the status.
			if (Status != 0)
			{
				string S;
				IntPtr AnsiStr = Marshal.AllocHGlobal(2048);
				DSBase.GetErrorString(Status, AnsiStr);
				try
				{
					S = Marshal.PtrToStringAnsi(AnsiStr);
				}
				finally
				{
					Marshal.FreeHGlobal(AnsiStr);
				}
				throw new EDBClient(S, Status);
			}
        }
		protected internal virtual void CheckDetailRecords()
		{
			int PacketRecords = default;
			int LastField;
			int I;
			TField Field;
			object Params;
			ushort Status;
			Status = DSCursor.GetRecordCount(ref PacketRecords);
			// For a nested dataset, status 16394 together with FetchOnDemand makes the parent
			// fetch details. Otherwise, a linked detail with no local records fetches the rows for
			// the current master record. This happens only when the provider is not at EOF, packet
			// size is 0, the master is not empty and the master is not inserting.
			if (DataSetField != null)
			{
				if ((Status == 16394) && FetchOnDemand)
				{
					FParentDataSet.FetchDetails();
				}
			}
			else if (PacketRecords == 0 && HasAppServer && !ProviderEOF && (FPacketRecords == 0) && !MasterSource.DataSet.IsEmpty() && (MasterSource.DataSet.State != TDataSetState.dsInsert))
			{
				// Builds one element per master link field, each holding the index field name, the
				// master field's value and the index field's data type.
				Params = OleVariantHelper.op_Implicit(Elrevia.Vcl.Units.Variants.VarArrayCreate(new int[] { 0, FMasterLink.Fields.Count - 1 }, 12));
				LastField = FMasterLink.Fields.Count - 1;
				for (int J = 0; J <= LastField; J++)
				{
					Field = (FMasterLink.Fields[J] as TField);
					OleVariantHelper.set_Items(Params, new int[] { J }, OleVariantHelper.op_Implicit(Elrevia.Vcl.Units.Variants.VarArrayOf(new object[] 
                            { get_IndexFields(J).FieldName, Field.Value, get_IndexFields(J).DataType })));
				}
				// A count of -1 requests every matching record for these parameters.
				AddDataPacket(DoGetRecords(-1, out PacketRecords, 0, "", Params), false);
				if (Active)
				{
					First();
				}
			}
		}
		protected internal virtual void CheckProviderEOF()
		{
			// Loads all remaining packets (All = true) when data is fetched on demand in packets
			// and the provider is not yet at EOF. FindRecord calls it so a search covers every
			// record.
			if (HasAppServer && !ProviderEOF && FFetchOnDemand && FPacketRecords != 0)
			{
				FetchMoreData(true);
			}
		}
		protected internal void CheckSetKeyMode()
		{
			// Raises unless the dataset is in dsSetKey; the key-buffer getters rely on this guard.
			if (State != TDataSetState.dsSetKey)
			{
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.DBConsts), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
			}
		}
		protected internal override void ClearCalcFields(IntPtr Buffer)
		{
			{
				// Calculated fields sit right after the FRecordSize bytes of record data, so
				// CalcFieldsSize bytes are zeroed from that offset.
				int LastOffset = CalcFieldsSize - 1 ;
				for (int I = 0; I <= LastOffset; I++)
				{
					Marshal.WriteByte(Buffer, FRecordSize + I, 0);
				}
			}
		}
		protected internal override void CloseCursor()
		{
			// DataChanged starts as true, so when DSBase is null and a FileName is set, the data
			// is saved.
			LongBool DataChanged = (LongBool)(-1);
			bool MustSave;
			TGetRecordOptions Options;
			int ReturnCount;
			if (DSBase != null)
			{
				IntPtr p1 = Marshal.AllocHGlobal(sizeof(int));
				try
				{
					DSBase.GetProp(DSProp.dspropDATAHASCHANGED, p1);
					DataChanged = (LongBool)(Marshal.ReadInt32(p1) != 0 ? -1 : 0);
				}
				finally
				{
					Marshal.FreeHGlobal(p1);
				}
			}
			// The save runs only while component-state bit 16 is clear. It happens when data
			// changed or the file does not exist yet, and before base.CloseCursor and before
			// DSBase is cleared.
			if (!String.IsNullOrEmpty(FileName) && ((ushort)TComponentHelper.get_ComponentState(this) & 16) == 0)
			{
				if ((int)DataChanged != 0)
				{
					MustSave = true;
				}
				else
				{
					string FilePath;
					FilePath = FileName;
					MustSave = !System.IO.File.Exists(FilePath);
				}
				if (MustSave)
				{
					SaveToFile(FileName, TDataPacketFormat.dfBinary);
				}
			}
			base.CloseCursor();
			if (HasAppServer)
			{
				// While state bit 8 is clear, the provider is sent a grReset request with count 0,
				// unless doServerRefresh is set. The server reference is then dropped.
				if (((ushort)TComponentHelper.get_ComponentState(this) & 8) == 0)
				{
					if ((FDSOptions & TDataSetOptions.doServerRefresh) == 0)
					{
						Options = TGetRecordOptions.grReset;
						DoGetRecords(0, out ReturnCount, (byte)Options, "", OleVariantHelper.op_Implicit(Elrevia.Vcl.Units.Variants.Unassigned()));
					}
					FAppServer = null;
				}
			}
			else if (FSavePacketOnClose && String.IsNullOrEmpty(FileName) && String.IsNullOrEmpty(ProviderName) && DataSetField == null)
			{
				SaveDataPacket(TDataPacketFormat.dfBinary);
			}
			DSBase = null;
			FCloneSource = null;
			FParentDataSet = null;
			SetAltRecBuffers(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
		}
		protected internal override void DataConvert(TField Field, IntPtr Source, IntPtr Dest, bool ToNative)
		{
			int I;
			int LastChar;
			int Len;
			// Native wide strings carry a 2-byte prefix holding the byte length. Writing "abc"
			// stores 6 and then the characters at offsets 2, 4 and 6. Reading a prefix of 6 copies
			// 3 characters to offsets 0, 2 and 4 and writes a terminating zero at 6.
			if (Field.DataType == TFieldType.ftWideString)
			{
				if (ToNative)
				{
					string S = Marshal.PtrToStringUni(Source);
                    Marshal.WriteInt16(Dest, (short)((S?.Length ?? 0) * sizeof(char)));
					{
						int StrLen = S?.Length ?? 0;
						for (I = 1; I <= StrLen; I++)
						{
							Marshal.WriteInt16(Dest, sizeof(char) * I, (short)S[I - 1]);
						}
					}
				}
				else
				{
					Len = Marshal.ReadInt16(Source) / sizeof(char);
					{
						LastChar = Len;
						for (I = 1; I <= LastChar; I++)
						{
							Marshal.WriteInt16(Dest, sizeof(char) * (I - 1), Marshal.ReadInt16(Source, sizeof(char) * I));
						}
					}
					Marshal.WriteInt16(Dest, Len * sizeof(char), (short)0);
				}
			}
			else
			{
				base.DataConvert(Field, Source, Dest, ToNative);
			}
		}
		protected internal override void DataEvent(TDataEvent Event, object Info)
		{
			// Parent scrolls refetch the details and dataset changes or scrolls clear the
			// alternate record buffers. A field list change forces aggregate fields to be set up
			// again, and a false connect change drops AppServer. The base handler then runs.
			switch (Event)
			{
				case TDataEvent.deParentScroll:
				{
					MasterChanged(this);
					break;
				}
				case TDataEvent.deDataSetChange:
				case TDataEvent.deDataSetScroll:
				{
					SetAltRecBuffers(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
					break;
				}
				case TDataEvent.deFieldListChange:
				{
					FAggFieldsInit = false;
					break;
				}
				case TDataEvent.deConnectChange:
				{
					if (!(bool)(Info))
						AppServer = null;
					break;
				}
			}
			base.DataEvent(Event, Info);
		}
		protected internal void DeactivateFilters()
		{
			// Each handle is zeroed after its filter is dropped, so a second call does nothing.
			if (FuncFilter != IntPtr.Zero)
			{
				DSCursor.DropFilter(FuncFilter);
				FDSCursor.FFuncFilter = IntPtr.Zero;
			}
			if (ExprFilter != IntPtr.Zero)
			{
				DSCursor.DropFilter(ExprFilter);
				FDSCursor.FExprFilter = IntPtr.Zero;
			}
		}
		protected internal override void DefChanged(object Sender)
		{
			FStoreDefs = true;
		}
		protected internal override void DefineProperties(TFiler Filer)
		{
			DefinePropertiesContext LV;
			LV.Filer = Filer;
			base.DefineProperties(LV.Filer);
			// The binary Data property is streamed through ReadData and WriteData, and StoreData
			// decides whether it is written.
			LV.Filer.DefineBinaryProperty("Data", new TStreamProc(ReadData), new TStreamProc(WriteData), StoreData(ref LV, this));
		}
		protected internal virtual void DestroyLookupCursor()
		{
			// The next FindRecord builds a fresh find cursor.
			FFindCursor = null;
		}
		protected internal override void DoBeforeInsert()
		{
			// The option check runs before the base hook. A nested dataset whose parent is
			// inserting then posts the parent first.
			if ((FDSOptions & TDataSetOptions.doDisableInserts) != 0)
			{
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SNoInsertsAllowed"), this);
			}
			base.DoBeforeInsert();
			if (DataSetField != null && DataSetField.DataSet.State == TDataSetState.dsInsert)
			{
				DataSetField.DataSet.Post();
			}
		}
		protected internal override void DoOnNewRecord()
		{
			int I;
			int LastField;
			// A new detail record receives the master link values in its index fields, so it
			// matches the current master record.
			if (DataSetField == null && FMasterLink.Active && FMasterLink.Fields.Count > 0)
			{
				{
					LastField = FMasterLink.Fields.Count - 1;
					for (I = 0; I <= LastField; I++)
					{
						set_IndexFields(I, FMasterLink.Fields[I] as TField);
					}
				}
			}
			if (AggFields.Count > 0 && AggregatesActive)
			{
				GetAggFieldData(ActiveBuffer());
			}
			base.DoOnNewRecord();
		}
		protected internal virtual void FetchMoreData(bool All)
		{
			int Count;
            // Count is -1 for all records or FPacketRecords for one packet; 0 fetches nothing. Any
            // count other than the one requested marks EOF: with FPacketRecords = 50 and 20
            // returned, ProviderEOF becomes true. With -1, every real count differs, so
            // ProviderEOF always becomes true.
            Count = All ? -1 : FPacketRecords;
			if (Count != 0)
			{
				int ReturnCount;
				AddDataPacket(DoGetRecords(Count, out ReturnCount, 0, "", OleVariantHelper.op_Implicit(Elrevia.Vcl.Units.Variants.Unassigned())), (ReturnCount != Count));
				ProviderEOF = (ReturnCount != Count);
			}
		}
		protected internal override bool FindRecord(bool Restart, bool GoForward)
		{
			ushort Status;
			bool Result;
			IDSCursor FindCursor;
			CheckBrowseMode();
			SetFound(false);
			UpdateCursorPos();
			CursorPosChanged();
			CheckProviderEOF();
			DoBeforeScroll();
			// Unfiltered, the search uses a cached cursor created while the filters are briefly
			// installed. It sees only records passing Filter or OnFilterRecord, while the main
			// cursor stays unfiltered. Restart discards the cache, and otherwise the cache is
			// moved to the main cursor's position.
			if (!Filtered)
			{
				if (Restart)
				{
					FFindCursor = null;
				}
				if (FFindCursor == null)
				{
					ActivateFilters();
					try
					{
						FFindCursor = CreateDSCursor(DSCursor);
					}
					finally
					{
						DeactivateFilters();
					}
				}
				else if (!Restart)
				{
					SyncCursors(FFindCursor, DSCursor);
				}
				FindCursor = FFindCursor;
			}
			else
			{
				FindCursor = DSCursor;
			}
			// On restart the cursor is placed at BOF or EOF and then moves one step, so the first
			// or last matching record is found.
			if (GoForward)
			{
				if (Restart)
				{
					Check(FindCursor.MoveToBOF());
				}
				Status = FindCursor.MoveRelative(1);
			}
			else
			{
				if (Restart)
				{
					Check(FindCursor.MoveToEOF());
				}
				Status = FindCursor.MoveRelative(-1);
			}
			// The main cursor is moved to the find cursor's record and its own status is read.
			// Only status 0 resyncs, sets Found and fires AfterScroll.
			if (!(FindCursor == DSCursor))
			{
				SyncCursors(DSCursor, FFindCursor);
				Status = DSCursor.GetCurrentRecord(IntPtr.Zero);
			}
			if (Status == 0)
			{
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				SetFound(true);
			}
			Result = Found;
			if (Result)
			{
				DoAfterScroll();
			}
			return Result;
		}
		protected internal void FreeKeyBuffers()
		{
			// Frees only non-zero pointers and zeroes all of them, so repeated calls are harmless.
			TKeyIndex Index = TKeyIndex.kiLookup;
			do
			{
				if (FKeyBuffers[(int)Index].Data != IntPtr.Zero)
				{
					FBufferManager.FreeHGlobal(FKeyBuffers[(int)Index].Data);
				}
				FKeyBuffers[(int)Index].Data = IntPtr.Zero;
				Index = (TKeyIndex)((byte)Index + 1);
			} while (Index != TKeyIndex.kiMax);
		}
		protected internal override void FreeRecordBuffer(ref IntPtr Buffer)
		{
			FBufferManager.FreeHGlobal(Buffer);
			Buffer = IntPtr.Zero;
		}
		[return: Variant]
		protected internal override object GetAggregateValue(TField Field)
		{
			TAggregate Agg;
			object Result = Elrevia.Vcl.Units.Variants.Null();
			IntPtr Buffer = default;
			// Returns Null unless aggregates are active and an active record buffer exists. Each
			// aggregate slot starts at FAggFieldsOfs + RecBufOfs with a flag byte, where 1 means
			// Null; the value follows that byte.
			if (FAggregatesActive && GetActiveRecBuf(ref Buffer))
			{
				Agg = ((Field as TAggregateField).Handle as TAggregate);
				if (Agg != null)
				{
					if (Agg.InUse)
					{
						if (Marshal.ReadByte(Buffer, FAggFieldsOfs + Agg.RecBufOfs) == 1)
						{
							Result = Elrevia.Vcl.Units.Variants.Null();
						}
						else
						{
							Result = Elrevia.Vcl.Units.DBClient.AggValueAsVariant(Agg, (IntPtr)(((int)Buffer) + FAggFieldsOfs + Agg.RecBufOfs + 1));
						}
					}
					else
					{
						Result = Elrevia.Vcl.Units.Variants.Null();
					}
				}
			}
			return Result;
		}
		protected internal virtual IAppServer GetAppServer()
		{
			System.ComponentModel.Component AppServerObj;
			object DataSetObj;
			// Looks first at RemoteServer, then ConnectionBroker, then a provider component named
			// ProviderName on the owner, wrapped in TLocalAppServer. A provider whose DataSet is
			// this dataset raises a circular reference error, and finding no server raises
			// SNoDataProvider. The result is kept in FAppServer.
			if (!HasAppServer)
			{
				if (!String.IsNullOrEmpty(ProviderName))
				{
					if (RemoteServer != null)
					{
						FAppServer = RemoteServer.GetServer();
					}
					else if (ConnectionBroker != null)
					{
						FAppServer = ConnectionBroker.GetServer();
					}
					else if (TComponentHelper.get_Owner(this) != null)
					{
						AppServerObj = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), ProviderName);
						if (AppServerObj != null && AppServerObj is TCustomProvider)
						{
							DataSetObj = Elrevia.Vcl.Units.Provider.GetObjectProperty(AppServerObj, "DataSet");
							if (DataSetObj != null && object.Equals(DataSetObj, this))
							{
								Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SNoCircularReference"), this);
							}
							FAppServer = new TLocalAppServer(AppServerObj as TCustomProvider);
						}
					}
				}
				if (!HasAppServer)
				{
					Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SNoDataProvider"), this);
				}
			}
			return FAppServer;
		}
		protected internal override void GetBookmarkData(IntPtr Buffer, ref IntPtr Bookmark)
		{
			int I;
			int LastByte;
			{
				// Copies BookmarkSize bytes from the bookmark slot at FBookmarkOfs.
				LastByte = BookmarkSize - 1;
				for (I = 0; I <= LastByte; I++)
				{
					Marshal.WriteByte(Bookmark, I, Marshal.ReadByte(Buffer, FBookmarkOfs + I));
				}
			}
		}
		protected internal override TBookmarkFlag GetBookmarkFlag(IntPtr Buffer)
		{
			TBookmarkFlag Result = ((TRecInfo)Marshal.PtrToStructure((IntPtr)(Buffer.ToInt32() + FRecInfoOfs), typeof(TRecInfo))).BookmarkFlag;
			return Result;
		}
		protected internal override bool GetCanModify()
		{
			int CanModifyValue;
			// Editable only when FCanModify is set and ReadOnly is not.
			if (!FCanModify || ReadOnly)
			{
				CanModifyValue = 0;
			}
			else
			{
				CanModifyValue = 1;
			}
			bool Result = (CanModifyValue != 0);
			return Result;
		}
		protected internal override TDataSource GetDataSource()
		{
			TDataSource Result = FMasterLink.DataSource;
			return Result;
		}
		protected internal TField GetIndexField(int Index)
		{
			int FieldNo;
			string FieldName;
			int N;
			string RepresentationOfN;
			TField Field;
			// Index must lie in 0..FIndexFieldCount-1. Field numbers are 1-based, so the error
			// message takes the name from FieldDefs[FieldNo-1]. Past the end it uses the number
			// itself: FieldNo 3 with 2 defs reports "3".
			if ((Index < 0) || (Index >= FIndexFieldCount))
			{
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.DBConsts), "Elrevia.Vcl.DBConsts:SFieldIndexError"), this);
			}
			FieldNo = FIndexFieldMap[Index];
			Field = FieldByNumber(FieldNo);
			if (Field == null)
			{
				if (FieldNo - 1 < FieldDefs.Count)
				{
					FieldName = FieldDefs[FieldNo - 1].Name;
				}
				else
				{
					N = FieldNo;
					RepresentationOfN = Convert.ToString(N);;
					FieldName = RepresentationOfN;
				}
				Elrevia.Vcl.Units.Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.DBConsts), "Elrevia.Vcl.DBConsts:SIndexFieldMissing"), new object[] { FieldName }, this);
			}
			return Field;
		}
		protected internal int GetIndexFieldCount()
		{
			int Result = FIndexFieldCount;
			return Result;
		}
		protected internal virtual bool GetIsClone()
		{
			// Walks up the nested DataSetField chain to the top dataset, so datasets nested under
			// a clone also count as clones.
			TCustomClientDataSet TopDataSet = this;
			while (TopDataSet.DataSetField != null)
			{
				TopDataSet = (TopDataSet.DataSetField.DataSet as TCustomClientDataSet);
			}
            bool result = TopDataSet.CloneSource != null;
			return result;
		}
		protected internal override bool GetIsIndexField(TField Field)
		{
			int I;
			bool result = false;
			// Fields with FieldNo 0 or less are never index fields; other fields are looked up
			// linearly in FIndexFieldMap.
			if (Field.FieldNo > 0)
			{
				{
					int LastIndex = FIndexFieldCount - 1 ;
					for (I = 0; I <= LastIndex; I++)
					{
						if (FIndexFieldMap[I] == Field.FieldNo)
						{
							result = true;
							return result;
						}
					}
				}
			}
		return result;
		}
		protected internal bool GetKeyExclusive()
		{
			// Reads the key buffer selected by FKeyBuffer, only in dsSetKey.
			CheckSetKeyMode();
			bool Result = FKeyBuffers[(int)FKeyBuffer].Exclusive;
			return Result;
		}
		protected internal int GetKeyFieldCount()
		{
			CheckSetKeyMode();
			int Result = FKeyBuffers[(int)FKeyBuffer].FieldCount;
			return Result;
		}
		protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
		{
			ushort Status;
			TGetResult Result;
			IDSCursor FindCursor;
			uint RecordNo = default;
			TRecInfo RecInfoStruct = default;
			FindCursor = DSCursor;
			switch (GetMode)
			{
				case TGetMode.gmPrior:
				{
					Status = FindCursor.MoveRelative(-1);
					break;
				}
				case TGetMode.gmNext:
				{
					Status = FindCursor.MoveRelative(1);
					// When the move hits the status mapped to grEOF below and more data can be
					// fetched on demand, the cursor is moved back before one packet is fetched.
					// The retried forward move then starts from the same place as the failed one.
					if (Status == 8706 && !ProviderEOF && FFetchOnDemand)
					{
						FindCursor.MoveRelative(-1);
						FetchMoreData(false);
						Status = FindCursor.MoveRelative(1);
					}
					break;
				}
				default:
				{
					Status = 0;
					break;
				}
			}
			// The record is copied into Buffer only after a successful move; gmCurrent reads in
			// place.
			if (Status == 0)
			{
				Status = FindCursor.GetCurrentRecord(Buffer);
			}
			switch (Status)
			{
				default:
				{
					// Unexpected statuses raise only when DoCheck is set, otherwise the result is
					// grError.
					if (DoCheck)
					{
						Check(Status);
					}
					Result = TGetResult.grError;
					break;
				}
				case 8705:
				{
					Result = TGetResult.grBOF;
					break;
				}
				case 8706:
				{
					Result = TGetResult.grEOF;
					break;
				}
				case 0:
				{
					// Fills the buffer in this order: aggregate data, TRecInfo with bfCurrent,
					// sequence number and attribute, calculated fields, then the bookmark.
					if (AggFields.Count > 0 && AggregatesActive)
					{
						GetAggFieldData(Buffer);
					}
					RecInfoStruct.BookmarkFlag = TBookmarkFlag.bfCurrent;
					FindCursor.GetSequenceNumber(ref RecordNo);
					RecInfoStruct.RecordNumber = (int)RecordNo;
					FindCursor.GetRecordAttribute(ref RecInfoStruct.Attribute);
					Marshal.StructureToPtr(RecInfoStruct, (IntPtr)(((int)Buffer) + FRecInfoOfs), false);
					GetCalcFields(Buffer);
					Check(FindCursor.GetCurrentBookMark((IntPtr)(((int)Buffer) + FBookmarkOfs)));
					Result = TGetResult.grOK;
					break;
				}
			}
			return Result;
		}
		protected internal override int GetRecordCount()
		{
			ushort Status;
			int RecordCount = default;
			CheckActive();
			// A nested dataset first repositions its parent's cursor, unless the parent is
			// inserting, so the count matches the current parent record. Status 16394 is tolerated
			// and the count is returned as read.
			if (FParentDataSet != null && FParentDataSet.State != TDataSetState.dsInsert)
			{
				FParentDataSet.UpdateCursorPos();
			}
			Status = DSCursor.GetRecordCount(ref RecordCount);
			if (Status != 16394)
			{
				Check(Status);
			}
			return RecordCount;
		}
		protected internal override int GetRecNo()
		{
			int Result;
			CheckActive();
			// dsInternalCalc gives -1. Otherwise the number comes from the TRecInfo of the calc or
			// active buffer; GetRecord fills it, and InitRecord sets -1 for new records.
			if (State == TDataSetState.dsInternalCalc)
			{
				Result = -1;
			}
			else
			{
				IntPtr ActiveBuf;
				if (State == TDataSetState.dsCalcFields)
				{
					ActiveBuf = CalcBuffer;
				}
				else
				{
					ActiveBuf = ActiveBuffer();
				}
				Result = ((TRecInfo)Marshal.PtrToStructure((IntPtr)(((int)ActiveBuf) + FRecInfoOfs), typeof(TRecInfo))).RecordNumber;
			}
			return Result;
		}
		protected internal override ushort GetRecordSize()
		{
            ushort result = (ushort)FRecordSize;
			return result;
		}
		protected internal virtual TCustomRemoteServer GetRemoteServer()
		{
            TCustomRemoteServer result = FRemoteServer;
			return result;
		}
		[return: Variant]
		protected internal override object GetStateFieldValue(TDataSetState State, TField Field)
		{
			StateFieldValueContext LV;
			LV.Field = Field;
			LV.State = State;
			object Result;
			switch (LV.State)
			{
				case TDataSetState.dsNewValue:
				{
					// Without a preset new-value buffer, the active buffer is used for this read
					// only and the field is reset in finally.
					if (FNewValueBuffer == IntPtr.Zero)
					{
						FNewValueBuffer = ActiveBuffer();
						try
						{
							Result = GetBufferFieldValue(ref LV, this, FNewValueBuffer);
						}
						finally
						{
							FNewValueBuffer = IntPtr.Zero;
						}
					}
					else
					{
						Result = GetBufferFieldValue(ref LV, this, FNewValueBuffer);
					}
					break;
				}
				case TDataSetState.dsCurValue:
				{
					Result = GetBufferFieldValue(ref LV, this, FCurValueBuffer);
					break;
				}
				default:
				{
					Result = base.GetStateFieldValue(LV.State, LV.Field);
					break;
				}
			}
			return Result;
		}
		protected internal void InitKeyBuffer(ref TKeyBuffer Buffer)
		{
			Buffer.Modified = false;
			Buffer.Exclusive = false;
			Buffer.FieldCount = 0;
			// Data must already be allocated by AllocKeyBuffers before the store initialises it.
			Check(DSCursor.InitRecord(Buffer.Data));
		}
		protected internal override void InitRecord(IntPtr Buffer)
		{
			TRecInfo Temp;
			base.InitRecord(Buffer);
			// A freshly initialised buffer is marked as inserted with record number -1 and
			// attribute 4.
			Temp.BookmarkFlag = TBookmarkFlag.bfInserted;
			Temp.RecordNumber = -1;
			Temp.Attribute = 4;
			Marshal.StructureToPtr(Temp, (IntPtr)(((int)Buffer) + FRecInfoOfs), false);
		}
		protected internal override void InternalAddRecord(IntPtr Buffer, bool Append)
		{
			// Append moves to EOF first; otherwise the record is inserted at the current cursor
			// position.
			if (Append)
			{
				DSCursor.MoveToEOF();
			}
			Check(DSCursor.InsertRecord(Buffer));
		}
		protected internal override void InternalCancel()
		{
			// Pending blobs are released only when the dataset has blob fields.
			if (BlobFieldCount > 0)
			{
				DSBase.ReleaseBlobs(0);
			}
		}
		protected internal override void InternalClose()
		{
			if (Filtered)
			{
				DeactivateFilters();
			}
			FreeKeyBuffers();
			// Clones clear field calculation directly on the shared store; other datasets tear
			// down their internal calc fields.
			if (IsClone)
			{
				Check(DSBase.SetFieldCalculation(0, null));
			}
			else
			{
				SetupInternalCalcFields(false);
			}
			BindFields(false);
			if (DefaultFields)
			{
				DestroyFields();
			}
			CloseAggs();
			// Counters and cursors are reset last, after fields and aggregates are released.
			FIndexFieldCount = 0;
			FKeySize = 0;
			DSCursor = null;
			FFindCursor = null;
			FNotifyCallback = false;
		}
		protected internal override void InternalDelete()
		{
			// The option check raises before anything is deleted, and aggregates are recomputed
			// after the delete.
			if ((FDSOptions & TDataSetOptions.doDisableDeletes) != 0)
			{
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SNoDeletesAllowed"), this);
			}
			Check(DSCursor.DeleteRecord());
			if (AggregatesActive)
			{
				DoAggUpdates(false);
			}
		}
		protected internal override void InternalEdit()
		{
			if ((FDSOptions & TDataSetOptions.doDisableEdits) != 0)
			{
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(Elrevia.Vcl.Units.MidConst), "Elrevia.Vcl.MidConst:SNoEditsAllowed"), this);
			}
		}
		protected internal override void InternalFirst()
		{
			// Positions before the first record, the same way FindRecord starts a forward search.
			Check(DSCursor.MoveToBOF());
		}

	}
}
