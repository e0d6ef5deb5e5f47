/*
 * Exposes the native DbxIntf.dll driver interface to managed code as static P/Invoke methods, one
 * per native entry point, all using stdcall with ANSI string marshalling and each returning a
 * ushort status for the caller to check. Native objects never cross into managed memory; they
 * travel as IntPtr handles. GetSQLDriver yields a driver handle, the driver yields a connection,
 * and a connection yields command and metadata handles, which in turn yield cursors. Each handle
 * kind has its own release entry point. The static constructor makes sure the System and Windows
 * units are initialized before this one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units
{
    /// <summary>
    /// Sealed and holding only static members, so the class serves purely as a namespace for the
    /// imports and the unit initializer.
    /// </summary>
    public sealed class DBXpress
    {
    /// <summary>
    /// Gets a driver through the module handle DriverLib and the entry function named by
    /// DriverFunc, with VendorLib and SResourceFile passed as ANSI strings. Because pDriver is ref
    /// rather than out, its incoming value is marshalled in as well. On return it holds the handle
    /// that the ISQLDriver_* methods take as Handle.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="GetSQLDriver", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi)]
      public extern static ushort
          GetSQLDriver([HMODULE] int DriverLib, string DriverFunc, string VendorLib, string SResourceFile, ref IntPtr pDriver);

    /// <summary>
    /// Turns a driver handle into a connection handle, written through pConn. That handle is what
    /// every ISQLConnection_* method below takes, and it has its own release entry point separate
    /// from the driver's.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLDriver_getSQLConnection", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLDriver_getSQLConnection(IntPtr Handle, ref IntPtr pConn);

    /// <summary>
    /// The option value always crosses as a 32-bit int, so the caller must encode any setting into
    /// that int.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLDriver_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLDriver_SetOption(IntPtr Handle, TSQLDriverOption eDOption, int PropValue);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLDriver_release", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLDriver_release(IntPtr Handle);

    /// <summary>
    /// ServerName, UserName and Password are converted to null-terminated ANSI copies for the call,
    /// so characters the system code page cannot represent do not arrive unchanged.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_connect", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_connect(IntPtr Handle, string ServerName, string UserName, string Password);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_disconnect", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_disconnect(IntPtr Handle);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_release", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_release(IntPtr Handle);

    /// <summary>
    /// The out parameter means no incoming value is marshalled. The native side writes the new
    /// command handle used by the ISQLCommand_* methods.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_getSQLCommand", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_getSQLCommand(IntPtr Handle, out IntPtr pComm);

    /// <summary>
    /// Like getSQLCommand, but the handle written to pMetaData is for the ISQLMetaData_* methods.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_getSQLMetaData", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_getSQLMetaData(IntPtr Handle, out IntPtr pMetaData);

    /// <summary>
    /// This overload and the next two bind to the same native entry point, and C# picks one by the
    /// type of the third argument. For example, passing 5 selects this int version, which sends a
    /// plain 32-bit value.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, int lValue);


      /// <summary>
      /// The TSQLCallbackEvent delegate is marshalled as a native function pointer. The marshaller
      /// does not keep the delegate alive after the call returns, so the caller must hold a
      /// reference to it for as long as native code may invoke it.
      /// </summary>
      [DllImport("DbxIntf.dll", EntryPoint = "ISQLConnection_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, TSQLCallbackEvent lValue);

      /// <summary>
      /// Sends a pointer to a temporary null-terminated ANSI copy of lValue. That copy only exists
      /// for the duration of the call.
      /// </summary>
      [DllImport("DbxIntf.dll", EntryPoint = "ISQLConnection_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, [MarshalAs(UnmanagedType.LPStr)] string lValue); 

    /// <summary>
    /// Writes the option value into caller-allocated unmanaged memory at PropValue. MaxLength tells
    /// the native side the buffer size, and Length comes back through the out parameter.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_GetOption(IntPtr Handle, TSQLConnectionOption eDOption, IntPtr PropValue, Int16 MaxLength, out Int16 Length);

      /// <summary>
      /// Same entry point as the IntPtr form. The ref UInt32 lets a numeric option land directly in
      /// a managed variable, with no separate unmanaged buffer.
      /// </summary>
      [DllImport("DbxIntf.dll", EntryPoint = "ISQLConnection_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_GetOption(IntPtr Handle, TSQLConnectionOption eDOption, ref UInt32 PropValue, Int16 MaxLength, out Int16 Length); 

    /// <summary>
    /// TranID is a raw pointer passed straight through, so whatever it addresses must sit in
    /// unmanaged or pinned memory during the call. Commit and rollback below take the same kind of
    /// pointer.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_beginTransaction", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_beginTransaction(IntPtr Handle, IntPtr TranID);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_commit", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_commit(IntPtr Handle, IntPtr TranID);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_rollback", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_rollback(IntPtr Handle, IntPtr TranID);

    /// <summary>
    /// The StringBuilder is marshalled as a buffer sized by its capacity. Call getErrorMessageLen
    /// first and create the StringBuilder with at least that capacity. For example, if ErrorLen
    /// comes back as 40, a StringBuilder built with capacity 40 or more is needed to receive the
    /// whole text.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_getErrorMessage", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_getErrorMessage(IntPtr Handle, StringBuilder Error);

    /// <summary>
    /// Supplies the length used to size the StringBuilder for getErrorMessage above.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLConnection_getErrorMessageLen", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLConnection_getErrorMessageLen(IntPtr Handle, out Int16 ErrorLen);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_SetOption(IntPtr Handle, TSQLCommandOption eSqlCommandOption, int ulValue);

    /// <summary>
    /// The explicit U2 markers keep the four ushort arguments at 16 bits on the native side.
    /// pBuffer points to caller-owned unmanaged memory holding the value, with Length describing
    /// it. Precision, scale and the type codes travel alongside, so the native side receives both
    /// the data and how to read it.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_setParameter", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_setParameter(IntPtr Handle, [MarshalAs(UnmanagedType.U2)] ushort ulParameter, [MarshalAs(UnmanagedType.U2)] ushort ulChildPos,
                                   TSTMTParamType eParamType, [MarshalAs(UnmanagedType.U2)] ushort uLogType, [MarshalAs(UnmanagedType.U2)] ushort uSubType,
                                   int iPrecision, int iScale, uint Length, IntPtr pBuffer, int lInd);

    /// <summary>
    /// Reads a parameter value into the caller's unmanaged buffer at Value, whose size is given by
    /// Length. Unlike the cursor getters, the blank flag here is a ref Int32 rather than a
    /// LongBool.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_getParameter", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_getParameter(IntPtr Handle, ushort ParameterNumber, ushort ulChildPos, IntPtr Value,
                                   Int32 Length, ref Int32 IsBlank);

    /// <summary>
    /// The SQL text becomes a temporary ANSI copy. ParamCount is a ushort, which caps the declared
    /// parameter count at 65535.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_prepare", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_prepare(IntPtr Handle, string SQL, ushort ParamCount);

    /// <summary>
    /// On return, Cursor holds the handle that the ISQLCursor_* methods take. Because it is ref,
    /// the variable's prior value is also marshalled in.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_execute", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_execute(IntPtr Handle, ref IntPtr Cursor);

    /// <summary>
    /// Takes the SQL text directly, without a separate prepare call, and returns a cursor handle
    /// the same way as execute.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_executeImmediate", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_executeImmediate(IntPtr Handle, string SQL, ref IntPtr Cursor);

    /// <summary>
    /// Reuses the same ref Cursor pattern as execute, so the caller's variable is overwritten with
    /// the new handle.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_getNextCursor", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_getNextCursor(IntPtr Handle, ref IntPtr Cursor);

    /// <summary>
    /// The count comes back as an unsigned 32-bit value through a ref, so the caller supplies the
    /// variable.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_getRowsAffected", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_getRowsAffected(IntPtr Handle, ref UInt32 Rows);

    /// <summary>
    /// A separate entry point from ISQLCommand_release below.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_close", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_close(IntPtr Handle);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_release", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_release(IntPtr Handle);

    /// <summary>
    /// Uses the same two-step sizing as the connection error calls: first get the length, then
    /// supply a StringBuilder with at least that capacity.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_getErrorMessage", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_getErrorMessage(IntPtr Handle, StringBuilder Error);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCommand_getErrorMessageLen", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCommand_getErrorMessageLen(IntPtr Handle, out Int16 ErrorLen);

    /// <summary>
    /// Same buffer contract as the connection GetOption: caller-owned memory at PropValue, its size
    /// in MaxLength, and the written length returned in Length.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_GetOption(IntPtr Handle, TSQLCursorOption eOption, IntPtr PropValue, Int16 MaxLength, out Int16 Length);

    /// <summary>
    /// Like the connection and command versions, this needs a StringBuilder sized from
    /// getErrorMessageLen beforehand.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getErrorMessage", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getErrorMessage(IntPtr Handle, StringBuilder Error);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getErrorMessageLen", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getErrorMessageLen(IntPtr Handle, out Int16 ErrorLen);

    /// <summary>
    /// Column numbers passed to the column methods below are ushort as well, matching this count's
    /// type.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnCount(IntPtr Handle, ref ushort pColumns);

    /// <summary>
    /// The name is written into the StringBuilder's buffer, so its capacity must be large enough
    /// for the longest column name expected.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnName", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnName(IntPtr Handle, ushort ColumnNumber, StringBuilder pColumnName);

    /// <summary>
    /// Type and subtype come back as two separate ushort codes through refs, in that order.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnType", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnType(IntPtr Handle, ushort ColumnNumber, ref ushort puType, ref ushort puSubType);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnLength", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnLength(IntPtr Handle, ushort ColumnNumber, ref uint pLength);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnPrecision", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnPrecision(IntPtr Handle, ushort ColumnNumber, ref Int16 piPrecision);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getColumnScale", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getColumnScale(IntPtr Handle, ushort ColumnNumber, ref Int16 piScale);

    /// <summary>
    /// The result arrives as a LongBool through a ref, the same as isReadOnly below and the IsBlank
    /// flags in the getters.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_isNullable", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_isNullable(IntPtr Handle, ushort ColumnNumber, ref LongBool Nullable);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_isReadOnly", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_isReadOnly(IntPtr Handle, ushort ColumnNumber, ref LongBool ReadOnly);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_next", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_next(IntPtr Handle);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_release", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_release(IntPtr Handle);

    /// <summary>
    /// This getter and the ones after it through getBytes share one shape. Value points to
    /// caller-allocated unmanaged memory large enough for the column's type, and IsBlank reports
    /// through a ref whether the column had no value.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getString", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getString(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getShort", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getShort(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getLong", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getLong(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getDouble", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getDouble(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getBcd", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getBcd(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getTimeStamp", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getTimeStamp(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getTime", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getTime(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getDate", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getDate(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getBytes", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getBytes(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

    /// <summary>
    /// Reports the blob length before it is read. That lets a caller allocate the buffer passed to
    /// getBlob, then hand the same size back as its Length.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getBlobSize", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getBlobSize(IntPtr Handle, ushort ColumnNumber, ref uint Length, ref LongBool IsBlank);

    /// <summary>
    /// Length tells the native side how much room Value has, normally the size obtained from
    /// getBlobSize for the same column.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLCursor_getBlob", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLCursor_getBlob(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank, uint Length);

    /// <summary>
    /// Unlike the connection SetOption, the metadata version is declared only with a string value,
    /// sent as a temporary ANSI copy.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_SetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_SetOption(IntPtr Handle, TSQLMetaDataOption eDOption, [MarshalAs(UnmanagedType.LPStr)] string PropValue);

    /// <summary>
    /// Three overloads share this entry point: an unmanaged buffer, a single Char and a LongBool.
    /// C# picks one by the type of the third argument. In every form, MaxLength and Length carry
    /// the size in and out.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, IntPtr PropValue, Int16 MaxLength, out Int16 Length);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, ref Char PropValue, Int16 MaxLength, out Int16 Length);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_GetOption", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, ref LongBool PropValue, Int16 MaxLength, out Int16 Length);

    /// <summary>
    /// Produces a cursor listing objects of the given TSQLObjectType. The cursor is read with the
    /// ISQLCursor_* methods and released with ISQLCursor_release.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getObjectList", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getObjectList(IntPtr Handle, TSQLObjectType eObjType, out IntPtr Cursor);

    /// <summary>
    /// TableName is sent as a temporary ANSI copy. TableType is passed as a raw uint value.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getTables", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getTables(IntPtr Handle, [MarshalAs(UnmanagedType.LPStr)] string TableName, uint TableType, out IntPtr Cursor);

    /// <summary>
    /// The IntPtr overload lets the caller pass an arbitrary pointer, for example IntPtr.Zero, in
    /// place of a marshalled string.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint = "ISQLMetaData_getTables", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getTables(IntPtr Handle, IntPtr TableName, uint TableType, out IntPtr Cursor); 

    /// <summary>
    /// Follows the getTables pattern: a string overload here and an IntPtr overload next.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getProcedures", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getProcedures(IntPtr Handle, [MarshalAs(UnmanagedType.LPStr)] string ProcedureName, uint ProcType, out IntPtr Cursor);

    [DllImport("DbxIntf.dll", EntryPoint = "ISQLMetaData_getProcedures", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getProcedures(IntPtr Handle, IntPtr ProcedureName, uint ProcType, out IntPtr Cursor); 

    /// <summary>
    /// TableName and ColumnName are each sent as a separate temporary ANSI copy, and a cursor comes
    /// back through Cursor.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getColumns", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getColumns(IntPtr Handle, [MarshalAs(UnmanagedType.LPStr)] string TableName, [MarshalAs(UnmanagedType.LPStr)] string ColumnName, uint ColType, out IntPtr Cursor);

    /// <summary>
    /// ProcName has no MarshalAs, but the ANSI CharSet on the import still sends it as an ANSI
    /// string. Only ParamName has an IntPtr alternative, in the next overload.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getProcedureParams", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getProcedureParams(IntPtr Handle, string ProcName, [MarshalAs(UnmanagedType.LPStr)] string ParamName, out IntPtr Cursor); 

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getProcedureParams", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getProcedureParams(IntPtr Handle, string ProcName, IntPtr ParamName, out IntPtr Cursor); 

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getIndices", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getIndices(IntPtr Handle, [MarshalAs(UnmanagedType.LPStr)] string TableName, uint IndexType, out IntPtr Cursor);

    /// <summary>
    /// Part of the same length-then-text pair as the other interfaces' error calls.
    /// </summary>
    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getErrorMessage", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getErrorMessage(IntPtr Handle, StringBuilder Error);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_getErrorMessageLen", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_getErrorMessageLen(IntPtr Handle, out Int16 ErrorLen);

    [DllImport("DbxIntf.dll", EntryPoint="ISQLMetaData_release", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
      public extern static ushort
          ISQLMetaData_release(IntPtr Handle);

      /// <summary>
      /// RunClassConstructor runs a type's static constructor if it has not already run. The two
      /// calls therefore guarantee that the System and Windows units are initialized before
      /// _InitializeUnit. Without them, the order in which type initializers from different units
      /// run would not be guaranteed.
      /// </summary>
      static DBXpress()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            _InitializeUnit();
        }

        public static void _InitializeUnit()
        {
        }

        /// <summary>
        /// Declares one private static field per DBX type, each named like its type. The interface
        /// types ISQLDriver through ISQLMetaData are declared as IntPtr, matching how their handles
        /// travel through the imports above.
        /// </summary>
        private static class TypeReferences
        {
            private static FLDVchk FLDVchk;
            private static FLDRights FLDRights;
            private static FLDDesc FLDDesc;
            private static ObjTypeDesc ObjTypeDesc;
            private static TSQLDriverOption TSQLDriverOption;
            private static TSQLConnectionOption TSQLConnectionOption;
            private static TSQLCommandOption TSQLCommandOption;
            private static TSQLCursorOption TSQLCursorOption;
            private static CBRType CBRType;
            private static TSQLMetaDataOption TSQLMetaDataOption;
            private static TSQLObjectType TSQLObjectType;
            private static TTransIsolationLevel TTransIsolationLevel;
            private static TTransactionDesc TTransactionDesc;
            private static TSTMTParamType TSTMTParamType;
            private static IntPtr ISQLDriver;
            private static IntPtr ISQLConnection;
            private static IntPtr ISQLCommand;
            private static IntPtr ISQLCursor;
            private static IntPtr ISQLMetaData;
            private static TSQLCallbackEvent TSQLCallbackEvent;
        }
    }
}
