/*
 * Runs the Delphi System unit's class constructor the first time this unit class is used.
 */
namespace WebForm1
{
  public class Unit
  {
    static Unit() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Borland.Delphi.Units.System).TypeHandle );
  }
}
