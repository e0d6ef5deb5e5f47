/*
 * Resolves a client delta packet against the provider's data source and collects the records that
 * fail into an error packet. ApplyUpdates loads the delta into the shared FUpdateTree, resets the
 * error counters and runs the tree's updates. It returns either a Null variant or the error
 * packet, and BeginUpdate/EndUpdate bracket the whole run. InternalUpdateRecord handles one
 * record: it fires the provider's before/after events, dispatches to the abstract DoUpdate,
 * DoDelete or DoInsert by update kind, and on failure asks HandleUpdateError for a resolver
 * response. HandleUpdateError, LogUpdateError and InternalUpdateRecord share FPrevResponse,
 * FErrorCount and FMaxErrors, which decide whether a record is retried with current values and
 * whether the run stops. The remaining members forward component, persistence and class-level
 * behaviour to TComponentHelper, TPersistentHelper and TObjectHelper.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Borland.Delphi;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Provider")]
    [RootDesignerSerializerAttribute("", "", false)]
    public abstract class TCustomResolver : Component, System.IDisposable, NonGenericIJDPersInterface, NonGenericTXDPersInterface
    {
        /// <summary>
        /// Provider given to the constructor; its events and Options drive every step of resolving.
        /// </summary>
        private TBaseProvider FProvider;
        /// <summary>
        /// Response last chosen by HandleUpdateError. InternalUpdateRecord checks it on a retry to
        /// reject responses that do not fit the record, and resets it to rrSkip after each record.
        /// </summary>
        private TResolverResponse FPrevResponse;
        /// <summary>
        /// Number of errors counted in the current ApplyUpdates run; ApplyUpdates resets it to 0
        /// and HandleUpdateError increments it by ref.
        /// </summary>
        private int FErrorCount;
        /// <summary>
        /// Error limit for the current run. ApplyUpdates maps -1 to Int32.MaxValue, and
        /// HandleUpdateError lowers it on abort so that the FErrorCount &lt;= FMaxErrors test
        /// fails.
        /// </summary>
        private int FMaxErrors;
        /// <summary>
        /// Single update tree reused by ApplyUpdates and RowRequest, cleared after each call and
        /// freed in Dispose.
        /// </summary>
        private TUpdateTree FUpdateTree;

        #region Protected

        /// <summary>
        /// Set once Dispose has run, so a second Dispose call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Writes a modified delta record to the data source; reached only for ukModify when
        /// poDisableEdits is off and no BeforeUpdateRecord handler took the record.
        /// </summary>
        protected internal abstract void DoUpdate(TUpdateTree Tree);

        /// <summary>
        /// Removes a deleted delta record from the data source; reached only when poDisableDeletes
        /// is off and the record was not handled by the event.
        /// </summary>
        protected internal abstract void DoDelete(TUpdateTree Tree);

        /// <summary>
        /// Writes an inserted delta record to the data source; reached only when poDisableInserts
        /// is off and the record was not handled by the event.
        /// </summary>
        protected internal abstract void DoInsert(TUpdateTree Tree);

        /// <summary>
        /// Prepares conflict data for the failing record before the OnUpdateError event fires;
        /// HandleUpdateError swallows any exception it throws.
        /// </summary>
        protected internal abstract void InitializeConflictBuffer(TUpdateTree Tree);

        /// <summary>
        /// Chooses the response for a failed record and returns true only for rrMerge or rrApply,
        /// which tells InternalUpdateRecord to retry the record. Example: MaxErrors 5, ErrorCount
        /// 1, and the handler answers rrAbort; ErrorCount becomes 2 and MaxErrors becomes 1, so the
        /// caller's test 2 &lt;= 1 fails and the run stops.
        /// </summary>
        protected internal virtual bool HandleUpdateError(TUpdateTree Tree, EUpdateError E, ref int MaxErrors, ref int ErrorCount)
        {
            bool Result = false;
            TUpdateKind Kind = Tree.Delta.UpdateKind();
            TResolverResponse DefResponse;
            // The default is to skip the record while under the limit. Once ErrorCount has reached
            // MaxErrors, the default is to abort.
            if (ErrorCount < MaxErrors)
            {
                DefResponse = TResolverResponse.rrSkip;
            }
            else
            {
                DefResponse = TResolverResponse.rrAbort;
            }
            // Conflict data is optional, so a failure here must not replace the update error being
            // handled.
            try
            {
                InitializeConflictBuffer(Tree);
            }
            catch (Exception Ex)
            {
                /*No error - ignore if conflict table cannot be created*/
                object ExceptObject = Ex is RuntimeWrappedException ? ((RuntimeWrappedException)Ex).WrappedException : Ex;
                // The swallowed exception is recorded as the current exception and then cleared at
                // once, so it does not linger after being ignored.
                Borland.Delphi.Units.System.CurrentException = ExceptObject;
                Borland.Delphi.Units.System.CurrentException = null;
            }

            // The handler receives DefResponse by ref and may replace the default with any
            // response.
            if (Provider.OnUpdateError != null)
            {
                Provider.OnUpdateError(Provider, Tree.Delta, E, Kind, ref DefResponse);
            }
            // Only skip and abort count as errors; merge and apply leave ErrorCount unchanged
            // because the record will be retried.
            if (DefResponse == TResolverResponse.rrSkip || DefResponse == TResolverResponse.rrAbort)
            {
                ErrorCount = ErrorCount + 1;
                // Example: MaxErrors 2, ErrorCount 2, and the handler answers rrSkip; ErrorCount
                // becomes 3, which exceeds 2, so the skip is turned into an abort.
                if (ErrorCount > MaxErrors)
                {
                    DefResponse = TResolverResponse.rrAbort;
                }
                if (DefResponse == TResolverResponse.rrAbort)
                {
                    // Lowering the limit below the new count makes FErrorCount <= FMaxErrors false
                    // from here on, which ends the run.
                    MaxErrors = ErrorCount - 1;
                }

                if (DefResponse == TResolverResponse.rrSkip || DefResponse == TResolverResponse.rrAbort)
                {
                    // Both skipped and aborted records are written to the error packet with the
                    // chosen response.
                    LogUpdateError(Tree, E, DefResponse);
                }
            }
            // Saved so that the retry in InternalUpdateRecord can reject a response that does not
            // fit the record.
            FPrevResponse = DefResponse;
            Result = DefResponse == TResolverResponse.rrMerge || DefResponse == TResolverResponse.rrApply;
            return Result;
        }

        /// <summary>
        /// Adds an rrApply entry to the error packet that holds the record's new values, so changes
        /// made on the server go back to the client. InternalUpdateRecord calls it only when
        /// poPropogateChanges is set and the new values were modified.
        /// </summary>
        protected internal virtual void LogUpdateRecord(TUpdateTree Tree)
        {
            Tree.InitErrorPacket(null, TResolverResponse.rrApply);
            for (int I = 0; I < Tree.Delta.FieldCount; I++)
            {
                // Blob fields are never copied into the error packet.
                if ((Borland.Delphi.Units.System.GetMetaClass(Tree.Delta.Fields[I]) as TField.TFieldMeta).IsBlob())
                {
                    continue;
                }
                TFieldType DataType = Tree.Delta.Fields[I].DataType;
                // Fixed and variable byte fields are skipped as well.
                if (DataType == TFieldType.ftBytes || DataType == TFieldType.ftVarBytes)
                {
                    continue;
                }
                object FV = Tree.Delta.Fields[I].NewValue;
                // Fields whose NewValue is clear are left unset in the error record.
                if (!Borland.Vcl.Units.Variants.VarIsClear(FV))
                {
                    Tree.ErrorDS.FieldByName(Tree.Delta.Fields[I].FieldName).Value = FV;
                }
            }
            ((TCustomClientDataSet)Tree.ErrorDS).Post();
        }

        /// <summary>
        /// Adds an entry to the error packet that carries the exception and the chosen response. It
        /// fills the entry with the record's current values only when the delta has them.
        /// </summary>
        protected internal virtual void LogUpdateError(TUpdateTree Tree, EUpdateError E, TResolverResponse Response)
        {
            Tree.InitErrorPacket(E, Response);
            // Without current values, the entry carries just the error information set by
            // InitErrorPacket.
            if (Tree.Delta.HasCurValues())
            {
                for (int i = 0; i < Tree.Delta.FieldCount; i++)
                {
                    // The same exclusions as in LogUpdateRecord apply: blob, ftBytes and
                    // ftVarBytes fields, and clear values, are not copied.
                    if ((Borland.Delphi.Units.System.GetMetaClass(Tree.Delta.Fields[i]) as TField.TFieldMeta).IsBlob())
                    {
                        continue;
                    }
                    TFieldType DataType = Tree.Delta.Fields[i].DataType;
                    if (DataType == TFieldType.ftBytes || DataType == TFieldType.ftVarBytes)
                    {
                        continue;
                    }
                    object FV = Tree.Delta.Fields[i].CurValue;
                    if (!Borland.Vcl.Units.Variants.VarIsClear(FV))
                    {
                        Tree.ErrorDS.FieldByName(Tree.Delta.Fields[i].FieldName).Value = FV;
                    }
                }
            }
            ((TCustomClientDataSet)Tree.ErrorDS).Post();
        }

        /// <summary>
        /// Empty hook for descendants. ApplyUpdates and RowRequest call it before any tree work.
        /// </summary>
        protected internal virtual void BeginUpdate()
        {
        }

        /// <summary>
        /// Empty hook for descendants. It is called from a finally block, so it runs even when
        /// resolving throws.
        /// </summary>
        protected internal virtual void EndUpdate()
        {
        }
        #endregion

        #region Public

        /// <summary>
        /// Runs the class constructor of the Borland.Vcl.Units.Provider unit before this class is
        /// used.
        /// </summary>
        static TCustomResolver()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
        }

        /// <summary>
        /// Registers the component with AProvider through TComponentHelper.Create and keeps the
        /// provider. It builds the update tree with no dataset and this resolver as its owner.
        /// </summary>
        public TCustomResolver(TBaseProvider AProvider)
        {
            TComponentHelper.Create(this, AProvider);
            FProvider = AProvider;
            FUpdateTree = new TUpdateTree((TCustomDataSet)(null), this);
        }

        /// <summary>
        /// Frees the update tree through FreeAndNil, which needs an object variable, so a temporary
        /// is used and the field ends up null. The component base is then disposed.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                object LTmp_Object = FUpdateTree;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref LTmp_Object);
                FUpdateTree = LTmp_Object as TUpdateTree;
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Applies a delta packet. MaxErrors of -1 means no limit, and ErrorCount returns the
        /// number of failed records. The result is a Null variant when nothing failed, or otherwise
        /// the error packet in XML stream form or as the error dataset's Data.
        /// </summary>
        [return: OleVariant()]
        public virtual object ApplyUpdates([In(), OleVariant()] object Delta, int MaxErrors, out int ErrorCount)
        {
            object Result = default(object);
            BeginUpdate();
            int spres;
            try
            {
                // InitDelta sits outside the inner try, so if it throws, the tree is not cleared,
                // but EndUpdate still runs.
                FUpdateTree.InitDelta(Delta);
                try
                {
                    // The OnUpdateData hook sees the delta before any counters are reset or any
                    // record is resolved.
                    Provider.DoOnUpdateData(FUpdateTree.Delta);
                    FPrevResponse = TResolverResponse.rrSkip;
                    FMaxErrors = MaxErrors;
                    // Example: a caller passing -1 gets Int32.MaxValue, so HandleUpdateError's
                    // default stays rrSkip for every failure.
                    if (FMaxErrors == -1)
                    {
                        FMaxErrors = Int32.MaxValue;
                    }

                    FErrorCount = 0;
                    // Resolves the delta through the tree; failed records add to FErrorCount and
                    // to the error dataset.
                    FUpdateTree.DoUpdates();
                    ErrorCount = FErrorCount;
                    if (FUpdateTree.HasErrors)
                    {
                        // Four-byte unmanaged buffer that receives the Int32 stream-mode property.
                        IntPtr Temp_p = Marshal.AllocHGlobal(4);
                        try
                        {
                            spres = FUpdateTree.ErrorDS.DSBase.GetProp(DSProp.dspropXML_STREAMMODE, Temp_p);
                            // GetProp returns 0 on success; a nonzero flag means the error dataset
                            // is in XML stream mode, so its packet is streamed and converted to a
                            // variant.
                            if (spres == 0 && Marshal.ReadInt32(Temp_p) != 0)
                            {
                                IntPtr P;
                                FUpdateTree.ErrorDS.Check(FUpdateTree.ErrorDS.DSBase.StreamDS(out P));
                                Borland.Vcl.Units.DSIntf.DataPacketToVariant(P, ref Result);
                            }
                            else
                            {
                                // Otherwise the error dataset's Data is returned directly.
                                Result = FUpdateTree.ErrorDS.Data;
                            }
                        }
                        finally
                        {
                            // Freed in finally, so the buffer is released even if streaming
                            // throws.
                            Marshal.FreeHGlobal(Temp_p);
                        }
                    }
                    else
                    {
                        // No errors yields a Null variant rather than an empty packet.
                        Result = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
                    }

                    // BeforeCommit receives the caller's original MaxErrors, not the
                    // -1-to-MaxValue mapping, together with the result just built.
                    Provider.DoBeforeCommit(FUpdateTree.Delta, ErrorCount, MaxErrors, Result);
                }
                finally
                {
                    // The tree is cleared whether or not resolving succeeded, so no delta stays in
                    // it between calls.
                    FUpdateTree.Clear();
                }
            }
            finally
            {
                EndUpdate();
            }
            return Result;
        }

        public virtual void FreeTreeData(TUpdateTree Tree)
        {
        }

        /// <summary>
        /// Marks a delta field with pfInKey for each name in the source's key field list. Names are
        /// matched case-insensitively against each field's Origin, not its FieldName. Example: keys
        /// "ID;CODE" set pfInKey on the first fields whose Origin is ID and CODE, and a name with
        /// no match is ignored.
        /// </summary>
        public virtual void InitKeyFields(TUpdateTree Tree, TPacketDataSet ADelta)
        {
            int I;
            string S;
            int J;
            // Tree.Source must support IProviderSupport, or this cast throws.
            string Temp_1 = ((IProviderSupport)Tree.Source).PSGetKeyFields();
            J = 1;
            // A null key list counts as length 0, so no field is marked. J is a 1-based position
            // that ExtractFieldName advances past each name.
            while (J <= (Temp_1 != null ? Temp_1.Length : 0))
            {
                S = Borland.Vcl.Units.Db.ExtractFieldName(Temp_1, ref J);
                for (I = 0; I < ADelta.FieldCount; I++)
                {
                    if (Borland.Vcl.Units.SysUtils.CompareText(S, ADelta.Fields[I].Origin) == 0)
                    {
                        ADelta.Fields[I].ProviderFlags = ADelta.Fields[I].ProviderFlags | TProviderFlags.pfInKey;
                        // Only the first field with a matching Origin is marked for each key name.
                        break;
                    }
                }
            }
        }

        public virtual void InitTreeData(TUpdateTree Tree)
        {
        }

        public virtual void InternalBeforeResolve(TUpdateTree Tree)
        {
        }

        /// <summary>
        /// Resolves the current delta record and returns false once the error limit has been
        /// passed. After a failure whose response is merge or apply, the loop retries the same
        /// record with current values.
        /// </summary>
        public virtual bool InternalUpdateRecord(TUpdateTree Tree)
        {
            TUpdateKind Kind;
            EUpdateError E = null;
            EUpdateError e = null;
            // The first attempt uses new values; a retry switches to current values.
            Tree.Delta.UseCurValues = false;
            int J;
            while (true)
            {
                try
                {
                    Kind = Tree.Delta.UpdateKind();
                    // A retried insert cannot take merge or apply, and a merge cannot be retried
                    // while merge conflicts remain. Either case raises SInvalidResponse, which
                    // goes through the catch and HandleUpdateError again.
                    if ((Kind == TUpdateKind.ukInsert && (FPrevResponse == TResolverResponse.rrMerge || FPrevResponse == TResolverResponse.rrApply))
                        || (FPrevResponse == TResolverResponse.rrMerge && Tree.Delta.HasMergeConflicts()))
                    {
                        Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SInvalidResponse"), null);
                    }
                    bool BFlag = false;
                    // The record number is saved because the BeforeUpdateRecord handler may move
                    // the delta cursor. The finally restores it even if the handler throws.
                    J = Tree.Delta.RecNo;
                    try
                    {
                        Provider.DoBeforeUpdateRecord(Tree.Source, Tree.Delta, Kind, ref BFlag);
                    }
                    finally
                    {
                        if (Tree.Delta.RecNo != J)
                        {
                            Tree.Delta.RecNo = J;
                        }
                    }
                    // BFlag set by the handler means it applied the record itself, so the built-in
                    // insert, update or delete is skipped.
                    if (!BFlag)
                    {
                        switch (Kind)
                        {
                            case TUpdateKind.ukModify:
                                // A disabled operation raises an ordinary exception, so it is
                                // handled like any other update failure, through
                                // HandleUpdateError.
                                if ((Provider.Options & TProviderOptions.poDisableEdits) != 0)
                                {
                                    throw new Exception(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SNoEditsAllowed"));
                                }
                                DoUpdate(Tree);
                                break;
                            case TUpdateKind.ukDelete:
                                if ((Provider.Options & TProviderOptions.poDisableDeletes) != 0)
                                {
                                    throw new Exception(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SNoDeletesAllowed"));
                                }
                                DoDelete(Tree);
                                break;
                            case TUpdateKind.ukInsert:
                                if ((Provider.Options & TProviderOptions.poDisableInserts) != 0)
                                {
                                    throw new Exception(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SNoInsertsAllowed"));
                                }
                                DoInsert(Tree);
                                break;
                        }
                    }
                    // AfterUpdateRecord fires even when BeforeUpdateRecord handled the record.
                    Provider.DoAfterUpdateRecord(Tree.Source, Tree.Delta, Kind);
                    // Server-side changes to new values are sent back only when the provider
                    // option asks for it.
                    if ((Provider.Options & TProviderOptions.poPropogateChanges) != 0 && Tree.Delta.NewValuesModified)
                    {
                        LogUpdateRecord(Tree);
                    }
                    Borland.Delphi.Units.System.CurrentException = null;
                }
                catch (Exception S)
                {
                    // At most two EUpdateError objects are kept. The error from the previous
                    // attempt is passed to PSGetUpdateException as the prior error, and the older
                    // one is freed.
                    Borland.Delphi.Units.System.CurrentException = S;
                    E.Free();
                    E = e;
                    e = ((IProviderSupport)Tree.Source).PSGetUpdateException(S, E);
                    // A merge or apply response retries the same record with current values; the
                    // continue skips the break below.
                    if (HandleUpdateError(Tree, e, ref FMaxErrors, ref FErrorCount))
                    {
                        Tree.Delta.UseCurValues = true;
                        Borland.Delphi.Units.System.CurrentException = null;
                        continue;
                    }
                    Borland.Delphi.Units.System.CurrentException = null;
                }
                // Reached after a success or after a response that does not retry, ending the
                // loop.
                break;
            }
            E.Free();
            e.Free();
            // The reset keeps the next record's invalid-response check from using this record's
            // response.
            FPrevResponse = TResolverResponse.rrSkip;
            // Example: a limit of 2 with 3 counted errors gives false; an abort that lowered
            // FMaxErrors below FErrorCount also gives false.
            bool Result = FErrorCount <= FMaxErrors;
            return Result;
        }

        /// <summary>
        /// Loads a single-row packet into the update tree, refreshes it from the source according
        /// to Options, and returns the delta's Data. The tree is cleared and EndUpdate runs in
        /// finally blocks, the same way as in ApplyUpdates.
        /// </summary>
        [return: OleVariant()]
        public virtual object RowRequest([OleVariant()] object Row, TFetchOptions Options)
        {
            object Result = default(object);
            BeginUpdate();
            try
            {
                FUpdateTree.InitDelta(Row);
                try
                {
                    FUpdateTree.RefreshData(Options);
                    Result = FUpdateTree.Delta.Data;
                }
                finally
                {
                    FUpdateTree.Clear();
                }
            }
            finally
            {
                EndUpdate();
            }
            return Result;
        }

        /// <summary>
        /// Read-only; it is fixed by the constructor.
        /// </summary>
        [Browsable(false)]
        public TBaseProvider Provider
        {
            get
            {
                TBaseProvider Result = FProvider;
                return Result;
            }
        }

        /// <summary>
        /// Exposes the shared tree. It holds a delta only while ApplyUpdates or RowRequest is
        /// running, because both clear it afterwards.
        /// </summary>
        [Browsable(false)]
        public TUpdateTree UpdateTree
        {
            get
            {
                TUpdateTree Result = FUpdateTree;
                return Result;
            }
        }

        #endregion

        #region Component (Borland.Vcl.Controls)

        #region component Protected

        #region Name

        [return: TComponentName()]
        protected internal string GetName()
        {
            string Result = TComponentHelper.GetName(this);
            return Result;
        }

        /// <summary>
        /// Both getter and setter go through TComponentHelper, so naming rules are enforced there.
        /// </summary>
        public string Name
        {
            [return: TComponentName()]
            get
            {
                string Result = this.GetName();
                return Result;
            }
            [param: In(), TComponentName()]
            set
            {
                SetName(value);
            }
        }

        protected internal virtual void SetName([In(), TComponentName()] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// The explicit interface members route to the virtual methods, so overrides in descendants
        /// are reached through the interfaces too.
        /// </summary>
        void NonGenericIJDPersInterface.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        /// <summary>
        /// Tells the streaming system whether Name needs to be written, as decided by
        /// TComponentHelper.
        /// </summary>
        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }
        #endregion

        #region Tag

        [return: Variant()]
        protected internal object GetTag()
        {
            object Result = TComponentHelper.GetTag(this);
            return Result;
        }

        /// <summary>
        /// Tag holds an arbitrary variant value kept by TComponentHelper.
        /// </summary>
        [Browsable(true)]
        [Variant()]
        public object Tag
        {
            [return: Variant()]
            get
            {
                object Result = this.GetTag();
                return Result;
            }
            [param: Variant()]
            set
            {
                this.SetTag(value);
            }
        }

        protected internal void SetTag([Variant()] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }
        #endregion
        #region ChangeName

        protected internal void ChangeName([In(), TComponentName()] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }
        #endregion
        #region DefineProperties

        /// <summary>
        /// Extra streamed properties are declared through TComponentHelper; descendants may
        /// override to add their own.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void NonGenericTXDPersInterface.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        #endregion
        #region GetChildren

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void NonGenericIJDPersInterface.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }
        #endregion
        #region GetChildOwner

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component NonGenericIJDPersInterface.GetChildOwner()
        {
            return this.GetChildOwner();
        }
        #endregion
        #region GetChildParent

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component NonGenericIJDPersInterface.GetChildParent()
        {
            return this.GetChildParent();
        }
        #endregion
        #region GetOwner

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject NonGenericTXDPersInterface.GetOwner()
        {
            return this.GetOwner();
        }
        #endregion
        #region GetSiteObject

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }
        #endregion
        #region HandleDisposed

        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        #endregion
        #region Loaded

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void NonGenericIJDPersInterface.Loaded()
        {
            this.Loaded();
        }
        #endregion
        #region Notification

        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void NonGenericIJDPersInterface.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }
        #endregion
        #region PaletteCreated

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void NonGenericIJDPersInterface.PaletteCreated()
        {
            this.PaletteCreated();
        }
        #endregion
        #region ReadState

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void NonGenericIJDPersInterface.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }
        #endregion
        #region SetAncestor

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }
        #endregion
        #region SetDesigning

        /// <summary>
        /// SetChildren defaults to true, so by default the designing state is passed on to owned
        /// components.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        #endregion
        #region SetInline

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }
        #endregion
        #region SetDesignInstance

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }
        #endregion
        #region SetChildOrder

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void NonGenericIJDPersInterface.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }
        #endregion
        #region Updating

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void NonGenericIJDPersInterface.Updating()
        {
            this.Updating();
        }
        #endregion
        #region Updated

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void NonGenericIJDPersInterface.Updated()
        {
            this.Updated();
        }
        #endregion
        #region ValidateRename

        protected internal virtual void ValidateRename(Component AComponent, [In()] string CurName, [In()] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void NonGenericIJDPersInterface.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        #endregion
        #region ValidateContainer

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void NonGenericIJDPersInterface.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }
        #endregion
        #region ValidateInsert

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void NonGenericIJDPersInterface.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }
        #endregion
        #region WriteState

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void NonGenericIJDPersInterface.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }
        #endregion
        #endregion  //component Protected

        #region component Public

        /// <summary>
        /// The component-level operations below all delegate to TComponentHelper with this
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

        public Component FindComponent([In()] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual Component GetParentComponent()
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

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(Component Value)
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

        public bool IsImplementorOf([In(), IInterface()] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In(), IInterface()] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// Static helpers that act on any Component instance, not just resolvers.
        /// </summary>
        public static void ChangeComponentName(Component Instance, [In()] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        #endregion
        #endregion

        #region Persistent (System.MarshalByRefObject)
        #region Persistent Protected

        /// <summary>
        /// Persistence assignment delegates to TPersistentHelper in both directions.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void NonGenericTXDPersInterface.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        #endregion  //Persistent Protected

        #region Persistent Public

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Releases the object through TObjectHelper.Free.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(Borland.Delphi.TClass))]
        public Borland.Delphi.TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Class-level methods take the metaclass as an explicit Self argument in place of an
        /// instance.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(TCustomResolverMeta Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TCustomResolverMeta Self, [In()] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(Borland.Delphi.TClass))]
        public static Borland.Delphi.TClass ClassParent(TCustomResolverMeta Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(TCustomResolverMeta Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TCustomResolverMeta Self, Borland.Delphi.TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TCustomResolverMeta Self, [In()] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethodAttribute(4u)]
        public static string MethodName(TCustomResolverMeta Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In()] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion  //Persistent Public
        #endregion  //Persistent

        #region Class TCustomResolver.TCustomResolverMeta

        /// <summary>
        /// Metaclass for TCustomResolver, carrying its type handle and a shared instance.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class TCustomResolverMeta : Borland.Delphi.TClass
        {
            /// <summary>
            /// Shared metaclass instance, set by the static constructor.
            /// </summary>
            public static TCustomResolverMeta Instance;

            /// <summary>
            /// The metaclass instance is created first, and then the resolver's class constructor
            /// is run.
            /// </summary>
            static TCustomResolverMeta()
            {
                Instance = new TCustomResolverMeta();
                RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCustomResolver).TypeHandle);
            }

            public TCustomResolverMeta()
            {
                // Ties this metaclass to the TCustomResolver type.
                FInstanceTypeHandle = typeof(Borland.Vcl.TCustomResolver).TypeHandle;
            }

            public virtual object CreateInstance(TBaseProvider AProvider)
            {
                object Result = Activator.CreateInstance(typeof(TCustomResolver), AProvider);
                return Result;
            }

            /// <summary>
            /// Forwards COM registry updates for the class to TComponentHelper.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In()] string ClassID, [In()] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
        #endregion  //Class TCustomResolver.TCustomResolverMeta
    }
}
