/*
 * Declares string keys for localized SQL connection and driver messages. Each value is
 * "Borland.Vcl.SqlConst:" followed by the constant's own name, and each is marked with
 * TResourceKeyString. The static constructor only makes the System unit initialize and then calls
 * an empty InitializeUnit. The values are C# constants, so the compiler copies them into every
 * assembly that uses them. If a key string changes, those assemblies have to be recompiled to see
 * the new value.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units
{
    public sealed class SqlConst
    {
        /// <summary>
        /// The text after the colon must match the constant name exactly. SLoginError gives
        /// "Borland.Vcl.SqlConst:SLoginError". If the constant is renamed without changing its
        /// string, the key keeps the old name.
        /// </summary>
        [TResourceKeyString]
        public const string SLoginError = "Borland.Vcl.SqlConst:SLoginError";
        [TResourceKeyString]
        public const string SMonitorActive = "Borland.Vcl.SqlConst:SMonitorActive";
        [TResourceKeyString]
        public const string SDatabaseOpen = "Borland.Vcl.SqlConst:SDatabaseOpen";
        [TResourceKeyString]
        public const string SDatabaseClosed = "Borland.Vcl.SqlConst:SDatabaseClosed";
        [TResourceKeyString]
        public const string SMissingSQLConnection = "Borland.Vcl.SqlConst:SMissingSQLConnection";
        [TResourceKeyString]
        public const string SConnectionNameMissing = "Borland.Vcl.SqlConst:SConnectionNameMissing";
        /// <summary>
        /// SEmptySQLStatement and SNoSqlStatement have similar names but are separate keys with
        /// different strings. They cannot replace each other.
        /// </summary>
        [TResourceKeyString]
        public const string SEmptySQLStatement = "Borland.Vcl.SqlConst:SEmptySQLStatement";
        [TResourceKeyString]
        public const string SNoParameterValue = "Borland.Vcl.SqlConst:SNoParameterValue";
        [TResourceKeyString]
        public const string SNoSqlStatement = "Borland.Vcl.SqlConst:SNoSqlStatement";
        [TResourceKeyString]
        public const string SMissingDataBaseName = "Borland.Vcl.SqlConst:SMissingDataBaseName";
        [TResourceKeyString]
        public const string SMissingDriverName = "Borland.Vcl.SqlConst:SMissingDriverName";
        [TResourceKeyString]
        public const string SPrepareError = "Borland.Vcl.SqlConst:SPrepareError";
        [TResourceKeyString]
        public const string SObjectNameError = "Borland.Vcl.SqlConst:SObjectNameError";
        [TResourceKeyString]
        public const string SSQLDataSetOpen = "Borland.Vcl.SqlConst:SSQLDataSetOpen";
        [TResourceKeyString]
        public const string SNoActiveTrans = "Borland.Vcl.SqlConst:SNoActiveTrans";
        [TResourceKeyString]
        public const string SActiveTrans = "Borland.Vcl.SqlConst:SActiveTrans";
        [TResourceKeyString]
        public const string SDllLoadError = "Borland.Vcl.SqlConst:SDllLoadError";
        [TResourceKeyString]
        public const string SMissingDLLName = "Borland.Vcl.SqlConst:SMissingDLLName";
        [TResourceKeyString]
        public const string SMissingDriverRegFile = "Borland.Vcl.SqlConst:SMissingDriverRegFile";
        [TResourceKeyString]
        public const string SNoCursor = "Borland.Vcl.SqlConst:SNoCursor";
        /// <summary>
        /// Like every key here, this is a plain compile-time string, so it also works where C#
        /// requires constants, such as attribute arguments and switch case labels.
        /// </summary>
        [TResourceKeyString]
        public const string SErrorMappingError = "Borland.Vcl.SqlConst:SErrorMappingError";
        [TResourceKeyString]
        public const string SStoredProcsNotSupported = "Borland.Vcl.SqlConst:SStoredProcsNotSupported";
        [TResourceKeyString]
        public const string SPackagesNotSupported = "Borland.Vcl.SqlConst:SPackagesNotSupported";
        /// <summary>
        /// From here to SSQLERROR the names are in upper case, and each key copies that casing
        /// exactly. Any lookup must use the same spelling, casing included.
        /// </summary>
        [TResourceKeyString]
        public const string SDBXUNKNOWNERROR = "Borland.Vcl.SqlConst:SDBXUNKNOWNERROR";
        [TResourceKeyString]
        public const string SNOERROR = "Borland.Vcl.SqlConst:SNOERROR";
        [TResourceKeyString]
        public const string SWARNING = "Borland.Vcl.SqlConst:SWARNING";
        [TResourceKeyString]
        public const string SNOMEMORY = "Borland.Vcl.SqlConst:SNOMEMORY";
        [TResourceKeyString]
        public const string SINVALIDFLDTYPE = "Borland.Vcl.SqlConst:SINVALIDFLDTYPE";
        [TResourceKeyString]
        public const string SINVALIDHNDL = "Borland.Vcl.SqlConst:SINVALIDHNDL";
        [TResourceKeyString]
        public const string SNOTSUPPORTED = "Borland.Vcl.SqlConst:SNOTSUPPORTED";
        [TResourceKeyString]
        public const string SINVALIDTIME = "Borland.Vcl.SqlConst:SINVALIDTIME";
        [TResourceKeyString]
        public const string SINVALIDXLATION = "Borland.Vcl.SqlConst:SINVALIDXLATION";
        [TResourceKeyString]
        public const string SOUTOFRANGE = "Borland.Vcl.SqlConst:SOUTOFRANGE";
        [TResourceKeyString]
        public const string SINVALIDPARAM = "Borland.Vcl.SqlConst:SINVALIDPARAM";
        [TResourceKeyString]
        public const string SEOF = "Borland.Vcl.SqlConst:SEOF";
        [TResourceKeyString]
        public const string SSQLPARAMNOTSET = "Borland.Vcl.SqlConst:SSQLPARAMNOTSET";
        [TResourceKeyString]
        public const string SINVALIDUSRPASS = "Borland.Vcl.SqlConst:SINVALIDUSRPASS";
        [TResourceKeyString]
        public const string SINVALIDPRECISION = "Borland.Vcl.SqlConst:SINVALIDPRECISION";
        [TResourceKeyString]
        public const string SINVALIDLEN = "Borland.Vcl.SqlConst:SINVALIDLEN";
        [TResourceKeyString]
        public const string SINVALIDXISOLEVEL = "Borland.Vcl.SqlConst:SINVALIDXISOLEVEL";
        [TResourceKeyString]
        public const string SINVALIDTXNID = "Borland.Vcl.SqlConst:SINVALIDTXNID";
        [TResourceKeyString]
        public const string SDUPLICATETXNID = "Borland.Vcl.SqlConst:SDUPLICATETXNID";
        [TResourceKeyString]
        public const string SDRIVERRESTRICTED = "Borland.Vcl.SqlConst:SDRIVERRESTRICTED";
        [TResourceKeyString]
        public const string SLOCALTRANSACTIVE = "Borland.Vcl.SqlConst:SLOCALTRANSACTIVE";
        [TResourceKeyString]
        public const string SMULTIPLETRANSNOTENABLED = "Borland.Vcl.SqlConst:SMULTIPLETRANSNOTENABLED";
        [TResourceKeyString]
        public const string SCONNECTIONFAILED = "Borland.Vcl.SqlConst:SCONNECTIONFAILED";
        [TResourceKeyString]
        public const string SDRIVERINITFAILED = "Borland.Vcl.SqlConst:SDRIVERINITFAILED";
        [TResourceKeyString]
        public const string SOPTLOCKFAILED = "Borland.Vcl.SqlConst:SOPTLOCKFAILED";
        [TResourceKeyString]
        public const string SINVALIDREF = "Borland.Vcl.SqlConst:SINVALIDREF";
        [TResourceKeyString]
        public const string SNOTABLE = "Borland.Vcl.SqlConst:SNOTABLE";
        [TResourceKeyString]
        public const string SMISSINGPARAMINSQL = "Borland.Vcl.SqlConst:SMISSINGPARAMINSQL";
        [TResourceKeyString]
        public const string SNODATA = "Borland.Vcl.SqlConst:SNODATA";
        /// <summary>
        /// SSQLERROR and SSQLServerError below are different keys, even though their names start
        /// the same way.
        /// </summary>
        [TResourceKeyString]
        public const string SSQLERROR = "Borland.Vcl.SqlConst:SSQLERROR";
        /// <summary>
        /// SDBXError differs from SDBXUNKNOWNERROR above in both name and key text, so each
        /// resolves on its own.
        /// </summary>
        [TResourceKeyString]
        public const string SDBXError = "Borland.Vcl.SqlConst:SDBXError";
        [TResourceKeyString]
        public const string SSQLServerError = "Borland.Vcl.SqlConst:SSQLServerError";
        [TResourceKeyString]
        public const string SDriverNotInConfigFile = "Borland.Vcl.SqlConst:SDriverNotInConfigFile";
        [TResourceKeyString]
        public const string SObjectTypenameRequired = "Borland.Vcl.SqlConst:SObjectTypenameRequired";
        /// <summary>
        /// The last key. A new key goes after it with the same attribute and the same
        /// "Borland.Vcl.SqlConst:" prefix plus the new constant's name.
        /// </summary>
        [TResourceKeyString]
        public const string SCannotCreateFile = "Borland.Vcl.SqlConst:SCannotCreateFile";

        /// <summary>
        /// The constants need no runtime setup. This constructor only makes the System unit
        /// initialize before InitializeUnit runs.
        /// </summary>
        static SqlConst()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitializeUnit();
        }

        /// <summary>
        /// Empty. The static constructor calls it, and calling it again has no effect.
        /// </summary>
        public static void InitializeUnit()
        {
        }
    }
}
