/*
 * Declares resource-key constants, each marked with TResourceKeyString. Each value is the
 * qualified unit name, a colon and the constant's own name, as in Borland.Vcl.MidConst:SField.
 * DSIntf passes the literal keys for SInvalidDataPacket and SErrorLoadingMidas, together with
 * typeof(MidConst), to bqm when building its exception messages. The static constructor only
 * forces another unit's class constructor to run.
 */
namespace Borland.Vcl.Units {
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using Borland.Delphi;
    
    
    /// <summary>
    /// Holds only constants and an empty Initialization. Const values are copied into the using
    /// code at compile time, so reading a constant does not run this class's static constructor.
    /// </summary>
    public sealed class MidConst {
        
        [TResourceKeyString()]
        public const string SNoDataProvider = "Borland.Vcl.MidConst:SNoDataProvider";
        
        /// <summary>
        /// DSIntf raises this key through DatabaseError when a variant or TVarArrayData fails its
        /// packet checks. DSIntf writes the key as a literal rather than using this constant, so
        /// changing the value here needs the same change there.
        /// </summary>
        [TResourceKeyString()]
        public const string SInvalidDataPacket = "Borland.Vcl.MidConst:SInvalidDataPacket";
        
        [TResourceKeyString()]
        public const string SRefreshError = "Borland.Vcl.MidConst:SRefreshError";
        
        [TResourceKeyString()]
        public const string SAggsNoSuchLevel = "Borland.Vcl.MidConst:SAggsNoSuchLevel";
        
        [TResourceKeyString()]
        public const string SNoCircularReference = "Borland.Vcl.MidConst:SNoCircularReference";
        
        /// <summary>
        /// CheckDbClient throws with this key when LoadLibrary returns zero for the resolved server
        /// DLL; it passes the literal string rather than this constant.
        /// </summary>
        [TResourceKeyString()]
        public const string SErrorLoadingMidas = "Borland.Vcl.MidConst:SErrorLoadingMidas";
        
        [TResourceKeyString()]
        public const string SCannotCreateDataSet = "Borland.Vcl.MidConst:SCannotCreateDataSet";
        
        [TResourceKeyString()]
        public const string SNoConnectToBroker = "Borland.Vcl.MidConst:SNoConnectToBroker";
        
        [TResourceKeyString()]
        public const string SNoParentConnection = "Borland.Vcl.MidConst:SNoParentConnection";
        
        [TResourceKeyString()]
        public const string SInvalidResponse = "Borland.Vcl.MidConst:SInvalidResponse";
        
        [TResourceKeyString()]
        public const string STooManyRecordsModified = "Borland.Vcl.MidConst:STooManyRecordsModified";
        
        [TResourceKeyString()]
        public const string SInvalidOptParamType = "Borland.Vcl.MidConst:SInvalidOptParamType";
        
        [TResourceKeyString()]
        public const string SMissingDataSet = "Borland.Vcl.MidConst:SMissingDataSet";
        
        [TResourceKeyString()]
        public const string SConstraintFailed = "Borland.Vcl.MidConst:SConstraintFailed";
        
        [TResourceKeyString()]
        public const string SField = "Borland.Vcl.MidConst:SField";
        
        [TResourceKeyString()]
        public const string SReadOnlyProvider = "Borland.Vcl.MidConst:SReadOnlyProvider";
        
        [TResourceKeyString()]
        public const string SNoKeySpecified = "Borland.Vcl.MidConst:SNoKeySpecified";
        
        [TResourceKeyString()]
        public const string SNoDataSets = "Borland.Vcl.MidConst:SNoDataSets";
        
        [TResourceKeyString()]
        public const string SRecConstFail = "Borland.Vcl.MidConst:SRecConstFail";
        
        [TResourceKeyString()]
        public const string SFieldConstFail = "Borland.Vcl.MidConst:SFieldConstFail";
        
        [TResourceKeyString()]
        public const string SDefExprFail = "Borland.Vcl.MidConst:SDefExprFail";
        
        [TResourceKeyString()]
        public const string SArrayElementError = "Borland.Vcl.MidConst:SArrayElementError";
        
        [TResourceKeyString()]
        public const string SNoTableName = "Borland.Vcl.MidConst:SNoTableName";
        
        [TResourceKeyString()]
        public const string SNoEditsAllowed = "Borland.Vcl.MidConst:SNoEditsAllowed";
        
        [TResourceKeyString()]
        public const string SNoDeletesAllowed = "Borland.Vcl.MidConst:SNoDeletesAllowed";
        
        [TResourceKeyString()]
        public const string SNoInsertsAllowed = "Borland.Vcl.MidConst:SNoInsertsAllowed";
        
        [TResourceKeyString()]
        public const string SCannotChangeCommandText = "Borland.Vcl.MidConst:SCannotChangeCommandText";
        
        [TResourceKeyString()]
        public const string SConnectionMissing = "Borland.Vcl.MidConst:SConnectionMissing";
        
        [TResourceKeyString()]
        public const string SNoCircularConnection = "Borland.Vcl.MidConst:SNoCircularConnection";
        
        /// <summary>
        /// Runs the Borland.Delphi.Units.System class constructor before Initialization. DSIntf's
        /// static constructor forces this one to run before its own tables are built.
        /// </summary>
        static MidConst() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            Initialization();
        }
        
        /// <summary>
        /// Has an empty body, so the static constructor's only effect is forcing the System unit's
        /// class constructor to run.
        /// </summary>
        public static void Initialization() {
        }
    }
}
