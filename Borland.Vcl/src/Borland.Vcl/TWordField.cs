/*
 * Narrows the integer field to an unsigned 16-bit value: the constructor sets the type limits to 0
 * and 65535, and the overrides store and read two bytes. Writes pass the value through ushort to
 * short so the bit pattern is kept, and reads cast back through ushort so that large values come
 * back positive. Conversions, formatting and bound handling stay in TIntegerField.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
    /// TWordField represents an unsigned word value field (0 to 65,535).
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TWordField : TIntegerField
    {
        protected internal override int GetDataSize()
        {
            int Result = 0;
            // Two bytes per value, matching the Int16 buffers below.
            Result = 2;
            return Result;
        }

        protected internal override void SetAsInteger(int Value)
        {
            // Checks against the user bounds when either is nonzero, and otherwise against 0 to
            // 65535; the MinValue and MaxValue setters keep user bounds inside those limits.
            if (FMinValue != 0 || FMaxValue != 0)
                CheckRange(Value, FMinValue, FMaxValue);
            else
                CheckRange(Value, FMinRange, FMaxRange);
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // The double cast keeps the bit pattern: 65535 becomes ushort 65535 and is written
                // as short -1, which is 0xFFFF.
                System.Runtime.InteropServices.Marshal.WriteInt16(temp, (short)(ushort)Value);
                SetData(temp, true);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
        }

        protected internal override bool GetValue(ref int Value)
        {
            bool result;
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                result = GetData(temp, true);
                if (result)
                {
                    // Casting the signed read to ushort undoes the write: 0xFFFF reads as -1,
                    // becomes 65535, and widens to int as 65535.
                    Value = (ushort)System.Runtime.InteropServices.Marshal.ReadInt16(temp);
                }
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        public TWordField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            SetDataType(TFieldType.ftWord);
            // Type limits for CheckRange, so negative values fail when no user bounds are set.
            FMinRange = 0;
            FMaxRange = 65535;
        }

        static TWordField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class __ClassType : TIntegerField.__ClassType
        {
            /// <summary>
            /// Single class-reference object whose __Create returns a new TWordField, with
            /// TIntegerField's class object as its parent.
            /// </summary>
            new public static TWordField.__ClassType Instance = new TWordField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TWordField).TypeHandle;
                FClassParent = TIntegerField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TWordField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TWordField(AOwner);
                return result;
            }

        }
    }

}
