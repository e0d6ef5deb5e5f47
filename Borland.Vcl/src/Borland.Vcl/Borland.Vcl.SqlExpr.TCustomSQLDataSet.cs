/*
 * Implements a read-only, forward-only SQL dataset. Command text, or a table or procedure name,
 * goes out through a native command handle, and rows come back through a native cursor handle.
 * Opening runs OpenCursor, which connects, prepares through SetPrepared, PrepareStatement and
 * CheckStatement, and copies master values into parameters. InternalOpen then calls
 * ExecuteStatement to get the cursor and builds field definitions from its column descriptions.
 * After SetSchemaInfo, the same path opens a metadata cursor through OpenSchema instead of running
 * SQL. FSQLCommand, FSQLCursor and the calculated-field block are shared by every method, which
 * test them against zero; provider support, index discovery, Locate and Lookup all reuse these
 * handles.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl
{
	/// <summary>
	/// The TCustomSQLDataSet class supports the basic functionality of all SQL-based datasets.
	/// </summary>
	/// <seealso cref="Borland.Vcl.TParams"/>
	/// <seealso cref="Borland.Vcl.TParam"/>
	[TUnitName("Borland.Vcl.SqlExpr")]
	public class TCustomSQLDataSet
		: TDataSet
	{
		/// <summary>
		/// Element type code given to VarArrayCreate in LocateRecord, so each slot of the saved-row
		/// array can hold any field value.
		/// </summary>
		private const int VarVariant = 12;

		#region Fields
		/// <summary>
		/// Byte array for blob reads: InitBuffers sizes it to MaxBlobSize kilobytes,
		/// SetCurrentBlobSize resizes it to the current blob, and FreeBuffers empties it.
		/// </summary>
		internal byte[] FBlobBuffer;
		/// <summary>
		/// Unmanaged block from FBufferList that holds calculated fields. At each field's Offset
		/// the first byte is a has-data flag and the field's bytes follow from the next byte; it is
		/// zero while no block is allocated.
		/// </summary>
		internal nint FCalcFieldsBuffer;
		/// <summary>
		/// Set when a statement is prepared, so that unpreparing captures RowsAffected before the
		/// command handle is freed.
		/// </summary>
		internal bool FCheckRowsAffected;
		/// <summary>
		/// Connection returned by GetConnectionForStatement when it is a clone; FreeStatement frees
		/// it, and GetInternalConnection prefers it over FSQLConnection.
		/// </summary>
		internal TSQLConnection FClonedConnection;
		internal string FCommandText;
		internal TSQLCommandType FCommandType;
		/// <summary>
		/// Size in bytes of the blob being read; SetCurrentBlobSize turns a value above int range
		/// into an empty buffer.
		/// </summary>
		internal uint FCurrentBlobSize;
		internal TDataLink FDataLink;
		internal string FDesignerData;
		/// <summary>
		/// When set, SetPrepared leaves the cursor alone and ExecuteStatement asks the existing
		/// command for its next result set instead of executing again.
		/// </summary>
		internal bool FGetNextRecordSet;
		internal TIndexDefs FIndexDefs;
		/// <summary>
		/// Marks IndexDefs as filled. AddIndexDefs sets it after reading index metadata or when
		/// GetMetadata is off, IsNonTableQuery sets it for procedures and multi-table queries, and
		/// ClearIndexDefs resets it.
		/// </summary>
		internal bool FIndexDefsLoaded;
		/// <summary>
		/// Text of the last error raised by SQLError; CheckStatement clears it, and
		/// CheckPrepareError raises it again when preparation failed without an exception.
		/// </summary>
		internal string FLastError;
		/// <summary>
		/// Blob limit in kilobytes. 0 means it has not yet been read from the connection, and
		/// SetConnection stores -1 when the BlobSize parameter is missing or not a number.
		/// </summary>
		internal int FMaxBlobSize;
		/// <summary>
		/// Running width estimate that InternalInitFieldDefs computes from the column count and the
		/// column lengths.
		/// </summary>
		internal uint FMaxColSize;
		/// <summary>
		/// Command text that is actually prepared: the parser's rewrite of CommandText, or
		/// CommandText after SqlExpr.FixParams. Empty means CheckStatement must rebuild it.
		/// </summary>
		internal string FNativeCommand;
		internal bool FGetMetadata;
		internal bool FNumericMapping;
		internal bool FParamCheck;
		/// <summary>
		/// Cached parameter count; -1 tells GetParamCount to compute it again, and CloseStatement
		/// and FreeStatement reset it to -1.
		/// </summary>
		internal int FParamCount;
		internal TParams FParams;
		internal bool FPrepared;
		/// <summary>
		/// Procedure parameter descriptors, kept in the same order as Params; GetProcParams fills
		/// the list lazily and SqlExpr.FreeProcParams releases it.
		/// </summary>
		internal TList FProcParams;
		/// <summary>
		/// Cached record count; -1 tells GetRecordCount to query again, and ExecuteStatement and
		/// PropertyChanged reset it to -1.
		/// </summary>
		internal int FRecords;
		/// <summary>
		/// Affected-row cache: -1 after preparing, 0 at the start of InternalExecSQL, and filled
		/// lazily by GetRowsAffected.
		/// </summary>
		internal int FRowsAffected;
		/// <summary>
		/// Schema query description; an FType of stNoSchema selects the normal SQL path in every
		/// method that tests it.
		/// </summary>
		internal TSQLSchemaInfo FSchemaInfo;
		internal TParseSqlEvent FParseSelectSql;
		internal TParseSqlEvent FParseUpdateSql;
		internal TParseSqlEvent FParseDeleteSql;
		internal TParseInsertSqlEvent FParseInsertSql;
		internal string FSortFieldNames;
		/// <summary>
		/// Native command handle, nonzero while a statement is allocated; FreeStatement releases it
		/// and sets it back to zero.
		/// </summary>
		internal nint FSQLCommand;
		internal TSQLConnection FSQLConnection;
		/// <summary>
		/// Native cursor handle of the open result set; IsCursorOpen tests it, and FreeCursor
		/// releases it.
		/// </summary>
		internal nint FSQLCursor;
		/// <summary>
		/// True once the command has been executed or opened, so CloseStatement knows the command
		/// must be closed.
		/// </summary>
		internal bool FStatementOpen;
		/// <summary>
		/// Transaction ID that CheckStatement passes to the command as an option when it is greater
		/// than zero.
		/// </summary>
		internal short FTransactionLevel;
		internal string FSchemaName;
		/// <summary>
		/// Tracks the unmanaged allocation for the calculated-field block; Dispose frees the list
		/// itself.
		/// </summary>
		internal TDBBufferList FBufferList;
		#endregion

		#region Internal Methods
		internal bool CheckFieldNames([In] string FieldNames)
		{
			bool Result = true;
			string FN = FieldNames;
			int I = 1;
			while (Result && (I <= (FN ?? "").Length))
				Result = FindField(Db.ExtractFieldName(FN, ref I)) != null;
			return Result;
		}

		/// <summary>
		/// Delegates to the connection when one is set. Without a connection, only connect and
		/// reconnect requests raise; other flags are ignored.
		/// </summary>
		internal void CheckConnection(EConnectFlag eFlag)
		{
			if (FSQLConnection != null)
				FSQLConnection.CheckConnection(eFlag);
			else if ((eFlag == EConnectFlag.eConnect) || (eFlag == EConnectFlag.eReconnect))
				Db.DatabaseError(SqlConst.SMissingSQLConnection, null);
		}

		internal string CheckDetail([In] string SQL)
		{
			string Result;
			bool DoInsert;
			// Only text that has no "?" markers and contains "select" in any case gets the
			// detail-parameter SQL. For example, "SELECT * FROM t" goes through
			// AddParamSQLForDetail, while "select * from t where id = ?" is returned unchanged.
			if (DelphiSystem.Pos("?", SQL) == 0)
			{
				string DOTP1_Local;
				if (!string.IsNullOrEmpty(SQL))
					DOTP1_Local = SQL.ToLower();
				else
					DOTP1_Local = "";
				DoInsert = DelphiSystem.Pos("select", DOTP1_Local) > 0;
			}
			else
				DoInsert = false;
			if (DoInsert)
				Result = DBCommon.AddParamSQLForDetail(Params, SQL, true, "");
			else
				Result = SQL;
			return Result;
		}

		/// <summary>
		/// Gets a per-statement connection and frees any previous command. For normal statements it
		/// then allocates a new command with its row-set size and transaction options; with
		/// ForSchema it only checks the connection, so OpenSchema can use metadata calls. It also
		/// fills FNativeCommand once, and later calls reuse that text until something clears it.
		/// </summary>
		internal void CheckStatement([DefaultParameterValue(false)] bool ForSchema)
		{
			FLastError = "";
			int RowsetSize = 20;
			TSQLConnection LConn;
			if (FSQLConnection == null)
				Db.DatabaseError(SqlConst.SMissingSQLConnection, null);
			// The statement may run on a cloned connection; remembering the clone lets
			// FreeStatement free it together with the statement.
			LConn = FSQLConnection.GetConnectionForStatement();
			if (LConn.FIsCloned)
				FClonedConnection = LConn;
			if (LConn.LoadParamsOnConnect)
				LConn.LoadParamsFromIniFile("");
			// Freeing first means each call starts with no cursor and no command; FreeStatement
			// also resets FPrepared and clears the index definitions.
			if (FSQLCommand != IntPtr.Zero)
				FreeStatement();
			// A connection object without a native connection handle cannot allocate a command, so
			// this raises.
			if (LConn.Connection == IntPtr.Zero)
				Db.DatabaseError(SqlConst.SDatabaseOpen, this);
			if (!ForSchema)
			{
				if ((FCommandText ?? "").Length == 0)
					Db.DatabaseError(SqlConst.SEmptySQLStatement, this);
				Check(Borland.Vcl.Units.DBXpress.ISQLConnection_getSQLCommand(LConn.Connection, out FSQLCommand), TSQLExceptionType.exceptCommand);
				// RowsetSize comes from the connection parameter when present; an unparsable value
				// falls back to the default of 20. For example, " 50 " gives 50 and "abc" gives
				// 20.
				if (!string.IsNullOrEmpty(FSQLConnection.Params.get_Values("RowsetSize")))
				{
					try
					{
						RowsetSize = SysUtils.StrToInt(SysUtils.Trim(FSQLConnection.Params.get_Values("RowsetSize")));
					}
					catch (Exception)
					{
						RowsetSize = 20;
					}
				}
				Borland.Vcl.Units.DBXpress.ISQLCommand_SetOption(FSQLCommand, TSQLCommandOption.eCommRowsetSize, RowsetSize);
				FStatementOpen = true;
				if (FTransactionLevel > 0)
					Borland.Vcl.Units.DBXpress.ISQLCommand_SetOption(FSQLCommand, TSQLCommandOption.eCommTransactionID, FTransactionLevel);
				// FixParams gets the parameter count and the connection's quote character only
				// when parameters exist; with none, the command text is used unchanged.
				if (string.IsNullOrEmpty(FNativeCommand))
				{
					if (FParams.Count > 0)
						FNativeCommand = SqlExpr.FixParams(CommandText, FParams.Count, LConn.GetQuoteChar());
					else
						FNativeCommand = CommandText;
				}
			}
		}

		/// <summary>
		/// Copies a calculated field out of FCalcFieldsBuffer when its flag byte is nonzero. The
		/// loop copies DataSize bytes, starting at offset 1 after the flag, into Buffer starting at
		/// 0; DataSize 4 copies bytes 1 to 4. A field with FieldNo of 1 or more, or with its flag
		/// unset, returns false and leaves Buffer untouched.
		/// </summary>
		internal bool GetCalculatedField(TField Field, ref nint Buffer)
		{
			int I;
			int L;
			bool Result = false;
			nint P = FCalcFieldsBuffer;
			if (Field.FieldNo < 1)
			{
				P = P + Field.Offset;
				if (Marshal.ReadByte(P) != 0)
				{
					int J = 1;
					L = Field.DataSize;
					I = J;
					if (L >= I)
					{
						L++;
						do
						{
							Marshal.WriteByte(Buffer, I - 1, Marshal.ReadByte(P, I));
							I++;
						}
						while (!(I == L));
					}
					Result = true;
				}
			}
			return Result;
		}

		/// <summary>
		/// Builds a temporary dataset on the same connection that selects from the table with an
		/// always-false condition, so it opens with the table's columns and no rows; the caller
		/// must free it. When TableName is empty, it is taken from CommandText with its first seven
		/// characters replaced by " select * from ". If opening fails, the dataset is freed and
		/// null is returned.
		/// </summary>
		internal TCustomSQLDataSet GetDataSetFromSQL(string TableName)
		{
			TCustomSQLDataSet Result;
			string Q;
			object Temp;
			if (string.IsNullOrEmpty(TableName))
				TableName = DBCommon.GetTableNameFromSQL(" select * from " + CopyStr(CommandText, 8, (CommandText ?? "").Length - 7));
			if (string.IsNullOrEmpty(TableName))
				Result = null;
			else
			{
				Result = new TCustomSQLDataSet(null);
				try
				{
					Result.SetConnection(SQLConnection);
					Q = FSQLConnection.GetQuoteChar();
					Result.CommandText = " select * from " + Q + TableName + Q + " where " + " 0 = 1";
					Result.Active = true;
				}
				catch (Exception)
				{
					Temp = Result;
					SysUtils.FreeAndNil(ref Temp);
					Result = Temp as TCustomSQLDataSet;
				}
			}
			return Result;
		}

		/// <summary>
		/// Loads procedure parameter descriptors from the connection the first time they are needed
		/// while connected. Until then, or while disconnected, it returns the cached list, which
		/// may be null.
		/// </summary>
		internal TList GetProcParams()
		{
			if (FSQLConnection.Connected && (FProcParams == null))
			{
				FProcParams = new TList();
				FSQLConnection.GetProcedureParams(CommandText, FSchemaInfo.PackageName, FSchemaName, FProcParams);
			}
			return FProcParams;
		}

		internal TSQLConnection GetInternalConnection()
		{
			TSQLConnection GetInternalConnectionRet = default;
			if (FClonedConnection != null)
				GetInternalConnectionRet = FClonedConnection;
			else
				GetInternalConnectionRet = FSQLConnection;
			return GetInternalConnectionRet;
		}

		/// <summary>
		/// Counts parameters by counting changes of iParamNum across the descriptor list, since
		/// several descriptors can share one number; for example, numbers 1, 1, 2 give 2. It walks
		/// Params.Count entries, so the descriptor list must hold at least that many.
		/// </summary>
		internal virtual int GetObjectProcParamCount()
		{
			int I;
			int J;
			int Result = 0;
			GetProcParams();
			SPParamDesc Parm;
			I = 0;
			for (J = 0; J <= Params.Count - 1; J++)
			{
				Parm = ProcParams[J] as SPParamDesc;
				if (Parm.iParamNum != I)
					Result++;
				I = Parm.iParamNum;
			}
			return Result;
		}

		/// <summary>
		/// Returns the cached count unless it is -1. Stored procedures with any ADT or array
		/// parameter count distinct parameter numbers. Every other case, including a zero result
		/// from that count, uses Params.Count, and a null FParams gives 0.
		/// </summary>
		internal virtual int GetParamCount()
		{
			int Result;
			Result = FParamCount;
			if (Result == -1)
			{
				Result = 0;
				if (FParams != null)
				{
					if (FCommandType == TSQLCommandType.ctStoredProc)
					{
						// Check for ADT Parameters
						for (int I = 0; I <= Params.Count - 1; I++)
						{
							TFieldType FT = Params[I].DataType;
							if ((FT == TFieldType.ftADT) || (FT == TFieldType.ftArray))
							{
								Result = GetObjectProcParamCount();
								break;
							}
						}
					}
					if (Result == 0)
						Result = FParams.Count;
				}
			}
			return Result;
		}

		/// <summary>
		/// Turns CommandType and CommandText into the statement to prepare. Tables become a quoted
		/// "select * from" with an optional order by. Procedures become a quoted name, qualified by
		/// the schema when one is set. Queries use FNativeCommand, with SortFieldNames appended
		/// unless CommandText already contains " order by ".
		/// </summary>
		internal virtual string GetQueryFromType()
		{
			string Result;
			string Q;
			StringBuilder Temp = new StringBuilder(2 * (FCommandText ?? "").Length);
			switch (CommandType)
			{
				case TSQLCommandType.ctTable:
					if (!string.IsNullOrEmpty(FSchemaName))
					{
						Temp.Append(FSchemaName);
						Temp.Append(".");
						// With a schema and a sort order, the plain table name is used; without a
						// sort order, an already built FNativeCommand is reused when present.
						if (!string.IsNullOrEmpty(FSortFieldNames) || string.IsNullOrEmpty(FNativeCommand))
							Temp.Append(FCommandText);
						else
							Temp.Append(FNativeCommand);
						Q = SqlExpr.AddQuoteCharToObjectName(this, Temp.ToString());
					}
					else
						Q = SqlExpr.AddQuoteCharToObjectName(this, FCommandText);
					// Example: schema "dbo", table "Orders" and sort "Id" give Temp "dbo.Orders".
					// AddQuoteCharToObjectName quotes it, and the result is " select * from " plus
					// that name plus " order by Id".
					if (!string.IsNullOrEmpty(FSortFieldNames))
					{
						Temp.Remove(0, Temp.Length);
						Temp.Append(" select * from ");
						Temp.Append(Q);
						Temp.Append(" order by ");
						Temp.Append(FSortFieldNames);
						Result = Temp.ToString();
					}
					else
						Result = " select * from " + Q;
					break;
				case TSQLCommandType.ctStoredProc:
					if (!string.IsNullOrEmpty(FSchemaName))
						Temp.Append(SqlExpr.AddQuoteCharToObjectName(this, FSchemaName + "." + FCommandText));
					else
						Temp.Append(SqlExpr.AddQuoteCharToObjectName(this, FCommandText));
					Result = Temp.ToString();
					break;
				default:
					Temp.Append(FNativeCommand);
					if (!string.IsNullOrEmpty(FSortFieldNames))
					{
						string DOTP2_Local;
						if (!string.IsNullOrEmpty(FCommandText))
							DOTP2_Local = FCommandText.ToLower();
						else
							DOTP2_Local = "";
						if (DelphiSystem.Pos(" order by ", DOTP2_Local) == 0)
						{
							Temp.Append(" order by ");
							Temp.Append(FSortFieldNames);
						}
					}
					Result = Temp.ToString();
					break;
			}
			return Result;
		}

		/// <summary>
		/// Returns the cached count when it is positive. Otherwise it asks the command handle,
		/// caches the answer, and gives 0 when no command is allocated; the unsigned driver count
		/// is cast to int.
		/// </summary>
		internal int GetRowsAffected()
		{
			int GetRowsAffectedRet = default;
			uint TmpRows = 0;
			if (FRowsAffected > 0)
				GetRowsAffectedRet = FRowsAffected;
			else
			{
				if (FSQLCommand != IntPtr.Zero)
					Check(Borland.Vcl.Units.DBXpress.ISQLCommand_getRowsAffected(FSQLCommand, ref TmpRows), TSQLExceptionType.exceptCommand);
				else
					TmpRows = 0;
				FRowsAffected = (int)TmpRows;
				GetRowsAffectedRet = (int)TmpRows;
			}
			return GetRowsAffectedRet;
		}

		/// <summary>
		/// Sizes the blob buffer to MaxBlobSize kilobytes, so 64 gives 65536 bytes; a limit of -1
		/// or 0 leaves the buffer unchanged. The calculated-field block is allocated only when
		/// calculated fields exist.
		/// </summary>
		internal void InitBuffers()
		{
			if (MaxBlobSize > 0)
				Array.Resize(ref FBlobBuffer, MaxBlobSize * 1024);
			if (CalcFieldsSize > 0)
				FCalcFieldsBuffer = FBufferList.AllocHGlobal(CalcFieldsSize);
		}

		/// <summary>
		/// Fills the descriptor for one 1-based column from the cursor: name, type and subtype,
		/// length, precision into iUnits1 and scale into iUnits2. It adds a read-only right when
		/// the driver reports one. The name buffer starts with a capacity of 32.
		/// </summary>
		internal void LoadFieldDef(ushort FieldID, ref FLDDesc FldDesc)
		{
			FldDesc.iFldNum = FieldID;
			StringBuilder TargetName = new StringBuilder(32);
			Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnName(FSQLCursor, FieldID, TargetName);
			FldDesc.szName = TargetName.ToString();
			Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnType(FSQLCursor, FieldID, ref FldDesc.iFldType, ref FldDesc.iSubType);
			Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnLength(FSQLCursor, FieldID, ref FldDesc.iLen);
			Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnPrecision(FSQLCursor, FieldID, ref FldDesc.iUnits1);
			Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnScale(FSQLCursor, FieldID, ref FldDesc.iUnits2);
			LongBool Rdonly = default;
			Borland.Vcl.Units.DBXpress.ISQLCursor_isReadOnly(FSQLCursor, FieldID, ref Rdonly);
			if ((int)Rdonly != 0)
				FldDesc.efldrRights = FLDRights.fldrREADONLY;
		}

		internal void ReadDesignerData(TReader Reader)
		{
			FDesignerData = Reader.ReadString();
		}

		/// <summary>
		/// Reopens this dataset so its parameters take the master's current values, but only when
		/// the master is open and not in key-entry state. Controls are disabled around the close
		/// and open.
		/// </summary>
		internal void RefreshParams()
		{
			DisableControls();
			try
			{
				if (FDataLink.DataSource != null)
				{
					TDataSet DataSet = FDataLink.DataSource.DataSet;
					if ((DataSet != null) && (DataSet.Active == true) && (DataSet.State != TDataSetState.dsSetKey))
					{
						Close();
						Open();
					}
				}
			}
			finally
			{
				EnableControls();
			}
		}

		/// <summary>
		/// Requires the dataset to be closed and moves the client registration from the old
		/// connection to the new one. BlobSize is read only while the limit is still 0, so an
		/// explicit MaxBlobSize survives a change of connection.
		/// </summary>
		internal virtual void SetConnection([In] TSQLConnection Value)
		{
			CheckInactive();
			if (FSQLConnection != null)
				FSQLConnection.UnRegisterClient(this);
			FSQLConnection = Value;
			if (FSQLConnection != null)
			{
				FSQLConnection.RegisterClient(this, null);
				if (FMaxBlobSize == 0)
				{
					if (!string.IsNullOrEmpty(FSQLConnection.Params.get_Values("BlobSize")))
					{
						try
						{
							FMaxBlobSize = SysUtils.StrToInt(SysUtils.Trim(FSQLConnection.Params.get_Values("BlobSize")));
						}
						catch (Exception)
						{
							FMaxBlobSize = -1;
						}
					}
					else
						FMaxBlobSize = -1;
				}
			}
		}

		/// <summary>
		/// The cast to int turns sizes above int range into negative numbers, which become an empty
		/// buffer; a size of 100 gives 100 bytes.
		/// </summary>
		internal void SetCurrentBlobSize(uint Value)
		{
			FCurrentBlobSize = Value;
			Array.Resize(ref FBlobBuffer, (int)FCurrentBlobSize < 0 ? 0 : (int)FCurrentBlobSize);
		}

		/// <summary>
		/// Refuses a source that would link back to this dataset, and assigns only when the source
		/// changes.
		/// </summary>
		internal void SetDataSource(TDataSource Value)
		{
			if (IsLinkedTo(Value))
				Db.DatabaseError(DBConsts.SCircularDataLink, this);
			if (!object.Equals(FDataLink.DataSource, Value))
				FDataLink.DataSource = Value;
		}

		internal void SetParameters([In] TParams Value)
		{
			FParams.AssignValues(Value);
		}

		/// <summary>
		/// Rebuilds the descriptor list from the connection and turns it into a parameter list that
		/// replaces Params only when it is non-empty. A failure while loading frees the descriptors
		/// and keeps the existing Params; the temporary list is always freed.
		/// </summary>
		internal void SetParamsFromProcedure()
		{
			TParams List = new TParams();
			try
			{
				try
				{
					List.AssignValues(Params);
					if (FProcParams != null)
						SqlExpr.FreeProcParams(ref FProcParams);
					// Setting ProcParams stores the new list directly, bypassing the lazy loader
					// in GetProcParams.
					ProcParams = new TList();
					FSQLConnection.GetProcedureParams(CommandText, FSchemaInfo.PackageName, FSchemaName, ProcParams);
					SqlExpr.LoadParamListItems(List, FProcParams);
				}
				catch (Exception)
				{
					SqlExpr.FreeProcParams(ref FProcParams);
				}
				if (List.Count > 0)
					Params.Assign(List);
			}
			finally
			{
				List.Free();
			}
		} // SetParamsFromProcedure;

		/// <summary>
		/// Rebuilds Params from CommandText. Procedures load their parameters from the server;
		/// queries are parsed, which also rewrites FNativeCommand and yields the main table name.
		/// When a connection exists and markers were found, each parameter becomes input and takes
		/// its data type from a matching field, either in DataSet or in a probe dataset opened at
		/// design time. Without markers, Params is cleared.
		/// </summary>
		internal void SetParamsFromSQL(TDataSet DataSet, bool bFromFields)
		{
			bool FreeDataSet = false;
			FNativeCommand = CopyStr(CommandText, 1, (CommandText ?? "").Length);
			if (CommandType == TSQLCommandType.ctStoredProc)
				SetParamsFromProcedure();
			else
			{
				TSQLParamParser Parser = new TSQLParamParser(this);
				try
				{
					string TableName = Parser.Parse(ref FNativeCommand, true);
					Parser.AssignValues(Params);
					if ((SQLConnection != null) && (Parser.Count > 0))
					{
						bool DSWasOpen = true;
						// The probe dataset is built only in the designer and only when the parser
						// found a table name; FreeDataSet records that this method must free it.
						if (DataSet == null)
						{
							if (!string.IsNullOrEmpty(TableName) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0))
							{
								DataSet = GetDataSetFromSQL(TableName);
								if (DataSet != null)
									FreeDataSet = true;
							}
						}
						else
						{
							// A dataset passed in by the caller is opened so its fields can be
							// read, and afterwards it is closed again only if it was closed on
							// entry.
							DSWasOpen = DataSet.Active;
							if (!DataSet.Active)
								DataSet.Active = true;
						}
						for (int I = 0; I <= Parser.Count - 1; I++)
							Parser[I].ParamType = TParamType.ptInput;
						if (DataSet != null)
						{
							if (!Parser.BindAllFields || (Parser.Count == DataSet.FieldCount))
							{
								// A lookup that fails ends the typing loop, and parameters keep
								// whatever types were set before the failure.
								try
								{
									for (int I = 0; I <= Parser.Count - 1; I++)
									{
										TField Field;
										if (Parser.BindAllFields)
											Field = DataSet.Fields[I];
										else if (Parser.FFieldName.Count > I)
										{
											if (bFromFields)
												Field = DataSet.FieldByName(Parser.GetFieldName(I));
											else
												Field = DataSet.FieldByName(Parser[I].Name);
										}
										else
											Field = null;
										if (Field != null)
										{
											// A string field gives a fixed-char parameter when the
											// field is fixed length; all other field types are
											// copied unchanged.
											if (Field.DataType != TFieldType.ftString)
												Parser[I].DataType = Field.DataType;
											else if ((Field as TStringField).FixedChar)
												Parser[I].DataType = TFieldType.ftFixedChar;
											else
												Parser[I].DataType = TFieldType.ftString;
										}
									}
								}
								catch (Exception)
								{
								}
							}
						}
						if (Parser.Count > 0)
							Params.Assign(Parser);
						if ((DataSet != null) && (!DSWasOpen))
							DataSet.Active = false;
					}
					else
						Params.Clear();
				}
				finally
				{
					Parser.Free();
					if (FreeDataSet)
						DataSet.Free();
				}
			}
		}

		/// <summary>
		/// Prepares or releases the statement. Outside next-result mode, the cursor is always freed
		/// first. Schema datasets only allocate or free the statement; all others act only when the
		/// state changes. Preparing fails if a command already exists and resets the row counters.
		/// Unpreparing captures RowsAffected before FreeStatement destroys the command, then lets
		/// the connection disconnect if it may.
		/// </summary>
		internal void SetPrepared(bool Value)
		{
			if (Value)
				CheckConnection(EConnectFlag.eConnect);
			if (FGetNextRecordSet)
				FPrepared = Value;
			else
				FreeCursor();
			if (SchemaInfo.FType != TSchemaType.stNoSchema)
			{
				if (Value)
					CheckStatement(true);
				else
					FreeStatement();
			}
			else
			{
				if (Value != Prepared)
				{
					try
					{
						if (Value)
						{
							if (FSQLCommand != IntPtr.Zero)
								Db.DatabaseError(SqlConst.SSQLDataSetOpen, this);
							// -1 stops GetRowsAffected from returning an old positive count and
							// makes it ask the driver instead.
							FRowsAffected = -1;
							FCheckRowsAffected = true;
							PrepareStatement();
						}
						else
						{
							if (FCheckRowsAffected)
								FRowsAffected = RowsAffected;
							FreeStatement();
							if (FSQLConnection != null)
								FSQLConnection.CheckDisconnect();
						}
						FPrepared = Value;
					}
					catch (Exception)
					{
						// Any error during the change leaves the dataset unprepared with no
						// command. The error is not raised again here, so callers rely on
						// CheckPrepareError and FLastError to report it.
						if (FSQLCommand != IntPtr.Zero)
							FreeStatement();
						FPrepared = false;
					}
				}
			}
		}

		/// <summary>
		/// Changing the type needs a closed dataset, and PropertyChanged clears the command text,
		/// sort order and parameters, so set CommandType before CommandText.
		/// </summary>
		internal virtual void SetCommandType([In] TSQLCommandType Value)
		{
			if (FCommandType != Value)
			{
				CheckInactive();
				FCommandType = Value;
				PropertyChanged();
				DataEvent(TDataEvent.dePropertyChange, null);
			}
		}

		internal void WriteDesignerData(TWriter Writer)
		{
			Writer.WriteString(FDesignerData);
		}

		internal void SetSchemaName([In] string Value)
		{
			FSchemaName = Value;
		}

		/// <summary>
		/// Prepares the metadata interface before a schema query. A non-empty object name is set as
		/// the qualified name, and its catalog, schema and object parts are read back. The catalog
		/// falls back to the connection's Database parameter. The schema falls back to SchemaName,
		/// then the driver's default schema, the login user name and finally the USER_NAME
		/// parameter. Each non-empty result is set as a metadata option.
		/// </summary>
		internal void SetSchemaOption()
		{
			ushort Status = 0;
			short Len;
			nint Buffer = IntPtr.Zero;
			string Schema = null;
			string ObjectName = FSchemaInfo.ObjectName;
			string Catalog = null;
			if (!string.IsNullOrEmpty(ObjectName))
			{
				// Setting the qualified name is what allows the catalog, schema and object parts
				// to be read back below.
				Status = Borland.Vcl.Units.DBXpress.ISQLConnection_SetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnQualifiedName, ObjectName);
				if (Status != 0)
					SQLError(Status, TSQLExceptionType.exceptConnection);
				try
				{
					// Each option read reuses one zeroed 256-byte native buffer, and Len gives the
					// number of characters to convert.
					Buffer = Marshal.AllocHGlobal(256);
					DBCommon.InitializeBuffer(Buffer, 256, 0);
					Status = Borland.Vcl.Units.DBXpress.ISQLConnection_GetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnCatalogName, Buffer, (short)256, out Len);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					Catalog = Marshal.PtrToStringAnsi(Buffer, Len);
					DBCommon.InitializeBuffer(Buffer, 256, 0);
					Status = Borland.Vcl.Units.DBXpress.ISQLConnection_GetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnSchemaName, Buffer, (short)256, out Len);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					Schema = Marshal.PtrToStringAnsi(Buffer, Len);
					DBCommon.InitializeBuffer(Buffer, 256, 0);
					Status = Borland.Vcl.Units.DBXpress.ISQLConnection_GetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnObjectName, Buffer, (short)256, out Len);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					FSchemaInfo.ObjectName = Marshal.PtrToStringAnsi(Buffer, Len);
				}
				finally
				{
					Marshal.FreeHGlobal(Buffer);
				}
			}
			if ((Catalog ?? "").Length == 0)
				Catalog = GetInternalConnection().FParams.get_Values("Database");
			if ((Catalog ?? "").Length > 0)
				Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_SetOption(GetInternalConnection().FSQLMetaData, TSQLMetaDataOption.eMetaCatalogName, Catalog);
			// Status holds the result of the last call: it raises here only when the catalog
			// option was just set and failed, and is otherwise 0 from the earlier checks.
			if (Status != 0)
				SQLError(Status, TSQLExceptionType.exceptMetaData);
			if ((Schema ?? "").Length == 0)
				Schema = SchemaName;
			if ((Schema ?? "").Length == 0)
			{
				try
				{
					Len = 0;
					Buffer = Marshal.AllocHGlobal(32);
					DBCommon.InitializeBuffer(Buffer, 32, 0);
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_GetOption(GetInternalConnection().FSQLMetaData, TSQLMetaDataOption.eMetaDefaultSchemaName, Buffer, (short)32, out Len);
					if (Status == 0)
						Schema = Marshal.PtrToStringAnsi(Buffer, Len);
					if ((Schema ?? "").Length <= 0)
						Schema = GetInternalConnection().GetLoginUsername();
					if ((Schema ?? "").Length <= 0)
						Schema = GetInternalConnection().FParams.get_Values("USER_NAME");
					// Failing to read the default schema is not an error: Status is reset, so only
					// a failed SetOption below can raise.
					Status = 0;
				}
				finally
				{
					Marshal.FreeHGlobal(Buffer);
				}
			}
			if ((Schema ?? "").Length > 0)
				Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_SetOption(GetInternalConnection().FSQLMetaData, TSQLMetaDataOption.eMetaSchemaName, Schema);
			if (Status != 0)
				SQLError(Status, TSQLExceptionType.exceptMetaData);
		}
		#endregion

		#region Provider Support
		/// <summary>
		/// Commits or rolls back transaction ID 1 with the connection's isolation level, the same
		/// descriptor PSStartTransaction uses, so the two calls pair up.
		/// </summary>
		protected internal override void PSEndTransaction(bool Commit)
		{
			TTransactionDesc TransDesc = new TTransactionDesc();
			TransDesc.TransactionID = 1;
			TransDesc.GlobalID = 0;
			TransDesc.IsolationLevel = FSQLConnection.FTransIsoLevel;
			TransDesc.CustomIsolation = 0;
			if (Commit)
				FSQLConnection.Commit(TransDesc);
			else
				FSQLConnection.Rollback(TransDesc);
		}

		protected internal override void PSExecute()
		{
			InternalExecSQL(false);
		}

		protected internal override int PSExecuteStatement([In] string ASQL, TParams AParams, ref object ResultSet)
		{
			return FSQLConnection.Execute(ASQL, AParams, ref ResultSet);
		}

		protected internal override void PSGetAttributes(TList List)
		{
			base.PSGetAttributes(List);
			TPacketAttribute Attr = new TPacketAttribute();
			Attr.Name = "LCID";
			Attr.Value = FSQLConnection.LocaleCode;
			Attr.IncludeInDelta = false;
			List.Add(Attr);
		}

		/// <summary>
		/// Chooses the order a provider should use: the base result first, then an index derived
		/// from the ORDER BY of the built query. For datasets that are neither procedures nor
		/// schema queries, it falls back to a copy of the first primary index whose fields are all
		/// present; the copy belongs to no collection.
		/// </summary>
		protected internal override TIndexDef PSGetDefaultOrder()
		{
			int I;
			TIndexDef Result = base.PSGetDefaultOrder();
			if (Result == null)
				Result = DBCommon.GetIndexForOrderBy(GetQueryFromType(), this);
			if ((Result == null) && (CommandType != TSQLCommandType.ctStoredProc))
			{
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
				{
					if (!FIndexDefsLoaded)
						AddIndexDefs(this, "");
					for (I = 0; I <= IndexDefs.Count - 1; I++)
					{
						if (((IndexDefs[I].Options & TIndexOptions.ixPrimary) != 0) && IndexFieldsAvailable(this, IndexDefs[I].Fields))
						{
							Result = new TIndexDef((TCollection)null);
							Result.Assign(IndexDefs[I]);
							break;
						}
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Returns the base key fields when known. Otherwise it returns the fields of the first
		/// unique index whose every field exists here; "ID;SUB" qualifies only when both ID and SUB
		/// are fields. With no fields at all, the first unique index is accepted. With no match the
		/// result is empty, and procedures and schema datasets return null.
		/// </summary>
		protected internal override string PSGetKeyFields()
		{
			bool Found;
			int I;
			int Pos;
			string Result = null;
			if (CommandType != TSQLCommandType.ctStoredProc)
			{
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
				{
					Result = base.PSGetKeyFields();
					Found = false;
					if (string.IsNullOrEmpty(Result))
					{
						if (SchemaInfo.FType == TSchemaType.stNoSchema)
						{
							if (!FIndexDefsLoaded)
								AddIndexDefs(this, "");
							for (I = 0; I <= IndexDefs.Count - 1; I++)
							{
								if ((IndexDefs[I].Options & TIndexOptions.ixUnique) != 0)
								{
									Result = IndexDefs[I].Fields;
									Found = FieldCount == 0;
									if (!Found)
									{
										Pos = 1;
										while (Pos <= (Result ?? "").Length)
										{
											Found = FindField(Db.ExtractFieldName(Result, ref Pos)) != null;
											if (!Found)
												break;
										}
									}
									if (Found)
										break;
								}
							}
							if (!Found)
								Result = "";
						}
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Loads index metadata lazily for datasets that are neither procedures nor schema queries,
		/// then filters IndexDefs by the requested index options.
		/// </summary>
		protected internal override TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes)
		{
			if (!FIndexDefsLoaded && (CommandType != TSQLCommandType.ctStoredProc))
			{
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
					AddIndexDefs(this, "");
			}
			return GetIndexDefs(IndexDefs, IndexTypes);
		}

		protected internal override TParams PSGetParams()
		{
			return Params;
		}

		/// <summary>
		/// Empty when there is no connection or when the connection reports no quote character.
		/// </summary>
		protected internal override string PSGetQuoteChar()
		{
			string Result = "";
			if ((FSQLConnection != null) && !string.IsNullOrEmpty(FSQLConnection.QuoteChar))
				Result = FSQLConnection.QuoteChar;
			return Result;
		}

		protected internal override string PSGetTableName()
		{
			string Result;
			if (CommandType == TSQLCommandType.ctTable)
				Result = CommandText;
			else
				Result = DBCommon.GetTableNameFromSQL(CommandText);
			return Result;
		}

		/// <summary>
		/// Replaces a null exception with a mapping error, so the base class always receives an
		/// exception.
		/// </summary>
		protected internal override EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			if (E == null)
				E = new EDatabaseError(SqlConst.SErrorMappingError);
			return base.PSGetUpdateException(E, Prev);
		}

		protected internal override bool PSInTransaction()
		{
			return (FSQLConnection != null) && FSQLConnection.InTransaction;
		}

		protected internal override bool PSIsSQLBased()
		{
			return true;
		}

		protected internal override bool PSIsSQLSupported()
		{
			return true;
		}

		/// <summary>
		/// Moves back to the first row when the dataset is open and not already at the start.
		/// </summary>
		protected internal override void PSReset()
		{
			base.PSReset();
			if (Active && !Bof)
				First();
		}

		protected internal override void PSSetCommandText([In] string ACommandText)
		{
			if (!string.IsNullOrEmpty(ACommandText))
				CommandText = ACommandText;
		}

		/// <summary>
		/// Copies a non-empty parameter list unless it is this dataset's own list. When the
		/// prepared command text has no "?" markers, the statement is unprepared so the next open
		/// prepares it again. The dataset is closed in every case.
		/// </summary>
		protected internal override void PSSetParams(TParams AParams)
		{
			if ((AParams.Count != 0) && !object.Equals(AParams, Params))
			{
				Params.Assign(AParams);
				if (Prepared && (DelphiSystem.Pos("?", FNativeCommand) == 0))
					SetPrepared(false);
			}
			Close();
		}

		protected internal override void PSStartTransaction()
		{
			TTransactionDesc TransDesc = new TTransactionDesc();
			TransDesc.TransactionID = 1;
			TransDesc.GlobalID = 0;
			TransDesc.IsolationLevel = FSQLConnection.FTransIsoLevel;
			TransDesc.CustomIsolation = 0;
			FSQLConnection.StartTransaction(TransDesc);
		}

		/// <summary>
		/// Always reports that nothing was applied, leaving the update to the caller.
		/// </summary>
		protected internal override bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
		{
			return false;
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Unbinds fields and frees the per-open buffers, then closes and unprepares every SQL
		/// dataset linked as a detail. The statement stays prepared, and only the cursor is freed,
		/// when the connection keeps connections or serves more than one dataset. Otherwise the
		/// statement is unprepared, which may also disconnect.
		/// </summary>
		protected internal override void InternalClose()
		{
			BindFields(false);
			if (DefaultFields)
				DestroyFields();
			FreeBuffers();
			TObjectList DetailList = new TObjectList(false);
			try
			{
				GetDetailDataSets(DetailList);
				for (int I = 0; I <= DetailList.Count - 1; I++)
				{
					if (DetailList[I] is TCustomSQLDataSet)
					{
						(DetailList[I] as TCustomSQLDataSet).Close();
						(DetailList[I] as TCustomSQLDataSet).SetPrepared(false);
					}
				}
			}
			finally
			{
				DetailList.Free();
			}
			if ((FSQLConnection != null) && (FSQLConnection.KeepConnection || (FSQLConnection.DataSetCount > 1)))
				FreeCursor();
			else
				SetPrepared(false);
		}

		protected internal override void InternalHandleException()
		{
		}

		/// <summary>
		/// Rebuilds FieldDefs from the open cursor's columns and raises when no cursor is open.
		/// RequiredFields is indexed from 1, so its size is ColumnCount + 1; a column is required
		/// when the driver reports it as not nullable.
		/// </summary>
		protected internal override void InternalInitFieldDefs()
		{
			TBits RequiredFields;
			int FieldID;
			FLDDesc[] FieldDescs;
			LongBool Nullable = default;
			ushort ColumnCount = 0;
			if (FSQLCursor != IntPtr.Zero)
			{
				RequiredFields = new TBits();
				try
				{
					Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnCount(FSQLCursor, ref ColumnCount);
					FieldDescs = new FLDDesc[ColumnCount];
					RequiredFields.Size = ColumnCount + 1;
					FieldDefs.Clear();
					FieldID = 1;
					FMaxColSize = ColumnCount;
					// AddFieldDesc advances FieldID itself, including past the child columns of
					// object and array types, so this loop never steps FieldID.
					while (FieldID <= ColumnCount)
					{
						Borland.Vcl.Units.DBXpress.ISQLCursor_isNullable(FSQLCursor, (ushort)FieldID, ref Nullable);
						RequiredFields[FieldID] = (int)Nullable == 0;
						LoadFieldDef((ushort)FieldID, ref FieldDescs[0]);
						// Width estimate: starting from the column count, a column whose length
						// exceeds the running total is added to it. Three columns of lengths 4, 10
						// and 2 go from 3 to 7, then to 17, and stay at 17; columns of type code 3
						// are skipped.
						if ((FieldDescs[0].iLen > FMaxColSize) && (FieldDescs[0].iFldType != 3))
							FMaxColSize += FieldDescs[0].iLen;
						AddFieldDesc(FieldDescs, 0, ref FieldID, RequiredFields, FieldDefs);
					}
				}
				finally
				{
					RequiredFields.Free();
				}
			}
			else
				Db.DatabaseError(DBConsts.SDataSetClosed, this);
		}

		/// <summary>
		/// Executes the prepared statement. If no result set came back, the command is closed and
		/// an error raised. Otherwise field defs are refreshed, default fields are created and
		/// bound, object type names are read, and the buffers are sized.
		/// </summary>
		protected internal override void InternalOpen()
		{
			ExecuteStatement();
			if (FSQLCursor == IntPtr.Zero)
			{
				Borland.Vcl.Units.DBXpress.ISQLCommand_close(FSQLCommand);
				// RemoveCommand unregisters the handle that PrepareStatement registered with
				// AddCommand.
				SqlExpr.SQLResources.RemoveCommand(FSQLCommand);
				FStatementOpen = false;
				Db.DatabaseError(SqlConst.SNoCursor, this);
			}
			FieldDefs.Update();
			if (DefaultFields)
				CreateFields();
			BindFields(true);
			if (ObjectView)
				GetObjectTypeNames(Fields);
			InitBuffers();
		}

		protected internal override bool IsCursorOpen()
		{
			return FSQLCursor != IntPtr.Zero;
		}

		/// <summary>
		/// Turns one column descriptor into a field definition with a unique name, a mapped type,
		/// size, precision and attributes, then recurses for ADT and array children. FieldID is the
		/// next column number and advances once for each definition added, children included.
		/// </summary>
		protected internal void AddFieldDesc(FLDDesc[] FieldDescs, int DescNo, ref int FieldID, TBits RequiredFields, TFieldDefs FieldDefs)
		{
			TFieldDef FieldDef;
			int I;
			TFieldType FieldType;
			int L;
			uint Size;
			bool Required;
			int Precision;
			string BaseName, Name;
			FLDDesc Desc;
			Desc = FieldDescs[DescNo];
			BaseName = Desc.szName;
			Name = BaseName;
			I = 0;
			// Duplicate names get a numeric suffix: two "ID" columns become "ID" and "ID_1", and a
			// third becomes "ID_2".
			while (FieldDefs.IndexOf(Name) >= 0)
			{
				I = I + 1;
				Name = SysUtils.Format("%s_%d", new object[] {BaseName, I});
			}
			// Type codes below 26 index DataTypeMap; any other code becomes an unknown field.
			if ((Desc.iFldType) < 26)
				FieldType = SqlExpr.DataTypeMap[(int)(Desc.iFldType)];
			else
				FieldType = TFieldType.ftUnknown;
			switch (Desc.iFldType)
			{
				case 25:
				case 8:
					// For codes 8 and 25, the scale is made non-negative and the precision raised
					// to at least the scale. Precision above 14, scale above 4, or NumericMapping
					// turns the value into FMTBcd. Precision 38 with scale 0 or 38 becomes 32 and
					// 8, and precision is capped at 32. So 10,2 keeps its mapped type, while 20,2
					// becomes FMTBcd 20,2.
					Desc.iUnits2 = (short)System.Math.Abs((int)(Desc.iUnits2));
					if ((Desc.iUnits1) < (Desc.iUnits2))
						Desc.iUnits1 = Desc.iUnits2;
					if (((Desc.iUnits1) > 14) || ((Desc.iUnits2) > 4) || FNumericMapping)
					{
						FieldType = TFieldType.ftFMTBcd;
						Desc.iFldType = 25;
						if ((int)(Desc.iUnits1) == 38)
						{
							switch (Desc.iUnits2)
							{
								case 38:
								case 0:
									Desc.iUnits1 = 32;
									Desc.iUnits2 = 8;
									break;
							}
						}
						if ((Desc.iUnits1) > 32)
							Desc.iUnits1 = 32;
					}
					break;
			}
			Size = 0;
			Precision = 0;
			// The caller sizes RequiredFields; a column number outside its range counts as not
			// required.
			if (RequiredFields.Size > FieldID)
				Required = RequiredFields[FieldID];
			else
				Required = false;
			switch (Desc.iFldType)
			{
				case 9:
				case 15:
				case 1:
				case 22:
					// These string and byte codes take their size from iUnits1; a size of zero
					// makes the field unknown.
					if ((Desc.iUnits1) == 0)
						FieldType = TFieldType.ftUnknown;
					else
						Size = (uint)Desc.iUnits1;
					break;
				case 5:
				case 12:
					// Codes 5 and 12 keep their mapped type only with a length of 2.
					if ((Desc.iLen) != 2)
						FieldType = TFieldType.ftUnknown;
					break;
				case 6:
					if (Desc.iSubType == 29)
					{
						FieldType = TFieldType.ftAutoInc;
						Required = false;
					}
					break;
				case 7:
					if (Desc.iSubType == 21)
						FieldType = TFieldType.ftCurrency;
					break;
				case 8:
				case 25:
					Size = (uint)System.Math.Abs((int)(Desc.iUnits2));
					Precision = Desc.iUnits1;
					break;
				case 20:
				case 21:
					Size = (uint)Desc.iUnits2;
					Precision = Desc.iUnits1;
					break;
				case 3:
					// Code 3 takes its size from iUnits1, and subtypes 22 through 36 pick the blob
					// type from BlobTypeMap at subtype minus 22.
					Size = (uint)Desc.iUnits1;
					if ((Desc.iSubType >= 22) && (Desc.iSubType <= 36))
						FieldType = SqlExpr.BlobTypeMap[Desc.iSubType - 22];
					break;
			}
			FieldDef = FieldDefs.AddFieldDef();
			FieldDef.FieldNo = FieldID;
			FieldID++;
			FieldDef.Name = Name;
			FieldDef.DataType = FieldType;
			FieldDef.Size = (int)Size;
			FieldDef.Precision = Precision;
			// Assigning faRequired replaces any earlier attributes; the flags that follow are ORed
			// in.
			if (Required)
				FieldDef.Attributes = TFieldAttributes.faRequired;
			if (Desc.efldrRights == FLDRights.fldrREADONLY)
				FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faReadonly;
			if (Desc.iSubType == 31)
				FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faFixed;
			FieldDef.InternalCalcField = Desc.bCalcField != 0;
			switch (FieldType)
			{
				case TFieldType.ftADT:
					if (Desc.iSubType == 35)
						FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faUnNamed;
					// An ADT has iUnits1 child columns, numbered directly after its own FieldNo,
					// and each one is added to ChildDefs.
					L = Desc.iUnits1;
					for (I = 1; I <= L; I++)
					{
						LoadFieldDef((ushort)(FieldDef.FieldNo + I), ref FieldDescs[1]);
						AddFieldDesc(FieldDescs, 1, ref FieldID, RequiredFields, FieldDef.ChildDefs);
					}
					break;
				case TFieldType.ftArray:
					L = Desc.iUnits1;
					for (I = 1; I <= L; I++)
					{
						LoadFieldDef((ushort)(FieldDef.FieldNo + I), ref FieldDescs[1]);
						// Every array element is named from the first 29 characters of the array
						// name plus "[0]".
						FieldDescs[1].szName = CopyStr(Desc.szName, 1, 29) + "[0]";
						AddFieldDesc(FieldDescs, 1, ref FieldID, RequiredFields, FieldDef.ChildDefs);
					}
					break;
			}
		} // AddFieldDesc;

		/// <summary>
		/// Fills IndexDefs from the connection's index schema for the table named by CommandType
		/// and CommandText, once per load. The lookup is skipped when metadata is off, for schema
		/// datasets, and for non-table queries. Each schema row is one index column. The first row
		/// of an index creates it, with options from INDEX_TYPE bits 4 (primary) and 2 (unique) and
		/// SORT_ORDER "D" (descending); later rows append ";" plus their column, so (PK, ID) and
		/// (PK, SUB) give "ID;SUB".
		/// </summary>
		protected internal void AddIndexDefs(TCustomSQLDataSet SourceDS, [DefaultParameterValue("")] string IndexName)
		{
			TCustomSQLDataSet DS;
			TIndexOptions Options;
			TIndexDef Def;
			int IdxType;
			string N, F, Order;
			if (!FGetMetadata)
				FIndexDefsLoaded = true;
			if (!FIndexDefsLoaded)
			{
				if ((SchemaInfo.FType == TSchemaType.stNoSchema) && (!IsNonTableQuery(this)))
				{
					// Tables use the command text as the table name; queries extract it from their
					// SQL.
					if (FCommandType == TSQLCommandType.ctTable)
						N = FCommandText;
					else
						N = DBCommon.GetTableNameFromSQL(CommandText);
					DS = FSQLConnection.OpenSchemaTable(TSchemaType.stIndexes, N, "", "", "");
					if (DS == null)
						FSQLConnection.SQLError(0xFFFF, TSQLExceptionType.exceptMetaData, IntPtr.Zero);
					try
					{
						FIndexDefs.Clear();
						IndexDefs.Clear();
						while (!(DS.Eof))
						{
							Options = 0;
							F = DS.FieldByName("INDEX_NAME").AsString;
							if (string.IsNullOrEmpty(IndexName) || ((F ?? "") == IndexName))
							{
								if (IndexDefs.IndexOf(F) == -1)
								{
									N = DS.FieldByName("COLUMN_NAME").AsString;
									// An index is added only when its first column is a field of
									// SourceDS; later columns are appended without this check.
									if (SourceDS.CheckFieldNames(N))
									{
										IdxType = DS.FieldByName("INDEX_TYPE").AsInteger;
										if ((IdxType & 4) == 4)
											Options = Options | TIndexOptions.ixPrimary;
										if ((IdxType & 2) == 2)
											Options = Options | TIndexOptions.ixUnique;
										Order = DS.FieldByName("SORT_ORDER").AsString;
										if (Order == "D")
											Options = Options | TIndexOptions.ixDescending;
										FIndexDefs.Add(F, N, Options);
									}
								}
								else
								{
									// A repeated index name is another column of an index already
									// added.
									Def = IndexDefs.Find(F);
									Def.Fields = Def.Fields + ";" + DS.FieldByName("COLUMN_NAME").AsString;
								}
							}
							DS.Next();
						}
					}
					finally
					{
						FSQLConnection.FreeSchemaTable(DS);
					}
					FIndexDefsLoaded = true;
				}
			}
		} // AddIndexDefs;

		/// <summary>
		/// Raises through SQLError for any nonzero status and otherwise returns 0, so calls can be
		/// wrapped without testing the result.
		/// </summary>
		protected internal ushort Check(ushort status, TSQLExceptionType eType)
		{
			ushort Result;
			if (status != 0)
				SQLError(status, eType);
			Result = status;
			return Result;
		}

		/// <summary>
		/// After SetPrepared has absorbed an error, this turns a missing command into an exception.
		/// It raises the stored last error first; failing that, a prepare error for queries or
		/// sorted datasets, or an object-name error for tables and procedures. Schema datasets
		/// never raise here.
		/// </summary>
		protected internal void CheckPrepareError()
		{
			if (FSQLCommand == IntPtr.Zero)
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
				{
					if (!string.IsNullOrEmpty(FLastError))
						SQLError(0, TSQLExceptionType.exceptUseLast);
					else if ((CommandType == TSQLCommandType.ctQuery) || !string.IsNullOrEmpty(SortFieldNames))
						Db.DatabaseError(SqlConst.SPrepareError, null);
					else
						Db.DatabaseError(SqlConst.SObjectNameError, null);
				}
		}

		protected internal void ClearIndexDefs()
		{
			FIndexDefs.Clear();
			FIndexDefsLoaded = false;
		}

		/// <summary>
		/// Decrements the connection's active statement count, which OpenCursor increments, for
		/// non-schema datasets only.
		/// </summary>
		protected internal override void CloseCursor()
		{
			base.CloseCursor();
			if (SchemaInfo.FType == TSchemaType.stNoSchema)
				if (FSQLConnection != null)
					FSQLConnection.FActiveStatements--;
		}

		/// <summary>
		/// Closes an executed command but keeps its handle, so a prepared statement can run again;
		/// it also marks the parameter count for recomputation.
		/// </summary>
		protected internal void CloseStatement()
		{
			FParamCount = -1;
			if ((FSQLCommand != IntPtr.Zero) && FStatementOpen)
			{
				Borland.Vcl.Units.DBXpress.ISQLCommand_close(FSQLCommand);
				SqlExpr.SQLResources.RemoveCommand(FSQLCommand);
			}
		}

		protected internal override void DefineProperties(TFiler Filer)
		{
			base.DefineProperties(Filer);
			Filer.DefineProperty("DesignerData", new TReaderProc(ReadDesignerData), new TWriterProc(WriteDesignerData), DesignerDataStored(this, Filer));
		}

		/// <summary>
		/// Runs a statement that need not return rows and returns the affected count. Without
		/// ExecDirect it prepares, checks and executes with bound parameters; with ExecDirect it
		/// runs CommandText immediately on a new command. When a cursor comes back, unbound
		/// parameters are refreshed from the master.
		/// </summary>
		protected internal virtual int InternalExecSQL([DefaultParameterValue(false)] bool ExecDirect)
		{
			int Result;
			CheckInactive();
			CheckConnection(EConnectFlag.eConnect);
			try
			{
				FRowsAffected = 0;
				if (!ExecDirect)
				{
					SetPrepared(true);
					CheckPrepareError();
					ExecuteStatement();
				}
				else
				{
					CheckStatement(false);
					Check(Borland.Vcl.Units.DBXpress.ISQLCommand_executeImmediate(FSQLCommand, CommandText, ref FSQLCursor), TSQLExceptionType.exceptCommand);
				}
				if (FSQLCursor != IntPtr.Zero)
					SetParamsFromCursor();
				// The count is read before the finally block runs, because freeing the command
				// would leave nothing to ask.
				Result = RowsAffected;
			}
			finally
			{
				if (FSQLCursor != IntPtr.Zero)
				{
					FreeCursor();
					FreeStatement();
				}
				else
				{
					if (ExecDirect)
						FreeStatement();
					else
						CloseStatement();
				}
			}
			return Result;
		}

		/// <summary>
		/// Binds parameters and executes, fetches the next result set, or opens a schema cursor.
		/// Procedures take their parameter descriptors from Params when GetMetadata is off, and
		/// from the server otherwise. In next-result mode, status 100 means no more result sets and
		/// closes the dataset, 0 reads output parameters, and other codes raise. Afterwards the
		/// statement counts as open and the record count must be recomputed.
		/// </summary>
		protected internal void ExecuteStatement()
		{
			ushort Status;
			if (SchemaInfo.FType == TSchemaType.stNoSchema)
			{
				// Parameters are bound only before an execution; fetching the next result set
				// reuses the command that already ran.
				if ((FParams != null) && (!FGetNextRecordSet))
				{
					if (CommandType == TSQLCommandType.ctStoredProc)
					{
						if ((!(GetMetadata)) && (Params != null))
						{
							if (FProcParams != null)
								SqlExpr.FreeProcParams(ref FProcParams);
							else
								FProcParams = new TList();
							SqlExpr.LoadProcParamListItems(Params, FProcParams);
						}
						SqlExpr.SetProcedureParams(FSQLConnection, FSQLCommand, Params, ProcParams);
					}
					else if (FParams.Count > 0)
						SqlExpr.SetQueryParams(FSQLConnection, FSQLCommand, Params);
				}
				if (FGetNextRecordSet)
				{
					Status = Borland.Vcl.Units.DBXpress.ISQLCommand_getNextCursor(FSQLCommand, ref FSQLCursor);
					switch (Status)
					{
						case 0:
						case 100:
							break;
						default:
							Check(Status, TSQLExceptionType.exceptCommand);
							break;
					}
					if (Status != 0)
						Active = false;
					else if (Params.Count > 0)
						GetOutputParams(FProcParams);
				}
				else
				{
					// Stored procedures copy their output values right after execution.
					Check(Borland.Vcl.Units.DBXpress.ISQLCommand_execute(FSQLCommand, ref FSQLCursor), TSQLExceptionType.exceptCommand);
					if ((CommandType == TSQLCommandType.ctStoredProc) && (Params.Count > 0))
						GetOutputParams(FProcParams);
				}
			}
			else
				OpenSchema();
			FStatementOpen = true;
			FRecords = -1;
		}

		/// <summary>
		/// Releases the cursor only when one exists, so repeated calls do nothing.
		/// </summary>
		protected internal void FreeCursor()
		{
			if (FSQLCursor != IntPtr.Zero)
			{
				Borland.Vcl.Units.DBXpress.ISQLCursor_release(FSQLCursor);
				FSQLCursor = IntPtr.Zero;
				FStatementOpen = false;
			}
		}

		/// <summary>
		/// Empties the blob array and frees the calculated-field block, zeroing the handle so a
		/// second call skips it.
		/// </summary>
		protected internal void FreeBuffers()
		{
			if (FBlobBuffer != null)
				FBlobBuffer = new byte[0];
			if (FCalcFieldsBuffer != IntPtr.Zero)
			{
				FBufferList.FreeHGlobal(FCalcFieldsBuffer);
				FCalcFieldsBuffer = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Releases the cursor, then closes, unregisters and releases the command, and undoes the
		/// per-statement bookkeeping. A cloned connection is freed; otherwise the connection's
		/// select count is decremented if positive. Schema datasets without a command do the same
		/// bookkeeping. In all cases field defs are marked stale and index defs cleared, so the
		/// next open reloads them.
		/// </summary>
		protected internal void FreeStatement()
		{
			object LConnection;
			if (FSQLCommand != IntPtr.Zero)
			{
				FreeCursor();
				CloseStatement();
				SqlExpr.SQLResources.RemoveCommand(FSQLCommand);
				Borland.Vcl.Units.DBXpress.ISQLCommand_release(FSQLCommand);
				FSQLCommand = IntPtr.Zero;
				if (FSQLConnection != null)
				{
					// A statement on a cloned connection owns the clone, so the clone is freed
					// here instead of being counted on the shared connection.
					if (FClonedConnection != null)
					{
						LConnection = FClonedConnection;
						SysUtils.FreeAndNil(ref LConnection);
						FClonedConnection = LConnection as TSQLConnection;
					}
					else if (FSQLConnection.FSelectStatements > 0)
						FSQLConnection.FSelectStatements -= 1;
				}
				FPrepared = false;
				FParamCount = -1;
			}
			else if (FSchemaInfo.FType != TSchemaType.stNoSchema)
			{
				if (FClonedConnection != null)
				{
					LConnection = FClonedConnection;
					SysUtils.FreeAndNil(ref LConnection);
					FClonedConnection = LConnection as TSQLConnection;
				}
				else if ((FSQLConnection != null) && (FSQLConnection.FSelectStatements > 0))
					FSQLConnection.FSelectStatements -= 1;
			}
			// Marking field defs as not updated makes the next open read the columns again.
			if (FieldDefs != null)
				FieldDefs.Updated = false;
			ClearIndexDefs();
		}

		protected internal override bool GetCanModify()
		{
			return false;
		}

		protected internal override TDataSource GetDataSource()
		{
			return FDataLink.DataSource;
		}

		/// <summary>
		/// For each object field, passes a descriptor holding its field number through native
		/// memory and, on success, takes the type name the driver wrote back. It recurses into ADT
		/// and array children; a sparse array of ADTs is read through its first element's fields.
		/// </summary>
		protected internal void GetObjectTypeNames(TFields Fields)
		{
			int I;
			ObjTypeDesc OTD = default;
			int DescSize;
			nint DescAddr;
			short BufferSize;
			TObjectField Field;
			for (I = 0; I <= Fields.Count - 1; I++)
				if (Fields[I] is TObjectField)
				{
					Field = (Fields[I] as TObjectField);
					OTD.iFldNum = (ushort)(Field.FieldNo);
					DescSize = Marshal.SizeOf(typeof(ObjTypeDesc));
					DescAddr = Marshal.AllocHGlobal(DescSize);
					try
					{
						Marshal.StructureToPtr(OTD, DescAddr, false);
						if (Borland.Vcl.Units.DBXpress.ISQLCursor_GetOption(FSQLCursor, TSQLCursorOption.eCurObjectTypeName, DescAddr, (short)DescSize, out BufferSize) == 0)
						{
							OTD = (ObjTypeDesc)Marshal.PtrToStructure(DescAddr, typeof(ObjTypeDesc));
							Field.ObjectType = OTD.szTypeName;
						}
					}
					finally
					{
						Marshal.FreeHGlobal(DescAddr);
					}
					switch (Field.DataType)
					{
						case TFieldType.ftADT:
						case TFieldType.ftArray:
							if ((Field.DataType == TFieldType.ftArray) && SparseArrays && (Field.Fields[0].DataType == TFieldType.ftADT))
								GetObjectTypeNames((Field.Fields[0] as TObjectField).Fields);
							else
								GetObjectTypeNames(Field.Fields);
							break;
					}
				} // if Fields[I] is TObjectField
		} // GetObjectTypeNames;

		protected internal void GetOutputParams(TList AProcParams)
		{
			int I;
			SPParamDesc SPParam;
			nint Buffer;
			int DataSize;
			for (I = 0; I <= Params.Count - 1; I++)
			{
				DataSize = 0;
				SPParam = AProcParams[I] as SPParamDesc;
				switch (Params[I].ParamType)
				{
					case TParamType.ptOutput:
					case TParamType.ptInputOutput:
					case TParamType.ptResult:
						if (SPParam.iDataType != TFieldType.ftCursor)
						{
							Buffer = Marshal.AllocHGlobal(Params[I].Size + 1);
							try
							{
								Check(Borland.Vcl.Units.DBXpress.ISQLCommand_getParameter(FSQLCommand, (ushort)(I + 1), 0, Buffer, Params[I].Size, ref DataSize), TSQLExceptionType.exceptCommand);
								if (DataSize == 1)
									Params[I].Value = Variants.Null();
								else
									Params[I].SetData(Buffer);
							}
							finally
							{
								Marshal.FreeHGlobal(Buffer);
							}
						}
						break;
				}
			}
		} // GetOutputParams;

		/// <summary>
		/// Advances the cursor one row. Status 0 gives a row and computes calculated fields into
		/// the shared block; 10 and 100 mean end of data; any other code raises.
		/// </summary>
		protected internal override TGetResult GetRecord(nint Buffer, TGetMode GetMode, bool DoCheck)
		{
			TGetResult Result;
			ushort Status;
			Status = Borland.Vcl.Units.DBXpress.ISQLCursor_next(FSQLCursor);
			switch (Status)
			{
				case 0:
				case 10:
				case 100:
					break;
				default:
					Check(Status, TSQLExceptionType.exceptCursor);
					break;
			}
			if (Status == 0)
			{
				GetCalcFields(FCalcFieldsBuffer);
				Result = TGetResult.grOK;
			}
			else
				Result = TGetResult.grEOF;
			return Result;
		}

		protected internal string GetSortFieldNames()
		{
			return FSortFieldNames;
		}

		protected internal override void InitRecord(nint Buffer)
		{
		}

		/// <summary>
		/// Closes and reopens the cursor while the state is inactive, which executes the statement
		/// again, then returns to browse state.
		/// </summary>
		protected internal override void InternalRefresh()
		{
			SetState(TDataSetState.dsInactive);
			CloseCursor();
			OpenCursor(false);
			SetState(TDataSetState.dsBrowse);
		}

		protected internal override void Loaded()
		{
			base.Loaded();
		}

		/// <summary>
		/// Scans from the first row for a record whose KeyFields equal KeyValues; a single value is
		/// wrapped in a one-element array. Partial and case-insensitive matching apply only to
		/// string fields. Before scanning, it saves every field value of the current row; when no
		/// match is found, it scans again for that row to return the cursor there. The result says
		/// whether a match was found.
		/// </summary>
		protected internal bool LocateRecord([In] string KeyFields, [Variant] [In] object KeyValues, TLocateOptions Options, bool SyncCursor)
		{
			TStrings FieldList;
			TStrings KeyValuesStrings;
			bool Result;
			int I;
			object VKeys;
			CheckBrowseMode();
			CursorPosChanged();
			FieldList = new TStringList();
			KeyValuesStrings = new TStringList();
			try
			{
				// Field lists may use ";" or "," as separators; "Name;City" becomes two entries.
				FieldList.CommaText = SysUtils.StringReplace(KeyFields, ";", ",", TReplaceFlags.rfReplaceAll);
				bool PartialLength = (Options & TLocateOptions.loPartialKey) != 0;
				bool CaseInsensitive = (Options & TLocateOptions.loCaseInsensitive) != 0;
				object Keys;
				if (Variants.VarIsArray(KeyValues))
					Keys = KeyValues;
				else
					Keys = Variants.VarArrayOf(new object[] {KeyValues});
				// The saved-row array has bounds 0 to FieldCount, and the loop fills slots 0 to
				// FieldCount - 1 with values while it collects the matching field names.
				VKeys = Variants.VarArrayCreate(new int[] {0, FieldCount}, VarVariant);
				for (I = 0; I <= FieldCount - 1; I++)
				{
					((Array)VKeys).SetValue(Fields[I].Value, I);
					KeyValuesStrings.Add(Fields[I].FieldName);
				}
				First();
				while (!Eof)
				{
					if (RecordMatches(this, FieldList, Keys, CaseInsensitive, PartialLength))
						break;
					Next();
				}
				// The result is fixed here; the second scan only moves the cursor.
				Result = !Eof;
				if (!Result)
				{
					First();
					while (!Eof)
					{
						if (RecordMatches(this, KeyValuesStrings, VKeys, false, false))
							break;
						Next();
					}
				}
			}
			finally
			{
				FieldList.Free();
				KeyValuesStrings.Free();
			}
			return Result;
		}

		/// <summary>
		/// Requires command text unless a schema is set. It connects, prepares, raises any error
		/// that preparing absorbed, and copies master values into parameters when linked. The
		/// active statement is counted before the base class opens.
		/// </summary>
		protected internal override void OpenCursor(bool InfoQuery)
		{
			if ((SchemaInfo.FType == TSchemaType.stNoSchema) && string.IsNullOrEmpty(FCommandText))
				Db.DatabaseError(SqlConst.SNoSqlStatement, null);
			CheckConnection(EConnectFlag.eConnect);
			SetPrepared(true);
			CheckPrepareError();
			if (FDataLink.DataSource != null)
				SetParamsFromCursor();
			// The counter is raised only for non-schema datasets, matching the decrement in
			// CloseCursor.
			if (SchemaInfo.FType == TSchemaType.stNoSchema)
				FSQLConnection.FActiveStatements++;
			base.OpenCursor(false);
		}

		/// <summary>
		/// Opens a metadata cursor for the chosen schema type after SetSchemaOption has set catalog
		/// and schema. Table lists use the connection's table scope, while system tables and
		/// procedures pass fixed scope values; an empty Pattern is passed as a null pointer.
		/// Procedure and parameter lists first set the package name and stop if that fails. Status
		/// starts nonzero, so stNoSchema, which does nothing, reports an error.
		/// </summary>
		protected internal virtual void OpenSchema()
		{
			ushort Status = 100;
			if (FSQLConnection == null)
				Db.DatabaseError(SqlConst.SConnectionNameMissing, null);
			SetSchemaOption();
			switch (FSchemaInfo.FType)
			{
				case TSchemaType.stTables:
					// The table scope comes from the internal connection's setting, translated by
					// SqlExpr.GetTableScope.
					uint Scope = SqlExpr.GetTableScope(GetInternalConnection().FTableScope);
					if (string.IsNullOrEmpty(FSchemaInfo.Pattern))
						Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getTables(GetInternalConnection().FSQLMetaData, IntPtr.Zero, Scope, out FSQLCursor);
					else
						Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getTables(GetInternalConnection().FSQLMetaData, FSchemaInfo.Pattern, Scope, out FSQLCursor);
					break;
				case TSchemaType.stSysTables:
					if (string.IsNullOrEmpty(FSchemaInfo.Pattern))
						Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getTables(GetInternalConnection().FSQLMetaData, IntPtr.Zero, 4, out FSQLCursor);
					else
						Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getTables(GetInternalConnection().FSQLMetaData, FSchemaInfo.Pattern, 4, out FSQLCursor);
					break;
				case TSchemaType.stColumns:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getColumns(GetInternalConnection().FSQLMetaData, FSchemaInfo.ObjectName, FSchemaInfo.Pattern, 0, out FSQLCursor);
					break;
				case TSchemaType.stProcedures:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_SetOption(GetInternalConnection().FSQLMetaData, TSQLMetaDataOption.eMetaPackageName, FSchemaInfo.PackageName);
					if (Status == 0)
					{
						if (string.IsNullOrEmpty(FSchemaInfo.Pattern))
							Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getProcedures(GetInternalConnection().FSQLMetaData, IntPtr.Zero, 3, out FSQLCursor);
						else
							Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getProcedures(GetInternalConnection().FSQLMetaData, FSchemaInfo.Pattern, 3, out FSQLCursor);
					}
					break;
				case TSchemaType.stPackages:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getObjectList(GetInternalConnection().FSQLMetaData, TSQLObjectType.eObjTypePackage, out FSQLCursor);
					break;
				case TSchemaType.stUserNames:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getObjectList(GetInternalConnection().FSQLMetaData, TSQLObjectType.eObjTypeUser, out FSQLCursor);
					break;
				case TSchemaType.stProcedureParams:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_SetOption(GetInternalConnection().FSQLMetaData, TSQLMetaDataOption.eMetaPackageName, FSchemaInfo.PackageName);
					if (Status == 0)
					{
						if (string.IsNullOrEmpty(FSchemaInfo.Pattern))
							Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getProcedureParams(GetInternalConnection().FSQLMetaData, FSchemaInfo.ObjectName, IntPtr.Zero, out FSQLCursor);
						else
							Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getProcedureParams(GetInternalConnection().FSQLMetaData, FSchemaInfo.ObjectName, FSchemaInfo.Pattern, out FSQLCursor);
					}
					break;
				case TSchemaType.stIndexes:
					Status = Borland.Vcl.Units.DBXpress.ISQLMetaData_getIndices(GetInternalConnection().FSQLMetaData, FSchemaInfo.ObjectName, 0, out FSQLCursor);
					break;
				case TSchemaType.stNoSchema:
					break;
			} // case;
			if (Status != 0)
				GetInternalConnection().SQLError(Status, TSQLExceptionType.exceptMetaData, IntPtr.Zero);
		}

		/// <summary>
		/// Unprepares and frees the statement, and clears the native text, record count, sort
		/// order, command text and parameters. It is skipped while the component is loading, so
		/// streamed values are not wiped.
		/// </summary>
		protected internal void PropertyChanged()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				SetPrepared(false);
				FNativeCommand = "";
				FRecords = -1;
				FreeStatement();
				if (!string.IsNullOrEmpty(SortFieldNames))
					FSortFieldNames = "";
				if (!string.IsNullOrEmpty(FCommandText))
					FCommandText = "";
				FParams.Clear();
			}
		}

		protected internal override void SetBufListSize(int Value)
		{
		}

		/// <summary>
		/// On a real change, requires a closed dataset, clears dependent state, then stores the
		/// text without leading blanks; this order matters because PropertyChanged empties
		/// FCommandText. Parameters are parsed again only with a connection, non-empty text,
		/// ParamCheck on and a type other than table.
		/// </summary>
		protected internal virtual void SetCommandText([In] string Value)
		{
			if ((FCommandText ?? "") != (Value ?? ""))
			{
				CheckInactive();
				PropertyChanged();
				FCommandText = SysUtils.TrimLeft(Value);
				if ((SQLConnection != null) && !string.IsNullOrEmpty(Value) && FParamCheck)
				{
					if (FCommandType != TSQLCommandType.ctTable)
					{
						// When the master is another SQL dataset, parameters get their types by
						// matching parameter names to its fields; otherwise the parser's own field
						// names are used.
						bool ADataSet = (FDataLink.DataSource != null) && (FDataLink.DataSource.DataSet is TCustomSQLDataSet);
						TDataSet OtherDataSet;
						if (ADataSet)
							OtherDataSet = FDataLink.DataSource.DataSet;
						else
							OtherDataSet = null;
						SetParamsFromSQL(OtherDataSet, !ADataSet);
					}
				}
				DataEvent(TDataEvent.dePropertyChange, null);
			}
		}

		/// <summary>
		/// Writes a calculated field into the block at its Offset: flag byte 1 followed by DataSize
		/// bytes from Buffer, or flag 0 for a null Buffer. With Offset 8 and DataSize 4, the flag
		/// goes at 8 and the data at 9 to 12. Fields that are not calculated are ignored.
		/// </summary>
		protected internal override void SetFieldData(TField Field, nint Buffer)
		{
			int I;
			int L;
			nint P = FCalcFieldsBuffer;
			if (Field.FieldNo < 1)
			{
				P = P + Field.Offset;
				if (Buffer != IntPtr.Zero)
				{
					Marshal.WriteByte(P, 1);
					int J = 1;
					L = Field.DataSize;
					I = J;
					if (L >= I)
					{
						L++;
						do
						{
							Marshal.WriteByte(P, I, Marshal.ReadByte(Buffer, I - 1));
							I++;
						}
						while (!(I == L));
					}
				}
				else
					Marshal.WriteByte(P, 0);
			}
		}

		/// <summary>
		/// Copies the master row's field of the same name into each unbound parameter, then clears
		/// Bound again so the next open copies fresh values. A missing master field raises through
		/// FieldByName.
		/// </summary>
		protected internal void SetParamsFromCursor()
		{
			if ((FDataLink.DataSource != null) && (FParams.Count > 0))
			{
				TParam Param;
				int I;
				TDataSet DataSet = FDataLink.DataSource.DataSet;
				if (DataSet != null)
				{
					for (I = 0; I <= FParams.Count - 1; I++)
					{
						Param = FParams[I];
						if (!Param.Bound)
						{
							Param.AssignField(DataSet.FieldByName(Param.Name));
							Param.Bound = false;
						}
					}
				}
			}
		}

		protected internal void SetSortFieldNames(string Value)
		{
			FSortFieldNames = Value;
		}

		/// <summary>
		/// Builds and raises a database error. Statuses 1 to 100 give a mapped message, with 64 and
		/// 65 handled by name. Cursor and command errors append the driver's own text when it is
		/// available. With no text at all, the last error is reused; failing that, an unknown-error
		/// message carries the status number. The message is stored in FLastError before raising.
		/// </summary>
		protected internal void SQLError(ushort OpStatus, TSQLExceptionType eType)
		{
			short TexLen = 0;
			ushort O;
			StringBuilder sTex;
			int I;
			string E = "";
			string sTex1 = "";
			string ErrorMessage = "";
			string sTex2;
			O = 100;
			sTex = null;
			if ((OpStatus > 0) && (OpStatus <= 100))
			{
				if (OpStatus == 64)
					E = SysUtils.Format(SqlConst.SDBXError, new object[] {SqlConst.SNODATA});
				else if (OpStatus == 65)
					E = SysUtils.Format(SqlConst.SDBXError, new object[] {SqlConst.SSQLERROR});
				else
					E = SysUtils.Format(SqlConst.SDBXError, new object[] {SqlExpr.DbxError[(int)OpStatus]});
			}
			switch (eType)
			{
				case TSQLExceptionType.exceptCursor:
					O = Borland.Vcl.Units.DBXpress.ISQLCursor_getErrorMessageLen(FSQLCursor, out TexLen);
					if ((O == 0) && (TexLen > 0))
					{
						sTex = new StringBuilder(TexLen + 1);
						O = Borland.Vcl.Units.DBXpress.ISQLCursor_getErrorMessage(FSQLCursor, sTex);
					}
					break;
				case TSQLExceptionType.exceptCommand:
					O = Borland.Vcl.Units.DBXpress.ISQLCommand_getErrorMessageLen(FSQLCommand, out TexLen);
					if ((O == 0) && (TexLen > 0))
					{
						sTex = new StringBuilder(TexLen + 1);
						O = Borland.Vcl.Units.DBXpress.ISQLCommand_getErrorMessage(FSQLCommand, sTex);
					}
					break;
				case TSQLExceptionType.exceptUseLast:
					// A nonzero O means no driver text is read, leaving FLastError as the
					// fallback; connection and metadata types also keep O at 100.
					O = 0x08;
					break;
			} // switch
			if ((O == 0) && (TexLen > 0))
				sTex1 = SysUtils.Format(SqlConst.SSQLServerError, new object[] {sTex.ToString()});
			if (E.Length > 0)
				ErrorMessage = E;
			if (sTex1.Length > 0)
			{
				if (ErrorMessage.Length > 0)
					ErrorMessage = ErrorMessage + "\r" + "\n";
				ErrorMessage = ErrorMessage + sTex1;
			}
			if ((ErrorMessage.Length == 0) && !string.IsNullOrEmpty(LastError))
				ErrorMessage = LastError;
			if (ErrorMessage.Length == 0)
			{
				I = OpStatus;
				sTex2 = Convert.ToString(I);
				ErrorMessage = SysUtils.Format(SqlConst.SDBXUNKNOWNERROR, new object[] {sTex2});
			}
			FLastError = ErrorMessage;
			Db.DatabaseError(ErrorMessage, null);
		}

		protected internal override void UpdateIndexDefs()
		{
			AddIndexDefs(this, "");
		}
		#endregion

		#region Protected Properties
		protected internal byte[] BlobBuffer { get { return FBlobBuffer; } set { FBlobBuffer = value; } }
		protected internal uint CurrentBlobSize { get { return FCurrentBlobSize; } set { SetCurrentBlobSize(value); } }
		protected internal TDataLink DataLink { get { return FDataLink; } }
		/// <summary>
		/// The clone when the statement runs on one, otherwise the assigned connection.
		/// </summary>
		protected internal TSQLConnection InternalConnection { get { return GetInternalConnection();} }
		protected internal string LastError { get { return FLastError; } set { FLastError = value; } }
		protected internal string NativeCommand { get { return FNativeCommand; } set { FNativeCommand = value; } }
		/// <summary>
		/// Reading ProcParams may load descriptors from the server through GetProcParams.
		/// </summary>
		protected internal TList ProcParams { get { return GetProcParams(); } set { FProcParams = value; } }
		protected internal int RowsAffected { get { return GetRowsAffected();} }

		protected internal void SetMaxBlobSize(int MaxSize)
		{
			FMaxBlobSize = MaxSize;
			// The blob limit is also passed to an allocated command, so it applies without
			// preparing again.
			if (FSQLCommand != IntPtr.Zero)
				Borland.Vcl.Units.DBXpress.ISQLCommand_SetOption(FSQLCommand, TSQLCommandOption.eCommBlobSize, MaxSize);
		}

		/// <summary>
		/// Stores the text directly, skipping PropertyChanged and parameter parsing, and clears
		/// only the native text so it is rebuilt.
		/// </summary>
		protected internal void SetFCommandText([In] string Value)
		{
			CheckInactive();
			FCommandText = Value;
			FNativeCommand = "";
		}
		protected internal int ParamCount { get { return this.GetParamCount(); } }

		protected internal TSQLSchemaInfo SchemaInfo { get { return FSchemaInfo; } set { FSchemaInfo = value; } }
		protected internal TSQLCommandType CommandType { get { return FCommandType; } set { SetCommandType(value); } }
		protected internal TDataSource DataSource { get { return GetDataSource(); } set { SetDataSource(value); } } // DataSource;
		protected internal int MaxBlobSize { get { return FMaxBlobSize; } set { SetMaxBlobSize(value); } } // MaxBlobSize;

		/// <summary>
		/// Runs a separate count query and caches the result until the statement runs again. Tables
		/// are counted through the driver's quoted object name, and queries are rewritten around
		/// their WHERE clause. Procedures, parameterized queries, DISTINCT queries and queries with
		/// no table name raise not-supported.
		/// </summary>
		protected internal override int GetRecordCount()
		{
			int Result;
			string SelectStr = null;
			int I;
			string s;
			ushort Status;
			nint NBuff;
			short RetLen;
			string DOTP4_Local;
			string DOTP5_Local;
			string DOTP6_Local;
			if (FRecords != -1)
				Result = FRecords;
			else
			{
				CheckConnection(EConnectFlag.eConnect);
				if (string.IsNullOrEmpty(CommandText))
					Db.DatabaseError(SqlConst.SNoSqlStatement, null);
				switch (CommandType)
				{
					case TSQLCommandType.ctTable:
						SelectStr = "select count(*) from " + GetQuoteChar() + FCommandText + GetQuoteChar();
						// The first SelectStr is replaced once the driver returns the quoted name
						// of CommandText.
						Status = Borland.Vcl.Units.DBXpress.ISQLConnection_SetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnQualifiedName, CommandText);
						if (Status != 0)
							SQLError(Status, TSQLExceptionType.exceptConnection);
						NBuff = Marshal.AllocHGlobal(256);
						try
						{
							DBCommon.InitializeBuffer(NBuff, 256, 0);
							Status = Borland.Vcl.Units.DBXpress.ISQLConnection_GetOption(GetInternalConnection().FISQLConnection, TSQLConnectionOption.eConnQuotedObjectName, NBuff, (short)256, out RetLen);
							if (Status != 0)
								SQLError(Status, TSQLExceptionType.exceptConnection);
							SelectStr = "select count(*) from " + Marshal.PtrToStringAnsi(NBuff);
						}
						finally
						{
							Marshal.FreeHGlobal(NBuff);
						}
						break;
					case TSQLCommandType.ctQuery:
						s = DBCommon.GetTableNameFromSQL(FCommandText);
						if (string.IsNullOrEmpty(s) || (Params.Count > 0))
							Db.DatabaseError(SqlConst.SNOTSUPPORTED, null);
						if (!string.IsNullOrEmpty(FCommandText))
							DOTP4_Local = FCommandText.ToLower();
						else
							DOTP4_Local = "";
						if (DelphiSystem.Pos(" distinct ", DOTP4_Local) == 0)
							SelectStr = "select count(*) from ";
						else
							Db.DatabaseError(SqlConst.SNOTSUPPORTED, null);
						if (!string.IsNullOrEmpty(FCommandText))
							DOTP5_Local = FCommandText.ToLower();
						else
							DOTP5_Local = "";
						I = DelphiSystem.Pos(" where ", DOTP5_Local);
						if (I == 0)
						{
							SelectStr = SelectStr + GetQuoteChar() + s + GetQuoteChar();
						}
						else
						{
							// Example: "select a from t where x = 1 order by a" with a
							// double-quote character becomes select count(*) from "t" where x = 1,
							// keeping the text from " where " onward and cutting it at " order by
							// ".
							SelectStr = SelectStr + GetQuoteChar() + s + GetQuoteChar() + CopyStr(FCommandText, I, (FCommandText ?? "").Length - (I - 1));
							if (!string.IsNullOrEmpty(SelectStr))
								DOTP6_Local = SelectStr.ToLower();
							else
								DOTP6_Local = "";
							I = DelphiSystem.Pos(" order by ", DOTP6_Local);
							if (I > 0)
								SelectStr = CopyStr(SelectStr, 1, I - 1);
						}
						break;
					case TSQLCommandType.ctStoredProc:
						Db.DatabaseError(SqlConst.SNOTSUPPORTED, null);
						break;
				} // switch
				// The count is cached in FRecords, so further RecordCount reads do not query until
				// ExecuteStatement or PropertyChanged resets it.
				FRecords = SqlExpr.GetRows(SelectStr, FSQLConnection);
				Result = FRecords;
			}
			return Result;
		}

		protected internal TParams Params { get { return FParams; } set { SetParameters(value); } }
		protected internal bool ParamCheck { get { return FParamCheck; } set { FParamCheck = value; } } // ParamCheck;
		protected internal string SortFieldNames { get { return GetSortFieldNames(); } set { SetSortFieldNames(value); } }
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Sets the -1 markers so counts are computed on first use, enables parameter parsing,
		/// starts with no schema, and makes the dataset unidirectional.
		/// </summary>
		public TCustomSQLDataSet(Component AOwner) : base(AOwner)
		{
			FParams = new TParams(this);
			FDataLink = new TSQLDataLink(this);
			FIndexDefs = new TIndexDefs(this);
			FCommandText = "";
			FParamCheck = true;
			FRecords = -1;
			FParamCount = -1;
			FSchemaInfo.FType = TSchemaType.stNoSchema;
			FBufferList = new TDBBufferList();
			// Unidirectional mode matches GetRecord, which can only move the cursor forward.
			SetUniDirectional(true);
			ObjectView = false;
		} // Create;

		/// <summary>
		/// Runs once per instance. It closes the dataset, releases any remaining cursor and
		/// statement, frees the owned lists, leaves the connection and frees the procedure
		/// descriptors. The base is disposed before the data link and buffers.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				Close();
				if (FSQLCursor != IntPtr.Zero)
					FreeCursor();
				if (FSQLCommand != IntPtr.Zero)
					FreeStatement();
				object TempObject = FParams;
				SysUtils.FreeAndNil(ref TempObject);
				FParams = TempObject as TParams;
				object TempObject1 = FIndexDefs;
				SysUtils.FreeAndNil(ref TempObject1);
				FIndexDefs = TempObject1 as TIndexDefs;
				object TempObject2 = FBufferList;
				SysUtils.FreeAndNil(ref TempObject2);
				FBufferList = TempObject2 as TDBBufferList;
				SetConnection(null);
				SqlExpr.FreeProcParams(ref FProcParams);
				base.Dispose();
				FDataLink.Free();
				FreeBuffers();
				Disposed_ = true;
			}
		} // Destroy;
		#endregion

		#region Public Members
		[Browsable(false)]
		public string CommandText { get { return FCommandText; } set { SetCommandText(value); } }

		/// <summary>
		/// <para>This override creates a stream to access the Data of a Blob Field.</para>
		/// </summary>
		/// <param name="Field">Specifies the Blob Field that identifies the Blob to access.</param>
		/// <param name="Mode">Specifies the type of access to the Field Data.</param>
		/// <returns>Returns a Stream that provides access to the Blob Data.</returns>
		/// <remarks>
		/// <para>The Blob Data is represented as a TSQLBlobStream Object.</para>
		/// </remarks>
		/// <seealso cref="Borland.Vcl.TDataSet.CreateBlobStream"/>
		/// <seealso cref="Borland.Vcl.TSQLBlobStream"/>
		/// <seealso cref="Borland.Vcl.TFieldType"/>
		public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
		{
			TStream Result = new TSQLBlobStream((TBlobField)Field, Mode);
			return Result;
		} // CreateBlobStream;

		/// <summary>
		/// GetBlobFieldData gets the data for a blob field
		/// </summary>
		/// <param name="FieldNo">Specifies the field number for a blob field in the Dataset.</param>
		/// <param name="Buffer">Reference (var) to in/out array of byte - to return the retrieved blob data</param>
		/// <returns>Returns the number of bytes retrieved</returns>
		/// <seealso cref="Borland.Vcl.TField"/>
		public override int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
		{
			// Reads a whole blob column into Buffer using FCurrentBlobSize after
			// SqlExpr.GetBlobSize has run. Buffer grows when it is too small and is never shrunk;
			// the result is the size for a non-null blob and 0 otherwise.
			int Result = 0;
			SqlExpr.GetBlobSize(this, FieldNo);
			if (FSQLCursor == IntPtr.Zero)
				Db.DatabaseError(DBConsts.SDataSetClosed, this);
			LongBool IsBlobNull = default;
			ushort iFldType = 0, Type = 0;
			if (FCurrentBlobSize > 0)
			{
				Check(Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnType(FSQLCursor, (ushort)FieldNo, ref iFldType, ref Type), TSQLExceptionType.exceptCursor);
				if (FCurrentBlobSize == 0)
					Result = 0;
				else
				{
					nint Blob = Marshal.AllocHGlobal((int)CurrentBlobSize);
					try
					{
						Check(Borland.Vcl.Units.DBXpress.ISQLCursor_getBlob(FSQLCursor, (ushort)FieldNo, Blob, ref IsBlobNull, FCurrentBlobSize), TSQLExceptionType.exceptCursor);
						if ((int)IsBlobNull == 0)
						{
							if ((uint)(Buffer != null ? Buffer.Length : 0) < CurrentBlobSize)
								Array.Resize(ref Buffer, (int)CurrentBlobSize < 0 ? 0 : (int)CurrentBlobSize);
							Marshal.Copy(Blob, Buffer, 0, (int)CurrentBlobSize);
						}
					}
					finally
					{
						Marshal.FreeHGlobal(Blob);
					}
				}
			}
			if ((int)IsBlobNull == 0)
				Result = (int)CurrentBlobSize;
			return Result;
		}

		/// <param name="MasterFields">
		/// <para>Specifies the master fields.
		/// </para>
		/// </param>
		/// <param name="DetailFields">
		/// <para>Specifies the detail fields.
		/// </para>
		/// </param>
		/// <seealso cref="Borland.Vcl.TList"/>
		/// <seealso cref="Borland.Vcl.TDataSet.DataSource"/>
		/// <seealso cref="Borland.Vcl.TParams"/>
		/// <seealso cref="TParam.Name"/>
		/// <seealso cref="Borland.Vcl.TDataSet.FieldByName"/>
		public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
		{
			// Pairs parameters with fields: a parameter whose name is a master field adds that
			// field to MasterFields and, when the name also exists here, the detail field to
			// DetailFields.
			int I;
			MasterFields.Clear();
			DetailFields.Clear();
			if ((DataSource != null) && (DataSource.DataSet != null))
			{
				for (I = 0; I <= Params.Count - 1; I++)
				{
					if (AddFieldToList(Params[I].Name, DataSource.DataSet, MasterFields))
						AddFieldToList(Params[I].Name, this, DetailFields);
				}
			}
		}

		/// <summary>
		/// GetFieldData retrieves field level data for the current record into a specified buffer.
		/// It takes a field number and an unsafe buffer pointer, and is used for non
		/// calculated fields.
		/// </summary>
		/// <param name="FieldNo">Specifies the field number of the field to get the data for.</param>
		/// <param name="Buffer">Specifies the unsafe data buffer to return the data in.</param>
		/// <returns>
		/// <para><b>GetFieldData</b> returns True if there is data in the specified data Buffer, and False if
		/// the specified field is <see langword="null"/></para>
		/// </returns>
		public override bool GetFieldData(int FieldNo, nint Buffer)
		{
			LongBool IsBlobNull;
			bool Result = false;
			ushort iFldType = 0;
			ushort Type = 0;
			ushort Status;
			ushort BcdPrecision = 0;
			ushort BcdScale = 0;
			if (FSQLCursor == IntPtr.Zero)
				Db.DatabaseError(DBConsts.SDataSetClosed, this);
			// At end of data no column is read, and the field reports no data.
			bool bResult = Eof == true;
			if (bResult)
				Result = false;
			else
			{
				TField Field;
				// The null flag starts as true, so a type code with no case, such as 0, reports
				// null.
				IsBlobNull = (LongBool)(-1);
				Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getColumnType(FSQLCursor, (ushort)FieldNo, ref iFldType, ref Type);
				if (Status == 0)
				{
					switch (iFldType)
					{
						case 0:
							break;
						case 1:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getString(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 5:
						case 12:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getShort(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 6:
						case 13:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getLong(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 7:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getDouble(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 8:
						case 25:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getBcd(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							Field = FieldByNumber(FieldNo);
							// BCD values are normalized to the field's precision and scale; a
							// field that is not BCD on a BCD column raises.
							if (((int)IsBlobNull == 0) && (Status == 0) && (Field != null))
							{
								if (Field is TBCDField)
								{
									BcdPrecision = (ushort)(Field as TBCDField).Precision;
									BcdScale = (ushort)(Field as TBCDField).Size;
								}
								else if (Field is TFMTBCDField)
								{
									BcdPrecision = (ushort)(Field as TFMTBCDField).Precision;
									BcdScale = (ushort)(Field as TFMTBCDField).Size;
								}
								else
									Db.DatabaseErrorFmt(DBConsts.SBadFieldType, new object[] {Field.FieldName}, null);
								SqlExpr.NormalizeBcdData(Buffer, BcdPrecision, BcdScale);
							}
							break;
						case 2:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getDate(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 10:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getTime(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 24:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getTimeStamp(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 4:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getShort(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 9:
						case 15:
							Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getBytes(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull);
							break;
						case 3:
							SqlExpr.GetBlobSize(this, FieldNo);
							// A blob of size 0 is reported as null without being read.
							if (CurrentBlobSize == 0)
								IsBlobNull = (LongBool)(-1);
							else
								Status = Borland.Vcl.Units.DBXpress.ISQLCursor_getBlob(FSQLCursor, (ushort)FieldNo, Buffer, ref IsBlobNull, CurrentBlobSize);
							break;
					} // case;
				}
				// A failed getColumnType also reaches this point and raises.
				Check(Status, TSQLExceptionType.exceptCursor);
				Result = (int)IsBlobNull == 0;
			}
			return Result;
		} // GetFieldData;

		/// <summary>
		/// <para>
		/// GetFieldData retrieves field level data into a specified buffer. It takes a field object and an
		/// unsafe buffer pointer; calculated fields are read from the calculated fields buffer.
		/// </para>
		/// </summary>
		/// <param name="Field">Specifies the field to retrieve the data from.</param>
		/// <param name="Buffer">Specifies the unsafe data buffer to return the data in.</param>
		/// <returns>
		/// <para><b>GetFieldData</b> returns True if there is data for the field, and False if
		/// the specified field is <see langword="null"/></para>
		/// </returns>
		/// <seealso cref="Borland.Vcl.TDataSet.GetFieldData"/>
		/// <seealso cref="Borland.Vcl.TField"/>
		public override bool GetFieldData(TField Field, nint Buffer)
		{
			bool Result;
			nint Data = IntPtr.Zero;
			uint Size = 0;
			LongBool IsBlobNull = default;
			if (!Active)
				Db.DatabaseError(DBConsts.SDataSetClosed, null);
			ushort FieldNo = (ushort)Field.FieldNo;
			nint ResultBuffer;
			// A null Buffer only asks whether data exists. Blobs check their size without reading;
			// other fields are read into a temporary buffer of the larger of Size and DataSize,
			// which is freed afterwards.
			if (Buffer == IntPtr.Zero)
			{
				if (Field.IsBlob())
				{
					if (Eof)
						IsBlobNull = (LongBool)(-1);
					else
						Borland.Vcl.Units.DBXpress.ISQLCursor_getBlobSize(FSQLCursor, FieldNo, ref Size, ref IsBlobNull);
					return (int)IsBlobNull == 0;
				}
				if (Field.Size > Field.DataSize)
					Data = Marshal.AllocHGlobal(Field.Size);
				else
					Data = Marshal.AllocHGlobal(Field.DataSize);
				ResultBuffer = Data;
			}
			else
			{
				ResultBuffer = Buffer;
				Data = IntPtr.Zero;
			}
			try
			{
				// Calculated fields, which have FieldNo below 1, come from the calculated-field
				// block; all other fields come from the cursor.
				if (Field.FieldNo < 1)
					Result = GetCalculatedField(Field, ref ResultBuffer);
				else
					Result = GetFieldData((int)FieldNo, ResultBuffer);
			}
			finally
			{
				if (Data != IntPtr.Zero)
					Marshal.FreeHGlobal(Data);
			}
			return Result;
		} // GetFieldData;

		/// <summary>
		/// GetKeyFieldNames gets a list of the key fields for the datasets table.
		/// </summary>
		/// <param name="List">Specifies a Strings object in which to obtain the list.</param>
		/// <returns>
		/// <para>GetKeyFieldNames returns the number of fields loaded into List.</para>
		/// </returns>
		public int GetKeyFieldNames(TStrings List)
		{
			// Loads index metadata if needed and lists the fields of every index, one entry per
			// index, returning the count.
			int I;
			if (!FIndexDefsLoaded)
				AddIndexDefs(this, "");
			int Result = IndexDefs.Count;
			List.BeginUpdate();
			try
			{
				List.Clear();
				for (I = 0; I <= Result - 1; I++)
					List.Add(IndexDefs[I].Fields);
			}
			finally
			{
				List.EndUpdate();
			}
			return Result;
		} // GetKeyFieldNames;

		public virtual string GetQuoteChar()
		{
			string GetQuoteCharRet = default;
			GetQuoteCharRet = PSGetQuoteChar();
			return GetQuoteCharRet;
		}

		public TParam ParamByName([In] string Value)
		{
			TParam Result = FParams.ParamByName(Value);
			return Result;
		}

		/// <summary>
		/// Prepares the built query on a new command. The first token of CommandText is passed as
		/// context when reading the first token of the converted text, and a select raises the
		/// connection's select count, which FreeStatement lowers. Detail SQL is added when
		/// parameters exist, the procedure option is set to 1 or 0, and the command is prepared
		/// with ParamCount and registered.
		/// </summary>
		public virtual void PrepareStatement() // PrepareStatement
		{
			TSQLToken TokenType;
			string Q;
			int FirstTokenChar;
			string ConvertedCommand;
			if ((CommandText ?? "").Length == 0)
				Db.DatabaseError(SqlConst.SEmptySQLStatement, this);
			FirstTokenChar = 1;
			TokenType = DBCommon.NextSQLToken(CommandText, ref FirstTokenChar, out Q, TSQLToken.stUnknown);
			CheckStatement(false);
			ConvertedCommand = GetQueryFromType();
			FirstTokenChar = 1;
			TokenType = DBCommon.NextSQLToken(ConvertedCommand, ref FirstTokenChar, out Q, TokenType);
			// Keep track of Select Statements
			if (TokenType == TSQLToken.stSelect)
				FSQLConnection.FSelectStatements += 1;
			if (Params.Count > 0)
				ConvertedCommand = CheckDetail(ConvertedCommand);
			if (CommandType == TSQLCommandType.ctStoredProc)
				Check(Borland.Vcl.Units.DBXpress.ISQLCommand_SetOption(FSQLCommand, TSQLCommandOption.eCommStoredProc, 1), TSQLExceptionType.exceptCommand);
			else
				Check(Borland.Vcl.Units.DBXpress.ISQLCommand_SetOption(FSQLCommand, TSQLCommandOption.eCommStoredProc, 0), TSQLExceptionType.exceptCommand);
			// ParamCount, not Params.Count, is passed, so object-typed procedure parameters count
			// once per parameter number.
			Check(Borland.Vcl.Units.DBXpress.ISQLCommand_prepare(FSQLCommand, ConvertedCommand, (ushort)ParamCount), TSQLExceptionType.exceptCommand);
			SqlExpr.SQLResources.AddCommand(FSQLCommand);
		} // PrepareStatement

		/// <summary>
		/// Setting this replaces FIndexDefs, the collection that AddIndexDefs clears and fills and
		/// that Dispose frees.
		/// </summary>
		[Browsable(false)]
		public TIndexDefs IndexDefs { get { return FIndexDefs; } set { FIndexDefs = value; } }

		/// <summary>
		/// <para>
		/// IsSequenced returns a Boolean value indicating whether record numbers are available.
		/// </para>
		/// </summary>
		/// <returns>
		/// <para><see langword="false"/> since record numbers aren't supported.</para>
		/// </returns>
		public override bool IsSequenced()
		{
			bool Result = false;
			return Result;
		}

		/// <summary>
		/// The before-scroll event fires before the search; the after-scroll event fires only on
		/// success, after the buffers are resynchronized around the found row.
		/// </summary>
		public override bool Locate([In] string KeyFields, [Variant] [In] object KeyValues, TLocateOptions Options)
		{
			bool Result;
			DoBeforeScroll();
			Result = LocateRecord(KeyFields, KeyValues, Options, true);
			if (Result)
			{
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
			return Result;
		}

		/// <summary>
		/// Returns null when nothing matches. On a match it computes calculated fields in calc
		/// state, reads ResultFields, then returns to browse state.
		/// </summary>
		[return: Variant]
		public override object Lookup([In] string KeyFields, [Variant] [In] object KeyValues, [In] string ResultFields)
		{
			object Result = Variants.Null();
			if (LocateRecord(KeyFields, KeyValues, 0, false))
			{
				SetTempState(TDataSetState.dsCalcFields);
				try
				{
					CalculateFields(IntPtr.Zero);
					Result = get_FieldValues(ResultFields);
				}
				finally
				{
					RestoreState(TDataSetState.dsBrowse);
				}
			}
			return Result;
		}

		/// <summary>
		/// Frees the current statement before switching, stores an empty object name when given
		/// null, and takes pattern and package as given.
		/// </summary>
		public void SetSchemaInfo(TSchemaType SchemaType, string SchemaObjectName, string SchemaPattern, [DefaultParameterValue("")] string PackageName)
		{
			FreeStatement();
			FSchemaInfo.FType = SchemaType;
			FSchemaInfo.ObjectName = "";
			if (SchemaObjectName != null)
				FSchemaInfo.ObjectName = SchemaObjectName;
			FSchemaInfo.Pattern = SchemaPattern;
			FSchemaInfo.PackageName = PackageName;
		}

		/// <summary>
		/// Setting this runs SetPrepared, which may connect, allocate a command or free it.
		/// </summary>
		[Browsable(false)]
		public bool Prepared { get { return FPrepared; } set { SetPrepared(value); } }

		[Browsable(false)]
		public string DesignerData { get { return FDesignerData; } set { FDesignerData = value; } }

		/// <summary>
		/// <para>
		/// RecordCount provides a way to determine the number of rows in a dataset's cursor.
		/// </para>
		/// </summary>
		/// <returns>
		/// <para>RecordCount returns the number of rows in the dataset.</para>
		/// </returns>
		[Browsable(false)]
		public int RecordCount { get { return GetRecordCount(); } } // RecordCount;

		/// <summary>
		/// Assigning requires a closed dataset, because SetConnection checks it.
		/// </summary>
		[Browsable(false)]
		public TSQLConnection SQLConnection { get { return FSQLConnection; } set { SetConnection(value); } }

		/// <summary>
		/// <para>
		/// TransactionLevel property is the transaction level of the command.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public short TransactionLevel { get { return FTransactionLevel; } set { FTransactionLevel = value; } }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TParseSqlEvent get_ParseSelectSql()
		{
			TParseSqlEvent ParseSelectSqlRet = FParseSelectSql;
			return ParseSelectSqlRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_ParseSelectSql(TParseSqlEvent Value)
		{
			FParseSelectSql = Value;
		}

		/// <summary>
		/// Holds one handler: adding replaces the stored handler, and removing clears it only when
		/// it is the stored one. The accessors are synchronized on this instance.
		/// </summary>
		public event TParseSqlEvent ParseSelectSql { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_ParseSelectSql(value);
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				// Removing any other delegate leaves the stored handler in place.
				if ((object)get_ParseSelectSql() == (object)value)
					set_ParseSelectSql(null);
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TParseSqlEvent get_ParseDeleteSql()
		{
			TParseSqlEvent ParseDeleteSqlRet = FParseDeleteSql;
			return ParseDeleteSqlRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_ParseDeleteSql(TParseSqlEvent Value)
		{
			FParseDeleteSql = Value;
		}

		/// <summary>
		/// Holds a single handler under the same replace-on-add rule as ParseSelectSql.
		/// </summary>
		public event TParseSqlEvent ParseDeleteSql { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_ParseDeleteSql(value);
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				if ((object)get_ParseDeleteSql() == (object)value)
					set_ParseDeleteSql(null);
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TParseSqlEvent get_ParseUpdateSql()
		{
			TParseSqlEvent ParseUpdateSqlRet = FParseUpdateSql;
			return ParseUpdateSqlRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_ParseUpdateSql(TParseSqlEvent Value)
		{
			FParseUpdateSql = Value;
		}

		public event TParseSqlEvent ParseUpdateSql { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_ParseUpdateSql(value);
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				if ((object)get_ParseUpdateSql() == (object)value)
					set_ParseUpdateSql(null);
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TParseInsertSqlEvent get_ParseInsertSql()
		{
			TParseInsertSqlEvent ParseInsertSqlRet = FParseInsertSql;
			return ParseInsertSqlRet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_ParseInsertSql(TParseInsertSqlEvent Value)
		{
			FParseInsertSql = Value;
		}

		/// <summary>
		/// Uses a different delegate type but the same single-handler rule as the other parse
		/// events.
		/// </summary>
		public event TParseInsertSqlEvent ParseInsertSql { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_ParseInsertSql(value);
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				if ((object)get_ParseInsertSql() == (object)value)
					set_ParseInsertSql(null);
			} }

		[Browsable(true)]
		public string SchemaName { get { return FSchemaName; } set { SetSchemaName(value); } }

		/// <summary>
		/// <para>
		/// GetMetaData is used to disable the retrieval of index and key information of the dataset.
		/// </para>
		/// </summary>
		/// <returns>
		/// <para>GetMetaData returns a Boolean value indicating whether or not to retrieve index and key information.</para>
		/// </returns>
		[DefaultValue((short)-1)]
		[Browsable(true)]
		public bool GetMetadata { get { return FGetMetadata; } set { FGetMetadata = value; } }

		/// <summary>
		/// <para>
		/// NumericMapping forces numeric fields to be mapped to FMTBcd fields.
		/// </para>
		/// </summary>
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool NumericMapping { get { return FNumericMapping; } set { FNumericMapping = value; } }

		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool ObjectView { get { return base.ObjectView; } set { base.ObjectView = value; } }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_BeforeOpen()
		{
			return base.get_BeforeOpen();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeOpen(TDataSetNotifyEvent Value)
		{
			base.set_BeforeOpen(Value);
		}

		/// <summary>
		/// Handlers are added to and removed from the base class's event directly, with
		/// synchronized add and remove.
		/// </summary>
		public new event TDataSetNotifyEvent BeforeOpen { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.BeforeOpen += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.BeforeOpen -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_AfterOpen()
		{
			return base.get_AfterOpen();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterOpen(TDataSetNotifyEvent Value)
		{
			base.set_AfterOpen(Value);
		}

		public new event TDataSetNotifyEvent AfterOpen { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.AfterOpen += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.AfterOpen -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_BeforeClose()
		{
			return base.get_BeforeClose();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeClose(TDataSetNotifyEvent Value)
		{
			base.set_BeforeClose(Value);
		}

		public new event TDataSetNotifyEvent BeforeClose { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.BeforeClose += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.BeforeClose -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_AfterClose()
		{
			return base.get_AfterClose();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterClose(TDataSetNotifyEvent Value)
		{
			base.set_AfterClose(Value);
		}

		public new event TDataSetNotifyEvent AfterClose { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.AfterClose += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.AfterClose -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_BeforeScroll()
		{
			return base.get_BeforeScroll();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeScroll(TDataSetNotifyEvent Value)
		{
			base.set_BeforeScroll(Value);
		}

		public new event TDataSetNotifyEvent BeforeScroll { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.BeforeScroll += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.BeforeScroll -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_AfterScroll()
		{
			return base.get_AfterScroll();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterScroll(TDataSetNotifyEvent Value)
		{
			base.set_AfterScroll(Value);
		}

		public new event TDataSetNotifyEvent AfterScroll { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.AfterScroll += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.AfterScroll -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_BeforeRefresh()
		{
			return base.get_BeforeRefresh();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeRefresh(TDataSetNotifyEvent Value)
		{
			base.set_BeforeRefresh(Value);
		}

		public new event TDataSetNotifyEvent BeforeRefresh { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.BeforeRefresh += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.BeforeRefresh -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_AfterRefresh()
		{
			return base.get_AfterRefresh();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterRefresh(TDataSetNotifyEvent Value)
		{
			base.set_AfterRefresh(Value);
		}

		public new event TDataSetNotifyEvent AfterRefresh { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.AfterRefresh += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.AfterRefresh -= value;
			} }

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataSetNotifyEvent get_OnCalcFields()
		{
			return base.get_OnCalcFields();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnCalcFields(TDataSetNotifyEvent Value)
		{
			base.set_OnCalcFields(Value);
		}

		public new event TDataSetNotifyEvent OnCalcFields { [MethodImpl(MethodImplOptions.Synchronized)] add
			{
				base.OnCalcFields += value;
			} [MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				base.OnCalcFields -= value;
			} }

		[DefaultValue((short)0)]
		[Browsable(true)]
		public new bool Active { get { return base.Active; } set { base.Active = value; } } // Active;
		#endregion

		#region Private Helpers
		/// <summary>
		/// 1-based substring that clamps instead of throwing. An index below 1 becomes 1, an index
		/// past the end or a non-positive count gives "", and the count is cut to the remaining
		/// length; ("abcdef", 3, 10) gives "cdef".
		/// </summary>
		private static string CopyStr(string S, int Index, int Count)
		{
			int Len = (S ?? "").Length;
			if (Index < 1)
				Index = 1;
			if ((Index > Len) || (Count <= 0))
				return "";
			if (Count > Len - Index + 1)
				Count = Len - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>
		/// Adds the named field to the list when it exists and reports whether it did.
		/// </summary>
		private static bool AddFieldToList([In] string FieldName, TDataSet DataSet, TList List)
		{
			TField Field = DataSet.FindField(FieldName);
			if (Field != null)
				List.Add(Field);
			return Field != null;
		}

		/// <summary>
		/// DesignerData is written when it differs from the ancestor's value or, with no ancestor,
		/// when it is non-empty.
		/// </summary>
		private static bool DesignerDataStored(TCustomSQLDataSet Self, TFiler Filer)
		{
			bool Result;
			if (Filer.Ancestor != null)
				Result = ((Filer.Ancestor as TCustomSQLDataSet).DesignerData ?? "") != (Self.DesignerData ?? "");
			else
				Result = !string.IsNullOrEmpty(Self.DesignerData);
			return Result;
		}

		/// <summary>
		/// True for procedures and for queries over several tables; as a side effect it marks index
		/// defs as loaded, so they are not fetched for such datasets. Tables and single-table
		/// queries return false.
		/// </summary>
		private static bool IsNonTableQuery(TCustomSQLDataSet Self)
		{
			bool Result = (Self.CommandType == TSQLCommandType.ctQuery) || (Self.CommandType == TSQLCommandType.ctStoredProc);
			if (Result && (Self.CommandType == TSQLCommandType.ctQuery))
				Result = DBCommon.IsMultiTableQuery(Self.CommandText);
			if (Result)
				Self.FIndexDefsLoaded = true;
			return Result;
		}

		/// <summary>
		/// True when each comma-separated index field occurs in the comma text of the dataset's
		/// field names, found by substring search.
		/// </summary>
		private static bool IndexFieldsAvailable(TCustomSQLDataSet Self, string IdxFields)
		{
			bool Result = true;
			TStrings IdxList = new TStringList();
			try
			{
				IdxList.CommaText = IdxFields;
				TStrings FieldList = new TStringList();
				try
				{
					Self.Fields.GetFieldNames(FieldList);
					string FieldNames = FieldList.CommaText;
					for (int I = 0; I <= IdxList.Count - 1; I++)
					{
						if (DelphiSystem.Pos(IdxList.get_Strings(I), FieldNames) == 0)
						{
							Result = false;
							break;
						}
					}
				}
				finally
				{
					FieldList.Free();
				}
			}
			finally
			{
				IdxList.Free();
			}
			return Result;
		}

		/// <summary>
		/// Values that are not strings compare as variants. With PartialLength, V1 is first cut to
		/// V2's length, so "Smithson" against "Smith" compares "Smith" and matches; with
		/// CaseInsensitive, both are compared as lowercase text.
		/// </summary>
		private static bool ValuesMatch([Variant] object V1, [Variant] object V2, bool IsString, bool CaseInsensitive, bool PartialLength)
		{
			object Value;
			bool Result;
			if (!IsString)
				Result = Variants.VarCompareValue(V1, V2) == TVariantRelationship.vrEqual;
			else
			{
				if (PartialLength)
					Value = CopyStr(Variants.VarToStr(V1), 1, (Variants.VarToStr(V2) ?? "").Length);
				else
					Value = V1;
				if (CaseInsensitive)
					Result = (Variants.VarToStr(Value) ?? "").ToLower() == (Variants.VarToStr(V2) ?? "").ToLower();
				else
					Result = Variants.VarCompareValue(Value, V2) == TVariantRelationship.vrEqual;
			}
			return Result;
		}

		private static bool RecordMatches(TCustomSQLDataSet Self, TStrings AFields, [Variant] object Values, bool CaseInsensitive, bool PartialLength)
		{
			TField Field;
			bool Result = true;
			for (int I = 0; I <= AFields.Count - 1; I++)
			{
				Field = Self.FieldByName(AFields.get_Strings(I));
				bool IsString = (Field.DataType == TFieldType.ftString) || (Field.DataType == TFieldType.ftFixedChar);
				if (!ValuesMatch(Field.Value, ((Array)Values).GetValue(I), IsString, CaseInsensitive, PartialLength))
				{
					Result = false;
					break;
				}
			}
			return Result;
		}
		#endregion
	} // TCustomSQLDataSet
} // Borland.Vcl;
