/*
 * Narrows the integer field to a signed 16-bit value: the constructor sets the type limits to
 * -32768 and 32767, and the overrides store and read two bytes instead of four. Conversions, text
 * formatting and bound handling stay in TIntegerField and reach the storage through the overridden
 * SetAsInteger and GetValue.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
    /// TSmallintField represents an integer field that allows only integer values
    /// in the range -32768 to 32767.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TSmallintField : TIntegerField
    {
        protected internal override int GetDataSize()
        {
            int Result = 0;
            // Two bytes per value, matching the Int16 written by SetAsInteger.
            Result = 2;
            return Result;
        }




        protected internal override void SetAsInteger(int Value)
        {
            // Uses the same bound choice as TIntegerField; with bounds set through the MinValue
            // and MaxValue setters, any value that passes lies within -32768 to 32767.
            if (FMinValue != 0 || FMaxValue != 0)
                CheckRange(Value, FMinValue, FMaxValue);
            else
                CheckRange(Value, FMinRange, FMaxRange);
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // The value is written as a 16-bit integer, and within -32768 to 32767 the cast
                // leaves it unchanged.
                System.Runtime.InteropServices.Marshal.WriteInt16(temp, (short)Value);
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
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            try
            {
                result = GetData(temp, true);
                if (result)
                {
                    // ReadInt16 sign-extends, so a stored 0xFFFF reads back as -1.
                    Value = System.Runtime.InteropServices.Marshal.ReadInt16(temp);
                }
            }

            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }



        public TSmallintField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            SetDataType(TFieldType.ftSmallint);
            // Type limits that CheckRange uses when no user bounds are set, and that the bound
            // setters check against.
            FMinRange = -32768;
            FMaxRange = 32767;
        }

        static TSmallintField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        new public class __ClassType : TIntegerField.__ClassType
        {
            /// <summary>
            /// Single class-reference object whose __Create returns a new TSmallintField, with
            /// TIntegerField's class object as its parent.
            /// </summary>
            new public static TSmallintField.__ClassType Instance = new TSmallintField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TSmallintField).TypeHandle;
                FClassParent = TIntegerField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TSmallintField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TSmallintField(AOwner);
                return result;
            }

        }
    }

}
