/*
 * Declares the ReadForm unit, whose static constructor forces the Delphi System unit's
 * initialization before running its own empty InitUnit.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi.Units;

namespace ReadForm.Units
{
    public sealed class ReadForm
    {
        static ReadForm()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitUnit();
        }

        public static void InitUnit()
        {
        }

        class TypeReferences
        {
            private TWinForm1 TWinForm1;
        }
    }
}
