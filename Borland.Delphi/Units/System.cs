/*
 * Sets up runtime support shared by the other units. The static constructor fills AnsiEncoding,
 * DefaultInstance and LMainThread before any static member is used. GetMetaClass builds and caches
 * one MetaClass per runtime type handle, taking it from a nested Meta type or deriving it from the
 * base type's metaclass, and ClassOf sends any object through that cache. StrLength and CompareStr
 * treat a null string as empty, and the public delegate and interface fields are left for other
 * code to assign.
 */
using System;
using System.Text;
using System.Collections;
using System.Threading;
using System.Reflection;

namespace Borland.Delphi
{
    public interface IFreeNotify
    {
        void BeforeFree();
    }

    public interface IProxySystemSupport
    {
        bool GetMethodAddress([TAliasType(typeof(MetaClass))] MetaClass AClass, [global::System.Runtime.InteropServices.In] string AName, out MemberInfo ACode);
    }

    public delegate void TVCLFreeNotify(Object AInstance);
    public delegate string TVCLGetClassName(Type AType, string ASuggestedName);
    public delegate void _FinalizeHandler();
}

namespace Borland.Delphi.Units
{
    public sealed class System
    {
        public static Encoding AnsiEncoding;

        /// <summary>
        /// Row 0 holds month lengths for a common year and row 1 for a leap year, so
        /// MonthDays[1][1] is 29 for a leap-year February.
        /// </summary>
        public static readonly ushort[][] MonthDays = new ushort[][]{
            new ushort[]{31,28,31,30,31,30,31,31,30,31,30,31},
            new ushort[]{31,29,31,30,31,30,31,31,30,31,30,31}};

        public static int RandSeed = 0;

        internal static Thread LMainThread;
        internal static int LastRandSeed = -1;
        /// <summary>
        /// Maps a RuntimeTypeHandle to its MetaClass; InitMetaTypeMap creates it on demand and only
        /// GetMetaClass adds entries.
        /// </summary>
        internal static Hashtable MetaTypeMap;
        internal static Hashtable MethodMaps;
        internal static _FinalizeHandler OnProcessExit;

        public static Object DefaultInstance;

        /// <summary>
        /// ThreadStatic gives each thread its own copy, starting as null on every thread.
        /// </summary>
        [ThreadStatic]
        public static Object ThreadInstance;

        public static TVCLFreeNotify VCLFreeNotify;
        public static TVCLGetClassName VCLGetClassName;
        public static bool TraditionalClassNames = false;
        public static IProxySystemSupport ProxySystemSupport = null;

        class TypeReferences
        {
            private Object TObject;
            private global::System.Attribute TCustomAttribute;
            private Exception Exception;
            private TClassHelperBase TClassHelperBase;
            private MessageMethodAttribute MessageMethodAttribute;
            private RuntimeRequiredAttribute RuntimeRequiredAttribute;
            private TUnitNameAttribute TUnitNameAttribute;
            private TMethodAttribute TMethodAttribute;
            private TClassHelperAttribute TClassHelperAttribute;
            private IFreeNotify IFreeNotify;
            private MemberInfo TMethodCode;
            private TObjectHelper TObjectHelper;
            private Object TInterfacedObject;
            private TAliasTypeBase TAliasTypeBase;
            private TAliasTypeAttribute TAliasTypeAttribute;
            private ushort[] TDayTable;
            private TVCLFreeNotify TVCLFreeNotify;
            private TVCLGetClassName TVCLGetClassName;
            private IProxySystemSupport IProxySystemSupport;
        }

        /// <summary>
        /// Runs InitSystem before the first use of any static member; the other units force this
        /// with RunClassConstructor so these fields are set before they run.
        /// </summary>
        static System()
        {
            InitSystem();
        }

        internal static void InitMetaTypeMap()
        {
            // Creates the map only on the first call, so later calls keep the existing entries.
            if (MetaTypeMap == null)
            {
                MetaTypeMap = new Hashtable();
            }
        }

        /// <summary>
        /// Builds a metaclass on the first request for a handle and stores it, so later calls for
        /// that handle return the same object.
        /// </summary>
        public static MetaClass GetMetaClass(RuntimeTypeHandle ATypeHandle)
        {
            InitMetaTypeMap();
            Type type;
            var vMetaType = MetaTypeMap[ATypeHandle] as MetaClass;
            if (vMetaType == null)
            {
                Type vSourceType = Type.GetTypeFromHandle(ATypeHandle);
                type = vSourceType;
                // A type that is already a MetaClass subclass supplies its own Instance field; any
                // other type is searched for a nested class named Meta plus its own name, e.g. Foo
                // looks for MetaFoo.
                if (!type.IsSubclassOf(typeof(MetaClass)))
                {
                    type = type.GetNestedType("Meta" + type.Name, BindingFlags.NonPublic | BindingFlags.Public);
                }
                if (type != null)
                {
                    vMetaType = type.GetField("Instance").GetValue(null) as MetaClass;
                }
                else
                {
                    // With no nested metaclass, the base type's metaclass is resolved recursively,
                    // and a new object of that same metaclass class is created and bound to this
                    // type, so a subclass inherits its parent's metaclass kind.
                    type = vSourceType.BaseType;
                    if (type != null)
                    {
                        MetaClass vBaseMetaType = GetMetaClass(type.TypeHandle);
                        type = vBaseMetaType.GetType();
                        if (type.IsSubclassOf(typeof(MetaClass)))
                        {
                            ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);
                            if (constructor != null)
                            {
                                vMetaType = constructor.Invoke(null) as MetaClass;
                                vMetaType.SetInstanceType(ATypeHandle);
                            }
                        }
                    }
                    // Reached when there is no base type, as for Object, or when the base
                    // metaclass class has no parameterless constructor; a plain MetaClass bound to
                    // the handle is used.
                    if (vMetaType == null)
                    {
                        vMetaType = new MetaClass(ATypeHandle);
                    }
                }
                MetaTypeMap.Add(ATypeHandle, vMetaType);
            }
            return vMetaType;
        }

        /// <summary>
        /// Null gives null, an object that is itself a MetaClass is returned unchanged, and any
        /// other object is mapped through its runtime type.
        /// </summary>
        public static MetaClass ClassOf(Object Obj)
        {
            MetaClass result;
            if (Obj == null)
            {
                result = null;
            }
            else if (Obj is MetaClass)
            {
                result = Obj as MetaClass;
            }
            else
            {
                result = GetMetaClass(Type.GetTypeHandle(Obj));
            }
            return result;
        }

        internal static int GetMessageID(Object Obj)
        {
            // Takes the first public field returned by GetFields and casts its value to int, so
            // that field must hold an int or the cast throws.
            FieldInfo messageField = Obj.GetType().GetFields()[0];
            int result = (int)messageField.GetValue(Obj);
            return result;
        }

        /// <summary>
        /// Null counts as length 0, which lets CompareStr treat null like an empty string.
        /// </summary>
        public static int StrLength([global::System.Runtime.InteropServices.In] string Dest)
        {
            int result = 0;
            if (Dest != null)
            {
                result = Dest.Length;
            }
            return result;
        }

        public static int CompareStr([global::System.Runtime.InteropServices.In] string L, [global::System.Runtime.InteropServices.In] string R)
        {
            int e, result;
            char a;
            char b;
            int LLength = StrLength(L), RLength = StrLength(R);
            // Walks both strings with a 1-based index up to the shorter length; the first
            // differing character decides by its UTF-16 code value, not by culture.
            for (e = 1; e <= LLength && e <= RLength; e++)
            {
                a = L[e - 1];
                b = R[e - 1];
                if (a != b)
                {
                    return a < b ? -1 : 1;
                }
            }
            // After a shared prefix the longer string is greater; e.g. L = "ab", R = "abc" leaves
            // e at 3, which fails 3 <= 2 but passes 3 <= 3, giving -1.
            if (e <= LLength)
            {
                result = 1;
            }
            else if (e <= RLength)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Each call replaces DefaultInstance with a new DefaultObject and records the calling
        /// thread as LMainThread.
        /// </summary>
        public static void InitSystem()
        {
            DefaultInstance = new DefaultObject();
            // Encoding.Default is the platform's default encoding, used here as the ANSI encoding.
            AnsiEncoding = Encoding.Default;
            LMainThread = Thread.CurrentThread;
        }
    }
}
