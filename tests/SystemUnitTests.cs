/*
 * Checks the Delphi system unit's runtime helpers. ClassOf and GetMetaClass map .NET types to
 * MetaClass objects, and TObjectHelper gives names and ancestry from those objects. The tests also
 * cover StrLength and CompareStr, and check that running a unit class's type initializer sets
 * DefaultInstance and AnsiEncoding.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Xunit;
using SystemUnit = Borland.Delphi.Units.System;

namespace Tests
{
    public class SystemUnitTests
    {
        [Fact]
        public void ClassOfGivesNilTheMetaclassItselfAndTheCachedMetaclassOfAnObject()
        {
            Assert.Null(SystemUnit.ClassOf(null));
            MetaClass vMeta = new MetaClass(typeof(Uri).TypeHandle);
            Assert.Same(vMeta, SystemUnit.ClassOf(vMeta));
            MetaClass vOfObject = SystemUnit.ClassOf(new Uri("http://localhost/"));
            Assert.Equal(typeof(Uri), vOfObject.InstanceType);
            // GetMetaClass returns the same object that ClassOf created for Uri, so metaclasses
            // are cached per type.
            Assert.Same(vOfObject, SystemUnit.GetMetaClass(typeof(Uri).TypeHandle));
        }

        [Fact]
        public void GetMetaClassFindsTheNestedMetaclassAndDerivesOneForASubclass()
        {
            // The type is found by its full name in the assembly that holds MetaClass.
            Type vFactory = typeof(MetaClass).Assembly.GetType("Borland.Delphi.System.TDefaultTextFactory");
            MetaClass vMeta = SystemUnit.GetMetaClass(vFactory.TypeHandle);
            Assert.Equal("MetaTDefaultTextFactory", vMeta.GetType().Name);
            Assert.Equal(vFactory, vMeta.InstanceType);
            Assert.Equal("TDefaultTextFactory", TObjectHelper.ClassName(vMeta));
            // ClassNameIs compares names without regard to case.
            Assert.True(TObjectHelper.ClassNameIs(vMeta, "tdefaulttextfactory"));
            // Creating the instance through a non-public constructor still gives the cached
            // metaclass.
            Assert.Same(vMeta, TObjectHelper.ClassType(Activator.CreateInstance(vFactory, true)));

            MetaClass vDerived = SystemUnit.GetMetaClass(typeof(HelloClient).TypeHandle);
            // HelloClient has no metaclass of its own, so it gets one of its base class's
            // metaclass type whose InstanceType is HelloClient.
            Assert.IsType<localhost.WebService1.TWebService1.MetaTWebService1>(vDerived);
            Assert.Equal(typeof(HelloClient), vDerived.InstanceType);
            Assert.True(TObjectHelper.InheritsFrom(vDerived, SystemUnit.GetMetaClass(typeof(localhost.WebService1.TWebService1).TypeHandle)));
        }

        class HelloClient : localhost.WebService1.TWebService1
        {
        }

        [Fact]
        public void StrLengthAndCompareStr()
        {
            Assert.Equal(0, SystemUnit.StrLength(null));
            Assert.Equal(3, SystemUnit.StrLength("abc"));
            Assert.Equal(0, SystemUnit.CompareStr("abc", "abc"));
            // Results are reduced to -1, 0 or 1; a prefix sorts before the longer string.
            Assert.Equal(-1, SystemUnit.CompareStr("ab", "abc"));
            Assert.Equal(1, SystemUnit.CompareStr("abc", "ab"));
            Assert.Equal(-1, SystemUnit.CompareStr("abc", "abd"));
            // The first differing character decides the order, so b sorts after abc.
            Assert.Equal(1, SystemUnit.CompareStr("b", "abc"));
            // null counts as an empty string.
            Assert.Equal(0, SystemUnit.CompareStr(null, ""));
        }

        [Fact]
        public void AUnitsClassConstructorRunsInitSystem()
        {
            Type vFactory = typeof(MetaClass).Assembly.GetType("Borland.Delphi.System.TDefaultTextFactory");
            // Runs the class's static constructor directly.
            RuntimeHelpers.RunClassConstructor(vFactory.TypeHandle);
            Assert.IsType<DefaultObject>(SystemUnit.DefaultInstance);
            Assert.NotNull(SystemUnit.AnsiEncoding);
        }
    }
}
