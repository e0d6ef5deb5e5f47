/*
 * Delegate that maps a Type plus a suggested name string to a string.
 */
using System;

namespace Borland.Delphi
{
    public delegate string TVCLGetClassName(Type AType, string ASuggestedName);

}
