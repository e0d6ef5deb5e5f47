using Borland.Delphi;
using Borland.Delphi.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Nested Type TWMTimer
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public  class TWMTimer : TWMNoParams
	{
		#pragma warning disable 108

		/// <summary>
		/// Nested Method GetTimerProc.
		/// </summary>
		protected internal IntPtr GetTimerProc()
		{
			// The timer callback is kept in LParam and widened back to a pointer here.
			return (IntPtr)this.LParam;
		}
		
		/// <summary>
		/// Nested Method SetTimerProc.
		/// </summary>
		protected internal void SetTimerProc([In] IntPtr Value)
		{
			// The pointer passes through a 32-bit int, so it must fit in 32 bits to round-trip.
			this.LParam = (int)(IntPtr)Value;
		}

		#region Properties
		/// <summary>
		/// Property TimerID.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int TimerID
		{
			get
			{
				// The timer identifier is kept in WParam.
				return this.GetWParam();
			}
			[param: In]
			set
			{
				this.SetWParam(value);
			}
		}

		/// <summary>
		/// Property TimerProc.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IntPtr TimerProc
		{
			get
			{
				return GetTimerProc();
			}
			[param: In]
			set
			{
				SetTimerProc(value);
			}
		}
		#endregion

		#region Type Meta Data
		/// <summary>
		/// Type Information for TWMTimer.
		/// </summary>
		[CLSCompliant(false),ComVisible(false)]
		public class  yw : TWMNoParams.nt
		{
			
			/// <summary>
			/// Represents the virtual class (Class of) TWMTimer.
			/// </summary>
			public static yw bmd;
			
			/// <summary>
			/// Constructor yw.
			/// </summary>
			public yw()
			{
				this.FInstanceTypeHandle = typeof(TWMTimer).TypeHandle;
				// The parent type information is TWMNoParams', so class lookups continue there.
				this.FClassParent = TWMNoParams.nt.bbf;
			}
			
			/// <summary>
			/// Class constructor.
			/// </summary>
			static yw()
			{
				bmd = new TWMTimer.yw();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMTimer).TypeHandle);
			}
			
			#region XInitMethods
			/// <summary>
			/// Nested Constructor Create, replaces .ctor().
			/// </summary>
			/* nested constructor TWMTimer.Create */
			public override object __n44d8890f883820620ec58307()
			{
				var tmp = new TWMTimer(); 
				return tmp;
			}

			/// <summary>
			/// Nested Constructor Create, replaces .ctor(TMessage).
			/// </summary>
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				var tmp = new TWMTimer(Message); 
				return tmp;
			}
			#endregion
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Class constructor.
		/// </summary>
		static TWMTimer()
		{
			// Touching this type first runs the Messages unit's class constructor.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
		}
		/// <summary>
		/// Constructor TWMTimer.
		/// </summary>
		public TWMTimer() : base()
		{
		}
		/// <summary>
		/// Constructor TWMTimer.
		/// </summary>
		public TWMTimer(TMessage Message) : base(Message)
		{
		}
		#endregion

		#pragma warning restore 108
	}
}
