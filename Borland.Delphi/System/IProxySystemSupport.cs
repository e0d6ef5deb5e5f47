/*
 * Declares one lookup contract: given a class and a name, return whether a member was found and
 * pass it out.
 */
namespace Borland.Delphi.System
{
	using global::System;
	using global::System.Reflection;
	using global::System.ComponentModel;
	using global::System.Collections;
	using global::System.Runtime.InteropServices;
	public interface IProxySystemSupport
	{
		bool GetMethodAddress([TAliasType(typeof(TClass))] _TClass AClass, [In] string AName, out MemberInfo ACode);
	}
}
