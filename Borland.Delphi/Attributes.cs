/*
 * Declares attribute classes for tagging code, each holding at most one value (a unit name, an
 * integer ID or an alias type) in a public readonly field set only by its constructor, plus three
 * empty classes; none has other behaviour.
 */
using System;

namespace Borland.Delphi
{
    /// <summary>
    /// Allowed on any target, but only once on each, since AllowMultiple keeps its default of
    /// false.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TUnitNameAttribute : Attribute
    {
        public readonly string UnitName;

        public TUnitNameAttribute(string AUnitName)
        {
            UnitName = AUnitName;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MessageMethodAttribute : Attribute
    {
        public readonly int ID;

        public MessageMethodAttribute(int AID)
        {
            ID = AID;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RuntimeRequiredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TClassHelperAttribute : Attribute
    {
    }

    // Marks a parameter or result whose Delphi type is an alias of the given type.
    [AttributeUsage(AttributeTargets.All)]
    public class TAliasTypeAttribute : Attribute
    {
        public readonly Type AliasType;

        public TAliasTypeAttribute(Type AAliasType)
        {
            AliasType = AAliasType;
        }
    }

    public class TAliasTypeBase
    {
    }

    public class TClassHelperBase
    {
    }

    public class DefaultObject
    {
    }
}
