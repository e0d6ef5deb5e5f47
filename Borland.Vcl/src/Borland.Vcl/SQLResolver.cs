/*
 * Generates and runs parameterized SQL INSERT, UPDATE and DELETE statements that apply each record
 * of a provider's delta to a database table, plus SELECTs that re-read a row's current values for
 * conflict handling. InitTreeData caches per-tree table and quoting facts in a TSQLInfo that every
 * generator reads. DoUpdate, DoDelete and DoInsert all route through InternalDoUpdate, which
 * clears the shared FSQL and FParams buffers, picks a generator and hands the text and parameters
 * to DoExecSQL. Generators append lines to the SQL list and add a parameter each time they emit a
 * '?', so parameter order follows placeholder order. Static helpers recurse into ADT, array and
 * nested dataset fields, and LOB columns are written as empty locators and bound back through a
 * RETURNING ... INTO clause.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using static Borland.Vcl.Units.Db;
using static Borland.Vcl.Units.SysUtils;

namespace Borland.Vcl
{
	/// <summary>
	/// FSQL and FParams are reused for every statement, so only one statement is built and run at a
	/// time.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Provider")]
	public class TSQLResolver : TCustomResolver
	{
		#region Variables
		
		/// <summary>
		/// Shared statement text, owned by this resolver: created in the constructor, freed in
		/// Dispose and cleared before each statement is generated.
		/// </summary>
		private TStringList FSQL;
		/// <summary>
		/// Parameter list paired with FSQL; entries are appended in the same order as the '?'
		/// markers in the text.
		/// </summary>
		private TParams FParams;
		
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Yields null when the base provider is not a TDataSetProvider, so everything that
		/// dereferences Provider relies on a TDataSetProvider owner.
		/// </summary>
		protected internal virtual TDataSetProvider GetProvider()
		{
			return base.Provider as TDataSetProvider;
		}
		
		/// <summary>
		/// Appends 'where' and one ' condition and' line per qualifying field, recursing into ADT
		/// fields through GenWhereSQLNestedBlock; an alias of 'B' marks conditions as belonging to
		/// a nested object row. Raises SNoKeySpecified when no field qualifies, since an empty
		/// clause would be left.
		/// </summary>
		protected internal virtual void GenWhereSQL(TUpdateTree Tree, TStrings SQL, TParams Params, TUpdateMode GenUpdateMode, string Alias)
		{
			int i, j;
			bool NoKeys;
			string Temp;
			
			SQL.Add("where");
			NoKeys = true;
			{
				i = 0; j = Tree.Delta.FieldCount - 1;
				if (i <= j) {
					do {
						if (GenWhereSQLNestedBlock(this, Tree, SQL, Params, Tree.Delta.Fields[i], Alias == "B", GenUpdateMode, 
						Alias)) NoKeys = false;
						++i;
					} while (i != j + 1);
				}
			}
			if (NoKeys) DatabaseError(Borland.Delphi.Units.System.bqm(typeof(MidConst), "Borland.Vcl.MidConst:SNoKeySpecified"), null);
			
			// Every condition line ends with ' and', so dropping the last four characters of the
			// final line closes the clause; e.g. ' "ID" = ? and' becomes ' "ID" = ?'.
			Temp = SQL[SQL.Count - 1];
			SQL[SQL.Count - 1] = Temp.Substring(0, Temp.Length - 4);
		}
		
		protected internal virtual void GenInsertSQL(TUpdateTree Tree, TStrings SQL, TParams Params)
		{
			int RetParams;
			int i, j;
			string FieldLine;
			string ParamLine;
			object V;
			TSQLInfo Data;
			
			Data = Tree.Data;
			
			SQL.Clear();
			
			// For a nested-table row the target is the parent's collection, selected from the
			// parent table under alias A and limited by the parent's key fields; the column list
			// is then omitted below.
			if (Tree.IsNested) 
			{
				SQL.Add(Format("insert into the (select %s FROM %s %s", 
				new object[]{Borland.Vcl.Units.Provider.QuoteFullName(Tree.Name, Data.QuoteChar), 
				((TSQLInfo)Tree.Parent.Data).QuotedTable, 'A'}));

				GenWhereSQL(Tree.Parent, SQL, Params, TUpdateMode.upWhereKeyOnly, "A");


				SQL.Add(")");
			} 
			else SQL.Add(Format("insert into %s", new object[]{Data.QuotedTable}));
			
			// Both lines start as '  (' and each included field appends its text followed by ', ',
			// so the trailing two characters are cut when the lines are closed.
			FieldLine = "  (";
			ParamLine = FieldLine;
			
			RetParams = 0;
			{
				i = 0; j = Tree.Delta.FieldCount - 1;
				if (i <= j) {
					do {
						
						GenInsertSQLNestedBlock(this, Tree, Params, Tree.Delta.Fields[i], ref FieldLine, ref ParamLine);
						
						// Counts written LOB fields, which are inserted as empty locators and
						// filled through RETURNING; with InformixLob set they are not counted.
						if (Tree.Delta.Fields[i].DataType >= TFieldType.ftOraBlob && Tree.Delta.Fields[i].DataType <= TFieldType.ftOraClob && UseFieldInUpdate(Tree.Delta.Fields[i]) && !Borland.Vcl.Units.Provider.InformixLob) 
							++RetParams;
						
						++i;
					} while (i != j + 1);
				}
			}
			
			// Only ordinary tables get a column list, e.g. '  ("ID", "NAME", ' becomes '  ("ID",
			// "NAME")'.
			if (!Tree.IsNested) 
				SQL.Add(FieldLine.Substring(0, FieldLine.Length - 2) + ")");

			SQL.Add("values");
			SQL.Add(ParamLine.Substring(0, ParamLine.Length - 2) + ")");
			
			// Builds ' RETURNING col , col INTO ? , ?'; i counts down so a comma follows every
			// name but the last, and each name gets a parameter holding the new value, or the old
			// one when the field was not changed.
			if (RetParams > 0) 
			{
				SQL.Add(" RETURNING ");
				
				i = RetParams;
				j = 0;
				{
					int _b = Tree.Delta.FieldCount - 1;
					if (j <= _b) {
						do {
							if (Tree.Delta.Fields[j].DataType >= TFieldType.ftOraBlob && Tree.Delta.Fields[j].DataType <= TFieldType.ftOraClob && UseFieldInUpdate(Tree.Delta.Fields[j])) 
							{
								--i;
								SQL.Add(Format("%s ", new object[]{Tree.Delta.Fields[j].FullName}));
								if (i > 0) SQL.Add(", ");
								
								V = Tree.Delta.Fields[j].NewValue;
								if (Variants.VarIsClear(V)) V = Tree.Delta.Fields[j].OldValue;
								((TParam)Params.Add()).AssignFieldValue(Tree.Delta.Fields[j], V);
							}
						} while (j++ != _b);
					}
				}
				
				SQL.Add("INTO ");
				
				// Emits one '?' per returned column so the INTO list matches the RETURNING list.
				if (RetParams > 0) 
				{
					do 
					{
						SQL.Add("? ");
						--RetParams;
						if (RetParams > 0) SQL.Add(", ");
					} while (!(RetParams <= 0));
				}
			}
		}
		
		/// <summary>
		/// Nested rows are deleted from the parent's collection under alias B so GenWhereSQL writes
		/// alias-qualified conditions; the record's own where clause follows the provider's
		/// UpdateMode.
		/// </summary>
		protected internal virtual void GenDeleteSQL(TUpdateTree Tree, TStrings SQL, TParams Params, string Alias)
		{
			TSQLInfo Data;
			
			Data = Tree.Data;
			
			SQL.Clear();
			
			if (Tree.IsNested) 
			{
				Alias = "B";
				SQL.Add(Format("delete the (select %s FROM %s %s", new object[]{Borland.Vcl.Units.Provider.QuoteFullName(Tree.Name, Data.QuoteChar), ((TSQLInfo)Tree.Parent.Data).QuotedTable, 'A'})
				);
				// The parent's key condition is written first, so its parameters precede those of
				// the record's own where clause.
				GenWhereSQL(Tree.Parent, SQL, Params, TUpdateMode.upWhereKeyOnly, "A");
				SQL.Add(Format(") %s", new object[]{Alias}));
			} else SQL.Add(Format("delete from %s %s", new object[]{Data.QuotedTable, Alias}));

			GenWhereSQL(Tree, SQL, Params, Provider.UpdateMode, Alias);
		}
		
		/// <summary>
		/// Builds an update with a set list, a where clause by the provider's UpdateMode and, for
		/// LOB fields, a RETURNING clause. Unlike the insert and delete generators it does not
		/// clear SQL itself; InternalDoUpdate clears FSQL beforehand.
		/// </summary>
		protected internal virtual void GenUpdateSQL(TUpdateTree Tree, TStrings SQL, TParams Params, string Alias)
		{
			int i, j;
			int RetParams;
			string S;
			object V;
			bool HasFieldNames;
			TSQLInfo Data;
			
			Data = Tree.Data;
			
			if (Tree.IsNested) 
			{
				Alias = "B";
				SQL.Add(Format("update the (select %s FROM %s %s", new object[]{Borland.Vcl.Units.Provider.QuoteFullName(Tree.Name, Data.QuoteChar), ((TSQLInfo)Tree.Parent.Data).QuotedTable, 'A'})
				);
				GenWhereSQL(Tree.Parent, SQL, Params, TUpdateMode.upWhereKeyOnly, "A");
				SQL.Add(Format(") %s set", new object[]{Alias}));
			} else SQL.Add(Format("update %s %s set", new object[]{Data.QuotedTable, Alias}));
			
			HasFieldNames = false;
			RetParams = 0;
			{
				j = Tree.Delta.FieldCount - 1;
				i = 0;
				if (i <= j) {
					do {
						if (Tree.Delta.Fields[i].DataType >= TFieldType.ftOraBlob && Tree.Delta.Fields[i].DataType <= TFieldType.ftOraClob && UseFieldInUpdate(Tree.Delta.Fields[i]) && !Borland.Vcl.Units.Provider.InformixLob) 
							++RetParams;
						
						if (GenUpdateSQLNestedBlock(this, Tree, SQL, Params, Alias, Tree.Delta.Fields[i], Alias == "B", false)) 
							HasFieldNames = true;
						
						++i;
					} while (i != j + 1);
				}
			}
			
			// With no field in the set list there is nothing to change; emptying the list makes
			// InternalDoUpdate skip execution.
			if (!HasFieldNames) SQL.Clear(); 
			else 
			{
				// Each set line ends with a comma; removing the last character of the final one
				// closes the list before the where clause.
				S = SQL[SQL.Count - 1];
				SQL[SQL.Count - 1] = S.Substring(0, S.Length - 1);
				
				GenWhereSQL(Tree, SQL, Params, Provider.UpdateMode, Alias);
				
				if (RetParams > 0) 
				{
					SQL.Add(" RETURNING ");
					
					i = RetParams;
					j = 0;
					{
						int _b = Tree.Delta.FieldCount - 1;
						if (j <= _b) {
							do {
								if (Tree.Delta.Fields[j].DataType >= TFieldType.ftOraBlob && Tree.Delta.Fields[j].DataType <= TFieldType.ftOraClob && UseFieldInUpdate(Tree.Delta.Fields[j])) 
								{
									--i;
									SQL.Add(Format("%s ", new object[]{Tree.Delta.Fields[j].FullName}));
									if (i > 0) SQL.Add(", ");
									
									V = Tree.Delta.Fields[j].NewValue;
									if (Variants.VarIsClear(V)) V = Tree.Delta.Fields[j].OldValue;
									((TParam)Params.Add()).AssignFieldValue(Tree.Delta.Fields[j], V);
								}
							} while (j++ != _b);
						}
					}
						SQL.Add("INTO ");
					
					if (RetParams > 0) 
					{
						do 
						{
							SQL.Add("? ");
							--RetParams;
							if (RetParams > 0) SQL.Add(", ");
						} while (!(RetParams <= 0));
					}
				}
			}
		}
		
		/// <summary>
		/// Builds 'select &lt;columns&gt; from table alias where ...', skipping reference and
		/// nested dataset fields and listing only data fields flagged pfInUpdate; the where mode
		/// defaults to key fields only.
		/// </summary>
		protected internal virtual void GenSelectSQL(TUpdateTree Tree, TStrings SQL, TParams Params, string Alias, TUpdateMode Mode = TUpdateMode.upWhereKeyOnly)
		{
			TField Field;
			int j;
			int i;
			string S;
			TSQLInfo Data;
			
			Data = Tree.Data;
			
			SQL.Add("select");
			j = Tree.Delta.FieldCount - 1;
			i = 0;
			if (i <= j) {
				do {
					Field = Tree.Delta.Fields[i];
					switch (Field.DataType)
					{
						case TFieldType.ftReference:
						case TFieldType.ftDataSet:
							break;
						default:
							if (Field.FieldKind == TFieldKind.fkData && (Field.ProviderFlags & TProviderFlags.pfInUpdate) != 0) 
							{
								// '%1:s' reuses argument 1, the quote character, so with QuoteChar
								// '"', an empty table prefix and Origin NAME the line is '
								// "NAME",'.
								SQL.Add(Format(" %s%s%s%1:s,", new object[]{Data.QuotedTableDot, Data.QuoteChar, Field.Origin}));
							}

							break;
					}
					++i;
				} while (i != j + 1);
			}
			
			S = SQL[SQL.Count - 1];
			SQL[SQL.Count - 1] = S.Substring(0, S.Length - 1);
			SQL.Add(Format(" from %s %s", new object[]{Data.QuotedTable, Alias}));
			
			GenWhereSQL(Tree, SQL, Params, Mode, Alias);
		}
		
		/// <summary>
		/// A field is written only when flagged pfInUpdate, of a storable type (not unknown,
		/// autoincrement, cursor or in the ADT-to-dataset range), not read-only, a data field, not
		/// hidden, assigned a new value, and its Tag is not 1.
		/// </summary>
		protected internal virtual bool UseFieldInUpdate(TField Field)
		{
			return ((Field.ProviderFlags & TProviderFlags.pfInUpdate) != 0 && 
			Field.DataType != TFieldType.ftUnknown && 
			Field.DataType != TFieldType.ftAutoInc && 
			Field.DataType != TFieldType.ftCursor && 
			!(Field.DataType >= TFieldType.ftADT && Field.DataType <= TFieldType.ftDataSet) && 
			(!Field.ReadOnly) && 
			Field.FieldKind == TFieldKind.fkData && 
			(Field.ProviderFlags & TProviderFlags.pfHidden) == 0 && 
			!Variants.VarIsClear(Field.NewValue) && 
			!Variants.VarSameValue(Field.Tag, 1));
		}
		
		/// <summary>
		/// First excludes unknown, cursor, object-range and blob fields, non-data fields and fields
		/// with Tag 1; then upWhereAll takes pfInWhere fields, upWhereChanged takes pfInWhere
		/// fields with a new value plus all key fields, and any other mode takes key fields only.
		/// </summary>
		protected internal virtual bool UseFieldInWhere(TField Field, TUpdateMode Mode)
		{
			bool result;
			
			result = Field.DataType != TFieldType.ftUnknown && 
			Field.DataType != TFieldType.ftCursor && 
			!(Field.DataType >= TFieldType.ftADT && Field.DataType <= TFieldType.ftDataSet) && 
			!Field.IsBlob() && 
			Field.FieldKind == TFieldKind.fkData && 
			!Variants.VarSameValue(Field.Tag, 1);
			
			if (result) 
			{
				switch (Mode)
				{
					case TUpdateMode.upWhereAll:
						result = (Field.ProviderFlags & TProviderFlags.pfInWhere) != 0;
						break;
					case TUpdateMode.upWhereChanged:
						result = ((Field.ProviderFlags & TProviderFlags.pfInWhere) != 0 && 
						(!Variants.VarIsClear(Field.NewValue))) || 
						(Field.ProviderFlags & TProviderFlags.pfInKey) != 0;
						break;
					default:
						result = (Field.ProviderFlags & TProviderFlags.pfInKey) != 0;
						break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// The source dataset may apply the record itself through PSUpdateRecord; only when that
		/// returns false is SQL generated and run. A non-nested tree without a table name raises
		/// SNoTableName.
		/// </summary>
		protected internal virtual void InternalDoUpdate(TUpdateTree Tree, TUpdateKind UpdateKind)
		{
			string Alias;
			
			if (!((IProviderSupport)Tree.Source).PSUpdateRecord(UpdateKind, Tree.Delta)) 
			{
				if (string.IsNullOrEmpty(Tree.Data.QuotedTable) && !Tree.IsNested) DatabaseError(Borland.Delphi.Units.System.bqm(typeof(MidConst), "Borland.Vcl.MidConst:SNoTableName"), null);

				// Alias A is used when the delta has object-typed fields, so object attributes can
				// be qualified through the alias.
				if (Tree.Data.HasObjects) Alias = "A";
				else Alias = "";
				FSQL.Clear();
				
				FParams.Clear();
				
				switch (UpdateKind)
				{
					case TUpdateKind.ukModify:
						GenUpdateSQL(Tree, FSQL, FParams, Alias);
						break;
					case TUpdateKind.ukInsert:
						GenInsertSQL(Tree, FSQL, FParams);
						break;
					case TUpdateKind.ukDelete:
						GenDeleteSQL(Tree, FSQL, FParams, Alias);
						break;
				}
				// Empty text means the generator found nothing to write, e.g. an update with no
				// changed fields.
				if (!string.IsNullOrEmpty(FSQL.Text)) DoExecSQL(FSQL, FParams);
			}
		}
		
		/// <summary>
		/// The statement runs through the provider's dataset; the returned value is taken as the
		/// affected row count and any result set is freed at once.
		/// </summary>
		protected internal virtual void DoExecSQL(TStringList SQL, TParams Params)
		{
			int ret;
			object ResultSet = null;
			ret = ((IProviderSupport)Provider.DataSet).PSExecuteStatement(SQL.Text, Params, ref ResultSet);
			TObjectHelper.Free(ResultSet);
			
			// Without poAllowMultiRecordUpdates, affecting more than one row rolls back the
			// transaction and clears TransactionStarted before raising.
			if ((Provider.Options & TProviderOptions.poAllowMultiRecordUpdates)==0 && ret > 1) 
			{
				((IProviderSupport)Provider.DataSet).PSEndTransaction(false);
				Provider.TransactionStarted = false;
				DatabaseError(Borland.Delphi.Units.System.bqm(typeof(MidConst), "Borland.Vcl.MidConst:STooManyRecordsModified"), null);
			}
			// Zero affected rows means the where clause matched no row, reported as
			// SRecordChanged.
			if (ret < 1) DatabaseError(Borland.Delphi.Units.System.bqm(typeof(DBConsts), "Borland.Vcl.DBConsts:SRecordChanged"), null);
		}
		
		/// <summary>
		/// Runs a select and, when it yields a dataset, copies its values into DataSet as current
		/// values, freeing the result even if the copy raises; DataSet is used as a TPacketDataSet.
		/// </summary>
		protected internal virtual void DoGetValues(TStringList SQL, TParams Params, TDataSet DataSet)
		{
			object curValues;
			
			curValues = Variants.Null();
			((IProviderSupport)Provider.DataSet).PSExecuteStatement(SQL.Text, Params, ref curValues);
			if (curValues != null && curValues is TDataSet) 
			{
				try 
				{
					(DataSet as TPacketDataSet).AssignCurValues(curValues as TDataSet);
				} 
				finally 
				{
					TObjectHelper.Free(curValues);
				}
			}
		}
		
		/// <summary>
		/// The three overrides differ only in the update kind passed to InternalDoUpdate.
		/// </summary>
		protected internal override void DoUpdate(TUpdateTree Tree)
		{
			InternalDoUpdate(Tree, TUpdateKind.ukModify);
		}
		
		protected internal override void DoDelete(TUpdateTree Tree)
		{
			InternalDoUpdate(Tree, TUpdateKind.ukDelete);
		}
		
		protected internal override void DoInsert(TUpdateTree Tree)
		{
			InternalDoUpdate(Tree, TUpdateKind.ukInsert);
		}
		
		/// <summary>
		/// Re-reads the stored row: selects the fields UseFieldInWhere accepts under the provider's
		/// mode, filters on key fields only and loads the result into the delta. Nothing runs when
		/// no field can be selected.
		/// </summary>
		protected internal override void InitializeConflictBuffer(TUpdateTree Tree)
		{
			string Alias;
			
			if (Tree.Data.HasObjects) Alias = "A";
			else Alias = "";
			FSQL.Clear();

			FParams.Clear();
			if (GenSelectForInitBlock(this, Tree, FSQL, Alias)) 
			{
				GenWhereSQL(Tree, FSQL, FParams, TUpdateMode.upWhereKeyOnly, Alias);
				DoGetValues(FSQL, FParams, Tree.Delta);
			}
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Typed view of the base provider through GetProvider; overriding GetProvider changes what
		/// every generator and DoExecSQL use.
		/// </summary>
		protected internal TDataSetProvider Provider
		{
			get
			{
				TDataSetProvider result;
				result = GetProvider();
				return result;
			}
		}
		#endregion
		
		/// <summary>
		/// Allocates the shared statement and parameter buffers; TParams is created without an
		/// owner.
		/// </summary>
		public TSQLResolver(TDataSetProvider AProvider):base(AProvider)
		{
			FSQL = new TStringList();
			FParams = new TParams(null);
		}
		
		/// <summary>
		/// Frees both buffers once; FreeAndNil leaves the fields null, and Disposed_ makes a second
		/// call do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!(Disposed_)) 
			{
				object SQLList = FSQL;
				SysUtils.FreeAndNil(ref SQLList); FSQL = SQLList as TStringList;
				object ParamList = FParams;
				SysUtils.FreeAndNil(ref ParamList); FParams = ParamList as TParams;
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// InitTreeData allocates nothing per tree, so there is nothing to release.
		/// </summary>
		public override void FreeTreeData(TUpdateTree Tree)
		{
		}
		
		/// <summary>
		/// Builds the TSQLInfo every generator reads: whether the source is SQL-based, the quote
		/// character (empty unless poUseQuoteChar is set), the quoted table name, a column prefix
		/// and whether any object field exists.
		/// </summary>
		public override void InitTreeData(TUpdateTree Tree)
		{
			int i, j;
			TSQLInfo Data = default(TSQLInfo);

			Data.IsSQLBased = ((IProviderSupport)Tree.Source).PSIsSQLBased();
			if ((Provider.Options & TProviderOptions.poUseQuoteChar) != 0) 
				Data.QuoteChar = ((IProviderSupport)Tree.Source).PSGetQuoteChar();
			else Data.QuoteChar = "";
			// Table name order: the delta's TABLE_NAME optional parameter, else the source's own
			// name; the provider's DoGetTableName may then replace either. An empty result leaves
			// QuotedTable unset, which InternalDoUpdate rejects for non-nested trees.
			string tableName = Variants.VarToStr(Tree.Delta.GetOptionalParam("TABLE_NAME"));
			if (string.IsNullOrEmpty(tableName)) tableName = ((IProviderSupport)Tree.Source).PSGetTableName();
			Provider.DoGetTableName(Tree.Source, ref tableName);
			if (!string.IsNullOrEmpty(tableName)) Data.QuotedTable = QuoteTableName(Data.IsSQLBased, Data.QuoteChar, tableName);
			
			// SQL-based sources get bare column names; others prefix each column with the quoted
			// table and a dot, e.g. '"T".'.
			if (Data.IsSQLBased) Data.QuotedTableDot = "";
			else Data.QuotedTableDot = Data.QuotedTable + ".";
			
			Data.HasObjects = false;
			i = 0; j = Tree.Delta.FieldCount - 1;
			if (i <= j) {
				do {
					// Only top-level fields are checked, and the loop stops at the first object
					// field with a type name.
					if (((Tree.Delta.Fields[i]) is TObjectField) && !string.IsNullOrEmpty(((TObjectField)Tree.Delta.Fields[i]).ObjectType)) 
					{
						Data.HasObjects = true;
						break;
					}
					++i;
				} while (i != j + 1);
			}
			
			Tree.Data = Data;
		}

		/// <summary>
		/// Names starting or ending with a double quote, single quote or backtick are returned
		/// unchanged. Otherwise, for SQL-based sources the quote character is placed around each of
		/// the first two dots, then around the whole name: with '"', own.tab becomes "own"."tab"
		/// and a.b.c becomes "a"."b"."c".
		/// </summary>
		static private string QuoteTableName(bool SQLBased, /* const */ string QuoteChar, /* const */ string TableName)
		{
			System.Text.StringBuilder sb;
			int p, p2;
			string result = "";

			if (!string.IsNullOrEmpty(TableName))
			{
				switch (TableName[0])
				{
					case '"':
					case '\'':
					case '`':
						result = TableName;
						return result;
				}

				switch (TableName[TableName.Length - 1])
				{
					case '"':
					case '\'':
					case '`':
						result = TableName;
						return result;
				}

				sb = new System.Text.StringBuilder(TableName.Length + 6);
				sb.Append(TableName);
				if (SQLBased)
				{
					p = TableName.IndexOf('.');
					if ((p != -1) && (p < TableName.Length))
						p2 = TableName.IndexOf('.', p + 1);
					else
						p2 = -1;
					// The second dot is quoted first because inserting at the later position
					// leaves the earlier index p valid.
					if (p2 != -1)
					{
						sb.Insert(p2 + 1, QuoteChar);
						sb.Insert(p2, QuoteChar);
					}
					if (p != -1)
					{
						sb.Insert(p + 1, QuoteChar);
						sb.Insert(p, QuoteChar);
					}
				}
				sb.Insert(0, QuoteChar);
				sb.Append(QuoteChar);
				result = sb.ToString();
			}

			return result;
		}

		/// <summary>
		/// Writes the select list for InitializeConflictBuffer from fields UseFieldInWhere accepts
		/// and returns whether any were found; only then are the trailing comma removed and the
		/// from clause added.
		/// </summary>
		static private bool GenSelectForInitBlock(TSQLResolver Self, TUpdateTree Tree, TStrings SQL, string Alias)
		{
			int j, i;
			bool result = false;
			TSQLInfo Data;
			string S;
			
			Data = Tree.Data;
			SQL.Add("select");
			j = 0; i = Tree.Delta.FieldCount - 1;
			if (j <= i) {
				do {
					
					if (Self.UseFieldInWhere(Tree.Delta.Fields[j], Self.Provider.UpdateMode)) 
					{
						SQL.Add(Format(" %s%s%s%1:s,", new object[]{Data.QuotedTableDot, Data.QuoteChar, Tree.Delta.Fields[j].Origin})
					);

						result = true;
					}
					++j;
				} while (j != i + 1);
			}
			if (result) 
			{
				S = SQL[SQL.Count - 1];
				SQL[SQL.Count - 1] = S.Substring(0, S.Length - 1);
				SQL.Add(Format(" from %s %s", new object[]{Data.QuotedTable, Alias}));
			}
			
			return result;
		}
		
		/// <summary>
		/// Writes one condition per qualifying leaf field, recursing through ADT children with
		/// InObject set; fields of 8192 bytes or more are never compared. Conditions use the old
		/// value so the row must still match what was read, and a null or empty-array old value
		/// becomes 'is null' with no parameter.
		/// </summary>
		static private bool GenWhereSQLNestedBlock(TSQLResolver Self, TUpdateTree Tree, TStrings SQL, TParams Params, TField Field, bool InObject, TUpdateMode GenUpdateMode, string Alias)
		{
			int i, j;
			bool result = false;
			object V;
			string S;
			TSQLInfo Data;
			
			Data = Tree.Data;
			if (Field.DataType == TFieldType.ftADT) 
			{
				j = 0; i = ((TObjectField)Field).FieldCount - 1;
				if (j <= i) {
					do {
						if (GenWhereSQLNestedBlock(Self, Tree, SQL, Params, ((TObjectField)Field).Fields[j], true, GenUpdateMode, 
							Alias)) result = true;
						++j;
					} while (j != i + 1);
				}
			} 
			else if (Self.UseFieldInWhere(Field, GenUpdateMode) && Field.DataSize < 8192) 
			{
				result = true;
				// Inside an object the column is qualified by the alias and QuoteFullName of the
				// field's full name rather than its Origin.
				if (InObject) 
				{
					V = Field.OldValue;
					if (Variants.VarIsNull(V) || (Variants.VarIsArray(V) && ((System.Array)V).Length == 0))
						S = Format(" %s.%s is null and", new object[]{Alias, Borland.Vcl.Units.Provider.QuoteFullName(Field.FullName, Data.QuoteChar)});
					else 
					{
						S = Format(" %s.%s = ? and", new object[]{Alias, Borland.Vcl.Units.Provider.QuoteFullName(Field.FullName, Data.QuoteChar)})
					;
					((TParam)Params.Add()).AssignFieldValue(Field, V);

					}
				} 
				else 
				{
					
					V = Field.OldValue;
					// For sources that are not SQL-based an empty old string is also compared with
					// 'is null'.
					if (Variants.VarIsNull(V) || (Variants.VarIsArray(V) && ((System.Array)V).Length == 0) || (!Data.IsSQLBased && Field.DataType == TFieldType.ftString && string.IsNullOrEmpty(Variants.VarToStr(Field.OldValue)))) 
					{
						S = Format(" %s%s%s%1:s is null and", new object[]{((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
					} 
					else 
					{
						S = Format(" %s%s%s%1:s = ? and", new object[]{((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
						((TParam)Params.Add()).AssignFieldValue(Field, V);
					}
				}
				SQL.Add(S);
			}
			return result;
		}
		/// <summary>
		/// Appends one column to FieldLine and its value to ParamLine. ADT and array fields become
		/// a constructor call built recursively, with child names going into the local p because
		/// only the top column is listed; a nested dataset with a type name becomes an empty
		/// constructor 'Type()'.
		/// </summary>
		static private void GenInsertSQLNestedBlock(TSQLResolver Self, TUpdateTree Tree, TParams Params, TField Field, ref string FieldLine, ref string ParamLine)
		{
			string p = null;

			int i, j;
			object V;
			TSQLInfo Data;
			
			Data = Tree.Data;
			
			if (Field.DataType == TFieldType.ftADT || Field.DataType == TFieldType.ftArray)
			{
				FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
				ParamLine = Format("%s%s(", new object[]{ParamLine, ((TObjectField)Field).ObjectType});
				j = 0; i = ((TObjectField)Field).FieldCount - 1;
				if (j <= i) {
					do {
						
						GenInsertSQLNestedBlock(Self, Tree, Params, ((TObjectField)Field).Fields[j], ref p, ref ParamLine);
						++j;
					} while (j != i + 1);
				}
				// Cuts the children's trailing ', ' and closes the constructor, e.g. 'T(?, ?, '
				// becomes 'T(?, ?), '.
				ParamLine = ParamLine.Substring(0, ParamLine.Length - 2) + "), ";
			}
			else if (Field.DataType == TFieldType.ftDataSet && !string.IsNullOrEmpty(((TObjectField)Field).ObjectType)) 
			{
				FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
				ParamLine = Format("%s%s(), ", new object[]{ParamLine, ((TDataSetField)Field).ObjectType});
			}
			else
			{
				// Fields rejected by UseFieldInUpdate are skipped, except children of object
				// fields whose value is null or an empty array, which still need a slot in the
				// constructor.
				if (!Self.UseFieldInUpdate(Field) && (!((Field.ParentField != null) && Field.ParentField.DataType >= TFieldType.ftADT && Field.ParentField.DataType < TFieldType.ftDataSet && (Variants.VarIsNull(Field.Value) || (Variants.VarIsArray(Field.Value) && ((System.Array)Field.Value).Length == 0))))) return;
				
				// LOB columns get an empty locator instead of a parameter; their content is bound
				// through the RETURNING clause built by GenInsertSQL.
				if (Field.DataType == TFieldType.ftOraBlob && !Borland.Vcl.Units.Provider.InformixLob) 
				{
					FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
					ParamLine += "EMPTY_BLOB(), ";
				} 
				else if (Field.DataType == TFieldType.ftOraClob && !Borland.Vcl.Units.Provider.InformixLob) 
				{
					FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
					ParamLine += "EMPTY_CLOB(), ";
				} 
				else 
				{
					// A null child of an object is written as the literal null so the constructor
					// keeps its argument count.
					if ((Field.ParentField != null) && (Variants.VarIsNull(Field.Value) || (Variants.VarIsArray(Field.Value) && ((System.Array)Field.Value).Length == 0))) 
					{
						FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
						ParamLine += "null, ";
					} 
					else 
					{
						FieldLine = Format("%s%s%s%s%2:s, ", new object[]{FieldLine, ((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin});
						ParamLine += "?, ";
						// An unassigned new value means the field was not changed, so the old
						// value is inserted.
						V = Field.NewValue;
						if (Variants.VarIsClear(V)) V = Field.OldValue;
						((TParam)Params.Add()).AssignFieldValue(Field, V);

					}
				}
			}
		}
		
		/// <summary>
		/// Appends set-list lines and parameters for one field and returns whether anything was
		/// written. ADT fields recurse into their children, and inside an array each ADT is
		/// rendered as 'Type( ?, ?),'. Array fields become 'name = Type( ?, ?),' with every element
		/// sent as a parameter without consulting UseFieldInUpdate.
		/// </summary>
		static private bool GenUpdateSQLNestedBlock(TSQLResolver Self, TUpdateTree Tree, TStrings SQL, TParams Params, string Alias, TField Field, bool InObject, bool InArray)
		{
			int i, j;
			bool result = false;
			string S;
			object V;
			bool UseEmpty;
			TSQLInfo Data;
			
			UseEmpty = false;
			Data = Tree.Data;
			if (Field.DataType == TFieldType.ftADT) 
			{
				if (InArray) SQL.Add(Format(" %s(", new object[]{((TObjectField)Field).ObjectType}));
				j = 0; i = ((TObjectField)Field).FieldCount - 1;
				if (i >= j) {
					do {
						
						if (GenUpdateSQLNestedBlock(Self, Tree, SQL, Params, Alias, ((TObjectField)Field).Fields[j], true, 
						InArray)) result = true;
						++j;
					} while (j != i + 1);
				}
				if (InArray) 
				{
					S = SQL[SQL.Count - 1];
					SQL[SQL.Count - 1] = S.Substring(0, S.Length - 1);
					SQL.Add("),");
				}
			} 
			else if (Field.DataType == TFieldType.ftArray) 
			{
				SQL.Add(Format("%s = %s(", new object[]{Field.FullName, ((TObjectField)Field).ObjectType}));
				j = 0; i = ((TObjectField)Field).FieldCount - 1;
				if (i >= j) {
					do {
						
						if (GenUpdateSQLNestedBlock(Self, Tree, SQL, Params, Alias, ((TObjectField)Field).Fields[j], InObject, 
						true)) result = true;
						++j;
					} while (j != i + 1);
				}
				// The last element line ends with a comma, which is removed before '),' closes the
				// constructor so the array ends like any other set line.
				S = SQL[SQL.Count - 1];
				SQL[SQL.Count - 1] = S.Substring(0, S.Length - 1);
				SQL.Add("),");
			} 
			else 
			if (InArray) 
			{
				SQL.Add(" ?,");
				V = Field.NewValue;
				if (Variants.VarIsClear(V)) V = Field.OldValue;
				((TParam)Params.Add()).AssignFieldValue(Field, V);

				result = true;
			} 
			else if (Self.UseFieldInUpdate(Field)) 
			{
				result = true;

				// LOB fields are set to an empty locator; UseEmpty suppresses their parameter
				// here, since GenUpdateSQL binds their values through RETURNING.
				if (Field.DataType == TFieldType.ftOraClob && !Borland.Vcl.Units.Provider.InformixLob) 
				{
					UseEmpty = true;
					if (InObject) SQL.Add(Format(" %s.%s = EMPTY_CLOB(),", new object[]{Alias, Borland.Vcl.Units.Provider.QuoteFullName(Field.FullName, Data.QuoteChar), Field.FullName})
						);
					else SQL.Add(Format(" %s%s%s%1:s = EMPTY_CLOB(),", new object[]{((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin})
							);
				}

				else if (Field.DataType == TFieldType.ftOraBlob && !Borland.Vcl.Units.Provider.InformixLob) 
				{
					UseEmpty = true;
					if (InObject) SQL.Add(Format(" %s.%s = EMPTY_BLOB(),", new object[]{Alias, Borland.Vcl.Units.Provider.QuoteFullName(Field.FullName, Data.QuoteChar), Field.FullName})
						);
					else SQL.Add(Format(" %s%s%s%1:s = EMPTY_BLOB(),", new object[]{((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin})
							);
				}
				else if (InObject) SQL.Add(Format(" %s.%s = ?,", new object[]{Alias, Borland.Vcl.Units.Provider.QuoteFullName(Field.FullName, Data.QuoteChar), Field.FullName})
				);

					else SQL.Add(Format(" %s%s%s%1:s = ?,", new object[]{((TSQLInfo)Tree.Data).QuotedTableDot, Data.QuoteChar, Field.Origin})
					);

				
				if (!UseEmpty) 
				{
					V = Field.NewValue;
					if (Variants.VarIsClear(V)) V = Field.OldValue;
					((TParam)Params.Add()).AssignFieldValue(Field, V);
				}
			}
			return result;
		}
	}
}
