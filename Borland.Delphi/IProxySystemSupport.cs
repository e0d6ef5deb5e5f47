/*
 * Declares one lookup that takes a class and a name, reports success, and yields a MemberInfo.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Sergeant.PascalTypes.Attributes;

namespace Borland.Delphi
{
    public interface IProxySystemSupport
    {
        bool GetMethodAddress([TAliasType(typeof(TClass))] TClass AClass, [In] string AName, out MemberInfo ACode);
    }

}
