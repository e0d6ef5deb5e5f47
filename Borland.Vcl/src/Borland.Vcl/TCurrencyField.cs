/*
 * Specializes the float field for currency. The constructor marks it ftCurrency and switches
 * FCurrency on, so when no format string is set, TFloatField.GetText uses currency formatting for
 * display and fixed formatting for editing. The currency property is declared again with its own
 * DefaultValue attribute, and its reads and writes go straight to TFloatField's property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
	/// TCurrencyField represents a floating point data field (TFloatField) that displays and edits using a currency format.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TCurrencyField : TFloatField
    {
        public TCurrencyField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            SetDataType(TFieldType.ftCurrency);
            // Assigned directly instead of through SetCurrency, so construction raises no
            // PropertyChanged.
            FCurrency = true;
        }
        
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        new public bool currency
        {
            get
            {
                bool Result = false;
                Result = base.currency;
                return Result;
            }
            set
            {
                base.currency = value;
            }

        }


        static TCurrencyField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class __ClassType : TFloatField.__ClassType
        {
            /// <summary>
            /// Single class-reference object whose __Create returns a new TCurrencyField, linked to
            /// TFloatField's class object as its parent.
            /// </summary>
            new public static TCurrencyField.__ClassType Instance = new TCurrencyField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TCurrencyField).TypeHandle;
                FClassParent = TFloatField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TCurrencyField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TCurrencyField(AOwner);
                return result;
            }

        }
    }

}
