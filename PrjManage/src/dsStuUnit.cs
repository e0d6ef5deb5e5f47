/*
 * Defines a typed ADO.NET DataSet holding one table, Student, whose rows carry a string ID plus
 * Name, Birth, ClsID and Dorm columns. dsStu owns the table and keeps a cached reference to it,
 * and StudentDataTable caches its five DataColumn objects so that StudentRow properties can read
 * and write cells without looking columns up by name. Whenever the schema is rebuilt (XML reading,
 * deserialization, cloning, removal of a table or relation), InitVars must run so these cached
 * references point at the live table and columns. Row change and delete notifications are
 * forwarded to typed handlers that receive a StudentRowChangeEvent wrapping the StudentRow.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;

namespace dsStuUnit
{
	[Serializable, DesignerCategory("code"), ToolboxItem(true)]
	[DebuggerStepThrough]
	public class dsStu : DataSet
	{
		/// <summary>
		/// Cached reference to the "Student" table in Tables; refreshed by InitVars and null when
		/// no such table is present.
		/// </summary>
		private StudentDataTable tableStudent;
		
		public dsStu()
		{
			// Builds the default schema first, then subscribes to collection changes so that later
			// removals re-sync the cached table reference.
			this.InitClass();
			CollectionChangeEventHandler value = new CollectionChangeEventHandler(this.SchemaChanged);
			this.Tables.CollectionChanged += value;
			this.Relations.CollectionChanged += value;
		}
		
		/// <summary>
		/// Deserialization constructor: rebuilds the schema from the serialized "XmlSchema" string
		/// when one is present, otherwise falls back to the default schema, and then loads the
		/// serialized data.
		/// </summary>
		protected dsStu(SerializationInfo info, StreamingContext context)
		{
			string text = info.GetValue("XmlSchema", typeof(string)) as string;
			if (!string.IsNullOrEmpty(text))
			{
				DataSet dataSet = new DataSet();
				// The schema goes into a scratch DataSet first, with DTD processing prohibited, so
				// that its properties and tables can be copied into this instance.
				dataSet.ReadXmlSchema(new XmlTextReader(new StringReader(text)) { DtdProcessing = DtdProcessing.Prohibit });
				if (dataSet.Tables["Student"] != null)
				{
					// The typed table created here has no columns yet; the Merge below adds them
					// from the scratch DataSet because of MissingSchemaAction.Add.
					base.Tables.Add(new StudentDataTable(dataSet.Tables["Student"]));
				}
				this.DataSetName = dataSet.DataSetName;
				this.Prefix = dataSet.Prefix;
				this.Namespace = dataSet.Namespace;
				this.Locale = dataSet.Locale;
				this.CaseSensitive = dataSet.CaseSensitive;
				this.EnforceConstraints = dataSet.EnforceConstraints;
				base.Merge(dataSet, false, MissingSchemaAction.Add);
				// Must come after Merge, since only then do the Student table's columns exist for
				// InitVars to cache.
				this.InitVars();
			}
			else
			{
				this.InitClass();
			}
			// Row data is read only after the schema is in place, so the values land in the typed
			// table.
			base.GetSerializationData(info, context);
			// Subscribed last so that the schema rebuild above does not trigger SchemaChanged.
			CollectionChangeEventHandler value = new CollectionChangeEventHandler(this.SchemaChanged);
			this.Tables.CollectionChanged += value;
			this.Relations.CollectionChanged += value;
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
		public StudentDataTable Student
		{
			get
			{
				return this.tableStudent;
			}
		}
		
		public override DataSet Clone()
		{
			// The base clone copies the schema into a new dsStu, but its cached fields would still
			// be unset; InitVars binds them to the clone's own tables.
			dsStu dsStu = base.Clone() as dsStu;
			dsStu.InitVars();
			return dsStu;
		}
		
		protected override bool ShouldSerializeTables()
		{
			return false;
		}
		
		protected override bool ShouldSerializeRelations()
		{
			return false;
		}
		
		/// <summary>
		/// Replaces the whole content with what the reader yields: Reset empties the set, the XML
		/// is read into a scratch DataSet, and its schema and data are moved in the same way as in
		/// the deserialization constructor.
		/// </summary>
		protected override void ReadXmlSerializable(XmlReader reader)
		{
			this.Reset();
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(reader);
			if (dataSet.Tables["Student"] != null)
			{
				base.Tables.Add(new StudentDataTable(dataSet.Tables["Student"]));
			}
			this.DataSetName = dataSet.DataSetName;
			this.Prefix = dataSet.Prefix;
			this.Namespace = dataSet.Namespace;
			this.Locale = dataSet.Locale;
			this.CaseSensitive = dataSet.CaseSensitive;
			this.EnforceConstraints = dataSet.EnforceConstraints;
			base.Merge(dataSet, false, MissingSchemaAction.Add);
			this.InitVars();
		}
		
		protected override XmlSchema GetSchemaSerializable()
		{
			// Writes this set's schema to memory and reparses it as an XmlSchema object.
			MemoryStream memoryStream = new MemoryStream();
			base.WriteXmlSchema(new XmlTextWriter(memoryStream, null));
			// Rewinds to the start; otherwise the reader would begin at the end of the written
			// stream and find nothing.
			memoryStream.Position = 0L;
			return XmlSchema.Read(new XmlTextReader(memoryStream), null);
		}
		
		/// <summary>
		/// Rebinds the cached table by name, and that table's cached columns; if "Student" is
		/// absent the field becomes null and the column step is skipped.
		/// </summary>
		protected internal void InitVars()
		{
			this.tableStudent = (base.Tables["Student"] as StudentDataTable);
			if (this.tableStudent != null)
			{
				this.tableStudent.InitVars();
			}
		}
		
		/// <summary>
		/// Default schema: sets the set-level properties and adds a fresh StudentDataTable whose
		/// own constructor creates the columns and the ID key.
		/// </summary>
		private void InitClass()
		{
			this.DataSetName = "dsStu";
			this.Prefix = "";
			this.Namespace = "http://www.changeme.now/dsStu.xsd";
			this.Locale = new System.Globalization.CultureInfo("zh-CN");
			this.CaseSensitive = false;
			this.EnforceConstraints = true;
			this.tableStudent = new StudentDataTable();
			base.Tables.Add(this.tableStudent);
		}
		
		private bool ShouldSerializeStudent()
		{
			return false;
		}
		
		/// <summary>
		/// Only removals need handling, because a removed Student table would otherwise stay
		/// cached; additions are picked up when InitVars is next called.
		/// </summary>
		private void SchemaChanged(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == CollectionChangeAction.Remove)
			{
				this.InitVars();
			}
		}
		
		public dsStu(string dataSetName) : 
#pragma warning disable
				base(dataSetName)
#pragma warning restore
		{
		}

		[DebuggerStepThrough]
		public class StudentRowChangeEvent : EventArgs
		{
			/// <summary>
			/// Row and action captured when the event is raised; both are read-only afterwards.
			/// </summary>
			private StudentRow eventRow;
			
			private DataRowAction eventAction;
			
			public StudentRowChangeEvent(StudentRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}
			
			[Browsable(false)]
			public StudentRow Row
			{
				get
				{
					return this.eventRow;
				}
			}
			
			[Browsable(false)]
			public DataRowAction Action
			{
				get
				{
					return this.eventAction;
				}
			}
		}

		[DebuggerStepThrough]
		public class StudentRow : DataRow
		{
			private StudentDataTable tableStudent;
			
			protected internal StudentRow(DataRowBuilder rb) : 
#pragma warning disable
					base(rb)
#pragma warning restore
			{
				// Caches the owning typed table so that the property accessors can reach its
				// column objects.
				this.tableStudent = (base.Table as StudentDataTable);
			}
			
			[Browsable(false)]
			public string ID
			{
				get
				{
					// ID has AllowDBNull set to false, so a stored row always holds a string here.
					return this[this.tableStudent.IDColumn] as string;
				}
				set
				{
#pragma warning disable
					this[this.tableStudent.IDColumn] = value;
#pragma warning restore
				}
			}
			
			[Browsable(false)]
			public string Name
			{
				get
				{
					try
					{
						// The as cast returns null for a DBNull cell rather than throwing;
						// IsNameNull tells whether the cell is actually DBNull.
						return this[this.tableStudent.NameColumn] as string;
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("无法获取值，因为它是 DBNull。", e);
					}
				}
				set
				{
#pragma warning disable
					this[this.tableStudent.NameColumn] = value;
#pragma warning restore
				}
			}
			
			[Browsable(false)]
			public DateTime Birth
			{
				get
				{
					try
					{
						// The unboxing cast fails on DBNull with InvalidCastException, which is
						// rethrown as StrongTypingException; check IsBirthNull before reading.
						return (DateTime)this[this.tableStudent.BirthColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("无法获取值，因为它是 DBNull。", e);
					}
				}
				set
				{
#pragma warning disable
					this[this.tableStudent.BirthColumn] = value;
#pragma warning restore
				}
			}
			
			[Browsable(false)]
			public string ClsID
			{
				get
				{
					try
					{
						return this[this.tableStudent.ClsIDColumn] as string;
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("无法获取值，因为它是 DBNull。", e);
					}
				}
				set
				{
#pragma warning disable
					this[this.tableStudent.ClsIDColumn] = value;
#pragma warning restore
				}
			}
			
			[Browsable(false)]
			public string Dorm
			{
				get
				{
					try
					{
						return this[this.tableStudent.DormColumn] as string;
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("无法获取值，因为它是 DBNull。", e);
					}
				}
				set
				{
#pragma warning disable
					this[this.tableStudent.DormColumn] = value;
#pragma warning restore
				}
			}
			
			public bool IsNameNull()
			{
				return base.IsNull(this.tableStudent.NameColumn);
			}
			
			public void SetNameNull()
			{
#pragma warning disable
				// Stores DBNull in the cell; the column allows it, unlike ID.
				this[this.tableStudent.NameColumn] = Convert.DBNull;
#pragma warning restore
			}
			
			public bool IsBirthNull()
			{
				return base.IsNull(this.tableStudent.BirthColumn);
			}
			
			public void SetBirthNull()
			{
#pragma warning disable
				this[this.tableStudent.BirthColumn] = Convert.DBNull;
#pragma warning restore
			}
			
			public bool IsClsIDNull()
			{
				return base.IsNull(this.tableStudent.ClsIDColumn);
			}
			
			public void SetClsIDNull()
			{
#pragma warning disable
				this[this.tableStudent.ClsIDColumn] = Convert.DBNull;
#pragma warning restore
			}
			
			public bool IsDormNull()
			{
				return base.IsNull(this.tableStudent.DormColumn);
			}
			
			public void SetDormNull()
			{
#pragma warning disable
				this[this.tableStudent.DormColumn] = Convert.DBNull;
#pragma warning restore
			}
		}

		[DebuggerStepThrough]
		public class StudentDataTable : DataTable, IEnumerable
		{
			/// <summary>
			/// Column fields set by InitClass when the table is built with its default schema, or
			/// by InitVars after a schema is merged or cloned in.
			/// </summary>
			private DataColumn columnID;
			
			private DataColumn columnName;
			
			private DataColumn columnBirth;
			
			private DataColumn columnClsID;
			
			private DataColumn columnDorm;

			/// <summary>
			/// Typed handlers invoked after the standard DataTable event of the same kind; each
			/// receives the row cast to StudentRow together with the action.
			/// </summary>
			public StudentRowChangeEventHandler StudentRowChanged;

			public StudentRowChangeEventHandler StudentRowChanging;

			public StudentRowChangeEventHandler StudentRowDeleted;

			public StudentRowChangeEventHandler StudentRowDeleting;
			
			protected internal StudentDataTable() : 
#pragma warning disable
					base("Student")
#pragma warning restore
			{
				this.InitClass();
			}
			
			/// <summary>
			/// Copies table-level settings from a table read from XML or a schema, taking
			/// CaseSensitive, Locale and Namespace only where they differ from the source DataSet's
			/// values; columns and rows are not copied here.
			/// </summary>
			protected internal StudentDataTable(DataTable table) : 
#pragma warning disable
					base(table.TableName)
#pragma warning restore
			{
				if (table.CaseSensitive != table.DataSet.CaseSensitive)
				{
					base.CaseSensitive = table.CaseSensitive;
				}
				if ((!(table.Locale.ToString() == table.DataSet.Locale.ToString())))
				{
					base.Locale = table.Locale;
				}
				if ((!(table.Namespace == table.DataSet.Namespace)))
				{
					base.Namespace = table.Namespace;
				}
				base.Prefix = table.Prefix;
				base.MinimumCapacity = table.MinimumCapacity;
				base.DisplayExpression = table.DisplayExpression;
			}
			
			[Browsable(false)]
			public int Count
			{
				get
				{
					return base.Rows.Count;
				}
			}
			
			protected internal DataColumn IDColumn
			{
				get
				{
					return this.columnID;
				}
			}
			
			protected internal DataColumn NameColumn
			{
				get
				{
					return this.columnName;
				}
			}
			
			protected internal DataColumn BirthColumn
			{
				get
				{
					return this.columnBirth;
				}
			}
			
			protected internal DataColumn ClsIDColumn
			{
				get
				{
					return this.columnClsID;
				}
			}
			
			protected internal DataColumn DormColumn
			{
				get
				{
					return this.columnDorm;
				}
			}
			
			[Browsable(false)]
			public StudentRow this[int index]
			{
				get
				{
					// Indexes the underlying Rows collection, so an index outside 0 to Count minus
					// 1 throws as DataRowCollection does.
					return base.Rows[index] as StudentRow;
				}
			}
			
			public void AddStudentRow(StudentRow row)
			{
#pragma warning disable
				base.Rows.Add(row);
#pragma warning restore
			}
			
			/// <summary>
			/// Values are assigned positionally through ItemArray, so their order must match the
			/// column order set in InitClass: ID, Name, Birth, ClsID, Dorm. Adding a row whose ID
			/// is null or already present fails on the ID column's not-null and unique rules.
			/// </summary>
			public StudentRow AddStudentRow(string ID, string Name, DateTime Birth, string ClsID, string Dorm)
			{
				StudentRow studentRow = this.NewRow() as StudentRow;
				studentRow.ItemArray = new object[]
				{
					ID,
					Name,
					Birth,
					ClsID,
					Dorm
				};
				base.Rows.Add(studentRow);
				return studentRow;
			}
			
			/// <summary>
			/// Searches by primary key, which InitClass sets to ID; returns null when no row has
			/// that ID.
			/// </summary>
			public StudentRow FindByID(string ID)
			{
				return base.Rows.Find(new object[]
				{
					ID
				}) as StudentRow;
			}
			
			public IEnumerator GetEnumerator()
			{
				return base.Rows.GetEnumerator();
			}
			
			public override DataTable Clone()
			{
				// Like the DataSet clone, the copy's cached column fields are rebound to its own
				// columns.
				StudentDataTable studentDataTable = base.Clone() as StudentDataTable;
				studentDataTable.InitVars();
				return studentDataTable;
			}
			
			protected override DataTable CreateInstance()
			{
				// Lets DataTable's cloning and copying create a StudentDataTable instead of a
				// plain DataTable.
				return new StudentDataTable();
			}
			
			protected internal void InitVars()
			{
				// Lookups by name return null for any column absent from the current schema.
				this.columnID = base.Columns["ID"];
				this.columnName = base.Columns["Name"];
				this.columnBirth = base.Columns["Birth"];
				this.columnClsID = base.Columns["ClsID"];
				this.columnDorm = base.Columns["Dorm"];
			}
			
			private void InitClass()
			{
				this.columnID = new DataColumn("ID", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnID);
				this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnName);
				this.columnBirth = new DataColumn("Birth", typeof(DateTime), null, MappingType.Element);
				base.Columns.Add(this.columnBirth);
				this.columnClsID = new DataColumn("ClsID", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnClsID);
				this.columnDorm = new DataColumn("Dorm", typeof(string), null, MappingType.Element);
				base.Columns.Add(this.columnDorm);
				// The final true makes this constraint the primary key on ID, which FindByID
				// depends on.
				base.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[]
				{
					this.columnID
				}, true));
				this.columnID.AllowDBNull = false;
				this.columnID.Unique = true;
			}
			
			public StudentRow NewStudentRow()
			{
				return this.NewRow() as StudentRow;
			}
			
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// Every row created for this table, including rows made by NewRow, is a
				// StudentRow, so the as casts elsewhere in the table succeed for its own rows.
				return new StudentRow(builder);
			}
			
			protected override Type GetRowType()
			{
				return typeof(StudentRow);
			}
			
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
#pragma warning disable
				// The base call raises the standard RowChanged event before the typed handler
				// runs.
				base.OnRowChanged(e);
#pragma warning restore
				if (this.StudentRowChanged != null)
				{
					this.StudentRowChanged(this, new StudentRowChangeEvent(e.Row as StudentRow, e.Action));
				}
			}
			
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
#pragma warning disable
				base.OnRowChanging(e);
#pragma warning restore
				if (this.StudentRowChanging != null)
				{
					// Runs before the change is committed, so a handler that throws here stops the
					// change.
					this.StudentRowChanging(this, new StudentRowChangeEvent(e.Row as StudentRow, e.Action));
				}
			}
			
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
#pragma warning disable
				base.OnRowDeleted(e);
#pragma warning restore
				if (this.StudentRowDeleted != null)
				{
					this.StudentRowDeleted(this, new StudentRowChangeEvent(e.Row as StudentRow, e.Action));
				}
			}
			
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
#pragma warning disable
				base.OnRowDeleting(e);
#pragma warning restore
				if (this.StudentRowDeleting != null)
				{
					// Raised before the row is marked deleted, letting a handler inspect its
					// current values.
					this.StudentRowDeleting(this, new StudentRowChangeEvent(e.Row as StudentRow, e.Action));
				}
			}
			
			public void RemoveStudentRow(StudentRow row)
			{
#pragma warning disable
				// Removing a row takes it out of the collection completely, unlike Delete, so no
				// deleted state stays behind to track.
				base.Rows.Remove(row);
#pragma warning restore
			}
			
			public StudentDataTable(string tableName) : 
#pragma warning disable
					base(tableName)
#pragma warning restore
			{
			}
		}
		
		/// <summary>
		/// Signature shared by the four typed row notification fields of StudentDataTable.
		/// </summary>
		public delegate void StudentRowChangeEventHandler(object sender, StudentRowChangeEvent e);
	}
}
