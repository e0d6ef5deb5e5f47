/*
 * Binds a custom control to two datasets through two data links: FDataLink follows the record
 * being edited, and FListLink follows the dataset the choices come from. Link callbacks re-derive
 * the field objects. Data-side changes run UpdateDataFields, which resolves FDataField and
 * FMasterField and switches lookup mode. List-side changes run UpdateListFields, which resolves
 * the key and display fields and sets FListActive. The current key travels through FKeyValue:
 * record changes copy the master field into it, and SelectKeyValue writes a chosen key back to the
 * master field or straight into FKeyValue, while subclasses react through KeyValueChanged and
 * ListLinkDataChanged.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
			
	[Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
	public class TDBLookupControl : TCustomControl, IDataControl
	{
		/// <summary>
		/// Owned data source that the list link is pointed at in lookup mode; its dataset is taken
		/// from the lookup field's LookupDataSet.
		/// </summary>
		internal TDataSource FLookupSource;
		internal Borland.Vcl.TDataSourceLink FDataLink;
		internal Borland.Vcl.TListSourceLink FListLink;
		internal string FDataFieldName;
		internal string FKeyFieldName;
		internal string FListFieldName;
		internal int FListFieldIndex;
		internal Borland.Vcl.TField FDataField;
		internal Borland.Vcl.TField FMasterField;
		internal Borland.Vcl.TField FKeyField;
		internal Borland.Vcl.TField FListField;
		internal Borland.Vcl.TObjectList FListFields;
		/// <summary>
		/// Current key value, Null after construction; SetKeyValue calls KeyValueChanged only when
		/// the new value differs.
		/// </summary>
		internal object FKeyValue;
		internal string FSearchText;
		/// <summary>
		/// True while the data field is a lookup field; the key field and list source then come
		/// from that field's definition rather than from the properties.
		/// </summary>
		internal bool FLookupMode;
		internal bool FListActive;
		internal bool FHasFocus;
		/// <summary>
		/// Nesting counter raised while LocateKey moves the list dataset.
		/// </summary>
		internal int FListDataChanging;
		/// <summary>
		/// Shortcut that clears the data field in WMKeyDown; zero turns the feature off.
		/// </summary>
		internal Borland.Vcl.TShortCut FNullValueKey;
		/// <summary>
		/// Raises SCircularDataLink when the list dataset is active and reports being linked to
		/// DataSource; both field-update methods call it before resolving fields.
		/// </summary>
		internal void CheckNotCircular()
		{
			if (FListLink.Active && FListLink.DataSet.IsLinkedTo(DataSource))
			{
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SCircularDataLink"), null);
			}
		}
		
		/// <summary>
		/// Guards the key field and list source setters: in lookup mode those values come from the
		/// lookup field, and a fixed data source also forbids changing them.
		/// </summary>
		internal void CheckNotLookup()
		{
			if (FLookupMode)
			{
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SPropDefByLookup"), null);
			}
			
			if (FDataLink.DataSourceFixed)
			{
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SDataSourceFixed"), null);
			}
		}
		
		/// <summary>
		/// A null Field means the whole record changed; otherwise only a change to the master field
		/// matters. The key then follows the master field's value, or becomes Null when no master
		/// field is resolved.
		/// </summary>
		internal void DataLinkRecordChanged(Borland.Vcl.TField Field)
		{
			if (Field == null || object.Equals(Field, FMasterField))
			{
				if (FMasterField != null)
				{
					SetKeyValue(FMasterField.Value);
				}
				else
				{
					SetKeyValue(Borland.Vcl.Units.Variants.Null());
				}
			}
		}
		
		internal Borland.Vcl.TDataSource GetDataSource()
		{
			Borland.Vcl.TDataSource Result = FDataLink.DataSource;
			return Result;
		}
		
		/// <summary>
		/// In lookup mode the key field is derived from the lookup field, so the property reports
		/// an empty name rather than the derived one.
		/// </summary>
		internal string GetKeyFieldName()
		{
			string Result;
			
			if (FLookupMode)
			{
				Result = "";
			}
			else
			{
				Result = FKeyFieldName;
			}
			
			return Result;
		}
		
		/// <summary>
		/// Reports null in lookup mode, where the list link is attached to the internal
		/// FLookupSource.
		/// </summary>
		internal Borland.Vcl.TDataSource GetListSource()
		{
			Borland.Vcl.TDataSource Result;
			
			if (FLookupMode)
			{
				Result = null;
			}
			else
			{
				Result = FListLink.DataSource;
			}
			
			return Result;
		}
		
		internal bool GetReadOnly()
		{
			bool Result = FDataLink.ReadOnly;
			return Result;
		}
		
		internal void SetDataFieldName([System.Runtime.InteropServices.In] string Value)
		{
			if (Borland.Delphi.Units.System.bpe(FDataFieldName, Value) != 0)
			{
				FDataFieldName = Value;
				UpdateDataFields();
			}
		}
		
		/// <summary>
		/// While loading, a data source marked fixed is not reassigned. FreeNotification is
		/// requested for any non-null value so Notification can drop the reference if that source
		/// is removed.
		/// </summary>
		internal void SetDataSource(Borland.Vcl.TDataSource Value)
		{
			if (!FDataLink.DataSourceFixed || (TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csLoading) == 0)
			{
				FDataLink.DataSource = Value;
			}
			
			if (Value != null)
			{
				Value.FreeNotification(this);
			}
		}
		
		internal void SetKeyFieldName([System.Runtime.InteropServices.In] string Value)
		{
			CheckNotLookup();
			
			if (Borland.Delphi.Units.System.bpe(FKeyFieldName, Value) != 0)
			{
				FKeyFieldName = Value;
				UpdateListFields();
			}
		}
		
		/// <summary>
		/// The VarEquals check keeps repeated assignments of the same key from firing
		/// KeyValueChanged.
		/// </summary>
		internal void SetKeyValue([System.Runtime.InteropServices.In, Borland.Vcl.Variant] object Value)
		{
			if (!Borland.Vcl.Units.DBCtrls.VarEquals(FKeyValue, Value))
			{
				FKeyValue = Value;
				KeyValueChanged();
			}
		}
		
		internal void SetListFieldName([System.Runtime.InteropServices.In] string Value)
		{
			if (Borland.Delphi.Units.System.bpe(FListFieldName, Value) != 0)
			{
				FListFieldName = Value;
				UpdateListFields();
			}
		}
		
		/// <summary>
		/// CheckNotLookup runs first, so the list source derived in lookup mode can't be replaced.
		/// </summary>
		internal void SetListSource(Borland.Vcl.TDataSource Value)
		{
			CheckNotLookup();
			FListLink.DataSource = Value;
			
			if (Value != null)
			{
				Value.FreeNotification(this);
			}
		}
		
		/// <summary>
		/// Switching on requires FDataField to be a resolved lookup field. On entry the master
		/// field becomes the lookup's key field in the data dataset, and FLookupSource gets the
		/// lookup dataset. The list link is attached last, after FLookupMode and FKeyFieldName are
		/// set, so list updates it triggers already see lookup state. Leaving runs in reverse order
		/// and detaches the list link first.
		/// </summary>
		internal void SetLookupMode(bool Value)
		{
			if (FLookupMode != Value)
			{
				if (Value)
				{
					FMasterField = Borland.Vcl.Units.Db.GetFieldProperty(FDataField.DataSet, this, FDataField.KeyFields);
					FLookupSource.DataSet = FDataField.LookupDataSet;
					FKeyFieldName = FDataField.LookupKeyFields;
					FLookupMode = true;
					FListLink.DataSource = FLookupSource;
				}
				else
				{
					FListLink.DataSource = null;
					FLookupMode = false;
					FKeyFieldName = "";
					FLookupSource.DataSet = null;
					FMasterField = FDataField;
				}
			}
		}
		
		internal void SetReadOnly(bool Value)
		{
			FDataLink.ReadOnly = Value;
		}
		/// <summary>
		/// Asks the dialog manager to pass arrow keys and characters to the control instead of
		/// using them for navigation.
		/// </summary>
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.WM_GETDLGCODE)]
		public virtual void WMGetDlgCode(ref Borland.Vcl.TWMNoParams Message)
		{
			Message.Result = Borland.Vcl.Units.Messages.DLGC_WANTARROWS | Borland.Vcl.Units.Messages.DLGC_WANTCHARS;
		}
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.WM_KEYDOWN)]
		public virtual void WMKeyDown(ref Borland.Vcl.TWMKey Message)
		{
			// Example: with NullValueKey set to Ctrl+Del and a modifiable field, pressing Ctrl+Del
			// puts the dataset in edit and clears the field. CharCode is zeroed so the inherited
			// handler sees no key.
			if (FNullValueKey != 0 && CanModify() && FNullValueKey == Borland.Vcl.Units.Menus.ShortCut(Message.CharCode, Borland.Vcl.Units.Forms.KeyDataToShiftState(Message.KeyData)))
			{
				FDataLink.Edit();
				Field.Clear();
				Message.CharCode = 0;
			}
			
			base.WMKeyDown(ref Message);
		}
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.WM_KILLFOCUS)]
		public virtual void WMKillFocus(ref Borland.Vcl.TWMKillFocus Message)
		{
			FHasFocus = false;
			base.WMKillFocus(ref Message);
			this.Invalidate();
		}
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.WM_SETFOCUS)]
		public virtual void WMSetFocus(ref Borland.Vcl.TWMSetFocus Message)
		{
			// Taking focus starts a fresh incremental search.
			SearchText = "";
			FHasFocus = true;
			base.WMSetFocus(ref Message);
			this.Invalidate();
		}
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.CM_ENABLEDCHANGED)]
		public virtual void CMEnabledChanged(ref Borland.Vcl.TMessage Message)
		{
			base.CMEnabledChanged(ref Message);
			this.Invalidate();
		}
		protected internal TDataLink GetDataLink()
		{
			TDataLink Result = FDataLink;
			return Result;
		}
		
		TDataLink IDataControl.GetDataLink()
		{
			return this.GetDataLink();
		}
		
		/// <summary>
		/// True only when the list is active, the control is not read-only, and either no data
		/// source is set or the master field accepts changes; with no data source the key lives
		/// only in FKeyValue.
		/// </summary>
		protected internal virtual bool CanModify()
		{
			bool Result = FListActive && !ReadOnly && (FDataLink.DataSource == null || (FMasterField != null && FMasterField.CanModify));
			return Result;
		}
		
		/// <summary>
		/// Measures the non-client height by letting AdjustWindowRectEx grow an empty rectangle
		/// with the control's own styles; for example, a 2-pixel border at top and bottom gives 4.
		/// </summary>
		protected internal virtual int GetBorderSize()
		{
			int Result;
			Borland.Vcl.TCreateParams Params = default(Borland.Vcl.TCreateParams);
			CreateParams(ref Params);
			Borland.Vcl.TRect Rect;
			Borland.Vcl.Units.Windows.SetRect(out Rect, 0, 0, 0, 0);
			Borland.Vcl.Units.Windows.AdjustWindowRectEx(ref Rect, Params.Style, false, Params.ExStyle);
			Result = Rect.Bottom - Rect.Top;
			return Result;
		}
		
		/// <summary>
		/// Reads the font's full line height on a screen device context; the old font is selected
		/// back before the DC is released.
		/// </summary>
		protected internal virtual int GetTextHeight()
		{
			int Result;
			uint DC = Borland.Vcl.Units.Windows.GetDC(uint.MinValue);
			uint SaveFont = Borland.Vcl.Units.Windows.SelectObject(DC, Font.Handle);
			Borland.Vcl.tagTEXTMETRIC TM;
			Borland.Vcl.Units.Windows.GetTextMetrics(DC, out TM);
			Borland.Vcl.Units.Windows.SelectObject(DC, SaveFont);
			Borland.Vcl.Units.Windows.ReleaseDC(uint.MinValue, DC);
			Result = TM.tmHeight;
			return Result;
		}
		
		protected internal virtual void KeyValueChanged()
		{
		}
		
		protected internal virtual void ListLinkDataChanged()
		{
		}
		
		/// <summary>
		/// Moves the list dataset to the record whose key field matches FKeyValue and returns
		/// whether one was found; a Null key or an inactive dataset gives false. Exceptions from
		/// Locate are caught and also give false, and FListDataChanging is lowered in finally on
		/// every path.
		/// </summary>
		protected internal virtual bool LocateKey()
		{
			bool Result = false;
			
			try
			{
				FListDataChanging++;
				
				try
				{
					object Save = FKeyValue;
					
					if (!Borland.Vcl.Units.Variants.VarIsNull(FKeyValue) && FListLink.DataSet.Active && FListLink.DataSet.Locate(FKeyFieldName, FKeyValue, 0))
					{
						Result = true;
						// Writes back the key held before locating, so any change made to
						// FKeyValue while the list dataset moved is undone.
						FKeyValue = Save;
					}
				}
				catch (System.Exception E)
				{
					object ExceptObject = (E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E);
					Borland.Delphi.Units.System.bns = ExceptObject;
					
					Borland.Delphi.Units.System.bns = null;
				}
			}
			finally
			{
				FListDataChanging--;
			}
			
			return Result;
		}
		
		/// <summary>
		/// Clears DataSource or ListSource when the referenced component is being removed; the null
		/// checks cover notifications that arrive before the links exist or after Dispose freed
		/// them.
		/// </summary>
		protected internal override void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			
			if (Operation == Borland.Vcl.TOperation.opRemove)
			{
				if (FDataLink != null && object.Equals(AComponent, DataSource))
				{
					DataSource = null;
				}
				
				if (FListLink != null && object.Equals(AComponent, ListSource))
				{
					ListSource = null;
				}
			}
		}
		
		/// <summary>
		/// Incremental search on string list fields only. Backspace and Escape reset the text,
		/// other control characters and characters above U+00FF are ignored, and printable keys
		/// extend SearchText when the control can be modified.
		/// </summary>
		protected internal virtual void ProcessSearchKey(char Key)
		{
			if (FListField != null)
			{
				switch (FListField.FieldKind)
				{
					case Borland.Vcl.TFieldKind.fkData:
					case Borland.Vcl.TFieldKind.fkInternalCalc:
						switch (FListField.DataType)
						{
							case Borland.Vcl.TFieldType.ftString:
							case Borland.Vcl.TFieldType.ftWideString:
								switch (Key)
								{
									case '\b':
									case '\u001B':
										SearchText = "";
										return;
									default:
										break;
								}
								if (Key < ' ' || Key > '\u00FF')
								{
									return;
								}
								
								if (CanModify())
								{
									int Tick = (int) Borland.Vcl.Units.Windows.GetTickCount();
									
									// SearchTickCount is kept in the DBCtrls unit, not per
									// control. A gap over 2000 ms starts a new search: typing 'a'
									// then 'b' 500 ms apart searches 'ab', but 'b' after 3000 ms
									// searches just 'b'.
									if ((Tick - Borland.Vcl.Units.DBCtrls.SearchTickCount) > 2000)
									{
										SearchText = "";
									}
									
									Borland.Vcl.Units.DBCtrls.SearchTickCount = Tick;
									
									// Search text is capped at 32 characters; once it reaches 32,
									// further keys are dropped.
									if ((SearchText == null ? 0 : SearchText.Length) < 32)
									{
										string NewSearch = SearchText + Borland.Delphi.Units.System.bps(Key);
										
										try
										{
											// Case-insensitive prefix match. On success the found
											// record's key is selected and the longer text is
											// kept; on a miss the text stays as it was.
											if (FListLink.DataSet.Locate(FListField.FieldName, NewSearch, Borland.Vcl.TLocateOptions.loCaseInsensitive | Borland.Vcl.TLocateOptions.loPartialKey))
											{
												SelectKeyValue(FKeyField.Value);
												SearchText = NewSearch;
											}
										}
										catch (System.Exception E)
										{
											object ExceptObject = (E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E);
											Borland.Delphi.Units.System.bns = ExceptObject;
											
											// If Locate throws, the typed text is still kept.
											SearchText = NewSearch;
											
											Borland.Delphi.Units.System.bns = null;
										}
									}
								}
								
								break;
							default:
								break;
						}
						
						break;
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// With a master field, the key goes into the data record, but only if the dataset enters
		/// edit; otherwise it is stored locally. Both paths end with a repaint and a Click.
		/// </summary>
		protected internal virtual void SelectKeyValue([System.Runtime.InteropServices.In, Borland.Vcl.Variant] object Value)
		{
			if (FMasterField != null)
			{
				if (FDataLink.Edit())
				{
					FMasterField.Value = Value;
				}
			}
			else
			{
				SetKeyValue(Value);
			}
			
			this.Repaint();
			Click();
		}
		
		/// <summary>
		/// Rebuilds the data-side fields from scratch, then sets lookup mode from the new field and
		/// reloads the key as if the whole record changed.
		/// </summary>
		protected internal virtual void UpdateDataFields()
		{
			FDataField = null;
			FMasterField = null;
			
			if (FDataLink.Active && Borland.Delphi.Units.System.bpe(FDataFieldName, "") != 0)
			{
				CheckNotCircular();
				FDataField = Borland.Vcl.Units.Db.GetFieldProperty(FDataLink.DataSet, this, FDataFieldName);
				
				if (FDataField.FieldKind == Borland.Vcl.TFieldKind.fkLookup)
				{
					FMasterField = Borland.Vcl.Units.Db.GetFieldProperty(FDataLink.DataSet, this, FDataField.KeyFields);
				}
				else
				{
					FMasterField = FDataField;
				}
			}
			
			SetLookupMode(FDataField != null && FDataField.FieldKind == Borland.Vcl.TFieldKind.fkLookup);
			DataLinkRecordChanged(null);
		}
		
		/// <summary>
		/// Rebuilds the list-side fields; FListActive becomes true only after every field resolves,
		/// so an exception leaves the list inactive.
		/// </summary>
		protected internal virtual void UpdateListFields()
		{
			FListActive = false;
			FKeyField = null;
			FListField = null;
			FListFields.Clear();
			
			if (FListLink.Active && Borland.Delphi.Units.System.bpe(FKeyFieldName, "") != 0)
			{
				CheckNotCircular();
				Borland.Vcl.TDataSet DataSet = FListLink.DataSet;
				FKeyField = Borland.Vcl.Units.Db.GetFieldProperty(DataSet, this, FKeyFieldName);
				
				try
				{
					DataSet.GetFieldList(FListFields, FListFieldName);
				}
				catch (System.Exception E)
				{
					object ExceptObject = (E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E);
					Borland.Delphi.Units.System.bns = ExceptObject;
					
					// Any failure in GetFieldList is reported as a field-not-found error naming
					// this control and the ListField text.
					Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound"), new object[] { Name, FListFieldName }, null);
					
					Borland.Delphi.Units.System.bns = null;
				}
				
				// In lookup mode the lookup result field is put at the front of the list if it is
				// missing, and it always becomes the displayed field.
				if (FLookupMode)
				{
					Borland.Vcl.TField Field;
					Field = Borland.Vcl.Units.Db.GetFieldProperty(DataSet, this, FDataField.LookupResultField);
				
					if (FListFields.IndexOf(Field) < 0)
					{
						FListFields.Insert(0, Field);
					}
					
					FListField = Field;
				}
				else
				{
					// With no list fields, the key field is shown. Example: ListFieldIndex 2 with
					// two fields is out of range, so field 0 is used.
					if (FListFields.Count == 0)
					{
						FListFields.Add(FKeyField);
					}
					
					if (FListFieldIndex >= 0 && FListFieldIndex < FListFields.Count)
					{
						FListField = FListFields[FListFieldIndex] as Borland.Vcl.TField;
					}
					else
					{
						FListField = FListFields[0] as Borland.Vcl.TField;
					}
				}
				
				FListActive = true;
			}
		}
		
		protected internal string DataField
		{
			get
			{
				string Result = FDataFieldName;
				return Result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetDataFieldName(value);
			}
		}
		
		protected internal Borland.Vcl.TDataSourceLink DataLink
		{
			get
			{
				Borland.Vcl.TDataSourceLink Result = FDataLink;
				return Result;
			}
		}
		
		protected internal Borland.Vcl.TDataSource DataSource
		{
			get
			{
				Borland.Vcl.TDataSource Result = GetDataSource();
				return Result;
			}
			
			set
			{
				SetDataSource(value);
			}
		}
		
		protected internal bool HasFocus
		{
			get
			{
				bool Result = FHasFocus;
				return Result;
			}
		}
		
		protected internal string KeyField
		{
			get
			{
				string Result = GetKeyFieldName();
				return Result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetKeyFieldName(value);
			}
		}
		
		protected internal object KeyValue
		{
			[return: Borland.Vcl.Variant]
			get
			{
				object Result = FKeyValue;
				return Result;
			}
			
			[param: System.Runtime.InteropServices.In, Borland.Vcl.Variant]
			set
			{
				SetKeyValue(value);
			}
		}
		
		protected internal bool ListActive
		{
			get
			{
				bool Result = FListActive;
				return Result;
			}
		}
		
		protected internal string ListField
		{
			get
			{
				string Result = FListFieldName;
				return Result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetListFieldName(value);
			}
		}
		
		/// <summary>
		/// Storing the index does not rebuild the list; it takes effect on the next
		/// UpdateListFields.
		/// </summary>
		protected internal int ListFieldIndex
		{
			get
			{
				int Result = FListFieldIndex;
				return Result;
			}
			
			set
			{
				FListFieldIndex = value;
			}
		}
		
		protected internal Borland.Vcl.TObjectList ListFields
		{
			get
			{
				Borland.Vcl.TObjectList Result = FListFields;
				return Result;
			}
		}
		
		protected internal Borland.Vcl.TListSourceLink ListLink
		{
			get
			{
				Borland.Vcl.TListSourceLink Result = FListLink;
				return Result;
			}
		}
		
		protected internal Borland.Vcl.TDataSource ListSource
		{
			get
			{
				Borland.Vcl.TDataSource Result = GetListSource();
				return Result;
			}
			
			set
			{
				SetListSource(value);
			}
		}
		
		protected internal Borland.Vcl.TShortCut NullValueKey
		{
			get
			{
				Borland.Vcl.TShortCut Result = FNullValueKey;
				return Result;
			}
			
			set
			{
				FNullValueKey = value;
			}
		}
		
		protected internal bool ParentColor
		{
			get
			{
				bool Result = base.ParentColor;
				return Result;
			}
			
			set
			{
				base.ParentColor = value;
			}
		}
		
		protected internal bool ReadOnly
		{
			get
			{
				bool Result = GetReadOnly();
				return Result;
			}
			
			set
			{
				SetReadOnly(value);
			}
		}
		
		protected internal string SearchText
		{
			get
			{
				string Result = FSearchText;
				return Result;
			}
			
			set
			{
				FSearchText = value;
			}
		}
		
		protected internal bool TabStop
		{
			get
			{
				bool Result = base.TabStop;
				return Result;
			}
			
			set
			{
				base.TabStop = value;
			}
		}
		
		/// <summary>
		/// Creates the owned lookup source and both links and points each link back at this control
		/// so their callbacks can reach it; the key starts as Null. Old-style controls also get a
		/// frame.
		/// </summary>
		public TDBLookupControl(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			if (Borland.Vcl.Units.Controls.NewStyleControls)
			{
				ControlStyle = Borland.Vcl.TControlStyle.csOpaque | Borland.Vcl.TControlStyle.csNeedsBorderPaint;
			}
			else
			{
				ControlStyle = Borland.Vcl.TControlStyle.csFramed | Borland.Vcl.TControlStyle.csOpaque | Borland.Vcl.TControlStyle.csNeedsBorderPaint;
			}
			
			ParentColor = false;
			TabStop = true;
			FLookupSource = new Borland.Vcl.TDataSource(this);
			FDataLink = new Borland.Vcl.TDataSourceLink();
			FDataLink.FDBLookupControl = this;
			FListLink = new Borland.Vcl.TListSourceLink();
			FListLink.FDBLookupControl = this;
			FListFields = new Borland.Vcl.TObjectList();
			FKeyValue = Borland.Vcl.Units.Variants.Null();
		}
		
		/// <summary>
		/// Class-reference object for TDBLookupControl: its single Instance records the type and
		/// its parent, and the override creates a control for a given owner.
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTDBLookupControl : Borland.Vcl.TCustomControl.op
		{
			public static MetaTDBLookupControl Instance;
		
			public MetaTDBLookupControl()
			{
				System.Type tp = typeof(Borland.Vcl.TDBLookupControl);
				FInstanceTypeHandle = tp.TypeHandle;
				FClassParent = Borland.Vcl.TCustomControl.op.bca;
			}
			
			static MetaTDBLookupControl()
			{
				Instance = new MetaTDBLookupControl();
				RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.TDBLookupControl).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				object Result = new Borland.Vcl.TDBLookupControl(AOwner);
				return Result;
			}
		}
		
		/// <summary>
		/// Forces the DBCtrls unit's class constructor to run when this class is initialized.
		/// </summary>
		static TDBLookupControl()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
		
		/// <summary>
		/// Guarded by Disposed_, so it runs once. After base disposal it frees the list fields and
		/// both links, clearing each link's back-pointer first so any callback it still fires is
		/// ignored.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				base.Dispose();
				System.Object ListFieldsObj;
				ListFieldsObj = FListFields;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref ListFieldsObj);
				FListFields = (ListFieldsObj as Borland.Vcl.TObjectList);
				
				if (FListLink != null)
				{
					FListLink.FDBLookupControl = null;
				}
				
				System.Object ListLinkObj;
				ListLinkObj = FListLink;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref ListLinkObj);
				FListLink = (ListLinkObj as Borland.Vcl.TListSourceLink);
				
				if (FDataLink != null)
				{
					FDataLink.FDBLookupControl = null;
				}
				
				System.Object DataLinkObj;
				DataLinkObj = FDataLink;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref DataLinkObj);
				FDataLink = (DataLinkObj as Borland.Vcl.TDataSourceLink);
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// The control's own action handling comes first; the data link is asked only if that fails
		/// and the link still exists.
		/// </summary>
		public override bool ExecuteAction(Borland.Vcl.TBasicAction Action)
		{
			bool Result;
			Result = base.ExecuteAction(Action) || (FDataLink != null && FDataLink.ExecuteAction(Action));
			return Result;
		}
		
		public override bool UpdateAction(Borland.Vcl.TBasicAction Action)
		{
			bool Result;
			Result = base.UpdateAction(Action) || (FDataLink != null && FDataLink.UpdateAction(Action));
			return Result;
		}
		/// <summary>
		/// The data field itself, which in lookup mode is the lookup field rather than
		/// FMasterField.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Borland.Vcl.TField Field
		{
			get
			{
				Borland.Vcl.TField Result = FDataField;
				return Result;
			}
		}
	}
}
