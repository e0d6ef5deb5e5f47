/*
 * Declares a data-aware grid control whose properties, accessor methods and events forward to
 * TCustomDBGrid. Apart from stored_Columns, each one reads or writes the same member on the base
 * class. Each member is redeclared with `new` so it carries the designer attributes set here. The
 * type's static constructor forces the class constructor of Borland.Vcl.Units.DBGrids to run
 * first. A nested class, yp, holds one shared instance of itself and builds new grids for a given
 * owner. The event members come as synchronized getter, setter and add/remove groups that lock on
 * the grid instance before they delegate.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Vcl;

    /// <summary>
    /// Adds no state of its own. The unit-name attribute ties the class to the DBGrids unit. Every
    /// member hides a base member with `new`, so code that holds a TCustomDBGrid reference reaches
    /// the base members directly and skips these attributes and locks.
    /// </summary>
    [Borland.Delphi.TUnitName("Borland.Vcl.DBGrids")]
    public class TDBGrid : TCustomDBGrid {
        /// <summary>
        /// Runs once, before the first use of TDBGrid. It makes sure the static setup of
        /// Borland.Vcl.Units.DBGrids has finished before any grid instance or static member of this
        /// class is touched.
        /// </summary>
        static TDBGrid() {
            // RunClassConstructor does nothing if that class constructor has already run. Calling
            // it here is therefore harmless, even when another path has started the unit first.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
        }
        /// <summary>
        /// Adds no logic of its own. The owner component goes unchanged to the base constructor,
        /// which decides what owning the grid means.
        /// </summary>
        public TDBGrid(Component AOwner) : base(AOwner) {
        }
        /// <summary>
        /// Holds the type information that ties TDBGrid to its base class and knows how to
        /// construct a TDBGrid. The attributes keep it out of COM exposure and mark it as not
        /// CLS-compliant.
        /// </summary>
        [CLSCompliantAttribute(false), ComVisibleAttribute(false)]
        public class yp : TCustomDBGrid.yq {
            /// <summary>
            /// The single shared instance. yp's static constructor creates it, so any read of this
            /// field from outside yp also triggers that setup.
            /// </summary>
            public static TDBGrid.yp blw;

            /// <summary>
            /// Sets the two inherited fields that describe the class. The type handle identifies
            /// TDBGrid as the instance type, and blx from TCustomDBGrid.yq is recorded as the
            /// parent entry.
            /// </summary>
            public yp() {
                FInstanceTypeHandle = typeof(TDBGrid).TypeHandle;
                // Reading TCustomDBGrid.yq.blx can run yq's own static constructor first. The
                // parent entry is therefore in place before this one is finished.
                FClassParent = TCustomDBGrid.yq.blx;
            }

            /// <summary>
            /// Order matters here. blw is assigned before TDBGrid's class constructor is run, so
            /// blw is already non-null when that constructor, and the DBGrids unit setup it
            /// triggers, are running.
            /// </summary>
            static yp() {
                blw = new TDBGrid.yp();
                // Running TDBGrid's class constructor at this point pulls in
                // Borland.Vcl.Units.DBGrids as well, through the chain set up in TDBGrid's own
                // static constructor.
                RuntimeHelpers.RunClassConstructor(typeof(TDBGrid).TypeHandle);
            }

            /// <summary>
            /// Creates a new grid owned by AOwner and returns it typed as object. The caller must
            /// cast the result back to TDBGrid. The owner is passed on without any check, so a null
            /// owner reaches the base constructor as it is.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Component AOwner) {
                object d = new TDBGrid(AOwner);
                return d;
            }
        }

        /// <summary>
        /// Hidden from the property browser. It hands out the base canvas itself rather than a
        /// wrapper, so any drawing done through it acts on the grid's real canvas.
        /// </summary>
        [BrowsableAttribute(false)]
        public new TCanvas Canvas {
            get {
                TCanvas d = base.Canvas;
                return d;
            }
        }

        /// <summary>
        /// Read-only and hidden from the property browser. The bookmark list comes from the base
        /// class, so changes made through it change the grid's selection directly.
        /// </summary>
        [BrowsableAttribute(false)]
        public new TBookmarkList SelectedRows {
            get {
                TBookmarkList d = base.SelectedRows;
                return d;
            }
        }

        /// <summary>
        /// Shown in the property browser with a declared default of zero. Both accessors go
        /// straight to the base Align, with no check or conversion on the way.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new TAlign Align {
            get {
                TAlign d = base.Align;
                return d;
            }
            set {
                base.Align = value;
            }
        }

        /// <summary>
        /// Anchors is exposed as a plain method pair, not a C# property. The SpecialName flag marks
        /// these methods the way the runtime marks property accessors.
        /// </summary>
        [SpecialName]
        public new TAnchors get_Anchors() {
            TAnchors d = base.Anchors;
            return d;
        }

        /// <summary>
        /// Passes the value on unchanged. Any checking or relayout after anchors change happens
        /// only in the base setter.
        /// </summary>
        [SpecialName]
        public new void set_Anchors(TAnchors Value) {
            base.Anchors = Value;
        }

        /// <summary>
        /// Returns whatever the base class decides about storing Anchors. The same get/set/stored
        /// pattern repeats below for BiDiMode, Color, Ctl3D, Enabled, Font, ShowHint and Visible.
        /// </summary>
        public new bool stored_Anchors() {
            bool d = base.stored_Anchors();
            return d;
        }

        /// <summary>
        /// Returns the base BiDiMode. This getter, like the other non-event accessor methods, has
        /// no Synchronized attribute and takes no lock.
        /// </summary>
        [SpecialName]
        public new TBiDiMode get_BiDiMode() {
            TBiDiMode d = base.BiDiMode;
            return d;
        }

        /// <summary>
        /// Writes straight through to the base BiDiMode. No ParentBiDiMode handling happens at this
        /// layer.
        /// </summary>
        [SpecialName]
        public new void set_BiDiMode(TBiDiMode Value) {
            base.BiDiMode = Value;
        }

        /// <summary>
        /// The answer comes entirely from the base stored_BiDiMode, so it tracks whatever
        /// ParentBiDiMode logic the base class applies.
        /// </summary>
        public new bool stored_BiDiMode() {
            bool d = base.stored_BiDiMode();
            return d;
        }

        /// <summary>
        /// Shown in the browser with a declared default of 1. A value equal to the declared default
        /// may be left out when properties are persisted, so changing the number changes which
        /// border styles are written out.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)1)]
        public new TBorderStyle BorderStyle {
            get {
                TBorderStyle d = base.BorderStyle;
                return d;
            }
            set {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// Returns the base Color unchanged. The paired setter and stored_Color below follow the
        /// same pattern as Anchors.
        /// </summary>
        [SpecialName]
        public new TColor get_Color() {
            TColor d = base.Color;
            return d;
        }

        /// <summary>
        /// Passes the colour on unchanged.
        /// </summary>
        [SpecialName]
        public new void set_Color(TColor Value) {
            base.Color = Value;
        }

        /// <summary>
        /// Defers to the base stored_Color, so whether Color is persisted depends only on the base
        /// class.
        /// </summary>
        public new bool stored_Color() {
            bool d = base.stored_Color();
            return d;
        }

        /// <summary>
        /// Returns the base column collection itself. Edits made through it change the grid's
        /// columns.
        /// </summary>
        [SpecialName]
        public new TDBGridColumns get_Columns() {
            TDBGridColumns d = base.Columns;
            return d;
        }

        /// <summary>
        /// Passes the collection to the base setter. How the columns are copied or replaced is
        /// decided there, not here.
        /// </summary>
        [SpecialName]
        public new void set_Columns(TDBGridColumns Value) {
            base.Columns = Value;
        }

        /// <summary>
        /// Unlike every other stored_ method here, this one does not call the base class. It
        /// returns false for any grid state.
        /// </summary>
        public new bool stored_Columns() {
            bool d = false;
            return d;
        }

        /// <summary>
        /// Shown in the browser. The get and set both act on the base Constraints object.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TSizeConstraints Constraints {
            get {
                TSizeConstraints d = base.Constraints;
                return d;
            }
            // The In marshaling attribute on the setter's value parameter changes nothing for
            // ordinary managed calls.
            [param: In]
            set {
                base.Constraints = value;
            }
        }

        /// <summary>
        /// Returns the base Ctl3D flag. It forms a group with set_Ctl3D and stored_Ctl3D, like the
        /// other accessor triples.
        /// </summary>
        [SpecialName]
        public new bool get_Ctl3D() {
            bool d = base.Ctl3D;
            return d;
        }

        /// <summary>
        /// Writes the flag through to the base class, which handles any repaint or ParentCtl3D
        /// effects.
        /// </summary>
        [SpecialName]
        public new void set_Ctl3D(bool Value) {
            base.Ctl3D = Value;
        }

        /// <summary>
        /// Defers to the base stored_Ctl3D.
        /// </summary>
        public new bool stored_Ctl3D() {
            bool d = base.stored_Ctl3D();
            return d;
        }

        /// <summary>
        /// Shown in the browser with no default. Assigning a data source, or null, goes unchanged
        /// to the base DataSource.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TDataSource DataSource {
            get {
                TDataSource d = base.DataSource;
                return d;
            }
            set {
                base.DataSource = value;
            }
        }

        /// <summary>
        /// Declared default of -1 on a bool property. The number is passed to the attribute as it
        /// stands.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new bool DefaultDrawing {
            get {
                bool d = base.DefaultDrawing;
                return d;
            }
            set {
                base.DefaultDrawing = value;
            }
        }

        /// <summary>
        /// Both accessors forward to the base DragCursor. The declared default, -12, is only
        /// attribute data and has no effect at run time.
        /// </summary>
        [DefaultValueAttribute((short)(-12)), BrowsableAttribute(true)]
        public new TCursor DragCursor {
            get {
                TCursor d = base.DragCursor;
                return d;
            }
            set {
                base.DragCursor = value;
            }
        }

        /// <summary>
        /// Forwards DragKind both ways. The declared default is zero.
        /// </summary>
        [DefaultValueAttribute((short)0), BrowsableAttribute(true)]
        public new TDragKind DragKind {
            get {
                TDragKind d = base.DragKind;
                return d;
            }
            set {
                base.DragKind = value;
            }
        }

        /// <summary>
        /// Forwards DragMode both ways. The declared default is zero.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new TDragMode DragMode {
            get {
                TDragMode d = base.DragMode;
                return d;
            }
            set {
                base.DragMode = value;
            }
        }

        /// <summary>
        /// Returns the base Enabled flag. It is paired with set_Enabled and stored_Enabled.
        /// </summary>
        [SpecialName]
        public new bool get_Enabled() {
            bool d = base.Enabled;
            return d;
        }

        /// <summary>
        /// Passes the flag to the base class.
        /// </summary>
        [SpecialName]
        public new void set_Enabled(bool Value) {
            base.Enabled = Value;
        }

        /// <summary>
        /// Defers to the base stored_Enabled.
        /// </summary>
        public new bool stored_Enabled() {
            bool d = base.stored_Enabled();
            return d;
        }

        /// <summary>
        /// Declares a numeric default for FixedColor. Both accessors read and write the base value
        /// without changing it.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute(-16777201)]
        public new TColor FixedColor {
            get {
                TColor d = base.FixedColor;
                return d;
            }
            set {
                base.FixedColor = value;
            }
        }

        /// <summary>
        /// Returns the base Font object itself, so changing its members changes the grid's font in
        /// place.
        /// </summary>
        [SpecialName]
        public new TFont get_Font() {
            TFont d = base.Font;
            return d;
        }

        /// <summary>
        /// Hands the font to the base setter, which decides whether it is assigned or copied.
        /// </summary>
        [SpecialName]
        public new void set_Font(TFont Value) {
            base.Font = Value;
        }

        /// <summary>
        /// Defers to the base stored_Font.
        /// </summary>
        public new bool stored_Font() {
            bool d = base.stored_Font();
            return d;
        }

        /// <summary>
        /// Forwards ImeMode both ways, with a declared default of 3.
        /// </summary>
        [DefaultValueAttribute((short)3), BrowsableAttribute(true)]
        public new TImeMode ImeMode {
            get {
                TImeMode d = base.ImeMode;
                return d;
            }
            set {
                base.ImeMode = value;
            }
        }

        /// <summary>
        /// The TImeName attribute is placed on the property, its getter's return value and its
        /// setter's parameter. The value itself is passed through unchanged.
        /// </summary>
        [TImeName, BrowsableAttribute(true)]
        public new string ImeName {
            [return: TImeName]
            get {
                string d = base.ImeName;
                return d;
            }
            [param: TImeName]
            set {
                base.ImeName = value;
            }
        }

        /// <summary>
        /// Declares 3325 as the default for the options set. Both accessors pass the value through
        /// as is.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)3325)]
        public new TDBGridOptions Options {
            get {
                TDBGridOptions d = base.Options;
                return d;
            }
            set {
                base.Options = value;
            }
        }

        /// <summary>
        /// Each of the Parent* flags below forwards to the base member of the same name and
        /// declares its own default.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new bool ParentBiDiMode {
            get {
                bool d = base.ParentBiDiMode;
                return d;
            }
            set {
                base.ParentBiDiMode = value;
            }
        }

        /// <summary>
        /// Unlike the other Parent* flags, ParentColor declares a default of zero.
        /// </summary>
        [DefaultValueAttribute((short)0), BrowsableAttribute(true)]
        public new bool ParentColor {
            get {
                bool d = base.ParentColor;
                return d;
            }
            set {
                base.ParentColor = value;
            }
        }

        /// <summary>
        /// Forwards ParentCtl3D both ways.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)(-1))]
        public new bool ParentCtl3D {
            get {
                bool d = base.ParentCtl3D;
                return d;
            }
            set {
                base.ParentCtl3D = value;
            }
        }

        /// <summary>
        /// Forwards ParentFont both ways.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new bool ParentFont {
            get {
                bool d = base.ParentFont;
                return d;
            }
            set {
                base.ParentFont = value;
            }
        }

        /// <summary>
        /// Forwards ParentShowHint both ways.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)(-1))]
        public new bool ParentShowHint {
            get {
                bool d = base.ParentShowHint;
                return d;
            }
            set {
                base.ParentShowHint = value;
            }
        }

        /// <summary>
        /// Shown in the browser with no default. Setting null passes null to the base class.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TPopupMenu PopupMenu {
            get {
                TPopupMenu d = base.PopupMenu;
                return d;
            }
            set {
                base.PopupMenu = value;
            }
        }

        /// <summary>
        /// Forwards ReadOnly with a declared default of zero. Any edit blocking happens in the base
        /// class.
        /// </summary>
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public new bool ReadOnly {
            get {
                bool d = base.ReadOnly;
                return d;
            }
            set {
                base.ReadOnly = value;
            }
        }

        /// <summary>
        /// Returns the base ShowHint flag, paired with set_ShowHint and stored_ShowHint.
        /// </summary>
        [SpecialName]
        public new bool get_ShowHint() {
            bool d = base.ShowHint;
            return d;
        }

        /// <summary>
        /// Passes the flag on.
        /// </summary>
        [SpecialName]
        public new void set_ShowHint(bool Value) {
            base.ShowHint = Value;
        }

        /// <summary>
        /// Defers to the base stored_ShowHint.
        /// </summary>
        public new bool stored_ShowHint() {
            bool d = base.stored_ShowHint();
            return d;
        }

        /// <summary>
        /// Forwards the tab order both ways, with a declared default of -1.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new TTabOrder TabOrder {
            get {
                TTabOrder d = base.TabOrder;
                return d;
            }
            set {
                base.TabOrder = value;
            }
        }

        /// <summary>
        /// Forwards TabStop both ways.
        /// </summary>
        [DefaultValueAttribute((short)(-1)), BrowsableAttribute(true)]
        public new bool TabStop {
            get {
                bool d = base.TabStop;
                return d;
            }
            set {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// Returns and sets the base title font. The getter hands out the live font object.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TFont TitleFont {
            get {
                TFont d = base.TitleFont;
                return d;
            }
            set {
                base.TitleFont = value;
            }
        }

        /// <summary>
        /// Returns the base Visible flag. It is the last of the get/set/stored groups.
        /// </summary>
        [SpecialName]
        public new bool get_Visible() {
            bool d = base.Visible;
            return d;
        }

        /// <summary>
        /// Passes the flag on, so showing or hiding happens in the base setter.
        /// </summary>
        [SpecialName]
        public new void set_Visible(bool Value) {
            base.Visible = Value;
        }

        /// <summary>
        /// Defers to the base stored_Visible.
        /// </summary>
        public new bool stored_Visible() {
            bool d = base.stored_Visible();
            return d;
        }

        /// <summary>
        /// Synchronized on an instance method locks on the grid object. Handler reads and writes
        /// for OnCellClick therefore do not interleave with other synchronized members of the same
        /// grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDBGridClickEvent get_OnCellClick() {
            TDBGridClickEvent d = base.get_OnCellClick();
            return d;
        }

        /// <summary>
        /// Replaces the cell-click handler through the base setter while holding the instance lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnCellClick(TDBGridClickEvent Value) {
            base.set_OnCellClick(Value);
        }

        /// <summary>
        /// The add and remove accessors take the same instance lock as the getter and setter above.
        /// A handler added while another thread calls set_OnCellClick runs strictly before or after
        /// it.
        /// </summary>
        public new event TDBGridClickEvent OnCellClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnCellClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnCellClick -= value;
            }
        }

        /// <summary>
        /// This is the same locked forwarding pattern, applied to the column-enter handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnColEnter() {
            TNotifyEvent d = base.get_OnColEnter();
            return d;
        }

        /// <summary>
        /// Sets the column-enter handler through the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnColEnter(TNotifyEvent Value) {
            base.set_OnColEnter(Value);
        }

        /// <summary>
        /// Combines or removes handlers on the base OnColEnter event under the instance lock.
        /// </summary>
        public new event TNotifyEvent OnColEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnColEnter += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnColEnter -= value;
            }
        }

        /// <summary>
        /// Reads the column-exit handler under the lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnColExit() {
            TNotifyEvent d = base.get_OnColExit();
            return d;
        }

        /// <summary>
        /// Sets the column-exit handler through the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnColExit(TNotifyEvent Value) {
            base.set_OnColExit(Value);
        }

        /// <summary>
        /// Adds and removes column-exit handlers under the lock.
        /// </summary>
        public new event TNotifyEvent OnColExit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnColExit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnColExit -= value;
            }
        }

        /// <summary>
        /// Reads the handler that receives column moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMovedEvent get_OnColumnMoved() {
            TMovedEvent d = base.get_OnColumnMoved();
            return d;
        }

        /// <summary>
        /// Sets the column-moved handler through the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnColumnMoved(TMovedEvent Value) {
            base.set_OnColumnMoved(Value);
        }

        /// <summary>
        /// Adds and removes column-moved handlers under the lock.
        /// </summary>
        public new event TMovedEvent OnColumnMoved {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnColumnMoved += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnColumnMoved -= value;
            }
        }

        /// <summary>
        /// Reads the data-cell drawing handler. Whether it is called depends on the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDrawDataCellEvent get_OnDrawDataCell() {
            TDrawDataCellEvent d = base.get_OnDrawDataCell();
            return d;
        }

        /// <summary>
        /// Sets the data-cell drawing handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDrawDataCell(TDrawDataCellEvent Value) {
            base.set_OnDrawDataCell(Value);
        }

        /// <summary>
        /// Adds and removes data-cell drawing handlers.
        /// </summary>
        public new event TDrawDataCellEvent OnDrawDataCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDrawDataCell += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDrawDataCell -= value;
            }
        }

        /// <summary>
        /// Reads the column-cell drawing handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDrawColumnCellEvent get_OnDrawColumnCell() {
            TDrawColumnCellEvent d = base.get_OnDrawColumnCell();
            return d;
        }

        /// <summary>
        /// Sets the column-cell drawing handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDrawColumnCell(TDrawColumnCellEvent Value) {
            base.set_OnDrawColumnCell(Value);
        }

        /// <summary>
        /// Adds and removes column-cell drawing handlers under the lock.
        /// </summary>
        public new event TDrawColumnCellEvent OnDrawColumnCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDrawColumnCell += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDrawColumnCell -= value;
            }
        }

        /// <summary>
        /// Reads the double-click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDblClick() {
            TNotifyEvent d = base.get_OnDblClick();
            return d;
        }

        /// <summary>
        /// Sets the double-click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(TNotifyEvent Value) {
            base.set_OnDblClick(Value);
        }

        /// <summary>
        /// Adds and removes double-click handlers.
        /// </summary>
        public new event TNotifyEvent OnDblClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDblClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDblClick -= value;
            }
        }

        /// <summary>
        /// Reads the drag-drop handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragDropEvent get_OnDragDrop() {
            TDragDropEvent d = base.get_OnDragDrop();
            return d;
        }

        /// <summary>
        /// Sets the drag-drop handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(TDragDropEvent Value) {
            base.set_OnDragDrop(Value);
        }

        /// <summary>
        /// Adds and removes drag-drop handlers.
        /// </summary>
        public new event TDragDropEvent OnDragDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDragDrop += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDragDrop -= value;
            }
        }

        /// <summary>
        /// Reads the drag-over handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDragOverEvent get_OnDragOver() {
            TDragOverEvent d = base.get_OnDragOver();
            return d;
        }

        /// <summary>
        /// Sets the drag-over handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(TDragOverEvent Value) {
            base.set_OnDragOver(Value);
        }

        /// <summary>
        /// Adds and removes drag-over handlers.
        /// </summary>
        public new event TDragOverEvent OnDragOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDragOver += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDragOver -= value;
            }
        }

        /// <summary>
        /// Reads the edit-button click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnEditButtonClick() {
            TNotifyEvent d = base.get_OnEditButtonClick();
            return d;
        }

        /// <summary>
        /// Sets the edit-button click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEditButtonClick(TNotifyEvent Value) {
            base.set_OnEditButtonClick(Value);
        }

        /// <summary>
        /// Adds and removes edit-button click handlers.
        /// </summary>
        public new event TNotifyEvent OnEditButtonClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEditButtonClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEditButtonClick -= value;
            }
        }

        /// <summary>
        /// Reads the end-dock handler, which uses the TEndDragEvent type.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDock() {
            TEndDragEvent d = base.get_OnEndDock();
            return d;
        }

        /// <summary>
        /// Sets the end-dock handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(TEndDragEvent Value) {
            base.set_OnEndDock(Value);
        }

        /// <summary>
        /// Adds and removes end-dock handlers.
        /// </summary>
        public new event TEndDragEvent OnEndDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEndDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDock -= value;
            }
        }

        /// <summary>
        /// Reads the end-drag handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDrag() {
            TEndDragEvent d = base.get_OnEndDrag();
            return d;
        }

        /// <summary>
        /// Sets the end-drag handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(TEndDragEvent Value) {
            base.set_OnEndDrag(Value);
        }

        /// <summary>
        /// Adds and removes end-drag handlers.
        /// </summary>
        public new event TEndDragEvent OnEndDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEndDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDrag -= value;
            }
        }

        /// <summary>
        /// Reads the focus-enter handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnEnter() {
            TNotifyEvent d = base.get_OnEnter();
            return d;
        }

        /// <summary>
        /// Sets the focus-enter handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnEnter(TNotifyEvent Value) {
            base.set_OnEnter(Value);
        }

        /// <summary>
        /// Adds and removes focus-enter handlers.
        /// </summary>
        public new event TNotifyEvent OnEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEnter += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEnter -= value;
            }
        }

        /// <summary>
        /// Reads the focus-exit handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnExit() {
            TNotifyEvent d = base.get_OnExit();
            return d;
        }

        /// <summary>
        /// Sets the focus-exit handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnExit(TNotifyEvent Value) {
            base.set_OnExit(Value);
        }

        /// <summary>
        /// Adds and removes focus-exit handlers.
        /// </summary>
        public new event TNotifyEvent OnExit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnExit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnExit -= value;
            }
        }

        /// <summary>
        /// Reads the key-down handler, which shares the TKeyEvent type with OnKeyUp.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyEvent get_OnKeyDown() {
            TKeyEvent d = base.get_OnKeyDown();
            return d;
        }

        /// <summary>
        /// Sets the key-down handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyDown(TKeyEvent Value) {
            base.set_OnKeyDown(Value);
        }

        /// <summary>
        /// Adds and removes key-down handlers.
        /// </summary>
        public new event TKeyEvent OnKeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyDown -= value;
            }
        }

        /// <summary>
        /// Reads the key-press handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyPressEvent get_OnKeyPress() {
            TKeyPressEvent d = base.get_OnKeyPress();
            return d;
        }

        /// <summary>
        /// Sets the key-press handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyPress(TKeyPressEvent Value) {
            base.set_OnKeyPress(Value);
        }

        /// <summary>
        /// Adds and removes key-press handlers.
        /// </summary>
        public new event TKeyPressEvent OnKeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyPress += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyPress -= value;
            }
        }

        /// <summary>
        /// Reads the key-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TKeyEvent get_OnKeyUp() {
            TKeyEvent d = base.get_OnKeyUp();
            return d;
        }

        /// <summary>
        /// Sets the key-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnKeyUp(TKeyEvent Value) {
            base.set_OnKeyUp(Value);
        }

        /// <summary>
        /// Adds and removes key-up handlers.
        /// </summary>
        public new event TKeyEvent OnKeyUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyUp -= value;
            }
        }

        /// <summary>
        /// Reads the mouse-activate handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseActivateEvent get_OnMouseActivate() {
            TMouseActivateEvent d = base.get_OnMouseActivate();
            return d;
        }

        /// <summary>
        /// Sets the mouse-activate handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseActivate(TMouseActivateEvent Value) {
            base.set_OnMouseActivate(Value);
        }

        /// <summary>
        /// Adds and removes mouse-activate handlers.
        /// </summary>
        public new event TMouseActivateEvent OnMouseActivate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseActivate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseActivate -= value;
            }
        }

        /// <summary>
        /// Reads the mouse-down handler, which shares the TMouseEvent type with OnMouseUp.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseDown() {
            TMouseEvent d = base.get_OnMouseDown();
            return d;
        }

        /// <summary>
        /// Sets the mouse-down handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(TMouseEvent Value) {
            base.set_OnMouseDown(Value);
        }

        /// <summary>
        /// Adds and removes mouse-down handlers.
        /// </summary>
        public new event TMouseEvent OnMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseDown -= value;
            }
        }

        /// <summary>
        /// Reads the mouse-move handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseMoveEvent get_OnMouseMove() {
            TMouseMoveEvent d = base.get_OnMouseMove();
            return d;
        }

        /// <summary>
        /// Sets the mouse-move handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(TMouseMoveEvent Value) {
            base.set_OnMouseMove(Value);
        }

        /// <summary>
        /// Adds and removes mouse-move handlers.
        /// </summary>
        public new event TMouseMoveEvent OnMouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseMove += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseMove -= value;
            }
        }

        /// <summary>
        /// Reads the mouse-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseUp() {
            TMouseEvent d = base.get_OnMouseUp();
            return d;
        }

        /// <summary>
        /// Sets the mouse-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(TMouseEvent Value) {
            base.set_OnMouseUp(Value);
        }

        /// <summary>
        /// Adds and removes mouse-up handlers.
        /// </summary>
        public new event TMouseEvent OnMouseUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseUp -= value;
            }
        }

        /// <summary>
        /// Reads the general mouse-wheel handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelEvent get_OnMouseWheel() {
            TMouseWheelEvent d = base.get_OnMouseWheel();
            return d;
        }

        /// <summary>
        /// Sets the general mouse-wheel handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheel(TMouseWheelEvent Value) {
            base.set_OnMouseWheel(Value);
        }

        /// <summary>
        /// Adds and removes mouse-wheel handlers.
        /// </summary>
        public new event TMouseWheelEvent OnMouseWheel {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseWheel += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseWheel -= value;
            }
        }

        /// <summary>
        /// Reads the wheel-down handler, which shares its delegate type with OnMouseWheelUp.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelUpDownEvent get_OnMouseWheelDown() {
            TMouseWheelUpDownEvent d = base.get_OnMouseWheelDown();
            return d;
        }

        /// <summary>
        /// Sets the wheel-down handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value) {
            base.set_OnMouseWheelDown(Value);
        }

        /// <summary>
        /// Adds and removes wheel-down handlers.
        /// </summary>
        public new event TMouseWheelUpDownEvent OnMouseWheelDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseWheelDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseWheelDown -= value;
            }
        }

        /// <summary>
        /// Reads the wheel-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TMouseWheelUpDownEvent get_OnMouseWheelUp() {
            TMouseWheelUpDownEvent d = base.get_OnMouseWheelUp();
            return d;
        }

        /// <summary>
        /// Sets the wheel-up handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value) {
            base.set_OnMouseWheelUp(Value);
        }

        /// <summary>
        /// Adds and removes wheel-up handlers.
        /// </summary>
        public new event TMouseWheelUpDownEvent OnMouseWheelUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseWheelUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseWheelUp -= value;
            }
        }

        /// <summary>
        /// Reads the start-dock handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDockEvent get_OnStartDock() {
            TStartDockEvent d = base.get_OnStartDock();
            return d;
        }

        /// <summary>
        /// Sets the start-dock handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(TStartDockEvent Value) {
            base.set_OnStartDock(Value);
        }

        /// <summary>
        /// Adds and removes start-dock handlers.
        /// </summary>
        public new event TStartDockEvent OnStartDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnStartDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDock -= value;
            }
        }

        /// <summary>
        /// Reads the start-drag handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TStartDragEvent get_OnStartDrag() {
            TStartDragEvent d = base.get_OnStartDrag();
            return d;
        }

        /// <summary>
        /// Sets the start-drag handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(TStartDragEvent Value) {
            base.set_OnStartDrag(Value);
        }

        /// <summary>
        /// Adds and removes start-drag handlers.
        /// </summary>
        public new event TStartDragEvent OnStartDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnStartDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDrag -= value;
            }
        }

        /// <summary>
        /// Reads the title-click handler, which shares the TDBGridClickEvent type with OnCellClick.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDBGridClickEvent get_OnTitleClick() {
            TDBGridClickEvent d = base.get_OnTitleClick();
            return d;
        }

        /// <summary>
        /// Sets the title-click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnTitleClick(TDBGridClickEvent Value) {
            base.set_OnTitleClick(Value);
        }

        /// <summary>
        /// This is the last locked event group. It adds and removes title-click handlers on the
        /// base event.
        /// </summary>
        public new event TDBGridClickEvent OnTitleClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnTitleClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnTitleClick -= value;
            }
        }
    }
}
