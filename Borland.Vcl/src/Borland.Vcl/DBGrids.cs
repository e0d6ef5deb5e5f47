using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Nested Type TGridDataLink
	/// </summary>
	[TUnitName("Borland.Vcl.DBGrids")]
	public  class TGridDataLink : TDataLink
	{
		#pragma warning disable 108

		/// <summary>
		/// Nested Field FGrid.
		/// </summary>
		internal TCustomDBGrid FGrid;
		
		/// <summary>
		/// Nested Field FFieldCount.
		/// </summary>
		internal int FFieldCount;
		
		/// <summary>
		/// Nested Field FFieldMap.
		/// </summary>
		internal int[] FFieldMap;
		
		/// <summary>
		/// Nested Field FModified.
		/// </summary>
		internal bool FModified;
		
		/// <summary>
		/// Nested Field FInUpdateData.
		/// </summary>
		internal bool FInUpdateData;
		
		/// <summary>
		/// Nested Field FSparseMap.
		/// </summary>
		internal bool FSparseMap;

		/// <summary>
		/// Nested Method GetDefaultFields.
		/// </summary>
		internal bool GetDefaultFields()
		{
			// The result starts true, so with no DataSet the layout counts as default unless the
			// sparse check below finds a gap.
			int I = 0;
			bool Result = true;
			if (DataSet != null)
			{
				Result = this.DataSet.DefaultFields;
			}
			// In sparse mode a column whose field name was not found is stored as -1, and one such
			// gap makes the layout non-default.
			if (Result && SparseMap)
			{
				int ii2 = FFieldCount - 1;
				I = 0;
				int ii1 = I;
				if (ii2 >= ii1)
				{
					// The end bound is raised by one so the do-while visits indexes 0 to
					// FFieldCount-1. With FFieldCount 0 the guard above skips the loop.
					ii2++;
					do 
					{
						if (FFieldMap[I] < 0)
						{
							Result = false;
							break;
						}
						I = I + 1;
					}
					while (I != ii2);
				}
			}
			return Result;
		}

		/// <summary>
		/// Nested Method GetFields.
		/// </summary>
		internal TField GetFields(int I)
		{
			TField Result;
			// Out-of-range indexes and unmapped (-1) columns both return null instead of raising.
			if ((0 <= I) && (I < FFieldCount) && (FFieldMap[I] >= 0))
			{
				Result = this.DataSet.FieldList[FFieldMap[I]];
			}
			else
			{
				Result = null;
			}
			return Result;
		}
		
		/// <summary>
		/// Nested Method ActiveChanged.
		/// </summary>
		protected internal override void ActiveChanged()
		{
			// Activating against a unidirectional dataset raises a database error before the grid
			// is told the link is active.
			if (this.Active && (DataSource != null) && (DataSource.DataSet != null) && DataSource.DataSet.IsUniDirectional)
			{
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetUnidirectional"), null);
			}
			FGrid.LinkActive(Active);
			// Any pending grid edit is dropped once the grid has been told of the new active
			// state.
			FModified = false;
		}
		
		/// <summary>
		/// Nested Method BuildAggMap.
		/// </summary>
		protected internal void BuildAggMap()
		{
		}
		
		/// <summary>
		/// Nested Method DataSetChanged.
		/// </summary>
		protected internal override void DataSetChanged()
		{
			FGrid.DataChanged();
			FModified = false;
		}
		
		/// <summary>
		/// Nested Method DataSetScrolled.
		/// </summary>
		protected internal override void DataSetScrolled(int Distance)
		{
			FGrid.Scroll(Distance);
		}
		
		/// <summary>
		/// Nested Method FocusControl.
		/// </summary>
		protected internal override void FocusControl([In] TField Field)
		{
			if (Field != null)
			{
				FGrid.SelectedField = Field;
				// The editor opens only if the assignment actually selected this field and the
				// grid took focus. Setting SelectedField is not assumed to succeed.
				if (object.Equals(FGrid.SelectedField, Field) && FGrid.AcquireFocus())
				{
					FGrid.ShowEditor();
				}
			}
		}
		
		/// <summary>
		/// Nested Method EditingChanged.
		/// </summary>
		protected internal override void EditingChanged()
		{
			FGrid.EditingChanged();
		}
		
		/// <summary>
		/// Nested Method IsAggRow.
		/// </summary>
		protected internal virtual bool IsAggRow(int Value)
		{
			bool Result = false;
			return Result;
		}
		
		/// <summary>
		/// Nested Method LayoutChanged.
		/// </summary>
		protected internal override void LayoutChanged()
		{
			// The grid lays itself out with FLayoutFromDataset forced true. The finally block
			// restores the caller's value even if LayoutChanged raises, and the base notification
			// runs only after that restore.
			bool SaveLayoutFromDataset = FGrid.FLayoutFromDataset;
			FGrid.FLayoutFromDataset = true;
			try
			{
				FGrid.LayoutChanged();
			}
			finally
			{
				FGrid.FLayoutFromDataset = SaveLayoutFromDataset;
			}
			base.LayoutChanged();
		}
		
		/// <summary>
		/// Nested Method MoveBy.
		/// </summary>
		protected internal override int MoveBy(int Distance)
		{
			int Result = base.MoveBy(Distance);
			return Result;
		}
		
		/// <summary>
		/// Nested Method RecordChanged.
		/// </summary>
		protected internal override void RecordChanged(TField Field)
		{
			FGrid.RecordChanged(Field);
			FModified = false;
		}
		
		/// <summary>
		/// Nested Method UpdateData.
		/// </summary>
		protected internal override void UpdateData()
		{
			// FInUpdateData stays set while edits are written back and is cleared in finally. If
			// the grid's UpdateData raises, FModified stays true, so the edit is still pending.
			FInUpdateData = true;
			try
			{
				if (FModified)
				{
					FGrid.UpdateData();
				}
				FModified = false;
			}
			finally
			{
				FInUpdateData = false;
			}
		}
		
		/// <summary>
		/// Nested Method GetMappedIndex.
		/// </summary>
		protected internal int GetMappedIndex(int ColIndex)
		{
			int Result;
			// Out-of-range columns return -1, the same value an unmapped sparse entry holds, so
			// callers cannot tell the two apart.
			if ((0 <= ColIndex) && (ColIndex < FFieldCount))
			{
				Result = FFieldMap[ColIndex];
			}
			else
			{
				Result = -1;
			}
			return Result;
		}

		#region Properties
		/// <summary>
		/// Property DefaultFields.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool DefaultFields
		{
			get
			{
				return GetDefaultFields();
			}
		}

		/// <summary>
		/// Property FieldCount.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int FieldCount
		{
			get
			{
				return FFieldCount;
			}
		}

		/// <summary>
		/// Property Fields.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Fields")]
		[System.ComponentModel.Browsable(false)]
		public TField this[int I]
		{
			get
			{
				return GetFields(I);
			}
		}

		/// <summary>
		/// Property SparseMap.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool SparseMap
		{
			get
			{
				return FSparseMap;
			}
			set
			{
				FSparseMap = value;
			}
		}

		/// <summary>
		/// Property Grid.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TCustomDBGrid Grid
		{
			get
			{
				return FGrid;
			}
		}
		#endregion

		#region Type Meta Data
		/// <summary>
		/// Type Information for TGridDataLink.
		/// </summary>
		[CLSCompliant(false),ComVisible(false)]
		public class  yx : TDataLink.uk
		{
			
			/// <summary>
			/// Represents the virtual class (Class of) TGridDataLink.
			/// </summary>
			public static yx bme;
			
			/// <summary>
			/// Constructor yx.
			/// </summary>
			public yx()
			{
				// The type information records the instance type and the parent's type
				// information, so class-level lookups can walk up to TDataLink.
				this.FInstanceTypeHandle = typeof(TGridDataLink).TypeHandle;
				this.FClassParent = TDataLink.uk.bhr;
			}
			
			/// <summary>
			/// Class constructor.
			/// </summary>
			static yx()
			{
				// The static instance is created before TGridDataLink's own class constructor is
				// forced to run.
				bme = new TGridDataLink.yx();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGridDataLink).TypeHandle);
			}
			
			#region XInitMethods
			/// <summary>
			/// Nested Constructor Create, replaces .ctor(TCustomDBGrid).
			/// </summary>
			/* nested constructor TGridDataLink.Create */
			public override object __n44d8890f883820620ec58307(TCustomDBGrid AGrid)
			{
				var tmp = new TGridDataLink(AGrid); 
				return tmp;
			}
			#endregion
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Constructor TGridDataLink.
		/// </summary>
		public TGridDataLink(TCustomDBGrid AGrid) : base()
		{
			FGrid = AGrid;
			VisualControl = true;
		}
		/// <summary>
		/// Destructor TGridDataLink.
		/// </summary>
		public override void Dispose()
		{
			// Repeated Dispose calls do nothing. The field map is cleared before the base link is
			// disposed.
			if (!Disposed_)
			{
				ClearMapping();
				base.Dispose();
				Disposed_ = true;
			}
		}
		#endregion

		/// <summary>
		/// Nested Method AddMapping.
		/// </summary>
		public bool AddMapping([In] string FieldName)
		{
			int I = 0;
			bool Result = true;
			// Adding raises once the count reaches 268435455. The same value caps how far the map
			// can grow below.
			if (FFieldCount >= 268435455)
			{
				Borland.Vcl.Units.DBGrids.RaiseGridError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STooManyColumns"));
			}
			TField F;
			// In sparse mode an unknown name gives null and becomes a -1 entry. Otherwise
			// FieldByName raises for an unknown name.
			if (SparseMap)
			{
				F = DataSet.FindField(FieldName);
			}
			else
			{
				F = DataSet.FieldByName(FieldName);
			}
			// The map grows only when every slot is used. It starts at 8 and then doubles, e.g. 8
			// full -> 16, 16 full -> 32.
			if (FFieldCount == (FFieldMap != null ? FFieldMap.Length : 0))
			{
				int[] vr4 = FFieldMap;
				I = (vr4 != null ? vr4.Length : 0);
				if (I == 0)
				{
					I = 8;
				}
				else
				{
					I = I + I;
				}
				// If doubling still does not exceed the count, the count plus one is used instead.
				if (I < FFieldCount)
				{
					I = FFieldCount + 1;
				}
				if (I > 268435455)
				{
					I = 268435455;
				}
				int[] t1 = this.FFieldMap;
				int NewLength = I;
				// The new length is never negative. Existing entries are copied up to the shorter
				// of the old and new lengths.
				if (I < 0)
				{
					NewLength = 0;
				}
				int[] t2 = new int[NewLength];
				if ((I > 0) && (t1 != null))
				{
					int LI = t1.Length;
					if (LI > I)
					{
						LI = I;
					}
					if (LI > 0)
					{
						System.Array.Copy(t1, t2, LI);
					}
				}
				this.FFieldMap = t2;
			}
			if (F != null)
			{
				// The stored value is the field's position in FieldList. FreeNotification makes
				// the grid hear when that field is freed.
				FFieldMap[FFieldCount] = DataSet.FieldList.IndexOfObject(F);
				F.FreeNotification(FGrid);
			}
			else
			{
				FFieldMap[FFieldCount] = -1;
			}
			// The count advances only after the slot is written. Result is always true.
			FFieldCount = FFieldCount + 1;
			return Result;
		}
		
		/// <summary>
		/// Nested Method ClearMapping.
		/// </summary>
		public void ClearMapping()
		{
			// After this, the next AddMapping starts again with a capacity of 8.
			FFieldMap = null;
			FFieldCount = 0;
		}
		
		/// <summary>
		/// Nested Method Modified.
		/// </summary>
		public void Modified()
		{
			FModified = true;
		}
		
		/// <summary>
		/// Nested Method Reset.
		/// </summary>
		public void Reset()
		{
			// With unsaved grid edits, the grid reloads the current record. Otherwise the
			// dataset's own edit is cancelled.
			if (FModified)
			{
				RecordChanged(null);
			}
			else
			{
				DataSet.Cancel();
			}
		}

		/// <summary>
		/// Class Constructor.
		/// </summary>
		static TGridDataLink()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
		}
		#pragma warning restore 108
	}
	/// <summary>
	/// Nested Type TDBGridColumns
	/// </summary>
	[TUnitName("Borland.Vcl.DBGrids")]
	public  class TDBGridColumns : TCollection
	{
		#pragma warning disable 108

		/// <summary>
		/// Nested Field FGrid.
		/// </summary>
		internal TCustomDBGrid FGrid;

		/// <summary>
		/// Nested Method GetColumn.
		/// </summary>
		internal TColumn GetColumn(int Index)
		{
			// An item that is not a TColumn comes back as null.
			TColumn Result = base[Index] as TColumn;
			return Result;
		}
		
		/// <summary>
		/// Nested Method InternalAdd.
		/// </summary>
		internal TColumn InternalAdd()
		{
			TColumn Result = Add();
			// Columns added here are marked not stored. GetState treats a first column with
			// IsStored false as the default layout.
			Result.IsStored = false;
			return Result;
		}
		
		/// <summary>
		/// Nested Method SetColumn.
		/// </summary>
		internal void SetColumn(int Index, TColumn Value)
		{
			// The existing column copies the given one's properties. The item reference itself is
			// not replaced.
			this[Index].Assign(Value);
		}
		
		/// <summary>
		/// Nested Method SetState.
		/// </summary>
		internal void SetState(TDBGridColumnsState NewState)
		{
			// Setting the current state again does nothing. csDefault empties the collection, and
			// any other state builds one column per dataset field.
			if (NewState != State)
			{
				switch (NewState)
				{
					case TDBGridColumnsState.csDefault:
					{
						Clear();
						break;
					}
					default:
					{
						RebuildColumns();
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Nested Method GetState.
		/// </summary>
		internal TDBGridColumnsState GetState()
		{
			// Only the first column decides the state, and an empty collection counts as
			// csDefault.
			TDBGridColumnsState Result = (Count > 0) && this[0].IsStored ? TDBGridColumnsState.csCustomized : TDBGridColumnsState.csDefault;
			return Result;
		}
		
		/// <summary>
		/// Nested Method GetOwner.
		/// </summary>
		protected internal override MarshalByRefObject GetOwner()
		{
			MarshalByRefObject Result = FGrid;
			return Result;
		}
		
		/// <summary>
		/// Nested Method Update.
		/// </summary>
		protected internal override void Update(TCollectionItem Item)
		{
			// Changes are ignored while the grid is loading. A null item means the whole
			// collection changed and triggers a full relayout.
			if ((FGrid != null) && (TComponentHelper.get_ComponentState(FGrid) & TComponentState.csLoading) == 0)
			{
				if (Item == null)
				{
					FGrid.LayoutChanged();
				}
				else
				{
					// A single column is repainted at its raw grid index, and its width is copied
					// into the grid.
					int ARawCol = FGrid.DataToRawColumn(Item.Index);
					FGrid.InvalidateCol(ARawCol);
					FGrid[ARawCol] = (Item as TColumn).Width;
				}
			}
		}

		#region Properties
		/// <summary>
		/// Property State.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TDBGridColumnsState State
		{
			get
			{
				return GetState();
			}
			set
			{
				SetState(value);
			}
		}

		/// <summary>
		/// Property Grid.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TCustomDBGrid Grid
		{
			get
			{
				return FGrid;
			}
		}

		/// <summary>
		/// Property Items.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Items")]
		[System.ComponentModel.Browsable(false)]
		public TColumn this[int Index]
		{
			get
			{
				return GetColumn(Index);
			}
			set
			{
				SetColumn(Index, value);
			}
		}
		#endregion

		#region Type Meta Data
		/// <summary>
		/// Type Information for TDBGridColumns.
		/// </summary>
		[CLSCompliant(false),ComVisible(false)]
		public class  yy : TCollection.kg
		{
			
			/// <summary>
			/// Represents the virtual class (Class of) TDBGridColumns.
			/// </summary>
			public static yy bmf;
			
			/// <summary>
			/// Constructor yy.
			/// </summary>
			public yy()
			{
				this.FInstanceTypeHandle = typeof(TDBGridColumns).TypeHandle;
				this.FClassParent = TCollection.kg.axt;
			}
			
			/// <summary>
			/// Class constructor.
			/// </summary>
			static yy()
			{
				bmf = new TDBGridColumns.yy();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDBGridColumns).TypeHandle);
			}
			
			#region XInitMethods
			/// <summary>
			/// Nested Constructor Create, replaces .ctor(TCustomDBGrid,ColumnClass).
			/// </summary>
			/* nested constructor TDBGridColumns.Create */
			public override object __n44d8890f883820620ec58307(TCustomDBGrid Grid, [TAliasType(typeof(TColumn.yz))] TColumn.yz ColumnClass)
			{
				var tmp = new TDBGridColumns(Grid, ColumnClass); 
				return tmp;
			}
			#endregion
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Constructor TDBGridColumns.
		/// </summary>
		public TDBGridColumns(TCustomDBGrid Grid, [TAliasType(typeof(TColumn.yz))] TColumn.yz ColumnClass) : base(ColumnClass)
		{
			FGrid = Grid;
		}
		#endregion

		/// <summary>
		/// Nested Method Add.
		/// </summary>
		public TColumn Add()
		{
			TColumn Result = base.Add() as TColumn;
			return Result;
		}
		
		/// <summary>
		/// Nested Method LoadFromFile.
		/// </summary>
		public void LoadFromFile([In] string Filename)
		{
			TFileStream S = new TFileStream(Filename, 0);
			try
			{
				LoadFromStream(S);
			}
			finally
			{
				S.Free();
			}
		}
		
		/// <summary>
		/// Nested Method LoadFromStream.
		/// </summary>
		public void LoadFromStream(TStream S)
		{
			hk ColHold = new hk(null);
			try
			{
				// The stream is read into a separate columns object, so a failed read leaves this
				// collection unchanged. Assign runs only after the read succeeds.
				ColHold.Columns = FGrid.CreateColumns();
				S.ReadComponent(ColHold);
				Assign(ColHold.Columns);
			}
			finally
			{
				// The temporary columns are freed before their holder.
				ColHold.Columns.Free();
				ColHold.Free();
			}
		}
		
		/// <summary>
		/// Nested Method RestoreDefaults.
		/// </summary>
		public void RestoreDefaults()
		{
			// Per-column change notices are batched, and EndUpdate runs even if one restore
			// raises.
			BeginUpdate();
			try
			{
				int I = 0;
				int i1 = 0;
				int ii2 = Count - 1;
				I = i1;
				int ii1 = I;
				if (ii2 >= ii1)
				{
					ii2++;
					do 
					{
						this[I].RestoreDefaults();
						I = I + 1;
					}
					while (I != ii2);
				}
			}
			finally
			{
				EndUpdate();
			}
		}
		
		/// <summary>
		/// Nested Method RebuildColumns.
		/// </summary>
		public void RebuildColumns()
		{
			// Without a grid, data source or dataset, the columns are simply cleared.
			if ((FGrid != null) && (FGrid.DataSource != null) && (FGrid.DataSource.DataSet != null))
			{
				FGrid.BeginLayout();
				try
				{
					Clear();
					AddFieldColumns(this, FGrid.DataSource.DataSet.Fields, 0);
				}
				finally
				{
					// EndLayout always balances BeginLayout, even if adding columns raises.
					FGrid.EndLayout();
				}
			}
			else
			{
				Clear();
			}
		}
		
		/// <summary>
		/// Nested Method SaveToFile.
		/// </summary>
		public void SaveToFile([In] string Filename)
		{
			TStream S = new TFileStream(Filename, ushort.MaxValue);
			try
			{
				SaveToStream(S);
			}
			finally
			{
				S.Free();
			}
		}
		
		/// <summary>
		/// Nested Method SaveToStream.
		/// </summary>
		public void SaveToStream(TStream S)
		{
			hk ColHold = new hk(null);
			try
			{
				// The holder only references this collection, so only the holder is freed
				// afterwards.
				ColHold.Columns = this;
				S.WriteComponent(ColHold);
			}
			finally
			{
				ColHold.Free();
			}
		}

		/// <summary>
		/// Adds a column for each field, descending into object and array fields.
		/// </summary>
		private static void AddFieldColumns([In] TDBGridColumns Self, TFields Fields, int Depth)
		{
			Depth = Depth + 1;
			int I = 0;
			int ii2 = Fields.Count - 1;
			int ii1 = I;
			if (ii2 >= ii1)
			{
				ii2++;
				do 
				{
					// Each column is added before its subfields. An ADT or array column is
					// therefore followed directly by its children, named by FullName.
					Self.Add().FieldName = Fields[I].FullName;
					TFieldType DataType = Fields[I].DataType;
					if ((DataType == TFieldType.ftADT) || (DataType == TFieldType.ftArray))
					{
						// The cast relies on ftADT and ftArray fields being TObjectField
						// instances.
						AddFieldColumns(Self, ((TObjectField)Fields[I]).Fields, Depth);
					}
					I = I + 1;
				}
				while (I != ii2);
			}
		}

		/// <summary>
		/// Class Constructor.
		/// </summary>
		static TDBGridColumns()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
		}
		#pragma warning restore 108
	}
}
