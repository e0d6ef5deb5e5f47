/*
 * Declares a callback type that receives one object instance and returns nothing.
 */
namespace Borland.Delphi.System
{
	using global::System;
	using global::System.Reflection;
	using global::System.ComponentModel;
	using global::System.Collections;
	using global::System.Runtime.InteropServices;
	public delegate void TVCLFreeNotify(object AInstance);
}
