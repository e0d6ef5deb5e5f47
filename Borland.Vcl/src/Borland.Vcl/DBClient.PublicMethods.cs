/*
 * Re-exposes the inherited dataset events on the client dataset as hidden, instance-locked
 * wrappers that forward to the base class. It adds a set of remote and reconcile events, each
 * holding a single handler in a private field. It also holds the constructor and `Dispose`, which
 * allocate and then release the same helper objects, and a few properties that either return
 * fields directly or route through setter methods. The public operations are adding an index,
 * appending data packets, applying or cancelling ranges and updates, checking bookmarks and
 * creating blob streams; most of them first call `CheckBrowseMode` and then work on the cursor.
 */
using Borland;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Borland.Vcl;

public partial class TCustomClientDataSet : TDataSet
{
	/// <summary>
	/// Redeclared with `new` and hidden from the property browser. Subscriptions still reach the
	/// inherited `AfterCancel` event. `MethodImplOptions.Synchronized` on these instance accessors
	/// locks the dataset instance, so adds and removes from different threads are serialized.
	/// </summary>
	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent AfterCancel
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.AfterCancel += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterCancel -= value;
		}
	}

	/// <summary>
	/// The getter and setter pair forwards to the base accessor under the same instance lock, so
	/// reads and writes are serialized with the event add and remove accessors.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_BeforeDelete()
	{
		TDataSetNotifyEvent d = base.get_BeforeDelete();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_BeforeDelete(TDataSetNotifyEvent Value)
	{
		base.set_BeforeDelete(Value);
	}

	/// <summary>
	/// Follows the same forwarding pattern as `AfterCancel`: the handler is combined into or
	/// removed from the inherited event, not stored here.
	/// </summary>
	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent BeforeDelete
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeDelete += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeDelete -= value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_AfterDelete()
	{
		TDataSetNotifyEvent d = base.get_AfterDelete();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_AfterDelete(TDataSetNotifyEvent Value)
	{
		base.set_AfterDelete(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent AfterDelete
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.AfterDelete += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterDelete -= value;
		}
	}

	/// <summary>
	/// Scroll accessors forward unchanged to the base, so any handler set through here behaves
	/// exactly as one set on the base dataset.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_BeforeScroll()
	{
		TDataSetNotifyEvent d = base.get_BeforeScroll();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_BeforeScroll(TDataSetNotifyEvent Value)
	{
		base.set_BeforeScroll(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent BeforeScroll
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeScroll += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeScroll -= value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_AfterScroll()
	{
		TDataSetNotifyEvent d = base.get_AfterScroll();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_AfterScroll(TDataSetNotifyEvent Value)
	{
		base.set_AfterScroll(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent AfterScroll
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.AfterScroll += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterScroll -= value;
		}
	}

	/// <summary>
	/// Refresh accessors also forward unchanged; this class adds nothing but the lock and the
	/// browser hiding.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_BeforeRefresh()
	{
		TDataSetNotifyEvent d = base.get_BeforeRefresh();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_BeforeRefresh(TDataSetNotifyEvent Value)
	{
		base.set_BeforeRefresh(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent BeforeRefresh
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeRefresh += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeRefresh -= value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_AfterRefresh()
	{
		TDataSetNotifyEvent d = base.get_AfterRefresh();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_AfterRefresh(TDataSetNotifyEvent Value)
	{
		base.set_AfterRefresh(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent AfterRefresh
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.AfterRefresh += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterRefresh -= value;
		}
	}

	/// <summary>
	/// The calculated-fields handler is stored and raised by the base class; these wrappers only
	/// delegate to it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_OnCalcFields()
	{
		TDataSetNotifyEvent d = base.get_OnCalcFields();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnCalcFields(TDataSetNotifyEvent Value)
	{
		base.set_OnCalcFields(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent OnCalcFields
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnCalcFields += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnCalcFields -= value;
		}
	}

	/// <summary>
	/// The error events use `TDataSetErrorEvent` rather than `TDataSetNotifyEvent`, but they
	/// forward to the base in the same way.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetErrorEvent get_OnDeleteError()
	{
		TDataSetErrorEvent d = base.get_OnDeleteError();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnDeleteError(TDataSetErrorEvent Value)
	{
		base.set_OnDeleteError(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetErrorEvent OnDeleteError
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnDeleteError += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnDeleteError -= value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetErrorEvent get_OnEditError()
	{
		TDataSetErrorEvent d = base.get_OnEditError();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnEditError(TDataSetErrorEvent Value)
	{
		base.set_OnEditError(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetErrorEvent OnEditError
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnEditError += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnEditError -= value;
		}
	}

	/// <summary>
	/// The filter event has its own delegate type, `TFilterRecordEvent`. The `[In]` on the setter
	/// parameter does not change the forwarding.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TFilterRecordEvent get_OnFilterRecord()
	{
		TFilterRecordEvent d = base.get_OnFilterRecord();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnFilterRecord([In] TFilterRecordEvent Value)
	{
		base.set_OnFilterRecord(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TFilterRecordEvent OnFilterRecord
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnFilterRecord += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnFilterRecord -= value;
		}
	}

	/// <summary>
	/// The new-record accessors forward to the base under the instance lock.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetNotifyEvent get_OnNewRecord()
	{
		TDataSetNotifyEvent d = base.get_OnNewRecord();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnNewRecord(TDataSetNotifyEvent Value)
	{
		base.set_OnNewRecord(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetNotifyEvent OnNewRecord
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnNewRecord += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnNewRecord -= value;
		}
	}

	/// <summary>
	/// The post-error accessors follow the same error-event pattern as the delete and edit error
	/// accessors above.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new TDataSetErrorEvent get_OnPostError()
	{
		TDataSetErrorEvent d = base.get_OnPostError();
		return d;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal new void set_OnPostError(TDataSetErrorEvent Value)
	{
		base.set_OnPostError(Value);
	}

	[BrowsableAttribute(false)]
	protected internal new event TDataSetErrorEvent OnPostError
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			base.OnPostError += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			base.OnPostError -= value;
		}
	}

	/// <summary>
	/// Unlike the inherited events above, the reconcile handler lives in this class's own field
	/// `FOnReconcileError`, read and written directly under the instance lock.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TReconcileErrorEvent get_OnReconcileError()
	{
		return FOnReconcileError;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_OnReconcileError(TReconcileErrorEvent Value)
	{
		FOnReconcileError = Value;
	}

	/// <summary>
	/// Add replaces rather than combines: adding handler A and then B leaves only B. Remove clears
	/// the field only when the stored delegate is the very same object as `value`, because the
	/// `(object)` casts force reference comparison. Removing A after B was added, or removing a
	/// freshly created delegate for the same method, leaves the field unchanged.
	/// </summary>
	[BrowsableAttribute(false)]
	protected internal event TReconcileErrorEvent OnReconcileError
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			set_OnReconcileError(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			if ((object)get_OnReconcileError() == (object)value)
			{
				set_OnReconcileError(null);
			}
		}
	}

	/// <summary>
	/// `BeforeApplyUpdates` uses the same single-handler field pattern as `OnReconcileError`,
	/// backed by `FBeforeApplyUpdates`.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_BeforeApplyUpdates()
	{
		return FBeforeApplyUpdates;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_BeforeApplyUpdates(TRemoteEvent Value)
	{
		FBeforeApplyUpdates = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_BeforeApplyUpdates() == (object)value)
			{
				set_BeforeApplyUpdates(null);
			}
		}
	}

	/// <summary>
	/// The after-apply handler is kept separately in `FAfterApplyUpdates`. Setting
	/// `BeforeApplyUpdates` does not affect it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_AfterApplyUpdates()
	{
		return FAfterApplyUpdates;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_AfterApplyUpdates(TRemoteEvent Value)
	{
		FAfterApplyUpdates = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_AfterApplyUpdates() == (object)value)
			{
				set_AfterApplyUpdates(null);
			}
		}
	}

	/// <summary>
	/// The record-fetch events keep one handler each in `FBeforeGetRecords` and `FAfterGetRecords`.
	/// Add overwrites the field, and remove clears it only on a reference match.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_BeforeGetRecords()
	{
		return FBeforeGetRecords;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_BeforeGetRecords(TRemoteEvent Value)
	{
		FBeforeGetRecords = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_BeforeGetRecords() == (object)value)
			{
				set_BeforeGetRecords(null);
			}
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_AfterGetRecords()
	{
		return FAfterGetRecords;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_AfterGetRecords(TRemoteEvent Value)
	{
		FAfterGetRecords = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_AfterGetRecords() == (object)value)
			{
				set_AfterGetRecords(null);
			}
		}
	}

	/// <summary>
	/// The row-request events follow the same single-handler pattern, backed by `FBeforeRowRequest`
	/// and `FAfterRowRequest`.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_BeforeRowRequest()
	{
		return FBeforeRowRequest;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_BeforeRowRequest(TRemoteEvent Value)
	{
		FBeforeRowRequest = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_BeforeRowRequest() == (object)value)
			{
				set_BeforeRowRequest(null);
			}
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_AfterRowRequest()
	{
		return FAfterRowRequest;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_AfterRowRequest(TRemoteEvent Value)
	{
		FAfterRowRequest = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_AfterRowRequest() == (object)value)
			{
				set_AfterRowRequest(null);
			}
		}
	}

	/// <summary>
	/// The execute events follow the same pattern, backed by `FBeforeExecute` and `FAfterExecute`.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_BeforeExecute()
	{
		return FBeforeExecute;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_BeforeExecute(TRemoteEvent Value)
	{
		FBeforeExecute = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_BeforeExecute() == (object)value)
			{
				set_BeforeExecute(null);
			}
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_AfterExecute()
	{
		return FAfterExecute;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_AfterExecute(TRemoteEvent Value)
	{
		FAfterExecute = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_AfterExecute() == (object)value)
			{
				set_AfterExecute(null);
			}
		}
	}

	/// <summary>
	/// The parameter events follow the same pattern. Clearing one of the pair through remove never
	/// touches the other.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_BeforeGetParams()
	{
		return FBeforeGetParams;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_BeforeGetParams(TRemoteEvent Value)
	{
		FBeforeGetParams = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_BeforeGetParams() == (object)value)
			{
				set_BeforeGetParams(null);
			}
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal TRemoteEvent get_AfterGetParams()
	{
		return FAfterGetParams;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	protected internal void set_AfterGetParams(TRemoteEvent Value)
	{
		FAfterGetParams = Value;
	}

	[BrowsableAttribute(false)]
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
			if ((object)get_AfterGetParams() == (object)value)
			{
				set_AfterGetParams(null);
			}
		}
	}

	/// <summary>
	/// Allocates every helper object that `Dispose` later frees, so a new owned object added here
	/// needs a matching release there.
	/// </summary>
	public TCustomClientDataSet(Component AOwner)
		: base(AOwner)
	{
		// Fixed sizes: the index field map holds 16 entries and the key buffer array holds 6
		// slots.
		FIndexFieldMap = new int[16];
		FKeyBuffers = new TKeyBuffer[6];
		FBufferManager = new TDBBufferList();
		FMasterLink = new TMasterDataLink(this);
		// Wires master-link notifications to this dataset's `MasterChanged` and `MasterDisabled`
		// handlers, so a change on the master side calls back into this instance.
		FMasterLink.set_OnMasterChange(new TNotifyEvent(MasterChanged));
		FMasterLink.set_OnMasterDisable(new TNotifyEvent(MasterDisabled));
		// `FPacketRecords` starts at -1 and is returned as-is by `PacketRecords` until a caller
		// sets it.
		FPacketRecords = -1;
		FFetchOnDemand = true;
		FParams = new TParams(this);
		FAggregates = new TAggregates(this);
		FActiveAggLists = new TList();
		FOpeningFile = false;
		FDisableStringTrim = false;
		ObjectView = true;
	}

	/// <summary>
	/// The `Disposed_` guard makes a second call a no-op. `Disposed_` is set only after the last
	/// step, so an exception partway leaves the flag false and a later call runs every step again.
	/// </summary>
	public override void Dispose()
	{
		if (!Disposed_)
		{
			// Cleared before `base.Dispose` runs, so any code reached from the base disposal reads
			// it as false.
			FSavePacketOnClose = false;
			base.Dispose();
			ClearSavedPacket();
			if (FDeltaPacket != null)
			{
				// The delta packet's native data is released by reference, through `FPacket`,
				// while the `FDeltaPacket` object itself stays assigned.
				Borland.Vcl.Units.DSIntf.FreeDataPacket(ref FDeltaPacket.FPacket);
			}
			SetRemoteServer(null);
			SetConnectionBroker(null);
			AppServer = null;
			// `FreeAndNil` takes a `ref object`, so each field is copied into an object local,
			// freed there, and written back with an `as` cast. After the call the local is nil, so
			// the field ends up null.
			object d = FMasterLink;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref d);
			FMasterLink = d as TMasterDataLink;
			object f = FIndexDefs;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref f);
			FIndexDefs = f as TIndexDefs;
			object i = FParams;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref i);
			FParams = i as TParams;
			object l = FAggregates;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref l);
			FAggregates = l as TAggregates;
			object p = FBufferManager;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref p);
			FBufferManager = p as TDBBufferList;
			// Runs while `FActiveAggLists` is still allocated, since that list is freed only in
			// the next step. Keep this order.
			ClearActiveAggs();
			object r = FActiveAggLists;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref r);
			FActiveAggLists = r as TList;
			object s = FAggFieldsUpdated;
			Borland.Vcl.Units.SysUtils.FreeAndNil(ref s);
			FAggFieldsUpdated = s as TBits;
			Disposed_ = true;
		}
	}

	/// <summary>
	/// Reading returns the field directly, while writing goes through `SetConnectionBroker`, so any
	/// side effects of assignment happen only on set.
	/// </summary>
	[BrowsableAttribute(false)]
	public TConnectionBroker ConnectionBroker
	{
		get
		{
			TConnectionBroker d = FConnectionBroker;
			return d;
		}
		[param: In]
		set
		{
			SetConnectionBroker(value);
		}
	}

	/// <summary>
	/// Both accessors route through the index-field-name helpers, so this property has no backing
	/// field of its own.
	/// </summary>
	[BrowsableAttribute(false)]
	public string IndexFieldNames
	{
		get
		{
			string d = GetIndexFieldNames();
			return d;
		}
		[param: In]
		set
		{
			SetIndexFieldNames(value);
		}
	}

	/// <summary>
	/// The master field list is also read and written only through its getter and setter helpers.
	/// </summary>
	[BrowsableAttribute(false)]
	public string MasterFields
	{
		get
		{
			string d = GetMasterFields();
			return d;
		}
		[param: In]
		set
		{
			SetMasterFields(value);
		}
	}

	/// <summary>
	/// The setter stores the value directly, with no range check and no effect on data already
	/// fetched.
	/// </summary>
	[BrowsableAttribute(false)]
	public int PacketRecords
	{
		get
		{
			int d = FPacketRecords;
			return d;
		}
		set
		{
			FPacketRecords = value;
		}
	}

	/// <summary>
	/// The remote server is read and written through helper methods. `Dispose` clears it by passing
	/// null to `SetRemoteServer`.
	/// </summary>
	[BrowsableAttribute(false)]
	public TCustomRemoteServer RemoteServer
	{
		get
		{
			TCustomRemoteServer d = GetRemoteServer();
			return d;
		}
		set
		{
			SetRemoteServer(value);
		}
	}

	/// <summary>
	/// Requires browse mode. It refreshes the field definitions so the index description is encoded
	/// against current fields, and calls `CursorPosChanged` before the index is created on
	/// `DSBase`. `DescFields`, `CaseInsFields` and `GroupingLevel` are optional.
	/// </summary>
	public void AddIndex([In] string Name, [In] string Fields, TIndexOptions Options, [In] string DescFields = "", [In] string CaseInsFields = "", [In] int GroupingLevel = 0)
	{
		TIndexDef d;
		DSIDXDesc f = default(DSIDXDesc);
		f.__Initialize__();
		CheckBrowseMode();
		FieldDefs.Update();
		EncodeIndexDesc(ref f, Name, Fields, DescFields, CaseInsFields, Options);
		CursorPosChanged();
		Check(DSBase.CreateIndex(ref f));
		// With a positive grouping level, the index definitions are reloaded at once so the new
		// definition can be found by name and given its level. If `Find` returns null, the level
		// is silently not applied. With level 0, the definitions are just marked stale for a later
		// reload.
		if (GroupingLevel > 0)
		{
			IndexDefs.Update();
			d = IndexDefs.Find(Name);
			if (d != null)
			{
				d.GroupingLevel = GroupingLevel;
			}
		}
		else
		{
			IndexDefs.Updated = false;
		}
	}

	/// <summary>
	/// On an open dataset, the variant is converted to a data packet and added to the existing
	/// data. On a closed dataset, it is assigned as the whole `Data`. `this.Data` is needed because
	/// the parameter named `Data` shadows the property.
	/// </summary>
	public void AppendData([In][OleVariant] object Data, bool HitEOF)
	{
		if (Active)
		{
			AddDataPacket(Borland.Vcl.Units.DSIntf.VarToDataPacket(Data), HitEOF);
			// The view is repositioned only in browse mode. An empty result moves to the first
			// record, and otherwise the cursor position is synced and the buffers resynced with
			// default mode.
			if (State == TDataSetState.dsBrowse)
			{
				if (IsEmpty())
				{
					First();
				}
				else
				{
					UpdateCursorPos();
					Resync(default(TResyncMode));
				}
			}
		}
		else
		{
			this.Data = Data;
			if (!HitEOF)
			{
				// For a closed dataset given data without end-of-data, the partial property is set
				// to 1. An open dataset instead passes `HitEOF` on to `AddDataPacket`.
				DSBase.SetProp(DSProp.dspropDSISPARTIAL, 1u);
			}
		}
	}

	/// <summary>
	/// Moves to the first record only when `SetCursorRange` reports true; otherwise the current
	/// position is kept.
	/// </summary>
	public void ApplyRange()
	{
		CheckBrowseMode();
		if (SetCursorRange())
		{
			First();
		}
	}

	/// <summary>
	/// Updates always go through the topmost dataset: the loop follows `FParentDataSet` links until
	/// one has no parent. For example, a dataset nested two levels deep applies its root's `Delta`.
	/// </summary>
	public virtual int ApplyUpdates(int MaxErrors)
	{
		int result = default(int);
		CheckBrowseMode();
		TCustomClientDataSet rootDataSet = this;
		while (rootDataSet.FParentDataSet != null)
		{
			rootDataSet = rootDataSet.FParentDataSet;
		}
		// Returns 0 without calling `DoApplyUpdates` or `Reconcile` when the root has no pending
		// changes.
		if (rootDataSet.ChangeCount == 0)
		{
			return 0;
		}
		// `DoApplyUpdates` fills `result` through its `out` parameter and returns the data that
		// `Reconcile` then processes on the root. The caller gets that `result` value.
		rootDataSet.Reconcile(rootDataSet.DoApplyUpdates(rootDataSet.Delta, MaxErrors, out result));
		return result;
	}

	/// <summary>
	/// Returns false when there is no cursor. Otherwise the bookmark is valid only when both the
	/// move and the current-record read return 0.
	/// </summary>
	public override bool BookmarkValid([In] IntPtr Bookmark)
	{
		bool valid = DSCursor != null;
		if (valid)
		{
			// Called before moving, because checking the bookmark repositions the underlying
			// cursor away from the dataset's current record.
			CursorPosChanged();
			valid = DSCursor.MoveToBookMark(Bookmark) == 0 && DSCursor.GetCurrentRecord(IntPtr.Zero) == 0;
		}
		return valid;
	}

	/// <summary>
	/// The base cancel runs first. If the dataset is still in set-key state afterwards, the key
	/// buffer is posted with false.
	/// </summary>
	public override void Cancel()
	{
		base.Cancel();
		if (State == TDataSetState.dsSetKey)
		{
			PostKeyBuffer(false);
		}
	}

	public void CancelRange()
	{
		CheckBrowseMode();
		// Syncs the cursor to the current record before the range is removed, and resyncs only
		// when `ResetCursorRange` reports true.
		UpdateCursorPos();
		if (ResetCursorRange())
		{
			Resync(default(TResyncMode));
		}
	}

	public void CancelUpdates()
	{
		// Cancelling all pending updates is expressed as returning to save point 0.
		SetSavePoint(0);
	}

	/// <summary>
	/// `GetBlobLen` is called only when an active record buffer is obtained, because `&amp;&amp;`
	/// short-circuits. Blobs are fetched first only when that call returns status 16393 and
	/// `FetchOnDemand` is on.
	/// </summary>
	public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
	{
		uint blobLength = default(uint);
		IntPtr recBuf = IntPtr.Zero;
		if (GetActiveRecBuf(ref recBuf) && DSCursor.GetBlobLen(recBuf, (uint)Field.FieldNo, ref blobLength) == 16393 && FetchOnDemand)
		{
			FetchBlobs();
		}
		// The cast throws `InvalidCastException` if `Field` is not a `TBlobField`.
		TStream d = new TClientBlobStream((TBlobField)Field, Mode);
		return d;
	}
}
