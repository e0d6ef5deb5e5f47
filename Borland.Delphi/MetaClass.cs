using System;

namespace Borland.Delphi
{
    // The metaclass: one object per class, standing for the class itself.
    // _TClass (Borland.Delphi.System) and TClass are other names of it.
    public class MetaClass
    {
        protected internal RuntimeTypeHandle FInstanceTypeHandle;

        public MetaClass()
        {
        }

        public MetaClass(RuntimeTypeHandle ATypeHandle)
        {
            FInstanceTypeHandle = ATypeHandle;
        }

        public void SetInstanceType(RuntimeTypeHandle ATypeHandle)
        {
            FInstanceTypeHandle = ATypeHandle;
        }

        public Type InstanceType
        {
            get { return Type.GetTypeFromHandle(FInstanceTypeHandle); }
        }
    }

    public class TClass : MetaClass
    {
    }
}

namespace Borland.Delphi.System
{
    public class _TClass : MetaClass
    {
    }
}
