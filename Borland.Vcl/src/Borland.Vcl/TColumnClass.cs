/*
 * Class-reference alias for TColumn's metaclass. GetOriginalType returns that metaclass type.
 */
using System;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl
{
    [TAlias(typeof(TColumn.MetaClass))]
    [TClassRef(typeof(TColumn))]
    public class TColumnClass
        : TAliasTypeBase
    {

        public Type GetOriginalType()
        {
            Type result = typeof(TColumn.MetaClass);
            return result;
        }
    }
}
