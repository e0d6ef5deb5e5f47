/*
 * Data link for a lookup control's list dataset: activation and layout changes make the control
 * rebuild its key and list fields, and dataset changes call its ListLinkDataChanged hook. Calls
 * are dropped once the control's Dispose clears the back-pointer.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
			
	[Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
	public class TListSourceLink : Borland.Vcl.TDataLink
	{
		internal Borland.Vcl.TDBLookupControl FDBLookupControl;
		protected internal override void ActiveChanged()
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.UpdateListFields();
			}
		}
		
		protected internal override void DataSetChanged()
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.ListLinkDataChanged();
			}
		}
		
		protected internal override void LayoutChanged()
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.UpdateListFields();
			}
		}
		
		/// <summary>
		/// Marks the link as belonging to a visual control.
		/// </summary>
		public TListSourceLink()
		{
			VisualControl = true;
		}
		/// <summary>
		/// Class-reference object that records TListSourceLink's type and parent and creates new
		/// links.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaTListSourceLink : Borland.Vcl.TDataLink.uk
		{
			public static MetaTListSourceLink Instance;
		
			public MetaTListSourceLink()
			{
				System.Type tp = typeof(Borland.Vcl.TListSourceLink);
				FInstanceTypeHandle = tp.TypeHandle;
				FClassParent = Borland.Vcl.TDataLink.uk.bhr;
			}
			
			static MetaTListSourceLink()
			{
				Instance = new MetaTListSourceLink();
				RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.TListSourceLink).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				object Result = new Borland.Vcl.TListSourceLink();
				return Result;
			}
		}
		
		/// <summary>
		/// Forces the DBCtrls unit's class constructor to run when this class is initialized.
		/// </summary>
		static TListSourceLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
	}
}
