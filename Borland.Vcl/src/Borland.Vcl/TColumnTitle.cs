/*
 * Holds a grid column's title settings, namely caption, font, color and alignment. Each one is
 * either set explicitly or computed from a default when read. Whether a value is explicit is kept
 * as a bit in the owning column's FAssignedValues, not in this object. The getters test that bit
 * and otherwise fall back to DefaultCaption, DefaultFont, DefaultColor or DefaultAlignment, and
 * the stored_ methods report which values need persisting. FFont lives as long as the title, and
 * its OnChange handler marks the font explicit, so the constructor, GetFont and RefreshDefaultFont
 * all sync it to the default without that handler attached.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.DBGrids")]
    public partial class TColumnTitle
        : MarshalByRefObject
        , IDisposable
        , IPersistentImpl
    {
        /// <summary>
        /// The owning column. It holds the assigned-value flags and supplies the grid, field and
        /// font that the defaults are taken from.
        /// </summary>
        internal TColumn FColumn;

        /// <summary>
        /// The explicit caption. It is used only while the column's caption flag is set.
        /// </summary>
        internal string FCaption;

        /// <summary>
        /// Persistent font object. Its contents follow DefaultFont until the font is flagged as
        /// explicit.
        /// </summary>
        internal TFont FFont;

        internal TColor FColor;

        internal TAlignment FAlignment;


        protected internal bool Disposed_;

        /// <summary>
        /// OnChange handler for FFont. Any change that reaches it sets a fixed bit in the column's
        /// flags and notifies the column.
        /// </summary>
        internal void FontChanged(object Sender)
        {
            unchecked
            {
                FColumn.FAssignedValues = (TColumnValues)((ushort)FColumn.FAssignedValues | 256);
                FColumn.Changed(true);
            }
        }

        /// <summary>
        /// Returns FAlignment only when the alignment is flagged as explicit. Otherwise it returns
        /// DefaultAlignment.
        /// </summary>
        internal TAlignment GetAlignment()
        {
            TAlignment result;
            if ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) != 0)
                result = FAlignment;
            else result = DefaultAlignment();
            return result;
        }

        /// <summary>
        /// Returns FColor only when the color is flagged as explicit. Otherwise it returns the
        /// grid's fixed color, through DefaultColor.
        /// </summary>
        internal TColor GetColor()
        {
            TColor result;
            if ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleColor) != 0)
                result = FColor;
            else result = DefaultColor();
            return result;
        }

        /// <summary>
        /// Returns FCaption only when the caption is flagged as explicit. Otherwise it returns the
        /// field's display name or the field name.
        /// </summary>
        internal string GetCaption()
        {
            string result;
            if ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleCaption) != 0)
                result = FCaption;
            else result = DefaultCaption();
            return result;
        }

        /// <summary>
        /// When the font is not explicit, it brings FFont into line with the current default before
        /// returning it, so callers see the grid's current title font.
        /// </summary>
        internal TFont GetFont()
        {
            TFont result;
            if ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleFont) == 0)
            {
                {
                    TFont LDefFont;
                    LDefFont = DefaultFont();
                    // Copies only when the handle or the color differs, which avoids a needless
                    // Assign when FFont already matches.
                    if (((IntPtr)FFont.Handle != (IntPtr)LDefFont.Handle) || (int)FFont.Color != (int)LDefFont.Color)
                    {
                        TNotifyEvent LOldOnChange;
                        LOldOnChange = FFont.OnChange;
                        // Detached during the copy so that the resync does not reach FontChanged
                        // and mark the font explicit.
                        FFont.OnChange = null;
                        FFont.Assign(DefaultFont());
                        FFont.OnChange = LOldOnChange;
                    }
                }
            }
            result = FFont;
            return result;
        }

        /// <summary>
        /// True only when the alignment is flagged and differs from the default. A flagged value
        /// that equals taLeftJustify is not stored.
        /// </summary>
        internal bool IsAlignmentStored()
        {
            bool result;
            result = ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) != 0)
                     && FAlignment != DefaultAlignment();
            return result;
        }

        /// <summary>
        /// True only when the color is flagged and differs from DefaultColor.
        /// </summary>
        internal bool IsColorStored()
        {
            bool result;
            result = ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleColor) != 0) && FColor != DefaultColor();
            return result;
        }

        /// <summary>
        /// Unlike the other properties, the font is stored whenever it is flagged, with no
        /// comparison to the default.
        /// </summary>
        internal bool IsFontStored()
        {
            bool result;
            result = ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleFont) != 0);
            return result;
        }

        /// <summary>
        /// True only when the caption is flagged and its text differs from DefaultCaption.
        /// </summary>
        internal bool IsCaptionStored()
        {
            bool result;
            result = ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleCaption) != 0)
                     && String.Compare(FCaption, DefaultCaption()) != 0;
            return result;
        }

        /// <summary>
        /// Copies Value into the existing FFont instead of replacing it, so the OnChange hook stays
        /// in place and fires FontChanged.
        /// </summary>
        internal void SetFont(TFont Value)
        {
            FFont.Assign(Value);
        }

        /// <summary>
        /// Resyncs a non-explicit font to the default. The handler is restored in finally even if
        /// Assign throws.
        /// </summary>
        protected internal void RefreshDefaultFont()
        {
            unchecked
            {
                if ((int)(FColumn.FAssignedValues & TColumnValues.cvTitleFont) == 0)
                {
                    TNotifyEvent LOldOnChange;
                    LOldOnChange = FFont.OnChange;
                    FFont.OnChange = null;
                    try
                    {
                        FFont.Assign(DefaultFont());
                    }
                    finally
                    {
                        FFont.OnChange = LOldOnChange;
                    }
                }
            }
        }


        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaClass : TClass
        {
            public static TColumnTitle.MetaClass Instance;

            /// <summary>
            /// Builds a title bound to the given column.
            /// </summary>
            public virtual object CreateInstance(TColumn Column)
            {
                TColumnTitle result = new TColumnTitle(Column);
                return result;
            }

            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TColumnTitle).TypeHandle;
            }

            /// <summary>
            /// Creates the shared Instance and makes sure TColumnTitle's static setup has run.
            /// </summary>
            static MetaClass()
            {
                Instance = new TColumnTitle.MetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TColumnTitle).TypeHandle);
            }
        }


        static TColumnTitle()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
        }
        public TColumnTitle(TColumn Column)
        {
            unchecked
            {
                TPersistentHelper.Create(this);
                FColumn = Column;
                FFont = new TFont();
                // The default font is copied before OnChange is hooked, so this first Assign does
                // not mark the font explicit.
                FFont.Assign(DefaultFont());
                FFont.OnChange = new TNotifyEvent(FontChanged);
            }
        }

        /// <summary>
        /// Frees the font once and then marks the title as disposed.
        /// </summary>
        public virtual void Dispose()
        {
            unchecked
            {
                if (!Disposed_)
                {
                    {
                        object TempObj;
                        TempObj = FFont;
                        Borland.Vcl.Units.SysUtils.FreeAndNil(ref TempObj);
                        FFont = TempObj as TFont;
                    }
                    Disposed_ = true;
                }
            }
        }
        /// <summary>
        /// From another title, only the values that the source has flagged as explicit are copied,
        /// through this title's property setters. Any other source goes to the shared persistent
        /// Assign.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            unchecked
            {
                if (Source is TColumnTitle)
                {
                    if ((int)((Source as TColumnTitle).FColumn.FAssignedValues & TColumnValues.cvTitleAlignment) != 0)
                        Alignment = (Source as TColumnTitle).Alignment;
                    if ((int)((Source as TColumnTitle).FColumn.FAssignedValues & TColumnValues.cvTitleColor) != 0)
                        Color = (Source as TColumnTitle).Color;
                    if ((int)((Source as TColumnTitle).FColumn.FAssignedValues & TColumnValues.cvTitleCaption) != 0)
                        Caption = (Source as TColumnTitle).Caption;
                    if ((int)((Source as TColumnTitle).FColumn.FAssignedValues & TColumnValues.cvTitleFont) != 0)
                        Font = (Source as TColumnTitle).Font;
                }
                else
                    TPersistentHelper.Assign(this, Source);
            }
        }

        public TAlignment DefaultAlignment()
        {
            TAlignment result;
            result = TAlignment.taLeftJustify;
            return result;
        }

        /// <summary>
        /// Uses the grid's FixedColor while the column belongs to a grid, and a fixed fallback
        /// color constant otherwise.
        /// </summary>
        public TColor DefaultColor()
        {
            unchecked
            {
                TColor result;
                TCustomDBGrid LGrid;
                LGrid = FColumn.GetGrid();
                if (LGrid != null)
                    result = LGrid.FixedColor;
                else result = (TColor)(-16777201 + 0);
                return result;
            }
        }

        /// <summary>
        /// Uses the grid's TitleFont while the column belongs to a grid, and the column's own font
        /// otherwise.
        /// </summary>
        public TFont DefaultFont()
        {
            TFont result;
            TCustomDBGrid LGrid;
            LGrid = FColumn.GetGrid();
            if (LGrid != null)
                result = LGrid.TitleFont;
            else result = FColumn.Font;
            return result;
        }

        /// <summary>
        /// Uses the bound field's DisplayName when a field is present, and falls back to the
        /// column's FieldName.
        /// </summary>
        public string DefaultCaption()
        {
            string result;
            TField LField;
            LField = FColumn.Field;
            if (LField != null)
                result = LField.DisplayName;
            else result = FColumn.FieldName;
            return result;
        }

        /// <summary>
        /// Turns the title's explicit values back into defaults and notifies the column. The
        /// refresh argument is true only if the font had been explicit.
        /// </summary>
        public virtual void RestoreDefaults()
        {
            unchecked
            {
                bool LRefreshFont;
                // Read before the flags are cleared, because afterwards the font bit would always
                // read as unset.
                LRefreshFont = (int)(FColumn.FAssignedValues & TColumnValues.cvTitleFont) != 0;
                // The mask clears several flag bits in one step and leaves the column's other
                // flags unchanged.
                FColumn.FAssignedValues = (TColumnValues)((ushort)FColumn.FAssignedValues & ~480);
                FCaption = "";
                // Runs after the flags are cleared, so RefreshDefaultFont sees the font as
                // non-explicit and reloads the default.
                RefreshDefaultFont();
                FColumn.Changed(LRefreshFont);
            }
        }

        [Browsable(false)]
        public TColumn Column
        {
            get
            {
                TColumn result;
                result = FColumn;
                return result;
            }
        }

        public TAlignment Alignment
        {
            get
            {
                TAlignment result;
                result = GetAlignment();
                return result;
            }

            set
            {
                SetAlignment(value);
            }
        }

        /// <summary>
        /// Tells streaming whether Alignment needs to be written.
        /// </summary>
        public bool stored_Alignment()
        {
            bool result;
            result = IsAlignmentStored();
            return result;
        }

        public string Caption
        {
            get
            {
                string result;
                result = GetCaption();
                return result;
            }

            set
            {
                SetCaption(value);
            }
        }

        public bool stored_Caption()
        {
            bool result;
            result = IsCaptionStored();
            return result;
        }

        public TColor Color
        {
            get
            {
                TColor result;
                result = GetColor();
                return result;
            }

            set
            {
                SetColor(value);
            }
        }

        public bool stored_Color()
        {
            bool result;
            result = IsColorStored();
            return result;
        }

        public TFont Font
        {
            get
            {
                TFont result;
                result = GetFont();
                return result;
            }

            set
            {
                SetFont(value);
            }
        }

        public bool stored_Font()
        {
            bool result;
            result = IsFontStored();
            return result;
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        /// <summary>
        /// Each explicit IPersistentImpl member forwards to a virtual method, so subclasses can
        /// override the behaviour that these interface calls reach.
        /// </summary>
        void IPersistentImpl.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }

        void IPersistentImpl.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentImpl.GetOwner()
        {
            return this.GetOwner();
        }

        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// The members from here on forward to TObjectHelper and give the class the common object
        /// and class-reference operations.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4u)]
        public static string ClassName(TColumnTitle.MetaClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(TColumnTitle.MetaClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(TColumnTitle.MetaClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static Type ClassInfo(TColumnTitle.MetaClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(TColumnTitle.MetaClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TColumnTitle.MetaClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(TColumnTitle.MetaClass Self, System.Reflection.MemberInfo ACode)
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
    }
}
