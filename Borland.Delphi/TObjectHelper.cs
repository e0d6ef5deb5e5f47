/*
 * Supplies Delphi's TObject methods as static helpers over any object or MetaClass, answering each
 * through reflection on the metaclass's InstanceType. Free runs an IFreeNotify hook before
 * Dispose. The class queries map types back to metaclasses through the System unit's ClassOf and
 * GetMetaClass. Dispatch picks a handler by the ID in its MessageMethod attribute.
 */
using System;
using System.Reflection;
using Borland.Delphi.System;
using SystemUnit = Borland.Delphi.Units.System;

namespace Borland.Delphi
{
    // The methods of Delphi's TObject, for any .NET object and its metaclass.
    public sealed class TObjectHelper
    {
        const BindingFlags AllMembers = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Free(Object Self)
        {
            // BeforeFree runs before Dispose, so the hook still sees an undisposed object; an
            // object with neither interface is left untouched.
            IFreeNotify vNotify = Self as IFreeNotify;
            if (vNotify != null)
            {
                vNotify.BeforeFree();
            }
            IDisposable vDisposable = Self as IDisposable;
            if (vDisposable != null)
            {
                vDisposable.Dispose();
            }
        }

        public static _TClass ClassType(Object Self)
        {
            return SystemUnit.ClassOf(Self) as _TClass;
        }

        public static string ClassName(MetaClass Self)
        {
            return Self.InstanceType.Name;
        }

        public static bool ClassNameIs(MetaClass Self, string Name)
        {
            // Ignores case, as Pascal does, against the .NET short type name without its
            // namespace: TFoo matches "TFOO".
            return string.Compare(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static _TClass ClassParent(MetaClass Self)
        {
            Type vParent = Self.InstanceType.BaseType;
            return vParent == null ? null : SystemUnit.GetMetaClass(vParent.TypeHandle) as _TClass;
        }

        public static Type ClassInfo(MetaClass Self)
        {
            return Self.InstanceType;
        }

        public static bool InheritsFrom(MetaClass Self, MetaClass AClass)
        {
            // A class inherits from itself, since IsAssignableFrom is true for equal types; a null
            // AClass gives false.
            return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType);
        }

        public static MemberInfo MethodAddress(MetaClass Self, string AName)
        {
            // Returns the first method whose name matches ignoring case; among overloads, the
            // winner depends on the order GetMethods returns.
            foreach (MethodInfo vMethod in Self.InstanceType.GetMethods(AllMembers))
            {
                if (string.Compare(vMethod.Name, AName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return vMethod;
                }
            }
            return null;
        }

        public static string MethodName(MetaClass Self, MemberInfo ACode)
        {
            return ACode == null ? "" : ACode.Name;
        }

        public static Object FieldAddress(Object Self, string AName)
        {
            // Gives the field's current value, not an address, or null when no such field is
            // found.
            FieldInfo vField = Self.GetType().GetField(AName, AllMembers | BindingFlags.IgnoreCase);
            return vField == null ? null : vField.GetValue(Self);
        }

        // Calls the method that carries [MessageMethod] with the message's ID (its first field).
        public static void Dispatch(Object Self, ref Object Message)
        {
            int vID = SystemUnit.GetMessageID(Message);
            // Walks from the object's own type to its bases, so a derived handler is found before
            // a base one; if none matches, nothing is called.
            for (Type vType = Self.GetType(); vType != null; vType = vType.BaseType)
            {
                foreach (MethodInfo vMethod in vType.GetMethods(AllMembers | BindingFlags.DeclaredOnly))
                {
                    MessageMethodAttribute vAttribute = Attribute.GetCustomAttribute(vMethod, typeof(MessageMethodAttribute)) as MessageMethodAttribute;
                    if (vAttribute != null && vAttribute.ID == vID)
                    {
                        // The one-element array lets a handler taking the message by ref replace
                        // it, and that value is copied back to the caller.
                        Object[] vArgs = new Object[] { Message };
                        vMethod.Invoke(Self, vArgs);
                        Message = vArgs[0];
                        return;
                    }
                }
            }
        }
    }
}
