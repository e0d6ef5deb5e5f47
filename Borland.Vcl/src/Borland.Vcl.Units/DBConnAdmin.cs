/*
 * Runs an empty Initialization hook once, from the static constructor, when the class is first
 * used.
 */
namespace Borland.Vcl.Units {
    using Borland.Delphi;
    using Borland.Delphi.Units;
    
    
    public sealed class DBConnAdmin {
        static DBConnAdmin() {
            Initialization();
        }
        
        public static void Initialization() {
        }
    }
}
