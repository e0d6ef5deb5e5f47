/*
 * Describes one column of a data-aware grid: which dataset field it shows, and how it looks and
 * behaves. Most appearance properties have two sources. A value set directly is stored in an
 * F-field and flagged in FAssignedValues; otherwise the getter works out a default from the owning
 * grid or the bound field. The Is*Stored checks report a value as worth keeping only when it is
 * flagged and differs from that default. Columns for nested fields form a parent/child tree
 * through adjacent positions in the collection, and that tree decides visibility, showing state,
 * depth and how a column moves.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.DBGrids")]
  public partial class TColumn : TCollectionItem
  {
    /// <summary>
    /// Cached bound field, filled lazily by GetField from FFieldName; may stay null when no dataset
    /// or matching field is found.
    /// </summary>
    internal TField FField;

    /// <summary>
    /// Field name; SetField overwrites it with the bound field's FullName, so a nested field is
    /// named by its full path.
    /// </summary>
    internal string FFieldName;

    internal TColor FColor;

    internal int FWidth;

    internal TColumnTitle FTitle;

    internal TFont FFont;

    internal TImeMode FImeMode;

    internal string FImeName;

    internal TStrings FPickList;

    internal TPopupMenu FPopupMenu;

    internal uint FDropDownRows;

    internal TColumnButtonStyle FButtonStyle;

    internal TAlignment FAlignment;

    internal bool FReadonly;

    /// <summary>
    /// Bit set of properties given an explicit value; a cleared bit makes the matching getter
    /// return its Default* result instead of the stored field.
    /// </summary>
    internal TColumnValues FAssignedValues;

    internal bool FVisible;

    internal bool FExpanded;

    /// <summary>
    /// Backs IsStored, which changes how SetField and SetIndex behave.
    /// </summary>
    internal bool FStored;

    public override void Dispose()
    {
      // Guards against a second Dispose freeing the owned title, font and pick list twice.
      if (!Disposed_)
      {
        // FreeAndNil needs an object ref, so each owned member goes through a local and the cast
        // result is written back to the field.
        object title = FTitle;
        SysUtils.FreeAndNil(ref title);
        FTitle = title as TColumnTitle;
        object font = FFont;
        SysUtils.FreeAndNil(ref font);
        FFont = font as TFont;
        object pickList = FPickList;
        SysUtils.FreeAndNil(ref pickList);
        FPickList = pickList as TStrings;
        base.Dispose();
        Disposed_ = true;
      }
    }

    public override void Assign(MarshalByRefObject Source)
    {
      // Any other source type falls through to the inherited Assign.
      if (Source is TColumn)
      {
        // Update bracketing collects the many property changes below so that change handling
        // happens when EndUpdate runs; the finally ensures EndUpdate always follows.
        Collection?.BeginUpdate();
        try
        {
          // Clearing every assigned flag first means only values the source set explicitly are
          // copied; the rest stay derived from this column's own grid and field.
          RestoreDefaults();
          FieldName = ((TColumn)Source).FieldName;
          if ((((TColumn)Source).AssignedValues & TColumnValues.cvColor) != 0)
          {
            Color = ((TColumn)Source).Color;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvWidth) != 0)
          {
            Width = ((TColumn)Source).Width;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvFont) != 0)
          {
            Font = ((TColumn)Source).Font;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvImeMode) != 0)
          {
            ImeMode = ((TColumn)Source).ImeMode;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvImeName) != 0)
          {
            ImeName = ((TColumn)Source).ImeName;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvAlignment) != 0)
          {
            Alignment = ((TColumn)Source).Alignment;
          }

          if ((((TColumn)Source).AssignedValues & TColumnValues.cvReadOnly) != 0)
          {
            ReadOnly = ((TColumn)Source).ReadOnly;
          }

          Title = ((TColumn)Source).Title;
          DropDownRows = ((TColumn)Source).DropDownRows;
          ButtonStyle = ((TColumn)Source).ButtonStyle;
          PickList = ((TColumn)Source).PickList;
          PopupMenu = ((TColumn)Source).PopupMenu;
          // Visible and Expanded are copied into their fields directly, so the
          // SetVisible/SetExpanded change handling and column moving do not run mid-update.
          FVisible = ((TColumn)Source).FVisible;
          FExpanded = ((TColumn)Source).FExpanded;
        }
        finally
        {
          Collection?.EndUpdate();
        }
      }
      else
      {
        base.Assign(Source);
      }
    }

    public TAlignment DefaultAlignment()
    {
      TAlignment result;
      // Reading Field can trigger the lazy lookup in GetField before FField is used.
      if (Field != null)
      {
        result = FField.Alignment;
      }
      else
      {
        result = TAlignment.taLeftJustify;
      }

      return result;
    }

    public TColor DefaultColor()
    {
      TCustomDBGrid grid = GetGrid();
      TColor result;
      if (grid != null)
      {
        result = grid.Color;
      }
      else
      {
        result = TColors.clWindow;
      }

      return result;
    }

    public TFont DefaultFont()
    {
      TCustomDBGrid grid = GetGrid();
      TFont result;
      if (grid != null)
      {
        result = grid.Font;
      }
      else
      {
        // With no grid the column's own font is returned, so GetFont/RefreshDefaultFont end up
        // assigning FFont to itself.
        result = FFont;
      }

      return result;
    }

    public TImeMode DefaultImeMode()
    {
      TCustomDBGrid grid = GetGrid();
      TImeMode result;
      if (grid != null)
      {
        result = grid.ImeMode;
      }
      else
      {
        result = FImeMode;
      }

      return result;
    }

    [return: TImeName]
    public string DefaultImeName()
    {
      TCustomDBGrid grid = GetGrid();
      string result;
      if (grid != null)
      {
        result = grid.ImeName;
      }
      else
      {
        result = FImeName;
      }

      return result;
    }

    public bool DefaultReadOnly()
    {
      TCustomDBGrid grid = GetGrid();
      bool result;
      // Read-only when either the grid or the bound field is read-only; e.g. grid writable and
      // field read-only gives true, while no grid and no field gives false.
      if (!(grid?.ReadOnly ?? false) && (Field == null || !FField.ReadOnly))
      {
        result = false;
      }
      else
      {
        result = true;
      }

      return result;
    }

    public int DefaultWidth()
    {
      // Without an owning grid there is nothing to measure with, so a fixed 64 is returned.
      if (GetGrid() == null)
      {
        return 64;
      }

      TCustomDBGrid grid = GetGrid();
      if (Field != null)
      {
        // When the grid has no window handle yet, its canvas borrows the screen DC so text can
        // still be measured; the finally block detaches and releases it.
        bool flag = !grid.HandleAllocated();
        if (flag)
        {
          grid.Canvas.Handle = Windows.GetDC(0u);
        }

        int result;
        uint handle;
        try
        {
          grid.Canvas.Font = Font;
          Windows.GetTextMetrics(grid.Canvas.Handle, out var lpMetrics);
          // Width is DisplayWidth digit cells plus one overhang and 4 pixels of padding; e.g.
          // DisplayWidth 10, "0" 7 pixels wide, overhang 0 gives 10*7+0+4 = 74.
          result = Field.DisplayWidth * (grid.Canvas.TextWidth("0") - lpMetrics.tmOverhang) + lpMetrics.tmOverhang + 4;
          // With titles on, the column is widened to fit its caption plus 4; a 90-pixel caption
          // raises 74 to 94.
          if ((grid.Options & TDBGridOptions.dgTitles) != 0)
          {
            grid.Canvas.Font = Title.Font;
            int num = grid.Canvas.TextWidth(Title.Caption) + 4;
            if (result < num)
            {
              result = num;
            }
          }
        }
        finally
        {
          if (flag)
          {
            handle = grid.Canvas.Handle;
            // Reset the canvas handle before releasing so the canvas no longer refers to the
            // released DC.
            grid.Canvas.Handle = 0u;
            Windows.ReleaseDC(0u, handle);
          }
        }

        return result;
      }

      // A column with no bound field takes the grid's default column width.
      return grid.DefaultColWidth;
    }

    public int Depth()
    {
      // Counts ancestors through ParentColumn recursively: top-level column 0, its child 1,
      // grandchild 2.
      int result = 0;
      TColumn parentColumn = ParentColumn;
      if (parentColumn != null)
      {
        result = parentColumn.Depth() + 1;
      }

      return result;
    }

    public virtual void RestoreDefaults()
    {
      // Whether the font was explicitly set is captured before the flags are cleared, and passed
      // to Changed as its AllItems argument.
      bool flag = (FAssignedValues & TColumnValues.cvFont) != 0;
      FTitle.RestoreDefaults();
      FAssignedValues = (TColumnValues)0;
      RefreshDefaultFont();
      // Frees the pick list; the PickList getter recreates an empty one on next access.
      FPickList.Free();
      FPickList = null;
      ButtonStyle = TColumnButtonStyle.cbsAuto;
      Changed(flag);
    }

    [Browsable(false)]
    public TCustomDBGrid Grid
    {
      get
      {
        TCustomDBGrid result = GetGrid();
        return result;
      }
    }

    [Browsable(false)]
    public TColumnValues AssignedValues
    {
      get
      {
        TColumnValues result = FAssignedValues;
        return result;
      }
    }

    [Browsable(false)]
    public bool Expandable
    {
      get
      {
        bool result = GetExpandable();
        return result;
      }
    }

    [Browsable(false)]
    public TField Field
    {
      get
      {
        TField result = GetField();
        return result;
      }
      set
      {
        SetField(value);
      }
    }

    [Browsable(false)]
    public TColumn ParentColumn
    {
      get
      {
        TColumn result = GetParentColumn();
        return result;
      }
    }

    [Browsable(false)]
    public bool Showing
    {
      get
      {
        bool result = GetShowing();
        return result;
      }
    }

    public TAlignment Alignment
    {
      get
      {
        TAlignment result = GetAlignment();
        return result;
      }
      set
      {
        SetAlignment(value);
      }
    }

    /// <summary>
    /// Reports whether the alignment is both explicitly set and different from its default.
    /// </summary>
    public bool stored_Alignment()
    {
      bool result = IsAlignmentStored();
      return result;
    }

    [Browsable(true)]
    [DefaultValue((short)0)]
    public TColumnButtonStyle ButtonStyle
    {
      get
      {
        TColumnButtonStyle result = FButtonStyle;
        return result;
      }
      set
      {
        SetButtonStyle(value);
      }
    }

    public TColor Color
    {
      get
      {
        TColor result = GetColor();
        return result;
      }
      set
      {
        SetColor(value);
      }
    }

    /// <summary>
    /// Reports whether the color is both explicitly set and different from its default.
    /// </summary>
    public bool stored_Color()
    {
      bool result = IsColorStored();
      return result;
    }

    [Browsable(true)]
    [DefaultValue(7)]
    public uint DropDownRows
    {
      get
      {
        uint result = FDropDownRows;
        return result;
      }
      set
      {
        FDropDownRows = value;
      }
    }

    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public bool Expanded
    {
      get
      {
        bool result = GetExpanded();
        return result;
      }
      set
      {
        SetExpanded(value);
      }
    }

    [Browsable(true)]
    public string FieldName
    {
      get
      {
        string result = FFieldName;
        return result;
      }
      [param: In]
      set
      {
        SetFieldName(value);
      }
    }

    public TFont Font
    {
      get
      {
        TFont result = GetFont();
        return result;
      }
      set
      {
        SetFont(value);
      }
    }

    /// <summary>
    /// The font counts as stored whenever it was explicitly set, even if it matches the default.
    /// </summary>
    public bool stored_Font()
    {
      bool result = IsFontStored();
      return result;
    }

    public TImeMode ImeMode
    {
      get
      {
        TImeMode result = GetImeMode();
        return result;
      }
      set
      {
        SetImeMode(value);
      }
    }

    public bool stored_ImeMode()
    {
      bool result = IsImeModeStored();
      return result;
    }

    public string ImeName
    {
      [return: TImeName]
      get
      {
        string result = GetImeName();
        return result;
      }
      [param: TImeName]
      set
      {
        SetImeName(value);
      }
    }

    public bool stored_ImeName()
    {
      bool result = IsImeNameStored();
      return result;
    }

    [Browsable(true)]
    public TStrings PickList
    {
      get
      {
        TStrings result = GetPickList();
        return result;
      }
      set
      {
        SetPickList(value);
      }
    }

    [Browsable(true)]
    public TPopupMenu PopupMenu
    {
      get
      {
        TPopupMenu result = FPopupMenu;
        return result;
      }
      set
      {
        SetPopupMenu(value);
      }
    }

    public bool ReadOnly
    {
      get
      {
        bool result = GetReadOnly();
        return result;
      }
      set
      {
        SetReadOnly(value);
      }
    }

    public bool stored_ReadOnly()
    {
      bool result = IsReadOnlyStored();
      return result;
    }

    [Browsable(true)]
    public TColumnTitle Title
    {
      get
      {
        TColumnTitle result = FTitle;
        return result;
      }
      set
      {
        SetTitle(value);
      }
    }

    public int Width
    {
      get
      {
        int result = GetWidth();
        return result;
      }
      set
      {
        SetWidth(value);
      }
    }

    public bool stored_Width()
    {
      bool result = IsWidthStored();
      return result;
    }

    [Browsable(true)]
    public bool Visible
    {
      get
      {
        bool result = GetVisible();
        return result;
      }
      set
      {
        SetVisible(value);
      }
    }

    internal void FontChanged(object Sender)
    {
      // Any font change counts as an explicit font, and the title is asked to refresh its own
      // default font from it.
      FAssignedValues = FAssignedValues | TColumnValues.cvFont;
      Title.RefreshDefaultFont();
      Changed(AllItems: false);
    }

    internal TAlignment GetAlignment()
    {
      TAlignment result;
      if ((FAssignedValues & TColumnValues.cvAlignment) != 0)
      {
        result = FAlignment;
      }
      else
      {
        result = DefaultAlignment();
      }

      return result;
    }

    internal TColor GetColor()
    {
      TColor result;
      if ((FAssignedValues & TColumnValues.cvColor) != 0)
      {
        result = FColor;
      }
      else
      {
        result = DefaultColor();
      }

      return result;
    }

    internal bool GetExpanded()
    {
      int num;
      // A column reports itself expanded only when its field type can be expanded, so the flag
      // kept on a non-expandable column has no effect.
      if (FExpanded && Expandable)
      {
        num = 1;
      }
      else
      {
        num = 0;
      }

      bool result = num != 0;
      return result;
    }

    internal TField GetField()
    {
      TCustomDBGrid grid = GetGrid();
      // Lazy binding: lookup only when nothing is cached, a name exists, and the grid's dataset is
      // open or is not using default fields.
      if (FField == null)
      {
        string fFieldName = FFieldName;
        if ((fFieldName?.Length ?? 0) > 0 && grid != null && grid.DataLink.DataSet != null)
        {
          TDataSet dataSet = grid.DataLink.DataSet;
          if (dataSet.Active || !dataSet.DefaultFields)
          {
            // SetField caches the found field (or null), so later reads skip the lookup once a
            // field is bound.
            SetField(dataSet.FindField(FieldName));
          }
        }
      }

      TField fField = FField;
      return fField;
    }

    internal TFont GetFont()
    {
      // Default font is copied only when not explicitly set and the handles differ, so an
      // unchanged font is not reassigned on every read.
      if ((FAssignedValues & TColumnValues.cvFont) == 0 && FFont.Handle != DefaultFont().Handle)
      {
        // OnChange is detached during the copy so that refreshing to the default runs no change
        // handler; the saved handler is restored afterwards.
        TNotifyEvent onChange = FFont.get_OnChange();
        FFont.set_OnChange(null);
        FFont.Assign(DefaultFont());
        FFont.set_OnChange(onChange);
      }

      TFont fFont = FFont;
      return fFont;
    }

    internal TImeMode GetImeMode()
    {
      TImeMode result;
      if ((FAssignedValues & TColumnValues.cvImeMode) != 0)
      {
        result = FImeMode;
      }
      else
      {
        result = DefaultImeMode();
      }

      return result;
    }

    [return: TImeName]
    internal string GetImeName()
    {
      string result;
      if ((FAssignedValues & TColumnValues.cvImeName) != 0)
      {
        result = FImeName;
      }
      else
      {
        result = DefaultImeName();
      }

      return result;
    }

    internal TColumn GetParentColumn()
    {
      TColumn result = null;
      TField field = Field;
      // Only a column whose field has a ParentField can have a parent column.
      if (field != null && field.ParentField != null && Collection != null)
      {
        int num = Index - 1;
        if (num >= 0)
        {
          // Scans backwards from the column just before this one to index 0 and returns the
          // nearest column bound to the parent field, or null if none matches.
          while (true)
          {
            TColumn tColumn = Collection[num] as TColumn;
            if (object.Equals(field.ParentField, tColumn.Field))
            {
              result = tColumn;
              break;
            }

            num--;
            if (num == -1)
            {
              break;
            }
          }
        }
      }

      return result;
    }

    internal TStrings GetPickList()
    {
      // Created on demand, so the PickList getter never returns null even after RestoreDefaults or
      // SetPickList(null).
      if (FPickList == null)
      {
        FPickList = new TStringList();
      }

      TStrings fPickList = FPickList;
      return fPickList;
    }

    internal bool GetReadOnly()
    {
      bool result;
      if ((FAssignedValues & TColumnValues.cvReadOnly) != 0)
      {
        result = FReadonly;
      }
      else
      {
        result = DefaultReadOnly();
      }

      return result;
    }

    internal bool GetShowing()
    {
      int num;
      // An expanded column is replaced on screen by its children, so it does not show itself; a
      // hidden one does not show either.
      if (Expanded || !Visible)
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      TColumn tColumn;
      bool flag;
      if ((flag = (num != 0)))
      {
        tColumn = this;
        // Walks up while each ancestor is expanded; showing only if the walk runs off the top.
        // E.g. parent expanded and grandparent top-level expanded gives true; any collapsed
        // ancestor stops the walk at a non-null column, giving false.
        do
        {
          tColumn = tColumn.ParentColumn;
        } while (tColumn?.Expanded == true);

        flag = tColumn == null;
      }

      return flag;
    }

    internal int GetWidth()
    {
      int result;
      if (!Showing)
      {
        // -1 marks a column that is not showing, regardless of any assigned width.
        result = -1;
      }
      else if ((FAssignedValues & TColumnValues.cvWidth) != 0)
      {
        result = FWidth;
      }
      else
      {
        result = DefaultWidth();
      }

      return result;
    }

    internal bool GetVisible()
    {
      bool result = FVisible;
      if (result)
      {
        // Visibility is inherited: a column is visible only if it and every ancestor are, since
        // parent Visible recurses the same way.
        TColumn parentColumn = ParentColumn;
        int num;
        if (!result || parentColumn?.Visible == false)
        {
          num = 0;
        }
        else
        {
          num = 1;
        }

        result = num != 0;
      }

      return result;
    }

    internal bool IsAlignmentStored()
    {
      int num;
      // Not stored when unassigned or equal to the field-based default.
      if ((FAssignedValues & TColumnValues.cvAlignment) == 0 || FAlignment == DefaultAlignment())
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal bool IsColorStored()
    {
      int num;
      if ((FAssignedValues & TColumnValues.cvColor) == 0 || FColor == DefaultColor())
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal bool IsFontStored()
    {
      bool result = (FAssignedValues & TColumnValues.cvFont) != 0;
      return result;
    }

    internal bool IsImeModeStored()
    {
      int num;
      if ((FAssignedValues & TColumnValues.cvImeMode) == 0 || FImeMode == DefaultImeMode())
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal bool IsImeNameStored()
    {
      int num;
      // Null names compare as empty, so a null and an empty name count as equal.
      if ((FAssignedValues & TColumnValues.cvImeName) == 0 || string.CompareOrdinal(FImeName ?? "", DefaultImeName() ?? "") == 0)
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal bool IsReadOnlyStored()
    {
      int num;
      if ((FAssignedValues & TColumnValues.cvReadOnly) == 0 || FReadonly == DefaultReadOnly())
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal bool IsWidthStored()
    {
      int num;
      // DefaultWidth may measure text on the grid canvas, so this check can borrow a device
      // context.
      if ((FAssignedValues & TColumnValues.cvWidth) == 0 || FWidth == DefaultWidth())
      {
        num = 0;
      }
      else
      {
        num = 1;
      }

      bool result = num != 0;
      return result;
    }

    internal void SetButtonStyle(TColumnButtonStyle Value)
    {
      if (Value != FButtonStyle)
      {
        FButtonStyle = Value;
        Changed(AllItems: false);
      }
    }

    internal void SetExpanded(bool Value)
    {
      if (Value != FExpanded)
      {
        TCustomDBGrid grid = GetGrid();
        int num;
        // Records whether the grid's selected column is showing before the change, so the code
        // after the change can tell if this toggle hid it.
        if (!(grid?.Columns[grid.SelectedIndex].Showing ?? false))
        {
          num = 0;
        }
        else
        {
          num = 1;
        }

        bool flag = num != 0;
        FExpanded = Value;
        // AllItems is true because expanding or collapsing changes which sibling and child columns
        // show.
        Changed(AllItems: true);
        if (grid != null && flag && !grid.Columns[grid.SelectedIndex].Showing)
        {
          // The selected column disappeared from view, so the grid's current column is moved; the
          // direction comes from hj.Direction indexed by 1 when now expanded and 0 when collapsed.
          grid.MoveCol(grid.Col, hj.Direction[FExpanded ? 1 : 0]);
        }
      }
    }

    internal virtual void SetField(TField Value)
    {
      if (!object.Equals(FField, Value))
      {
        // Stops the grid being notified when the old field is freed before the binding is
        // replaced.
        if (FField != null && GetGrid() != null)
        {
          FField.RemoveFreeNotification(GetGrid());
        }

        // A field already being destroyed is not bound, so no dangling reference is cached.
        if (Value != null && (TComponentHelper.get_ComponentState(Value) & TComponentState.csDestroying) != 0)
        {
          Value = null;
        }

        FField = Value;
        if (Value != null)
        {
          if (GetGrid() != null)
          {
            FField.FreeNotification(GetGrid());
          }

          // Keeps FFieldName in step with the bound field's full path.
          FFieldName = Value.FullName;
        }

        // When IsStored is false, a binding change resets all defaults and a null field also
        // blanks the name.
        if (!IsStored)
        {
          if (Value == null)
          {
            FFieldName = "";
          }

          RestoreDefaults();
        }

        Changed(AllItems: false);
      }
    }

    internal void SetFieldName([In] string Value)
    {
      TCustomDBGrid grid = GetGrid();
      TField field = null;
      // Lookup is skipped while the grid is loading or has no dataset, leaving only the name so
      // that GetField can bind it later.
      if (grid != null && grid.DataLink.DataSet != null && (TComponentHelper.get_ComponentState(grid) & TComponentState.csLoading) == 0)
      {
        int? num = Value?.Length;
        if ((num.GetValueOrDefault() > 0) & (num != null))
        {
          field = grid.DataLink.DataSet.FindField(Value);
        }
      }

      FFieldName = Value;
      // If IsStored is false and this null result replaces a cached field, SetField blanks the
      // name stored on the line above.
      SetField(field);
      Changed(AllItems: false);
    }

    internal void SetFont(TFont Value)
    {
      // The font is copied into the column's own FFont rather than shared, and marked as
      // explicitly set.
      FFont.Assign(Value);
      FAssignedValues = FAssignedValues | TColumnValues.cvFont;
      Changed(AllItems: false);
    }

    internal void SetPickList(TStrings Value)
    {
      if (Value == null)
      {
        // A null value frees the list; any other value has its contents copied into the column's
        // own list, created on demand by the getter.
        FPickList.Free();
        FPickList = null;
      }
      else
      {
        PickList.Assign(Value);
      }
    }

    internal void SetPopupMenu(TPopupMenu Value)
    {
      FPopupMenu = Value;
      // Registers with the owning grid so it is notified when the menu is freed.
      Value?.FreeNotification(GetGrid());
    }

    internal void SetTitle(TColumnTitle Value)
    {
      // Copies the title's settings into the existing owned title instead of replacing the object.
      FTitle.Assign(Value);
    }

    internal void SetVisible(bool Value)
    {
      if (Value != FVisible)
      {
        FVisible = Value;
        // AllItems is true because hiding a column also hides its descendants.
        Changed(AllItems: true);
      }
    }

    internal bool GetExpandable()
    {
      TField field = Field;
      bool result = false;
      if (field != null)
      {
        TFieldType dataType = field.DataType;
        // Relies on the enum order: only types from ftADT to ftArray inclusive, the structured
        // field types, can be expanded into child columns.
        result = dataType >= TFieldType.ftADT && dataType <= TFieldType.ftArray;
      }

      return result;
    }

    protected internal TCustomDBGrid GetGrid()
    {
      TCustomDBGrid result;
      // Returns a grid only when the column belongs to a grid's column collection; a loose
      // collection yields null.
      if (Collection != null && Collection is TDBGridColumns)
      {
        result = ((TDBGridColumns)Collection).Grid;
      }
      else
      {
        result = null;
      }

      return result;
    }

    protected internal override string GetDisplayName()
    {
      string text = FFieldName;
      // With no field name, falls back to the inherited display name.
      if ((text?.Length ?? 0) == 0)
      {
        text = base.GetDisplayName();
      }

      return text;
    }

    protected internal void RefreshDefaultFont()
    {
      // Only an unassigned font follows the default; OnChange is detached so the refresh runs no
      // change handler, and the finally restores it even if Assign throws.
      if ((FAssignedValues & TColumnValues.cvFont) == 0)
      {
        TNotifyEvent onChange = FFont.get_OnChange();
        FFont.set_OnChange(null);
        try
        {
          FFont.Assign(DefaultFont());
        }
        finally
        {
          FFont.set_OnChange(onChange);
        }
      }
    }

    protected internal override void SetIndex(int Value)
    {
      int index = Index;
      TCustomDBGrid grid = GetGrid();
      // When IsStored is true, the column moves together with the block of child columns that
      // directly follow it, inside one layout bracket.
      if (IsStored)
      {
        grid.BeginLayout();
        try
        {
          int num = index + 1;
          int count = Collection.Count;
          // num stops past the last following column whose parent is this column, then is stepped
          // back to point at that last child.
          while (num < count && object.Equals((Collection[num] as TColumn).ParentColumn, this))
          {
            num++;
          }

          num--;
          // Moving towards the front and towards the back take separate paths, with base.SetIndex
          // run before or after the child moves.
          if (index > Value)
          {
            if (num > index)
            {
              do
              {
                Collection[num].Index = Value;
                index++;
              } while (num > index);
            }
            base.SetIndex(Value);
            return;
          }

          base.SetIndex(Value);
          if (num > index)
          {
            do
            {
              Collection[index].Index = Value;
              num--;
            }
            while (num > index);
          }

          return;
        }
        finally
        {
          grid.EndLayout();
        }
      }

      // When IsStored is false and the grid's data link is active, the move is mirrored in the
      // dataset: this field takes the index of the field under the column at the same depth at the
      // target position.
      if (grid?.DataLink.Active == true && grid.AcquireLayoutLock())
      {
        try
        {
          // Depth() matches the target at the same nesting level, so a child column is lined up
          // with a sibling rather than a top-level column.
          TColumn tColumn = grid.ColumnAtDepth(grid.Columns[Value], Depth());
          if (tColumn != null)
          {
            TField field = tColumn.Field;
            if (field != null)
            {
              Field.Index = field.Index;
            }
          }
        }
        finally
        {
          grid.EndLayout();
        }
      }

      base.SetIndex(Value);
    }

    /// <summary>
    /// AllItems true reports a change affecting the whole collection; false reports a change to
    /// this column only.
    /// </summary>
    protected internal void Changed(bool AllItems)
    {
      base.Changed(AllItems);
    }

    /// <summary>
    /// Virtual factory so a subclass can supply its own title type, bound to this column.
    /// </summary>
    protected internal virtual TColumnTitle CreateTitle()
    {
      TColumnTitle result = new TColumnTitle(this);
      return result;
    }

    protected internal bool IsStored
    {
      get
      {
        bool fStored = FStored;
        return fStored;
      }
      set
      {
        FStored = value;
      }
    }

    static TColumn()
    {
      // Forces the DBGrids type's static initializer to run before this class is used.
      RuntimeHelpers.RunClassConstructor(typeof(DBGrids).TypeHandle);
    }
  }
}
