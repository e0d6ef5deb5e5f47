/*
 * Connects a consumer to a data source and keeps a window of FBufferCount buffered records in step
 * with the data set's current record. The data source reports each notification through DataEvent.
 * deUpdateState goes to UpdateState, which derives the Active and Editing flags. Other events are
 * handled only while active: they shift FFirstRecord so the active record stays inside the window,
 * then call overridable hooks such as DataSetChanged, DataSetScrolled, RecordChanged or
 * UpdateData. ActiveRecord and RecordCount are given relative to that window, and attaching or
 * detaching goes through SetDataSource.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi.Units;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;
using System.Reflection;

namespace Elrevia.Vcl
{
	[TUnitName("Elrevia.Vcl.Db")]
	public class TDataLink : MarshalByRefObject, IDisposable, ac
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TDataLinkMeta : e
		{
			public static TDataLink.TDataLinkMeta Instance;

			/// <summary>
			/// Returns a new link with the constructor's default window of one record.
			/// </summary>
			public virtual System.Object CreateInstance()
			{
				System.Object result = new TDataLink();
				return result;
			}

			public TDataLinkMeta()
			{
				this.FInstanceTypeHandle = typeof(TDataLink).TypeHandle;
			}

			/// <summary>
			/// Creates the singleton Instance first, then forces TDataLink's own type initializer,
			/// which in turn initializes Db.
			/// </summary>
			static TDataLinkMeta()
			{
				TDataLink.TDataLinkMeta.Instance = new TDataLink.TDataLinkMeta();
				RuntimeHelpers.RunClassConstructor(typeof(TDataLink).TypeHandle);
			}
		}

		/// <summary>
		/// SetDataSource never writes this field itself; it calls the sources' AddDataLink and
		/// RemoveDataLink instead.
		/// </summary>
		internal TDataSource FDataSource;

		internal TDataLink FNext;

		/// <summary>
		/// Window size in records; the constructor sets it to 1.
		/// </summary>
		internal System.Int32 FBufferCount;

		/// <summary>
		/// Data set buffer index of the window's first row; reset to 0 whenever the link goes
		/// inactive.
		/// </summary>
		internal System.Int32 FFirstRecord;

		internal Boolean FReadOnly;

		internal Boolean FActive;

		internal Boolean FVisualControl;

		internal Boolean FEditing;

		/// <summary>
		/// True only while UpdateRecord runs, so that field and record change events raised during
		/// UpdateData do not reach RecordChanged.
		/// </summary>
		internal Boolean FUpdating;

		/// <summary>
		/// While true, SetDataSource raises a database error instead of switching to a different
		/// source.
		/// </summary>
		internal Boolean FDataSourceFixed;

		protected internal Boolean Disposed_;

		internal TDataSet GetDataSet()
		{
			TDataSet result;
			if (this.DataSource != null)
			{
				result = this.DataSource.DataSet;
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Acts only on a real change; activation clamps the window through UpdateRange before
		/// ActiveChanged runs, so overrides see a valid FFirstRecord.
		/// </summary>
		internal void SetActive(Boolean Value)
		{
			if (this.FActive != Value)
			{
				this.FActive = Value;
				if (Value)
				{
					this.UpdateRange();
				}
				else
				{
					this.FFirstRecord = 0;
				}
				this.ActiveChanged();
			}
		}

		/// <summary>
		/// Object.Equals makes assigning the current source a no-op; a fixed link raises a database
		/// error before anything is detached.
		/// </summary>
		internal void SetDataSource([In] TDataSource ADataSource)
		{
			if (!Object.Equals(this.FDataSource, ADataSource))
			{
				if (this.FDataSourceFixed)
				{
					Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SDataSourceChange"), this.FDataSource);
				}
				if (this.FDataSource != null)
				{
					this.FDataSource.RemoveDataLink(this);
				}
				if (ADataSource != null)
				{
					ADataSource.AddDataLink(this);
				}
			}
		}

		internal void SetEditing(Boolean Value)
		{
			if (this.FEditing != Value)
			{
				this.FEditing = Value;
				this.EditingChanged();
			}
		}

		internal void SetReadOnly(Boolean Value)
		{
			if (this.FReadOnly != Value)
			{
				this.FReadOnly = Value;
				this.UpdateState();
			}
		}

		/// <summary>
		/// Clamps FFirstRecord so the window stays inside the data set's records and still contains
		/// the active record.
		/// </summary>
		internal void UpdateRange()
		{
			System.Int32 num;
			// Lowest start that keeps the active record visible as the window's last row, never
			// below 0.
			System.Int32 num2 = this.DataSet.FActiveRecord - this.FBufferCount + 1;
			if (num2 < 0)
			{
				num2 = 0;
			}
			// Highest start, limited by the record count and never past the active record itself.
			num = this.DataSet.FRecordCount - this.FBufferCount;
			if (num < 0)
			{
				num = 0;
			}
			if (num > this.DataSet.FActiveRecord)
			{
				num = this.DataSet.FActiveRecord;
			}
			if (this.FFirstRecord < num2)
			{
				this.FFirstRecord = num2;
			}
			if (this.FFirstRecord > num)
			{
				this.FFirstRecord = num;
			}
			// Moves the window back one row when it is not at 0 and the active record is not its
			// last row; e.g. FActiveRecord 5, FBufferCount 3, FRecordCount 10 and FFirstRecord 5
			// give bounds 3 and 5, then 5 - 5 = 0 < 2, so FFirstRecord becomes 4.
			if (this.FFirstRecord != 0 && this.DataSet.FActiveRecord - this.FFirstRecord < this.FBufferCount - 1)
			{
				this.FFirstRecord--;
			}
		}

		/// <summary>
		/// Active is set before Editing, so ActiveChanged fires before EditingChanged when both
		/// flip.
		/// </summary>
		internal void UpdateState()
		{
			System.Int32 num;
			if (this.DataSource != null && this.DataSource.State != TDataSetState.dsInactive)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			this.SetActive(num != 0);
			System.Int32 num2 = 0;
			if (this.DataSource != null)
			{
				TDataSetState state = this.DataSource.State;
				// Relies on enum order: every state whose ordinal lies from dsEdit to dsSetKey
				// inclusive counts as editing, unless the link is read-only.
				if (state >= TDataSetState.dsEdit && state <= TDataSetState.dsSetKey && !this.FReadOnly)
				{
					num2 = 1;
				}
			}
			this.SetEditing(num2 != 0);
		}

		public TDataLink()
		{
			TPersistentHelper.Create(this);
			this.FBufferCount = 1;
		}

		protected internal virtual void ActiveChanged()
		{
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void ac.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		protected internal virtual void CheckBrowseMode()
		{
		}

		/// <summary>
		/// deUpdateState is handled even while inactive, because it is what turns the link active;
		/// every other event is ignored until then.
		/// </summary>
		protected internal virtual void DataEvent(TDataEvent Event, System.Object Info)
		{
			if (Event == TDataEvent.deUpdateState)
			{
				this.UpdateState();
			}
			else if (this.FActive)
			{
				switch (Event)
				{
					case TDataEvent.deFieldChange:
					case TDataEvent.deRecordChange:
						if (!this.FUpdating)
						{
							this.RecordChanged((TField)Info);
						}
						break;
					case TDataEvent.deDataSetChange:
					case TDataEvent.deDataSetScroll:
					case TDataEvent.deLayoutChange:
					{
						// In dsSetKey the window is left where it is and num stays 0, but the hook
						// below still runs.
						System.Int32 num = 0;
						if (this.DataSource.State != TDataSetState.dsSetKey)
						{
							System.Int32 num2 = this.DataSource.DataSet.FActiveRecord;
							// Info must be a boxed Int32 giving how far the buffers shifted; e.g.
							// FFirstRecord 3, Info -1, FBufferCount 3 and active record 1 give a
							// window of 2 to 4, so num = -1, FFirstRecord becomes 1, and
							// DataSetScrolled receives -1.
							System.Int32 num3 = this.FFirstRecord + (System.Int32)Info;
							System.Int32 num4 = num3 + this.FBufferCount - 1;
							if (num2 > num4)
							{
								num = num2 - num4;
							}
							else if (num2 < num3)
							{
								num = num2 - num3;
							}
							this.FFirstRecord = num3 + num;
						}
						switch (Event)
						{
							case TDataEvent.deDataSetChange:
								this.DataSetChanged();
								break;
							case TDataEvent.deDataSetScroll:
								this.DataSetScrolled(num);
								break;
							case TDataEvent.deLayoutChange:
								this.LayoutChanged();
								break;
						}
						break;
					}
					case TDataEvent.deUpdateRecord:
						this.UpdateRecord();
						break;
					case TDataEvent.deCheckBrowseMode:
						this.CheckBrowseMode();
						break;
					case TDataEvent.deFocusControl:
						this.FocusControl((TField)Info);
						break;
				}
			}
		}

		/// <summary>
		/// Clears the flags directly, so ActiveChanged and EditingChanged are not called; Disposed_
		/// makes repeated calls harmless.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.FActive = false;
				this.FEditing = false;
				// Cleared first so that detaching below does not raise the fixed-source error.
				this.FDataSourceFixed = false;
				this.SetDataSource(null);
				this.Disposed_ = true;
			}
		}

		/// <summary>
		/// By default a whole-data-set change reports RecordChanged with a null field;
		/// DataSetScrolled and LayoutChanged fall back to this method.
		/// </summary>
		protected internal virtual void DataSetChanged()
		{
			this.RecordChanged(null);
		}

		protected internal virtual void DataSetScrolled(System.Int32 Distance)
		{
			this.DataSetChanged();
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void ac.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		/// <summary>
		/// Returns FEditing as it stands after the request, so the result is true only if the new
		/// state has already reached this link through UpdateState.
		/// </summary>
		public Boolean Edit()
		{
			if (!this.FReadOnly && this.DataSource != null)
			{
				this.DataSource.Edit();
			}
			Boolean result = this.FEditing;
			return result;
		}

		protected internal virtual void EditingChanged()
		{
		}

		/// <summary>
		/// Returns true only when the action accepts the data source as its target, after running
		/// it on that source.
		/// </summary>
		public virtual Boolean ExecuteAction(TBasicAction Action)
		{
			Boolean result;
			if (Action.HandlesTarget(this.DataSource))
			{
				Action.ExecuteTarget(this.DataSource);
				result = true;
			}
			else
			{
				result = false;
			}

			return result;
		}

		protected internal virtual void FocusControl([In] TField Field)
		{
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		/// <summary>
		/// Position of the active record inside the window, e.g. FActiveRecord 5 and FFirstRecord 3
		/// give 2; always 0 in dsSetKey.
		/// </summary>
		protected internal virtual System.Int32 GetActiveRecord()
		{
			System.Int32 result;
			if (this.DataSource.State == TDataSetState.dsSetKey)
			{
				result = 0;
			}
			else
			{
				result = this.DataSource.DataSet.FActiveRecord - this.FFirstRecord;
			}

			return result;
		}

		protected internal virtual Boolean GetBOF()
		{
			Boolean bof = this.DataSet.Bof;
			return bof;
		}

		protected internal virtual System.Int32 GetBufferCount()
		{
			System.Int32 result = this.FBufferCount;
			return result;
		}

		protected internal virtual Boolean GetEOF()
		{
			Boolean eof = this.DataSet.Eof;
			return eof;
		}

		public virtual System.String GetNamePath()
		{
			String result = TPersistentHelper.GetNamePath(this);
			return result;
		}

		/// <summary>
		/// Visible record count capped at the window size, e.g. 10 records with FBufferCount 3 give
		/// 3; always 1 in dsSetKey.
		/// </summary>
		protected internal virtual System.Int32 GetRecordCount()
		{
			System.Int32 result;
			if (this.DataSource.State == TDataSetState.dsSetKey)
			{
				result = 1;
			}
			else
			{
				result = this.DataSource.DataSet.FRecordCount;
				if (result > this.FBufferCount)
				{
					result = this.FBufferCount;
				}
			}
			return result;
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			IDesignerNotify rootDesigner = TPersistentHelper.GetRootDesigner(this);
			return rootDesigner;
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject ac.GetOwner()
		{
			return this.GetOwner();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(e))]
		public e ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Class-level methods take the metaclass instance as Self and forward to TObjectHelper.
		/// </summary>
		[TMethod(MethodKind.ClassMethod)]
		public static String ClassName(TDataLinkMeta Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(MethodKind.ClassMethod)]
		public static Boolean ClassNameIs(TDataLinkMeta Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(MethodKind.ClassMethod)]
		[return: TAliasType(typeof(e))]
		public static e ClassParent(TDataLinkMeta Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(MethodKind.ClassMethod)]
		public static System.Type ClassInfo(TDataLinkMeta Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(MethodKind.ClassMethod)]
		public static Boolean InheritsFrom(TDataLinkMeta Self, e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(MethodKind.ClassMethod)]
		public static MemberInfo MethodAddress(TDataLinkMeta Self, [In] String AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(MethodKind.ClassMethod)]
		public static String MethodName(TDataLinkMeta Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public System.Object FieldAddress([In] String AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref System.Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TDataLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}

		protected internal virtual void LayoutChanged()
		{
			this.DataSetChanged();
		}

		protected internal virtual System.Int32 MoveBy(System.Int32 Distance)
		{
			System.Int32 result = this.DataSet.MoveBy(Distance);
			return result;
		}

		protected internal virtual void RecordChanged(TField Field)
		{
		}

		/// <summary>
		/// Inverse of GetActiveRecord: converts a window-relative index back to a data set buffer
		/// index; ignored in dsSetKey.
		/// </summary>
		protected internal virtual void SetActiveRecord(System.Int32 Value)
		{
			if (this.DataSource.State != TDataSetState.dsSetKey)
			{
				this.DataSource.DataSet.FActiveRecord = Value + this.FFirstRecord;
			}
		}

		/// <summary>
		/// Clamps once with the new size before the data set resizes its buffers, then again
		/// against the values the data set holds after resizing.
		/// </summary>
		protected internal virtual void SetBufferCount(System.Int32 Value)
		{
			if (this.FBufferCount != Value)
			{
				this.FBufferCount = Value;
				if (this.Active)
				{
					this.UpdateRange();
					this.DataSet.UpdateBufferCount();
					this.UpdateRange();
				}
			}
		}

		public virtual Boolean UpdateAction(TBasicAction Action)
		{
			Boolean result;
			if (Action.HandlesTarget(this.DataSource))
			{
				Action.UpdateTarget(this.DataSource);
				result = true;
			}
			else
			{
				result = false;
			}

			return result;
		}

		protected internal virtual void UpdateData()
		{
		}

		/// <summary>
		/// The finally block resets FUpdating even when UpdateData throws, so later change events
		/// are not suppressed.
		/// </summary>
		public void UpdateRecord()
		{
			this.FUpdating = true;
			try
			{
				this.UpdateData();
			}
			finally
			{
				this.FUpdating = false;
			}
		}

		protected internal Boolean VisualControl
		{
			get
			{
				Boolean result = this.FVisualControl;
				return result;
			}

			set
			{
				this.FVisualControl = value;
			}
		}

		[Browsable(false)]
		public Boolean Active
		{
			get
			{
				Boolean result = this.FActive;
				return result;
			}
		}

		/// <summary>
		/// Window-relative index; see GetActiveRecord and SetActiveRecord.
		/// </summary>
		[Browsable(false)]
		public System.Int32 ActiveRecord
		{
			get
			{
				System.Int32 result = this.GetActiveRecord();
				return result;
			}

			set
			{
				this.SetActiveRecord(value);
			}
		}

		[Browsable(false)]
		public Boolean BOF
		{
			get
			{
				Boolean result = this.GetBOF();
				return result;
			}
		}

		[Browsable(false)]
		public System.Int32 BufferCount
		{
			get
			{
				System.Int32 result = this.FBufferCount;
				return result;
			}

			set
			{
				this.SetBufferCount(value);
			}
		}

		[Browsable(false)]
		public TDataSet DataSet
		{
			get
			{
				TDataSet result = this.GetDataSet();
				return result;
			}
		}

		[Browsable(false)]
		public TDataSource DataSource
		{
			get
			{
				TDataSource result = this.FDataSource;
				return result;
			}

			set
			{
				this.SetDataSource(value);
			}
		}

		[Browsable(false)]
		public Boolean DataSourceFixed
		{
			get
			{
				Boolean result = this.FDataSourceFixed;
				return result;
			}

			set
			{
				this.FDataSourceFixed = value;
			}
		}

		[Browsable(false)]
		public Boolean Editing
		{
			get
			{
				Boolean result = this.FEditing;
				return result;
			}
		}

		[Browsable(false)]
		public Boolean Eof
		{
			get
			{
				Boolean result = this.GetEOF();
				return result;
			}
		}

		[Browsable(false)]
		public Boolean ReadOnly
		{
			get
			{
				Boolean result = this.FReadOnly;
				return result;
			}

			set
			{
				this.SetReadOnly(value);
			}
		}

		[Browsable(false)]
		public System.Int32 RecordCount
		{
			get
			{
				System.Int32 result = this.GetRecordCount();
				return result;
			}
		}
	}
}
