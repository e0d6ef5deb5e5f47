/*
 * Declares a dual COM interface under a fixed GUID so that managed code can call a provider-based
 * application server. Every member takes a provider name as an input string, and several pass
 * OwnerData by ref so the server can send it back changed. Variant-typed arguments and results
 * carry the OleVariant marker.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
        [ComImport]
        [Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D")]
        [InterfaceType( ComInterfaceType.InterfaceIsDual )]
    public interface IAppServer
    {
        [return: OleVariant]
        object AS_ApplyUpdates([In] string ProviderName, [OleVariant] object Delta,
                               int MaxErrors, out int ErrorCount, [OleVariant] ref object OwnerData);

        /// <summary>
        /// Unlike the other members, this returns TVarArrayData without the OleVariant return
        /// marker. The number of records delivered comes back through RecsOut.
        /// </summary>
        TVarArrayData AS_GetRecords([In] string ProviderName, int Count, out int RecsOut,
                                    int Options, [In] string CommandText, [OleVariant] ref object Params,
                                    [OleVariant] ref object OwnerData);

        [return: OleVariant]
        object AS_DataRequest([In] string ProviderName, [OleVariant] object Data);

        [return: OleVariant]
        object AS_GetProviderNames();

        [return: OleVariant]
        object AS_GetParams([In] string ProviderName, [OleVariant] ref object OwnerData);

        [return: OleVariant]
        object AS_RowRequest([In] string ProviderName, [OleVariant] object Row,
                             int RequestType, [OleVariant] ref object OwnerData);

        void AS_Execute([In] string ProviderName, [In] string CommandText, [OleVariant] ref object Params,
                        [OleVariant] ref object OwnerData);
    }
}
