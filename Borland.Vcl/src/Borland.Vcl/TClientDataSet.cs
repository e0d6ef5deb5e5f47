/*
 * Publishes a client dataset component by re-declaring members of TCustomClientDataSet. Each
 * property getter and setter hands straight to the matching base member. Each event is exposed
 * three ways: a get_ method, a set_ method, and an event whose add and remove apply += or -= to
 * the base event. The nested class yl links the component to a runtime class record and creates
 * instances for an owner. Its type initializer builds the record in bne, then forces
 * TClientDataSet's type initializer, which in turn forces the DBClient unit class's initializer.
 */
namespace Borland.Vcl {
using Borland.Delphi.System;

using Borland.Vcl.Units;

/// <summary>
/// The unit name given here, Borland.Vcl.DBClient, matches the class Borland.Vcl.Units.DBClient
/// whose type initializer this class's static constructor forces to run. Everything else in the
/// class forwards to TCustomClientDataSet and keeps no state of its own.
/// </summary>
[Borland.Delphi.TUnitName("Borland.Vcl.DBClient")]
public class TClientDataSet : TCustomClientDataSet
{
	#region TClientDataSetyl
	/// <summary>
	/// Runtime class record for TClientDataSet, derived from ym. ComVisible(false) keeps it out of
	/// COM type export, and CLSCompliant(false) exempts it from CLS checks. Its constructor fills
	/// the inherited type handle and parent fields. Its override creates components, so code that
	/// holds this record as a ym can build a TClientDataSet without naming the type.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
	public class yl : TCustomClientDataSet.ym
	{
		/// <summary>
		/// Holds the record built by the type initializer below. It is assigned before
		/// TClientDataSet's type initializer is forced to run, so it is already set while that
		/// initializer and the DBClient one it triggers are running.
		/// </summary>
		public static TClientDataSet.yl bne;
		
		/// <summary>
		/// Fills the two fields inherited from ym: the handle of the component type this record
		/// describes, and the parent record taken from ym's static field bnf. Reading bnf makes the
		/// runtime run ym's type initialization first, if it has not already run, so the parent
		/// value is read only after ym has been set up.
		/// </summary>
		public yl() : base()
		{
			FInstanceTypeHandle = typeof(TClientDataSet).TypeHandle;
			FClassParent = TCustomClientDataSet.ym.bnf;
		}
		
		/// <summary>
		/// Order matters here. Creating bne first runs the instance constructor above. Only then is
		/// TClientDataSet's type initializer forced, and that one forces DBClient's.
		/// RunClassConstructor has no effect when the target initializer has already run, so
		/// reaching this point from either direction does not run any initializer twice.
		/// </summary>
		static yl()
		{
			bne = new TClientDataSet.yl();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TClientDataSet).TypeHandle);
		}
		
		/// <summary>
		/// Overrides ym's factory method and returns a new TClientDataSet built with AOwner. The
		/// owner is passed unchanged to the constructor at the end of the class and from there to
		/// the base constructor, so a null owner is handled entirely by the base.
		/// </summary>
		public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
		{
			return new TClientDataSet(AOwner);
		}
	}
	
	#endregion
	#region TClientDataSetProperties
	/// <summary>
	/// Each property in this region hides the base property of the same name and forwards both get
	/// and set to it, so validation and side effects stay in TCustomClientDataSet. Browsable(true)
	/// makes the property appear in property grids. DefaultValue tells designers which value counts
	/// as unchanged and so need not be persisted.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool Active
	{
		get
		{
			return base.Active;
		}
		set
		{
			base.Active = value;
		}
	}
	
	/// <summary>
	/// The getter returns whatever base.Aggregates returns. Nothing is wrapped or copied at this
	/// level, so changes made to the returned collection act on the object the base holds.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TAggregates Aggregates
	{
		get
		{
			return base.Aggregates;
		}
		set
		{
			base.Aggregates = value;
		}
	}
	
	/// <summary>
	/// This flag is forwarded with no checks here. Any work caused by switching it on or off
	/// happens inside the base setter.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	public bool AggregatesActive
	{
		get
		{
			return base.AggregatesActive;
		}
		set
		{
			base.AggregatesActive = value;
		}
	}
	
	/// <summary>
	/// The recorded default here is -1. FetchOnDemand and ObjectView also record -1, while the
	/// other bool properties in this class record 0.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)(-1))]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool AutoCalcFields
	{
		get
		{
			return base.AutoCalcFields;
		}
		set
		{
			base.AutoCalcFields = value;
		}
	}
	
	/// <summary>
	/// This class keeps no copy of the text. Reading it back returns whatever the base currently
	/// holds, including any change the base setter made to the assigned value.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string CommandText
	{
		get
		{
			return base.CommandText;
		}
		set
		{
			base.CommandText = value;
		}
	}
	
	/// <summary>
	/// The setter's parameter carries InAttribute. That adds interop marshalling metadata only and
	/// does not change how a managed call to the setter runs.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TConnectionBroker ConnectionBroker
	{
		get
		{
			return base.ConnectionBroker;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.ConnectionBroker = value;
		}
	}
	
	/// <summary>
	/// Constraints is not declared as a C# property here. It is a get_/set_ method pair marked
	/// SpecialName, which sets the specialname flag on these methods in metadata. C# callers of
	/// this class call the methods directly.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public TCheckConstraints get_Constraints()
	{
		return base.Constraints;
	}
	
	/// <summary>
	/// The value is handed to the base setter as is. A null value is not checked at this level.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public void set_Constraints(TCheckConstraints Value)
	{
		base.Constraints = Value;
	}
	
	/// <summary>
	/// Returns the base's answer unchanged. The three stored_ methods in this class, for
	/// Constraints, FieldDefs and IndexDefs, all follow this pattern and add no condition of their
	/// own.
	/// </summary>
	public bool stored_Constraints()
	{
		return base.stored_Constraints();
	}
	
	/// <summary>
	/// The reference is forwarded both ways. Assigning null goes to the base setter like any other
	/// value, so what null means is decided there.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TDataSetField DataSetField
	{
		get
		{
			return base.DataSetField;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.DataSetField = value;
		}
	}
	
	/// <summary>
	/// This flag is kept only in the base. The recorded default is 0.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool DisableStringTrim
	{
		get
		{
			return base.DisableStringTrim;
		}
		set
		{
			base.DisableStringTrim = value;
		}
	}
	
	/// <summary>
	/// Neither accessor has any state or check of its own here. A null or empty name reaches the
	/// base setter unchanged.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string FileName
	{
		get
		{
			return base.FileName;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.FileName = value;
		}
	}
	
	/// <summary>
	/// Filter, Filtered and FilterOptions are three separately forwarded properties. This class
	/// does not link them, so any rule that ties the filter text to the on/off flag or the options
	/// lives in the base.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string Filter
	{
		get
		{
			return base.Filter;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.Filter = value;
		}
	}
	
	/// <summary>
	/// Forwarded flag with a recorded default of 0. Setting it runs only the base setter.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool Filtered
	{
		get
		{
			return base.Filtered;
		}
		set
		{
			base.Filtered = value;
		}
	}
	
	/// <summary>
	/// Forwarded options value with a recorded default of 0. The getter returns what the base
	/// holds, unchanged.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	public TFilterOptions FilterOptions
	{
		get
		{
			return base.FilterOptions;
		}
		set
		{
			base.FilterOptions = value;
		}
	}
	
	/// <summary>
	/// Uses the same SpecialName method pair as Constraints. This class declares no C# property
	/// named FieldDefs.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public TFieldDefs get_FieldDefs()
	{
		return base.FieldDefs;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public void set_FieldDefs(TFieldDefs Value)
	{
		// The value is passed to the base property setter with no check here.
		base.FieldDefs = Value;
	}
	
	/// <summary>
	/// Returns whatever the base's stored_FieldDefs decides, with no extra condition added at this
	/// level.
	/// </summary>
	public bool stored_FieldDefs()
	{
		return base.stored_FieldDefs();
	}
	
	/// <summary>
	/// Same get_/set_/stored_ shape as FieldDefs, forwarding to the base's IndexDefs.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public TIndexDefs get_IndexDefs()
	{
		return base.IndexDefs;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public void set_IndexDefs(TIndexDefs Value)
	{
		base.IndexDefs = Value;
	}
	
	/// <summary>
	/// Returns the base's answer unchanged.
	/// </summary>
	public bool stored_IndexDefs()
	{
		return base.stored_IndexDefs();
	}
	
	/// <summary>
	/// IndexFieldNames and IndexName are forwarded independently. This class does nothing to
	/// reconcile the two when both are assigned.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string IndexFieldNames
	{
		get
		{
			return base.IndexFieldNames;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.IndexFieldNames = value;
		}
	}
	
	/// <summary>
	/// Both accessors go straight to the base. The setter parameter carries InAttribute, which is
	/// marshalling metadata only.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string IndexName
	{
		get
		{
			return base.IndexName;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.IndexName = value;
		}
	}
	
	/// <summary>
	/// The recorded default is -1, like AutoCalcFields. The value lives only in the base.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)(-1))]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool FetchOnDemand
	{
		get
		{
			return base.FetchOnDemand;
		}
		set
		{
			base.FetchOnDemand = value;
		}
	}
	
	/// <summary>
	/// Forwarded string. This class neither parses nor checks the field list; that happens wherever
	/// the base uses it.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string MasterFields
	{
		get
		{
			return base.MasterFields;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.MasterFields = value;
		}
	}
	
	/// <summary>
	/// Unlike the string-typed setters, this setter has no InAttribute on its parameter. It still
	/// forwards the value unchanged.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TDataSource MasterSource
	{
		get
		{
			return base.MasterSource;
		}
		set
		{
			base.MasterSource = value;
		}
	}
	
	/// <summary>
	/// The recorded default is -1. Both accessors forward to the base.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)(-1))]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool ObjectView
	{
		get
		{
			return base.ObjectView;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.ObjectView = value;
		}
	}
	
	/// <summary>
	/// Declared int, so its DefaultValue is the int -1 rather than a short. Values pass to the base
	/// setter with no range check at this level, so zero, negative or very large counts are handled
	/// or rejected there.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(-1)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public int PacketRecords
	{
		get
		{
			return base.PacketRecords;
		}
		set
		{
			base.PacketRecords = value;
		}
	}
	
	/// <summary>
	/// The getter returns the base's collection object directly. Assignments go through the base
	/// setter unchanged.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TParams Params
	{
		get
		{
			return base.Params;
		}
		set
		{
			base.Params = value;
		}
	}
	
	/// <summary>
	/// Forwarded string with InAttribute on the setter parameter. A null or empty name is passed on
	/// as is.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public string ProviderName
	{
		get
		{
			return base.ProviderName;
		}
		[param: System.Runtime.InteropServices.InAttribute()]
		set
		{
			base.ProviderName = value;
		}
	}
	
	/// <summary>
	/// Forwarded flag with a recorded default of 0. Any refusal to change it while the dataset is
	/// open would come from the base setter, not from this code.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool ReadOnly
	{
		get
		{
			return base.ReadOnly;
		}
		set
		{
			base.ReadOnly = value;
		}
	}
	
	/// <summary>
	/// The server reference is forwarded both ways, and null is passed through unchanged.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(true)]
	public TCustomRemoteServer RemoteServer
	{
		get
		{
			return base.RemoteServer;
		}
		set
		{
			base.RemoteServer = value;
		}
	}
	
	/// <summary>
	/// This is the last forwarded property in the region. Its value is kept only by the base.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute((short)0)]
	[System.ComponentModel.BrowsableAttribute(true)]
	public bool StoreDefs
	{
		get
		{
			return base.StoreDefs;
		}
		set
		{
			base.StoreDefs = value;
		}
	}
	
	#endregion
	
	/// <summary>
	/// From here on, each event comes as a triple: get_ returns the handler from base.get_, set_
	/// passes a handler to base.set_, and the event's add and remove apply += and -= to the base
	/// event. Synchronized makes each wrapper lock this instance for the length of the call, so
	/// concurrent calls on one component run one at a time.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeOpen()
	{
		return base.get_BeforeOpen();
	}
	
	/// <summary>
	/// A null Value is forwarded as is. Whether that clears the handler is decided by
	/// base.set_BeforeOpen.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeOpen(TDataSetNotifyEvent Value)
	{
		base.set_BeforeOpen(Value);
	}
	
	/// <summary>
	/// Custom accessors with no backing delegate in this class. Subscribing adds to the base event
	/// and unsubscribing removes from it, so every handler is stored by the base.
	/// </summary>
	public event TDataSetNotifyEvent BeforeOpen
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeOpen += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeOpen -= value;
		}
	}
	
	/// <summary>
	/// Same forwarding triple as BeforeOpen, for AfterOpen.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterOpen()
	{
		return base.get_AfterOpen();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterOpen(TDataSetNotifyEvent Value)
	{
		base.set_AfterOpen(Value);
	}
	
	public event TDataSetNotifyEvent AfterOpen
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterOpen += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterOpen -= value;
		}
	}
	
	/// <summary>
	/// The BeforeClose and AfterClose triples below follow the same pattern. Each accessor locks
	/// this instance, then calls the matching base member.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeClose()
	{
		return base.get_BeforeClose();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeClose(TDataSetNotifyEvent Value)
	{
		base.set_BeforeClose(Value);
	}
	
	public event TDataSetNotifyEvent BeforeClose
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeClose += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeClose -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterClose()
	{
		return base.get_AfterClose();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterClose(TDataSetNotifyEvent Value)
	{
		base.set_AfterClose(Value);
	}
	
	/// <summary>
	/// The add and remove accessors forward to the base event. Removing a handler that was never
	/// added is passed to the base's -= unchanged.
	/// </summary>
	public event TDataSetNotifyEvent AfterClose
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterClose += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterClose -= value;
		}
	}
	
	/// <summary>
	/// The BeforeInsert and AfterInsert triples forward their handlers to the base without
	/// inspecting or wrapping them.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeInsert()
	{
		return base.get_BeforeInsert();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeInsert(TDataSetNotifyEvent Value)
	{
		base.set_BeforeInsert(Value);
	}
	
	public event TDataSetNotifyEvent BeforeInsert
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeInsert += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeInsert -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterInsert()
	{
		return base.get_AfterInsert();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterInsert(TDataSetNotifyEvent Value)
	{
		base.set_AfterInsert(Value);
	}
	
	public event TDataSetNotifyEvent AfterInsert
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterInsert += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterInsert -= value;
		}
	}
	
	/// <summary>
	/// The BeforeEdit and AfterEdit triples, same locking-and-forwarding pattern.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeEdit()
	{
		return base.get_BeforeEdit();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeEdit(TDataSetNotifyEvent Value)
	{
		base.set_BeforeEdit(Value);
	}
	
	public event TDataSetNotifyEvent BeforeEdit
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeEdit += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeEdit -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterEdit()
	{
		return base.get_AfterEdit();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterEdit(TDataSetNotifyEvent Value)
	{
		base.set_AfterEdit(Value);
	}
	
	public event TDataSetNotifyEvent AfterEdit
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterEdit += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterEdit -= value;
		}
	}
	
	/// <summary>
	/// The BeforePost and AfterPost triples. The handler type is TDataSetNotifyEvent, like the
	/// events above.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforePost()
	{
		return base.get_BeforePost();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforePost(TDataSetNotifyEvent Value)
	{
		base.set_BeforePost(Value);
	}
	
	public event TDataSetNotifyEvent BeforePost
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforePost += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforePost -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterPost()
	{
		return base.get_AfterPost();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterPost(TDataSetNotifyEvent Value)
	{
		base.set_AfterPost(Value);
	}
	
	public event TDataSetNotifyEvent AfterPost
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterPost += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterPost -= value;
		}
	}
	
	/// <summary>
	/// The BeforeCancel and AfterCancel triples. Each get_ returns exactly what the base getter
	/// returns.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeCancel()
	{
		return base.get_BeforeCancel();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeCancel(TDataSetNotifyEvent Value)
	{
		base.set_BeforeCancel(Value);
	}
	
	public event TDataSetNotifyEvent BeforeCancel
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeCancel += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeCancel -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterCancel()
	{
		return base.get_AfterCancel();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterCancel(TDataSetNotifyEvent Value)
	{
		base.set_AfterCancel(Value);
	}
	
	public event TDataSetNotifyEvent AfterCancel
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterCancel += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterCancel -= value;
		}
	}
	
	/// <summary>
	/// The BeforeDelete and AfterDelete triples. These are separate from the OnDeleteError triple
	/// further down, which uses a different delegate type.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeDelete()
	{
		return base.get_BeforeDelete();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeDelete(TDataSetNotifyEvent Value)
	{
		base.set_BeforeDelete(Value);
	}
	
	public event TDataSetNotifyEvent BeforeDelete
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeDelete += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeDelete -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterDelete()
	{
		return base.get_AfterDelete();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterDelete(TDataSetNotifyEvent Value)
	{
		base.set_AfterDelete(Value);
	}
	
	public event TDataSetNotifyEvent AfterDelete
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterDelete += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterDelete -= value;
		}
	}
	
	/// <summary>
	/// The BeforeScroll and AfterScroll triples, same forwarding with a per-instance lock.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeScroll()
	{
		return base.get_BeforeScroll();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeScroll(TDataSetNotifyEvent Value)
	{
		base.set_BeforeScroll(Value);
	}
	
	public event TDataSetNotifyEvent BeforeScroll
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeScroll += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeScroll -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterScroll()
	{
		return base.get_AfterScroll();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterScroll(TDataSetNotifyEvent Value)
	{
		base.set_AfterScroll(Value);
	}
	
	public event TDataSetNotifyEvent AfterScroll
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterScroll += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterScroll -= value;
		}
	}
	
	/// <summary>
	/// The BeforeRefresh and AfterRefresh triples. This class never raises these events itself; it
	/// only stores and retrieves handlers through the base.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_BeforeRefresh()
	{
		return base.get_BeforeRefresh();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeRefresh(TDataSetNotifyEvent Value)
	{
		base.set_BeforeRefresh(Value);
	}
	
	public event TDataSetNotifyEvent BeforeRefresh
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeRefresh += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeRefresh -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_AfterRefresh()
	{
		return base.get_AfterRefresh();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterRefresh(TDataSetNotifyEvent Value)
	{
		base.set_AfterRefresh(Value);
	}
	
	public event TDataSetNotifyEvent AfterRefresh
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterRefresh += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterRefresh -= value;
		}
	}
	
	/// <summary>
	/// The OnCalcFields triple. Whether it is used depends on the base; AutoCalcFields above is
	/// forwarded separately, and this class does not link the two.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_OnCalcFields()
	{
		return base.get_OnCalcFields();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnCalcFields(TDataSetNotifyEvent Value)
	{
		base.set_OnCalcFields(Value);
	}
	
	public event TDataSetNotifyEvent OnCalcFields
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnCalcFields += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnCalcFields -= value;
		}
	}
	
	/// <summary>
	/// The first triple typed TDataSetErrorEvent instead of TDataSetNotifyEvent. The forwarding and
	/// locking are the same; only the delegate type changes.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetErrorEvent get_OnDeleteError()
	{
		return base.get_OnDeleteError();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnDeleteError(TDataSetErrorEvent Value)
	{
		base.set_OnDeleteError(Value);
	}
	
	public event TDataSetErrorEvent OnDeleteError
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnDeleteError += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnDeleteError -= value;
		}
	}
	
	/// <summary>
	/// The OnEditError triple, also using TDataSetErrorEvent.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetErrorEvent get_OnEditError()
	{
		return base.get_OnEditError();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnEditError(TDataSetErrorEvent Value)
	{
		base.set_OnEditError(Value);
	}
	
	public event TDataSetErrorEvent OnEditError
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnEditError += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnEditError -= value;
		}
	}
	
	/// <summary>
	/// The OnFilterRecord triple, with a TFilterRecordEvent handler. Filtered and Filter above are
	/// forwarded separately, and this class does not connect them.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TFilterRecordEvent get_OnFilterRecord()
	{
		return base.get_OnFilterRecord();
	}
	
	/// <summary>
	/// This is the only event set_ method in the class whose parameter carries InAttribute. That
	/// changes marshalling metadata only, not the forwarding.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnFilterRecord([System.Runtime.InteropServices.InAttribute()] TFilterRecordEvent Value)
	{
		base.set_OnFilterRecord(Value);
	}
	
	public event TFilterRecordEvent OnFilterRecord
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnFilterRecord += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnFilterRecord -= value;
		}
	}
	
	/// <summary>
	/// The OnNewRecord triple, back to TDataSetNotifyEvent.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetNotifyEvent get_OnNewRecord()
	{
		return base.get_OnNewRecord();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnNewRecord(TDataSetNotifyEvent Value)
	{
		base.set_OnNewRecord(Value);
	}
	
	public event TDataSetNotifyEvent OnNewRecord
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnNewRecord += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnNewRecord -= value;
		}
	}
	
	/// <summary>
	/// The OnPostError triple, typed TDataSetErrorEvent like OnDeleteError and OnEditError.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TDataSetErrorEvent get_OnPostError()
	{
		return base.get_OnPostError();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnPostError(TDataSetErrorEvent Value)
	{
		base.set_OnPostError(Value);
	}
	
	public event TDataSetErrorEvent OnPostError
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnPostError += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnPostError -= value;
		}
	}
	
	/// <summary>
	/// The OnReconcileError triple, the only one typed TReconcileErrorEvent. It is forwarded like
	/// the rest.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TReconcileErrorEvent get_OnReconcileError()
	{
		return base.get_OnReconcileError();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_OnReconcileError(TReconcileErrorEvent Value)
	{
		base.set_OnReconcileError(Value);
	}
	
	public event TReconcileErrorEvent OnReconcileError
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.OnReconcileError += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.OnReconcileError -= value;
		}
	}
	
	/// <summary>
	/// From here to the end, every triple uses TRemoteEvent. Each one still only locks this
	/// instance and calls the matching base accessor.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_BeforeApplyUpdates()
	{
		return base.get_BeforeApplyUpdates();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeApplyUpdates(TRemoteEvent Value)
	{
		base.set_BeforeApplyUpdates(Value);
	}
	
	public event TRemoteEvent BeforeApplyUpdates
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeApplyUpdates += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeApplyUpdates -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_AfterApplyUpdates()
	{
		return base.get_AfterApplyUpdates();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterApplyUpdates(TRemoteEvent Value)
	{
		base.set_AfterApplyUpdates(Value);
	}
	
	public event TRemoteEvent AfterApplyUpdates
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterApplyUpdates += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterApplyUpdates -= value;
		}
	}
	
	/// <summary>
	/// The BeforeGetRecords and AfterGetRecords triples. Handlers are kept by the base, and nothing
	/// here depends on PacketRecords or FetchOnDemand.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_BeforeGetRecords()
	{
		return base.get_BeforeGetRecords();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeGetRecords(TRemoteEvent Value)
	{
		base.set_BeforeGetRecords(Value);
	}
	
	public event TRemoteEvent BeforeGetRecords
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeGetRecords += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeGetRecords -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_AfterGetRecords()
	{
		return base.get_AfterGetRecords();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterGetRecords(TRemoteEvent Value)
	{
		base.set_AfterGetRecords(Value);
	}
	
	public event TRemoteEvent AfterGetRecords
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterGetRecords += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterGetRecords -= value;
		}
	}
	
	/// <summary>
	/// The BeforeRowRequest and AfterRowRequest triples, same TRemoteEvent forwarding.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_BeforeRowRequest()
	{
		return base.get_BeforeRowRequest();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeRowRequest(TRemoteEvent Value)
	{
		base.set_BeforeRowRequest(Value);
	}
	
	public event TRemoteEvent BeforeRowRequest
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeRowRequest += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeRowRequest -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_AfterRowRequest()
	{
		return base.get_AfterRowRequest();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterRowRequest(TRemoteEvent Value)
	{
		base.set_AfterRowRequest(Value);
	}
	
	public event TRemoteEvent AfterRowRequest
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterRowRequest += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterRowRequest -= value;
		}
	}
	
	/// <summary>
	/// The BeforeExecute and AfterExecute triples. CommandText and Params above are forwarded
	/// independently of these handlers.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_BeforeExecute()
	{
		return base.get_BeforeExecute();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeExecute(TRemoteEvent Value)
	{
		base.set_BeforeExecute(Value);
	}
	
	public event TRemoteEvent BeforeExecute
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeExecute += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeExecute -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_AfterExecute()
	{
		return base.get_AfterExecute();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterExecute(TRemoteEvent Value)
	{
		base.set_AfterExecute(Value);
	}
	
	public event TRemoteEvent AfterExecute
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterExecute += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterExecute -= value;
		}
	}
	
	/// <summary>
	/// The BeforeGetParams and AfterGetParams triples, the last event pair in the class.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_BeforeGetParams()
	{
		return base.get_BeforeGetParams();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_BeforeGetParams(TRemoteEvent Value)
	{
		base.set_BeforeGetParams(Value);
	}
	
	public event TRemoteEvent BeforeGetParams
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.BeforeGetParams += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.BeforeGetParams -= value;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TRemoteEvent get_AfterGetParams()
	{
		return base.get_AfterGetParams();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_AfterGetParams(TRemoteEvent Value)
	{
		base.set_AfterGetParams(Value);
	}
	
	public event TRemoteEvent AfterGetParams
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			base.AfterGetParams += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			base.AfterGetParams -= value;
		}
	}
	
	
	/// <summary>
	/// Forces the DBClient unit class's type initializer. Because C# runs an explicit static
	/// constructor before the first instance is created or any static member is used, that
	/// initializer has run before any TClientDataSet constructor body executes. It also runs when
	/// yl's initializer forces this one.
	/// </summary>
	static TClientDataSet()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBClient).TypeHandle);
	}
	
	/// <summary>
	/// Adds nothing of its own; AOwner is passed to the base constructor. yl's factory method
	/// creates components through this constructor.
	/// </summary>
	public TClientDataSet(System.ComponentModel.Component AOwner) : base(AOwner)
	{
	}
}

}
