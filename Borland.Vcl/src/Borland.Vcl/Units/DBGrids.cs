/*
 * Implements a data-aware grid that shows the records buffered by a TGridDataLink as rows and a
 * TDBGridColumns collection as columns, with an optional indicator column and one or more title
 * rows in front of the data. Grid coordinates are raw indices: columns are shifted by
 * FIndicatorOffset through RawToDataColumn and DataToRawColumn, and rows by FTitleOffset, both
 * recomputed by InternalLayout. Layout changes are bracketed by BeginLayout and EndLayout, nested
 * counters tied to FUpdateLock, and only the outermost EndLayout runs InternalLayout; DeferLayout
 * instead posts a message that CMDeferLayout handles later. Painting moves the link's ActiveRecord
 * to each drawn row and restores it, and edited text passes through FEditText between GetEditText,
 * SetEditText and UpdateData. Keyboard, mouse and scroll handlers move the dataset through the
 * data link and keep a bookmark list for multi-row selection.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.DBGrids")]
	public partial class TCustomDBGrid : TCustomGrid
	{
		/// <summary>
		/// Image list painted in the indicator column by DrawCell; the image index comes from the
		/// dataset state and from multi-selection.
		/// </summary>
		internal TImageList FIndicators;
		
		/// <summary>
		/// Owned title font, copied into by SetTitleFont rather than replaced; MeasureTitleRows
		/// falls back to it when no column supplies a depth-0 title.
		/// </summary>
		internal TFont FTitleFont;
		
		/// <summary>
		/// Grid-wide read-only flag checked by CanEditModify and by the insert, append and delete
		/// key handling, alongside the dataset's own CanModify.
		/// </summary>
		internal bool FReadOnly;
		
		/// <summary>
		/// IME name captured in CreateWnd; SetIme restores it before applying the selected column's
		/// stored IME settings.
		/// </summary>
		internal string FOriginalImeName;
		
		internal TImeMode FOriginalImeMode;
		
		internal bool FUserChange;
		
		/// <summary>
		/// Set by the escape key under one primary language ID only and cleared by every KeyPress;
		/// under that language ID, RecordChanged refreshes the editor only while it is set.
		/// </summary>
		internal bool FIsESCKey;
		
		internal bool FLayoutFromDataset;
		
		/// <summary>
		/// Grid options as last accepted by SetOptions, after dgRowSelect has removed the editing
		/// options.
		/// </summary>
		internal TDBGridOptions FOptions;
		
		/// <summary>
		/// Number of title rows in front of the data rows: 0 without dgTitles, otherwise 1, or 1
		/// plus the deepest showing column's Depth for object-view datasets. Data row n is grid row
		/// n + FTitleOffset.
		/// </summary>
		internal byte FTitleOffset;
		
		/// <summary>
		/// 0 or 1 depending on dgIndicator; adding it to a data column index gives the raw grid
		/// column.
		/// </summary>
		internal byte FIndicatorOffset;
		
		/// <summary>
		/// Nesting counter for BeginUpdate and EndUpdate. While nonzero, WMSize skips
		/// UpdateRowCount, Scroll skips its immediate Update and AcquireLayoutLock fails. As a byte
		/// it wraps after 255 nested calls.
		/// </summary>
		internal byte FUpdateLock;
		
		/// <summary>
		/// Nesting counter for BeginLayout; only the outermost EndLayout runs InternalLayout, and
		/// CanEditShow refuses the editor while it is nonzero.
		/// </summary>
		internal byte FLayoutLock;
		
		/// <summary>
		/// Guards MoveCol against re-entry while the OnColExit handler runs.
		/// </summary>
		internal bool FInColExit;
		
		/// <summary>
		/// When true, DrawCell writes the cell text itself before firing the drawing events and
		/// draws the focus rectangle after them.
		/// </summary>
		internal bool FDefaultDrawing;
		
		/// <summary>
		/// Raised while CMParentFontChanged copies Font into TitleFont, so TitleFontChanged does
		/// not take that copy for a user change and clear ParentFont.
		/// </summary>
		internal bool FSelfChangingTitleFont;
		
		/// <summary>
		/// True once a shift-extended selection has recorded FSelectionAnchor; ClearSelection and a
		/// plain left click reset it so the next shift move starts a new anchor.
		/// </summary>
		internal bool FSelecting;
		
		/// <summary>
		/// Raw grid row where DrawCell last drew the active record's indicator; EditingChanged and
		/// Scroll invalidate this row.
		/// </summary>
		internal int FSelRow;
		
		internal TGridDataLink FDataLink;
		
		internal TNotifyEvent FOnColEnter;
		
		internal TNotifyEvent FOnColExit;
		
		internal TDrawDataCellEvent FOnDrawDataCell;
		
		internal TDrawColumnCellEvent FOnDrawColumnCell;
		
		/// <summary>
		/// Editor text cached by GetEditText and SetEditText; UpdateData writes it to the selected
		/// field, and RecordChanged and UpdateActive compare the field's text against it.
		/// </summary>
		internal string FEditText;
		
		internal TDBGridColumns FColumns;
		
		/// <summary>
		/// Columns whose Showing is true, rebuilt in column order on each InternalLayout.
		/// </summary>
		internal TList FVisibleColumns;
		
		/// <summary>
		/// Bookmarks of multi-selected rows; cleared when the data source changes or dgMultiSelect
		/// is turned off.
		/// </summary>
		internal TBookmarkList FBookmarks;
		
		/// <summary>
		/// Bookmark of the row where the current shift-selection started, compared with the current
		/// row in MoveSelection.
		/// </summary>
		internal string FSelectionAnchor;
		
		internal TNotifyEvent FOnEditButtonClick;
		
		internal TMovedEvent FOnColumnMoved;
		
		internal TDBGridClickEvent FOnCellClick;
		
		internal TDBGridClickEvent FOnTitleClick;
		
		/// <summary>
		/// Column picked up by BeginColumnDrag for object-view datasets; CheckColumnDrag keeps the
		/// drop among its siblings and EndColumnDrag clears it.
		/// </summary>
		internal TColumn FDragCol;
		
		protected internal bool FUpdateFields;
		
		/// <summary>
		/// When true, AcquireFocus tries to take focus before mouse and vertical scroll handling.
		/// </summary>
		protected internal bool FAcquireFocus;
		
		/// <summary>
		/// Class reference for TCustomDBGrid: the instance records the grid's type handle and the
		/// parent class reference, and its factory method constructs a grid owned by the given
		/// component, which ShowPopupEditor calls through ClassType to create its floating grid.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class yq : TCustomGrid.yr
		{
			public static yq blx;
			
			public yq()
			{
				this.FInstanceTypeHandle = typeof(TCustomDBGrid).TypeHandle;
				this.FClassParent = TCustomGrid.yr.bly;
			}
			
			static yq()
			{
				// The shared instance is created first, then TCustomDBGrid's static constructor is
				// forced so the grid class is set up before the reference is used.
				yq.blx = new yq();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomDBGrid).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object instance = new TCustomDBGrid(AOwner);
				return instance;
			}
		}

		/// <summary>
		/// Returns true without touching focus when FAcquireFocus is off, the control cannot focus
		/// or it is being designed; otherwise it focuses the grid and reports whether the grid or
		/// its inplace editor now holds focus. WMVScroll and MouseDown do nothing when it returns
		/// false.
		/// </summary>
		internal bool AcquireFocus()
		{
			bool result = true;
			if (this.FAcquireFocus && this.CanFocus() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				this.SetFocus();
				result = this.Focused() || this.InplaceEditor != null && this.InplaceEditor.Focused();
			}
			return result;
		}

		/// <summary>
		/// Brings row count, scroll bar, current row and editor in line with the data link, then
		/// validates the whole client area and invalidates the control, so any partial pending
		/// update region gives way to one full repaint. Nothing happens before a window handle
		/// exists; CreateWnd performs the same updates then.
		/// </summary>
		internal void DataChanged()
		{
			if (this.HandleAllocated())
			{
				this.UpdateRowCount();
				this.UpdateScrollBar();
				this.UpdateActive();
				this.InvalidateEditor();
				Borland.Vcl.Units.Windows.ValidateRect(this.Handle, System.IntPtr.Zero);
				((TWinControl) this).Invalidate();
			}
		}

		/// <summary>
		/// Repaints only the indicator cell of FSelRow, where the edit and insert images appear,
		/// and only when the indicator column exists.
		/// </summary>
		internal void EditingChanged()
		{
			if ((this.Options & TDBGridOptions.dgIndicator) != 0)
			{
				this.InvalidateCell(0, this.FSelRow);
			}
		}

		internal TDataSource GetDataSource()
		{
			return this.FDataLink.DataSource;
		}

		internal int GetFieldCount()
		{
			return this.FDataLink.FieldCount;
		}

		internal TField GetFields(int FieldIndex)
		{
			return this.FDataLink[FieldIndex];
		}

		/// <summary>
		/// Returns null when SelectedIndex is -1; any other value indexes Columns directly.
		/// </summary>
		internal TField GetSelectedField()
		{
			int index = this.SelectedIndex;
			TField field;
			if (index != -1)
			{
				field = this.Columns[index].Field;
			}
			else
			{
				field = null;
			}
			return field;
		}

		/// <summary>
		/// Example: with the indicator column shown, raw column 3 is data column 2 and raw column 0
		/// gives -1.
		/// </summary>
		internal int GetSelectedIndex()
		{
			return this.RawToDataColumn(this.Col);
		}

		/// <summary>
		/// Rebuilds the grid geometry from the columns and the data link, skipped while loading or
		/// destroying; EndLayout calls it only at the outermost layout level. The order matters:
		/// the field map must exist before BindColumnFields matches columns to fields,
		/// FIndicatorOffset before ColCount and FixedCols, and FTitleOffset before UpdateRowCount
		/// and MeasureTitleRows.
		/// </summary>
		internal void InternalLayout()
		{
			if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)
			{
				if (this.HandleAllocated())
				{
					// The number passed is the deferred-layout message that DeferLayout posts and
					// CMDeferLayout handles.
					Borland.Vcl.Units.DBGrids.KillMessage(this.Handle, 1124);
				}
				RemoveUnstoredColumns(this);
				this.FIndicatorOffset = 0;
				if ((this.Options & TDBGridOptions.dgIndicator) != 0)
				{
					this.FIndicatorOffset++;
				}
				this.FDataLink.ClearMapping();
				if (this.FDataLink.Active)
				{
					this.DefineFieldMap();
				}
				// Double buffering follows the dataset's ObjectView flag and is off when there is
				// no dataset.
				this.DoubleBuffered = this.FDataLink.DataSet != null && this.FDataLink.DataSet.ObjectView;
				BindColumnFields(this);
				this.FVisibleColumns.Clear();
				for (int i = 0; i < this.FColumns.Count; i++)
				{
					if (this.FColumns[i].Showing)
					{
						this.FVisibleColumns.Add(this.FColumns[i]);
					}
				}
				// ColCount counts every column, showing or not, plus the indicator column, which
				// FixedCols then keeps fixed.
				this.ColCount = this.FColumns.Count + this.FIndicatorOffset;
				this.FixedCols = this.FIndicatorOffset;
				this.FTitleOffset = 0;
				if ((this.Options & TDBGridOptions.dgTitles) != 0)
				{
					this.FTitleOffset = 1;
					// Example: showing columns of depth 0, 1 and 2 in an object-view dataset give
					// FTitleOffset 3, one title row per nesting level; other datasets keep a
					// single title row.
					if (this.FDataLink != null && this.FDataLink.DataSet != null && this.FDataLink.DataSet.ObjectView)
					{
						for (int i = 0; i < this.FColumns.Count; i++)
						{
							if (this.FColumns[i].Showing)
							{
								int depth = this.FColumns[i].Depth();
								if (depth >= this.FTitleOffset)
								{
									this.FTitleOffset = (byte) (depth + 1);
								}
							}
						}
					}
				}
				this.UpdateRowCount();
				MeasureTitleRows(this);
				this.SetColumnAttributes();
				this.UpdateActive();
				((TWinControl) this).Invalidate();
			}
		}

		/// <summary>
		/// Moves the current column to RawCol after clamping it to FIndicatorOffset..ColCount-1 and
		/// posting pending edits. A nonzero Direction steps past columns of width 0 or less;
		/// example, ColCount 5 with the indicator, MoveCol(2, 1) with column 2 at width 0 and
		/// column 3 at width 64 lands on 3. If no column in that direction has a width, the call
		/// returns without moving.
		/// </summary>
		internal void MoveCol(int RawCol, int Direction)
		{
			this.FDataLink.UpdateData();
			if (RawCol >= this.ColCount)
			{
				RawCol = this.ColCount - 1;
			}
			if (RawCol < this.FIndicatorOffset)
			{
				RawCol = this.FIndicatorOffset;
			}
			if (Direction != 0)
			{
				for (; RawCol < this.ColCount && (RawCol >= this.FIndicatorOffset && this[RawCol] <= 0); RawCol += Direction)
				{
				}
				if (RawCol >= this.ColCount || RawCol < this.FIndicatorOffset)
				{
					return;
				}
			}
			int oldCol = this.Col;
			if (RawCol != oldCol)
			{
				// OnColExit runs once per move; if its handler changed the column itself, that
				// change stands and this move is abandoned.
				if (!this.FInColExit)
				{
					this.FInColExit = true;
					try
					{
						this.ColExit();
					}
					finally
					{
						this.FInColExit = false;
					}
					if (this.Col != oldCol)
					{
						return;
					}
				}
				// Without dgAlwaysShowEditor the editor is hidden before Col changes; ColEnter
				// then updates the IME and fires OnColEnter.
				if ((this.Options & TDBGridOptions.dgAlwaysShowEditor) == 0)
				{
					this.HideEditor();
				}
				this.Col = RawCol;
				this.ColEnter();
			}
		}

		/// <summary>
		/// Returns true when (X, Y) lies on the expand button of an expandable title; MasterCol
		/// receives the column whose title covers the clicked title row. The button is the strip at
		/// the right end of that title rect, or at its left end under right-to-left alignment, as
		/// wide as GetSystemMetrics(21), the same width DrawTitleCell reserves.
		/// </summary>
		internal bool PtInExpandButton(int X, int Y, ref TColumn MasterCol)
		{
			MasterCol = null;
			bool result = false;
			TGridCoord cell = this.MouseCoord(X, Y);
			if (cell.Y < this.FTitleOffset && this.FDataLink.Active && cell.X >= this.FIndicatorOffset && this.RawToDataColumn(cell.X) < this.Columns.Count)
			{
				TRect buttonRect = this.CalcTitleRect(this.Columns[this.RawToDataColumn(cell.X)], cell.Y, ref MasterCol);
				if (!this.UseRightToLeftAlignment())
				{
					buttonRect.Left = buttonRect.Right - Borland.Vcl.Units.Windows.GetSystemMetrics(21);
				}
				else
				{
					buttonRect.Right = buttonRect.Left + Borland.Vcl.Units.Windows.GetSystemMetrics(21);
				}
				result = MasterCol.Expandable && Borland.Vcl.Units.Types.PtInRect(buttonRect, Borland.Vcl.Units.Types.Point(X, Y));
			}
			return result;
		}

		/// <summary>
		/// Clears the current columns, then reads the collection written by WriteColumns through
		/// the Columns property registered in DefineProperties.
		/// </summary>
		internal void ReadColumns(TReader Reader)
		{
			this.Columns.Clear();
			Reader.ReadValue();
			Reader.ReadCollection(this.Columns);
		}

		/// <summary>
		/// A null Field repaints the whole grid; otherwise only the columns bound to that field.
		/// The editor is refreshed when the changed field is the selected one, or any field
		/// changed, and bpe over its text and FEditText is nonzero; under one primary language ID
		/// this waits until the escape key has set FIsESCKey.
		/// </summary>
		internal void RecordChanged(TField Field)
		{
			if (this.HandleAllocated())
			{
				if (Field == null)
				{
					((TWinControl) this).Invalidate();
				}
				else
				{
					for (int i = 0; i < this.Columns.Count; i++)
					{
						if (object.Equals(this.Columns[i].Field, Field))
						{
							this.InvalidateCol(this.DataToRawColumn(i));
						}
					}
				}
				TField selected = this.SelectedField;
				if (Field == null || object.Equals(selected, Field))
				{
					if (selected != null && Borland.Delphi.Units.System.bpe(selected.Text, this.FEditText) != 0)
					{
						if (Borland.Vcl.Units.SysUtils.SysLocale.PriLangID != 18 || this.FIsESCKey)
						{
							this.InvalidateEditor();
							if (this.InplaceEditor != null)
							{
								this.InplaceEditor.Deselect();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only on far-east locales with at least one column. It restores the IME captured in
		/// CreateWnd, lets the selected column override name and mode only where that column stores
		/// its own value, and copies the result into the inplace editor.
		/// </summary>
		internal void SetIme()
		{
			if (Borland.Vcl.Units.SysUtils.SysLocale.FarEast && this.Columns.Count != 0)
			{
				this.ImeName = this.FOriginalImeName;
				this.ImeMode = this.FOriginalImeMode;
				TColumn column = this.Columns[this.SelectedIndex];
				if (column.IsImeNameStored())
				{
					this.ImeName = column.ImeName;
				}
				if (column.IsImeModeStored())
				{
					this.ImeMode = column.ImeMode;
				}
				if (this.InplaceEditor != null)
				{
					((object) this.InplaceEditor as hn).ImeName = this.ImeName;
					((object) this.InplaceEditor as hn).ImeMode = this.ImeMode;
				}
			}
		}

		internal void SetColumns(TDBGridColumns Value)
		{
			this.Columns.Assign(Value);
		}

		/// <summary>
		/// Unidirectional datasets are refused through DatabaseError before anything changes.
		/// Bookmarks are cleared since they were taken on the previous dataset, and
		/// FreeNotification lets Notification drop DataSource when the source is removed.
		/// </summary>
		internal void SetDataSource(TDataSource Value)
		{
			if (!object.Equals(Value, this.FDataLink.DataSource))
			{
				if (Value != null && Value.DataSet != null && Value.DataSet.IsUniDirectional)
				{
					Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetUnidirectional"), null);
				}
				this.FBookmarks.Clear();
				this.FDataLink.DataSource = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
				}
			}
		}

		/// <summary>
		/// Translates grid options into the base grid's TGridOptions and lays out again when a
		/// layout-relevant option flips. dgRowSelect removes dgEditing and dgAlwaysShowEditor from
		/// Value before they are mapped, so a row-select grid never gets goEditing or
		/// goAlwaysShowEditor.
		/// </summary>
		internal void SetOptions(TDBGridOptions Value)
		{
			if (this.FOptions != Value)
			{
				TGridOptions gridOptions = 0;
				if ((Value & TDBGridOptions.dgColLines) != 0)
				{
					gridOptions |= TGridOptions.goFixedVertLine | TGridOptions.goVertLine;
				}
				if ((Value & TDBGridOptions.dgRowLines) != 0)
				{
					gridOptions |= TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine;
				}
				if ((Value & TDBGridOptions.dgColumnResize) != 0)
				{
					gridOptions |= TGridOptions.goColSizing | TGridOptions.goColMoving;
				}
				if ((Value & TDBGridOptions.dgTabs) != 0)
				{
					gridOptions |= TGridOptions.goTabs;
				}
				if ((Value & TDBGridOptions.dgRowSelect) != 0)
				{
					gridOptions |= TGridOptions.goRowSelect;
					Value &= ~TDBGridOptions.dgAlwaysShowEditor;
					Value &= ~TDBGridOptions.dgEditing;
				}
				if ((Value & TDBGridOptions.dgEditing) != 0)
				{
					gridOptions |= TGridOptions.goEditing;
				}
				if ((Value & TDBGridOptions.dgAlwaysShowEditor) != 0)
				{
					gridOptions |= TGridOptions.goAlwaysShowEditor;
				}
				base.Options = gridOptions;
				// Nonzero only when dgMultiSelect was set before and is missing from Value, so
				// bookmarks are dropped exactly when multi-select is turned off.
				if ((this.FOptions & ~Value & TDBGridOptions.dgMultiSelect) != 0)
				{
					this.FBookmarks.Clear();
				}
				// changed is the exclusive-or of old and new options; example, old {dgTitles,
				// dgTabs} and new {dgTitles, dgIndicator} give {dgTabs, dgIndicator}, and
				// dgIndicator triggers LayoutChanged while a change of dgTabs alone would not.
				TDBGridOptions changed = (this.FOptions | Value) & ~(this.FOptions & Value);
				this.FOptions = Value;
				if ((changed & (TDBGridOptions.dgEditing | TDBGridOptions.dgAlwaysShowEditor | TDBGridOptions.dgTitles | TDBGridOptions.dgIndicator | TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines | TDBGridOptions.dgRowSelect | TDBGridOptions.dgAlwaysShowSelection)) != 0)
				{
					this.LayoutChanged();
				}
			}
		}

		/// <summary>
		/// Moves to the column bound to Value; a null or unbound field leaves the current column
		/// unchanged.
		/// </summary>
		internal void SetSelectedField(TField Value)
		{
			if (Value != null)
			{
				for (int i = 0; i < this.Columns.Count; i++)
				{
					if (object.Equals(this.Columns[i].Field, Value))
					{
						this.MoveCol(this.DataToRawColumn(i), 0);
					}
				}
			}
		}

		internal void SetSelectedIndex(int Value)
		{
			this.MoveCol(this.DataToRawColumn(Value), 0);
		}

		internal void SetTitleFont(TFont Value)
		{
			this.FTitleFont.Assign((MarshalByRefObject) Value);
			if ((this.Options & TDBGridOptions.dgTitles) != 0)
			{
				this.LayoutChanged();
			}
		}

		/// <summary>
		/// A title font change made by the user turns ParentFont off, so later parent font changes
		/// stop overwriting it; changes during loading or from CMParentFontChanged leave ParentFont
		/// alone.
		/// </summary>
		internal void TitleFontChanged(object Sender)
		{
			if (!this.FSelfChangingTitleFont && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				this.ParentFont = false;
			}
			if ((this.Options & TDBGridOptions.dgTitles) != 0)
			{
				this.LayoutChanged();
			}
		}

		/// <summary>
		/// Writes the cached editor text into the selected field's Text; with no selected field the
		/// text is dropped.
		/// </summary>
		internal void UpdateData()
		{
			TField field = this.SelectedField;
			if (field != null)
			{
				field.Text = this.FEditText;
			}
		}

		/// <summary>
		/// Keeps the grid row on the link's active record; example, with one title row and
		/// ActiveRecord 4 the grid row is 5. Moving the row hides the editor unless it is always
		/// shown, and the editor is also refreshed when bpe over the field text and FEditText is
		/// nonzero.
		/// </summary>
		internal void UpdateActive()
		{
			if (this.FDataLink.Active && this.HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				int newRow = this.FDataLink.ActiveRecord + this.FTitleOffset;
				if (this.Row != newRow)
				{
					if ((this.Options & TDBGridOptions.dgAlwaysShowEditor) == 0)
					{
						this.HideEditor();
					}
					this.MoveColRow(this.Col, newRow, false, false);
					this.InvalidateEditor();
				}
				TField field = this.SelectedField;
				if (field != null && Borland.Delphi.Units.System.bpe(field.Text, this.FEditText) != 0)
				{
					this.InvalidateEditor();
				}
			}
		}

		internal void UpdateIme()
		{
			if (Borland.Vcl.Units.SysUtils.SysLocale.FarEast)
			{
				this.SetIme();
				Borland.Vcl.Units.Controls.SetImeName(this.ImeName);
				Borland.Vcl.Units.Controls.SetImeMode(this.Handle, this.ImeMode);
			}
		}

		/// <summary>
		/// RowCount is first raised to at least FTitleOffset + 1, so setting FixedRows to
		/// FTitleOffset still leaves a data row. With no active link, no records or no handle the
		/// grid keeps exactly one data row; otherwise it gets one row per record in the link's
		/// buffer.
		/// </summary>
		internal void UpdateRowCount()
		{
			int oldRowCount = this.RowCount;
			if (this.RowCount <= this.FTitleOffset)
			{
				this.RowCount = this.FTitleOffset + 1;
			}
			this.FixedRows = this.FTitleOffset;
			TGridDataLink dataLink = this.FDataLink;
			if (!dataLink.Active || dataLink.RecordCount == 0 || !this.HandleAllocated())
			{
				this.RowCount = 1 + this.FTitleOffset;
			}
			else
			{
				// RowCount is set to 1000 before VisibleRowCount is read, so that count is taken
				// with the grid holding that many rows; the buffer is sized to it and RowCount is
				// then trimmed to the records actually buffered.
				this.RowCount = 1000;
				this.FDataLink.BufferCount = this.VisibleRowCount;
				this.RowCount = dataLink.RecordCount + this.FTitleOffset;
				// With dgRowSelect the top row returns to the first data row.
				if ((this.Options & TDBGridOptions.dgRowSelect) != 0)
				{
					this.TopRow = this.FixedRows;
				}
				this.UpdateActive();
			}
			if (oldRowCount != this.RowCount)
			{
				((TWinControl) this).Invalidate();
			}
		}

		/// <summary>
		/// Writes the columns only when they are customized; default columns are written as an
		/// empty value and are regenerated by BindColumnFields from the field map.
		/// </summary>
		internal void WriteColumns(TWriter Writer)
		{
			if (this.Columns.State == TDBGridColumnsState.csCustomized)
			{
				Writer.WriteCollection(this.Columns);
			}
			else
			{
				Writer.WriteCollection(null);
			}
		}

		/// <summary>
		/// After the base handling, each owned grid, such as those ShowPopupEditor creates with
		/// this grid as owner, passes the new BiDiMode to its parent.
		/// </summary>
		[MessageMethod(45116)] public virtual void CMBiDiModeChanged(ref TMessage Message)
		{
			base.CMBiDiModeChanged(ref Message);
			for (int i = 0; i < TComponentHelper.get_ComponentCount(this); i++)
			{
				if (TComponentHelper.get_Components(this, i) is TCustomDBGrid)
				{
					TCustomDBGrid grid = (TCustomDBGrid) TComponentHelper.get_Components(this, i);
					if (grid.Parent != null)
					{
						grid.Parent.BiDiMode = this.BiDiMode;
					}
				}
			}
		}

		/// <summary>
		/// When focus leaves with dgCancelOnExit, an inserted record that nobody modified is
		/// cancelled; otherwise pending editor changes are posted. If that raises, focus returns to
		/// the grid and the exception propagates, so base.CMExit runs only when the exit went
		/// through.
		/// </summary>
		[MessageMethod(45083)] public virtual void CMExit(ref TWMNoParams Message)
		{
			try
			{
				if (this.FDataLink.Active)
				{
					TDataSet dataSet = this.FDataLink.DataSet;
					if ((this.Options & TDBGridOptions.dgCancelOnExit) != 0 && dataSet.State == TDataSetState.dsInsert && !dataSet.Modified && !this.FDataLink.FModified)
					{
						dataSet.Cancel();
					}
					else
					{
						this.FDataLink.UpdateData();
					}
				}
			}
			catch (System.Exception ex)
			{
				object exceptionObject = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.bns = exceptionObject;
				this.SetFocus();
				throw;
			}
			base.CMExit(ref Message);
		}

		/// <summary>
		/// Column default fonts are refreshed inside one layout bracket, so the relayout runs once
		/// at EndLayout instead of once per column.
		/// </summary>
		[MessageMethod(45070)] public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			this.BeginLayout();
			try
			{
				for (int i = 0; i < this.Columns.Count; i++)
				{
					this.Columns[i].RefreshDefaultFont();
				}
			}
			finally
			{
				this.EndLayout();
			}
		}

		/// <summary>
		/// When the grid follows its parent's font, the title font follows too;
		/// FSelfChangingTitleFont keeps TitleFontChanged from turning ParentFont off during that
		/// copy.
		/// </summary>
		[MessageMethod(45320)] public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
		{
			base.CMParentFontChanged(ref Message);
			if (this.ParentFont)
			{
				this.FSelfChangingTitleFont = true;
				try
				{
					this.TitleFont = this.Font;
				}
				finally
				{
					this.FSelfChangingTitleFont = false;
				}
				this.LayoutChanged();
			}
		}

		/// <summary>
		/// Handles the message DeferLayout posts: lays out now when neither lock is held, otherwise
		/// calls DeferLayout again.
		/// </summary>
		[MessageMethod(1124)] public virtual void CMDeferLayout(ref object Message)
		{
			if (this.AcquireLayoutLock())
			{
				this.EndLayout();
			}
			else
			{
				this.DeferLayout();
			}
		}

		/// <summary>
		/// At design time the base result 1 is turned to 0 when the columns are default and either
		/// the fields are default or the link is inactive; a customized grid with an active link
		/// sets 1 for points on an expand button.
		/// </summary>
		[MessageMethod(45084)] public virtual void CMDesignHitTest(ref TWMMouse Msg)
		{
			TColumn masterCol = null;
			base.CMDesignHitTest(ref Msg);
			if (Msg.Result == 1)
			{
				if (this.FDataLink == null || this.Columns.State == TDBGridColumnsState.csDefault && (this.FDataLink.DefaultFields || !this.FDataLink.Active))
				{
					Msg.Result = 0;
					return;
				}
			}
			if (Msg.Result == 0 && this.FDataLink != null && this.FDataLink.Active && this.Columns.State == TDBGridColumnsState.csCustomized && this.PtInExpandButton(Msg.XPos, Msg.YPos, ref masterCol))
			{
				Msg.Result = 1;
			}
		}

		/// <summary>
		/// Under the same default-column conditions as CMDesignHitTest, design time sets a stock
		/// system cursor instead of calling the base handler.
		/// </summary>
		[MessageMethod(32)] public virtual void WMSetCursor(ref TWMSetCursor Msg)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				if (this.FDataLink == null || this.Columns.State == TDBGridColumnsState.csDefault && (this.FDataLink.DefaultFields || !this.FDataLink.Active))
				{
					Borland.Vcl.Units.Windows.SetCursor(Borland.Vcl.Units.Windows.LoadCursor(0, 32512));
					return;
				}
			}
			base.WMSetCursor(ref Msg);
		}

		/// <summary>
		/// The row count depends on how many rows fit, so it is recomputed on resize unless an
		/// update is in progress; titles are invalidated in either case.
		/// </summary>
		[MessageMethod(5)] public virtual void WMSize(ref TWMSize Message)
		{
			base.WMSize(ref Message);
			if (this.UpdateLock == 0)
			{
				this.UpdateRowCount();
			}
			this.InvalidateTitles();
		}

		/// <summary>
		/// Maps scroll bar actions to dataset moves instead of scrolling grid rows. Codes 0 and 1
		/// move to one record before the first or after the last buffered row (example,
		/// ActiveRecord 3 gives MoveBy(-4)), 2 and 3 move by VisibleRowCount, 6 and 7 go to the
		/// first or last record, and 4 follows the thumb.
		/// </summary>
		[MessageMethod(277)] public virtual void WMVScroll(ref TWMScroll Message)
		{
			tagSCROLLINFO scrollInfo = default(tagSCROLLINFO);
			if (this.AcquireFocus() && this.FDataLink.Active)
			{
				TDataSet dataSet = this.FDataLink.DataSet;
				switch (Message.ScrollCode)
				{
					case 0:
						this.FDataLink.MoveBy(-this.FDataLink.ActiveRecord - 1);
						break;
					case 1:
						this.FDataLink.MoveBy(this.FDataLink.RecordCount - this.FDataLink.ActiveRecord);
						break;
					case 2:
						this.FDataLink.MoveBy(-this.VisibleRowCount);
						break;
					case 3:
						this.FDataLink.MoveBy(this.VisibleRowCount);
						break;
					case 4:
						// Sequenced datasets map the track position straight to RecNo within the
						// 1-based range UpdateScrollBar sets; example, with 100 records position
						// 40 sets RecNo 40, while positions at or below 1 and at or above 100 use
						// First and Last.
						if (dataSet.IsSequenced())
						{
							scrollInfo.cbSize = (uint) Marshal.SizeOf(typeof(tagSCROLLINFO));
							scrollInfo.fMask = 23;
							Borland.Vcl.Units.Windows.GetScrollInfo(this.Handle, 1, ref scrollInfo);
							if (scrollInfo.nTrackPos <= 1)
							{
								dataSet.First();
							}
							else if (scrollInfo.nTrackPos >= dataSet.RecordCount)
							{
								dataSet.Last();
							}
							else
							{
								dataSet.RecNo = scrollInfo.nTrackPos;
							}
						}
						else
						{
							// Other datasets use the five-position range 0..4 set by
							// UpdateScrollBar: the ends go to First and Last, 1 and 3 move a page,
							// and 2 does nothing.
							switch (Message.Pos)
							{
								case 0:
									dataSet.First();
									break;
								case 1:
									this.FDataLink.MoveBy(-this.VisibleRowCount);
									break;
								case 3:
									this.FDataLink.MoveBy(this.VisibleRowCount);
									break;
								case 4:
									dataSet.Last();
									break;
							}
						}
						break;
					case 6:
						dataSet.First();
						break;
					case 7:
						dataSet.Last();
						break;
				}
			}
		}

		/// <summary>
		/// Shows the inplace editor once the base handler has processed the start of IME
		/// composition.
		/// </summary>
		[MessageMethod(269)] public virtual void WMIMEStartComp(ref TMessage Message)
		{
			base.WMIMEStartComp(ref Message);
			this.ShowEditor();
		}

		/// <summary>
		/// IME settings are reapplied unless focus arrives from the grid's own inplace editor.
		/// </summary>
		[MessageMethod(7)] public virtual void WMSetFocus(ref TWMSetFocus Message)
		{
			if (this.InplaceEditor == null || Message.FocusedWnd != this.InplaceEditor.Handle)
			{
				this.SetIme();
			}
			base.WMSetFocus(ref Message);
		}

		/// <summary>
		/// On far-east locales the grid's IME returns to the screen default before the base handler
		/// runs, and the default keyboard layout is activated unless focus is moving to the inplace
		/// editor, whose handle WM_KILLFOCUS carries in WParam.
		/// </summary>
		[MessageMethod(8)] public virtual void WMKillFocus(ref TWMKillFocus Message)
		{
			if (!Borland.Vcl.Units.SysUtils.SysLocale.FarEast)
			{
				base.WMKillFocus(ref Message);
			}
			else
			{
				this.ImeName = Borland.Vcl.Units.Forms.Screen.DefaultIme;
				this.ImeMode = TImeMode.imDontCare;
				base.WMKillFocus(ref Message);
				if (this.InplaceEditor == null || Message.OriginalMessage.WParam != (int) this.InplaceEditor.Handle)
				{
					Borland.Vcl.Units.Windows.ActivateKeyboardLayout(Borland.Vcl.Units.Forms.Screen.DefaultKbLayout, 1);
				}
			}
		}

		protected internal int RawToDataColumn(int ACol)
		{
			return ACol - this.FIndicatorOffset;
		}

		protected internal int DataToRawColumn(int ACol)
		{
			return ACol + this.FIndicatorOffset;
		}

		/// <summary>
		/// Succeeds only when neither counter is held, and then takes one layout level, which the
		/// caller must end with EndLayout, CancelLayout or DeferLayout.
		/// </summary>
		protected internal bool AcquireLayoutLock()
		{
			bool result = this.FUpdateLock == 0 && this.FLayoutLock == 0;
			if (result)
			{
				this.BeginLayout();
			}
			return result;
		}

		/// <summary>
		/// Every layout level also takes an update level; only the first level begins an update on
		/// the column collection.
		/// </summary>
		protected internal void BeginLayout()
		{
			this.BeginUpdate();
			if (this.FLayoutLock == 0)
			{
				this.Columns.BeginUpdate();
			}
			this.FLayoutLock++;
		}

		protected internal void BeginUpdate()
		{
			this.FUpdateLock++;
		}

		/// <summary>
		/// For object-view datasets, column sizing is refused on title rows above a column's own
		/// depth, where the title belongs to a parent column spanning several children.
		/// </summary>
		protected internal override void CalcSizingState(int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs, ref TGridDrawInfo FixedInfo)
		{
			base.CalcSizingState(X, Y, ref State, ref Index, ref SizingPos, ref SizingOfs, ref FixedInfo);
			if (State == TGridState.gsColSizing && this.FDataLink != null && this.FDataLink.DataSet != null && this.FDataLink.DataSet.ObjectView)
			{
				TGridCoord cell = this.MouseCoord(X, Y);
				cell.X = this.RawToDataColumn(cell.X);
				if (cell.X >= 0 && cell.X < this.Columns.Count && this.Columns[cell.X].Depth() > cell.Y)
				{
					State = TGridState.gsNormal;
				}
			}
		}

		/// <summary>
		/// Undoes one BeginLayout without laying out; the last level also ends the column
		/// collection's update.
		/// </summary>
		protected internal void CancelLayout()
		{
			if (this.FLayoutLock > 0)
			{
				if (this.FLayoutLock == 1)
				{
					this.Columns.EndUpdate();
				}
				this.FLayoutLock--;
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Asks the selected column's field whether the key is valid; false with no field or an
		/// inactive link.
		/// </summary>
		protected internal override bool CanEditAcceptKey(char Key)
		{
			TColumn column = this.Columns[this.SelectedIndex];
			return this.FDataLink.Active && column.Field != null && column.Field.IsValidChar(Key);
		}

		/// <summary>
		/// Decides whether the editor may change the current cell and, as a side effect, puts the
		/// dataset into edit mode through the link and marks the link modified. Grid, link, column
		/// and field must all allow changes, and the field type must fall outside the excluded
		/// ranges of TFieldType, compared by enum order, unless the field has an OnSetText handler.
		/// </summary>
		protected internal override bool CanEditModify()
		{
			bool result = false;
			if (!this.ReadOnly && this.FDataLink.Active && !this.FDataLink.ReadOnly)
			{
				TColumn column = this.Columns[this.SelectedIndex];
				if (!column.ReadOnly && column.Field != null && column.Field.CanModify)
				{
					TFieldType dataType = column.Field.DataType;
					if (dataType < TFieldType.ftBytes || dataType >= TFieldType.ftAutoInc && (dataType < TFieldType.ftBlob || dataType >= TFieldType.ftFixedChar && (dataType < TFieldType.ftADT || dataType >= TFieldType.ftOraBlob)) || column.Field.get_OnSetText() != null)
					{
						// Edit may not reach the editing state, so the result is read back from
						// Editing before marking the link modified.
						this.FDataLink.Edit();
						result = this.FDataLink.Editing;
						if (result)
						{
							this.FDataLink.Modified();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The editor stays hidden while a layout is in progress.
		/// </summary>
		protected internal override bool CanEditShow()
		{
			return this.LayoutLock == 0 && base.CanEditShow();
		}

		protected internal virtual void CellClick(TColumn Column)
		{
			if (this.FOnCellClick != null)
			{
				this.FOnCellClick(Column);
			}
		}

		/// <summary>
		/// The base grid reports raw indices; they become data indices before the column is
		/// reordered and OnColumnMoved fires, so handlers see positions in Columns.
		/// </summary>
		protected internal override void ColumnMoved(int FromIndex, int ToIndex)
		{
			FromIndex = this.RawToDataColumn(FromIndex);
			ToIndex = this.RawToDataColumn(ToIndex);
			this.Columns[FromIndex].Index = ToIndex;
			if (this.FOnColumnMoved != null)
			{
				this.FOnColumnMoved(this, FromIndex, ToIndex);
			}
		}

		/// <summary>
		/// Computes the title rectangle spanning every consecutive column that shares MasterCol,
		/// the ancestor of Col at title row ARow. If the master column has scrolled off to the
		/// left, the rect starts at LeftCol, at ARow when Col is deeper than ARow and at Col's own
		/// depth otherwise.
		/// </summary>
		protected internal TRect CalcTitleRect(TColumn Col, int ARow, ref TColumn MasterCol)
		{
			MasterCol = this.ColumnAtDepth(Col, ARow);
			TRect result = default(TRect);
			TGridDrawInfo drawInfo = default(TGridDrawInfo);
			if (MasterCol != null)
			{
				int rawCol = this.DataToRawColumn(MasterCol.Index);
				int titleRow;
				if (rawCol >= this.LeftCol)
				{
					titleRow = MasterCol.Depth();
				}
				else
				{
					rawCol = this.LeftCol;
					if (Col.Depth() > ARow)
					{
						titleRow = ARow;
					}
					else
					{
						titleRow = Col.Depth();
					}
				}
				result = this.CellRect(rawCol, titleRow);
				bool rightToLeft = this.UseRightToLeftAlignment() && this.Canvas.CanvasOrientation == TCanvasOrientation.coLeftToRight;
				// The span grows one cell at a time to the right, or to the left on a
				// right-to-left canvas, until a column has another master at ARow or its cell is
				// off screen, shown by a right edge of 0 or a left edge at or beyond ClientWidth.
				for (int i = Col.Index; i < this.Columns.Count; i++)
				{
					if (!object.Equals(this.ColumnAtDepth(this.Columns[i], ARow), MasterCol))
					{
						break;
					}
					if (!rightToLeft)
					{
						int right = this.CellRect(this.DataToRawColumn(i), ARow).Right;
						if (right == 0)
						{
							break;
						}
						result.Right = System.Math.Max(result.Right, right);
					}
					else
					{
						int left = this.CellRect(this.DataToRawColumn(i), ARow).Left;
						if (left >= this.ClientWidth)
						{
							break;
						}
						result.Left = left;
					}
				}
				int depth = Col.Depth();
				// A column shallower than the title area stretches its title to the bottom of the
				// fixed rows; example, with FixedRows 3 a depth-0 column drawn at ARow 0 covers
				// title rows 0 to 2.
				if (depth <= ARow && depth < this.FixedRows - 1)
				{
					this.CalcFixedInfo(ref drawInfo);
					result.Bottom = drawInfo.Vert.FixedBoundary - drawInfo.Vert.EffectiveLineWidth;
				}
			}
			return result;
		}

		/// <summary>
		/// Walks ParentColumn upward until the depth is at most ADepth; example, a depth-2 column
		/// asked for depth 1 returns its parent. A null start returns null.
		/// </summary>
		protected internal TColumn ColumnAtDepth(TColumn Col, int ADepth)
		{
			TColumn column = Col;
			for (; column?.Depth() > ADepth; column = column.ParentColumn)
			{
			}
			return column;
		}

		/// <summary>
		/// UpdateIme runs before OnColEnter, so the handler already sees the new column's IME.
		/// </summary>
		protected internal virtual void ColEnter()
		{
			this.UpdateIme();
			if (this.FOnColEnter != null)
			{
				this.FOnColEnter(this);
			}
		}

		protected internal virtual void ColExit()
		{
			if (this.FOnColExit != null)
			{
				this.FOnColExit(this);
			}
		}

		/// <summary>
		/// Copies the widths from the base grid back into the columns, skipping the indicator
		/// column. It runs only when a layout lock can be taken, so widths set by
		/// SetColumnAttributes during InternalLayout, when FLayoutLock is 1, do not flow back.
		/// </summary>
		protected internal override void ColWidthsChanged()
		{
			base.ColWidthsChanged();
			if (this.FDataLink.Active || this.FColumns.State == TDBGridColumnsState.csCustomized)
			{
				if (this.AcquireLayoutLock())
				{
					try
					{
						int colCount = this.ColCount;
						for (int i = this.FIndicatorOffset; i < colCount; i++)
						{
							this.FColumns[i - this.FIndicatorOffset].Width = this[i];
						}
					}
					finally
					{
						this.EndLayout();
					}
				}
			}
		}

		protected internal virtual TDBGridColumns CreateColumns()
		{
			return new TDBGridColumns(this, TColumn.yz.bmg);
		}

		/// <summary>
		/// Creates the inplace editor as an hn instance, which GetEditStyle and SetIme cast back
		/// to.
		/// </summary>
		protected internal override TInplaceEdit CreateEditor()
		{
			return new hn(this);
		}

		protected internal virtual TGridDataLink CreateDataLink()
		{
			return new TGridDataLink(this);
		}

		/// <summary>
		/// The base window is created under an update lock; afterwards rows, active row and scroll
		/// bar are synced, and the IME values are captured for SetIme to restore.
		/// </summary>
		protected internal override void CreateWnd()
		{
			this.BeginUpdate();
			try
			{
				base.CreateWnd();
			}
			finally
			{
				this.EndUpdate();
			}
			this.UpdateRowCount();
			this.UpdateActive();
			this.UpdateScrollBar();
			this.FOriginalImeName = this.ImeName;
			this.FOriginalImeMode = this.ImeMode;
		}

		/// <summary>
		/// Posts the deferred-layout message only when PeekMessage finds none already queued for
		/// this window, so repeated calls leave a single pending message; it then releases one
		/// layout level without laying out, which in Notification balances the BeginLayout taken
		/// there.
		/// </summary>
		protected internal void DeferLayout()
		{
			tagMSG message;
			if (this.HandleAllocated() && (int) Borland.Vcl.Units.Windows.PeekMessage(out message, this.Handle, 1124, 1124, 0) == 0)
			{
				Borland.Vcl.Units.Windows.PostMessage(this.Handle, 1124, 0, 0);
			}
			this.CancelLayout();
		}

		/// <summary>
		/// Customized columns map one field name per column with SparseMap on; default columns map
		/// every visible dataset field by FullName, in FieldList order.
		/// </summary>
		protected internal virtual void DefineFieldMap()
		{
			if (this.FColumns.State == TDBGridColumnsState.csCustomized)
			{
				this.DataLink.SparseMap = true;
				for (int i = 0; i < this.FColumns.Count; i++)
				{
					this.FDataLink.AddMapping(this.FColumns[i].FieldName);
				}
			}
			else
			{
				this.FDataLink.SparseMap = false;
				TDataSet dataSet = this.DataLink.DataSet;
				for (int i = 0; i < dataSet.FieldList.Count; i++)
				{
					TField field = dataSet.FieldList[i];
					if (field.Visible)
					{
						this.DataLink.AddMapping(field.FullName);
					}
				}
			}
		}

		/// <summary>
		/// Columns are streamed when they are customized and there is no ancestor, whenever their
		/// state differs from the ancestor's, or when customized and the collection differs from
		/// the ancestor grid's columns.
		/// </summary>
		protected internal override void DefineProperties(TFiler Filer)
		{
			TDBGridColumnsState state = this.Columns.State;
			bool hasData;
			if (Filer.Ancestor == null)
			{
				hasData = state == TDBGridColumnsState.csCustomized;
			}
			else if (state != ((object) Filer.Ancestor as TCustomDBGrid).Columns.State)
			{
				hasData = true;
			}
			else
			{
				hasData = state == TDBGridColumnsState.csCustomized && !Borland.Vcl.Units.Classes.CollectionsEqual(this.Columns, ((object) Filer.Ancestor as TCustomDBGrid).Columns, this, (object) Filer.Ancestor as TCustomDBGrid);
			}
			Filer.DefineProperty("Columns", new TReaderProc(this.ReadColumns), new TWriterProc(this.WriteColumns), hasData);
		}

		/// <summary>
		/// Raw coordinates are turned into data coordinates first, so title rows become negative
		/// rows and the indicator column becomes column -1; example, with one title row and the
		/// indicator, raw (0, 0) is (-1, -1) and raw (1, 1) is data column 0, record 0. While
		/// loading only the background is filled.
		/// </summary>
		protected internal override void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState)
		{
			hs frame = default(hs);
			frame.ARect = ARect;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
			{
				this.Canvas.Brush.Color = this.Color;
				this.Canvas.FillRect(frame.ARect);
			}
			else
			{
				ARow = ARow - this.FTitleOffset;
				ACol = ACol - this.FIndicatorOffset;
				// Fixed cells with both grid line options are drawn 1 pixel inside their rect and
				// receive a raised edge at the end; the text inset FrameOffs is 1 for them and 2
				// otherwise.
				if ((AState & TGridDrawState.gdFixed) != 0 && (this.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) == (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
				{
					Borland.Vcl.Units.Windows.InflateRect(ref frame.ARect, -1, -1);
					frame.FrameOffs = 1;
				}
				else
				{
					frame.FrameOffs = 2;
				}
				if ((AState & TGridDrawState.gdFixed) != 0 && ACol < 0)
				{
					this.Canvas.Brush.Color = this.FixedColor;
					this.Canvas.FillRect(frame.ARect);
					if (this.DataLink != null && this.DataLink.Active)
					{
						bool multiSelected = false;
						if (ARow >= 0)
						{
							// The indicator has to test the bookmark of row ARow, so ActiveRecord
							// is pointed there and restored in finally.
							int oldActive = this.FDataLink.ActiveRecord;
							try
							{
								this.FDataLink.ActiveRecord = ARow;
								multiSelected = IsMultiSelectedRow(this);
							}
							finally
							{
								this.FDataLink.ActiveRecord = oldActive;
							}
						}
						if (ARow == this.FDataLink.ActiveRecord | multiSelected)
						{
							// Image index: 1 while editing, 2 while inserting, in browse mode 3
							// for a multi-selected row other than the current one and 4 for the
							// current multi-selected row, and 0 otherwise.
							int indicator = 0;
							if (this.FDataLink.DataSet != null)
							{
								switch (this.FDataLink.DataSet.State)
								{
									case TDataSetState.dsEdit:
										indicator = 1;
										break;
									case TDataSetState.dsInsert:
										indicator = 2;
										break;
									case TDataSetState.dsBrowse:
										if (multiSelected)
										{
											if (ARow != this.FDataLink.ActiveRecord)
											{
												indicator = 3;
											}
											else
											{
												indicator = 4;
											}
										}
										break;
								}
							}
							this.FIndicators.BkColor = this.FixedColor;
							int left = frame.ARect.Right - this.FIndicators.Width - frame.FrameOffs;
							if (this.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
							{
								left++;
							}
							// The image sits against the right of the cell, inset by FrameOffs,
							// and is centred vertically; example, Top 20, Bottom 38 and image
							// height 10 give y = 48 >> 1 = 24.
							this.FIndicators.Draw(this.Canvas, left, (int) ((uint) (frame.ARect.Top + frame.ARect.Bottom - this.FIndicators.Height) >> 1), indicator, true);
							if (ARow == this.FDataLink.ActiveRecord)
							{
								// Remembers the raw row of the active record for EditingChanged
								// and Scroll.
								this.FSelRow = ARow + this.FTitleOffset;
							}
						}
					}
				}
				else
				{
					TCanvas canvas = this.Canvas;
					TColumn column = this.Columns[ACol];
					if (!column.Showing)
					{
						return;
					}
					if ((AState & TGridDrawState.gdFixed) == 0)
					{
						// Non-fixed cells take the column's font and colour; title cells get
						// theirs in DrawTitleCell.
						canvas.Font = column.Font;
						canvas.Brush.Color = column.Color;
					}
					if (ARow < 0)
					{
						DrawTitleCell(ref frame, this, ACol, ARow + this.FTitleOffset, column, ref AState);
					}
					else if (this.FDataLink == null || !this.FDataLink.Active)
					{
						canvas.FillRect(frame.ARect);
					}
					else
					{
						string text = "";
						int oldActive = this.FDataLink.ActiveRecord;
						try
						{
							// The link is moved to the drawn record so DisplayText, HighlightCell
							// and the drawing events all see that row's values; finally moves it
							// back.
							this.FDataLink.ActiveRecord = ARow;
							if (column.Field != null)
							{
								text = column.Field.DisplayText;
							}
							bool highlight = this.HighlightCell(ACol, ARow, text, AState);
							if (highlight)
							{
								canvas.Brush.Color = (TColor) (-16777203);
								canvas.Font.Color = (TColor) (-16777202);
							}
							if (!this.Enabled)
							{
								canvas.Font.Color = (TColor) (-16777199);
							}
							if (this.FDefaultDrawing)
							{
								Borland.Vcl.Units.DBGrids.WriteText(this.Canvas, frame.ARect, 2, 2, text, column.Alignment, this.UseRightToLeftAlignmentForField(column.Field, column.Alignment));
							}
							// OnDrawDataCell fires only for default columns, while
							// OnDrawColumnCell fires for every data cell.
							if (this.Columns.State == TDBGridColumnsState.csDefault)
							{
								this.DrawDataCell(frame.ARect, column.Field, AState);
							}
							this.DrawColumnCell(frame.ARect, ACol, column, AState);
						}
						finally
						{
							this.FDataLink.ActiveRecord = oldActive;
						}
						// The focus rectangle is drawn only on the selected cell of a grid that is
						// focused or has dgAlwaysShowSelection, is not being designed, not
						// row-selecting, not in an update, and is its form's active control.
						if (this.FDefaultDrawing && (AState & TGridDrawState.gdSelected) != 0)
						{
							if ((this.Options & TDBGridOptions.dgAlwaysShowSelection) != 0 || this.Focused())
							{
								if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (this.Options & TDBGridOptions.dgRowSelect) == 0 && this.UpdateLock == 0 && object.Equals(Borland.Vcl.Units.Forms.ValidParentForm(this, true).ActiveControl, this))
								{
									Borland.Vcl.Units.Windows.DrawFocusRect(canvas.Handle, ref frame.ARect);
								}
							}
						}
					}
				}
				// DrawTitleCell clears gdFixed in AState once it draws a title, so only indicator
				// cells and titles without a master column get this edge here.
				if ((AState & TGridDrawState.gdFixed) != 0 && (this.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) == (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
				{
					Borland.Vcl.Units.Windows.InflateRect(ref frame.ARect, 1, 1);
					Borland.Vcl.Units.Windows.DrawEdge(this.Canvas.Handle, ref frame.ARect, 4, 12);
					Borland.Vcl.Units.Windows.DrawEdge(this.Canvas.Handle, ref frame.ARect, 4, 3);
				}
			}
		}

		protected internal virtual void DrawDataCell([In] TRect Rect, TField Field, TGridDrawState State)
		{
			if (this.FOnDrawDataCell != null)
			{
				this.FOnDrawDataCell(this, Rect, Field, State);
			}
		}

		protected internal virtual void DrawColumnCell([In] TRect Rect, int DataCol, TColumn Column, TGridDrawState State)
		{
			if (this.get_OnDrawColumnCell() != null)
			{
				this.get_OnDrawColumnCell()(this, Rect, DataCol, Column, State);
			}
		}

		/// <summary>
		/// Without a handler, the popup editor opens for the selected column at its default
		/// position, which int.MinValue requests.
		/// </summary>
		protected internal virtual void EditButtonClick()
		{
			if (this.FOnEditButtonClick != null)
			{
				this.FOnEditButtonClick(this);
			}
			else
			{
				this.ShowPopupEditor(this.Columns[this.SelectedIndex], int.MinValue, int.MinValue);
			}
		}

		/// <summary>
		/// Releases one layout level; at the outermost level it runs InternalLayout and ends the
		/// column update even if the layout throws, and both counters drop in every case.
		/// </summary>
		protected internal void EndLayout()
		{
			if (this.FLayoutLock > 0)
			{
				try
				{
					try
					{
						if (this.FLayoutLock == 1)
						{
							this.InternalLayout();
						}
					}
					finally
					{
						if (this.FLayoutLock == 1)
						{
							this.FColumns.EndUpdate();
						}
					}
				}
				finally
				{
					this.FLayoutLock--;
					this.EndUpdate();
				}
			}
		}

		/// <summary>
		/// The counter never goes below zero.
		/// </summary>
		protected internal void EndUpdate()
		{
			if (this.FUpdateLock > 0)
			{
				this.FUpdateLock--;
			}
		}

		/// <summary>
		/// Returns null for indices outside Columns or while the link is inactive.
		/// </summary>
		protected internal TField GetColField(int DataCol)
		{
			TField field = null;
			if (DataCol >= 0 && this.FDataLink.Active && DataCol < this.Columns.Count)
			{
				field = this.Columns[DataCol].Field;
			}
			return field;
		}

		/// <summary>
		/// Only string and wide string fields limit the length, to their Size; any other field
		/// gives 0.
		/// </summary>
		protected internal override int GetEditLimit()
		{
			int limit = 0;
			if (this.SelectedField != null)
			{
				TFieldType dataType = this.SelectedField.DataType;
				if (dataType == TFieldType.ftString || dataType == TFieldType.ftWideString)
				{
					limit = this.SelectedField.Size;
				}
			}
			return limit;
		}

		protected internal override string GetEditMask(int ACol, int ARow)
		{
			string mask = "";
			if (this.FDataLink.Active)
			{
				TColumn column = this.Columns[this.RawToDataColumn(ACol)];
				if (column.Field != null)
				{
					mask = column.Field.EditMask;
				}
			}
			return mask;
		}

		/// <summary>
		/// The editor's FUseDataList flag is reset first so it stays true only for the lookup case
		/// below. An explicit ButtonStyle wins: cbsEllipsis gives an ellipsis and any other
		/// non-automatic style a plain editor. With cbsAuto, a lookup field gets a data-fed pick
		/// list, a non-empty PickList on a writable column gives a pick list, and field types from
		/// ftReference up to but not including ftOraBlob give an ellipsis.
		/// </summary>
		protected internal override TEditStyle GetEditStyle(int ACol, int ARow)
		{
			((object) this.InplaceEditor as hn).FUseDataList = false;
			TColumn column = this.Columns[this.SelectedIndex];
			TEditStyle style = TEditStyle.esSimple;
			TColumnButtonStyle buttonStyle = column.ButtonStyle;
			if (buttonStyle != TColumnButtonStyle.cbsAuto)
			{
				if (buttonStyle == TColumnButtonStyle.cbsEllipsis)
				{
					style = TEditStyle.esEllipsis;
				}
			}
			else if (column.Field != null)
			{
				TField field = column.Field;
				if (field.FieldKind == TFieldKind.fkLookup)
				{
					TField keyField = field.DataSet.FieldByName(field.KeyFields);
					// The column's ReadOnly blocks the lookup list only when it has been assigned
					// explicitly; the key field, the field and the link must also allow changes.
					if (keyField != null && keyField.CanModify && ((column.AssignedValues & TColumnValues.cvReadOnly) == 0 || !column.ReadOnly) && !field.ReadOnly && this.DataLink.Active && !this.DataLink.ReadOnly)
					{
						style = TEditStyle.esPickList;
						((object) this.InplaceEditor as hn).FUseDataList = true;
					}
				}
				else if (column.PickList != null && column.PickList.Count > 0 && !column.ReadOnly)
				{
					style = TEditStyle.esPickList;
				}
				else
				{
					TFieldType dataType = field.DataType;
					if (dataType >= TFieldType.ftReference && dataType < TFieldType.ftOraBlob)
					{
						style = TEditStyle.esEllipsis;
					}
				}
			}
			return style;
		}

		/// <summary>
		/// Also caches the text in FEditText, the baseline later compared against the field's text.
		/// </summary>
		protected internal override string GetEditText(int ACol, int ARow)
		{
			string text = "";
			if (this.FDataLink.Active)
			{
				TColumn column = this.Columns[this.RawToDataColumn(ACol)];
				if (column.Field != null)
				{
					text = column.Field.Text;
				}
			}
			this.FEditText = text;
			return text;
		}

		protected internal string GetFieldValue(int ACol)
		{
			string value = "";
			TField field = this.GetColField(ACol);
			if (field != null)
			{
				value = field.DisplayText;
			}
			return value;
		}

		/// <summary>
		/// Multi-selected records are always highlighted; otherwise the selected cell is, when the
		/// grid is focused or has dgAlwaysShowSelection and either no update is in progress or
		/// dgRowSelect is on. DrawCell has already moved ActiveRecord to the drawn row, so Bookmark
		/// belongs to that row.
		/// </summary>
		protected internal virtual bool HighlightCell(int DataCol, int DataRow, [In] string Value, TGridDrawState AState)
		{
			bool result = false;
			int index = 0;
			if ((this.Options & TDBGridOptions.dgMultiSelect) != 0 && this.DataLink.Active)
			{
				result = this.FBookmarks.Find(this.DataLink.DataSource.DataSet.Bookmark, ref index);
			}
			if (!result)
			{
				result = (AState & TGridDrawState.gdSelected) != 0 && ((this.Options & TDBGridOptions.dgAlwaysShowSelection) != 0 || this.Focused()) && (this.UpdateLock == 0 || (this.Options & TDBGridOptions.dgRowSelect) != 0);
			}
			return result;
		}

		/// <summary>
		/// OnKeyDown runs first and may change Key; the grid then navigates only with an active
		/// link and when CanGridAcceptKey accepts the key.
		/// </summary>
		protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
		{
			hu keyFrame = default(hu);
			keyFrame.Shift = Shift;
			TKeyEvent keyDownHandler = this.get_OnKeyDown();
			if (keyDownHandler != null)
			{
				keyDownHandler(this, ref Key, keyFrame.Shift);
			}
			if (this.FDataLink.Active && this.CanGridAcceptKey(Key, keyFrame.Shift))
			{
				// Below, code 37 moves back a column and 39 forward, so swapping them reverses
				// horizontal movement under right-to-left alignment.
				if (this.UseRightToLeftAlignment())
				{
					if (Key == 37)
					{
						Key = 39;
					}
					else if (Key == 39)
					{
						Key = 37;
					}
				}
				TDataSet dataSet = this.FDataLink.DataSet;
				// Ctrl combinations are handled completely here and return before the plain key
				// handling; codes 33 to 36, 38 and 40 clear the multi-selection first.
				if ((keyFrame.Shift & TShiftState.ssCtrl) != 0)
				{
					if (Key >= 33)
					{
						if (Key < 37 || Key == 38 || Key == 40)
						{
							ClearSelection(this);
						}
					}
					switch (Key)
					{
						case 33:
						case 38:
							// Moves to the first buffered row; codes 34 and 40 move to the last,
							// example BufferCount 20 and ActiveRecord 5 give MoveBy(14), landing
							// on buffer row 19.
							this.FDataLink.MoveBy(-this.FDataLink.ActiveRecord);
							break;
						case 34:
						case 40:
							this.FDataLink.MoveBy(this.FDataLink.BufferCount - this.FDataLink.ActiveRecord - 1);
							break;
						case 37:
							this.MoveCol(this.FIndicatorOffset, 1);
							break;
						case 39:
							this.MoveCol(this.ColCount - 1, -1);
							break;
						case 36:
							dataSet.First();
							break;
						case 35:
							dataSet.Last();
							break;
						case 46:
							// Deletes all bookmarked rows when any are selected, otherwise the
							// current record, after ConfirmDelete agrees.
							if (!this.ReadOnly && !dataSet.IsEmpty() && dataSet.CanModify && ConfirmDelete(this))
							{
								if (this.FBookmarks.Count > 0)
								{
									this.FBookmarks.Delete();
								}
								else
								{
									dataSet.Delete();
								}
							}
							break;
					}
					return;
				}
				switch (Key)
				{
					case 38:
						MoveToPriorRow(ref keyFrame, this, true);
						break;
					case 40:
						MoveToNextRow(ref keyFrame, this, true);
						break;
					case 37:
						if ((this.Options & TDBGridOptions.dgRowSelect) != 0)
						{
							MoveToPriorRow(ref keyFrame, this, false);
						}
						else
						{
							this.MoveCol(this.Col - 1, -1);
						}
						break;
					case 39:
						if ((this.Options & TDBGridOptions.dgRowSelect) != 0)
						{
							MoveToNextRow(ref keyFrame, this, false);
						}
						else
						{
							this.MoveCol(this.Col + 1, 1);
						}
						break;
					case 36:
						// With a single data column or row selection, codes 36 and 35 jump to the
						// first or last record; otherwise they move to the first or last column.
						if (this.ColCount == this.FIndicatorOffset + 1 || (this.Options & TDBGridOptions.dgRowSelect) != 0)
						{
							ClearSelection(this);
							dataSet.First();
						}
						else
						{
							this.MoveCol(this.FIndicatorOffset, 1);
						}
						break;
					case 35:
						if (this.ColCount == this.FIndicatorOffset + 1 || (this.Options & TDBGridOptions.dgRowSelect) != 0)
						{
							ClearSelection(this);
							dataSet.Last();
						}
						else
						{
							this.MoveCol(this.ColCount - 1, -1);
						}
						break;
					case 34:
						ClearSelection(this);
						this.FDataLink.MoveBy(this.VisibleRowCount);
						break;
					case 33:
						ClearSelection(this);
						this.FDataLink.MoveBy(-this.VisibleRowCount);
						break;
					case 45:
						// A new record is inserted only when the dataset, the grid and dgEditing
						// all allow changes.
						if (dataSet.CanModify && !this.ReadOnly && (this.Options & TDBGridOptions.dgEditing) != 0)
						{
							ClearSelection(this);
							dataSet.Insert();
						}
						break;
					case 9:
						// Alt+Tab is left alone; Shift reverses the tab direction.
						if ((keyFrame.Shift & TShiftState.ssAlt) == 0)
						{
							TabToColumn(ref keyFrame, this, (keyFrame.Shift & TShiftState.ssShift) == 0);
						}
						break;
					case 27:
						// FIsESCKey is recorded for one primary language ID only, where
						// RecordChanged waits for it before refreshing the editor.
						if (Borland.Vcl.Units.SysUtils.SysLocale.PriLangID == 18)
						{
							this.FIsESCKey = true;
						}
						this.FDataLink.Reset();
						ClearSelection(this);
						if ((this.Options & TDBGridOptions.dgAlwaysShowEditor) == 0)
						{
							this.HideEditor();
						}
						break;
					case 113:
						this.EditorMode = true;
						break;
				}
			}
		}

		/// <summary>
		/// Every key press clears FIsESCKey; Enter posts the editor's text before the base grid
		/// handles it, unless the editor is always shown.
		/// </summary>
		protected internal override void KeyPress(ref char Key)
		{
			this.FIsESCKey = false;
			if ((this.Options & TDBGridOptions.dgAlwaysShowEditor) == 0 && Key == '\r')
			{
				this.FDataLink.UpdateData();
			}
			base.KeyPress(ref Key);
		}

		protected internal void InvalidateCol(int ACol)
		{
			base.InvalidateCol(ACol);
		}

		protected internal void InvalidateRow(int ARow)
		{
			base.InvalidateRow(ARow);
		}

		/// <summary>
		/// Invalidates the band from the top of the control down to the bottom of the fixed rows
		/// across the full width, without erasing the background.
		/// </summary>
		protected internal void InvalidateTitles()
		{
			TGridDrawInfo drawInfo = default(TGridDrawInfo);
			if (this.HandleAllocated() && (this.Options & TDBGridOptions.dgTitles) != 0)
			{
				this.CalcFixedInfo(ref drawInfo);
				TRect titleRect = Borland.Vcl.Units.Types.Rect(0, 0, this.Width, drawInfo.Vert.FixedBoundary);
				Borland.Vcl.Units.Windows.InvalidateRect(this.Handle, ref titleRect, (Borland.Delphi.LongBool) 0);
			}
		}

		/// <summary>
		/// Lays out immediately when no lock is held; inside a BeginLayout bracket it does nothing,
		/// because the outer EndLayout lays out.
		/// </summary>
		protected internal virtual void LayoutChanged()
		{
			if (this.AcquireLayoutLock())
			{
				this.EndLayout();
			}
		}

		/// <summary>
		/// Receives the new link state: hides the editor on deactivation, updates the bookmarks and
		/// lays out again. The finally block frees every owned grid docked as a floating editor,
		/// walking backwards so freeing one does not shift the indices still to visit, then
		/// refreshes the scroll bar.
		/// </summary>
		protected internal virtual void LinkActive(bool Value)
		{
			if (!Value)
			{
				this.HideEditor();
			}
			this.FBookmarks.LinkActive(Value);
			try
			{
				this.LayoutChanged();
			}
			finally
			{
				for (int i = TComponentHelper.get_ComponentCount(this) - 1; i >= 0; i--)
				{
					Component component = TComponentHelper.get_Components(this, i);
					if (component is TCustomDBGrid && ((TCustomDBGrid) component).DragKind == TDragKind.dkDock)
					{
						TObjectHelper.Free(component);
					}
				}
				this.UpdateScrollBar();
				if (Value && (this.Options & TDBGridOptions.dgAlwaysShowEditor) != 0)
				{
					this.ShowEditor();
				}
			}
		}

		/// <summary>
		/// Columns read from the stream set ColCount before the first layout recomputes it with the
		/// indicator offset.
		/// </summary>
		protected internal override void Loaded()
		{
			base.Loaded();
			if (this.FColumns.Count > 0)
			{
				this.ColCount = this.FColumns.Count;
			}
			this.LayoutChanged();
		}

		/// <summary>
		/// Double clicks go to DblClick, and clicks on a sizing border post edits and go to the
		/// base grid. A point outside every cell posts edits first; the corner cell of a docked
		/// grid starts a drag; an expand button toggles Expanded; with column resizing or at design
		/// time, title clicks go to the base grid for moving and sizing.
		/// </summary>
		protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			TColumn masterCol = null;
			if (this.AcquireFocus())
			{
				if ((Shift & TShiftState.ssDouble) != 0 && Button == TMouseButton.mbLeft)
				{
					this.DblClick();
				}
				else if (this.Sizing(X, Y))
				{
					this.FDataLink.UpdateData();
					base.MouseDown(Button, Shift, X, Y);
				}
				else
				{
					TGridCoord cell = this.MouseCoord(X, Y);
					if (cell.X < 0 && cell.Y < 0)
					{
						if (this.FDataLink != null && this.FDataLink.Editing)
						{
							this.UpdateData();
						}
						base.MouseDown(Button, Shift, X, Y);
					}
					else if (this.DragKind == TDragKind.dkDock && cell.X < this.FIndicatorOffset && cell.Y < this.FTitleOffset && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					{
						this.BeginDrag(false, -1);
					}
					else if (this.PtInExpandButton(X, Y, ref masterCol))
					{
						masterCol.Expanded = !masterCol.Expanded;
						Borland.Vcl.Units.Windows.ReleaseCapture();
						this.UpdateDesigner();
					}
					else
					{
						if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || (this.Options & TDBGridOptions.dgColumnResize) != 0)
						{
							if (cell.Y < this.FTitleOffset)
							{
								this.FDataLink.UpdateData();
								base.MouseDown(Button, Shift, X, Y);
								return;
							}
						}
						if (this.FDataLink.Active)
						{
							// Data clicks run under an update lock: edits are posted, the editor
							// hidden, the dataset moved by the row difference, and then MoveCol
							// moves the column.
							this.BeginUpdate();
							try
							{
								this.FDataLink.UpdateData();
								this.HideEditor();
								int oldCol = this.Col;
								int oldRow = this.Row;
								// Example: current row 3 and a click on row 6 move the dataset by
								// 3 records; clicks on title rows leave the record alone.
								if (cell.Y >= this.FTitleOffset && cell.Y - this.Row != 0)
								{
									this.FDataLink.MoveBy(cell.Y - this.Row);
								}
								if (cell.X >= this.FIndicatorOffset)
								{
									this.MoveCol(cell.X, 0);
								}
								// With dgMultiSelect a left click selects only the clicked row,
								// while Ctrl+click toggles it and keeps the others.
								if (Button == TMouseButton.mbLeft && (this.Options & TDBGridOptions.dgMultiSelect) != 0 && this.FDataLink.Active)
								{
									TBookmarkList bookmarks = this.FBookmarks;
									this.FSelecting = false;
									if ((Shift & TShiftState.ssCtrl) != 0)
									{
										bookmarks.CurrentRowSelected = !bookmarks.CurrentRowSelected;
									}
									else
									{
										bookmarks.Clear();
										bookmarks.CurrentRowSelected = true;
									}
								}
								// Clicking the cell that was already current, or any cell with
								// dgAlwaysShowEditor, opens the editor.
								if (Button == TMouseButton.mbLeft && (cell.X == oldCol && cell.Y == oldRow || (this.Options & TDBGridOptions.dgAlwaysShowEditor) != 0))
								{
									this.ShowEditor();
								}
								else
								{
									this.InvalidateEditor();
								}
							}
							finally
							{
								this.EndUpdate();
							}
						}
					}
				}
			}
		}

		protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			// The grid state is read before the base handler runs; clicks that ended a row or
			// column resize, or landed on the visible editor, fire no click events.
			TGridState oldState = this.FGridState;
			base.MouseUp(Button, Shift, X, Y);
			if (oldState != TGridState.gsRowSizing && oldState != TGridState.gsColSizing)
			{
				if (this.InplaceEditor == null || !this.InplaceEditor.Visible() || !Borland.Vcl.Units.Types.PtInRect(this.InplaceEditor.BoundsRect, Borland.Vcl.Units.Types.Point(X, Y)))
				{
					TGridCoord cell = this.MouseCoord(X, Y);
					// A left click on a title fires TitleClick for the clicked column, and one on
					// a data cell fires CellClick for the selected column.
					if (Button == TMouseButton.mbLeft && cell.X >= this.FIndicatorOffset && cell.Y >= 0)
					{
						if (cell.Y < this.FTitleOffset)
						{
							this.TitleClick(this.Columns[this.RawToDataColumn(cell.X)]);
						}
						else
						{
							this.CellClick(this.Columns[this.SelectedIndex]);
						}
					}
				}
			}
		}

		/// <summary>
		/// The handler can claim the wheel event; otherwise the dataset moves one record down, and
		/// DoMouseWheelUp moves it up.
		/// </summary>
		protected internal override bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
		{
			bool handled = false;
			if (this.get_OnMouseWheelDown() != null)
			{
				this.get_OnMouseWheelDown()(this, Shift, MousePos, ref handled);
			}
			if (!handled && this.FDataLink.Active)
			{
				this.FDataLink.MoveBy(1);
				handled = true;
			}
			return handled;
		}

		protected internal override bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
		{
			bool handled = false;
			if (this.get_OnMouseWheelUp() != null)
			{
				this.get_OnMouseWheelUp()(this, Shift, MousePos, ref handled);
			}
			if (!handled && this.FDataLink.Active)
			{
				this.FDataLink.MoveBy(-1);
				handled = true;
			}
			return handled;
		}

		/// <summary>
		/// On removal, popup menus are detached from columns, the data source is dropped, and
		/// columns bound to a removed field lose it. After a field removal the layout runs now only
		/// if a field was unbound and the dataset is neither being destroyed nor has its controls
		/// disabled; otherwise it is deferred to the posted message.
		/// </summary>
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				if (AComponent is TPopupMenu)
				{
					for (int i = 0; i < this.Columns.Count; i++)
					{
						if (object.Equals(this.Columns[i].PopupMenu, AComponent))
						{
							this.Columns[i].PopupMenu = null;
						}
					}
				}
				else if (this.FDataLink != null)
				{
					if (object.Equals(AComponent, this.DataSource))
					{
						this.DataSource = null;
					}
					else if (AComponent is TField)
					{
						bool fieldRemoved = false;
						this.BeginLayout();
						try
						{
							for (int i = 0; i < this.Columns.Count; i++)
							{
								TColumn column = this.Columns[i];
								if (object.Equals(column.Field, AComponent))
								{
									column.Field = null;
									fieldRemoved = true;
								}
							}
						}
						finally
						{
							if (fieldRemoved && this.FDataLink.DataSet != null && (TComponentHelper.get_ComponentState(this.FDataLink.DataSet) & TComponentState.csDestroying) == 0 && !this.FDataLink.DataSet.ControlsDisabled())
							{
								this.EndLayout();
							}
							else
							{
								this.DeferLayout();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Receives the number of records the link moved. It repaints the old and new current rows
		/// and, for moves within one page, shifts the data area with ScrollWindowEx instead of
		/// repainting it.
		/// </summary>
		protected internal virtual void Scroll(int Distance)
		{
			if (this.HandleAllocated())
			{
				TRect oldRect = this.BoxRect(0, this.Row, this.ColCount - 1, this.Row);
				// If the active record has moved past the grid's data rows, the row count is
				// rebuilt first.
				if (this.FDataLink.ActiveRecord >= this.RowCount - this.FTitleOffset)
				{
					this.UpdateRowCount();
				}
				this.UpdateScrollBar();
				this.UpdateActive();
				TRect newRect = this.BoxRect(0, this.Row, this.ColCount - 1, this.Row);
				Borland.Vcl.Units.Windows.ValidateRect(this.Handle, ref oldRect);
				Borland.Vcl.Units.Windows.InvalidateRect(this.Handle, ref oldRect, (Borland.Delphi.LongBool) 0);
				Borland.Vcl.Units.Windows.InvalidateRect(this.Handle, ref newRect, (Borland.Delphi.LongBool) 0);
				if (Distance != 0)
				{
					this.HideEditor();
					try
					{
						// Moves longer than a page repaint the whole control; finally still
						// reshows an always-shown editor, but the closing Update is skipped.
						if (System.Math.Abs(Distance) > this.VisibleRowCount)
						{
							((TWinControl) this).Invalidate();
							Borland.Delphi.Units.System.bns = null;
							return;
						}
						// Example: DefaultRowHeight 17 and GridLineWidth 1 with row lines give 18
						// pixels per row, so Distance 2 shifts the data area up 36 pixels, and a
						// negative distance shifts it down.
						int rowHeight = this.DefaultRowHeight;
						if ((this.Options & TDBGridOptions.dgRowLines) != 0)
						{
							rowHeight += this.GridLineWidth;
						}
						if ((this.Options & TDBGridOptions.dgIndicator) != 0)
						{
							oldRect = this.BoxRect(0, this.FSelRow, this.ColCount - 1, this.FSelRow);
							Borland.Vcl.Units.Windows.InvalidateRect(this.Handle, ref oldRect, (Borland.Delphi.LongBool) 0);
						}
						// The scroll rect runs from the first data row down to row 1000, so the
						// title rows stay in place.
						newRect = this.BoxRect(0, this.FTitleOffset, this.ColCount - 1, 1000);
						Borland.Vcl.Units.Windows.ScrollWindowEx(this.Handle, 0, -rowHeight * Distance, ref newRect, ref newRect, 0, System.IntPtr.Zero, 2);
						if ((this.Options & TDBGridOptions.dgIndicator) != 0)
						{
							newRect = this.BoxRect(0, this.Row, this.ColCount - 1, this.Row);
							Borland.Vcl.Units.Windows.InvalidateRect(this.Handle, ref newRect, (Borland.Delphi.LongBool) 0);
						}
					}
					finally
					{
						if ((this.Options & TDBGridOptions.dgAlwaysShowEditor) != 0)
						{
							this.ShowEditor();
						}
					}
				}
				if (this.UpdateLock == 0)
				{
					((TWinControl) this).Update();
				}
			}
		}

		/// <summary>
		/// A column is a tab stop only if it is showing, not read-only, the link is active, and its
		/// field exists, is not calculated and gets false from ReadOnlyField. Column widths are
		/// pushed into the base grid, and the indicator column is set to width 11.
		/// </summary>
		protected internal virtual void SetColumnAttributes()
		{
			for (int i = 0; i < this.FColumns.Count; i++)
			{
				TColumn column = this.FColumns[i];
				int rawCol = i + this.FIndicatorOffset;
				bool tabStop = column.Showing && !column.ReadOnly && this.DataLink.Active && column.Field != null && column.Field.FieldKind != TFieldKind.fkCalculated && !Borland.Vcl.Units.DBGrids.ReadOnlyField(column.Field);
				this.set_TabStops(rawCol, tabStop);
				this[i + this.FIndicatorOffset] = column.Width;
			}
			if ((this.Options & TDBGridOptions.dgIndicator) != 0)
			{
				this[0] = 11;
			}
		}

		protected internal override void SetEditText(int ACol, int ARow, [In] string Value)
		{
			this.FEditText = Value;
		}

		protected internal void ShowEditor()
		{
			base.ShowEditor();
		}

		protected internal bool StoreColumns()
		{
			return this.Columns.State == TDBGridColumnsState.csCustomized;
		}

		/// <summary>
		/// Up and down move the dataset to just beyond the buffered rows, as scroll codes 0 and 1
		/// do in WMVScroll; the remaining direction bits go to the base grid.
		/// </summary>
		protected internal override void TimedScroll(TGridScrollDirection Direction)
		{
			if (this.FDataLink.Active)
			{
				TGridDataLink dataLink = this.FDataLink;
				if ((Direction & TGridScrollDirection.sdUp) != 0)
				{
					this.FDataLink.MoveBy(-dataLink.ActiveRecord - 1);
					Direction &= ~TGridScrollDirection.sdUp;
				}
				if ((Direction & TGridScrollDirection.sdDown) != 0)
				{
					this.FDataLink.MoveBy(dataLink.RecordCount - dataLink.ActiveRecord);
					Direction &= ~TGridScrollDirection.sdDown;
				}
				if (Direction != 0)
				{
					base.TimedScroll(Direction);
				}
			}
		}

		protected internal virtual void TitleClick(TColumn Column)
		{
			if (this.FOnTitleClick != null)
			{
				this.FOnTitleClick(Column);
			}
		}

		/// <summary>
		/// Titles are invalidated before the base handling because CalcTitleRect clips spanning
		/// titles at LeftCol, so they need a redraw when it changes.
		/// </summary>
		protected internal override void TopLeftChanged()
		{
			this.InvalidateTitles();
			base.TopLeftChanged();
		}

		/// <summary>
		/// Builds the vertical scroll info from the dataset and calls SetScrollInfo only when
		/// range, page or position changed. Sequenced datasets get range 1 to RecordCount + page -
		/// 1 with a page of VisibleRowCount; example, 100 records and 20 visible rows give nMax
		/// 119, so the thumb's top position runs 1..100. Other datasets get a five-position bar at
		/// 0, 2 or 4 for BOF, middle or EOF.
		/// </summary>
		protected internal virtual void UpdateScrollBar()
		{
			tagSCROLLINFO oldInfo = default(tagSCROLLINFO);
			if (this.FDataLink.Active && this.HandleAllocated())
			{
				TDataSet dataSet = this.FDataLink.DataSet;
				oldInfo.cbSize = (uint) Marshal.SizeOf(typeof(tagSCROLLINFO));
				oldInfo.fMask = 23;
				Borland.Vcl.Units.Windows.GetScrollInfo(this.Handle, 1, ref oldInfo);
				tagSCROLLINFO newInfo = oldInfo;
				if (dataSet.IsSequenced())
				{
					newInfo.nMin = 1;
					newInfo.nPage = (uint) this.VisibleRowCount;
					newInfo.nMax = dataSet.RecordCount + (int) newInfo.nPage - 1;
					// The position follows RecNo only in states that precede dsInsert in
					// TDataSetState.
					if (dataSet.State < TDataSetState.dsInsert)
					{
						newInfo.nPos = dataSet.RecNo;
					}
				}
				else
				{
					newInfo.nMin = 0;
					newInfo.nPage = 0;
					newInfo.nMax = 4;
					if (this.FDataLink.BOF)
					{
						newInfo.nPos = 0;
					}
					else if (this.FDataLink.Eof)
					{
						newInfo.nPos = 4;
					}
					else
					{
						newInfo.nPos = 2;
					}
				}
				if (newInfo.nMin != oldInfo.nMin || newInfo.nMax != oldInfo.nMax || newInfo.nPage != oldInfo.nPage || newInfo.nPos != oldInfo.nPos)
				{
					Borland.Vcl.Units.Windows.SetScrollInfo(this.Handle, 1, ref newInfo, (Borland.Delphi.LongBool) (-1));
				}
			}
		}

		/// <summary>
		/// Right-to-left text layout is used only when the control is right-to-left and
		/// OkToChangeFieldAlignment accepts the field and alignment.
		/// </summary>
		protected internal bool UseRightToLeftAlignmentForField([In] TField AField, TAlignment Alignment)
		{
			bool result = false;
			if (this.IsRightToLeft())
			{
				result = Borland.Vcl.Units.DBCtrls.OkToChangeFieldAlignment(AField, Alignment);
			}
			return result;
		}

		/// <summary>
		/// For object-view datasets the drag is taken over by the column owning the clicked title
		/// row: Origin moves to that master column and Destination starts equal to it.
		/// </summary>
		protected internal override bool BeginColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
		{
			bool result = base.BeginColumnDrag(ref Origin, ref Destination, MousePt);
			if (result && this.FDataLink.DataSet != null && this.FDataLink.DataSet.ObjectView)
			{
				int depth = this.MouseCoord(MousePt.X, MousePt.Y).Y;
				this.FDragCol = this.ColumnAtDepth(this.Columns[this.RawToDataColumn(Origin)], depth);
				if (this.FDragCol != null)
				{
					int rawCol = this.DataToRawColumn(this.FDragCol.Index);
					if (Origin != rawCol)
					{
						Origin = rawCol;
					}
					Destination = Origin;
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps an object-view drop among the dragged column's siblings. A target under another
		/// parent is replaced: dragging left uses the column just after the dragged column's
		/// parent, dragging right walks back to the nearest sibling. A target after the dragged
		/// column then advances to the last column of its subtree, so the dragged column lands
		/// after the whole group.
		/// </summary>
		protected internal override bool CheckColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
		{
			bool result = base.CheckColumnDrag(ref Origin, ref Destination, MousePt);
			if (result && this.FDataLink.DataSet != null && this.FDataLink.DataSet.ObjectView)
			{
				int depth = this.FDragCol.Depth();
				if (Destination != Origin)
				{
					TColumn target = this.ColumnAtDepth(this.Columns[this.RawToDataColumn(Destination)], depth);
					if (!object.Equals(target.ParentColumn, this.FDragCol.ParentColumn))
					{
						if (Destination < Origin)
						{
							target = this.Columns[this.FDragCol.ParentColumn.Index + 1];
						}
						else
						{
							int index = target.Index;
							while (!object.Equals(target.ParentColumn, this.FDragCol.ParentColumn))
							{
								index--;
								target = this.Columns[index];
							}
						}
					}
					if (target.Index > this.FDragCol.Index)
					{
						int index = target.Index + 1;
						for (; index < this.Columns.Count && object.Equals(this.ColumnAtDepth(this.Columns[index], depth), target); index++)
						{
						}
						target = this.Columns[index - 1];
					}
					Destination = this.DataToRawColumn(target.Index);
				}
			}
			return result;
		}

		protected internal override bool EndColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
		{
			// FDragCol is cleared whatever the base result.
			bool result = base.EndColumnDrag(ref Origin, ref Destination, MousePt);
			this.FDragCol = null;
			return result;
		}

		protected internal int Col
		{
			get
			{
				return base.Col;
			}
			set
			{
				base.Col = value;
			}
		}

		[SpecialName]
		protected internal TColor get_Color()
		{
			return base.Color;
		}

		[SpecialName]
		protected internal void set_Color(TColor Value)
		{
			base.Color = Value;
		}

		protected internal bool stored_Color()
		{
			return base.stored_Color();
		}

		[IndexerName("ColWidths")]
		protected internal int this[int Index]
		{
			get
			{
				return base[Index];
			}
			set
			{
				base[Index] = value;
			}
		}

		/// <summary>
		/// Assigning copies the items into the existing collection through SetColumns instead of
		/// replacing the object.
		/// </summary>
		protected internal TDBGridColumns Columns
		{
			get
			{
				return this.FColumns;
			}
			set
			{
				this.SetColumns(value);
			}
		}

		protected internal int DefaultColWidth
		{
			get
			{
				return base.DefaultColWidth;
			}
			set
			{
				base.DefaultColWidth = value;
			}
		}

		protected internal bool DefaultDrawing
		{
			get
			{
				return this.FDefaultDrawing;
			}
			set
			{
				this.FDefaultDrawing = value;
			}
		}

		protected internal TGridDataLink DataLink
		{
			get
			{
				return this.FDataLink;
			}
		}

		protected internal TColor FixedColor
		{
			get
			{
				return base.FixedColor;
			}
			set
			{
				base.FixedColor = value;
			}
		}

		[SpecialName]
		protected internal TFont get_Font()
		{
			return base.Font;
		}

		[SpecialName]
		protected internal void set_Font(TFont Value)
		{
			base.Font = Value;
		}

		protected internal bool stored_Font()
		{
			return base.stored_Font();
		}

		protected internal TImeMode ImeMode
		{
			get
			{
				return base.ImeMode;
			}
			set
			{
				base.ImeMode = value;
			}
		}

		protected internal string ImeName
		{
			[return: TImeName]
			get
			{
				return base.ImeName;
			}
			[param: TImeName]
			set
			{
				base.ImeName = value;
			}
		}

		protected internal byte IndicatorOffset
		{
			get
			{
				return this.FIndicatorOffset;
			}
		}

		protected internal byte LayoutLock
		{
			get
			{
				return this.FLayoutLock;
			}
		}

		/// <summary>
		/// Setting goes through SetOptions, which may drop editing options and lay out again.
		/// </summary>
		protected internal TDBGridOptions Options
		{
			get
			{
				return this.FOptions;
			}
			set
			{
				this.SetOptions(value);
			}
		}

		protected internal bool ParentColor
		{
			get
			{
				return base.ParentColor;
			}
			set
			{
				base.ParentColor = value;
			}
		}

		protected internal TPopupMenu PopupMenu
		{
			get
			{
				return base.PopupMenu;
			}
			set
			{
				base.PopupMenu = value;
			}
		}

		protected internal bool ReadOnly
		{
			get
			{
				return this.FReadOnly;
			}
			set
			{
				this.FReadOnly = value;
			}
		}

		protected internal int Row
		{
			get
			{
				return base.Row;
			}
			set
			{
				base.Row = value;
			}
		}

		protected internal TBookmarkList SelectedRows
		{
			get
			{
				return this.FBookmarks;
			}
		}

		protected internal TFont TitleFont
		{
			get
			{
				return this.FTitleFont;
			}
			set
			{
				this.SetTitleFont(value);
			}
		}

		protected internal byte UpdateLock
		{
			get
			{
				return this.FUpdateLock;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColEnter()
		{
			return this.FOnColEnter;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColEnter(TNotifyEvent Value)
		{
			this.FOnColEnter = Value;
		}

		/// <summary>
		/// Single-handler event: add replaces any previous handler and remove clears it only when
		/// the same delegate is passed; the events below follow the same pattern.
		/// </summary>
		[Browsable(false)]
		protected internal event TNotifyEvent OnColEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnColEnter(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnColEnter() == (object) value)
				{
					this.set_OnColEnter(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColExit()
		{
			return this.FOnColExit;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColExit(TNotifyEvent Value)
		{
			this.FOnColExit = Value;
		}

		[Browsable(false)]
		protected internal event TNotifyEvent OnColExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnColExit(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnColExit() == (object) value)
				{
					this.set_OnColExit(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawDataCellEvent get_OnDrawDataCell()
		{
			return this.FOnDrawDataCell;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawDataCell(TDrawDataCellEvent Value)
		{
			this.FOnDrawDataCell = Value;
		}

		[Browsable(false)]
		protected internal event TDrawDataCellEvent OnDrawDataCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnDrawDataCell(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnDrawDataCell() == (object) value)
				{
					this.set_OnDrawDataCell(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawColumnCellEvent get_OnDrawColumnCell()
		{
			return this.FOnDrawColumnCell;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawColumnCell(TDrawColumnCellEvent Value)
		{
			this.FOnDrawColumnCell = Value;
		}

		[Browsable(false)]
		protected internal event TDrawColumnCellEvent OnDrawColumnCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnDrawColumnCell(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnDrawColumnCell() == (object) value)
				{
					this.set_OnDrawColumnCell(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnEditButtonClick()
		{
			return this.FOnEditButtonClick;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnEditButtonClick(TNotifyEvent Value)
		{
			this.FOnEditButtonClick = Value;
		}

		[Browsable(false)]
		protected internal event TNotifyEvent OnEditButtonClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnEditButtonClick(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnEditButtonClick() == (object) value)
				{
					this.set_OnEditButtonClick(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMovedEvent get_OnColumnMoved()
		{
			return this.FOnColumnMoved;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnMoved(TMovedEvent Value)
		{
			this.FOnColumnMoved = Value;
		}

		[Browsable(false)]
		protected internal event TMovedEvent OnColumnMoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnColumnMoved(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnColumnMoved() == (object) value)
				{
					this.set_OnColumnMoved(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnCellClick()
		{
			return this.FOnCellClick;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCellClick(TDBGridClickEvent Value)
		{
			this.FOnCellClick = Value;
		}

		[Browsable(false)]
		protected internal event TDBGridClickEvent OnCellClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnCellClick(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnCellClick() == (object) value)
				{
					this.set_OnCellClick(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnTitleClick()
		{
			return this.FOnTitleClick;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnTitleClick(TDBGridClickEvent Value)
		{
			this.FOnTitleClick = Value;
		}

		[Browsable(false)]
		protected internal event TDBGridClickEvent OnTitleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnTitleClick(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) this.get_OnTitleClick() == (object) value)
				{
					this.set_OnTitleClick(null);
				}
			}
		}

		/// <summary>
		/// Frees the owned columns, visible-column list, data link, images, title font and
		/// bookmarks, then the base control, then calls ReleaseBitmap; Disposed_ makes later calls
		/// do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!this.Disposed_)
			{
				object columns = this.FColumns;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref columns);
				this.FColumns = columns as TDBGridColumns;
				object visibleColumns = this.FVisibleColumns;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref visibleColumns);
				this.FVisibleColumns = visibleColumns as TList;
				object dataLink = this.FDataLink;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref dataLink);
				this.FDataLink = dataLink as TGridDataLink;
				object indicators = this.FIndicators;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref indicators);
				this.FIndicators = indicators as TImageList;
				object titleFont = this.FTitleFont;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref titleFont);
				this.FTitleFont = titleFont as TFont;
				object bookmarks = this.FBookmarks;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref bookmarks);
				this.FBookmarks = bookmarks as TBookmarkList;
				base.Dispose();
				Borland.Vcl.Units.DBGrids.ReleaseBitmap();
				this.Disposed_ = true;
			}
		}

		/// <summary>
		/// Writes a field's DisplayText with the field's alignment, inset 2 pixels; with no field
		/// it writes empty left-aligned text.
		/// </summary>
		public void DefaultDrawDataCell([In] TRect Rect, TField Field, TGridDrawState State)
		{
			TAlignment alignment = TAlignment.taLeftJustify;
			string text = "";
			if (Field != null)
			{
				alignment = Field.Alignment;
				text = Field.DisplayText;
			}
			Borland.Vcl.Units.DBGrids.WriteText(this.Canvas, Rect, 2, 2, text, alignment, this.UseRightToLeftAlignmentForField(Field, alignment));
		}

		public void DefaultDrawColumnCell([In] TRect Rect, int DataCol, TColumn Column, TGridDrawState State)
		{
			string text = "";
			if (Column.Field != null)
			{
				text = Column.Field.DisplayText;
			}
			Borland.Vcl.Units.DBGrids.WriteText(this.Canvas, Rect, 2, 2, text, Column.Alignment, this.UseRightToLeftAlignmentForField(Column.Field, Column.Alignment));
		}

		/// <summary>
		/// After the base handling, message 517 over a data or title cell whose column has an
		/// AutoPopup menu pops that menu at the mouse position converted to screen coordinates,
		/// with the grid as PopupComponent.
		/// </summary>
		public override void DefaultHandler(ref object Msg)
		{
			base.DefaultHandler(ref Msg);
			TMessage message = Borland.Vcl.Units.Messages.UnwrapMessage(Msg);
			if (message.Msg == 517)
			{
				TWMMouse mouse = new TWMMouse(message);
				TGridCoord cell = this.MouseCoord(mouse.XPos, mouse.YPos);
				if (cell.X >= this.FIndicatorOffset && cell.Y >= 0)
				{
					TPopupMenu menu = this.Columns[this.RawToDataColumn(cell.X)].PopupMenu;
					if (menu?.AutoPopup == true)
					{
						this.SendCancelMode(null);
						menu.PopupComponent = this;
						TSmallPoint position = mouse.Pos;
						TPoint clientPoint;
						clientPoint.X = position.X;
						clientPoint.Y = position.Y;
						TPoint screenPoint = this.ClientToScreen(clientPoint);
						menu.Popup(screenPoint.X, screenPoint.Y);
						mouse.Result = 1;
					}
				}
			}
		}

		/// <summary>
		/// Both action methods answer false with no data link and otherwise defer to it.
		/// </summary>
		public override bool ExecuteAction(TBasicAction Action)
		{
			return this.DataLink != null && this.DataLink.ExecuteAction(Action);
		}

		/// <summary>
		/// Only dataset fields get a popup editor. An owned grid already bound to the nested
		/// dataset is shown and focused; otherwise a new grid owned by this one is created through
		/// ClassType's factory, bound to a new data source on the nested dataset, and floated as a
		/// dockable window that copies this grid's appearance.
		/// </summary>
		public virtual void ShowPopupEditor(TColumn Column, [Optional, DefaultParameterValue(int.MinValue)] int X, [Optional, DefaultParameterValue(int.MinValue)] int Y)
		{
			TRect floatRect = default(TRect);
			if (Column.Field != null && Column.Field is TDataSetField)
			{
				TCustomDBGrid grid;
				for (int i = 0; i < TComponentHelper.get_ComponentCount(this); i++)
				{
					if (TComponentHelper.get_Components(this, i) is TCustomDBGrid)
					{
						grid = TComponentHelper.get_Components(this, i) as TCustomDBGrid;
						if (grid.DataSource != null && object.Equals(grid.DataSource.DataSet, ((TDataSetField) Column.Field).NestedDataSet) && grid.CanFocus())
						{
							grid.Parent.Show();
							grid.SetFocus();
							return;
						}
					}
				}
				grid = ((object) this.ClassType() as TCustomDBGrid.yq).__n44d8890f883820620ec58307(this) as TCustomDBGrid;
				try
				{
					TDataSource dataSource = new TDataSource(grid);
					dataSource.DataSet = ((TDataSetField) Column.Field).NestedDataSet;
					dataSource.DataSet.CheckBrowseMode();
					grid.DataSource = dataSource;
					grid.Columns.State = this.Columns.State;
					// The new grid takes this grid's column state and starts with its first column
					// expanded.
					grid.Columns[0].Expanded = true;
					grid.Visible = false;
					grid.FloatingDockSiteClass = TCustomDockForm.ny.bbk;
					TPoint cellCorner = this.ClientToScreen(this.CellRect(this.Col, this.Row).BottomRight);
					// int.MinValue means no coordinate was given; the window then opens at the
					// bottom-right corner of the current cell, in screen coordinates.
					if (X > int.MinValue)
					{
						floatRect.Left = X;
					}
					else
					{
						floatRect.Left = cellCorner.X;
					}
					if (Y > int.MinValue)
					{
						floatRect.Top = Y;
					}
					else
					{
						floatRect.Top = cellCorner.Y;
					}
					floatRect.Right = floatRect.Left + this.Width;
					floatRect.Bottom = floatRect.Top + this.Height;
					grid.ManualFloat(floatRect);
					grid.Parent.BiDiMode = this.BiDiMode;
					// The float window's client width fits all columns when they are narrower than
					// half the screen; otherwise the window is a quarter of the screen wide, and
					// it is always a quarter of the screen high.
					int gridWidth = grid.CellRect(grid.ColCount - 1, 0).Right;
					if (gridWidth > 0 && gridWidth < Borland.Vcl.Units.Forms.Screen.Width / 2)
					{
						grid.Parent.ClientWidth = gridWidth;
					}
					else
					{
						grid.Parent.Width = Borland.Vcl.Units.Forms.Screen.Width / 4;
					}
					grid.Parent.Height = Borland.Vcl.Units.Forms.Screen.Height / 4;
					grid.Align = TAlign.alClient;
					// Docked grids are the ones LinkActive frees when the link changes state.
					grid.DragKind = TDragKind.dkDock;
					grid.Color = this.Color;
					grid.Ctl3D = this.Ctl3D;
					grid.Cursor = this.Cursor;
					grid.Enabled = this.Enabled;
					grid.FixedColor = this.FixedColor;
					grid.Font = this.Font;
					grid.HelpContext = this.HelpContext;
					grid.ImeMode = this.ImeMode;
					grid.ImeName = this.ImeName;
					grid.Options = this.Options;
					TControl control = this;
					// The popup menu comes from the nearest control up the parent chain that has
					// one.
					for (; control != null && ((IControl) control).PopupMenu == null; control = control.Parent)
					{
					}
					if (control != null)
					{
						grid.PopupMenu = ((IControl) control).PopupMenu;
					}
					grid.TitleFont = this.TitleFont;
					grid.Visible = true;
					grid.Parent.Show();
				}
				catch (System.Exception ex)
				{
					// If setup fails, the half-built grid is freed before the exception
					// propagates.
					object exceptionObject = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.bns = exceptionObject;
					grid.Free();
					throw;
				}
			}
		}

		public override bool UpdateAction(TBasicAction Action)
		{
			return this.DataLink != null && this.DataLink.UpdateAction(Action);
		}

		/// <summary>
		/// True when the data link maps FieldIndex to a field.
		/// </summary>
		public bool ValidFieldIndex(int FieldIndex)
		{
			return this.DataLink.GetMappedIndex(FieldIndex) >= 0;
		}

		[Browsable(false)]
		public bool EditorMode
		{
			get
			{
				return base.EditorMode;
			}
			set
			{
				base.EditorMode = value;
			}
		}

		[Browsable(false)]
		public int FieldCount
		{
			get
			{
				return this.GetFieldCount();
			}
		}

		[SpecialName]
		public TField get_Fields(int FieldIndex)
		{
			return this.GetFields(FieldIndex);
		}

		[Browsable(false)]
		public TField SelectedField
		{
			get
			{
				return this.GetSelectedField();
			}
			set
			{
				this.SetSelectedField(value);
			}
		}

		[Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				return this.GetSelectedIndex();
			}
			set
			{
				this.SetSelectedIndex(value);
			}
		}

		[Browsable(false)]
		public TDataSource DataSource
		{
			get
			{
				return this.GetDataSource();
			}
			set
			{
				this.SetDataSource(value);
			}
		}
		
		/// <summary>
		/// Forces the DBGrids unit's static constructor before the grid class is used.
		/// </summary>
		static TCustomDBGrid()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
		}

		/// <summary>
		/// Tests the bookmark of the link's current ActiveRecord, so DrawCell moves ActiveRecord to
		/// the painted row before calling it.
		/// </summary>
		private static bool IsMultiSelectedRow([In] TCustomDBGrid Self)
		{
			int index = 0;
			return (Self.Options & TDBGridOptions.dgMultiSelect) != 0 && Self.DataLink.Active && Self.FBookmarks.Find(Self.DataLink.DataSource.DataSet.Bookmark, ref index);
		}

		/// <summary>
		/// Draws the title of Column at title row ARow inside the rect from CalcTitleRect, using
		/// the master column's title font and colour; with no master column at that depth the cell
		/// is only filled. Clearing gdFixed in AState stops DrawCell from drawing its own edge over
		/// the title.
		/// </summary>
		private static void DrawTitleCell([In] ref hs frame, [In] TCustomDBGrid Self, int ACol, int ARow, TColumn Column, ref TGridDrawState AState)
		{
			TColumn masterCol = null;
			TRect titleRect = Self.CalcTitleRect(Column, ARow, ref masterCol);
			if (masterCol == null)
			{
				Self.Canvas.FillRect(frame.ARect);
			}
			else
			{
				Self.Canvas.Font = masterCol.Title.Font;
				Self.Canvas.Brush.Color = masterCol.Title.Color;
				if ((Self.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) == (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
				{
					Borland.Vcl.Units.Windows.InflateRect(ref titleRect, -1, -1);
				}
				TRect textRect = titleRect;
				int buttonWidth = Borland.Vcl.Units.Windows.GetSystemMetrics(21);
				// The expand button is drawn only when the title is wider than the button, and the
				// text area shrinks by the button width.
				if (textRect.Right - textRect.Left > buttonWidth && masterCol.Expandable)
				{
					textRect.Right = textRect.Right - buttonWidth;
					TRect buttonRect = titleRect;
					buttonRect.Left = textRect.Right;
					// The device context is saved so the clip rectangle set for the button is
					// undone in finally.
					int savedDC = Borland.Vcl.Units.Windows.SaveDC(Self.Canvas.Handle);
					try
					{
						Self.Canvas.FillRect(buttonRect);
						Borland.Vcl.Units.Windows.InflateRect(ref buttonRect, -1, -1);
						Borland.Vcl.Units.Windows.IntersectClipRect(Self.Canvas.Handle, buttonRect.Left, buttonRect.Top, buttonRect.Right, buttonRect.Bottom);
						Borland.Vcl.Units.Windows.InflateRect(ref buttonRect, 1, 1);
						bool rightToLeft = Self.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft;
						if (rightToLeft)
						{
							// On a right-to-left canvas the frame rect is widened to the right;
							// the clip set above still limits drawing to the button.
							buttonRect.Right = buttonRect.Right + (Borland.Vcl.Units.Windows.GetSystemMetrics(21) + 4);
						}
						Borland.Vcl.Units.Windows.DrawFrameControl(Self.Canvas.Handle, ref buttonRect, 3, (uint) (ht.ScrollArrows[rightToLeft ? 1 : 0, masterCol.Expanded ? 1 : 0] | 16384));
					}
					finally
					{
						Borland.Vcl.Units.Windows.RestoreDC(Self.Canvas.Handle, savedDC);
					}
				}
				TColumnTitle title = masterCol.Title;
				Borland.Vcl.Units.DBGrids.WriteText(Self.Canvas, textRect, frame.FrameOffs, frame.FrameOffs, title.Caption, title.Alignment, Self.IsRightToLeft());
				if ((Self.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) == (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
				{
					Borland.Vcl.Units.Windows.InflateRect(ref titleRect, 1, 1);
					Borland.Vcl.Units.Windows.DrawEdge(Self.Canvas.Handle, ref titleRect, 4, 12);
					Borland.Vcl.Units.Windows.DrawEdge(Self.Canvas.Handle, ref titleRect, 4, 3);
				}
				AState &= ~TGridDrawState.gdFixed;
			}
		}

		/// <summary>
		/// Only multi-select grids have a selection to clear; FSelecting is reset too, so the next
		/// shift move sets a new anchor.
		/// </summary>
		private static void ClearSelection([In] TCustomDBGrid Self)
		{
			if ((Self.Options & TDBGridOptions.dgMultiSelect) != 0)
			{
				Self.FBookmarks.Clear();
				Self.FSelecting = false;
			}
		}

		/// <summary>
		/// Moves the link by Direction under an update lock, extending or shrinking a shift
		/// selection. The first shift move records the current row as anchor and selects it and the
		/// row reached. Later, when Compare of the current row with the anchor returns -Direction,
		/// the current row is deselected and the row reached is left as is; otherwise the row
		/// reached is selected. Moves without Shift, or with Select false, clear the selection.
		/// </summary>
		private static void MoveSelection([In] ref hu keyFrame, [In] TCustomDBGrid Self, bool Select, int Direction)
		{
			bool selectRow = false;
			Self.BeginUpdate();
			try
			{
				if ((Self.Options & TDBGridOptions.dgMultiSelect) != 0 && Self.FDataLink.Active)
				{
					if (Select && (keyFrame.Shift & TShiftState.ssShift) != 0)
					{
						if (!Self.FSelecting)
						{
							Self.FSelectionAnchor = Self.FBookmarks.CurrentRow();
							Self.FBookmarks.CurrentRowSelected = true;
							Self.FSelecting = true;
							selectRow = true;
						}
						else
						{
							TBookmarkList bookmarks = Self.FBookmarks;
							selectRow = !(bookmarks.Compare(bookmarks.CurrentRow(), Self.FSelectionAnchor) == -Direction);
							if (!selectRow)
							{
								bookmarks.CurrentRowSelected = false;
							}
						}
					}
					else
					{
						ClearSelection(Self);
					}
				}
				Self.FDataLink.MoveBy(Direction);
				if (selectRow)
				{
					Self.FBookmarks.CurrentRowSelected = true;
				}
			}
			finally
			{
				Self.EndUpdate();
			}
		}

		/// <summary>
		/// An untouched inserted record is cancelled instead of moving on, and nothing happens if
		/// it sits at Eof. Reaching Eof on a modifiable dataset with dgEditing appends a new
		/// record, so moving down past the last row starts an insert.
		/// </summary>
		private static void MoveToNextRow([In] ref hu keyFrame, [In] TCustomDBGrid Self, bool Select)
		{
			TDataSet dataSet = Self.FDataLink.DataSet;
			if (dataSet.State == TDataSetState.dsInsert && !dataSet.Modified && !Self.FDataLink.FModified)
			{
				if (Self.FDataLink.Eof)
				{
					return;
				}
				dataSet.Cancel();
			}
			else
			{
				MoveSelection(ref keyFrame, Self, Select, 1);
			}
			if (Self.FDataLink.Eof && dataSet.CanModify && !Self.ReadOnly && (Self.Options & TDBGridOptions.dgEditing) != 0)
			{
				dataSet.Append();
			}
		}

		/// <summary>
		/// An untouched insert at Eof is cancelled instead of moving up.
		/// </summary>
		private static void MoveToPriorRow([In] ref hu keyFrame, [In] TCustomDBGrid Self, bool Select)
		{
			TDataSet dataSet = Self.FDataLink.DataSet;
			if (dataSet.State == TDataSetState.dsInsert && !dataSet.Modified && Self.FDataLink.Eof && !Self.FDataLink.FModified)
			{
				dataSet.Cancel();
			}
			else
			{
				MoveSelection(ref keyFrame, Self, Select, -1);
			}
		}

		/// <summary>
		/// Steps column by column in the chosen direction until a tab stop, moving to the next or
		/// prior row when it runs off either end; if the scan returns to the start column it stops
		/// without moving.
		/// </summary>
		private static void TabToColumn([In] ref hu keyFrame, [In] TCustomDBGrid Self, bool GoForward)
		{
			int column = Self.Col;
			int startColumn = column;
			Self.BeginUpdate();
			try
			{
				do
				{
					if (GoForward)
					{
						column++;
					}
					else
					{
						column--;
					}
					if (column >= Self.ColCount)
					{
						MoveToNextRow(ref keyFrame, Self, false);
						column = Self.FIndicatorOffset;
					}
					else if (column < Self.FIndicatorOffset)
					{
						MoveToPriorRow(ref keyFrame, Self, false);
						column = Self.ColCount - Self.FIndicatorOffset;
					}
					if (column == startColumn)
					{
						Borland.Delphi.Units.System.bns = null;
						return;
					}
				}
				while (!Self.get_TabStops(column));
				Self.MoveCol(column, 0);
				Borland.Delphi.Units.System.bns = null;
			}
			finally
			{
				Self.EndUpdate();
			}
		}

		/// <summary>
		/// Without dgConfirmDelete the deletion goes ahead; otherwise the question names one or
		/// several records by bookmark count, and any dialog result other than 2 confirms.
		/// </summary>
		private static bool ConfirmDelete([In] TCustomDBGrid Self)
		{
			string message;
			if (Self.FBookmarks.Count > 1)
			{
				message = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDeleteMultipleRecordsQuestion");
			}
			else
			{
				message = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDeleteRecordQuestion");
			}
			return (Self.Options & TDBGridOptions.dgConfirmDelete) == 0 || Borland.Vcl.Units.Dialogs.MessageDlg(message, TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel, 0) != 2;
		}

		private static bool IsMappedField([In] TCustomDBGrid Self, TField F)
		{
			if (F != null)
			{
				for (int i = 0; i < Self.FDataLink.FieldCount; i++)
				{
					if (object.Equals(Self.FDataLink[i], F))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Frees the unstored columns, but only once a stored column follows an unstored one;
		/// example, stored, unstored, stored frees the middle one, while stored, unstored frees
		/// nothing. The inner loop runs backwards because freeing removes items, and the scan stops
		/// afterwards.
		/// </summary>
		private static void RemoveUnstoredColumns([In] TCustomDBGrid Self)
		{
			bool foundUnstored = false;
			for (int i = 0; i < Self.FColumns.Count; i++)
			{
				if (!Self.FColumns[i].IsStored)
				{
					foundUnstored = true;
				}
				else if (foundUnstored)
				{
					for (int j = Self.FColumns.Count - 1; j >= 0; j--)
					{
						TColumn column = Self.FColumns[j];
						if (!column.IsStored)
						{
							column.Free();
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Default columns are regenerated from the field map: with an inactive link and default
		/// fields all columns are dropped, otherwise columns whose field is missing or no longer
		/// mapped are freed. Each mapped field then takes its existing column, searched from
		/// position i, or a new one, moved to index i; an empty map slot gets an empty column.
		/// Customized columns only lose their field bindings here.
		/// </summary>
		private static void BindColumnFields([In] TCustomDBGrid Self)
		{
			if (Self.FColumns.State == TDBGridColumnsState.csDefault)
			{
				if (!Self.FDataLink.Active && Self.FDataLink.DefaultFields)
				{
					Self.FColumns.Clear();
				}
				else
				{
					for (int i = Self.FColumns.Count - 1; i >= 0; i--)
					{
						TColumn column = Self.FColumns[i];
						if (column.Field == null || !IsMappedField(Self, column.Field))
						{
							column.Free();
						}
					}
				}
				int fieldCount = Self.FDataLink.FieldCount;
				// An empty map with no columns still produces one empty column.
				if (fieldCount == 0 && Self.FColumns.Count == 0)
				{
					fieldCount++;
				}
				for (int i = 0; i < fieldCount; i++)
				{
					TField field = Self.FDataLink[i];
					TColumn column;
					if (field != null)
					{
						int j = i;
						for (; j < Self.FColumns.Count && !object.Equals(Self.FColumns[j].Field, field); j++)
						{
						}
						if (j < Self.FColumns.Count)
						{
							column = Self.FColumns[j];
						}
						else
						{
							column = Self.FColumns.InternalAdd();
							column.Field = field;
						}
					}
					else
					{
						column = Self.FColumns.InternalAdd();
					}
					column.Index = i;
				}
			}
			else
			{
				for (int i = 0; i < Self.FColumns.Count; i++)
				{
					Self.FColumns[i].Field = null;
				}
			}
		}

		/// <summary>
		/// Sets DefaultRowHeight from the grid font and the title row heights from the columns'
		/// title fonts. Without a window handle the canvas borrows the screen device context from
		/// GetDC(0) and releases it in finally.
		/// </summary>
		private static void MeasureTitleRows([In] TCustomDBGrid Self)
		{
			bool borrowDC = !Self.HandleAllocated();
			if (borrowDC)
			{
				Self.Canvas.Handle = Borland.Vcl.Units.Windows.GetDC(0);
			}
			try
			{
				Self.Canvas.Font = Self.Font;
				// Example: a text height of 13 gives rows of 16 pixels, or 17 with a 1-pixel grid
				// line.
				int rowHeight = Self.Canvas.TextHeight("Wg") + 3;
				if ((Self.Options & TDBGridOptions.dgRowLines) != 0)
				{
					rowHeight += Self.GridLineWidth;
				}
				Self.DefaultRowHeight = rowHeight;
				int buttonHeight = Borland.Vcl.Units.Windows.GetSystemMetrics(3);
				if ((Self.Options & TDBGridOptions.dgTitles) != 0)
				{
					// heights has FTitleOffset + 1 slots indexed by column depth; each depth keeps
					// its tallest title, raised to GetSystemMetrics(3) for expandable columns, and
					// rows 0 to FTitleOffset - 1 receive those heights.
					int[] heights = new int[Self.FTitleOffset + 1];
					for (int i = 0; i < Self.FColumns.Count; i++)
					{
						Self.Canvas.Font = Self.FColumns[i].Title.Font;
						int depth = Self.FColumns[i].Depth();
						if (depth <= heights.Length - 1)
						{
							int height = Self.Canvas.TextHeight("Wg") + 4;
							if (Self.FColumns[i].Expandable && buttonHeight > height)
							{
								height = buttonHeight;
							}
							heights[depth] = System.Math.Max(height, heights[depth]);
						}
					}
					// If no column supplied a depth-0 title, the first title row is measured with
					// TitleFont.
					if (heights[0] == 0)
					{
						Self.Canvas.Font = Self.FTitleFont;
						heights[0] = Self.Canvas.TextHeight("Wg") + 4;
					}
					for (int i = 0; i < heights.Length - 1; i++)
					{
						Self.set_RowHeights(i, heights[i]);
					}
				}
			}
			finally
			{
				if (borrowDC)
				{
					uint dc = Self.Canvas.Handle;
					Self.Canvas.Handle = 0;
					Borland.Vcl.Units.Windows.ReleaseDC(0, dc);
				}
			}
		}
	}
}
