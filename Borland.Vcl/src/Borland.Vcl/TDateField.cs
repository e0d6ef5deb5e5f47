/*
 * Narrows the date-time field to dates by declaring the field type ftDate and reporting a 4-byte
 * data size, leaving reading, writing and formatting to TDateTimeField. A nested class-reference
 * object lets the field be created by class, with TDateTimeField's class object as its parent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
    /// TDateField represents a field that holds a date value.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TDateField : TDateTimeField
    {
        protected internal override int GetDataSize()
        {
            int Result = 0;
            // A date field's stored value is 4 bytes wide.
            Result = 4;
            return Result;
        }

		public TDateField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            // Only the field type changes here; every other setting comes from TDateTimeField's
            // constructor.
            SetDataType(TFieldType.ftDate);
        }

        static TDateField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class __ClassType : TDateTimeField.__ClassType
        {
            new public static TDateField.__ClassType Instance = new TDateField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TDateField).TypeHandle;
                FClassParent = TDateTimeField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TDateField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TDateField(AOwner);
                return result;
            }

        }
    }

}
