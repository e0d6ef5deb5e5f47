/*
 * Moves records from a BDE dataset into a table in one native batch call, in the mode held by
 * Mode, and keeps the result counts for reading afterwards. Execute checks the Source/Destination
 * pair and opens both datasets. In copy mode it rebuilds and recreates the destination table
 * first. It then turns the Mappings strings into a field-number array and passes that array, the
 * three side-table names and the abort flags to DbiBatchMove. Source is watched through a free
 * notification so Notification can clear it. Most other members forward component, persistence and
 * class-reference work to the shared helper classes, passing this instance.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using System.ComponentModel;

namespace Elrevia.Vcl
{
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Implements u and ac explicitly, and each explicit member forwards to a virtual method, so
	/// overrides in subclasses also run when the call comes through the interface.
	/// </summary>
	[RootDesignerSerializer("", "", false)]
	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.DBTables")]
	public class TBatchMove : System.ComponentModel.Component, System.IDisposable, u, ac
	{
		internal TTable FDestination;
		internal TBDEDataSet FSource;
		internal TBatchMode FMode;
		internal bool FAbortOnKeyViol;
		internal bool FAbortOnProblem;
		internal bool FTransliterate;
		/// <summary>
		/// Zero or less means Execute rewinds the source and moves without a limit; a positive
		/// value is the cap counted from the source's current record.
		/// </summary>
		internal int FRecordCount;
		/// <summary>
		/// Seeded by Execute with the limit and passed by reference to DbiBatchMove, so MovedCount
		/// shows whatever value the call leaves there.
		/// </summary>
		internal int FMovedCount;
		/// <summary>
		/// These three counts are filled through out arguments of DbiBatchMove, so they keep their
		/// previous values until an Execute reaches that call.
		/// </summary>
		internal int FKeyViolCount;
		internal int FProblemCount;
		internal int FChangedCount;
		internal TStrings FMappings;
		internal string FKeyViolTableName;
		internal string FProblemTableName;
		internal string FChangedTableName;
		/// <summary>
		/// Sent to the destination database only when greater than zero.
		/// </summary>
		internal int FCommitCount;
		/// <summary>
		/// Set after the first Dispose so a second call does nothing.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// Result stays null when bpe(Name, "") returns zero; otherwise Name goes through
		/// AnsiToNative with a length of 260. Execute calls this for each of the three side-table
		/// names.
		/// </summary>
		internal string ConvertName([In] string Name)
		{
			string result = null;
			if (Elrevia.Delphi.Units.System.bpe(Name, "") != 0)
				result = Elrevia.Vcl.Units.DBTables.AnsiToNative(IntPtr.Zero, Name, 260);
			return result;
		}

		/// <summary>
		/// Copies the strings into the list this component created, so the caller keeps its own
		/// list and Dispose frees only FMappings.
		/// </summary>
		internal void SetMappings(TStrings Value)
		{
			FMappings.Assign(Value);
		}

		/// <summary>
		/// Registers for free notification so Notification clears Source when that dataset is
		/// removed; a null Value only clears the field.
		/// </summary>
		internal void SetSource(TBDEDataSet Value)
		{
			FSource = Value;
			Value?.FreeNotification(this);
		}

		/// <summary>
		/// The helper runs first; then, on opRemove, any reference to the removed component is
		/// dropped so later calls see null instead.
		/// </summary>
		protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				if (object.Equals(Destination, AComponent))
					Destination = null;
				if (object.Equals(Source, AComponent))
					Source = null;
			}
		}

		void u.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}

		/// <summary>
		/// Both abort flags and Transliterate start true; Mode, RecordCount and CommitCount keep
		/// their zero defaults. The mappings list is created here and freed in Dispose.
		/// </summary>
		public TBatchMove(System.ComponentModel.Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FAbortOnKeyViol = true;
			FAbortOnProblem = true;
			FTransliterate = true;
			FMappings = new TStringList();
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FMappings.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Restores both datasets' open state and control updates on every exit path, including a
		/// failed move.
		/// </summary>
		public void Execute()
		{
			// A missing dataset, or one dataset used as both ends, is reported through
			// DatabaseError before either dataset is touched.
			if (Destination == null || Source == null || object.Equals(Destination, Source))
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(Elrevia.Vcl.Units.BDEConst), "Elrevia.Vcl.BDEConst:SInvalidBatchMove"), this);
			string destName;
			string sourceName;
			TFieldDef fieldDef;
			TBatchMode batMode;
			// Captured before anything is opened, so the outer finally closes only the datasets
			// that Execute itself opened.
			bool sourceActive = Source.Active;
			bool destinationActive = Destination.Active;
			ushort fieldCount = 0;
			ushort[] fieldMap = null;
			try
			{
				// Paired with EnableControls in the outer finally, so attached controls do not
				// follow the cursor during the move.
				Source.DisableControls();
				Destination.DisableControls();
				Source.Open();
				Source.CheckBrowseMode();
				// Syncs the native cursor with the current record before Source.Handle is used
				// directly.
				Source.UpdateCursorPos();
				batMode = FMode;
				// Copy mode closes the destination, replaces its structure and creates the table,
				// then runs the move itself as batAppend into the new table.
				if (batMode == TBatchMode.batCopy)
				{
					Destination.Close();
					// Without mappings the destination takes the source's field defs whole;
					// otherwise it gets one def per mapping, in mapping order, with the source
					// field's type, size and required flag under the destination name.
					if (FMappings.Count == 0)
					{
						Destination.FieldDefs = Source.FieldDefs;
					}
					else
					{
						Destination.FieldDefs.Clear();
						int lastMapping = FMappings.Count - 1;
						for (int i = 0; i <= lastMapping; i++)
						{
							GetMappingNames(i, out destName, out sourceName);
							fieldDef = Source.FieldDefs.Find(sourceName);
							Destination.FieldDefs.Add(destName, fieldDef.DataType, fieldDef.Size, fieldDef.Required);
						}
					}
					// Cleared so that CreateTable builds the new table without the previous index
					// definitions.
					Destination.IndexDefs.Clear();
					Destination.CreateTable();
					batMode = TBatchMode.batAppend;
				}
				Destination.Open();
				Destination.CheckBrowseMode();
				// Entries are indexed by destination field number minus one and hold the source
				// field number. For example, if mapping 'CustNo=ID' finds CustNo as destination
				// field 1 and ID as source field 3, fieldMap[0] becomes 3. Destination fields that
				// no mapping names stay 0. With no mappings, fieldCount stays 0 and fieldMap stays
				// null.
				if (FMappings.Count != 0)
				{
					fieldCount = (ushort)Destination.FieldDefs.Count;
					fieldMap = new ushort[fieldCount];
					int lastMapping = FMappings.Count - 1;
					for (int i = 0; i <= lastMapping; i++)
					{
						GetMappingNames(i, out destName, out sourceName);
						fieldMap[Destination.FieldDefs.Find(destName).FieldNo - 1] = (ushort)Source.FieldDefs.Find(sourceName).FieldNo;
					}
				}
				// A positive RecordCount starts the move at the current source record and caps it
				// there; otherwise the cursor goes to the beginning and int.MaxValue leaves the
				// count unbounded.
				if (FRecordCount > 0)
				{
					Source.UpdateCursorPos();
					FMovedCount = FRecordCount;
				}
				else
				{
					Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetToBegin(Source.Handle));
					FMovedCount = int.MaxValue;
				}
				// The native cursor was moved directly, so the dataset is told its position is
				// stale.
				Source.CursorPosChanged();
				try
				{
					// The property constant is passed as it stands, with CommitCount as its value.
					if (CommitCount > 0)
						Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiSetProp(Destination.DBHandle, 67371014, CommitCount));
					// The flags are passed as LongBool, with -1 for true and 0 for false, and the
					// mode enum is cast straight to eBATMode. Each BDE result is wrapped in Check.
					Elrevia.Vcl.Units.DBTables.Check(Elrevia.Vcl.Units.BDE.DbiBatchMove(IntPtr.Zero, Source.Handle, IntPtr.Zero, Destination.Handle, (eBATMode)batMode, fieldCount, fieldMap, IntPtr.Zero, IntPtr.Zero, 0, ConvertName(FKeyViolTableName), ConvertName(FProblemTableName), ConvertName(FChangedTableName), out FProblemCount, out FKeyViolCount, out FChangedCount, (Elrevia.Delphi.LongBool)(FAbortOnProblem ? -1 : 0), (Elrevia.Delphi.LongBool)(FAbortOnKeyViol ? -1 : 0), ref FMovedCount, (Elrevia.Delphi.LongBool)(FTransliterate ? -1 : 0)));
				}
				finally
				{
					// A destination that was already open is put back on its first record, even if
					// the move fails.
					if (destinationActive)
						Destination.First();
				}
			}
			finally
			{
				// Datasets that were closed on entry are closed again; EnableControls then runs in
				// the reverse order of DisableControls.
				if (!destinationActive)
					Destination.Close();
				if (!sourceActive)
					Source.Close();
				Destination.EnableControls();
				Source.EnableControls();
			}
		}

		/// <summary>
		/// ChangedCount, KeyViolCount, MovedCount and ProblemCount report the last Execute and read
		/// zero before the first one.
		/// </summary>
		[Browsable(false)]
		public int ChangedCount
		{
			get { return FChangedCount; }
		}

		[Browsable(false)]
		public int KeyViolCount
		{
			get { return FKeyViolCount; }
		}

		[Browsable(false)]
		public int MovedCount
		{
			get { return FMovedCount; }
		}

		[Browsable(false)]
		public int ProblemCount
		{
			get { return FProblemCount; }
		}

		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool AbortOnKeyViol
		{
			get { return FAbortOnKeyViol; }
			set { FAbortOnKeyViol = value; }
		}

		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool AbortOnProblem
		{
			get { return FAbortOnProblem; }
			set { FAbortOnProblem = value; }
		}

		/// <summary>
		/// Zero leaves the destination database's setting alone; a positive value is applied before
		/// the move.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		public int CommitCount
		{
			get { return FCommitCount; }
			set { FCommitCount = value; }
		}

		/// <summary>
		/// This name and the other two side-table names go through ConvertName when Execute runs,
		/// so a name left null reaches DbiBatchMove as null.
		/// </summary>
		[Browsable(true)]
		[TFileName]
		public string ChangedTableName
		{
			[return: TFileName]
			get { return FChangedTableName; }
			[param: TFileName]
			set { FChangedTableName = value; }
		}

		[Browsable(true)]
		public TTable Destination
		{
			get { return FDestination; }
			set { FDestination = value; }
		}

		[Browsable(true)]
		[TFileName]
		public string KeyViolTableName
		{
			[return: TFileName]
			get { return FKeyViolTableName; }
			[param: TFileName]
			set { FKeyViolTableName = value; }
		}

		/// <summary>
		/// Each entry is 'Dest=Source' or a single name used for both ends; setting copies the
		/// entries and keeps the list instance.
		/// </summary>
		[Browsable(true)]
		public TStrings Mappings
		{
			get { return FMappings; }
			set { SetMappings(value); }
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public TBatchMode Mode
		{
			get { return FMode; }
			set { FMode = value; }
		}

		[Browsable(true)]
		[TFileName]
		public string ProblemTableName
		{
			[return: TFileName]
			get { return FProblemTableName; }
			[param: TFileName]
			set { FProblemTableName = value; }
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public int RecordCount
		{
			get { return FRecordCount; }
			set { FRecordCount = value; }
		}

		[Browsable(true)]
		public TBDEDataSet Source
		{
			get { return FSource; }
			set { SetSource(value); }
		}

		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool Transliterate
		{
			get { return FTransliterate; }
			set { FTransliterate = value; }
		}

		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}

		/// <summary>
		/// get_Name and set_Name expose Name as method pairs that go through the virtual GetName
		/// and SetName.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		[return: TComponentName]
		public string get_Name()
		{
			return GetName();
		}

		protected internal virtual void SetName([In] [TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}

		void u.SetName(string NewName)
		{
			this.SetName(NewName);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_Name([In] [TComponentName] string NewName)
		{
			SetName(NewName);
		}

		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}

		[return: Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}

		/// <summary>
		/// Stored and read through TComponentHelper, not through a field on this class.
		/// </summary>
		[Variant]
		[Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get { return GetTag(); }
			[param: Variant]
			set { SetTag(value); }
		}

		protected internal void SetTag([Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}

		protected internal void ChangeName([In] [TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}

		void ac.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			TComponentHelper.GetChildren(this, Proc, Root);
		}

		void u.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			this.GetChildren(Proc, Root);
		}

		protected internal virtual System.ComponentModel.Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}

		System.ComponentModel.Component u.GetChildOwner()
		{
			return this.GetChildOwner();
		}

		protected internal virtual System.ComponentModel.Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}

		System.ComponentModel.Component u.GetChildParent()
		{
			return this.GetChildParent();
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}

		MarshalByRefObject ac.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}

		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}

		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
		}

		void u.Loaded()
		{
			this.Loaded();
		}

		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}

		void u.PaletteCreated()
		{
			this.PaletteCreated();
		}

		protected internal virtual void ReadState(TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}

		void u.ReadState(TReader Reader)
		{
			this.ReadState(Reader);
		}

		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}

		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}

		protected internal void SetInline(bool Value)
		{
			TComponentHelper.SetInline(this, Value);
		}

		protected internal void SetDesignInstance(bool Value)
		{
			TComponentHelper.SetDesignInstance(this, Value);
		}

		protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
		{
			TComponentHelper.SetChildOrder(this, Child, Order);
		}

		void u.SetChildOrder(System.ComponentModel.Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}

		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}

		void u.Updating()
		{
			this.Updating();
		}

		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}

		void u.Updated()
		{
			this.Updated();
		}

		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}

		void u.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}

		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}

		void u.ValidateContainer(System.ComponentModel.Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}

		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}

		void u.ValidateInsert(System.ComponentModel.Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}

		protected internal virtual void WriteState(TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}

		void u.WriteState(TWriter Writer)
		{
			this.WriteState(Writer);
		}

		/// <summary>
		/// The public component API from here on forwards to TComponentHelper, passing this
		/// instance.
		/// </summary>
		public void DestroyComponents()
		{
			TComponentHelper.DestroyComponents(this);
		}

		public void Destroying()
		{
			TComponentHelper.Destroying(this);
		}

		public virtual bool ExecuteAction(TBasicAction Action)
		{
			return TComponentHelper.ExecuteAction(this, Action);
		}

		public System.ComponentModel.Component FindComponent([In] string AName)
		{
			return TComponentHelper.FindComponent(this, AName);
		}

		public void FreeNotification(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}

		public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}

		public TComponentEnumerator GetEnumerator()
		{
			return TComponentHelper.GetEnumerator(this);
		}

		public virtual System.ComponentModel.Component GetParentComponent()
		{
			return TComponentHelper.GetParentComponent(this);
		}

		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}

		public virtual bool HasParent()
		{
			return TComponentHelper.HasParent(this);
		}

		public void InsertComponent(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}

		public void RemoveComponent(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}

		public virtual void SetParentComponent(System.ComponentModel.Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}

		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}

		public bool IsImplementorOf([In] [Elrevia.Delphi.IInterface] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}

		public bool ReferenceInterface([In] [Elrevia.Delphi.IInterface] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}

		/// <summary>
		/// These static forms take the target component explicitly instead of using this.
		/// </summary>
		public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}

		public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void ac.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		/// <summary>
		/// Assignment goes through TPersistentHelper, which receives this component and the source
		/// object.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free()
		{
			Elrevia.Delphi.TObjectHelper.Free(this);
		}

		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.e))]
		public Elrevia.Delphi.e ClassType()
		{
			return Elrevia.Delphi.TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Class-level methods take a MetaTBatchMove as Self instead of an instance and forward to
		/// TObjectHelper.
		/// </summary>
		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static string ClassName(TBatchMove.MetaTBatchMove Self)
		{
			return Elrevia.Delphi.TObjectHelper.ClassName(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static bool ClassNameIs(TBatchMove.MetaTBatchMove Self, [In] string Name)
		{
			return Elrevia.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		[return: Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.e))]
		public static Elrevia.Delphi.e ClassParent(TBatchMove.MetaTBatchMove Self)
		{
			return Elrevia.Delphi.TObjectHelper.ClassParent(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static Type ClassInfo(TBatchMove.MetaTBatchMove Self)
		{
			return Elrevia.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static bool InheritsFrom(TBatchMove.MetaTBatchMove Self, Elrevia.Delphi.e AClass)
		{
			return Elrevia.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TBatchMove.MetaTBatchMove Self, [In] string AName)
		{
			return Elrevia.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[Elrevia.Delphi.TMethodAttribute(4u)]
		public static string MethodName(TBatchMove.MetaTBatchMove Self, System.Reflection.MemberInfo ACode)
		{
			return Elrevia.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return Elrevia.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			Elrevia.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces the DBTables unit type's class constructor to run before any TBatchMove member is
		/// used.
		/// </summary>
		static TBatchMove()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.DBTables).TypeHandle);
		}

		/// <summary>
		/// Pos gives 0 when '=' is absent, and then the whole entry is both names. Otherwise bpk
		/// takes the two parts around the separator; for example, '=' at position 7 gives
		/// bpk(mapping, 1, 6) for destName and bpk(mapping, 8, 255) for sourceName.
		/// </summary>
		private void GetMappingNames(int index, out string destName, out string sourceName)
		{
			string mapping = FMappings.get_Strings(index);
			int separator = Elrevia.Delphi.Units.System.Pos("=", mapping);
			if (separator > 0)
			{
				destName = Elrevia.Delphi.Units.System.bpk(mapping, 1, separator - 1);
				sourceName = Elrevia.Delphi.Units.System.bpk(mapping, separator + 1, 255);
			}
			else
			{
				destName = mapping;
				sourceName = mapping;
			}
		}

		/// <summary>
		/// Class-reference type for TBatchMove; its static constructor creates the shared Instance
		/// and then runs TBatchMove's own class constructor.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTBatchMove : Elrevia.Delphi.e
		{
			public static TBatchMove.MetaTBatchMove Instance;

			public MetaTBatchMove()
			{
				FInstanceTypeHandle = typeof(TBatchMove).TypeHandle;
			}

			static MetaTBatchMove()
			{
				Instance = new TBatchMove.MetaTBatchMove();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBatchMove).TypeHandle);
			}

			/// <summary>
			/// Virtual, so a derived metaclass can construct a different type for the same owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new TBatchMove(AOwner);
			}

			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
	}
}
