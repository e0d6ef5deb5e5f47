/*
 * Publishes an action type whose properties, shortcut accessors and events forward straight to
 * TCustomControlAction. Each getter reads the base member into a local and returns it, and each
 * setter or event accessor hands its value to the base unchanged. The handler accessors and the
 * event add/remove bodies run under MethodImplOptions.Synchronized, which for instance methods
 * holds a lock on the action object while they run. The static constructor forces the
 * Borland.Vcl.Units.Controls class initializer to run first. The nested MetaTControlAction
 * singleton, once initialized, forces TControlAction's own initializer and can build new instances
 * for an owner component.
 */
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	using Borland.Delphi;
	
	/// <summary>
	/// The type adds no fields of its own, so all state and behavior it exposes lives in
	/// TCustomControlAction.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TControlAction : TCustomControlAction
	{
		/// <summary>
		/// Browsable(true) lists the property in design-time property browsers, and DefaultValue
		/// tells the designer which value counts as the default.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::System.ComponentModel.DefaultValueAttribute((short)(0))]
		public bool AutoCheck
		{
			get 
			{
				// Reading through base reaches the inherited member even though this declaration
				// hides it; every getter below follows the same read-then-return pattern.
				bool Result = base.AutoCheck;
				return Result;
			}
			// Any validation or notification on assignment is whatever the base setter does, since
			// nothing is added here.
			set { base.AutoCheck = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public string Caption
		{
			get 
			{
				string Result = base.Caption;
				return Result;
			}
			// [param: In] marks the incoming value as input-only for interop marshalling; it does
			// not change ordinary managed calls.
			[param: In]
			set { base.Caption = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::System.ComponentModel.DefaultValueAttribute((short)(0))]
		public bool Checked
		{
			get 
			{
				bool Result = base.Checked;
				return Result;
			}
			set { base.Checked = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public TPopupMenu DropdownMenu
		{
			get 
			{
				TPopupMenu Result = base.DropdownMenu;
				return Result;
			}
			set { base.DropdownMenu = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::System.ComponentModel.DefaultValueAttribute((short)(-1))]
		public bool Enabled
		{
			get 
			{
				bool Result = base.Enabled;
				return Result;
			}
			set { base.Enabled = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute((short)(0))]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool EnableDropdown
		{
			get 
			{
				bool Result = base.EnableDropdown;
				return Result;
			}
			set { base.EnableDropdown = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute(0)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public int GroupIndex
		{
			get 
			{
				int Result = base.GroupIndex;
				return Result;
			}
			[param: In]
			set { base.GroupIndex = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[global::System.ComponentModel.DefaultValueAttribute(0)]
		public THelpContext HelpContext
		{
			get 
			{
				THelpContext Result = base.HelpContext;
				return Result;
			}
			set { base.HelpContext = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public string HelpKeyword
		{
			get 
			{
				string Result = base.HelpKeyword;
				return Result;
			}
			[param: In]
			set { base.HelpKeyword = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute((short)(0))]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public THelpType HelpType
		{
			get 
			{
				THelpType Result = base.HelpType;
				return Result;
			}
			set { base.HelpType = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public string Hint
		{
			get 
			{
				string Result = base.Hint;
				return Result;
			}
			[param: In]
			set { base.Hint = value; }
		}
		
		/// <summary>
		/// TImageIndex is applied to the property, the getter's return value and the setter's
		/// parameter, so code reflecting on any of the three finds it.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(-1)]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		[TImageIndex]
		public int ImageIndex
		{
			[return: TImageIndex]
			get 
			{
				int Result = base.ImageIndex;
				return Result;
			}
			[param: TImageIndex]
			set { base.ImageIndex = value; }
		}
		
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public TPopupMenu PopupMenu
		{
			get 
			{
				TPopupMenu Result = base.PopupMenu;
				return Result;
			}
			set { base.PopupMenu = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute((short)(0))]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public TShortCut ShortCut
		{
			get 
			{
				TShortCut Result = base.ShortCut;
				return Result;
			}
			set { base.ShortCut = value; }
		}
		
		/// <summary>
		/// SecondaryShortCuts is exposed as a SpecialName get_/set_ method pair rather than a C#
		/// property; both halves read and write the base list directly.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public TShortCutList get_SecondaryShortCuts()
		{
			TShortCutList Result = base.SecondaryShortCuts;
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void set_SecondaryShortCuts([In] TShortCutList Value)
		{
			base.SecondaryShortCuts = Value;
		}
		
		/// <summary>
		/// Passes back the base class's answer on whether SecondaryShortCuts should be stored,
		/// without changing it.
		/// </summary>
		public bool stored_SecondaryShortCuts()
		{
			bool Result = base.stored_SecondaryShortCuts();
			return Result;
		}

		[global::System.ComponentModel.DefaultValueAttribute((short)(-1))]
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool Visible
		{
			get 
			{
				bool Result = base.Visible;
				return Result;
			}
			set { base.Visible = value; }
		}
		

		/// <summary>
		/// Synchronized takes a lock on this action for the call, so reading the handler cannot
		/// interleave with set_OnExecute or the event accessors on the same object through these
		/// wrappers.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TNotifyEvent get_OnExecute()
		{
			TNotifyEvent Result = base.get_OnExecute();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnExecute(TNotifyEvent Value)
		{
			base.set_OnExecute(Value);
		}
		
		/// <summary>
		/// Adding or removing here goes to the base OnExecute event, so handlers attached through
		/// this class and through the base end up in the same place.
		/// </summary>
		public event TNotifyEvent OnExecute
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { base.OnExecute += value; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { base.OnExecute -= value; }
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new THintEvent get_OnHint()
		{
			THintEvent Result = base.get_OnHint();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnHint(THintEvent Value)
		{
			base.set_OnHint(Value);
		}
		
		/// <summary>
		/// Same forwarding as OnExecute, applied to the hint handler.
		/// </summary>
		public event THintEvent OnHint
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { base.OnHint += value; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { base.OnHint -= value; }
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TNotifyEvent get_OnUpdate()
		{
			TNotifyEvent Result = base.get_OnUpdate();
			return Result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnUpdate(TNotifyEvent Value)
		{
			base.set_OnUpdate(Value);
		}
		
		/// <summary>
		/// Same forwarding as OnExecute, applied to the update handler.
		/// </summary>
		public event TNotifyEvent OnUpdate
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { base.OnUpdate += value; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { base.OnUpdate -= value; }
		}
		
		/// <summary>
		/// RunClassConstructor runs the Controls unit initializer at most once, so it has finished
		/// before any static or instance member of TControlAction is first used.
		/// </summary>
		static TControlAction()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
		}
		
		/// <summary>
		/// The owner is passed unchanged to the base constructor.
		/// </summary>
		public TControlAction(global::System.ComponentModel.Component AOwner) : base(AOwner) {}
		
		/// <summary>
		/// ComVisible(false) keeps the nested type out of COM exposure, and CLSCompliant(false)
		/// exempts it from CLS checks.
		/// </summary>
		[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[global::System.CLSCompliantAttribute(false)]
		public class MetaTControlAction : TCustomControlAction.sw
		{
			/// <summary>
			/// Instance is assigned first. Forcing TControlAction's initializer then runs the
			/// Controls unit initializer in turn, so touching the meta type brings up all three.
			/// </summary>
			static MetaTControlAction()
			{
				Instance = new TControlAction.MetaTControlAction();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TControlAction).TypeHandle);
			}
			
			public MetaTControlAction()
			{
				// Records TControlAction as the type this meta object describes and links it to
				// the parent entry held in TCustomControlAction.sw.bgd.
				FInstanceTypeHandle = typeof(TControlAction).TypeHandle;
				FClassParent = TCustomControlAction.sw.bgd;
			}
			
			/// <summary>
			/// Set once by the static constructor; it is a public field, so callers read it
			/// directly.
			/// </summary>
			public static TControlAction.MetaTControlAction Instance;
			
			/// <summary>
			/// Builds a TControlAction for the given owner and returns it as object, so a caller
			/// holding only the meta object can create instances.
			/// </summary>
			public override object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner)
			{
				object Result = new TControlAction(AOwner);
				return Result;
			}
			
		}
		

	}
}
