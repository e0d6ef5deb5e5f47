/*
 * Gives a typed view of a font-setting window message. Font reads and writes the message's WParam
 * as an HFONT, and Redraw reads and writes the low word of LParam as a WordBool, both through
 * helpers inherited from TWMNoParams. An instance can be built empty or over an existing TMessage.
 * The nested metaclass exposes both constructors as factory overrides.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSetFont : TWMNoParams
	{
		[BrowsableAttribute(false)]
		public uint Font
		{
			[return: HFONT]
			get
			{
				uint wParamHFONT = this.GetWParamHFONT();
				uint result = wParamHFONT;
				return result;
			}
			[param: HFONT]
			[param: In]
			set
			{
				this.SetWParamHFONT(value);
			}
		}

		[BrowsableAttribute(false)]
		public WordBool Redraw
		{
			get
			{
				WordBool lParamLoWordBool = this.GetLParamLoWordBool();
				WordBool result = lParamLoWordBool;
				return result;
			}
			[param: In]
			set
			{
				this.SetLParamLoWordBool(value);
			}
		}

		public TWMSetFont()
		{
		}

		public TWMSetFont(TMessage Message) : base(Message)
		{
		}

		[CLSCompliantAttribute(false)]
		[ComVisibleAttribute(false)]
		public class MetaTWMSetFont : TWMNoParams.nt
		{
			/// <summary>
			/// The static constructor creates this shared instance and then runs TWMSetFont's own
			/// class constructor, so the two are initialised together.
			/// </summary>
			public static TWMSetFont.MetaTWMSetFont Instance;

			static MetaTWMSetFont()
			{
				TWMSetFont.MetaTWMSetFont.Instance = new TWMSetFont.MetaTWMSetFont();
				RuntimeHelpers.RunClassConstructor(typeof(TWMSetFont).TypeHandle);
			}

			public MetaTWMSetFont()
			{
				this.FInstanceTypeHandle = typeof(TWMSetFont).TypeHandle;
				this.FClassParent = TWMNoParams.nt.bbf;
			}

			public override object __n44d8890f883820620ec58307()
			{
				object result = new TWMSetFont();
				return result;
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				object result = new TWMSetFont(Message);
				return result;
			}
		}

		static TWMSetFont()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
		}
	}
}
