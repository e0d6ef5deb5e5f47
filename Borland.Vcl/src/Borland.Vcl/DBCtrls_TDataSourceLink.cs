/*
 * Data link that forwards data-side events to the owning lookup control: activation and layout
 * changes make it re-resolve its data fields, record changes update its key, and focus requests
 * for its field focus it. Each forward is skipped once FDBLookupControl is null, which the
 * control's Dispose sets.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
			
	[Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
	public class TDataSourceLink : Borland.Vcl.TDataLink
	{
		internal Borland.Vcl.TDBLookupControl FDBLookupControl;
		/// <summary>
		/// Focuses the control only when the requested field is the control's data field and the
		/// control can take focus.
		/// </summary>
		protected internal override void FocusControl([System.Runtime.InteropServices.In] Borland.Vcl.TField Field)
		{
			if (FDBLookupControl != null && Field != null && object.Equals(Field, FDBLookupControl.Field))
			{
				if (FDBLookupControl.CanFocus())
				{
					FDBLookupControl.SetFocus();
				}
			}
		}
		
		protected internal override void ActiveChanged()
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.UpdateDataFields();
			}
		}
		
		protected internal override void LayoutChanged()
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.UpdateDataFields();
			}
		}
		
		/// <summary>
		/// Field is passed on unchanged; null stands for a whole-record change.
		/// </summary>
		protected internal override void RecordChanged(Borland.Vcl.TField Field)
		{
			if (FDBLookupControl != null)
			{
				FDBLookupControl.DataLinkRecordChanged(Field);
			}
		}
		
		/// <summary>
		/// Marks the link as belonging to a visual control.
		/// </summary>
		public TDataSourceLink()
		{
			VisualControl = true;
		}
		/// <summary>
		/// Class-reference object that records TDataSourceLink's type and parent and creates new
		/// links.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaTDataSourceLink : Borland.Vcl.TDataLink.uk
		{
			public static MetaTDataSourceLink Instance;
		
			public MetaTDataSourceLink()
			{
				System.Type tp = typeof(Borland.Vcl.TDataSourceLink);
				FInstanceTypeHandle = tp.TypeHandle;
				FClassParent = Borland.Vcl.TDataLink.uk.bhr;
			}
			
			static MetaTDataSourceLink()
			{
				Instance = new MetaTDataSourceLink();
				RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.TDataSourceLink).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				object Result = new Borland.Vcl.TDataSourceLink();
				return Result;
			}
		}
		
		static TDataSourceLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
	}
}
