/*
 * Binds a dataset to one named table through the cursor handles of the BDE calls. It covers
 * opening, index selection, master-detail ranges, key searches and table maintenance. CreateHandle
 * opens the cursor through GetHandle and PrepareCursor then finishes the index switch and the
 * master range. FIndexName holds either an index name or a ';'-separated field list, and
 * FFieldsIndex records which one it is; GetIndexParams turns either form into the native name and
 * tag that the cursor calls need. Maintenance methods such as CreateTable, AddIndex, DeleteIndex,
 * EmptyTable and RenameTable work either on the open cursor or by table name. The by-name path
 * sets the dbfExists flag around the call. Locale changes are paired: SetTempLocale returns a
 * value that RestoreLocale later takes back in a finally block.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using Borland.Delphi;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl
{
	/// <exclude/>
	[TUnitName("Borland.Vcl.DBTables")]
	public class TTable : TDBDataSet
	{
		/// <summary>
		/// Bit positions passed to SetDBFlag. Each operation below sets one before it works on the
		/// table without an open cursor, then clears or restores it in a finally block.
		/// </summary>
		private const int dbfExists = 3;
		private const int dbfCursor = 4;
		private const int dbfIndexDef = 5;
		private const int dbfCreateLocaleCheck = 9;

		/// <summary>
		/// Gates FieldDefsStored and IndexDefsStored; DefChanged turns it on whenever a definition
		/// changes.
		/// </summary>
		internal bool FStoreDefs;
		internal TIndexDefs FIndexDefs;
		internal TMasterDataLink FMasterLink;
		/// <summary>
		/// Sent to the open call as 0 when true and as 0xFFFF when false.
		/// </summary>
		internal bool FDefaultIndex;
		internal bool FExclusive;
		internal bool FReadOnly;
		internal TTableType FTableType;
		/// <summary>
		/// Tells how FIndexName is read: true means a field list, false means an index name.
		/// GetIndexName and GetIndexFieldNames each return "" for the other meaning.
		/// </summary>
		internal bool FFieldsIndex;
		internal string FTableName;
		internal string FIndexName;
		internal TStrings FIndexFiles;
		/// <summary>
		/// Cloned cursor cached for lookups. It stays valid only while FLookupKeyFields and
		/// FLookupCaseIns match the request, and DestroyLookupCursor resets all three.
		/// </summary>
		internal IntPtr FLookupHandle;
		internal string FLookupKeyFields;
		/// <summary>
		/// Level used when no cursor is open and when CreateTable builds the optional LEVEL
		/// parameter.
		/// </summary>
		internal int FTableLevel;
		internal bool FLookupCaseIns;
		/// <summary>
		/// Cache for NativeTableName; it is filled on the first call that finds it empty.
		/// </summary>
		internal string FNativeTableName;

		/// <summary>
		/// Ordinal, case-sensitive comparison that treats null as "". So CompareStr(null, "") is 0,
		/// and callers can test emptiness without checking for null.
		/// </summary>
		private static int CompareStr(string S1, string S2)
		{
			return string.CompareOrdinal(S1 ?? "", S2 ?? "");
		}

		/// <summary>
		/// Does nothing unless the master link is active and names at least one field.
		/// SetLinkRanges gets the master fields, and SetCursorRange then applies the range to the
		/// cursor.
		/// </summary>
		internal void CheckMasterRange()
		{
			if (FMasterLink.Active && FMasterLink.Fields.Count > 0)
			{
				SetLinkRanges(FMasterLink.Fields);
				SetCursorRange();
			}
		}
		
		/// <summary>
		/// Turns a native index descriptor into the name, source file, field expression,
		/// descending-field list and options kept in TIndexDefs. An empty szTagName means szName is
		/// the index itself and Source is "". Otherwise the tag becomes the name and szName becomes
		/// the source file, converted with a zero locale. Both results are cut down to their
		/// file-name part.
		/// </summary>
		internal void DecodeIndexDesc(IDXDesc IndexDesc, ref string Source, ref string Name, ref string FieldExpression, ref string DescFields, ref TIndexOptions Options)
		{
			string fieldName;
			int i, stop;
			string src, szName, szTagName, s;
			TIndexOptions opts;
			
			s = IndexDesc.szTagName;
			if (s==null || s.Length==0)
			{
				szName = IndexDesc.szName;
				Source = "";
			}
			else
			{
				src = IndexDesc.szName;
				szName = IndexDesc.szTagName;
				DBTables.NativeToAnsi(new IntPtr(0), src, ref Source);
			}
			DBTables.NativeToAnsi(Locale, szName, ref Name);
			szName = Path.GetFileName(Name); Name = szName;
			szTagName = Path.GetFileName(Source); Source = szTagName;
			opts = 0;
			// Each flag counts as set when its value, read as short, is nonzero.
			if ((short)IndexDesc.bPrimary!=0) opts |= TIndexOptions.ixPrimary;
			if ((short)IndexDesc.bUnique!=0) opts |= TIndexOptions.ixUnique;
			if ((short)IndexDesc.bDescending!=0) opts |= TIndexOptions.ixDescending;
			if ((short)IndexDesc.bCaseInsensitive!=0) opts |= TIndexOptions.ixCaseInsensitive;
			// The maintained flag works the other way round: zero here sets ixNonMaintained.
			if ((short)IndexDesc.bMaintained==0) opts |= TIndexOptions.ixNonMaintained;
			if ((short)IndexDesc.bExpIdx!=0)
			{
				DBTables.NativeToAnsi(Locale, IndexDesc.szKeyExp, ref FieldExpression);
				opts |= TIndexOptions.ixExpression;
			}
			else
			{
				FieldExpression = "";
				DescFields = "";
				// aiKeyFld holds 1-based field numbers, so one is subtracted to index
				// FieldDefList. Example: key fields [2,5] with abDescending [0,1] give
				// FieldExpression "F2;F5" and DescFields "F5", where F2 and F5 are the names in
				// those slots.
				for (i = 0, stop = IndexDesc.iFldsInKey; i < stop; i++)
				{
					fieldName = FieldDefList[IndexDesc.aiKeyFld[i]-1].Name;
					AddFieldName(ref FieldExpression, fieldName);
					if (IndexDesc.abDescending[i]!=0) AddFieldName(ref DescFields, fieldName);
				}
				// When the whole index is descending and every key field is listed as descending,
				// ixDescending already says so and DescFields is cleared. Example: FieldExpression
				// "A;B" and DescFields "A;B" leave DescFields "".
				if ((short)IndexDesc.bDescending!=0 && CompareStr(DescFields, FieldExpression)==0) DescFields = "";
			}
			Options = opts;
		}
		
		internal bool FieldDefsStored() { return (StoreDefs && FieldDefs.Count>0); }
		/// <summary>
		/// Reads a driver property into a 32-character buffer; a failed read goes to
		/// DBTables.Check. A reply of "STANDARD" (case-insensitive) is replaced by the table type
		/// name from GetTableTypeName.
		/// </summary>
		internal string GetDriverTypeName()
		{
			StringBuilder driverName;
			string result;
			UInt16 bytes;

			driverName = new StringBuilder (32);
			DBTables.Check(BDE.DbiGetProp(DBHandle, 262146, driverName, (UInt16)driverName.Capacity, out bytes));
			result = driverName.ToString ();
			if (SysUtils.CompareText(result, "STANDARD")==0)
			{
				result = GetTableTypeName();
			}
			return result;
		}

		/// <summary>
		/// An active table counts as existing straight away, and an empty TableName gives false.
		/// Otherwise SQL databases probe by opening the field list, and file databases check the
		/// path from GetFileName with File.Exists. dbfExists stays set only for the probe.
		/// </summary>
		internal bool GetExists()
		{
			string tblFileName;
			IntPtr FieldList;
			UInt16 result;
			bool isXbase;
			bool result_;

			result_ = Active;
			if (!result_ && CompareStr(TableName, "")!=0)
			{
				SetDBFlag(dbfExists, true);
				try
				{
					if (Database.IsSQLBased)
					{
						result = BDE.DbiOpenFieldList(DBHandle, NativeTableName(), IntPtr.Zero, (LongBool)0, out FieldList);
						// On success the probe cursor is closed at once. Two specific result codes
						// mean "not there" and return false; any other code goes to DbiError.
						result_ = result==0;
						if (result_)
						{
							BDE.DbiCloseCursor(ref FieldList);
						}
						else
						{
							if (result!=0x2728 && result!=0x2208)
							{
								DBTables.DbiError(result);
							}
						}
					}
					else
					{
						tblFileName = GetFileName();
						isXbase = File.Exists(tblFileName);
						result_ = isXbase;
					}
				}
				finally
				{
					SetDBFlag(dbfExists, false);
				}
			}
			return result_;
		}
		/// <summary>
		/// Returns FIndexName only when it holds a field list, so the IndexFieldNames and IndexName
		/// properties are never non-empty together.
		/// </summary>
		internal string GetIndexFieldNames()
		{
			string result;
			if (FFieldsIndex)
			{
				result = FIndexName;
			}
			else
			{
				result = "";
			}
			return result;
		}

		internal string GetIndexName()
		{
			string result;
			if (FFieldsIndex)
			{
				result = "";
			}
			else
			{
				result = FIndexName;
			}
			return result;
		}

		/// <summary>
		/// Resolves an index name or field list to the native name and tag used by the cursor
		/// calls. An empty IndexName returns "" for both.
		/// </summary>
		internal void GetIndexParams(string IndexName, bool FieldsIndex, ref string IndexedName, ref string IndexTag)
		{
			bool isXBase;
			int i, stop;
			TIndexDefs idxDefs;
			string curIndexName;
			string s;
			string tag;
			
			s = "";
			tag = "";
			if (CompareStr(IndexName, "")!=0)
			{
				// Refreshes IndexDefs so the lookups below see the current indexes.
				IndexDefs.Update();
				curIndexName = IndexName;
				// Switches to the table's language driver locale for the conversions; the finally
				// block restores it.
				IntPtr localeSave = SetTempLocale(true);
				try
				{
					if (FieldsIndex)
					{
						// With pseudo indexes each ';' becomes '@' and a '@' is put in front.
						// Example: "Name;City" becomes "@Name@City". The string keeps its length
						// while it is scanned, so the loop bound stays valid.
						if (Database.FPseudoIndexes)
						{
							for (i = 1, stop = curIndexName.Length; i <= stop; i++)
								if (curIndexName[i-1] == ';') curIndexName = curIndexName.Substring(0, i-1) + "@" + curIndexName.Substring(i);
							curIndexName = "@" + curIndexName;
						}
						else
						{
							curIndexName = IndexDefs.FindIndexForFields(IndexName).Name;
						}
					}
					// On xBase tables anything without the .NDX extension (compared upper-cased)
					// is handled as a tag. The name then comes from the matching IndexDef's
					// Source, and an unknown name reports SIndexDoesNotExist.
					if (IsXBaseTable())
					{
						isXBase = CompareStr(SysUtils.WideUpperCase(Path.GetExtension(curIndexName)), ".NDX")!=0;
					}
					else isXBase = false;
					if (isXBase)
					{
						tag = DBTables.AnsiToNative(Locale, curIndexName, 31);
						idxDefs = IndexDefs;
						i = idxDefs.IndexOf(curIndexName);
						if (i != -1)
						{
						  curIndexName = idxDefs[i].Source;
						}
						else
						{
							Db.DatabaseErrorFmt(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SIndexDoesNotExist"), new object[] { IndexName }, this);
						}
						// The source file name is converted with a zero locale, matching how
						// DecodeIndexDesc reads it back.
						s = DBTables.AnsiToNative(new IntPtr(0), curIndexName, 127);
					}
					else
					{
						// Non-tag indexes are converted in the table locale, up to 127 characters,
						// and get no tag.
						s = DBTables.AnsiToNative(Locale, curIndexName, 127);
					}
				}
				finally
				{
					RestoreLocale(localeSave);
				}
			}
			IndexedName = s;
			IndexTag = tag;
		}
		internal string GetMasterFields() { return FMasterLink.FieldNames; }
		/// <summary>
		/// SQL databases get "". Other databases index the driver-name table by GetTableType, so a
		/// ttDefault table type is first resolved from the extension.
		/// </summary>
		internal string GetTableTypeName()
		{
			string result;
			if (Database.IsSQLBased)
			{
				result = "";
			}
			else
			{
				result = DelphiSystem.bpv(DBTables.TableTypeDriverNames[(byte)GetTableType()].Data);
			}
			return result;
		}
		
		/// <summary>
		/// With an open cursor the level is read from a cursor property. Otherwise it is the value
		/// last given to the TableLevel setter.
		/// </summary>
		internal int GetTableLevel()
		{
			int result;
			if (Handle != ((IntPtr)(0)))
			{
				result = DBTables.GetIntProp(Handle, 327683);
			}
			else result = FTableLevel;
			return result;
		}
		
		internal bool IndexDefsStored() { return (StoreDefs && IndexDefs.Count>0); }
		/// <summary>
		/// Table types from ttDBase up to, but not including, ttASCII count as xBase, so this test
		/// depends on the enum order. Any other type falls back to a case-insensitive ".DBF"
		/// extension check.
		/// </summary>
		internal bool IsXBaseTable()
		{
			bool result;
			TTableType tblType;
			string filename, ext;
			
			tblType = TableType;
			if (tblType >= TTableType.ttDBase && tblType < TTableType.ttASCII)
			{
				result = true;
			}
			else
			{
				filename = TableName;
				ext = Path.GetExtension(filename);
				result = SysUtils.CompareText(ext, ".DBF")==0;
			}
			return result;
		}
		
		/// <summary>
		/// Runs when the master record changes. Pending edits are checked first, then the range is
		/// rebuilt from the master fields and applied, which moves to the first record.
		/// </summary>
		internal void MasterChanged(object Sender)
		{
			CheckBrowseMode();
			UpdateRange();
			ApplyRange();
		}
		
		/// <summary>
		/// Drops the detail range when the master link is disabled.
		/// </summary>
		internal void MasterDisabled(object Sender) { CancelRange(); }
		internal void SetDataSource(TDataSource Value)
		{
			// Rejects a source that would make the links circular before the link is changed.
			if (IsLinkedTo(Value))
			{
				Db.DatabaseError(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SCircularDataLink"), this);
			}
			FMasterLink.DataSource = Value;
		}
		
		/// <summary>
		/// CheckInactive means these settings can only change while the table is closed.
		/// </summary>
		internal void SetExclusive(bool Value)
		{
			CheckInactive();
			FExclusive = Value;
		}
		
		internal void SetIndexDefs(TIndexDefs Value) { IndexDefs.Assign(Value); }
		/// <summary>
		/// Does nothing if both the value and its kind (name or field list) are unchanged. On an
		/// open table the cursor switches first, using the new value passed in, and the master
		/// range is reapplied. Only then are the fields stored, and Resync runs with the new state.
		/// </summary>
		internal void SetIndex(string Value, bool FieldsIndex)
		{
			string iName = null;
			string tag = null;

			if (Active) CheckBrowseMode();
			if (CompareStr(FIndexName, Value)!=0 || FFieldsIndex!=FieldsIndex)
			{
				if (Active)
				{
					GetIndexParams(Value, FieldsIndex, ref iName, ref tag);
					SwitchToIndex(iName, tag);
					CheckMasterRange();
				}
				FIndexName = Value;
				FFieldsIndex = FieldsIndex;
				if (Active) Resync(0);
			}
		}
		/// <summary>
		/// An empty value is stored as an index name. Clearing IndexFieldNames therefore also
		/// leaves IndexName empty, and the default order is used.
		/// </summary>
		internal void SetIndexFieldNames(string Value)
		{
			SetIndex(Value, (CompareStr(Value, "")!=0));
		}

		internal void SetIndexFiles(TStrings Value)
		{
			FIndexFiles.Assign(Value);
		}
		/// <summary>
		/// Always stores a name, so setting IndexName clears any IndexFieldNames.
		/// </summary>
		internal void SetIndexName(string Value) { SetIndex(Value, false); }
		internal void SetMasterFields(string Value) { FMasterLink.FieldNames = Value; }
		internal void SetReadOnly(bool Value)
		{
			CheckInactive();
			FReadOnly = Value;
		}
		
		/// <summary>
		/// ltReadLock maps to a read lock and every other lock type to a write lock. It needs an
		/// open table.
		/// </summary>
		internal void SetTableLock(TLockType LockType, bool Lock)
		{
			DBILockType lt;

			CheckActive();
			if (LockType==TLockType.ltReadLock)
			{
				lt = DBILockType.dbiREADLOCK;
			}
			else
			{
				lt = DBILockType.dbiWRITELOCK;
			}
			if (Lock)
			{
				DBTables.Check(BDE.DbiAcqTableLock(Handle, lt));
			}
			else
			{
				DBTables.Check(BDE.DbiRelTableLock(Handle, (LongBool)0, lt));
			}
		}
		internal void SetTableType(TTableType Value)
		{
			CheckInactive();
			FTableType = Value;
		}

		/// <summary>
		/// Returns the value RestoreLocale needs later. If there is no open cursor, or ActiveCheck
		/// is false, the current locale is returned and the table's language driver is loaded by
		/// name. A different driver becomes the locale, and RestoreLocale unloads it later; the
		/// same one is unloaded again at once. An empty driver name skips the load. With an open
		/// cursor the cursor's own locale is set and returned, so on success RestoreLocale finds
		/// nothing to undo.
		/// </summary>
		internal IntPtr SetTempLocale(bool ActiveCheck)
		{
			IntPtr result;
			string localeName;
			IntPtr newLocale = IntPtr.Zero;
			
			if (!ActiveCheck || FHandle==((IntPtr)(0)))
			{
				result = Locale;
				localeName = GetLanguageDriverName();
				if (CompareStr(localeName, "") != 0 && BDE.OsLdLoadBySymbName(localeName, ref newLocale) == 0)
				{
					if (newLocale != Locale)
					{
						SetLocale(newLocale);
					}
					else
					{
						BDE.OsLdUnloadObj(ref newLocale);
					}
				}
			}
			else
			{
				if (BDE.DbiGetLdObj(FHandle, out newLocale) == 0)
				{
					SetLocale(newLocale);
				}
				result = newLocale;
			}
			return result;
		}

		/// <summary>
		/// Unloads the current locale and puts the saved one back. This happens only if the locale
		/// changed and the current one is nonzero.
		/// </summary>
		internal void RestoreLocale(IntPtr LocaleSave)
		{
			if (LocaleSave != Locale && Locale != ((IntPtr)(0)))
			{
				BDE.OsLdUnloadObj(ref FLocale);
				SetLocale(LocaleSave);
			}
		}
		internal void UpdateRange() { SetLinkRanges(FMasterLink.Fields); }
		/// <summary>
		/// Picks the default order in this sequence: IndexName, then IndexFieldNames, then the
		/// first primary index, then the first unique index. GetFieldList checks that the
		/// candidate's fields exist; if that throws, the candidate is dropped and the next rule is
		/// tried. The result is a copy made with Assign, so the caller owns it and IndexDefs is
		/// untouched.
		/// </summary>
		protected internal override TIndexDef PSGetDefaultOrder()
		{
			TIndexDef result;

			result = null;
			IndexDefs.Update();
			try
			{
				if (CompareStr(IndexName, "")!=0)
				{
					result = IndexDefs.Find(IndexName);
				}
				else if (CompareStr(IndexFieldNames, "")!=0)
				{
					result = IndexDefs.FindIndexForFields(IndexFieldNames);
				}
				if (result != null) GetFieldList(null, result.Fields);
			}
			catch (Exception ex)
			{
				// The exception is taken in and discarded, and only the candidate is cleared.
				object E = (ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
				DelphiSystem.bns = E;
				result = null;
				DelphiSystem.bns = null;
			}
			if (result == null) result = FindIndexDefByOption(this, TIndexOption.ixPrimary);
			if (result == null) result = FindIndexDefByOption(this, TIndexOption.ixUnique);
			if (result != null)
			{
				TIndexDef defaultOrder = new TIndexDef(null);
				defaultOrder.Assign(result);
				result = defaultOrder;
			}
			else result = null;
			return result;
		}

		/// <summary>
		/// Uses the base key fields when it has any. Otherwise, on an existing table, it takes the
		/// first unique index whose fields are all present among the dataset's fields. When no
		/// fields are created yet (FieldCount 0), the first unique index is accepted as it is.
		/// Example: unique index "ID;Code" with both fields present returns "ID;Code".
		/// </summary>
		protected internal override string PSGetKeyFields()
		{
			bool found;
			int i, stop;
			string flds;
			
			flds = base.PSGetKeyFields();
			if (CompareStr(flds, "")==0 && Exists)
			{
				found = false;
				IndexDefs.Update();
				for (i = 0, stop = IndexDefs.Count-1; i <= stop; i++)
				{
					if (0 != (IndexDefs[i].Options & TIndexOptions.ixUnique))
					{
						flds = IndexDefs[i].Fields;
						found = FieldCount==0;
						if (!found)
						{
							int start = 1;
							// ExtractFieldName moves start past each name; one missing field
							// rejects this index.
							while (start <= (flds==null ? 0 : flds.Length))
							{
								found = FindField(Db.ExtractFieldName(flds, ref start))!=null;
								if (!found) break;
							}
						}
						if (found==true) break;
					}
				}
				if (!found) flds = "";
			}
			return flds;
		}
		protected internal override string PSGetTableName() { return TableName; }
		protected internal override TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes)
		{
			TIndexDefs result;
			result = GetIndexDefs(IndexDefs, IndexTypes);
			return result;
		}

		/// <summary>
		/// An empty command text leaves TableName unchanged.
		/// </summary>
		protected internal override void PSSetCommandText(string CommandText)
		{
			if (CompareStr(CommandText, "") != 0) TableName = CommandText;
		}
		/// <summary>
		/// Applies the parameters as both range start and range end, so the range only matches rows
		/// equal to them. No parameters cancel any range on an open table. PSReset runs in both
		/// cases.
		/// </summary>
		protected internal override void PSSetParams(TParams AParams)
		{
			gr paramsInfo = new gr();
			
			paramsInfo.AParams = AParams;
			if (paramsInfo.AParams.Count>0)
			{
				Open();
				SetRangeStart();
				SetParamValues(this, ref paramsInfo);
				SetRangeEnd();
				SetParamValues(this, ref paramsInfo);
				ApplyRange();
			}
			else if (Active) CancelRange();
			PSReset();
		}
		/// <summary>
		/// Raises SNoTableName for an empty name and marks IndexDefs stale so they are read again.
		/// SQL tables open directly on the chosen index. File tables open without an index, and
		/// FHandle is stored first so that GetIndexParams sees an open cursor. The cursor's locale
		/// is taken before the index is resolved. Only a production index is switched to here;
		/// PrepareCursor handles the rest.
		/// </summary>
		protected internal override IntPtr CreateHandle()
		{
			IntPtr result;
			string indexName = null, tag = null;
			IntPtr localeHandle;
			
			if (CompareStr(FTableName, "")==0)
			{
				Db.DatabaseError(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SNoTableName"), this);
			}
			IndexDefs.Updated = false;
			if (Database.IsSQLBased)
			{
				GetIndexParams(FIndexName, FFieldsIndex, ref indexName, ref tag);
				result = GetHandle(indexName, tag);
			}
			else
			{
				result = GetHandle("", "");
				FHandle = result;
				if (BDE.DbiGetLdObj(result, out localeHandle)==0) SetLocale(localeHandle);
				GetIndexParams(FIndexName, FFieldsIndex, ref indexName, ref tag);
				if (CompareStr(indexName, "")!=0 && IsProductionIndex(indexName))
				{
					DBTables.Check(BDE.DbiSwitchToIndex(ref result, indexName, tag, 0, (LongBool)0));
				}
			}
			return result;
		}

		/// <summary>
		/// A property change marks IndexDefs stale before the base class handles the event.
		/// </summary>
		protected internal override void DataEvent(TDataEvent Event, object Info)
		{
			if (TDataEvent.dePropertyChange == Event && IndexDefs != null)
			{
				IndexDefs.Updated = false;
			}
			base.DataEvent(Event, Info);
		}
		/// <summary>
		/// Any definition change turns StoreDefs on, so the definitions are kept.
		/// </summary>
		protected internal override void DefChanged(object Sender) { StoreDefs = true; }
		/// <summary>
		/// The lookup cursor is a clone of the main cursor, so it is closed before the main handle.
		/// </summary>
		protected internal override void DestroyHandle()
		{
			DestroyLookupCursor();
			base.DestroyHandle();
		}

		/// <summary>
		/// Clearing FLookupKeyFields makes the next GetLookupCursor call build a new cursor.
		/// </summary>
		protected internal override void DestroyLookupCursor()
		{
			if (FLookupHandle != ((IntPtr)(0)))
			{
				BDE.DbiCloseCursor(ref FLookupHandle);
				FLookupHandle = ((IntPtr)(0));
				FLookupKeyFields = "";
			}
		}

		/// <summary>
		/// For a linked detail table the i-th master field is passed to the i-th index field
		/// through the IndexFields indexer, before the base new-record handling runs.
		/// </summary>
		protected internal override void DoOnNewRecord()
		{
			int i, stop;
			
			if (FMasterLink.Active && FMasterLink.Fields.Count > 0)
			{
				for (i = 0, stop = FMasterLink.Fields.Count-1; i <= stop; i++) this[i] = FMasterLink.Fields[i] as TField;
			}
			base.DoOnNewRecord();
		}

		/// <summary>
		/// Fills one native field descriptor. The name is capped at 31 characters, and the type and
		/// subtype come from maps indexed by TFieldType. Sized types put Size in iUnits1. BCD puts
		/// Precision in iUnits1, and any value outside 1..32 becomes 32; Size goes in iUnits2.
		/// Example: Precision 0 with Size 2 gives iUnits1 32 and iUnits2 2. Other types leave both
		/// unit fields as they were.
		/// </summary>
		protected internal void EncodeFieldDesc(ref FLDDesc FieldDesc, string Name, TFieldType DataType, int Size, int Precision)
		{
			FieldDesc.szName = DBTables.AnsiToNative(Locale, Name, 31);
			FieldDesc.iFldType = DBTables.FldTypeMap[(byte)DataType];
			FieldDesc.iSubType = DBTables.FldSubTypeMap[(byte)DataType];
			switch (DataType)
			{
				case TFieldType.ftBytes:
				case TFieldType.ftVarBytes:
				case TFieldType.ftBlob:
				case TFieldType.ftMemo:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftString:
				case TFieldType.ftFixedChar:
					FieldDesc.iUnits1 = (Int16)(Size);
					break;
				case TFieldType.ftBCD:
					if (Precision >= 1 && Precision <= 32)
					{
						FieldDesc.iUnits1 = (Int16)(Precision);
					}
					else
					{
						FieldDesc.iUnits1 = 32;
					}
					FieldDesc.iUnits2 = (Int16)(Size);
					break;
			}
		}

		/// <summary>
		/// Encodes an index definition into a native descriptor. Flags use -1 for true and 0 for
		/// false. bDescending starts set only when ixDescending is given and DescFields is empty;
		/// per-field descending flags take over otherwise. On xBase tables a maintained index is
		/// named as a tag (31 characters) and a non-maintained one as a file (260 characters).
		/// </summary>
		protected internal void EncodeIndexDesc(ref IDXDesc IndexDesc, string Name, string FieldExpression, TIndexOptions Options, string DescFields = "")
		{
			int i, stop;

			IndexDesc.bPrimary = (WordBool)(Int16)(((Options & TIndexOptions.ixPrimary)==0) ? 0 : -1);
			IndexDesc.bUnique = (WordBool)(Int16)(((Options & TIndexOptions.ixUnique)==0) ? 0 : -1);
			IndexDesc.bDescending = (WordBool)(Int16)(((Options & TIndexOptions.ixDescending)==0 || CompareStr(DescFields, "")!=0) ? 0 : -1);
			IndexDesc.bMaintained = (WordBool)(Int16)(((Options & TIndexOptions.ixNonMaintained)==0) ? -1 : 0);
			IndexDesc.bCaseInsensitive = (WordBool)(Int16)(((Options & TIndexOptions.ixCaseInsensitive)==0) ? 0 : -1);
			if (IsXBaseTable())
			{
				if ((short)IndexDesc.bMaintained != 0)
				{
					IndexDesc.szTagName = DBTables.AnsiToNative(Locale, Name, 31);
				}
				else
				{
					IndexDesc.szName = DBTables.AnsiToNative(Locale, Name, 260);
				}
			}
			else
			{
				IndexDesc.szName = DBTables.AnsiToNative(Locale, Name, 260);
			}
			if ((Options & TIndexOptions.ixExpression) != 0)
			{
				IndexDesc.bExpIdx = WordBool.MaxValue;
				IndexDesc.szKeyExp = DBTables.AnsiToNative(Locale, FieldExpression, 220);
			}
			else
			{
				// Appends up to 16 key fields, starting from the current iFldsInKey, so callers
				// pass a freshly initialised descriptor. Each field's descending flag copies
				// bDescending. Example: Fields "A;B;C" with DescFields "B" gives bDescending 0 and
				// flags [0,0,0] here.
				for (i = 1, stop = (FieldExpression==null ? 0 : FieldExpression.Length); i <= stop && IndexDesc.iFldsInKey<16; )
				{
					IndexDesc.aiKeyFld[IndexDesc.iFldsInKey] = (UInt16)FieldDefs.Find(Db.ExtractFieldName(FieldExpression, ref i)).FieldNo;
					IndexDesc.abDescending[IndexDesc.iFldsInKey] = (UInt16)(Int16)(IndexDesc.bDescending);
					IndexDesc.iFldsInKey++;
				}
				// Continuing the example: bDescending becomes set and only slot 1, which is B,
				// gets flag 1. A name that is not in the key reports SIndexFieldMissing through
				// GetKeyFieldIndex.
				if (CompareStr(DescFields, "")!=0)
				{
					IndexDesc.bDescending = WordBool.MaxValue;
					for (i = 1, stop = DescFields.Length; i <= stop; )
					{
						IndexDesc.abDescending[GetKeyFieldIndex(ref IndexDesc, this, Db.ExtractFieldName(DescFields, ref i))] = 1;
					}
				}
			}
		}
		/// <summary>
		/// ReadOnly makes the table non-modifiable whatever the base class allows.
		/// </summary>
		protected internal override bool GetCanModify()
		{
			bool result;
			result = (base.GetCanModify() && !ReadOnly);
			return result;
		}

		protected internal override TDataSource GetDataSource()
		{
			return FMasterLink.DataSource;
		}
		/// <summary>
		/// Opens the table cursor. The open-mode entry at index 1 is chosen when ReadOnly or
		/// ForceUpdateCallback is true. The share-mode entry at index 1 is chosen when Exclusive is
		/// set.
		/// </summary>
		protected internal IntPtr GetHandle(string IndexName, string IndexTag)
		{
			UInt16 result;
			DBIOpenMode openMode;
			IntPtr hCursor;
			StringBuilder idxFile;
			int i, stop;
			
			hCursor = ((IntPtr)(0));
			openMode = DBTables.OpenModes[((FReadOnly || ForceUpdateCallback()) ? 1 : 0)];
			while (true)
			{
				result = BDE.DbiOpenTable(DBHandle, NativeTableName(), GetTableTypeName(), IndexName, IndexTag, DefaultIndex ? ((UInt16)(0)) : ((UInt16)(0xFFFF)), openMode, DBTables.ShareModes[(FExclusive) ? 1 : 0], XLTMode.xltFIELD, (LongBool)0, IntPtr.Zero, out hCursor);
				// That specific result code makes the loop retry in read-only mode. For any other
				// result, CheckOpen decides whether to stop or try again.
				if (result == 10763)
				{
					openMode = DBIOpenMode.dbiREADONLY;
				}
				else if (CheckOpen(result)) break;
			}
			// xBase tables then open each file in IndexFiles. Each name goes through CharToOemA
			// into a 261-character buffer first.
			if (IsXBaseTable())
			{
				for (i = 0, stop = IndexFiles.Count-1; i <= stop; i++)
				{
					idxFile = new StringBuilder(261);
					Windows.CharToOemA(IndexFiles[i], idxFile);
					DBTables.CheckIndexOpen(BDE.DbiOpenIndex(hCursor, idxFile.ToString(), 0));
				}
			}
			return hCursor;
		}
		/// <summary>
		/// Finds the language driver name for the table. SQL tables build a ":database:table" name
		/// and take the driver from the alias. File tables ask for the full file name and use the
		/// table type name. The buffer is then emptied and reused for the result. If the lookup by
		/// table fails, the driver's default is asked for, and the result may be "".
		/// </summary>
		protected internal string GetLanguageDriverName()
		{
			StringBuilder locName;
			bool forceOpen;
			string tabDriver;
			string fullName;
			string result = null;
			
			// Keeps the previous flag value so the finally block can restore it rather than always
			// clear it.
			forceOpen = SetDBFlag(dbfCreateLocaleCheck, true);
			try
			{
				locName = new StringBuilder(261);
				if (Database.IsSQLBased)
				{
					tabDriver = DBSession.GetAliasDriverName(DatabaseName);
					SysUtils.FmtStr(ref result, ":%s:%s", new object[] { DatabaseName, TableName });
					fullName = DBTables.AnsiToNative(DBLocale, result, 260);
				}
				else
				{
					BDE.DbiFormFullName(Database.Handle, NativeTableName(), IntPtr.Zero, locName);
					fullName = locName.ToString();
					tabDriver = GetTableTypeName();
				}
				if (locName.Length > 0)
				{
					locName.Length = 0;
				}
				locName.Capacity = 32;
				if (BDE.DbiGetLdName(tabDriver, fullName, locName) != 0)
				{
					BDE.DbiGetLdName(tabDriver, IntPtr.Zero, locName);
				}
			}
			finally
			{
				SetDBFlag(dbfCreateLocaleCheck, forceOpen);
			}
			result = locName.ToString ();
			return result;
		}
		/// <summary>
		/// Returns a cursor, cached by key fields and case sensitivity, for lookups. It is rebuilt
		/// only when the request changes. The rebuild runs only when the first bytes of
		/// FKeyBuffers[3] and FKeyBuffers[4] are zero; otherwise the cache fields stay cleared and
		/// zero is returned.
		/// </summary>
		protected internal override IntPtr GetLookupCursor(string KeyFields, bool CaseInsensitive)
		{
			bool found;
			bool IsExpIndex;
			TIndexDef idx;
			IntPtr result;
			string curIndexName = null;
			string iName = null;
			string tag = null;
			
			if (CompareStr(KeyFields, FLookupKeyFields)!=0 || CaseInsensitive!=FLookupCaseIns)
			{
				DestroyLookupCursor();
				found = false;
				IsExpIndex = false;
				if (Marshal.ReadByte(FKeyBuffers[3])==0&&Marshal.ReadByte(FKeyBuffers[4])==0)
				{
					// With pseudo indexes only case-sensitive lookups get a cursor, and the field
					// list is resolved as a field-list index. Otherwise an IndexDef must exist
					// whose case-insensitivity matches the request exactly.
					if (Database.FPseudoIndexes)
					{
						if (!CaseInsensitive)
						{
							curIndexName = KeyFields;
							IsExpIndex = true;
							found = true;
						}
					}
					else
					{
						idx = IndexDefs.GetIndexForFields(KeyFields, CaseInsensitive);
						if (idx!=null && CaseInsensitive==((idx.Options & TIndexOptions.ixCaseInsensitive)!=0))
						{
							curIndexName = idx.Name;
							IsExpIndex = false;
							found = true;
						}
					}
					if (found)
					{
						// Key field lists of 127 characters or more get no cursor. The request is
						// still cached, so repeated calls return zero without searching again.
						if ((KeyFields==null ? 0 : KeyFields.Length) < 127)
						{
							DBTables.Check(BDE.DbiCloneCursor(Handle, (LongBool)(-1), (LongBool)0, out FLookupHandle));
							GetIndexParams(curIndexName, IsExpIndex, ref iName, ref tag);
							DBTables.Check(BDE.DbiSwitchToIndex(ref FLookupHandle, iName, tag, 0, (LongBool)0));
						}
					}
					FLookupKeyFields = KeyFields;
					FLookupCaseIns = CaseInsensitive;
				}
			}
			result = FLookupHandle;
			return result;
		}
		/// <summary>
		/// With an open cursor this defers to InternalInitFieldDefs. Otherwise it opens the table's
		/// field list under dbfCursor and the table locale, reads every field descriptor, and marks
		/// required fields without a default. It then rebuilds FieldDefs from them. The nested
		/// finally blocks release the bit set, the cursor, the locale and the flag in reverse
		/// order.
		/// </summary>
		protected internal override void InitFieldDefs()
		{
			int i, stop, index;
			FLDDesc[] fldDescs;
			TBits calcFields;
			int numFields = 0;
			IntPtr tblCursor, rVchkDesc;
			VCHKDesc vchkDesc = new VCHKDesc(); vchkDesc.__Initialize__();
			IntPtr localeSave;

			if (FHandle != ((IntPtr)(0)))
			{
				InternalInitFieldDefs();
			}
			else
			{
				SetDBFlag(dbfCursor, true);
				try
				{
					if (CompareStr(FTableName, "")==0)
					{
						Db.DatabaseError(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:SNoTableName"), this);
					}
					localeSave = SetTempLocale(true);
					try
					{
						while (!CheckOpen(BDE.DbiOpenFieldList(DBHandle, NativeTableName(), GetTableTypeName(), (LongBool)0, out tblCursor)));
						try
						{
							DBTables.Check(BDE.DbiGetRecordCount(tblCursor, ref numFields));
							fldDescs = new FLDDesc[((numFields < 0) ? 0 : numFields)];
							for (i = 0; i < fldDescs.Length; i++) fldDescs[i].__Initialize__();
							for (i = 0, stop = numFields-1; i <= stop; i++) DBTables.Check(BDE.DbiGetNextRecord(tblCursor, DBILockType.dbiNOLOCK, out fldDescs[i], IntPtr.Zero));
							calcFields = new TBits();
							try
							{
								// Sizes the bit set to the highest field number plus one. Example:
								// 5 descriptors whose last number is 7 give size 8; if the last
								// number is 3, size is 6.
								if (fldDescs[numFields-1].iFldNum > numFields)
								{
									calcFields.Size = fldDescs[numFields-1].iFldNum+1;
								}
								else
								{
									calcFields.Size = numFields+1;
								}
								if (BDE.DbiOpenVchkList (DBHandle, NativeTableName(), GetTableTypeName(), out rVchkDesc) == 0)
								{
									try
									{
										while (BDE.DbiGetNextRecord(rVchkDesc, DBILockType.dbiNOLOCK, out vchkDesc, IntPtr.Zero) == 0)
										{
											if ((short)vchkDesc.bRequired!=0 && (short)vchkDesc.bHasDefVal==0)
											{
												// A validity check naming a field beyond the bit set
												// grows it by 100 before the bit is set.
												if (vchkDesc.iFldNum > calcFields.Size-1)
												{
													calcFields.Size = calcFields.Size + 100;
												}
												calcFields[vchkDesc.iFldNum] = true;
											}
										}
									}
									finally
									{
										BDE.DbiCloseCursor(ref rVchkDesc);
									}
								}
								FieldDefs.BeginUpdate();
								try
								{
									FieldDefs.Clear();
									index = 0;
									i = 1;
									// The loop relies on AddFieldDesc to move index forward
									// through fldDescs.
									if (index < numFields)
										do AddFieldDesc(fldDescs, ref index, ref i, calcFields, FieldDefs);
										while (index < numFields);
								}
								finally
								{
									FieldDefs.EndUpdate();
								}
							}
							finally
							{
                                if (calcFields != null)
                                    calcFields.Free();
							}
						}
						finally
						{
							BDE.DbiCloseCursor(ref tblCursor);
						}
					}
					finally
					{
						RestoreLocale(localeSave);
					}
				}
				finally
				{
					SetDBFlag(dbfCursor, false);
				}
			}
		}
		/// <summary>
		/// Joins Database.Directory, with a backslash added when it has no trailing delimiter, and
		/// TableName. A name without an extension gets the one mapped from TableType. Example:
		/// "C:\Data" and "orders.db" give "C:\Data\orders.db".
		/// </summary>
		protected internal string GetFileName()
		{
			string result;
			bool forceOpen;
			
			forceOpen = SetDBFlag(dbfCreateLocaleCheck, true);
			try
			{
				result = Database.Directory;
				if (CompareStr(result, "") != 0)
				{
					if (!SysUtils.IsPathDelimiter(result, result.Length))
					{
						result = result + @"\";
					}
				}
				if (CompareStr(Path.GetExtension(TableName), "")==0)
				{
					result = result + SysUtils.ChangeFileExt(TableName, DBTables.Exts[(byte)TableType]);
				}
				else
				{
					result = result + TableName;
				}
			}
			finally
			{
				SetDBFlag(dbfCreateLocaleCheck, forceOpen);
			}
			return result;
		}
		/// <summary>
		/// Returns ttDefault for SQL databases, and an explicit TableType as it is. A ttDefault
		/// type is inferred from the extension: ".DB" gives ttParadox, and ".TXT" gives ttASCII.
		/// ".DBF" gives ttFoxPro when a sibling .FPT or .CDX file exists and ttDBase otherwise. Any
		/// other extension stays ttDefault.
		/// </summary>
		protected internal TTableType GetTableType()
		{
			TTableType result;
			bool forceOpen;
			bool isDbase;
			string fileName;
			
			result = TTableType.ttDefault;
			forceOpen = SetDBFlag(dbfCreateLocaleCheck, true);
			try
			{
				if (!Database.IsSQLBased)
				{
					if (TableType == TTableType.ttDefault)
					{
						string ext = Path.GetExtension(TableName);
						if (SysUtils.CompareText(ext, ".DB")==0)
						{
							result = TTableType.ttParadox;
						}
						else if (SysUtils.CompareText(ext, ".DBF")==0)
						{
							fileName = GetFileName();
							if (File.Exists(SysUtils.ChangeFileExt(fileName, ".FPT")))
							{
								isDbase = true;
							}
							else
								isDbase = File.Exists(SysUtils.ChangeFileExt(fileName, ".CDX"));
							if (isDbase)
								result = TTableType.ttFoxPro;
							else
								result = TTableType.ttDBase;
						}
						else if (SysUtils.CompareText(ext, ".TXT")==0)
						{
							result = TTableType.ttASCII;
						}
					}
					else
					{
						result = TableType;
					}
				}
			}
			finally
			{
				// Clears the flag only if this call set it, leaving an outer caller's setting in
				// place.
				if (!forceOpen) SetDBFlag(dbfCreateLocaleCheck, false);
			}
			return result;
		}
		/// <summary>
		/// Non-xBase tables and empty names always count as production. A .NDX file never does. Any
		/// other index counts only when its base name equals the table's, ignoring case. Example:
		/// table "CUST.DBF" with index "cust.x" matches; "OTHER.x" does not.
		/// </summary>
		protected internal bool IsProductionIndex(string IndexName)
		{
			bool result;
			string idxExt;
			string tempVar;
			
			result = true;
			if (IsXBaseTable() && CompareStr(IndexName, "")!=0)
			{
				idxExt = Path.GetExtension(IndexName);
				tempVar = SysUtils.WideUpperCase(idxExt);
				if (CompareStr(tempVar, ".NDX")==0)
				{
					result = false;
				}
				else
				{
					string tableBaseName = SysUtils.WideUpperCase(SysUtils.ChangeFileExt(NativeTableName(), ""));
					string indexBaseName = SysUtils.WideUpperCase(SysUtils.ChangeFileExt(IndexName, ""));
					result = CompareStr(tableBaseName, indexBaseName)==0;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Converts FTableName with the database locale, up to 260 characters, on first use and
		/// returns the cached value after that.
		/// </summary>
		protected internal string NativeTableName()
		{
			string result;
			result = FNativeTableName;
			if ((result==null ? 0 : result.Length)==0)
			{
				FNativeTableName = DBTables.AnsiToNative(DBLocale, FTableName, 260);
			}
			result = FNativeTableName;
			return result;
		}
		
		/// <summary>
		/// Switches xBase tables to a non-production index, which CreateHandle skipped, then
		/// applies any master range.
		/// </summary>
		protected internal override void PrepareCursor()
		{
			string indexName = null, tag = null;
			if (IsXBaseTable())
			{
				GetIndexParams(FIndexName, FFieldsIndex, ref indexName, ref tag);
				if (!IsProductionIndex(indexName))
				{
					SwitchToIndex(indexName, tag);
				}
			}
			CheckMasterRange();
		}
		/// <summary>
		/// FieldDefs are refreshed first because DecodeIndexDesc maps key field numbers through the
		/// field list. An open cursor or a non-SQL table is read through a cursor. A closed SQL
		/// table is read from the index list.
		/// </summary>
		protected internal override void UpdateIndexDefs()
		{
			SetDBFlag(dbfIndexDef, true);
			gs indexInfo = new gs();
			try
			{
				FieldDefs.Update();
				IndexDefs.Clear();
				if (IsCursorOpen() || !Database.IsSQLBased)
					ReadIndexDefsFromCursor(ref indexInfo, this);
				else
					ReadIndexDefsFromList(ref indexInfo, this);
			}
			finally
			{
				SetDBFlag(dbfIndexDef, false);
			}
		}
		protected internal TMasterDataLink MasterLink { get { return FMasterLink; } }
		/// <summary>
		/// Wires the master link's change and disable events to the range handlers and turns
		/// DefaultIndex on.
		/// </summary>
		public TTable(Component AOwner) : base(AOwner)
		{
			FIndexDefs = new TIndexDefs(this);
			FMasterLink = new TMasterDataLink(this);
			FMasterLink.OnMasterChange = MasterChanged;
			FMasterLink.OnMasterDisable = MasterDisabled;
			FIndexFiles = new TIndexFiles(this);
			FDefaultIndex = true;
		}
		/// <summary>
		/// Disposed_ makes repeated calls do nothing. The base class is disposed before the owned
		/// index files, master link and index definitions.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				base.Dispose();
				if (FIndexFiles != null)
                    FIndexFiles.Free();
				if (FMasterLink != null)
					FMasterLink.Free();
				if (FIndexDefs != null)
					FIndexDefs.Free();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Copies rows from ASource into this table in the given mode and returns the moved count.
		/// The temporary TBatchMove is freed even on failure.
		/// </summary>
		public int BatchMove(TBDEDataSet ASource, TBatchMode AMode)
		{
			int result;

			TBatchMove BatchMove = new TBatchMove(null);
			try
			{
				BatchMove.Destination = this;
				BatchMove.Source = ASource;
				BatchMove.Mode = AMode;
				BatchMove.Execute();
				result = BatchMove.MovedCount;
			}
			finally
			{
				BatchMove.Free();
			}
			return result;
		}

		/// <summary>
		/// FieldDefs must be current because EncodeIndexDesc looks up field numbers. An open table
		/// posts pending edits, marks the cursor position changed and adds the index through its
		/// cursor. A closed table encodes under the language-driver locale and adds by table name
		/// with dbfExists set. Both paths mark IndexDefs stale.
		/// </summary>
		public void AddIndex(string Name, string Fields, TIndexOptions Options, string DescFields = "")
		{
			IDXDesc idxDesc = new IDXDesc(); idxDesc.__Initialize__();
			IntPtr lastLocale;

			FieldDefs.Update();
			if (Active)
			{
				EncodeIndexDesc(ref idxDesc, Name, Fields, Options, DescFields);
				CheckBrowseMode();
				CursorPosChanged();
				DBTables.Check(BDE.DbiAddIndex(DBHandle, Handle, IntPtr.Zero, IntPtr.Zero, ref idxDesc, IntPtr.Zero));
			}
			else
			{
				lastLocale = SetTempLocale(false);
				try
				{
					EncodeIndexDesc(ref idxDesc, Name, Fields, Options, DescFields);
				}
				finally
				{
					RestoreLocale(lastLocale);
				}
				SetDBFlag(dbfExists, true);
				try
				{
					DBTables.Check(BDE.DbiAddIndex(DBHandle, IntPtr.Zero, NativeTableName(), GetTableTypeName(), ref idxDesc, IntPtr.Zero));
				}
				finally
				{
					SetDBFlag(dbfExists, false);
				}
			}
			IndexDefs.Updated = false;
		}
		public void ApplyRange()
		{
			CheckBrowseMode();
			// Moves to the first record only when SetCursorRange reports that a range was applied.
			if (SetCursorRange()) First();
		}
		public void CancelRange()
		{
			CheckBrowseMode();
			UpdateCursorPos();
			// The cursor position is synced first so the record in view is kept when the range is
			// removed.
			if (ResetCursorRange()) Resync(0);
		}

		/// <summary>
		/// If the file being closed backs the current index (case-insensitive match), IndexName is
		/// cleared first so the cursor leaves it. The file name is then converted, up to 31
		/// characters, and closed on the cursor.
		/// </summary>
		public void CloseIndexFile(string IndexFileName)
		{
			string idxName = null, tagName = null;

			GetIndexParams(FIndexName, FFieldsIndex, ref idxName, ref tagName);
			if (SysUtils.WideUpperCase(idxName) == SysUtils.WideUpperCase(IndexFileName))
			{
				IndexName = "";
			}
			DBTables.Check(BDE.DbiCloseIndex(Handle, DBTables.AnsiToNative(Locale, IndexFileName, 31), 0));
		}
		/// <summary>
		/// Builds a native table descriptor and creates the table; the table must be closed. Order
		/// matters: InitFieldDescs counts required fields into iValChkCount, which InitValChecks
		/// then uses. The index and validity-check buffers are freed after the create call, and the
		/// level buffers in the outer finally.
		/// </summary>
		public void CreateTable()
		{
			gu tableInfo = new gu();
			tableInfo.LvlFldDesc.__Initialize__();
			CheckInactive();
			SetDBFlag(dbfExists, true);
			try
			{
				InitTableLevel(this, ref tableInfo);

				try
				{
					IntPtr localeSave;

					localeSave = SetTempLocale(false);
					try
					{
						InitFieldDescs(ref tableInfo, this);
						InitIndexDescs(this, ref tableInfo);
						InitValChecks(this, ref tableInfo);
						
						try
						{
							DBTables.Check(BDE.DbiCreateTable(DBHandle, (LongBool)(-1), ref tableInfo.TableDesc));
						}
						finally
						{
							Marshal.FreeHGlobal(tableInfo.TableDesc.pidxDesc);
							Marshal.FreeHGlobal(tableInfo.TableDesc.pvchkDesc);
						}
					}
					finally
					{
						RestoreLocale(localeSave);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(tableInfo.TableDesc.pOptData);
					Marshal.FreeHGlobal(tableInfo.TableDesc.pfldOptParams);
				}
			}
			finally
			{
				SetDBFlag(dbfExists, false);
			}
		}

		/// <summary>
		/// Name is always read as an index name, never a field list. IndexDefs is marked stale
		/// afterwards.
		/// </summary>
		public void DeleteIndex(string Name)
		{
			string idxName = null, tag = null;
			if (Active)
			{
				GetIndexParams(Name, false, ref idxName, ref tag);
				CheckBrowseMode();
				DBTables.Check(BDE.DbiDeleteIndex(DBHandle, Handle, IntPtr.Zero, IntPtr.Zero, idxName, tag, 0));
			}
			else
			{
				GetIndexParams(Name, false, ref idxName, ref tag);
				SetDBFlag(dbfExists, true);
				try
				{
					DBTables.Check(BDE.DbiDeleteIndex(DBHandle, IntPtr.Zero, NativeTableName(), GetTableTypeName(), idxName, tag, 0));
				}
				finally
				{
					SetDBFlag(dbfExists, false);
				}
			}
			IndexDefs.Updated = false;
		}
		public void DeleteTable()
		{
			CheckInactive();
			SetDBFlag(dbfExists, true);
			try
			{
				DBTables.Check(BDE.DbiDeleteTable(DBHandle, NativeTableName(), GetTableTypeName()));
			}
			finally
			{
				SetDBFlag(dbfExists, false);
			}
		}
		public void EditKey() { SetKeyBuffer(TKeyIndex.kiLookup, false); }
		public void EditRangeEnd() { SetKeyBuffer(TKeyIndex.kiRangeEnd, false); }
		public void EditRangeStart() { SetKeyBuffer(TKeyIndex.kiRangeStart, false); }
		/// <summary>
		/// On an open table the record buffers are cleared and a dataset-change event is sent so
		/// attached controls drop stale rows.
		/// </summary>
		public void EmptyTable()
		{
			if (Active)
			{
				CheckBrowseMode();
				DBTables.Check(BDE.DbiEmptyTable(DBHandle, Handle, IntPtr.Zero, IntPtr.Zero));
				ClearBuffers();
				DataEvent(TDataEvent.deDataSetChange, 0);
			}
			else
			{
				SetDBFlag(dbfExists, true);
				try
				{
					DBTables.Check(BDE.DbiEmptyTable(DBHandle, IntPtr.Zero, NativeTableName(), GetTableTypeName()));
				}
				finally
				{
					SetDBFlag(dbfExists, false);
				}
			}
		}

		/// <summary>
		/// Fills the lookup key buffer with KeyValues and searches for an exact match. The result
		/// is false, and the position unchanged, when none is found.
		/// </summary>
		public bool FindKey(params object [] KeyValues)
		{
			bool result;
			CheckBrowseMode();
			SetKeyFields(TKeyIndex.kiLookup, KeyValues);
			result = GotoKey();
			return result;
		}

		public void FindNearest(params object [] KeyValues)
		{
			CheckBrowseMode();
			SetKeyFields(TKeyIndex.kiLookup, KeyValues);
			GotoNearest();
		}

		/// <summary>
		/// Clears both lists and fills them only when a master source and MasterFields are set.
		/// Detail fields come from IndexName, else IndexFieldNames, else the first primary index;
		/// with none of these DetailFields stays empty.
		/// </summary>
		public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
		{
			TIndexDef idxDef;

			MasterFields.Clear();
			DetailFields.Clear();
			if (MasterSource != null && MasterSource.DataSet != null && CompareStr(this.MasterFields, "")!=0)
			{
				idxDef = null;
				MasterSource.DataSet.GetFieldList(MasterFields, this.MasterFields);
				UpdateIndexDefs();
				if (CompareStr(IndexName, "")!=0)
				{
					idxDef = IndexDefs.Find(IndexName);
				}
				else if (CompareStr(IndexFieldNames, "")!=0)
				{
					idxDef = IndexDefs.GetIndexForFields(IndexFieldNames, false);
				}
				else
				{
					int i,stop;
					for (i = 0, stop = IndexDefs.Count-1; i <= stop; i++)
					{
						if (0 != (IndexDefs[i].Options & TIndexOptions.ixPrimary))
						{
							idxDef = IndexDefs[i];
							break;
						}
					}
				}
				if (idxDef != null) GetFieldList(DetailFields, idxDef.Fields);
			}
		}

		public void GetIndexNames(TStrings List)
		{
			IndexDefs.Update();
			IndexDefs.GetItemNames(List);
		}

		/// <summary>
		/// Both tables must name the same database and table, ignoring case, or STableMismatch is
		/// reported. The other table's position is synced before it is copied, and the scroll
		/// events surround the Resync.
		/// </summary>
		public void GotoCurrent(TTable Table)
		{
			CheckBrowseMode();
			Table.CheckBrowseMode();
			if (string.Compare(DatabaseName, Table.DatabaseName, true)!=0 || string.Compare(TableName, Table.TableName, true)!=0)
			{
				Db.DatabaseError(DelphiSystem.bnt(typeof(BDEConst), "Borland.Vcl.BDEConst:STableMismatch"), this);
			}
			Table.UpdateCursorPos();
			DBTables.Check(BDE.DbiSetToCursor(Handle, Table.Handle));
			DoBeforeScroll();
			Resync((TResyncMode.rmExact | TResyncMode.rmCenter));
			DoAfterScroll();
		}

		/// <summary>
		/// The key data follows a TKeyBuffer header in the lookup buffer. If DbiExtractKey can
		/// build a key from it into a KeySize buffer, that key is searched with the flag set.
		/// Otherwise the raw data is searched with the flag clear. The field count is read as an
		/// Int32 at offset 2 and narrowed to UInt16. BeforeScroll fires even when nothing is found;
		/// Resync and AfterScroll happen only on a match.
		/// </summary>
		public bool GotoKey()
		{
			bool result;
			bool buffCopy;
			IntPtr pBuffer, pKeyBuffer, pKeyData;
			
			CheckBrowseMode();
			DoBeforeScroll();
			CursorPosChanged();
			pKeyBuffer = GetKeyBuffer(TKeyIndex.kiLookup);
			pBuffer = Marshal.AllocHGlobal((int)(KeySize));
			try
			{
				pKeyData = pKeyBuffer + Marshal.SizeOf(typeof(TKeyBuffer));
				buffCopy = BDE.DbiExtractKey(Handle, pKeyData, pBuffer) == 0;
				if (buffCopy) pKeyData = pBuffer;
				result = BDE.DbiGetRecordForKey(Handle, (LongBool)(buffCopy ? -1 : 0), (UInt16)Marshal.ReadInt32(pKeyBuffer, 2), 0, pKeyData, IntPtr.Zero) == 0;
				if (result)
				{
					Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				}
				if (result)
				{
					DoAfterScroll();
				}
			}
			finally
			{
				Marshal.FreeHGlobal(pBuffer);
			}
			return result;
		}

		public void GotoNearest()
		{
			bool buffCopy;
			DBISearchCond searchCond;
			IntPtr pBuffer, pKeyBuffer, pKeyData;

			CheckBrowseMode();
			CursorPosChanged();
            pKeyBuffer = GetKeyBuffer(TKeyIndex.kiLookup);
			// A zero byte at offset 1 of the key buffer header picks a greater-or-equal search;
			// any other value picks a strictly greater one.
			searchCond = (DBISearchCond)((Marshal.ReadByte(pKeyBuffer, 1)==0) ? DBISearchCond.keySEARCHGEQ : DBISearchCond.keySEARCHGT);
			pBuffer = Marshal.AllocHGlobal((int)(KeySize));
			try
			{
				pKeyData = pKeyBuffer + Marshal.SizeOf(typeof(TKeyBuffer));
				buffCopy = BDE.DbiExtractKey(Handle, pKeyData, pBuffer) == 0;
				if (buffCopy) pKeyData = pBuffer;
				DBTables.Check(BDE.DbiSetToKey(Handle, searchCond, (LongBool)(buffCopy ? -1 : 0), (UInt16)Marshal.ReadInt32(pKeyBuffer, 2), 0, pKeyData));
				Resync(TResyncMode.rmCenter);
			}
			finally
			{
				Marshal.FreeHGlobal(pBuffer);
			}
		}

		public void LockTable(TLockType LockType) { SetTableLock(LockType, true); }
		public void OpenIndexFile(string IndexName) {
			// The file name is converted in the table locale, capped at 31 characters, and opened
			// on the current cursor.
			DBTables.CheckIndexOpen(BDE.DbiOpenIndex(Handle, DBTables.AnsiToNative(Locale, IndexName, 31), 0));
		}
		/// <summary>
		/// Renames by the old native name and type. TableName takes the new name only after the
		/// rename call returns.
		/// </summary>
		public void RenameTable(string NewTableName)
		{
			CheckInactive();
			SetDBFlag(dbfExists, true);
			try
			{
				DBTables.Check(BDE.DbiRenameTable(DBHandle, NativeTableName(), GetTableTypeName(), DBTables.AnsiToNative(DBLocale, NewTableName, 260)));
			}
			finally
			{
				SetDBFlag(dbfExists, false);
			}
			TableName = NewTableName;
		}
		public void SetKey() { SetKeyBuffer(TKeyIndex.kiLookup, true); }
		/// <summary>
		/// Loads both range buffers and applies them, ending on the first record in range.
		/// </summary>
		public void SetRange(object [] StartValues, object [] EndValues)
		{
			CheckBrowseMode();
			SetKeyFields(TKeyIndex.kiRangeStart, StartValues);
			SetKeyFields(TKeyIndex.kiRangeEnd, EndValues);
			ApplyRange();
		}

		public void SetRangeEnd() { SetKeyBuffer(TKeyIndex.kiRangeEnd, true); }
		public void SetRangeStart() { SetKeyBuffer(TKeyIndex.kiRangeStart, true); }
		public void UnlockTable(TLockType LockType) { SetTableLock(LockType, false); }

		[Browsable(false)]
		public bool Exists
		{
			// Computed on every read by GetExists, which may touch the database or file system.
			get
			{
				bool result;
				result = GetExists();
				return result;
			}
		}

		[Browsable(false)]
		public int IndexFieldCount
		{
			get
			{
				int result;
				result = GetIndexFieldCount();
				return result;
			}
		}

		/// <summary>
		/// Exposed as IndexFields; slot i is the i-th field of the current index.
		/// </summary>
		[Browsable(false), IndexerName("IndexFields")]
		public TField this[int Index]
		{
			get { TField result; result = GetIndexField(Index); return result; }
			set
			{
				SetIndexField(Index, value);
			}
		}

		[Browsable(false)]
		public bool KeyExclusive
		{
			get
			{
				bool result;
				result = GetKeyExclusive();
				return result;
			}
			set
			{
				SetKeyExclusive(value);
			}
		}

		[Browsable(false)]
		public int KeyFieldCount
		{
			get
			{
				int result;
				result = GetKeyFieldCount();
				return result;
			}
			set
			{
				SetKeyFieldCount(value);
			}
		}

		[Browsable(false)]
		public int TableLevel
		{
			get
			{
				int result;
				result = GetTableLevel();
				return result;
			}
			// Only the stored level changes. While a cursor is open the getter still reports the
			// cursor's level.
			set
			{
				FTableLevel = value;
			}
		}

		public new TCheckConstraints Constraints
		{
			get
			{
				TCheckConstraints result;
				result = base.Constraints;
				return result;
			}
			set
			{
				base.Constraints = value;
			}
		}

		public bool stored_Constraints ()
		{
			bool result;
			result = ConstraintsStored();
			return result;
		}

		[DefaultValue((short)(-1)), Browsable(true)]
		public bool DefaultIndex
		{
			get
			{
				bool result;
				result = FDefaultIndex;
				return result;
			}
			set
			{
				FDefaultIndex = value;
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public bool Exclusive
		{
			get
			{
				bool result;
				result = FExclusive;
				return result;
			}
			set
			{
				SetExclusive(value);
			}
		}

		public new TFieldDefs FieldDefs
		{
			get
			{
				TFieldDefs result;
				result = base.FieldDefs;
				return result;
			}
			set
			{
				base.FieldDefs = value;
			}
		}

		public bool stored_FieldDefs ()
		{
			bool result;
			result = FieldDefsStored();
			return result;
		}

		public TIndexDefs IndexDefs
		{
			get
			{
				TIndexDefs result;
				result = FIndexDefs;
				return result;
			}
			set
			{
				SetIndexDefs(value);
			}
		}

		public bool stored_IndexDefs ()
		{
			bool result;
			result = IndexDefsStored();
			return result;
		}

		[Browsable(true)]
		public string IndexFieldNames
		{
			get
			{
				string result;
				result = GetIndexFieldNames();
				return result;
			}
			set
			{
				SetIndexFieldNames(value);
			}
		}

		[Browsable(true)]
		public TStrings IndexFiles
		{
			get
			{
				TStrings result;
				result = FIndexFiles;
				return result;
			}
			set
			{
				SetIndexFiles(value);
			}
		}

		[Browsable(true)]
		public string IndexName
		{
			get
			{
				string result;
				result = GetIndexName();
				return result;
			}
			set
			{
				SetIndexName(value);
			}
		}

		[Browsable(true)]
		public string MasterFields
		{
			get
			{
				string result;
				result = GetMasterFields();
				return result;
			}
			set
			{
				SetMasterFields(value);
			}
		}

		[Browsable(true)]
		public TDataSource MasterSource
		{
			get
			{
				TDataSource result;
				result = GetDataSource();
				return result;
			}
			set
			{
				SetDataSource(value);
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public bool ReadOnly
		{
			get
			{
				bool result;
				result = FReadOnly;
				return result;
			}
			set
			{
				SetReadOnly(value);
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public bool StoreDefs
		{
			get
			{
				bool result;
				result = FStoreDefs;
				return result;
			}
			set
			{
				FStoreDefs = value;
			}
		}

		/// <summary>
		/// The setter goes through SetTableName, while the getter returns FTableName directly.
		/// </summary>
		[Browsable(true), TFileName]
		public string TableName {
			[return: TFileName ]
			get
			{
				string result;
				result = FTableName;
				return result;
			}

			[param: TFileName]
			set
			{
				SetTableName(value);
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public TTableType TableType
		{
			get
			{
				TTableType result;
				result = FTableType;
				return result;
			}
			set
			{
				SetTableType(value);
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public new TUpdateMode UpdateMode
		{
			get
			{
				TUpdateMode result;
				result = base.UpdateMode;
				return result;
			}
			set
			{
				base.UpdateMode = value;
			}
		}

		[Browsable(true)]
		public new TDataSetUpdateObject UpdateObject
		{
			get
			{
				TDataSetUpdateObject result;
				result = base.UpdateObject;
				return result;
			}
			set
			{
				base.UpdateObject = value;
			}
		}
		
		/// <summary>
		/// Runs the DBTables class constructor so its lookup tables are ready before any TTable
		/// code uses them.
		/// </summary>
		static TTable()
		{
			RuntimeHelpers.RunClassConstructor(typeof(DBTables).TypeHandle);
		}
		
		/// <summary>
		/// Joins names with ';'. Example: "" plus "A" gives "A", and "A" plus "B" gives "A;B".
		/// </summary>
		private static void AddFieldName(ref string FieldList, string FieldName)
		{				
			if (CompareStr(FieldList, "")==0)
			{
				FieldList = FieldName;
			}
			else
				FieldList = SysUtils.Format("%s;%s", new object[] { FieldList, FieldName });
		}

		/// <summary>
		/// Returns the key slot whose field number matches FieldName. A field outside the key
		/// reports SIndexFieldMissing.
		/// </summary>
		private static int GetKeyFieldIndex(ref IDXDesc IndexDesc, TTable Self, string FieldName)
		{
			int i,stop;
			int fieldNo;
			
			fieldNo = Self.FieldDefs.Find(FieldName).FieldNo;
			for (i = 0, stop = IndexDesc.iFldsInKey; i < stop; i++)
			{
				if (IndexDesc.aiKeyFld[i]==fieldNo) return i;
			}
			Db.DatabaseErrorFmt(DelphiSystem.bnt(typeof(DBConsts), "Borland.Vcl.DBConsts:SIndexFieldMissing"), new object[] { FieldName }, Self);
			return -1;
		}
		
		/// <summary>
		/// Uses the open handle, or opens a temporary cursor and adopts its locale. The cursor
		/// properties give the index count, the descriptors are copied out through a native buffer
		/// of that many entries, and each one is decoded into a new IndexDef. A temporary cursor is
		/// closed and the old locale restored even on failure.
		/// </summary>
		private static void ReadIndexDefsFromCursor(ref gs IndexInfo, TTable Self)
		{
			TIndexDef idxDef;
			int i,stop;
			int idxDescSize;
			IntPtr tblCursor;
			IntPtr ldObj;
			CURProps curProps = new CURProps(); curProps.__Initialize__();
			IDXDesc[] idxDescs;
			IntPtr pIdxDescs;
			IntPtr oldLocale;
			oldLocale = Self.Locale;
			if (Self.Handle == ((IntPtr)(0)))
			{
				tblCursor = Self.GetHandle("", "");
				if (BDE.DbiGetLdObj(tblCursor, out ldObj)==0) Self.SetLocale(ldObj);
			}
			else
			{
				tblCursor = Self.Handle;
			}
			try
			{
				BDE.DbiGetCursorProps(tblCursor, out curProps);
				
				if (curProps.iIndexes > 0)
				{
					idxDescs = new IDXDesc[curProps.iIndexes];
					for (i = 0; i < idxDescs.Length; i++) idxDescs[i].__Initialize__();
					idxDescSize = Marshal.SizeOf(typeof(IDXDesc));
					pIdxDescs = Marshal.AllocHGlobal((int)(curProps.iIndexes * idxDescSize));
					try
					{
						BDE.DbiGetIndexDescs(tblCursor, pIdxDescs);
                        idxDescs = WinUtils.NativeBufToArray(pIdxDescs, idxDescs) as IDXDesc[];
					}
					finally
					{
						Marshal.FreeHGlobal(pIdxDescs);
					}
					for (i = 0, stop = curProps.iIndexes-1; i <= stop; i++)
					{
						Self.DecodeIndexDesc(idxDescs[i], ref IndexInfo.Src, ref IndexInfo.IdxName, ref IndexInfo.Flds, ref IndexInfo.DescFlds, ref IndexInfo.Opts);
						idxDef = Self.IndexDefs.AddIndexDef();
						idxDef.Name = IndexInfo.IdxName;
						idxDef.Fields = IndexInfo.Flds;
						idxDef.DescFields = IndexInfo.DescFlds;
						idxDef.Options = IndexInfo.Opts;
						// Source is assigned only when the descriptor named a separate source
						// file.
						if (CompareStr(IndexInfo.Src, "")!=0) idxDef.Source = IndexInfo.Src;
					}
				}
			}
			finally
			{
				if (tblCursor != ((IntPtr)(0)) && tblCursor != Self.Handle) BDE.DbiCloseCursor(ref tblCursor);
				if (Self.Locale != oldLocale) Self.SetLocale(oldLocale);
			}
		}
		/// <summary>
		/// Reads descriptors from the table's index list, retrying the open while CheckOpen says
		/// so. Only maintained indexes are added, and Source is not set on this path.
		/// </summary>
		private static void ReadIndexDefsFromList(ref gs IndexInfo, TTable Self)
		{
			TIndexDef idxDef;
			IntPtr tblCursor;
			IDXDesc idxDesc = new IDXDesc(); idxDesc.__Initialize__();

			while (!Self.CheckOpen(BDE.DbiOpenIndexList(Self.DBHandle, Self.NativeTableName(), Self.GetTableTypeName(), out tblCursor)));
			try
			{
				while (BDE.DbiGetNextRecord(tblCursor, DBILockType.dbiNOLOCK, out idxDesc, IntPtr.Zero) == 0)
				{
					if ((short)idxDesc.bMaintained!=0)
					{
						Self.DecodeIndexDesc(idxDesc, ref IndexInfo.Src, ref IndexInfo.IdxName, ref IndexInfo.Flds, ref IndexInfo.DescFlds, ref IndexInfo.Opts);
						idxDef = Self.IndexDefs.AddIndexDef();
						idxDef.Name = IndexInfo.IdxName;
						idxDef.Fields = IndexInfo.Flds;
						idxDef.DescFields = IndexInfo.DescFlds;
						idxDef.Options = IndexInfo.Opts;
					}
				}
			}
			finally
			{
				BDE.DbiCloseCursor(ref tblCursor);
			}
		}
		/// <summary>
		/// Adds one optional parameter named LEVEL only when FTableLevel is positive. Its value is
		/// the level as an ANSI string, and the length includes the terminator. Example: level 7
		/// gives "7" with iLen 2 at offset 0.
		/// </summary>
		private static void InitTableLevel(TTable Self, ref gu TableInfo)
		{
			TableInfo.TableDesc.szTblName = DBTables.AnsiToNative(Self.Locale, Self.TableName, 260);
			TableInfo.TableDesc.szTblType = Self.GetTableTypeName();
			if (Self.FTableLevel > 0)
			{
                TableInfo.TableDesc.iOptParams = 1;
				int level = Self.FTableLevel;
				string levelText = System.Convert.ToString(level);
				TableInfo.Level = levelText;
				TableInfo.TableDesc.pOptData = Marshal.StringToHGlobalAnsi(TableInfo.Level);
				TableInfo.LvlFldDesc.szName = "LEVEL";
				TableInfo.LvlFldDesc.iLen = (ushort)((TableInfo.Level==null ? 0 : TableInfo.Level.Length)+1);
				TableInfo.LvlFldDesc.iOffset = 0;
				TableInfo.TableDesc.pfldOptParams = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FLDDesc)));
				Marshal.StructureToPtr(TableInfo.LvlFldDesc, TableInfo.TableDesc.pfldOptParams, false);
			}
		}
		/// <summary>
		/// Builds FieldDefs from the fields first and encodes each one, counting required fields
		/// into iValChkCount. The descriptors are then translated for the driver into a native
		/// buffer. SQL databases pass their language driver name, or null if it cannot be read.
		/// </summary>
		private static void InitFieldDescs(ref gu TableInfo, TTable Self)
		{
			int i,stop;
			FLDDesc[] fldDescs;
			TFieldDef fldDef;
			Self.InitFieldDefsFromFields();
			TableInfo.TableDesc.iFldCount = (System.UInt16)Self.FieldDefs.Count;
			fldDescs = new FLDDesc[TableInfo.TableDesc.iFldCount];
			for (i = 0; i < fldDescs.Length; i++) fldDescs[i].__Initialize__();
			for (i = 0, stop = Self.FieldDefs.Count-1; i <= stop; i++)
			{
				fldDef = Self.FieldDefs[i];
				Self.EncodeFieldDesc(ref fldDescs[i], fldDef.Name, fldDef.DataType, fldDef.Size, fldDef.Precision);
				if (fldDef.Required)
				{
					TableInfo.TableDesc.iValChkCount++;
				}
			}
			TableInfo.TableDesc.pfldDesc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FLDDesc))*TableInfo.TableDesc.iFldCount);
			if (Self.Database.IsSQLBased)
			{
				TableInfo.SQLLName = new StringBuilder(32);
				if (BDE.DbiGetLdNameFromDb(Self.DBHandle, IntPtr.Zero, TableInfo.SQLLName)!=0)
				{
                    TObjectHelper.Free(TableInfo.SQLLName);
					TableInfo.SQLLName = null;
				}
			}
			DBTables.Check(BDE.DbiTranslateRecordStructure(IntPtr.Zero, TableInfo.TableDesc.iFldCount, fldDescs, Self.GetDriverTypeName(), TableInfo.SQLLName, TableInfo.TableDesc.pfldDesc, (LongBool)0));
		}
		/// <summary>
		/// Encodes one descriptor per IndexDef, in order, and copies the array into a native buffer
		/// for the create call.
		/// </summary>
		private static void InitIndexDescs(TTable Self, ref gu TableInfo)
		{
			int i,stop;
			TIndexDef idxDef;
			TableInfo.TableDesc.iIdxCount = (System.UInt16)Self.IndexDefs.Count;
			TableInfo.IndexDescs = new IDXDesc[TableInfo.TableDesc.iIdxCount];
			for (i = 0; i < TableInfo.IndexDescs.Length; i++) TableInfo.IndexDescs[i].__Initialize__();
			for (i = 0, stop = Self.IndexDefs.Count-1; i <= stop; i++)
			{
				idxDef = Self.IndexDefs[i];
				Self.EncodeIndexDesc(ref TableInfo.IndexDescs[i], idxDef.Name, idxDef.FieldExpression, idxDef.Options, idxDef.DescFields);
			}
			TableInfo.TableDesc.pidxDesc = WinUtils.ArrayToNativeBuf(TableInfo.IndexDescs, IntPtr.Zero);
		}
		/// <summary>
		/// Creates one required-field check per required FieldDef. iFldNum is the 1-based position;
		/// for example, required fields at positions 0 and 2 give 1 and 3. With no required fields
		/// pvchkDesc is left unset.
		/// </summary>
		private static void InitValChecks(TTable Self, ref gu TableInfo)
		{
			int i,stop;
			if (TableInfo.TableDesc.iValChkCount > 0)
			{
				TableInfo.ValChecks = new VCHKDesc[TableInfo.TableDesc.iValChkCount];
				for (i = 0; i < TableInfo.ValChecks.Length; i++) TableInfo.ValChecks[i].__Initialize__();
				int start = 0;
				for (i = 0, stop = Self.FieldDefs.Count-1; i <= stop; i++)
				{
					if (Self.FieldDefs[i].Required)
					{
						TableInfo.ValChecks[start].iFldNum = (System.UInt16)(i+1);
						TableInfo.ValChecks[start].bRequired = WordBool.MaxValue;
						start++;
					}
				}
				TableInfo.TableDesc.pvchkDesc = WinUtils.ArrayToNativeBuf(TableInfo.ValChecks, IntPtr.Zero);
			}
		}
		private static TIndexDef FindIndexDefByOption(TTable Self, TIndexOption IdxType)
		{
			int i, stop;
			TIndexDef result;
			result = null;
			for (i = 0, stop = Self.IndexDefs.Count-1; i <= stop; i++)
			{
				// Tests the option's bit in Options by its ordinal, for ordinals below 8 only. The
				// first match whose fields resolve through GetFieldList wins; one that throws is
				// skipped for the next.
				if (0 != (((byte)IdxType < 8) ? ((byte)Self.IndexDefs[i].Options & (1<<(byte)IdxType)) : 0))
				{
					try
					{
					  result = Self.IndexDefs[i];
					  Self.GetFieldList(null, result.Fields);
					  DelphiSystem.bns = null;
					}
					catch (Exception ex)
					{
					  Object E = (ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
					  DelphiSystem.bns = E;
					  result = null;
					  DelphiSystem.bns = null;
					  continue;
					}
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// A named parameter goes to the field of that name. An unnamed one goes to the index field
		/// at its position, through the IndexFields indexer.
		/// </summary>
		private static void SetParamValues(TTable Self, ref gr ParamsInfo)
		{
			int i, stop;

			for (i = 0, stop = ParamsInfo.AParams.Count - 1; i <= stop; i++)
			{
				if (CompareStr(ParamsInfo.AParams[i].Name, "") != 0)
					Self.FieldByName(ParamsInfo.AParams[i].Name).Value = ParamsInfo.AParams[i].Value;
				else Self[i].Value = ParamsInfo.AParams[i].Value;
			}
		}
		/// <summary>
		/// Keeps one static instance, blr, created by its static constructor, which also runs
		/// TTable's static constructor. The instance records TTable's type handle with bkw as
		/// parent, and its factory override returns a new TTable for the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class yk : TDBDataSet.xp
		{
			public static yk blr;
			public yk()
			{
				FInstanceTypeHandle = typeof(TTable).TypeHandle;
				FClassParent = bkw;
			}
			static yk()
			{
				blr = new yk();
				RuntimeHelpers.RunClassConstructor(typeof(TTable).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result;
				result = new TTable(AOwner);
				return result;
			}
		}
	}
}
