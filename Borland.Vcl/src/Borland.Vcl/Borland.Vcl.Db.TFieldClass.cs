/*
 * Declares an alias type for class references to TField; GetOriginalType reports TField.to as the
 * type it stands for.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.Runtime.CompilerServices;
    
    
    [Borland.Delphi.TAlias(typeof(TField.to))]
    [Borland.Delphi.TClassRef(typeof(TField))]
    public class TFieldClass : TAliasTypeBase {
        
        public TFieldClass() {
        }
        
        public Type GetOriginalType() {
            Type Result = typeof(TField.to);
            return Result;
        }
    }
}
