/*
 * Republishes TDragImageList's image-list settings on TImageList under the same names: each getter
 * and setter passes straight to the base member, while Browsable(true) shows them in a property
 * grid and DefaultValue marks which values count as defaults. The nested vz class reference
 * creates TImageList instances through either constructor form and names TDragImageList.rl.bes as
 * its parent reference. OnChange is reachable both as an event and through get_OnChange and
 * set_OnChange, and each of these accessors is synchronized on the instance. The static
 * constructor makes sure the Controls unit initializer has run before TImageList is used.
 */
namespace Elrevia.Vcl
{
	#pragma warning disable 108, 114
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;
	using Elrevia.Vcl.Units;
	using VarType=System.Int32;
	/// <summary>
	/// <para>TImageList</para>
	/// </summary>
	/// <remarks>
	/// <para>Module: Elrevia.Vcl.Controls</para>
	/// </remarks>
	[TUnitName("Elrevia.Vcl.Controls")]
	public class TImageList : TDragImageList
	{
		#region vz (Nested type)
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class vz : TDragImageList.rl
		{
			
			static vz()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TImageList).TypeHandle);
			}
			
			public vz()
			{
				this.FInstanceTypeHandle = typeof(TImageList).TypeHandle;
				// Sets this reference's parent to the base class's shared reference bes, so the
				// class chain runs from TImageList to TDragImageList.
				this.FClassParent = TDragImageList.rl.bes;
			}
			
			/// <summary>
			/// Shared TImageList class reference, built when vz is first loaded.
			/// </summary>
			public static TImageList.vz bjg = new TImageList.vz();
			/// <summary>
			/// Overrides the base factory, so a call made through a base-typed reference still
			/// produces a TImageList for the given owner.
			/// </summary>
			public override Object __n44d8890f883820620ec58307(Component AOwner)
			{
				Object Result = new TImageList(AOwner);
				return Result;
			}
			
			/// <summary>
			/// Factory for the size-based constructor; AMasked falls back to default(aai) when the
			/// caller omits it.
			/// </summary>
			public override Object __nac2c6e581de7d46666fbfc87(int AWidth, int AHeight, [In, DefaultParameterValue(default(aai))] aai AMasked)
			{
				Object Result = new TImageList(AWidth, AHeight, AMasked);
				return Result;
			}
		}
		#endregion
		[Browsable(true)]
		[DefaultValue(536870911)]
		public new TColor BlendColor
		{
			get
			{
				TColor Result;
				Result = base.BlendColor;
				return Result;
			}
			set
			{
				base.BlendColor = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(536870911)]
		public new TColor BkColor
		{
			get
			{
				TColor Result;
				Result = base.BkColor;
				return Result;
			}
			set
			{
				base.BkColor = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(4)]
		public new int AllocBy
		{
			get
			{
				int Result;
				Result = base.AllocBy;
				return Result;
			}
			set
			{
				base.AllocBy = value;
			}
		}

		[Browsable(true)]
		[DefaultValue((short)TDrawingStyle.dsNormal)]
		public new TDrawingStyle DrawingStyle
		{
			get
			{
				TDrawingStyle Result;
				Result = base.DrawingStyle;
				return Result;
			}
			set
			{
				base.DrawingStyle = value;
			}
		}

		/// <summary>
		/// Height = Size of images in the image list.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(16)]
		public new int Height
		{
			get
			{
				int Result;
				Result = base.Height;
				return Result;
			}
			set
			{
				base.Height = value;
			}
		}

		[Browsable(true)]
		[DefaultValue((short)TImageType.itImage)]
		public new TImageType ImageType
		{
			get
			{
				TImageType Result;
				Result = base.ImageType;
				return Result;
			}
			set
			{
				base.ImageType = value;
			}
		}

		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public new bool Masked
		{
			get
			{
				bool Result;
				Result = base.Masked;
				return Result;
			}
			set
			{
				base.Masked = value;
			}
		}

		/// <summary>
		/// Synchronized locks on the instance, the same lock the event accessors below take, so
		/// reading and replacing the handler cannot interleave.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			TNotifyEvent Result;
			Result = base.get_OnChange();
			return Result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			base.set_OnChange(Value);
		}

		/// <summary>
		/// OnChange is called when the image list is changed.
		/// </summary>
		public new event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Handlers are stored on the base event, so this class keeps no handler storage of
				// its own.
				base.OnChange += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnChange -= value;
			}
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public new bool ShareImages
		{
			get
			{
				bool Result;
				Result = base.ShareImages;
				return Result;
			}
			set
			{
				base.ShareImages = value;
			}
		}

		/// <summary>
		/// Width = Size of images in the image list.
		/// </summary>
		[DefaultValue(16)]
		[Browsable(true)]
		public new int Width
		{
			get
			{
				int Result;
				Result = base.Width;
				return Result;
			}
			set
			{
				base.Width = value;
			}
		}
		
		/// <summary>
		/// Runs the Controls unit initializer before any TImageList member is used.
		/// </summary>
		static TImageList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Controls).TypeHandle);
		}
		
		/// <summary>
		/// Owner-based constructor; all setup happens in TDragImageList.
		/// </summary>
		public TImageList(Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// CreateSize form: passes the image width, height and mask choice straight to the base
		/// constructor.
		/// </summary>
		[TIdentifier("CreateSize")]
		public TImageList(int AWidth, int AHeight, [In, DefaultParameterValue(default(aai))] aai AMasked) : base(AWidth, AHeight, AMasked)
		{
		}
	}

}
