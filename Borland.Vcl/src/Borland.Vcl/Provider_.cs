/*
 * Serves a TDataSet to remote callers by turning its records into data packets, passing client
 * command text and parameters through to the dataset's IProviderSupport interface, and applying
 * returned deltas through a resolver. Requests come in through the Internal* overrides. These open
 * the dataset on demand and record that in FDataSetOpened, so that Reset or a finally block closes
 * it again while leaving a dataset the caller opened alone. ResolveToDataSet chooses between a
 * TDataSetResolver and a TSQLResolver, and the resolver calls back into LocateRecord,
 * UpdateRecord, FetchDetails and FindRecord to position the source on the row matching each delta
 * record. FTransactionStarted holds whether this provider began the transaction for the apply in
 * progress.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;

using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	public class TDataSetProvider : TBaseProvider
	{
		#region Variable Declarations
		/// <summary>
		/// The dataset being served; Notification sets it back to null when that component is
		/// removed.
		/// </summary>
		private TDataSet FDataSet;
		/// <summary>
		/// FDataSetOpened is true only while the dataset is open because this provider opened it,
		/// so Reset and InternalRowRequest know to close it; FTransactionStarted records whether
		/// InternalApplyUpdates began the transaction itself.
		/// </summary>
		private bool FDataSetOpened,
			FResolveToDataSet,
			FConstraints,
			FTransactionStarted;
		/// <summary>
		/// Created lazily by CreateDataPacket and reused for later packets, reset whenever the
		/// provider closes a dataset it opened, and freed in Dispose.
		/// </summary>
		private TDataPacketWriter FDSWriter;
		private TGetTableNameEvent FGetTableName;
		private TGetDSProps FGetDSProps;
		/// <summary>
		/// Receives the parameters unpacked from the client's variant in SetParams; the same
		/// instance is cleared and refilled on each call and exposed read-only through Params.
		/// </summary>
		private TParams FParams;
		/// <summary>
		/// Running total of rows sent in the current fetch sequence, increased after each packet
		/// and set back to zero by Reset and by metadata or zero-count requests.
		/// </summary>
		private int FRecordsSent;
		#endregion

		#region Setter Functions For Properties
		/// <summary>
		/// FreeNotification registers this provider with the dataset, so Notification is called
		/// with opRemove when the dataset goes away and the reference can be dropped.
		/// </summary>
		private void SetDataSet(TDataSet ADataSet)
		{
			FDataSet = ADataSet;
			if (FDataSet != null)
				FDataSet.FreeNotification(this);
		}
		private void SetResolveToDataSet(bool Value)
		{
			// Changing the flag frees any existing resolver so that the next CheckResolver builds
			// the matching kind through CreateResolver; setting the same value keeps the current
			// resolver.
			if (Value != FResolveToDataSet)
				if (Resolver != null)
					FreeResolver();
			FResolveToDataSet = Value;
		}
		#endregion

		#region Protected Methods
		protected internal virtual void DoGetTableName(TDataSet DataSet, ref string TableName)
		{
			// TableName is passed by ref so a handler can replace it; with no handler assigned,
			// the caller's value comes back unchanged.
			if (get_OnGetTableName() != null)
				get_OnGetTableName()(this, DataSet, ref TableName);
		}

		protected internal override void DoBeforeGetRecords(int Count, int Options, string CommandText,
			ref object Params, ref object OwnerData)
		{
			// Command text and parameters are applied to the dataset before the base step runs, so
			// the dataset already carries the client's query by the time records are requested.
			SetCommandText(CommandText);
			SetParams(Params);
			base.DoBeforeGetRecords(Count, Options, CommandText, ref Params, ref OwnerData);
		}
		protected internal override void DoBeforeExecute(string CommandText, ref object Params, ref object OwnerData)
		{
			// As for record fetches, the client's command text and parameters reach the dataset
			// first; InternalExecute then only calls PSExecute.
			SetCommandText(CommandText);
			SetParams(Params);
			base.DoBeforeExecute(CommandText, ref Params, ref OwnerData);
		}

		protected internal void CheckDataSet()
		{
			// Guard used before every IProviderSupport cast, so a missing dataset raises a
			// database error rather than a null dereference.
			if (DataSet == null)
				Db.DatabaseError(MidConst.SMissingDataSet);
		}
		private static void AddToList(object V, TList List)
		{
			// V must be a three-item array read from its low bound as name, value and
			// include-in-delta flag; with a low bound of 0 that means items 0, 1 and 2, and the
			// third item must hold a bool for the cast to succeed.
			int i = Variants.VarArrayLowBound(V, 1);
			TPacketAttribute Attr;
			Attr.Name = (string)VariantHelper.get_Items(V, new int[] { i });
			Attr.Value = VariantHelper.get_Items(V, new int[] { i + 1 });
			Attr.IncludeInDelta = (bool)VariantHelper.get_Items(V, new int[] { i + 2 });
			List.Add(Attr);
		}
		/// <summary>
		/// Hooked in as the packet writer's OnGetParams callback. It collects the dataset's own
		/// attributes first, then adds the entries returned by the OnGetDataSetProperties handler.
		/// Each entry of that handler's array is added only when it is itself an array spanning
		/// exactly three items; a non-array result adds nothing.
		/// </summary>
		protected internal virtual void DoGetProviderAttributes(TDataSet DataSet, TList List)
		{
			((IProviderSupport)DataSet).PSGetAttributes(List);
			if (FGetDSProps != null)
			{
				object Props;
				FGetDSProps(this, DataSet, out Props);
				if (Variants.VarIsArray(Props))
				{
					int FLoop, FHigh;
					int LowBound = Variants.VarArrayLowBound(Props, 1);
					FHigh = Variants.VarArrayHighBound(Props, 1);
					FLoop = LowBound;
					if (FHigh >= FLoop)
					{
						// The high bound is raised by one so the do-while stops after processing
						// it; for bounds 0..2, FHigh becomes 3 and the loop visits 0, 1 and 2.
						FHigh++;
						do
						{
							// A high-minus-low difference of 2 means three items, the shape
							// AddToList reads; shorter or longer entries are skipped.
							if (Variants.VarIsArray(OleVariantHelper.get_Items(Props, new int[] { FLoop })))
								if (Variants.VarArrayHighBound(OleVariantHelper.get_Items(Props, new int[] { FLoop }), 1) -
									Variants.VarArrayLowBound(OleVariantHelper.get_Items(Props, new int[] { FLoop }), 1) == 2)
									AddToList(OleVariantHelper.get_Items(Props, new int[] { FLoop }), List);
							FLoop++;
						} while (FLoop != FHigh);
					}
				}
			}
		}
		protected internal override TCustomResolver CreateResolver()
		{
			// Resolving to the dataset edits through the dataset itself; otherwise a TSQLResolver
			// generates SQL statements.
			if (ResolveToDataSet)
				return new TDataSetResolver(this);
			return new TSQLResolver(this);
		}
		protected internal override void CreateDataPacket(TGetRecordOptions PacketOpts, TProviderOptions ProvOpts, ref int RecsOut,
			ref object Data)
		{
			// Writer settings are copied on every call, so changes to Constraints or Options
			// between packets apply to the next packet.
			if (FDSWriter == null)
				FDSWriter = new TDataPacketWriter();
			FDSWriter.Constraints = Constraints;
			FDSWriter.set_OnGetParams(new TGetParamsEvent(DoGetProviderAttributes));
			FDSWriter.PacketOptions = PacketOpts;
			FDSWriter.Options = ProvOpts;
			FDSWriter.GetDataPacket(DataSet, ref RecsOut, out Data);
		}

		/// <summary>
		/// Used for unidirectional sources, which cannot be searched with Locate. It generates a
		/// SELECT for the delta's current row through the SQL resolver, runs it through the
		/// source's PSExecuteStatement and returns the resulting dataset. The caller owns that
		/// dataset, and UpdateRecord frees it. A result with no rows raises SRecordChanged.
		/// </summary>
		protected internal virtual TDataSet GetDataSetFromDelta(TUpdateTree ATree, TDataSet Source, TDataSet Delta,
			TUpdateMode Mode)
		{
			TStringList SelectSQL = new TStringList();
			TParams SelectParams = new TParams();
			TDataSet ResultSet = null;
			try
			{
				CheckResolver();
				string selectType;
				// The selection type is "A" when the update tree's data has object fields and
				// empty otherwise; GenSelectSQL receives it unchanged.
				if (Resolver.UpdateTree.Data.HasObjects)
					selectType = "A";
				else
					selectType = "";
				((TSQLResolver)Resolver).GenSelectSQL(ATree, SelectSQL, SelectParams, selectType, Mode);
				// FResultSet starts as Null and is filled by ref by PSExecuteStatement; the `as`
				// cast yields null when no dataset comes back.
				object FResultSet = Variants.Null();
				((IProviderSupport)Source).PSExecuteStatement(SelectSQL.Text, SelectParams, ref FResultSet);
				ResultSet = FResultSet as TDataSet;
				if (ResultSet.Eof)
					Db.DatabaseError(DBConsts.SRecordChanged);
			}
			finally
			{
				// Only the generated SQL text and its parameters are freed here; the result
				// dataset survives and is returned to the caller.
				SelectSQL.Free();
				SelectParams.Free();
			}
			return ResultSet;
		}
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// Dropping the reference on removal keeps the provider from touching a dataset that
			// has been freed.
			if (DataSet != null && Operation == TOperation.opRemove && AComponent.Equals(DataSet))
				DataSet = null;
		}
		protected internal override void LocateRecord(TDataSet Source, TDataSet Delta)
		{
			// Opening the source here sets FDataSetOpened, so a later Reset closes it again.
			if (!Source.Active)
			{
				FDataSetOpened = true;
				Source.Open();
			}
			// Raises SRecordChanged when no source row matches the delta's where-clause fields
			// under the current UpdateMode.
			if (!FindRecord(Source, Delta, UpdateMode))
				Db.DatabaseError(DBConsts.SRecordChanged);
		}
		/// <summary>
		/// Refreshes the current delta record from the source row it came from. KeyOnly narrows the
		/// match to key fields. A unidirectional source is queried with a temporary SELECT; any
		/// other source is positioned with FindRecord. Matching fields are then copied inside an
		/// Edit/Post pair.
		/// </summary>
		protected internal override void UpdateRecord(TDataSet Source, TDataSet Delta, bool BlobsOnly, bool KeyOnly)
		{
			TUpdateMode Mode;
			if (KeyOnly)
				Mode = TUpdateMode.upWhereKeyOnly;
			else
				Mode = UpdateMode;
			TDataSet SrcDataSet;
			if (Source.IsUniDirectional)
				SrcDataSet = ((TDataSetProvider)Resolver.Provider).GetDataSetFromDelta(Resolver.UpdateTree,
					Source, Delta, Mode);
			else
			{
				if (!FindRecord(Source, Delta, Mode))
					Db.DatabaseError(DBConsts.SRecordChanged);
				SrcDataSet = Source;
			}
			Delta.Edit();
			TField SourceField;
			int i;
			int start = 0;
			int loopEnd = Delta.FieldCount - 1;
			i = start;
			if (loopEnd >= i)
			{
				loopEnd++;
				do
				{
					SourceField = SrcDataSet.FindField(Delta.Fields[i].FieldName);
					// Lookup and calculated fields are skipped. With BlobsOnly, only blob fields
					// whose new value is null or an empty array are copied; for example, a blob
					// the client left unsent is filled from the source while a sent one is kept.
					if (SourceField != null)
						if (!SourceField.Lookup)
							if (!SourceField.Calculated)
								if (!BlobsOnly ||
									(((TField.uu)SourceField).IsBlob() &&
									(Variants.VarIsNull(Delta.Fields[i].NewValue) ||
									(Variants.VarIsArray(Delta.Fields[i].NewValue) &&
									((Array)Delta.Fields[i].NewValue).Length == 0))))
									Delta.Fields[i].Assign(SourceField);
					i++;
				} while (i != loopEnd);
			}
			Delta.Post();
			// Only the temporary dataset from GetDataSetFromDelta is freed; a searchable source is
			// left as it is.
			if (Source.IsUniDirectional)
				SrcDataSet.Free();
		}

		protected internal override void FetchDetails(TDataSet Source, TDataSet Delta)
		{
			// The flag is assigned outright here, so it reflects only whether this call opened
			// Source.
			FDataSetOpened = !Source.Active;
			if (FDataSetOpened)
				Source.Open();
			Source.First();
			// Every source row from First onward becomes a newly inserted delta record. Fields are
			// matched by name, and delta fields with no same-named source field stay unset.
			while (!Source.Eof)
			{
				Delta.Insert();
				TField SourceField;
				int i;
				int start = 0;
				int loop = Delta.FieldCount - 1;
				i = start;
				if (loop >= i)
				{
					loop++;
					do
					{
						SourceField = Source.FindField(Delta.Fields[i].FieldName);
						if (SourceField != null)
							Delta.Fields[i].Assign(SourceField);
						i++;
					} while (i != loop);
				}
				Delta.Post();
				Source.Next();
			}
		}

		[return: OleVariant()]
		protected internal override object InternalRowRequest([In, OleVariant()] object Row, TFetchOptions Options)
		{
			CheckResolver();
			CheckDataSet();
			// The update tree is bound to the dataset only for this request and unbound in the
			// finally block, even when the base request throws.
			Resolver.UpdateTree.InitData(DataSet);
			try
			{
				if (!DataSet.Active)
				{
					DataSet.Open();
					FDataSetOpened = true;
				}
				return base.InternalRowRequest(Row, Options);
			}
			finally
			{
				Resolver.UpdateTree.InitData(null);
				// A dataset opened for this request is closed again, with the writer reset first;
				// a dataset the caller had open stays open.
				if (FDataSetOpened)
				{
					if (FDSWriter != null)
						FDSWriter.Reset();
					DataSet.Close();
					FDataSetOpened = false;
				}
			}
		}
		[return: OleVariant()]
		protected internal override object InternalGetParams(
			[DefaultParameterValue(TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput |
			TParamTypes.ptInputOutput | TParamTypes.ptResult)] TParamTypes Types)
		{
			CheckDataSet();
			TParams Params = ((IProviderSupport)DataSet).PSGetParams();
			// A dataset with no parameter list, or an empty one, yields Null; otherwise the
			// parameters are packaged, filtered by Types, which defaults to all five parameter
			// kinds.
			if (Params == null || Params.Count == 0)
				return Variants.Null();
			else
				return DBClient.PackageParams(Params, Types);
		}
		protected internal override void InternalExecute(string CommandText, ref object Params)
		{
			// CommandText and Params are not used here because DoBeforeExecute has already pushed
			// them to the dataset.
			CheckDataSet();
			((IProviderSupport)DataSet).PSExecute();
		}
		[return: OleVariant()]
		protected internal override object InternalGetRecords(int Count, out int RecsOut, TGetRecordOptions Options,
			string CommandText, ref object Params)
		{
			object Data = default(object);
			RecsOut = 0;
			try
			{
				// A reset request with Count 0 returns before the dataset is opened, giving the
				// client an empty result.
				if ((Options & TGetRecordOptions.grReset) != 0)
				{
					Reset();
					if (Count == 0)
						return Data;
				}
				if (!DataSet.Active)
				{
					DataSet.Open();
					FDataSetOpened = true;
				}
				// A zero-count or metadata request drops the cached PacketDataSet and restarts the
				// sent-row count, so the next packet is built from scratch.
				if (Count == 0 || (Options & TGetRecordOptions.grMetaData) != 0)
				{
					PacketDataSet.Free();
					PacketDataSet = null;
					FRecordsSent = 0;
				}
				DataSet.CheckBrowseMode();
				// BlockReadSize is set to the packet size for the read and set back to 0 in the
				// finally block.
				DataSet.BlockReadSize = Count;
				try
				{
					Data = base.InternalGetRecords(Count, out RecsOut, Options, CommandText, ref Params);
					FRecordsSent += RecsOut;
					// Fewer rows than requested means the data ran out, so the fetch state is
					// reset; for example, asking for 10 and getting 7 triggers Reset.
					if (RecsOut != Count)
						Reset();
				}
				finally
				{
					if (DataSet.Active)
					{
						DataSet.BlockReadSize = 0;
						// After a full packet, such as 10 requested and 10 returned, the cursor is
						// moved on with Next before the next request; after a short packet Reset
						// has already closed or rewound the dataset.
						if (Count != 0 && RecsOut == Count)
							DataSet.Next();
					}
				}
			}
			catch (Exception)
			{
				// Any failure resets the fetch state before the exception is rethrown, so the
				// client's next request starts afresh.
				Reset();
				throw;
			}
			return Data;
		}
		[return: OleVariant()]
		protected internal override object InternalApplyUpdates([In, OleVariant()] object Delta,
			int MaxErrors, out int ErrorCount)
		{
			CheckDataSet();
			// A transaction is started only when the dataset is not already in one, so an outer
			// transaction is neither started nor ended here.
			FTransactionStarted = !((IProviderSupport)DataSet).PSInTransaction();
			bool Responded = false;
			if (FTransactionStarted)
				((IProviderSupport)DataSet).PSStartTransaction();
			object Result;
			try
			{
				CheckResolver();
				Resolver.UpdateTree.InitData(DataSet);
				try
				{
					Result = base.InternalApplyUpdates(Delta, MaxErrors, out ErrorCount);
					// Responded is true when errors stay within MaxErrors or MaxErrors is -1. For
					// example, MaxErrors 0 with one error gives false, while MaxErrors -1 gives
					// true at any error count. If the base call throws, Responded stays false.
					if (ErrorCount > MaxErrors && MaxErrors != -1)
						Responded = false;
					else
						Responded = true;
				}
				finally
				{
					Resolver.UpdateTree.InitData(null);
				}
			}
			finally
			{
				// The outcome flag goes to PSEndTransaction only when this call began the
				// transaction.
				if (FTransactionStarted)
					((IProviderSupport)DataSet).PSEndTransaction(Responded);
			}
			return Result;
		}
		/// <summary>
		/// Chooses the fields that identify a delta record. Bytes, varbytes, blob and object fields
		/// are never used. upWhereAll takes fields flagged pfInWhere. upWhereChanged takes key
		/// fields plus fields with a non-clear NewValue. upWhereKeyOnly takes only key fields.
		/// </summary>
		private static void GetWhereClauseFields(TDataSet DataSet, TUpdateMode UpdateMode, TList List)
		{
			TField Field;
			int LoopEnd = DataSet.FieldCount - 1;
			for (int i = 0; i <= LoopEnd; i++)
			{
				Field = DataSet.Fields[i];
				TFieldType FFieldType = Field.DataType;
				switch (FFieldType)
				{
					case (TFieldType.ftBytes):
					case (TFieldType.ftVarBytes):
						{
							continue;
						}
				}
				if (((TField.uu)Field).IsBlob() || (DataSet.Fields[i] is TObjectField))
					continue;
				switch (UpdateMode)
				{
					case (TUpdateMode.upWhereAll):
						{
							if ((Field.ProviderFlags & TProviderFlags.pfInWhere) != 0)
								List.Add(DataSet.Fields[i]);
							break;
						}
					case (TUpdateMode.upWhereChanged):
						{
							if ((Field.ProviderFlags & TProviderFlags.pfInKey) != 0 ||
								!Variants.VarIsClear(Field.NewValue))
								List.Add(DataSet.Fields[i]);
							break;
						}
					default:
						// The default branch tests for upWhereKeyOnly explicitly, so any other
						// mode adds no fields.
						if (UpdateMode == TUpdateMode.upWhereKeyOnly &&
							(Field.ProviderFlags & TProviderFlags.pfInKey) != 0)
							List.Add(DataSet.Fields[i]);
						break;
				}
			}
		}
		/// <summary>
		/// Positions Source on the row described by the current delta record. The match uses old
		/// values when the delta is flagged as a delta and current values otherwise. Several fields
		/// produce one multi-field Locate; a single field gives a scalar Locate; no fields raises
		/// SNoKeySpecified.
		/// </summary>
		protected internal virtual bool FindRecord(TDataSet Source, TDataSet Delta, TUpdateMode UpdateMode)
		{
			bool Result = false;
			// The flag is read through a four-byte unmanaged buffer, which is freed in the finally
			// block whether or not GetProp succeeds.
			IntPtr lpChanged = Marshal.AllocHGlobal(4);
			LongBool Changed;
			try
			{
				((TPacketDataSet)Delta).DSBase.GetProp(DSProp.dspropISDELTA, lpChanged);
				// Any nonzero value read from the buffer becomes a true LongBool, and zero becomes
				// false.
				Changed = (LongBool)(-((Marshal.ReadInt32(lpChanged) == (0) ? 0 : 1)));
			}
			finally
			{
				Marshal.FreeHGlobal(lpChanged);
			}
			TList WhereList = new TList();
			try
			{
				GetWhereClauseFields(Delta, UpdateMode, WhereList);
				if (WhereList.Count > 1)
				{
					int[] bounds = new int[2];
					bounds[0] = 0;
					bounds[1] = WhereList.Count - 1;
					object VarArray = Variants.VarArrayCreate(bounds, 12);
					string FieldNames = "";
					TField Field;
					int i;
					int start = 0;
					int loopEnd = WhereList.Count - 1;
					i = start;
					if (loopEnd >= i)
					{
						loopEnd++;
						do
						{
							Field = (TField)WhereList[i];
							if ((int)Changed != 0)
								VariantHelper.set_Items(VarArray, new int[] { i }, Field.OldValue);
							else
								VariantHelper.set_Items(VarArray, new int[] { i }, Field.Value);
							// Field names are joined with semicolons in list order, so ID then
							// Name gives "ID;Name", matching the value positions in VarArray.
							if (FieldNames != "")
								FieldNames += ";";
							FieldNames += (Field.FieldName);
							i++;
						} while (i != loopEnd);
					}
					Result = Source.Locate(FieldNames, VarArray, default(TLocateOptions));
				}
				else if (WhereList.Count == 1)
				{
					TField Field;
					Field = (TField)WhereList[0];
					if ((int)Changed != 0)
						Result = Source.Locate(Field.FieldName, Field.OldValue, default(TLocateOptions));
					else
						Result = Source.Locate(Field.FieldName, Field.Value, default(TLocateOptions));
				}
				else
					Db.DatabaseError(MidConst.SNoKeySpecified);
			}
			finally
			{
				WhereList.Free();
			}
			return Result;
		}
		/// <summary>
		/// Closes the dataset only if this provider opened it, resetting the writer first. PSReset
		/// runs either way, a dataset the caller keeps open is rewound to First, and the sent-row
		/// count returns to zero.
		/// </summary>
		protected internal void Reset()
		{
			CheckDataSet();
			if (FDataSetOpened)
			{
				if (FDSWriter != null)
					FDSWriter.Reset();
				DataSet.Close();
				FDataSetOpened = false;
			}
			((IProviderSupport)DataSet).PSReset();
			if (DataSet.Active)
				DataSet.First();
			FRecordsSent = 0;
		}
		protected internal virtual void SetCommandText(string CommandText)
		{
			// Empty text leaves the dataset's command untouched; non-empty text requires
			// poAllowCommandText and otherwise raises SCannotChangeCommandText.
			if (CommandText != "")
			{
				if ((Options & TProviderOptions.poAllowCommandText) == 0)
					Db.DatabaseError(MidConst.SCannotChangeCommandText);
				CheckDataSet();
				((IProviderSupport)DataSet).PSSetCommandText(CommandText);
			}
		}
		protected internal virtual void SetParams(object Values)
		{
			// A clear variant means no parameters were sent. Otherwise the unpacked set is pushed
			// to the dataset only when the dataset has none or they differ from it.
			if (!Variants.VarIsClear(Values))
			{
				CheckDataSet();
				TParams DataParams = ((IProviderSupport)DataSet).PSGetParams();
				if (FParams == null)
					FParams = new TParams();
				FParams.Clear();
				DBClient.UnpackParams(Values, FParams);
				if (DataParams == null || !DataParams.IsEqual(FParams))
					((IProviderSupport)DataSet).PSSetParams(FParams);
			}
		}
		#endregion

		#region Protected Properties
		/// <summary>
		/// Exposes whether the apply in progress began its own transaction; InternalApplyUpdates
		/// overwrites the value at the start of each apply.
		/// </summary>
		protected internal bool TransactionStarted {
			get { return FTransactionStarted; }
			set
			{
				FTransactionStarted = value;
			}
		}
		#endregion

		#region Public Constructors
		public TDataSetProvider(Component AOwner)
			: base(AOwner)
		{
			// Defaults are to resolve through SQL, match on all where-flagged fields, and include
			// constraints in packets.
			FResolveToDataSet = false;
			UpdateMode = TUpdateMode.upWhereAll;
			FDSWriter = null;
			FConstraints = true;
			FRecordsSent = 0;
		}
		#endregion

		#region Overridden Methods
		public override void Dispose()
		{
			// Disposed_ makes repeated calls do nothing; FreeAndNil works on an object-typed
			// temporary, which is then cast back to clear the typed field.
			if (!Disposed_)
			{
				{
					object tempVar = FDSWriter;
					SysUtils.FreeAndNil(ref tempVar);
					FDSWriter = (TDataPacketWriter)tempVar;
				}
				if (FParams != null)
				{
					object tempVar2 = FParams;
					SysUtils.FreeAndNil(ref tempVar2);
					FParams = (TParams)tempVar2;
				}
				base.Dispose();
				Disposed_ = true;
			}
		}
		#endregion

		#region Hidden(browsable) Properties
		// ReadOnly
		[Browsable(false)]
		public new System.Exception ActiveUpdateException
		{
			get { return base.ActiveUpdateException; }
		}

		// ReadWrite
		[Browsable(false)]
		public new object OwnerData
		{
			[return: OleVariant()]
			get
			{
				// Re-exposed from the base with browsing hidden; the value passes through
				// unchanged.
				return base.OwnerData;
			}

			[param: OleVariant()]
			set
			{
				base.OwnerData = value;
			}
		}
		// ReadOnly
		[Browsable(false)]
		public TParams Params
		{
			// Reflects only the parameters last received from a client through SetParams and stays
			// null until the first non-clear set arrives.
			get { return FParams; }
		}
		#endregion

		#region Published/Displayed(browsable) Properties
		// ReadWrite
		[Browsable(true)]
		public TDataSet DataSet
		{
			get { return FDataSet; }

			set
			{
				// Routed through SetDataSet so every assignment registers for free notification.
				SetDataSet(value);
			}
		}
		// ReadWrite
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool Constraints
		{
			get { return FConstraints; }
			set
			{
				FConstraints = value;
			}
		}
		// ReadWrite
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool ResolveToDataSet
		{
			get { return FResolveToDataSet; }
			set
			{
				// Routed through SetResolveToDataSet so a change of mode discards the existing
				// resolver.
				SetResolveToDataSet(value);
			}
		}
		// ReadWrite
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public new bool Exported
		{
			get { return base.Exported; }
			set
			{
				base.Exported = value;
			}
		}
		// ReadWrite
		[Browsable(true)]
		[DefaultValue((short)(-32768))]
		public new TProviderOptions Options
		{
			get { return base.Options; }
			set
			{
				base.Options = value;
			}
		}
		// ReadWrite
		[Browsable(true)]
		[DefaultValue((short)0)]
		public new TUpdateMode UpdateMode
		{
			get { return base.UpdateMode; }
			set
			{
				base.UpdateMode = value;
			}
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDataRequestEvent get_OnDataRequest()
		{
			// These Synchronized accessors lock on the provider instance and forward to the base
			// members, re-exposing them unchanged.
			return base.get_OnDataRequest();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDataRequest(TDataRequestEvent Value)
		{
			base.set_OnDataRequest(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TProviderDataEvent get_OnGetData()
		{
			return base.get_OnGetData();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnGetData(TProviderDataEvent Value)
		{
			base.set_OnGetData(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TProviderDataEvent get_OnUpdateData()
		{
			return base.get_OnUpdateData();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnUpdateData(TProviderDataEvent Value)
		{
			base.set_OnUpdateData(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TResolverErrorEvent get_OnUpdateError()
		{
			return base.get_OnUpdateError();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnUpdateError(TResolverErrorEvent Value)
		{
			base.set_OnUpdateError(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TAfterUpdateRecordEvent get_AfterUpdateRecord()
		{
			return base.get_AfterUpdateRecord();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterUpdateRecord(TAfterUpdateRecordEvent Value)
		{
			base.set_AfterUpdateRecord(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TBeforeUpdateRecordEvent get_BeforeUpdateRecord()
		{
			return base.get_BeforeUpdateRecord();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeUpdateRecord(TBeforeUpdateRecordEvent Value)
		{
			base.set_BeforeUpdateRecord(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_BeforeApplyUpdates()
		{
			return base.get_BeforeApplyUpdates();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeApplyUpdates(TRemoteEvent Value)
		{
			base.set_BeforeApplyUpdates(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_AfterApplyUpdates()
		{
			return base.get_AfterApplyUpdates();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterApplyUpdates(TRemoteEvent Value)
		{
			base.set_AfterApplyUpdates(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_BeforeGetRecords()
		{
			return base.get_BeforeGetRecords();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeGetRecords(TRemoteEvent Value)
		{
			base.set_BeforeGetRecords(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_AfterGetRecords()
		{
			return base.get_AfterGetRecords();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterGetRecords(TRemoteEvent Value)
		{
			base.set_AfterGetRecords(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_BeforeRowRequest()
		{
			return base.get_BeforeRowRequest();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeRowRequest(TRemoteEvent Value)
		{
			base.set_BeforeRowRequest(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_AfterRowRequest()
		{
			return base.get_AfterRowRequest();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterRowRequest(TRemoteEvent Value)
		{
			base.set_AfterRowRequest(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_BeforeExecute()
		{
			return base.get_BeforeExecute();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeExecute(TRemoteEvent Value)
		{
			base.set_BeforeExecute(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_AfterExecute()
		{
			return base.get_AfterExecute();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterExecute(TRemoteEvent Value)
		{
			base.set_AfterExecute(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_BeforeGetParams()
		{
			return base.get_BeforeGetParams();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_BeforeGetParams(TRemoteEvent Value)
		{
			base.set_BeforeGetParams(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TRemoteEvent get_AfterGetParams()
		{
			return base.get_AfterGetParams();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_AfterGetParams(TRemoteEvent Value)
		{
			base.set_AfterGetParams(Value);
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetTableNameEvent get_OnGetTableName()
		{
			// The table-name and dataset-properties handlers are stored here rather than in the
			// base class, so each holds at most one delegate.
			return FGetTableName;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetTableName(TGetTableNameEvent Value)
		{
			FGetTableName = Value;
		}
		// ReadWrite
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetDSProps get_OnGetDataSetProperties()
		{
			return FGetDSProps;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetDataSetProperties(TGetDSProps Value)
		{
			FGetDSProps = Value;
		}
		#endregion

		#region Events
		public new event TDataRequestEvent OnDataRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDataRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDataRequest -= value;
			}
		}
		public new event TProviderDataEvent OnGetData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnGetData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnGetData -= value;
			}
		}
		public new event TProviderDataEvent OnUpdateData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnUpdateData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnUpdateData -= value;
			}
		}
		public new event TResolverErrorEvent OnUpdateError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnUpdateError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnUpdateError -= value;
			}
		}
		public new event TAfterUpdateRecordEvent AfterUpdateRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterUpdateRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterUpdateRecord -= value;
			}
		}
		public new event TBeforeUpdateRecordEvent BeforeUpdateRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeUpdateRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeUpdateRecord -= value;
			}
		}
		public new event TRemoteEvent BeforeApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeApplyUpdates += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeApplyUpdates -= value;
			}
		}
		public new event TRemoteEvent AfterApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterApplyUpdates += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterApplyUpdates -= value;
			}
		}
		public new event TRemoteEvent BeforeGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeGetRecords += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeGetRecords -= value;
			}
		}
		public new event TRemoteEvent AfterGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterGetRecords += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterGetRecords -= value;
			}
		}
		public new event TRemoteEvent BeforeRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeRowRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeRowRequest -= value;
			}
		}
		public new event TRemoteEvent AfterRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterRowRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterRowRequest -= value;
			}
		}
		public new event TRemoteEvent BeforeExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeExecute += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeExecute -= value;
			}
		}
		public new event TRemoteEvent AfterExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterExecute += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterExecute -= value;
			}
		}
		public new event TRemoteEvent BeforeGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeGetParams += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeGetParams -= value;
			}
		}
		public new event TRemoteEvent AfterGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterGetParams += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterGetParams -= value;
			}
		}
		public event TGetTableNameEvent OnGetTableName
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Adding replaces any existing handler instead of chaining it, so only the most
				// recent subscriber is called.
				set_OnGetTableName(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Removal clears the handler only when the same delegate is passed; any other
				// value leaves the current handler in place.
				if ((object)get_OnGetTableName() == (object)value)
					set_OnGetTableName(null);
			}
		}
		public event TGetDSProps OnGetDataSetProperties
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// As with OnGetTableName, adding replaces the single stored handler that
				// DoGetProviderAttributes calls.
				set_OnGetDataSetProperties(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Only the delegate currently stored is cleared; removing a different one has no
				// effect.
				if ((object)get_OnGetDataSetProperties() == (object)value)
					set_OnGetDataSetProperties(null);
			}
		}
		#endregion

	} //end of class TDataSetProvider
} //end of namespace Borland.Vcl
