/*
 * Lookup list box that acts as a floating dropdown: it is created as a bordered popup tool window,
 * is hidden at design time, and does not become active when clicked.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
			
	[Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
	public class TPopupDataList : Borland.Vcl.TDBLookupListBox
	{
		[Borland.Delphi.MessageMethod(Borland.Vcl.Units.Messages.WM_MOUSEACTIVATE)]
		public virtual void WMMouseActivate(ref Borland.Vcl.TWMMouseActivate Message)
		{
			// MA_NOACTIVATE still delivers the click to the list but does not activate the popup
			// window.
			Message.Result = Borland.Vcl.Units.Messages.MA_NOACTIVATE;
		}
		
		protected internal override void CreateParams(ref Borland.Vcl.TCreateParams Params)
		{
			base.CreateParams(ref Params);
			// Replaces rather than extends the inherited styles, so only popup and border remain.
			Params.Style = Borland.Vcl.Units.Windows.WS_POPUP | Borland.Vcl.Units.Windows.WS_BORDER;
			Params.ExStyle = Borland.Vcl.Units.Windows.WS_EX_TOOLWINDOW;
			// The BiDi extended style is added after the reset, which would otherwise erase it.
			AddBiDiModeExStyle(ref Params.ExStyle);
			// CS_SAVEBITS lets the system save the pixels under the popup and restore them when it
			// closes.
			Params.WindowClass.style = Borland.Vcl.Units.Windows.CS_SAVEBITS;
		}
		
		public TPopupDataList(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			ControlStyle = ControlStyle | Borland.Vcl.TControlStyle.csNoDesignVisible | Borland.Vcl.TControlStyle.csReplicatable;
			// Sets the inherited popup flag.
			FPopup = true;
		}
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaTPopupDataList : Borland.Vcl.TDBLookupListBox.zm
		{
			public static MetaTPopupDataList Instance;
		
			public MetaTPopupDataList()
			{
				System.Type tp = typeof(Borland.Vcl.TPopupDataList);
				FInstanceTypeHandle = tp.TypeHandle;
				FClassParent = Borland.Vcl.TDBLookupListBox.zm.bmt;
			}
			
			static MetaTPopupDataList()
			{
				Instance = new MetaTPopupDataList();
				RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.TPopupDataList).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				object Result = new Borland.Vcl.TPopupDataList(AOwner);
				return Result;
			}
		}
		
		static TPopupDataList()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
	}
}
