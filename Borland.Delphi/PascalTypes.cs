using System;

namespace Sergeant.PascalTypes.Attributes
{
    // A Pascal subrange type.
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Class)]
    public class TSubrangeAttribute : Attribute
    {
    }

    // The bounds of a subrange of Int32, and the type that holds it.
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Class)]
    public class TInt32SubrangeAttribute : Attribute
    {
        public readonly int MinValue;
        public readonly int MaxValue;
        public readonly Type BaseType;

        public TInt32SubrangeAttribute(int AMinValue, int AMaxValue, Type ABaseType)
        {
            MinValue = AMinValue;
            MaxValue = AMaxValue;
            BaseType = ABaseType;
        }
    }

    // The element type of a Pascal set held as flags.
    [AttributeUsage(AttributeTargets.Enum)]
    public class TSetElementTypeAttribute : Attribute
    {
        public readonly Type ElementType;

        public TSetElementTypeAttribute(Type AElementType)
        {
            ElementType = AElementType;
        }
    }
}
