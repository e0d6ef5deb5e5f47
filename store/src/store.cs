/*
 * Top-level unit whose static constructor initializes Borland.Delphi.Units.System and then each of
 * the twelve store units in a fixed sequence, finishing with an empty _statinit.
 */
#pragma warning disable 162, 219, 267, 414, 422

using Borland.Delphi;
using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace store.Units
{

    public sealed class store
    {
        static store()
        {
            RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // Each of these units' own static constructors also initializes System. The runtime
            // runs a static constructor at most once, so after the preceding System call those
            // repeated requests do nothing.
            RunClassConstructor(typeof(Global.Units.Global).TypeHandle);
            RunClassConstructor(typeof(Header.Units.Header).TypeHandle);
            RunClassConstructor(typeof(Default.Units.Default).TypeHandle);
            RunClassConstructor(typeof(Menu.Units.Menu).TypeHandle);
            RunClassConstructor(typeof(Popular.Units.Popular).TypeHandle);
            RunClassConstructor(typeof(NewPro.Units.NewPro).TypeHandle);
            RunClassConstructor(typeof(Login.Units.Login).TypeHandle);
            RunClassConstructor(typeof(Category.Units.Category).TypeHandle);
            RunClassConstructor(typeof(Products.Units.Products).TypeHandle);
            RunClassConstructor(typeof(Order.Units.Order).TypeHandle);
            RunClassConstructor(typeof(LoginPage.Units.LoginPage).TypeHandle);
            RunClassConstructor(typeof(Regist.Units.Regist).TypeHandle);
            // Runs last, after every unit is initialized; its body is empty, so nothing further
            // happens.
            _statinit();
        }
        public static void _statinit()
        {
            {
            }
        }



    }

}
