/*
 * Declares the COM class-factory interface, based on IUnknown, so managed code can create
 * instances and lock servers through it.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
        [ComImport]
        [Guid( "00000001-0000-0000-C000-000000000046" )]
        [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
        public interface IClassFactory
        {
            /// <summary>
            /// PreserveSig makes the HRESULT arrive as the int return value instead of being turned
            /// into an exception, so the caller must check it.
            /// </summary>
            [PreserveSig]
            [return: HRESULT]
            int CreateInstance( [MarshalAs( UnmanagedType.IUnknown )] object unkOuter,
                               [MarshalAs( UnmanagedType.LPStruct)] Guid iid,
                               [MarshalAs( UnmanagedType.Interface )] out object obj );

            [PreserveSig]
            [return: HRESULT]
            int LockServer( LongBool fLock );
        }
}
