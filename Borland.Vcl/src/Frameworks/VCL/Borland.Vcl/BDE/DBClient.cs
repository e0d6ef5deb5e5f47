/*
 * Implements the client dataset's low-level cursor, record and parameter work against the native
 * engine objects DSBase and DSCursor. Named optional parameters are read and written by copying
 * names and values into unmanaged memory, using a packed type-and-length descriptor. OpenCursor
 * gets its first data packet from a file, a saved packet, a parent dataset or DoGetRecords before
 * the base class opens. Refresh and LocateRecord then work through DSCursor. Range handling keeps
 * FKeyBuffers 1 and 2 as pending keys and 3 and 4 as the keys last applied: SetCursorRange copies
 * the first pair into the second, and ResetCursorRange clears the second.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Borland.Delphi;
using Borland.Vcl;
using IBM.Data.Informix;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Variant = System.Object;
using UpgradeSupport;
using UpgradeHelpers.DB;
using UpgradeHelpers.VB;
using UpgradeHelpers.Exceptions;
namespace Borland.Vcl
{
	//Type for TCustomClientDataSet
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// Reads a named optional parameter, for the whole dataset when FieldNo is 0, and decodes
		/// the native buffer by the type code the engine reports. A nonzero status from
		/// GetOptParameter returns Unassigned.
		/// </summary>
		protected internal Object InternalGetOptionalParam(string ParamName, int FieldNo = 0)
		{
			Object result = default(Object);
			uint ParamType = 0;
			uint ParamLength = 0;
			System.IntPtr ParamBuffer = default(System.IntPtr);
			nint ParamName0 = default(nint);
			byte[] buffer = default(byte[]);
			if ((DSBase == null))
			{
				CheckActive();
			}
			result = Variants.Unassigned();
			// The name is sent null-terminated from unmanaged memory, and the finally block frees
			// it on the early return as well.
			byte[] ParamName1 = Borland.Delphi.Units.System.BytesOf(ParamName + '\0');
			nint NamePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(ParamName1?.Length ?? 0);
			try
			{
				System.Runtime.InteropServices.Marshal.Copy(ParamName1, 0, NamePtr, ParamName1?.Length ?? 0);
				ParamName0 = NamePtr;
				if ((0 
							!= DSBase.GetOptParameter(0, (uint)FieldNo, ref ParamName0, ref ParamType, ref ParamLength, ref ParamBuffer)))
				{
					return result;
				}
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(NamePtr);
			}
			// Keeps bits 16 to 21 of the descriptor and shifts them down into a type code; for
			// example 0x00090004 gives 9.
			ParamType = ParamType & 4128768;
			ParamType = ParamType >> 16;
			// Type 11, and types 1 and 2 longer than 4 bytes, come back as byte arrays, with the
			// first 4 native bytes skipped: a length of 10 yields 6 bytes copied from offset 4.
			// Because this test comes first, the integer branch below only sees lengths up to 4.
			if (((ParamType == 11) 
						|| ((ParamType >= 1) 
						&& ((ParamType < 3) 
						&& (ParamLength > 4)))))
			{
				byte[] buf = new byte[((int)(ParamLength - 4) < 0)?0:(int)(ParamLength - 4)];
				if (ParamLength - 4 > 0 &&  buffer != null) Array.Copy(buffer, buf, (ParamLength - 4 < buffer.Length)?ParamLength - 4:buffer.Length);
				buffer = buf;
				System.Runtime.InteropServices.Marshal.Copy(System.IntPtr.Add(ParamBuffer, 4), buffer, 0, (int)(ParamLength - 4));
				result = buffer;
			}
			else if (((ParamType == 1) 
						|| (ParamType == 2)))
			{
				// Integer width follows the reported length; any other length, such as 3, leaves
				// the result Unassigned.
				if ((ParamLength == 1))
				{
					result = System.Runtime.InteropServices.Marshal.ReadByte(ParamBuffer);
				}
				else if ((ParamLength == 2))
				{
					result = System.Runtime.InteropServices.Marshal.ReadInt16(ParamBuffer);
				}
				else if ((ParamLength == 4))
				{
					result = System.Runtime.InteropServices.Marshal.ReadInt32(ParamBuffer);
				}
			}
			else if ((ParamType == 3))
			{
				// The flag is stored as 16 bits, and any nonzero value reads as true.
				result = (System.Runtime.InteropServices.Marshal.ReadInt16(ParamBuffer) != 0);
			}
			else if ((ParamType == 4))
			{
				result = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(ParamBuffer));
			}
			else if ((ParamType == 5))
			{
				// FromOACurrency treats the 64-bit value as a count of ten-thousandths, so
				// 123450000 becomes 12345.
				result = Decimal.FromOACurrency(System.Runtime.InteropServices.Marshal.ReadInt64(ParamBuffer));
			}
			else if ((ParamType == 6))
			{
				// Holds only a date: Time is zeroed and the date number comes from the buffer.
				TTimeStamp ts = default(TTimeStamp);
				ts.Time = 0;
				ts.Date = System.Runtime.InteropServices.Marshal.ReadInt32(ParamBuffer);
				result = SysUtils.TimeStampToDateTime(ts);
			}
			else if ((ParamType == 7))
			{
				// Holds only a time: the stored time is paired with a fixed date number.
				TTimeStamp ts1 = default(TTimeStamp);
				ts1.Time = System.Runtime.InteropServices.Marshal.ReadInt32(ParamBuffer);
				ts1.Date = 693594;
				result = SysUtils.TimeStampToDateTime(ts1);
			}
			else if ((ParamType == 8))
			{
				// A millisecond count stored as a double is rounded to Int64 by Convert.ToInt64
				// before conversion.
				double msecs = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(ParamBuffer));
				result = SysUtils.TimeStampToDateTime(
							SysUtils.MSecsToTimeStamp(Convert.ToInt64(msecs)));
			}
			else if ((ParamType == 9))
			{
				// The stored length includes a terminating zero, so one byte is dropped: a length
				// of 6 gives 5 characters.
				result = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ParamBuffer, (int)(ParamLength - 1));
			}
			else if ((ParamType == 17))
			{
				result = SqlTimSt.VarSQLTimeStampCreate(
							(TSQLTimeStamp)System.Runtime.InteropServices.Marshal.PtrToStructure(ParamBuffer, typeof(TSQLTimeStamp)));
			}
			return result;
		}

		/// <summary>
		/// Writes a named optional parameter as a packed descriptor (type code in the upper bits,
		/// byte length in the lower 16). An existing parameter of the same name is replaced. The
		/// value buffer is always freed before returning.
		/// </summary>
		protected internal void InternalSetOptionalParam(string ParamName, Object Value, bool IncludeInDelta = false, int FieldNo = 0)
		{
			uint prmTypeDel = 0;
			uint prmInDeltSz = 0;
			uint OldParamType = 0;
			uint OldParamLength = 0;
			System.IntPtr OldParamBuffer = System.IntPtr.Zero;
			TSQLTimeStamp SqlTimeStamp = default(TSQLTimeStamp);
			byte[] buffer = null;
			System.IntPtr ptrOpParam = (System.IntPtr)(System.IntPtr.Zero);
			if ((FDSBase == null))
			{
				CheckActive();
			}
			// Accepts a value only if it is an array with element type 17, or its variant type is
			// below 64 and its bit is set in the permitted-type mask. Anything else is reported
			// through Db.DatabaseError.
			if (((!Variants.VarIsArray(Value) 
						|| (Variants.VarArrayElementsType(Value) != 17)) 
						&& (((uint)Variants.VarType(Value) >= 64) 
						|| ((10373436L & (1L << Variants.VarType(Value))) == 0))))
			{
				Db.DatabaseError(MidConst.SInvalidOptParamType, this);
				return;
			}
			// Masking with 4095 drops the variant flag bits above the low 12, so an array
			// variant's type and length come from its element type.
			prmTypeDel = (uint)DBClient.ParamTypeFromVarType(Variants.VarType(Value) & 4095);
			prmInDeltSz = (uint)DBClient.ParamLenFromVarType(Variants.VarType(Value) & 4095);
			try
			{
				// Arrays are stored as a 4-byte length followed by the bytes, so 6 data bytes make
				// a 10-byte block with type 11. This matches the 4-byte skip in
				// InternalGetOptionalParam.
				if (Variants.VarIsArray(Value))
				{
					prmTypeDel = 11;
					buffer = VariantHelper.ImplicitConvFrom(Value);
					prmInDeltSz = buffer != null?(uint)buffer.Length:0;
					ptrOpParam = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)((int)prmInDeltSz + 4));
					System.Runtime.InteropServices.Marshal.WriteInt32(ptrOpParam, (int)prmInDeltSz);
					for (int J = 0; J <= (int)prmInDeltSz - 1; J++)
					{
						System.Runtime.InteropServices.Marshal.WriteByte(ptrOpParam, (int)(4 + J), (byte)(VariantHelper.ImplicitConvFrom(Value))[J]);
					}
					prmInDeltSz = (uint)((int)(prmInDeltSz + 4));
				}
				else if ((Variants.VarType(Value) != 8))
				{
					ptrOpParam = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)prmInDeltSz);
					if (!DBClient.WriteVariantToPointer(Value, Variants.VarType(Value), ptrOpParam))
					{
						Db.DatabaseError(MidConst.SInvalidOptParamType, this);
					}
				}
				else if (TSQLTimeStamp.TryParse(Variants.VarToStr(Value), ref SqlTimeStamp))
				{
					prmTypeDel = 17;
					prmInDeltSz = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(TSQLTimeStamp));
					ptrOpParam = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)prmInDeltSz);
					System.Runtime.InteropServices.Marshal.StructureToPtr(SqlTimeStamp, ptrOpParam, false);
				}
				else
				{
					// Any other string is stored with a terminating zero: "abc" becomes 3 bytes in
					// a 4-byte array whose last byte stays 0.
					buffer = Borland.Delphi.Units.System.BytesOf(Variants.VarToStr(Value));
					prmInDeltSz = (uint)((buffer != null?(int)buffer.Length:0) + 1);
					buffer = ArraysHelper.CopyToAnotherArray(buffer, 0, new byte[((int)prmInDeltSz < 0)?0:(int)prmInDeltSz], 0, ((int)prmInDeltSz > 0 && buffer != null) ? ((buffer.Length > (int)prmInDeltSz)?(int)prmInDeltSz:buffer.Length):0);
					ptrOpParam = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)prmInDeltSz);
					System.Runtime.InteropServices.Marshal.Copy(buffer, 0, ptrOpParam, (int)prmInDeltSz);
				}
				// Packs the descriptor: type 9 with size 4 gives 0x00090004. IncludeInDelta then
				// sets the top bit.
				prmTypeDel = ((prmTypeDel << 16) | prmInDeltSz);
				if (IncludeInDelta)
				{
					prmTypeDel = prmTypeDel | 2147483648u;
				}
				byte[] ParamName1 = Borland.Delphi.Units.System.BytesOf(ParamName + '\0');
				nint NamePtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(ParamName1?.Length ?? 0);
				try
				{
					System.Runtime.InteropServices.Marshal.Copy(ParamName1, 0, NamePtr, ParamName1?.Length ?? 0);
					// A zero status means a parameter of this name already exists, so it is
					// dropped before the new one is added.
					if ((0 
								== DSBase.GetOptParameter(0, (uint)FieldNo, ref NamePtr, ref OldParamType, ref OldParamLength, ref OldParamBuffer)))
					{
						System.Runtime.InteropServices.Marshal.Copy(ParamName1, 0, NamePtr, ParamName1?.Length ?? 0);
						Check(DSBase.DropOptParameter((uint)FieldNo, NamePtr));
					}
					Check(DSBase.AddOptParameter((uint)FieldNo, NamePtr, prmTypeDel, prmInDeltSz, ptrOpParam));
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(NamePtr);
				}
			}
			finally
			{
				// Runs in every path after the add, so the value block is released even when Check
				// or the type error raises.
				if ((ptrOpParam != System.IntPtr.Zero))
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrOpParam);
				}
			}
		}
		protected internal override void InternalGotoBookmark(nint Bookmark)
		{
			Check(DSCursor.MoveToBookMark(Bookmark));
		}
		protected internal override void InternalInitFieldDefs()
		{
			DSFLDDesc[] FieldDescs = null;
			DSProps DSPartition = default(DSProps);
			DSPartition.__Initialize__();
			DSBase.SetProp(DSProp.dspropCOMPRESSARRAYS, 1);
			Check(DSBase.GetProps(ref DSPartition));
			FieldDescs = new DSFLDDesc[(DSPartition.iFields < 0) ? 0 : DSPartition.iFields];
			// The buffer holds exactly iFields descriptors, the count GetFieldDescs fills.
			nint DescBuf = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)(DSPartition.iFields * System.Runtime.InteropServices.Marshal.SizeOf(typeof(DSFLDDesc))));
			try
			{
				Check(DSBase.GetFieldDescs(DescBuf));
				FieldDescs = WinUtils.NativeBufToArray(DescBuf, FieldDescs) as DSFLDDesc[];
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(DescBuf);
			}
			FieldDefs.Clear();
			int I = 0;
			int Ordinal = 1;
			while (I < DSPartition.iFields)
			{
				AddFieldDesc(FieldDescs, ref I, ref Ordinal, FieldDefs);
			}
		}
		protected internal override void InternalInitRecord(nint Buffer)
		{
			Check(DSCursor.InitRecord(Buffer));
		}
		protected internal override void InternalInsert()
		{
			// Resets the crack property before the insert, and CursorPosChanged marks the
			// dataset's cursor position as stale.
			DSCursor.SetProp(CURProp.curpropSETCRACK, (uint)0);
			CursorPosChanged();
		}
		protected internal override void InternalLast()
		{
			CheckProviderEOF();
			Check(DSCursor.MoveToEOF());
		}
		/// <summary>
		/// Pending changes block a refresh. A linked detail (nested field or PacketRecords other
		/// than -1) only resets, refetching details on demand. Otherwise as many records as are
		/// held are requested again, or all of them (-1) once the provider is at EOF. The engine is
		/// reloaded and returns to the saved sequence number.
		/// </summary>
		protected internal override void InternalRefresh()
		{
			uint Seqno = 0;
			int RecordsInDS = 0;
			TDataPacketWrapper Packet;
			int RecsOut = 0;
			CheckBrowseMode();
			if ((ChangeCount > 0))
			{
				Db.DatabaseError(MidConst.SRefreshError, this);
			}
			if ((FMasterLink.Active 
						&& (FMasterLink.Fields.Count > 0)))
			{
				if (((DataSetField != null) 
							|| (PacketRecords != -1)))
				{
					DSBase.Reset();
					if (FetchOnDemand)
					{
						CheckDetailRecords();
					}
					return;
				}
			}
			DSCursor.GetSequenceNumber(ref Seqno);
			if (!ProviderEOF)
			{
				// The record count property is read through a 4-byte unmanaged buffer as an Int32.
				nint RecordsBuf = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
				try
				{
					DSBase.GetProp(DSProp.dspropRECORDSINDS, RecordsBuf);
					RecordsInDS = System.Runtime.InteropServices.Marshal.ReadInt32(RecordsBuf);
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(RecordsBuf);
				}
			}
			else
			{
				RecordsInDS = -1;
			}
			Packet = new TDataPacketWrapper();
			Packet.FPacket = this.DoGetRecords(RecordsInDS, out RecsOut, (byte)hg.Options, "", OleVariantHelper.ImplicitConvFrom(Variants.Unassigned()));
			// A short or long answer sets ProviderEOF: asking for 50 and getting 30 marks the
			// provider as exhausted.
			ProviderEOF = !(RecsOut == RecordsInDS);
			// Reset and clearing the partial flag come before AppendData, so the refreshed packet
			// replaces the old rows; the LongBool is -1 when ProviderEOF is set.
			DSBase.Reset();
			DSBase.SetProp(DSProp.dspropDSISPARTIAL, 0);
			Check(DSBase.AppendData(Packet.FPacket, (Borland.Delphi.LongBool)((ProviderEOF)?- 1:0)));
			DSCursor.MoveToSeqNo(Seqno);
		}
		protected internal override void InternalPost()
		{
			base.InternalPost();
			// State still tells edit from insert here, so the cursor either modifies the current
			// record or inserts the active buffer. Aggregates are then updated with the same flag.
			if ((State == TDataSetState.dsEdit))
			{
				Check(DSCursor.ModifyRecord(this.ActiveBuffer()));
			}
			else
			{
				Check(DSCursor.InsertRecord(this.ActiveBuffer()));
			}
			if (AggregatesActive)
			{
				DoAggUpdates((State == TDataSetState.dsEdit));
			}
		}
		protected internal override void InternalSetToRecord(nint Buffer)
		{
			// A record buffer's bookmark sits at FBookmarkOfs within it, and that address goes to
			// MoveToBookMark.
			InternalGotoBookmark((nint)(Buffer + FBookmarkOfs));
		}
		protected internal override bool IsCursorOpen()
		{
			bool result = false;
			result = (DSCursor != null);
			return result;
		}
		protected internal override void Loaded()
		{
			base.Loaded();
			// A dataset loaded as active with a saved packet is opened once loading ends.
			if ((Active 
						&& ((FSavedPacket != null) 
						&& (FSavedPacket.FPacket != System.IntPtr.Zero))))
			{
				this.Open();
			}
		}
		/// <summary>
		/// Builds a filter expression from the key fields, such as [Name]='Sm*' and [Id]=5,
		/// compiles it with TExprParser and runs LocateWithFilter from BOF. On success the found
		/// record is copied into TempBuffer. Returns true only when the locate status is 0.
		/// </summary>
		protected internal bool LocateRecord(string KeyFields, object KeyValues, TLocateOptions Options, bool SyncCursor)
		{
			ushort rc = 0;
			TObjectList FieldList = null;
			object FieldValue = null;
			string FieldText = "";
			string S = null;
			TFilterOptions FilterOptions = 0;
			TExprParser Parser =  default(TExprParser);
			CheckBrowseMode();
			UpdateCursorPos();
			CursorPosChanged();
			CheckProviderEOF();
			FieldList = new TObjectList();
			try
			{
				GetFieldList(FieldList, KeyFields);
				S = "";
				for (int F = 0; F <= FieldList.Count - 1; F++)
				{
					// One field with a scalar key uses the value itself; otherwise element F of
					// the key array is taken.
					if (((FieldList.Count == 1) 
								&& !Variants.VarIsArray(KeyValues)))
					{
						FieldValue = KeyValues;
					}
					else
					{
						FieldValue = VariantHelper.GetItems(KeyValues, new int[]{F});
					}
					switch(((TField)FieldList[F]).DataType)
					{
						case TFieldType.ftString:
						case TFieldType.ftFixedChar:
						case TFieldType.ftWideString:
						case TFieldType.ftGuid:
							// Only the last key field, and only if it is a string type, gets the
							// trailing * for partial matching.
							if (((F == (FieldList.Count - 1)) 
										&& ((Options & TLocateOptions.loPartialKey) != 0)))
							{
								FieldText = SysUtils.QuotedStr(Variants.VarToStr(FieldValue) + "*", '\'');
							}
							else
							{
								FieldText = SysUtils.QuotedStr(Variants.VarToStr(FieldValue), '\'');
							}
							break;
						case TFieldType.ftDate:
						case TFieldType.ftTime:
						case TFieldType.ftDateTime:
						case TFieldType.ftTimeStamp:
							FieldText = SysUtils.Format("'%s'", new object[] { Variants.VarToStr(FieldValue) });
							break;
						case TFieldType.ftSmallint:
						case TFieldType.ftInteger:
						case TFieldType.ftWord:
						case TFieldType.ftBoolean:
						case TFieldType.ftFloat:
						case TFieldType.ftCurrency:
						case TFieldType.ftBCD:
						case TFieldType.ftAutoInc:
						case TFieldType.ftLargeint:
						case TFieldType.ftFMTBcd:
							FieldText = Variants.VarToStr(FieldValue);
							break;
						// Blob, object and other unsupported types raise SBadFieldType with the
						// field name.
						case TFieldType.ftUnknown:
						case TFieldType.ftBytes:
						case TFieldType.ftVarBytes:
						case TFieldType.ftBlob:
						case TFieldType.ftGraphic:
						case TFieldType.ftFmtMemo:
						case TFieldType.ftParadoxOle:
						case TFieldType.ftDBaseOle:
						case TFieldType.ftTypedBinary:
						case TFieldType.ftCursor:
						case TFieldType.ftADT:
						case TFieldType.ftReference:
						case TFieldType.ftDataSet:
						case TFieldType.ftOraBlob:
						case TFieldType.ftOraClob:
						case TFieldType.ftVariant:
						case TFieldType.ftInterface:
						case TFieldType.ftIDispatch:
						default:
							Db.DatabaseErrorFmt(DBConsts.SBadFieldType, new object[] { ((TField)FieldList[F]).FieldName }, null);
							break;
					}
					if ((S != ""))
					{
						S += " and ";
					}
					// Null keys become IS NULL, so the formatted FieldText is not used for them.
					if (Variants.VarIsNull(FieldValue))
					{
						S += SysUtils.Format("[%s] IS NULL", new object[] { ((TField)FieldList[F]).FieldName });
					}
					else
					{
						S += SysUtils.Format("[%s]=%s", new object[] { ((TField)FieldList[F]).FieldName, FieldText });
					}
				}
				if ((Options & TLocateOptions.loCaseInsensitive) != 0)
				{
					FilterOptions = TFilterOptions.foCaseInsensitive;
				}
				// Without loPartialKey, foNoPartialCompare is added so that a literal * in a value
				// does not act as a wildcard.
				if ((Options & TLocateOptions.loPartialKey) == 0)
				{
					FilterOptions = (FilterOptions | TFilterOptions.foNoPartialCompare);
				}
				Parser = new TExprParser(this, S, FilterOptions, (TParserOptions)0, "", null, DSIntf.FieldTypeMap);
				try
				{
					DSCursor.MoveToBOF();
					// The compiled filter is copied into unmanaged memory for the locate call and
					// freed right after it.
					nint ose = System.Runtime.InteropServices.Marshal.AllocHGlobal(Parser.DataSize);
					try
					{
						System.Runtime.InteropServices.Marshal.Copy(Parser.FilterData, 0, ose, Parser.DataSize);
						rc = DSCursor.LocateWithFilter(ose, (uint)Parser.DataSize);
					}
					finally
					{
						System.Runtime.InteropServices.Marshal.FreeHGlobal(ose);
					}
					if ((rc == 0))
					{
						DSCursor.GetCurrentRecord(this.TempBuffer());
					}
				}
				finally
				{
					Parser.Free();
				}
			}
			finally
			{
				FieldList.Free();
			}
			bool result = (rc == 0);
			return result;
		}
		/// <summary>
		/// Chooses the engine data source in order. A file named by FileName (unless a file open is
		/// already under way) is read into FSavedPacket. A nested dataset takes its embedded engine
		/// from the parent. Otherwise the saved packet is used, or a packet is fetched from the
		/// provider with metadata and parameters. FSavePacketOnClose stays false until opening
		/// succeeds.
		/// </summary>
		protected internal override void OpenCursor(bool InfoQuery)
		{
			nint Packet = System.IntPtr.Zero;
			FProviderEOF = true;
			FSavePacketOnClose = false;
			PrepareOpenCursor(this);
			bool Exists;
			if ((!FOpeningFile 
						&& !string.IsNullOrEmpty(FileName)))
			{
				Exists = System.IO.File.Exists(FileName);
				if (Exists)
				{
					TFileStream FileStream = new TFileStream(FileName, (ushort)32);
					try
					{
						ReadDataPacket(FileStream, false);
					}
					finally
					{
						FileStream.Free();
					}
				}
			}
			if ((DataSetField != null))
			{
				FParentDataSet = (TCustomClientDataSet)DataSetField.DataSet;
				OpenParentDataSet(FParentDataSet);
				if ((FDSBase == null))
				{
					FDSBase = new TDSBaseWrapper();
				}
				// The nested engine comes from the parent's DSBase for this field number, so the
				// parent is opened first.
				Check(FParentDataSet.DSBase.GetEmbeddedDS((uint)DataSetField.FieldNo, out FDSBase.FDSBase));
				FieldDefs.HiddenFields = FParentDataSet.FieldDefs.HiddenFields;
			}
			else if ((DSBase == null))
			{
				if (((FSavedPacket != null) 
							&& (FSavedPacket.FPacket != System.IntPtr.Zero)))
				{
					Packet = FSavedPacket.FPacket;
				}
				else
				{
					Packet = DoGetRecords(FPacketRecords, out int ROut, (byte)TGetRecordOptions.grMetaData, CommandText, DBClient.PackageParams(Params, TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult));
					// ProviderEOF is set when the provider returns a different count than
					// FPacketRecords asked for.
					ProviderEOF = !(ROut == FPacketRecords);
				}
				if ((Packet == System.IntPtr.Zero))
				{
					Db.DatabaseError(MidConst.SNoDataProvider, this);
				}
				DSBase = CreateDSBase();
				Check(DSBase.AppendData(Packet, (Borland.Delphi.LongBool)((ProviderEOF)?- 1:0)));
			}
			base.OpenCursor(InfoQuery);
			// A clone whose source is past BOF starts at the source's current record.
			if ((!InfoQuery 
						&& ((FCloneSource != null) 
							&& !FCloneSource.Bof)))
			{
				SyncCursors(DSCursor, FCloneSource.DSCursor);
				CursorPosChanged();
				Resync(0);
			}
			// The saved packet has now been consumed by the engine, so it is cleared.
			ClearSavedPacket();
			FSavePacketOnClose = true;
		}
		protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if ((Operation == TOperation.opRemove)
				&& AComponent.Equals(RemoteServer))
			{
				RemoteServer = null;
			}
			if ((Operation == TOperation.opRemove)
				&& AComponent.Equals(FCloneSource))
			{
				// Before the clone source is released, its ProviderEOF state is copied so this
				// dataset keeps it.
				FProviderEOF = FCloneSource.ProviderEOF;
				FCloneSource = null;
			}
			if ((Operation == TOperation.opRemove)
				&& AComponent.Equals(FConnectionBroker))
			{
				FConnectionBroker = null;
			}
		}
		/// <summary>
		/// Ends key editing. Commit keeps the edited key and records its Modified flag; otherwise
		/// the key is restored from the copy in FKeyBuffers[5]. The state then returns to browse.
		/// </summary>
		protected internal void PostKeyBuffer(bool Commit)
		{
			DataEvent(TDataEvent.deCheckBrowseMode, null);
			if (Commit)
			{
				FKeyBuffers[(int)FKeyBuffer].Modified = Modified;
			}
			else
			{
				CopyKeyBuffer(FKeyBuffers[5], ref FKeyBuffers[(int)FKeyBuffer]);
			}
			SetState(TDataSetState.dsBrowse);
			DataEvent(TDataEvent.deDataSetChange, 0);
		}
		protected internal override void RefreshInternalCalcFields(nint Buffer)
		{
			CalculateFields(Buffer);
		}
		/// <summary>
		/// With ReadSize the packet length is a 4-byte prefix in the stream; otherwise the rest of
		/// the stream is read. A count of 0 leaves any saved packet in place.
		/// </summary>
		protected internal void ReadDataPacket(TStream Stream, bool ReadSize)
		{
			int Count = 0;
			byte[] Data = null;
			if (ReadSize)
			{
				Stream.ReadBuffer(ref Count, 4);
			}
			else
			{
				Count = (int)(Stream.Size - Stream.Position);
			}
			if ((Count > 0))
			{
				ClearSavedPacket();
				Data = new byte[Count];
				Stream.Read(ref Data, Count);

				if (FSavedPacket == null)
				{
					FSavedPacket = new TDataPacketWrapper();
				}
				FSavedPacket.FPacket = DSIntf.VarToDataPacket(OleVariantHelper.ImplicitConvFrom(Data));
			}
		}
		/// <summary>
		/// Each aggregate whose field matches is deactivated and reloaded from its field
		/// definition.
		/// </summary>
		protected internal override void ResetAggField(TField Field)
		{
			for (int I = 0; I <= AggFields.Count - 1; I++)
			{
				if (AggFields[I].Equals(Field))
				{
					TAggregateField AggFieldDef = (TAggregateField)AggFields[I];
					TAggregate ThisAggregate = AggFieldDef.Handle as TAggregate;
					if (ThisAggregate != null)
					{
						ThisAggregate.Active = false;
						ThisAggregate.Assign(AggFieldDef);
					}
				}
			}
		}
		protected internal bool ResetCursorRange()
		{
			bool result = false;
			// An applied range exists when key buffer 3 or 4 is modified; it is dropped and both
			// are reinitialized, and true reports that the range changed.
			if ((FKeyBuffers[3].Modified 
						|| FKeyBuffers[4].Modified))
			{
				Check(DSCursor.DropRange());
				InitKeyBuffer(ref FKeyBuffers[3]);
				InitKeyBuffer(ref FKeyBuffers[4]);
				DestroyLookupCursor();
				result = true;
			}
			return result;
		}
		protected internal virtual void SetAggregates(TAggregates Value)
		{
			FAggregates.Assign(Value);
		}
		protected internal virtual void SetAppServer(IAppServer Value)
		{
			FAppServer = Value;
			// A non-null server replaces any saved packet, so the next open fetches from the
			// server.
			if ((Value != null))
			{
				ClearSavedPacket();
			}
		}
		protected internal override void SetBookmarkData(nint Buffer, nint Bookmark)
		{
			// Copies BookmarkSize bytes from the bookmark into the active buffer at FBookmarkOfs.
			for (int I = 0; I <= BookmarkSize - 1; I++)
			{
				System.Runtime.InteropServices.Marshal.WriteByte(this.ActiveBuffer(), (int)(FBookmarkOfs + I), System.Runtime.InteropServices.Marshal.ReadByte(Bookmark, I));
			}
		}
		protected internal override void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value)
		{
			// TRecInfo is read out, changed and written back, since the record info lives in
			// unmanaged memory at FRecInfoOfs.
			nint P = (nint)(Buffer + FRecInfoOfs);
			TRecInfo recInfo = (TRecInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(P, typeof(TRecInfo));
			recInfo.BookmarkFlag = Value;
			System.Runtime.InteropServices.Marshal.StructureToPtr(recInfo, P, false);
		}
		protected internal virtual void SetCommandText(string Value)
		{
			if (FCommandText != Value)
			{
				FCommandText = Value;
				// New SQL is parsed into a fresh parameter list, which takes values from the
				// existing FParams before replacing it; empty text clears all parameters.
				if (!string.IsNullOrEmpty(Value))
				{
					TParams TmpParams = new TParams(this);
					try
					{
						TmpParams.ParseSQL(Value, true);
						TmpParams.AssignValues(FParams);
						FParams.Clear();
						FParams.Assign(TmpParams);
					}
					finally
					{
						TmpParams.Free();
					}
				}
				else
				{
					FParams.Clear();
				}
			}
		}
		protected internal bool SetCursorRange()
		{
			bool result = false;
			// Applies the pending keys only when they differ from the applied ones over
			// FRecordSize bytes. An unmodified key is passed as a zero pointer, leaving that end
			// open, and the inclusive flags are -1 when not Exclusive. Copying the pending keys
			// into 3 and 4 makes a repeat call with the same keys return false.
			if ((!DBClient.KeyBuffersEqual(FKeyBuffers[1], FKeyBuffers[3], FRecordSize) 
						|| !DBClient.KeyBuffersEqual(FKeyBuffers[2], FKeyBuffers[4], FRecordSize)))
			{
				CheckProviderEOF();
				TKeyBuffer KeyBuffer1 = FKeyBuffers[1];
				TKeyBuffer KeyBuffer2 = FKeyBuffers[2];
				nint Buffer1 = KeyBuffer1.Data;
				if (!KeyBuffer1.Modified)
				{
					Buffer1 = System.IntPtr.Zero;
				}
				nint Buffer2 = KeyBuffer2.Data;
				if (!KeyBuffer2.Modified)
				{
					Buffer2 = System.IntPtr.Zero;
				}
				Check(DSCursor.SetRange((uint)KeyBuffer1.FieldCount, Buffer1, (Borland.Delphi.LongBool)((!KeyBuffer1.Exclusive)?- 1:0), Buffer2, (Borland.Delphi.LongBool)((!KeyBuffer2.Exclusive)?- 1:0)));
				CopyKeyBuffer(FKeyBuffers[1], ref FKeyBuffers[3]);
				CopyKeyBuffer(FKeyBuffers[2], ref FKeyBuffers[4]);
				DestroyLookupCursor();
				result = true;
			}
			return result;
		}
		protected internal override void SetDataSetField(TDataSetField Value)
		{
			// Becoming a nested dataset closes it and clears provider, server and file sources,
			// because the data will come from the parent.
			if ((Value != null))
			{
				Close();
				ProviderName = "";
				RemoteServer = null;
				FileName = "";
			}
			base.SetDataSetField(Value);
		}
	}
}
