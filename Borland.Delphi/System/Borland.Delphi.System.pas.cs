/*
 * Binds a Text record to a StreamReader or StreamWriter on its Filename according to a mode code,
 * and releases them again. Open only acts when the Text's current Mode is 55217, 55218 or 55219,
 * and Close sets it to 55216, a value outside that set. A nested metaclass keeps one shared
 * Instance and can create new factories, and its static constructor chains class initialisation
 * down to the System unit.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using static System.Decimal;
using static System.Math;
using Borland.Delphi;

namespace Borland.Delphi.System
{
  internal class TDefaultTextFactory : ITextDeviceFactory
  {
    public int Open( Text t, UInt16 Mode )
    {
      // result is never changed from 0, so whenever the guard passes the new Mode is stored and
      // the caller receives 0.
      int result = 0;
      if ( (t.Mode == 55217) || (t.Mode == 55218) || (t.Mode == 55219) )
      {
        if ( Mode == 55217 )
        {
          // Reads with the unit's ANSI encoding unless a byte-order mark overrides it, and clears
          // Writer so only one stream stays attached.
          t.Reader = new global::System.IO.StreamReader( t.Filename, global::Borland.Delphi.Units.System.AnsiEncoding, true );
          t.Writer =  null ;
        }
        else if ( (Mode & 55218) == 55218 )
        {
          // Both 55218 and 55219 pass the bit test, since 55219 is 55218 plus the low bit, but
          // only 55219 sets StreamWriter's append flag, so 55218 overwrites the file.
          t.Writer = new global::System.IO.StreamWriter( t.Filename, (Mode == 55219) );
          t.Reader =  null ;
        }
        if ( result == 0 ) t.Mode = Mode;
      }
      return result;
    }

    public int Close( Text t )
    {
      // Closes the underlying streams, then drops both references.
      if ( t.Reader != null) ((global::System.IO.StreamReader) t.Reader).BaseStream.Close();
      if ( t.Writer != null) ((global::System.IO.StreamWriter) t.Writer).BaseStream.Close();
      t.Reader =  null ;
      t.Writer =  null ;
      t.Mode = 55216;
      return 0;
    }

    public void Free() => TObjectHelper.Free( this );

    [return: TAliasType(typeof(TClass))]
    public _TClass ClassType() => TObjectHelper.ClassType( this );

    public static string ClassName( MetaTDefaultTextFactory Self ) => TObjectHelper.ClassName( Self );

    public static bool ClassNameIs( MetaTDefaultTextFactory Self, [In] string Name ) => TObjectHelper.ClassNameIs( Self, Name );

    [return: TAliasType(typeof(TClass))]
    public static _TClass ClassParent( MetaTDefaultTextFactory Self ) => TObjectHelper.ClassParent( Self );

    public static Type ClassInfo( MetaTDefaultTextFactory Self ) => TObjectHelper.ClassInfo( Self );

    public static bool InheritsFrom( MetaTDefaultTextFactory Self, _TClass AClass ) => TObjectHelper.InheritsFrom( Self, AClass );

    public static MemberInfo MethodAddress( MetaTDefaultTextFactory Self, [In] string AName ) => TObjectHelper.MethodAddress( Self, AName );

    public static string MethodName( MetaTDefaultTextFactory Self, MemberInfo ACode ) => TObjectHelper.MethodName( Self, ACode );

    public Object FieldAddress( [In] string AName ) => TObjectHelper.FieldAddress( this, AName );

    public void Dispatch( ref Object Message ) => TObjectHelper.Dispatch( this, ref Message );

    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal class MetaTDefaultTextFactory : _TClass
    {
      public static MetaTDefaultTextFactory Instance;
      public MetaTDefaultTextFactory() => FInstanceTypeHandle = typeof(TDefaultTextFactory).TypeHandle;

      /// <summary>
      /// Creates Instance first, then forces TDefaultTextFactory's static constructor, which in
      /// turn runs the System unit's.
      /// </summary>
      static MetaTDefaultTextFactory()
      {
        Instance = new MetaTDefaultTextFactory();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(TDefaultTextFactory).TypeHandle );
      }

      public virtual Object __n44d8890f883820620ec58307() => new TDefaultTextFactory();
    } // class MetaTDefaultTextFactory

    static TDefaultTextFactory() => global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(global::Borland.Delphi.Units.System).TypeHandle );
  }
}
