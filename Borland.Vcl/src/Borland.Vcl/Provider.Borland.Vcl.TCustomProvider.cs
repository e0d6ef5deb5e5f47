using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Borland.Vcl.Design;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Delphi.Classes;
using Borland.Delphi.ComObj;
using Borland.Vcl.Units;
using design = Borland.Vcl.Design;

namespace Borland.Vcl
{
  [RootDesignerSerializer("", "", false)]
  [TUnitName("Borland.Vcl.Provider")]
  public abstract class TCustomProvider : Component, IDisposable, design.IComponent, design.IPersistent
  {
    /// <summary>
    /// Metaclass for TCustomProvider. It is used as the Self argument of the static class methods
    /// further down.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class TCustomProviderClass : TMetaClass
    {
      public static TCustomProviderClass Instance;

      public TCustomProviderClass()
      {
        // Binds this metaclass to the TCustomProvider type, so metaclass-based lookups resolve to
        // it.
        FInstanceTypeHandle = typeof(TCustomProvider).TypeHandle;
      }

      static TCustomProviderClass()
      {
        // The shared Instance is created before TCustomProvider's static constructor is forced to
        // run. That constructor in turn runs the Provider unit's static constructor.
        Instance = new TCustomProviderClass();
        RuntimeHelpers.RunClassConstructor(typeof(TCustomProvider).TypeHandle);
      }

      public virtual object CreateInstance(Component AOwner)
      {
        object result = Activator.CreateInstance(typeof(TCustomProvider), new object[] { AOwner });
        return result;
      }

      /// <summary>
      /// Registration work is delegated to TComponentHelper with this metaclass as the class being
      /// registered.
      /// </summary>
      protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
      {
        TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
      }
    }

    #region Fields

    private bool FExported;
    private object FOwnerData;
    private Exception FActiveUpdateAbortException;
    private TDataRequestEvent FOnDataRequest;
    private TRemoteEvent FBeforeApplyUpdates;
    private TRemoteEvent FAfterApplyUpdates;
    private TRemoteEvent FBeforeGetRecords;
    private TRemoteEvent FAfterGetRecords;
    private TRemoteEvent FBeforeRowRequest;
    private TRemoteEvent FAfterRowRequest;
    private TRemoteEvent FBeforeExecute;
    private TRemoteEvent FAfterExecute;
    private TRemoteEvent FBeforeGetParams;
    private TRemoteEvent FAfterGetParams;
    protected internal bool Disposed_;

    #endregion

    #region Abstract Methods

    /// <summary>
    /// Abstract. Used to apply the update to the database.
    /// </summary>
    /// <param name="Delta">Set of data that is to be used to update the provider/provider data source.</param>
    /// <param name="MaxErrors">Maximum number of update errors that can occur before the provider stops applying updates</param>
    /// <param name="ErrorCount">Number of errors that occurred during the update</param>
    [return: OleVariant]
    protected internal abstract object InternalApplyUpdates([In] [OleVariant] object Delta, int MaxErrors, out int ErrorCount);
    #endregion

    /// <summary>
    /// Backs the Data property. It fetches with Count -1 and the metadata option through the public
    /// GetRecords, so Before/AfterGetRecords fire on every read. RecsOut is discarded.
    /// </summary>
    [return: OleVariant]
    private object GetData()
    {
      TGetRecordOptions options = TGetRecordOptions.grMetaData;
      int RecsOut;
      object data = GetRecords(-1, out RecsOut, (int)options);
      return data;
    }

    /// <summary>
    /// Used to apply the update to the database.
    /// </summary>
    /// <param name="Delta">Set of data that is to be used to update the provider/provider data source.</param>
    /// <param name="MaxErrors">Maximum number of update errors that can occur before the provider stops applying updates</param>
    /// <param name="ErrorCount">Number of errors that occurred during the update</param>
    [return: OleVariant]
    protected internal virtual object DoApplyUpdates([In] [OleVariant] object Delta, int MaxErrors, out int ErrorCount, [OleVariant] ref object OwnerData)
    {
      // Clears any exception left from an earlier call, so ActiveUpdateException is never stale
      // when BeforeApplyUpdates runs.
      SetActiveUpdateException(null);
      Exception exception;
      try
      {
        try
        {
          DoBeforeApplyUpdates(ref OwnerData);
          // InternalApplyUpdates takes no OwnerData parameter. The value the BeforeApplyUpdates
          // handler left is parked in the OwnerData property so that code running during the apply
          // can read and change it.
          this.OwnerData = OwnerData;
          try
          {
            return InternalApplyUpdates(Delta, MaxErrors, out ErrorCount);
          }
          finally
          {
            // Copies the value back into the caller's ref parameter whether the apply returned or
            // threw, so AfterApplyUpdates and the caller see any change made during the apply.
            OwnerData = this.OwnerData;
            // Resets the property to Unassigned so one call's owner data never carries over into
            // the next. Outside DoApplyUpdates the property is null before the first apply and
            // Unassigned after it.
            this.OwnerData = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Unassigned());
          }
        }
        catch(Exception E)
        {
          // Records the failure in the Delphi ExceptionObject before rethrowing. The bare throw
          // keeps the original stack trace.
          Borland.Delphi.Units.System.ExceptionObject = E;
          exception = E;
          // Exposes the failure through ActiveUpdateException so the AfterApplyUpdates handler,
          // which runs next in the outer finally, can tell a failed apply from a successful one.
          SetActiveUpdateException(exception);
          throw;
        }
      }
      finally
      {
        try
        {
          // Runs on success and on failure, including when BeforeApplyUpdates itself threw. In
          // that case this.OwnerData was never set, and the handler gets whatever OwnerData the
          // before handler left.
          DoAfterApplyUpdates(ref OwnerData);
        }
        finally
        {
          // Nested finally, so the stored exception is cleared even if the AfterApplyUpdates
          // handler throws.
          SetActiveUpdateException(null);
        }
      }
    }

    /// <summary>
    /// Used to get the dataset.
    /// </summary>
    /// <param name="Count">Number of records to return</param>
    /// <param name="RecsOut">Records returned by the provider/data source</param>
    /// <param name="Options">Provider options that control the data returned by InternalGetRecords, combined using an OR operation.</param>
    /// <param name="CommandText">Alternative provider input used when a command or query is required</param>
    /// <param name="Params">Provider input. The values of the parameters</param>
    /// <param name="OwnerData">Return provider-specific information</param>
    /// <returns>Dataset</returns>
    [return: OleVariant]
    protected internal virtual object DoGetRecords(int Count, out int RecsOut, int Options, [System.Runtime.InteropServices.In]string CommandText, [OleVariant]ref object Params, [OleVariant] ref object OwnerData)
    {
      // The before handler may replace Params and OwnerData. The changed Params is what
      // InternalGetRecords receives.
      DoBeforeGetRecords(Count, Options, CommandText, ref Params, ref OwnerData);
      // Options is narrowed to byte before conversion, so only its low 8 bits reach the set
      // conversion. Nothing here is wrapped in try/finally: if InternalGetRecords throws,
      // AfterGetRecords does not run and Params is left as the before handler set it.
      object data = InternalGetRecords(Count, out RecsOut, (TGetRecordOptions)(byte)Borland.Delphi.Units.System.ConvertSet((byte)Options, 1, 0, 1, 0), CommandText, ref Params);
      DoAfterGetRecords(ref OwnerData);
      // Runs after AfterGetRecords and replaces whatever Params the caller passed with the current
      // input, output and input/output parameters. Result parameters are excluded. With the base
      // InternalGetParams this is a Null variant.
      Params = InternalGetParams(TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput);
      return data;
    }

    /// <summary>
    /// Used by DoGetRecords to return the dataset.
    /// </summary>
    /// <param name="Count">Number of records to return</param>
    /// <param name="RecsOut">Records returned by the provider/data source</param>
    /// <param name="Options">Provider options that control the data returned by InternalGetRecords</param>
    /// <param name="CommandText">Alternative provider input used when a command or query is required</param>
    /// <param name="Params">Provider input. Specifies the values for the parameters</param>
    /// <returns>Dataset</returns>
    [return: OleVariant]
    protected internal virtual object InternalGetRecords(int Count, out int RecsOut, TGetRecordOptions Options, [System.Runtime.InteropServices.In] string CommandText, [OleVariant] ref object Params)
    {
      // Base provider yields no rows: RecsOut is 0 and the packet is a Null variant. Subclasses
      // override this to return data.
      RecsOut = 0;
      return OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
    }

    /// <summary>
    /// Used by GetRecords to return the row data for a RefreshRecord, GetRecordSet or InsertRecord call
    /// </summary>
    /// <param name="Row">Row data as supplied by GetRecords or ApplyUpdates</param>
    /// <param name="RequestType">Type of fetch operation</param>
    /// <returns>Row data</returns>
    [return: OleVariant]
    protected internal virtual object InternalRowRequest([System.Runtime.InteropServices.In][OleVariant] object Row, TFetchOptions RequestType)
    {
      // Base provider returns a Null variant for any row request.
      return OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
    }

    /// <summary>
    /// Executes a command
    /// </summary>
    protected internal virtual void InternalExecute([System.Runtime.InteropServices.In] string CommandText, [OleVariant] ref object Params)
    {
    }

    /// <summary>
    /// Gets the params for a command
    /// </summary>
    [return: OleVariant]
    protected internal virtual object InternalGetParams([System.Runtime.InteropServices.DefaultParameterValue(TParamTypes.ptUnknown|TParamTypes.ptInput|TParamTypes.ptOutput|TParamTypes.ptInputOutput|TParamTypes.ptResult)]TParamTypes Types)
    {
      // Base provider reports no parameters, and returns a Null variant whatever Types asks for.
      return OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
    }

    /// <summary>
    /// Used by the virtual ApplyUpdates method. Allows the code following an ApplyUpdates call to execute
    /// </summary>
    protected internal virtual void DoAfterApplyUpdates([OleVariant] ref object OwnerData)
    {
      // Every Do* method invokes its single handler only when one is assigned. With none,
      // OwnerData is returned unchanged.
      if(FAfterApplyUpdates != null) { FAfterApplyUpdates(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual ApplyUpdates method. Allows the code preceding an ApplyUpdates call to execute
    /// </summary>
    protected internal virtual void DoBeforeApplyUpdates([OleVariant] ref object OwnerData)
    {
      if(FBeforeApplyUpdates != null) { FBeforeApplyUpdates(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual Execute method. Allows the code following an Execute call to execute
    /// </summary>
    protected internal virtual void DoAfterExecute([OleVariant] ref object OwnerData)
    {
      if(FAfterExecute != null) { FAfterExecute(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual Execute method. Allows the code preceding an Execute call to execute
    /// </summary>
    protected internal virtual void DoBeforeExecute([System.Runtime.InteropServices.In] string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
    {
      // The TRemoteEvent handler receives only the sender and OwnerData. CommandText and Params
      // are available only to overrides of this method.
      if(FBeforeExecute != null) { FBeforeExecute(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual GetParams method. Allows the code following a GetParams call to execute
    /// </summary>
    protected internal virtual void DoAfterGetParams([OleVariant] ref object OwnerData)
    {
      if(FAfterGetParams != null) { FAfterGetParams(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual GetParams method. Allows the code preceding a GetParams call to execute
    /// </summary>
    protected internal virtual void DoBeforeGetParams([OleVariant] ref object OwnerData)
    {
      if(FBeforeGetParams != null) { FBeforeGetParams(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual GetRecords method. Allows the code following a GetRecords call to execute
    /// </summary>
    protected internal virtual void DoAfterGetRecords([OleVariant] ref object OwnerData)
    {
      if(FAfterGetRecords != null) {FAfterGetRecords(this, ref OwnerData);}
    }

    /// <summary>
    /// Used by the virtual GetRecords method. Allows the code preceding a GetRecords call to execute
    /// </summary>
    protected internal virtual void DoBeforeGetRecords(int Count, int Options, [System.Runtime.InteropServices.In] string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
    {
      // As with DoBeforeExecute, Count, Options, CommandText and Params are not passed to the
      // event handler. Only an override sees them.
      if(FBeforeGetRecords != null) {FBeforeGetRecords(this, ref OwnerData);}
    }

    /// <summary>
    /// Used by the virtual RowRequest method. Allows the code following a RowRequest call to execute
    /// </summary>
    protected internal virtual void DoAfterRowRequest([OleVariant] ref object OwnerData)
    {
      if(FAfterRowRequest != null) { FAfterRowRequest(this, ref OwnerData); }
    }

    /// <summary>
    /// Used by the virtual RowRequest method. Allows the code preceding a RowRequest call to execute
    /// </summary>
    protected internal virtual void DoBeforeRowRequest([OleVariant] ref object OwnerData)
    {
      if(FBeforeRowRequest != null) { FBeforeRowRequest(this, ref OwnerData); }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TDataRequestEvent get_OnDataRequest()
    {
      TDataRequestEvent result = FOnDataRequest;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TDataRequestEvent">TDataRequestEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnDataRequest(TDataRequestEvent Value)
    {
      FOnDataRequest = Value;
    }

    /// <summary>
    /// Occurs when a DataSet component, or a related component, passes specific query or update information to a client provider via its AS_DataRequest method
    /// </summary>
    [Browsable(false)]
    protected internal event TDataRequestEvent OnDataRequest
    {
      // Synchronized on an instance accessor locks this object, so add and remove serialize with
      // the synchronized get_/set_ methods.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        // Assigns rather than combines. The event holds at most one handler, and adding a second
        // replaces the first.
        set_OnDataRequest(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        // Clears the handler only when the delegate being removed is the one stored. Removing any
        // other delegate does nothing.
        if (get_OnDataRequest() == value)
          set_OnDataRequest(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_BeforeApplyUpdates()
    {
      TRemoteEvent result = FBeforeApplyUpdates;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_BeforeApplyUpdates(TRemoteEvent Value)
    {
      FBeforeApplyUpdates = Value;
    }

    /// <summary>
    /// Occurs immediately before a provider applies client dataset updates back to the provider DataSet component.
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent BeforeApplyUpdates
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_BeforeApplyUpdates(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_BeforeApplyUpdates() == value)
          set_BeforeApplyUpdates(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_AfterApplyUpdates()
    {
      TRemoteEvent result = FAfterApplyUpdates;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_AfterApplyUpdates(TRemoteEvent Value)
    {
      FAfterApplyUpdates = Value;
    }

    /// <summary>
    /// Occurs immediately after a provider applies client dataset updates back to the provider DataSet component.
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent AfterApplyUpdates
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_AfterApplyUpdates(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_AfterApplyUpdates() == value)
          set_AfterApplyUpdates(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_BeforeGetRecords()
    {
      TRemoteEvent result = FBeforeGetRecords;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_BeforeGetRecords(TRemoteEvent Value)
    {
      FBeforeGetRecords = Value;
    }

    /// <summary>
    /// Occurs immediately before the provider retrieves records at the start of a DataSet component's Open method.
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent BeforeGetRecords
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_BeforeGetRecords(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_BeforeGetRecords() == value)
          set_BeforeGetRecords(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_AfterGetRecords()
    {
      TRemoteEvent result = FAfterGetRecords;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_AfterGetRecords(TRemoteEvent Value)
    {
      FAfterGetRecords = Value;
    }

    /// <summary>
    /// Occurs immediately after the provider has retrieved records in response to a Datase component's Open method.
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent AfterGetRecords
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_AfterGetRecords(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_AfterGetRecords() == value)
          set_AfterGetRecords(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_BeforeRowRequest()
    {
      TRemoteEvent result = FBeforeRowRequest;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_BeforeRowRequest(TRemoteEvent Value)
    {
      FBeforeRowRequest = Value;
    }

    /// <summary>
    /// Occurs immediately before the provider retrieves record(s) for a single row in the provider's dataset in response to a RefreshRecord, GetRecordSet or InsertRecord call
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent BeforeRowRequest
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_BeforeRowRequest(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_BeforeRowRequest() == value)
          set_BeforeRowRequest(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_AfterRowRequest()
    {
      TRemoteEvent result = FAfterRowRequest;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_AfterRowRequest(TRemoteEvent Value)
    {
      FAfterRowRequest = Value;
    }

    /// <summary>
    /// Occurs immediately after the provider has retrieved record(s) for a single row in the provider's dataset in response to a RefreshRecord, GetRecordSet or InsertRecord call
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent AfterRowRequest
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_AfterRowRequest(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_AfterRowRequest() == value)
          set_AfterRowRequest(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_BeforeExecute()
    {
      TRemoteEvent result = FBeforeExecute;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_BeforeExecute(TRemoteEvent Value)
    {
      FBeforeExecute = Value;
    }

    /// <summary>
    /// Occurs immediately before the provider executes a query (for example, the BDE Query component's ExecSQL method, as opposed to the Open method).
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent BeforeExecute
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_BeforeExecute(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_BeforeExecute() == value)
          set_BeforeExecute(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_AfterExecute()
    {
      TRemoteEvent result = FAfterExecute;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_AfterExecute(TRemoteEvent Value)
    {
      FAfterExecute = Value;
    }

    /// <summary>
    /// Occurs immediately after the provider executes a query (for example, using the BDE's Query component's ExecSQL method, as opposed to the Open method).
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent AfterExecute
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_AfterExecute(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_AfterExecute() == value)
          set_AfterExecute(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_BeforeGetParams()
    {
      TRemoteEvent result = FBeforeGetParams;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_BeforeGetParams(TRemoteEvent Value)
    {
      FBeforeGetParams = Value;
    }

    /// <summary>
    /// Occurs immediately before the provider requests the provider's DataSet component's parameters
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent BeforeGetParams
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_BeforeGetParams(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_BeforeGetParams() == value)
          set_BeforeGetParams(null);
      }
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TRemoteEvent get_AfterGetParams()
    {
      TRemoteEvent result = FAfterGetParams;
      return result;
    }

    /// <summary>
    /// Method arising from the published event.
    /// </summary>
    /// <param name="Value"><see cref="Borland.Vcl.TRemoteEvent">TRemoteEvent</see></param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_AfterGetParams(TRemoteEvent Value)
    {
      FAfterGetParams = Value;
    }

    /// <summary>
    /// Occurs immediately after the provider requests the provider's DataSet component's parameters
    /// </summary>
    [Browsable(false)]
    protected internal event TRemoteEvent AfterGetParams
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_AfterGetParams(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_AfterGetParams() == value)
          set_AfterGetParams(null);
      }
    }

    /// <summary>
    /// Only DoApplyUpdates sets this to non-null, and only between a failure and the end of the
    /// AfterApplyUpdates handler.
    /// </summary>
    protected internal void SetActiveUpdateException(Exception E)
    {
      FActiveUpdateAbortException = E;
    }

    /// <summary>
    /// Null outside an apply that failed. Read it from AfterApplyUpdates to find out why the apply
    /// stopped.
    /// </summary>
    protected internal Exception ActiveUpdateException
    {
      get
      {
        return FActiveUpdateAbortException;
      }
    }

    /// <summary>
    /// Carries OwnerData only for the length of DoApplyUpdates.
    /// </summary>
    protected internal object OwnerData
    {
      [return: OleVariant]
      get
      {
        object result = FOwnerData;
        return result;
      }
      [param: OleVariant]
      set
      {
        FOwnerData = value;
      }
    }

    /// <summary>
    /// Creates an instance of the TCustomProvider class
    /// </summary>
    public TCustomProvider(Component AOwner)
    {
      // Component setup runs first, so the owner link exists before the provider registers with
      // it.
      TComponentHelper.Create(this, AOwner);
      // Providers are exported by default.
      FExported = true;
      // Only owners implementing IProviderContainer learn about the provider. Any other owner, or
      // no owner, gets no registration.
      if(AOwner != null && AOwner is IProviderContainer) { ((IProviderContainer) AOwner).RegisterProvider(this); }
    }

    public virtual void Dispose()
    {
      // Repeated Dispose calls do nothing after the first completed one. The flag is set only
      // after base.Dispose returns, so if that throws, a later call will try again and unregister
      // again.
      if (!Disposed_)
      {
        // Unregisters before base.Dispose, while the owner link is still reachable. This mirrors
        // the registration in the constructor.
        if ((TComponentHelper.get_Owner(this) != null) && (TComponentHelper.get_Owner(this) is IProviderContainer)) { ((IProviderContainer) TComponentHelper.get_Owner(this)).UnRegisterProvider(this); }
        base.Dispose();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Fires InternalApplyUpdates to resolve update packets.
    /// </summary>
    /// <param name="Delta">Set of data that is to be used to update the provider/provider data source.</param>
    /// <param name="MaxErrors">Maximum number of update errors that can occur before the provider stops applying updates</param>
    /// <param name="ErrorCount">Number of errors that occurred during the update</param>
    /// <returns>Updated dataset</returns>
    [return: OleVariant]
    public object ApplyUpdates([In][OleVariant] object Delta, int MaxErrors, out int ErrorCount)
    {
      // This overload starts from a null OwnerData and discards whatever the handlers put into it.
      object result, OwnerData = null;
      result = DoApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);
      return result;
    }

    /// <summary>
    /// Fires InternalApplyUpdates to resolve update packets.
    /// </summary>
    /// <param name="Delta">Set of data that is to be used to update the provider/provider data source.</param>
    /// <param name="MaxErrors">Maximum number of update errors that can occur before the provider stops applying updates</param>
    /// <param name="ErrorCount">Number of errors that occurred during the update</param>
    /// <returns>Updated dataset</returns>
    [return: OleVariant]
    public object ApplyUpdates([In][OleVariant] object Delta, int MaxErrors, out int ErrorCount, [OleVariant] ref object OwnerData)
    {
      object result;
      result = DoApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);
      return result;
    }

    /// <summary>
    /// Fires InternalGetRecords to to return a dataset.
    /// </summary>
    /// <param name="Count">Number of records to return</param>
    /// <param name="RecsOut">Records returned by the provider/data source</param>
    /// <param name="Options">Provider options that control the data returned by GetRecords</param>
    /// <returns>Dataset</returns>
    [return: OleVariant]
    public object GetRecords(int Count, out int RecsOut, int Options)
    {
      // Uses empty command text and null Params and OwnerData. The handlers' changes to Params and
      // OwnerData are discarded.
      object result, Params = null, OwnerData = null;
      result = DoGetRecords(Count, out RecsOut, Options, "", ref Params, ref OwnerData);
      return result;
    }

    /// <summary>
    /// Fires InternalGetRecords to to return a dataset.
    /// </summary>
    /// <param name="Count">Number of records to return</param>
    /// <param name="RecsOut">Records returned by the provider/data source</param>
    /// <param name="Options">Provider options that control the data returned by GetRecords</param>
    /// <param name="CommandText">Alternative provider input used when a command or query is required</param>
    /// <param name="Params">Provider input. The values of the parameters</param>
    /// <param name="OwnerData">Return provider-specific information</param>
    /// <returns>Dataset</returns>
    [return: OleVariant]
    public object GetRecords(int Count, out int RecsOut, int Options, [System.Runtime.InteropServices.In]string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
    {
      object result;
      result = DoGetRecords(Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData);
      return result;
    }

    /// <summary>
    /// Fires InternalRowRequest to return the row data for a RefreshRecord, GetRecordSet or InsertRecord call. Used for stateless requests.
    /// </summary>
    /// <param name="Row">Row data as supplied by GetRecords or ApplyUpdates</param>
    /// <param name="RequestType">Type of fetch operation</param>
    /// <param name="OwnerData">Return provider-specific information</param>
    /// <returns>Row data</returns>
    [return: OleVariant]
    public virtual object RowRequest([In][OleVariant] object Row, int RequestType, [OleVariant] ref object OwnerData)
    {
      DoBeforeRowRequest(ref OwnerData);
      // Same low-byte narrowing as in DoGetRecords. If InternalRowRequest throws, AfterRowRequest
      // is skipped.
      object EResult = InternalRowRequest(Row, (TFetchOptions)(byte)Borland.Delphi.Units.System.ConvertSet((byte)RequestType, 1, 0, 1, 0));
      DoAfterRowRequest(ref OwnerData);
      return EResult;
    }

    /// <summary>
    /// Executes a command
    /// </summary>
    /// <param name="CommandText">Alternative provider input used when a command or query is required</param>
    /// <param name="Params">Provider input. The values of the parameters</param>
    /// <param name="OwnerData">Return provider-specific information</param>
    public virtual void Execute([In]string CommandText, [OleVariant] ref object Params, [OleVariant] ref object OwnerData)
    {
      DoBeforeExecute(CommandText, ref Params, ref OwnerData);
      InternalExecute(CommandText, ref Params);
      DoAfterExecute(ref OwnerData);
      // Params is replaced after AfterExecute runs, so the after handler still sees the Params the
      // command was run with. Only output and input/output parameters come back, not input-only
      // ones.
      Params = InternalGetParams(TParamTypes.ptOutput | TParamTypes.ptInputOutput);
    }

    /// <summary>
    /// Used to get the ParamList
    /// </summary>
    /// <param name="OwnerData">Return provider-specific information</param>
    /// <returns>ParamList</returns>
    [return: OleVariant]
    public virtual object GetParams([OleVariant] ref object OwnerData)
    {
      DoBeforeGetParams(ref OwnerData);
      // Requests every parameter kind, the same set as the default value of InternalGetParams'
      // Types.
      object data = InternalGetParams(TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult);
      DoAfterGetParams(ref OwnerData);
      return data;
    }

    /// <summary>
    /// Used by DataSet as a message passthrough mechanism
    /// </summary>
    /// <param name="Input">Data sent to the provider</param>
    /// <returns>Data sent to the DataSet</returns>
    [return: OleVariant]
    public virtual object DataRequest([OleVariant] object Input)
    {
      object result;
      // With no OnDataRequest handler, every request yields a Null variant.
      if (FOnDataRequest != null)
      {
        result = FOnDataRequest(this, Input);
      }
      else
      {
       result = OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null());
      }
      return result;
    }

    /// <summary>
    /// Used byt DataSets to get the dataset.
    /// </summary>
    /// <returns>Dataset</returns>
    [Browsable(false)]
    public object Data
    {
      // Not cached: each read of Data runs a new fetch.
      [return: OleVariant]
      get { object result = GetData(); return result; }
    }

    /// <summary>
    /// Used at designtime to export the provider via a remote interface.
    /// </summary>
    [Browsable(false)]
    public bool Exported
    {
      get
      {
        bool result = FExported;
        return result;
      }
      set
      {
        FExported = value;
      }
    }

    [return: TComponentName]
    protected internal string GetName()
    {
      return TComponentHelper.GetName(this);
    }

    /// <summary>
    /// Method arising from the Access to the property Name.
    /// </summary>
    [SpecialName]
    [return: TComponentName]
    public string get_Name()
    {
      string result = GetName();
      return result;
    }

    protected internal virtual void SetName([System.Runtime.InteropServices.In][TComponentName] string NewName)
    {
      TComponentHelper.SetName(this, NewName);
    }

    /// <summary>
    /// The explicit design.IComponent and design.IPersistent members forward to the virtual
    /// methods, so overrides in subclasses also take effect when the component is driven through
    /// those interfaces.
    /// </summary>
    void design.IComponent.SetName(string NewName)
    {
      SetName(NewName);
    }

    /// <summary>
    /// Method arising from the Access to the property Name.
    /// </summary>
    /// <param name="NewName"><see cref="Borland.Vcl.TComponentName">TComponentName</see></param>
    [SpecialName]
    public void set_Name([System.Runtime.InteropServices.In][TComponentName] string NewName)
    {
      SetName(NewName);
    }

    /// <summary>
    /// Whether Name is stored is decided by TComponentHelper, not by this class.
    /// </summary>
    public bool stored_Name()
    {
      bool result = TComponentHelper.stored_Name(this);
      return result;
    }

    [return: Variant]
    protected internal object GetTag()
    {
      return TComponentHelper.GetTag(this);
    }

    /// <summary>
    /// Access read from Tag
    /// </summary>
    [Variant]
    [Browsable(true)]
    public object Tag
    {
      [return: Variant]
      get
      {
        object result = GetTag();
        return result;
      }
      [param: Variant]
      set
      {
        // Tag accepts any Variant value and is stored through TComponentHelper.
        SetTag(value);
      }
    }

    protected internal void SetTag([Variant] object Value)
    {
      TComponentHelper.SetTag(this, Value);
    }

    protected internal void ChangeName([System.Runtime.InteropServices.In][TComponentName] string NewName)
    {
      TComponentHelper.ChangeName(this, NewName);
    }

    /// <summary>
    /// Streaming, naming, ownership and design-time behaviour below are all delegated to
    /// TComponentHelper with this instance. The virtual ones are the points subclasses can
    /// override.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer)
    {
      TComponentHelper.DefineProperties(this, Filer);
    }

    void design.IPersistent.DefineProperties(TFiler Filer)
    {
      DefineProperties(Filer);
    }

    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
    {
      TComponentHelper.GetChildren(this, Proc, Root);
    }

    void design.IComponent.GetChildren(TGetChildProc Proc, Component Root)
    {
      GetChildren(Proc, Root);
    }

    protected internal virtual Component GetChildOwner()
    {
      return TComponentHelper.GetChildOwner(this);
    }

    Component design.IComponent.GetChildOwner()
    {
      return GetChildOwner();
    }

    protected internal virtual Component GetChildParent()
    {
      return TComponentHelper.GetChildParent(this);
    }

    Component design.IComponent.GetChildParent()
    {
      return GetChildParent();
    }

    protected internal virtual MarshalByRefObject GetOwner()
    {
      return TComponentHelper.GetOwner(this);
    }

    MarshalByRefObject design.IPersistent.GetOwner()
    {
      return GetOwner();
    }

    /// <summary>
    /// Returns the site object held by TComponentHelper for this component.
    /// </summary>
    protected internal TComponentSite GetSiteObject()
    {
      return TComponentHelper.GetSiteObject(this);
    }

    /// <summary>
    /// Signature matches an EventHandler, so it can be attached to a Disposed event. The work is
    /// done by TComponentHelper.
    /// </summary>
    protected internal void HandleDisposed(object Sender, EventArgs Args)
    {
      TComponentHelper.HandleDisposed(this, Sender, Args);
    }

    protected internal virtual void Loaded()
    {
      TComponentHelper.Loaded(this);
    }

    void design.IComponent.Loaded()
    {
      Loaded();
    }

    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      TComponentHelper.Notification(this, AComponent, Operation);
    }

    void design.IComponent.Notification(Component AComponent, TOperation Operation)
    {
      Notification(AComponent, Operation);
    }

    protected internal virtual void PaletteCreated()
    {
      TComponentHelper.PaletteCreated(this);
    }

    void design.IComponent.PaletteCreated()
    {
      PaletteCreated();
    }

    protected internal virtual void ReadState(TReader Reader)
    {
      TComponentHelper.ReadState(this, Reader);
    }

    void design.IComponent.ReadState(TReader Reader)
    {
      ReadState(Reader);
    }

    protected internal void SetAncestor(bool Value)
    {
      TComponentHelper.SetAncestor(this, Value);
    }

    /// <summary>
    /// SetChildren defaults to true when the caller omits it.
    /// </summary>
    protected internal void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)]bool SetChildren)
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

    protected internal virtual void SetChildOrder(Component Child, int Order)
    {
      TComponentHelper.SetChildOrder(this, Child, Order);
    }

    void design.IComponent.SetChildOrder(Component Child, int Order)
    {
      SetChildOrder(Child, Order);
    }

    protected internal virtual void Updating()
    {
      TComponentHelper.Updating(this);
    }

    void design.IComponent.Updating()
    {
      Updating();
    }

    protected internal virtual void Updated()
    {
      TComponentHelper.Updated(this);
    }

    void design.IComponent.Updated()
    {
      Updated();
    }

    protected internal virtual void ValidateRename(Component AComponent, [System.Runtime.InteropServices.In]string CurName, [System.Runtime.InteropServices.In]string NewName)
    {
      TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    }

    void design.IComponent.ValidateRename(Component AComponent, string CurName, string NewName)
    {
      ValidateRename(AComponent, CurName, NewName);
    }

    protected internal virtual void ValidateContainer(Component AComponent)
    {
      TComponentHelper.ValidateContainer(this, AComponent);
    }

    void design.IComponent.ValidateContainer(Component AComponent)
    {
      ValidateContainer(AComponent);
    }

    protected internal virtual void ValidateInsert(Component AComponent)
    {
      TComponentHelper.ValidateInsert(this, AComponent);
    }

    void design.IComponent.ValidateInsert(Component AComponent)
    {
      ValidateInsert(AComponent);
    }

    protected internal virtual void WriteState(TWriter Writer)
    {
      TComponentHelper.WriteState(this, Writer);
    }

    void design.IComponent.WriteState(TWriter Writer)
    {
      WriteState(Writer);
    }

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

    public Component FindComponent([System.Runtime.InteropServices.In]string AName)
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

    public bool IsImplementorOf([System.Runtime.InteropServices.In][Borland.Delphi.IInterface]object I)
    {
      return TComponentHelper.IsImplementorOf(this, I);
    }

    public bool ReferenceInterface([System.Runtime.InteropServices.In][Borland.Delphi.IInterface]object I, TOperation Operation)
    {
      return TComponentHelper.ReferenceInterface(this, I, Operation);
    }

    public static void ChangeComponentName(Component Instance, [System.Runtime.InteropServices.In]string NewName)
    {
      TComponentHelper.ChangeComponentName(Instance, NewName);
    }

    public static void SetComponentParent(Component Instance, Component Parent)
    {
      TComponentHelper.SetComponentParent(Instance, Parent);
    }

    protected internal virtual void AssignTo(MarshalByRefObject Dest)
    {
      TPersistentHelper.AssignTo(this, Dest);
    }

    void design.IPersistent.AssignTo(MarshalByRefObject Dest)
    {
      AssignTo(Dest);
    }

    /// <summary>
    /// Assignment goes through TPersistentHelper. AssignTo is the virtual hook it can reach for the
    /// reverse direction.
    /// </summary>
    public virtual void Assign(MarshalByRefObject Source)
    {
      TPersistentHelper.Assign(this, Source);
    }

    public virtual IDesignerNotify GetRootDesigner()
    {
      return TPersistentHelper.GetRootDesigner(this);
    }

    /// <summary>
    /// Free goes through TObjectHelper rather than calling Dispose directly.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof(TMetaClass))]
    public TMetaClass ClassType()
    {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// Class methods are static and take the metaclass as Self, in place of an instance.
    /// </summary>
    [TMethod(4u)]
    public static string ClassName(TCustomProvider.TCustomProviderClass Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethod(4u)]
    public static bool ClassNameIs(TCustomProvider.TCustomProviderClass Self, [System.Runtime.InteropServices.In]string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethod(4u)]
    [return: TAliasType(typeof(TMetaClass))]
    public static TMetaClass ClassParent(TCustomProvider.TCustomProviderClass Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethod(4u)]
    public static Type ClassInfo(TCustomProvider.TCustomProviderClass Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethod(4u)]
    public static bool InheritsFrom(TCustomProvider.TCustomProviderClass Self, TMetaClass AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(TCustomProvider.TCustomProviderClass Self, [System.Runtime.InteropServices.In]string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethod(4u)]
    public static string MethodName(TCustomProvider.TCustomProviderClass Self, System.Reflection.MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In]string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Ensures the Provider unit's static initialization has run before any TCustomProvider member
    /// is used.
    /// </summary>
    static TCustomProvider()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
    }
  }
}
