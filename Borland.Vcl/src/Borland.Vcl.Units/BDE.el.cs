/*
 * Binds the native database engine in idapi32.dll to managed code through P/Invoke and adds a few
 * managed helpers around it. Each import returns the engine's 16-bit result code. Handles handed
 * out through out parameters (sessions, databases, statements, cursors, filters, transactions) are
 * opaque nint values that later calls take as input. The static constructor clears BDEHandle and
 * hands Finalization to a shutdown routine. DbiInit may load the DLL itself from a registry path
 * before starting the engine, Finalization frees the module only in that case, and ErrCat extracts
 * the high byte of a result code.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
/// <summary>
/// Holds only static members: the imports, the module handle and the helpers. The nested
/// TypeDeclarations class gathers the record, enum, handle and callback types that appear in the
/// signatures.
/// </summary>
public sealed class BDE {

/// <summary>
/// Module handle returned by LoadLibrary in DbiInit. It stays zero when the DLL was already in the
/// process before DbiInit ran, so Finalization then frees nothing.
/// </summary>
internal static int BDEHandle;

/// <summary>
/// Internal form of DbiQExec whose cursor argument is a plain int, so the DbiQExec(hStmt) wrapper
/// can pass zero where a cursor address would go. The public overload with out nint receives the
/// cursor instead.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiQExec", CharSet = CharSet.Ansi)]
internal static extern ushort _DbiQExec(nint hStmt, int phCur);
/// <summary>
/// All imports use CharSet.Ansi, so string arguments are marshalled as single-byte ANSI text.
/// StringBuilder arguments become writable buffers sized by their Capacity, which the caller must
/// set large enough before the call.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiExit", CharSet = CharSet.Ansi)]
public static extern ushort DbiExit();
/// <summary>
/// Takes the environment record by reference. DbiInit wraps this call, first making sure the DLL is
/// loaded and then supplying a fixed version argument.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiInitFn", CharSet = CharSet.Ansi)]
public static extern ushort DbiInitFn(ushort iVer, [In] ref DBIEnv pEnv);
/// <summary>
/// DbiStartSession returns a new session handle, while DbiGetCurrSession and DbiSetCurrSession read
/// and switch the current one. pszName and pNetDir are raw pointers rather than strings, so a
/// caller either marshals the text itself or passes zero.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiStartSession", CharSet = CharSet.Ansi)]
public static extern ushort DbiStartSession(nint pszName, out nint hSes, nint pNetDir);
[DllImport("idapi32.dll", EntryPoint = "DbiGetCurrSession", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetCurrSession(out nint hSes);
[DllImport("idapi32.dll", EntryPoint = "DbiSetCurrSession", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetCurrSession(nint hSes);
[DllImport("idapi32.dll", EntryPoint = "DbiCloseSession", CharSet = CharSet.Ansi)]
public static extern ushort DbiCloseSession(nint hSes);
[DllImport("idapi32.dll", EntryPoint = "DbiGetSesInfo", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetSesInfo(out SESInfo sesInfo);
[DllImport("idapi32.dll", EntryPoint = "DbiSetPrivateDir", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetPrivateDir(string pszDir);
/// <summary>
/// Returns in hDb the database handle that the table, index, transaction, query and directory calls
/// take as their first argument. pszDbType, pOptFldDesc and pOptParams are raw pointers that the
/// caller supplies.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiOpenDatabase", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenDatabase(string pszDbName, nint pszDbType, DBIOpenMode eOpenMode, DBIShareMode eShareMode, string pszPassword, ushort iOptFlds, nint pOptFldDesc, nint pOptParams, out nint hDb);
[DllImport("idapi32.dll", EntryPoint = "DbiSetDirectory", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetDirectory(nint hDb, string pszDir);
/// <summary>
/// The engine writes the directory into pszDir, so its Capacity must cover the longest path that
/// can come back.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetDirectory", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetDirectory(nint hDb, LongBool bDefault, StringBuilder pszDir);
/// <summary>
/// The DbiOpen...List calls return a cursor over descriptive records. Those records can be read
/// with the typed DbiGetNextRecord overloads further down and released with DbiCloseCursor.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiOpenTableList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenTableList(nint hDb, LongBool bExtended, LongBool bSystem, string pszWild, out nint hCur);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenIndexList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenIndexList(nint hDb, string pszTableName, string pszDriverType, out nint hCur);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenFieldList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenFieldList(nint hDb, string pszTableName, string pszDriverType, LongBool bPhyTypes, out nint hCur);
/// <summary>
/// Same entry point as the overload above. Taking pszDriverType as nint lets a caller pass zero or
/// a pre-marshalled pointer instead of a managed string.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiOpenFieldList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenFieldList(nint hDb, string pszTableName, nint pszDriverType, LongBool bPhyTypes, out nint hCur);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenVchkList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenVchkList(nint hDb, string pszTableName, string pszDriverType, out nint hChkCur);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenSPList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenSPList(nint hDb, LongBool bExtended, LongBool bSystem, nint pszQual, out nint hCur);
/// <summary>
/// The handle is passed by reference, so the engine receives the address of the caller's variable
/// and can overwrite it.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiCloseDatabase", CharSet = CharSet.Ansi)]
public static extern ushort DbiCloseDatabase(ref nint hDb);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenDriverList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenDriverList(out nint hCur);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenDatabaseList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenDatabaseList(out nint hCur);
/// <summary>
/// Fills a DBDesc record for the named database directly through the out parameter, without opening
/// a list cursor.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetDatabaseDesc", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetDatabaseDesc(string pszName, out DBDesc pdbDesc);
/// <summary>
/// Opens a cursor on one table. The index is named by pszIndexName and pszIndexTagName or picked by
/// iIndexId. The open, share and translate modes are engine enums listed in TypeDeclarations.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiOpenTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenTable(nint hDb, string pszTableName, string pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId, DBIOpenMode eOpenMode, DBIShareMode eShareMode, XLTMode exltMode, LongBool bUniDirectional, nint pOptParams, out nint hCursor);
/// <summary>
/// DbiOpenNestedTable and DbiOpenRef derive a new cursor from field iFieldNo of an existing cursor
/// and return it through the out parameter.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiOpenNestedTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenNestedTable(nint hCursor, ushort iFieldNo, LongBool bReadOnly, LongBool bUniDirectional, out nint hCursorNested);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenRef", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenRef(nint hCursor, ushort iFieldNo, LongBool bReadOnly, LongBool bUniDirectional, out nint hRefCursor);
/// <summary>
/// Copies the cursor's properties into a CURProps struct through the out parameter.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetCursorProps", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetCursorProps(nint hCursor, out CURProps curProps);
/// <summary>
/// pszObjName is a raw pointer, so the caller marshals the name or passes zero. The object handle
/// comes back through hObj.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetObjFromName", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetObjFromName(DBIOBJType eObjType, nint pszObjName, out nint hObj);
[DllImport("idapi32.dll", EntryPoint = "DbiGetObjFromObj", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetObjFromObj(nint hObj, DBIOBJType eObjType, out nint hObjOut);
/// <summary>
/// All DbiGetProp overloads bind the same entry point and differ only in how the property buffer is
/// marshalled. The int, LongBool, char, ObjAttrDesc and ObjTypeDesc forms receive the value
/// straight into the out argument. The StringBuilder and byte[] forms are buffers whose usable size
/// is passed in iMaxLen, for instance at most 64 for a byte array of 64 elements.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, out int PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, out LongBool PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, StringBuilder PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, [Out] byte[] PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, out char PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, out ObjAttrDesc PropValue, ushort iMaxLen, out ushort iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiGetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetProp(nint hObj, int iProp, out ObjTypeDesc PropValue, ushort iMaxLen, out ushort iLen);
/// <summary>
/// The DbiSetProp overloads share one entry point and pass the new value as an int, an ANSI string
/// or a ServerColDesc record.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiSetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetProp(nint hObj, int iProp, int iPropValue);
[DllImport("idapi32.dll", EntryPoint = "DbiSetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetProp(nint hObj, int iProp, string iPropValue);
[DllImport("idapi32.dll", EntryPoint = "DbiSetProp", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetProp(nint hObj, int iProp, [In] ServerColDesc iPropValue);
/// <summary>
/// pfldDesc is a raw pointer: the caller allocates unmanaged memory large enough for everything the
/// engine writes there and reads the descriptors back from it.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetFieldDescs", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetFieldDescs(nint hCursor, nint pfldDesc);
/// <summary>
/// Returns a second cursor in hCurNew. The read-only and unidirectional flags apply to the new
/// cursor.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiCloneCursor", CharSet = CharSet.Ansi)]
public static extern ushort DbiCloneCursor(nint hCurSrc, LongBool bReadOnly, LongBool bUniDirectional, out nint hCurNew);
/// <summary>
/// Passed by reference like DbiCloseDatabase, so the engine can write to the caller's handle
/// variable.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiCloseCursor", CharSet = CharSet.Ansi)]
public static extern ushort DbiCloseCursor(ref nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenIndex(nint hCursor, string pszIndexName, ushort iIndexId);
[DllImport("idapi32.dll", EntryPoint = "DbiCloseIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiCloseIndex(nint hCursor, string pszIndexName, ushort iIndexId);
/// <summary>
/// hCursor is passed by reference so the engine can store a different cursor handle in the caller's
/// variable when it switches the index.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiSwitchToIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiSwitchToIndex(ref nint hCursor, string pszIndexName, string pszTagName, ushort iIndexId, LongBool bCurrRec);
[DllImport("idapi32.dll", EntryPoint = "DbiGetIndexDesc", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetIndexDesc(nint hCursor, ushort iIndexSeqNo, out IDXDesc idxDesc);
/// <summary>
/// Like DbiGetFieldDescs, idxDesc is caller-allocated unmanaged memory rather than a managed array.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetIndexDescs", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetIndexDescs(nint hCursor, nint idxDesc);
[DllImport("idapi32.dll", EntryPoint = "DbiExtractKey", CharSet = CharSet.Ansi)]
public static extern ushort DbiExtractKey(nint hCursor, nint pRecBuf, nint pKeyBuf);
/// <summary>
/// Each end of the range has its own field count, key length, key buffer and inclusive flag. The
/// key buffers are raw pointers that must stay valid for the call.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiSetRange", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetRange(nint hCursor, LongBool bKeyItself, ushort iFields1, ushort iLen1, nint pKey1, LongBool bKey1Incl, ushort iFields2, ushort iLen2, nint pKey2, LongBool bKey2Incl);
[DllImport("idapi32.dll", EntryPoint = "DbiResetRange", CharSet = CharSet.Ansi)]
public static extern ushort DbiResetRange(nint hCursor);
/// <summary>
/// pKey and pRecBuff are raw buffers owned by the caller. The matching record is written into
/// pRecBuff.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetRecordForKey", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetRecordForKey(nint hCursor, LongBool bDirectKey, ushort iFields, ushort iLen, nint pKey, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiGetVchkDesc", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetVchkDesc(nint hCursor, ushort iValSeqNo, out VCHKDesc pvalDesc);
/// <summary>
/// DbiSetToBegin and DbiSetToEnd move the cursor to its ends. DbiSetToCursor moves hDest to the
/// position of hSrc.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiSetToBegin", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToBegin(nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiSetToEnd", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToEnd(nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiSetToCursor", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToCursor(nint hDest, nint hSrc);
/// <summary>
/// Bookmarks travel as raw buffers the caller allocates. DbiCompareBookMarks writes its comparison
/// into CmpBkmkResult, which is passed by reference.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetBookMark", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetBookMark(nint hCur, nint pBookMark);
[DllImport("idapi32.dll", EntryPoint = "DbiCompareBookMarks", CharSet = CharSet.Ansi)]
public static extern ushort DbiCompareBookMarks(nint hCur, nint pBookMark1, nint pBookMark2, ref int CmpBkmkResult);
/// <summary>
/// Ten overloads share this entry point. This form takes raw record and property pointers. The
/// typed forms let the marshaller copy the record into a DBDesc, CFGDesc, TBLBaseDesc, FLDDesc,
/// SPDesc, VCHKDesc or IDXDesc, or into a StringBuilder, so the overload chosen must match the
/// layout of the records of the cursor being read.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
/// <summary>
/// Same call, but the record properties come back as a RECProps struct instead of through a raw
/// pointer.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out DBDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out CFGDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out TBLBaseDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out FLDDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out SPDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, StringBuilder pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out VCHKDesc pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out IDXDesc pRecBuff, nint precProps);
/// <summary>
/// DbiGetPriorRecord and DbiGetRecord follow the same pattern: a raw record buffer plus either a
/// raw property pointer or an out RECProps.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiGetPriorRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetPriorRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetPriorRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetPriorRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
[DllImport("idapi32.dll", EntryPoint = "DbiGetRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
/// <summary>
/// DbiInitRecord prepares a raw record buffer for the cursor. It can then be filled with
/// DbiPutField and passed to DbiInsertRecord, DbiModifyRecord or DbiAppendRecord.
/// </summary>
[DllImport("idapi32.dll", EntryPoint = "DbiInitRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiInitRecord(nint hCursor, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiInsertRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiInsertRecord(nint hCursor, DBILockType eLock, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiModifyRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiModifyRecord(nint hCursor, nint pRecBuf, LongBool bFreeLock);
[DllImport("idapi32.dll", EntryPoint = "DbiDeleteRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeleteRecord(nint hCursor, [Out] byte[] pRecBuf);
[DllImport("idapi32.dll", EntryPoint = "DbiReadBlock", CharSet = CharSet.Ansi)]
public static extern ushort DbiReadBlock(nint hCursor, ref int iRecords, nint pBuf);
[DllImport("idapi32.dll", EntryPoint = "DbiAppendRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiAppendRecord(nint hCursor, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiSetToSeqNo", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToSeqNo(nint hCursor, int iSeqNo);
[DllImport("idapi32.dll", EntryPoint = "DbiGetRecordCount", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetRecordCount(nint hCursor, ref int iRecCount);
[DllImport("idapi32.dll", EntryPoint = "DbiGetExactRecordCount", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetExactRecordCount(nint hCursor, ref int iRecCount);
[DllImport("idapi32.dll", EntryPoint = "DbiSaveChanges", CharSet = CharSet.Ansi)]
public static extern ushort DbiSaveChanges(nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiForceReread", CharSet = CharSet.Ansi)]
public static extern ushort DbiForceReread(nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiForceRecordReread", CharSet = CharSet.Ansi)]
public static extern ushort DbiForceRecordReread(nint hCursor, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiGetField", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetField(nint hCursor, ushort iField, nint pRecBuff, nint pDest, out LongBool bBlank);
[DllImport("idapi32.dll", EntryPoint = "DbiPutField", CharSet = CharSet.Ansi)]
public static extern ushort DbiPutField(nint hCursor, ushort iField, nint pRecBuff, nint pSrc);
[DllImport("idapi32.dll", EntryPoint = "DbiVerifyField", CharSet = CharSet.Ansi)]
public static extern ushort DbiVerifyField(nint hCursor, ushort iField, nint pSrc, out LongBool bBlank);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenBlob", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenBlob(nint hCursor, nint pRecBuf, ushort iField, DBIOpenMode eOpenMode);
[DllImport("idapi32.dll", EntryPoint = "DbiGetBlobSize", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetBlobSize(nint hCursor, nint pRecBuf, ushort iField, out int iSize);
[DllImport("idapi32.dll", EntryPoint = "DbiGetBlob", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetBlob(nint hCursor, nint pRecBuf, ushort iField, int iOffSet, int iLen, [Out] byte[] pDest, out int iRead);
[DllImport("idapi32.dll", EntryPoint = "DbiPutBlob", CharSet = CharSet.Ansi)]
public static extern ushort DbiPutBlob(nint hCursor, nint pRecBuf, ushort iField, int iOffSet, int iLen, [In] byte[] pSrc);
[DllImport("idapi32.dll", EntryPoint = "DbiTruncateBlob", CharSet = CharSet.Ansi)]
public static extern ushort DbiTruncateBlob(nint hCursor, nint pRecBuf, ushort iField, int iLen);
[DllImport("idapi32.dll", EntryPoint = "DbiFreeBlob", CharSet = CharSet.Ansi)]
public static extern ushort DbiFreeBlob(nint hCursor, nint pRecBuf, ushort iField);
[DllImport("idapi32.dll", EntryPoint = "DbiBeginTran", CharSet = CharSet.Ansi)]
public static extern ushort DbiBeginTran(nint hDb, eXILType eXIL, out nint hXact);
[DllImport("idapi32.dll", EntryPoint = "DbiEndTran", CharSet = CharSet.Ansi)]
public static extern ushort DbiEndTran(nint hDb, nint hXact, eXEnd eEnd);
[DllImport("idapi32.dll", EntryPoint = "DbiGetTranInfo", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetTranInfo(nint hDb, nint hXact, out XInfo pxInfo);
[DllImport("idapi32.dll", EntryPoint = "DbiAcqTableLock", CharSet = CharSet.Ansi)]
public static extern ushort DbiAcqTableLock(nint hCursor, DBILockType eLockType);
[DllImport("idapi32.dll", EntryPoint = "DbiRelTableLock", CharSet = CharSet.Ansi)]
public static extern ushort DbiRelTableLock(nint hCursor, LongBool bAll, DBILockType eLockType);
[DllImport("idapi32.dll", EntryPoint = "DbiRelRecordLock", CharSet = CharSet.Ansi)]
public static extern ushort DbiRelRecordLock(nint hCursor, LongBool bAll);
[DllImport("idapi32.dll", EntryPoint = "DbiBatchMove", CharSet = CharSet.Ansi)]
public static extern ushort DbiBatchMove(nint pSrcTblDesc, nint hSrcCur, nint pDstTblDesc, nint hDstCur, eBATMode ebatMode, ushort iFldCount, [In] ushort[] pSrcFldMap, nint pszIndexName, nint pszIndexTagName, ushort iIndexId, string pszKeyviolName, string pszProblemsName, string pszChangedName, out int lProbRecs, out int lKeyvRecs, out int lChangedRecs, LongBool bAbortOnFirstProb, LongBool bAbortOnFirstKeyviol, ref int lRecsToMove, LongBool bTransliterate);
[DllImport("idapi32.dll", EntryPoint = "DbiEmptyTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiEmptyTable(nint hDb, nint hCursor, string pszTableName, string pszDriverType);
[DllImport("idapi32.dll", EntryPoint = "DbiEmptyTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiEmptyTable(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType);
[DllImport("idapi32.dll", EntryPoint = "DbiCreateTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiCreateTable(nint hDb, LongBool bOverWrite, [In] ref CRTblDesc crTblDsc);
[DllImport("idapi32.dll", EntryPoint = "DbiRenameTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiRenameTable(nint hDb, string pszOldName, string pszDriverType, string pszNewName);
[DllImport("idapi32.dll", EntryPoint = "DbiDeleteTable", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeleteTable(nint hDb, string pszTableName, string pszDriverType);
[DllImport("idapi32.dll", EntryPoint = "DbiAddIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddIndex(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType, [In] ref IDXDesc IdxDesc, nint pszKeyviolName);
[DllImport("idapi32.dll", EntryPoint = "DbiAddIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddIndex(nint hDb, nint hCursor, string pszTableName, string pszDriverType, [In] ref IDXDesc IdxDesc, nint pszKeyviolName);
[DllImport("idapi32.dll", EntryPoint = "DbiDeleteIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeleteIndex(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId);
[DllImport("idapi32.dll", EntryPoint = "DbiDeleteIndex", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeleteIndex(nint hDb, nint hCursor, string pszTableName, string pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId);
[DllImport("idapi32.dll", EntryPoint = "DbiGetErrorEntry", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetErrorEntry(ushort uEntry, out int ulNativeError, StringBuilder pszError);
[DllImport("idapi32.dll", EntryPoint = "DbiGetErrorString", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetErrorString(ushort rslt, StringBuilder pszError);
[DllImport("idapi32.dll", EntryPoint = "DbiRegisterCallBack", CharSet = CharSet.Ansi)]
public static extern ushort DbiRegisterCallBack(nint hCursor, CBType ecbType, int iClientData, ushort iCbBufLen, nint CbBuf, pfDBICallBack pfCb);
[DllImport("idapi32.dll", EntryPoint = "DbiGetCallBack", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetCallBack(nint hCursor, CBType ecbType, ref int piClientData, ref ushort piCbBufLen, ref nint ppCbBuf, ref pfDBICallBack pfCb);
[DllImport("idapi32.dll", EntryPoint = "DbiNativeToAnsi", CharSet = CharSet.Ansi)]
public static extern ushort DbiNativeToAnsi(nint LdObj, StringBuilder pAnsiStr, string pNativeStr, int iLen, ref LongBool bDataLoss);
[DllImport("idapi32.dll", EntryPoint = "DbiNativeToAnsi", CharSet = CharSet.Ansi)]
public static extern ushort DbiNativeToAnsi(nint LdObj, [Out] byte[] pAnsiStr, [In] byte[] pNativeStr, int iLen, out LongBool bDataLoss);
[DllImport("idapi32.dll", EntryPoint = "DbiAnsiToNative", CharSet = CharSet.Ansi)]
public static extern ushort DbiAnsiToNative(nint LdObj, StringBuilder pNativeStr, string pAnsiStr, int iLen, ref LongBool bDataLoss);
[DllImport("idapi32.dll", EntryPoint = "DbiAnsiToNative", CharSet = CharSet.Ansi)]
public static extern ushort DbiAnsiToNative(nint LdObj, [Out] byte[] pNativeStr, [In] byte[] pAnsiStr, int iLen, out LongBool bDataLoss);
[DllImport("idapi32.dll", EntryPoint = "DbiAddFilter", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddFilter(nint hCursor, int iClientData, ushort iPriority, LongBool bCanAbort, [In] byte[] pcanExpr, pfGENFilter pfFilter, out nint hFilter);
[DllImport("idapi32.dll", EntryPoint = "DbiDropFilter", CharSet = CharSet.Ansi)]
public static extern ushort DbiDropFilter(nint hCursor, nint hFilter);
[DllImport("idapi32.dll", EntryPoint = "DbiActivateFilter", CharSet = CharSet.Ansi)]
public static extern ushort DbiActivateFilter(nint hCursor, nint hFilter);
[DllImport("idapi32.dll", EntryPoint = "DbiDeactivateFilter", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeactivateFilter(nint hCursor, nint hFilter);
[DllImport("idapi32.dll", EntryPoint = "DbiTranslateRecordStructure", CharSet = CharSet.Ansi)]
public static extern ushort DbiTranslateRecordStructure(nint pszSrcDriverType, ushort iFlds, [In] FLDDesc[] pfldsSrc, string pszDstDriverType, StringBuilder pszLangDriver, nint pfldsDst, LongBool bCreatable);
[DllImport("idapi32.dll", EntryPoint = "DbiGetLdObj", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetLdObj(nint hCursor, out nint pLdObj);
[DllImport("idapi32.dll", EntryPoint = "DbiGetLdName", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetLdName(string pszDriver, string pObjName, StringBuilder pLdName);
[DllImport("idapi32.dll", EntryPoint = "DbiGetLdName", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetLdName(string pszDriver, nint pObjName, StringBuilder pLdName);
[DllImport("idapi32.dll", EntryPoint = "DbiFormFullName", CharSet = CharSet.Ansi)]
public static extern ushort DbiFormFullName(nint hDb, string pszTableName, nint pszDriverType, StringBuilder pszFullName);
[DllImport("idapi32.dll", EntryPoint = "DbiAddPassword", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddPassword(string pszPassword);
[DllImport("idapi32.dll", EntryPoint = "DbiDropPassword", CharSet = CharSet.Ansi)]
public static extern ushort DbiDropPassword(string pszPassword);
[DllImport("idapi32.dll", EntryPoint = "DbiDropPassword", CharSet = CharSet.Ansi)]
public static extern ushort DbiDropPassword(nint pszPassword);
[DllImport("idapi32.dll", EntryPoint = "DbiOpenCfgInfoList", CharSet = CharSet.Ansi)]
public static extern ushort DbiOpenCfgInfoList(nint hCfg, DBIOpenMode eOpenMode, CFGMode eConfigMode, string pszCfgPath, out nint hCur);
[DllImport("idapi32.dll", EntryPoint = "DbiQExecDirect", CharSet = CharSet.Ansi)]
public static extern ushort DbiQExecDirect(nint hDb, DBIQryLang eQryLang, string pszQuery, out nint phCur);
[DllImport("idapi32.dll", EntryPoint = "DbiQAlloc", CharSet = CharSet.Ansi)]
public static extern ushort DbiQAlloc(nint hDb, DBIQryLang eQryLang, out nint hStmt);
[DllImport("idapi32.dll", EntryPoint = "DbiQPrepare", CharSet = CharSet.Ansi)]
public static extern ushort DbiQPrepare(nint hStmt, string pszQuery);
[DllImport("idapi32.dll", EntryPoint = "DbiQExec", CharSet = CharSet.Ansi)]
public static extern ushort DbiQExec(nint hStmt, out nint phCur);
[DllImport("idapi32.dll", EntryPoint = "DbiQFree", CharSet = CharSet.Ansi)]
public static extern ushort DbiQFree([In] ref nint hStmt);
[DllImport("idapi32.dll", EntryPoint = "DbiQSetParams", CharSet = CharSet.Ansi)]
public static extern ushort DbiQSetParams(nint hStmt, ushort uFldDescs, nint paFldDescs, nint pRecBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiGetLdNameFromDb", CharSet = CharSet.Ansi)]
public static extern ushort DbiGetLdNameFromDb(nint hDb, nint DbName, StringBuilder pldName);
[DllImport("idapi32.dll", EntryPoint = "DbiSetToBookMark", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToBookMark(nint hCur, nint pBookMark);
[DllImport("idapi32.dll", EntryPoint = "DbiSetToKey", CharSet = CharSet.Ansi)]
public static extern ushort DbiSetToKey(nint hCursor, DBISearchCond eSearchCond, LongBool bDirectKey, ushort iFields, ushort iLen, nint pBuff);
[DllImport("idapi32.dll", EntryPoint = "DbiAddAlias", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddAlias(nint hCfg, string pszAliasName, string pszDriverType, string pszParams, LongBool bPersist);
[DllImport("idapi32.dll", EntryPoint = "DbiBeginDelayedUpdates", CharSet = CharSet.Ansi)]
public static extern ushort DbiBeginDelayedUpdates(ref nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiEndDelayedUpdates", CharSet = CharSet.Ansi)]
public static extern ushort DbiEndDelayedUpdates(ref nint hCursor);
[DllImport("idapi32.dll", EntryPoint = "DbiApplyDelayedUpdates", CharSet = CharSet.Ansi)]
public static extern ushort DbiApplyDelayedUpdates(nint hCursor, DBIDelayedUpdCmd eUpdCmd);
[DllImport("idapi32.dll", EntryPoint = "DbiAddDriver", CharSet = CharSet.Ansi)]
public static extern ushort DbiAddDriver(nint hCfg, string pszDriverName, string pszParams, LongBool bPersist);
[DllImport("idapi32.dll", EntryPoint = "DbiDeleteDriver", CharSet = CharSet.Ansi)]
public static extern ushort DbiDeleteDriver(nint hCfg, string pszDriverName, LongBool bSave);
[DllImport("idapi32.dll", EntryPoint = "DbiCfgSave", CharSet = CharSet.Ansi)]
public static extern ushort DbiCfgSave(nint hCfg, nint pszNewFile, LongBool bSaveAs16);
[DllImport("idapi32.dll", EntryPoint = "DbiCfgPosition", CharSet = CharSet.Ansi)]
public static extern ushort DbiCfgPosition(nint hCfg, string pszCfgPath);
[DllImport("idapi32.dll", EntryPoint = "DbiCfgModifyRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiCfgModifyRecord(nint hCfg, string pszCfgPath, ushort iFields, nint pfldDesc, nint pRec);
[DllImport("idapi32.dll", EntryPoint = "DbiCfgDropRecord", CharSet = CharSet.Ansi)]
public static extern ushort DbiCfgDropRecord(nint hCfg, string pszCfgPath);
[DllImport("idapi32.dll", EntryPoint = "OsLdLoadBySymbName", CharSet = CharSet.Ansi)]
public static extern ushort OsLdLoadBySymbName(string pSymbName, ref nint pLdObj);
[DllImport("idapi32.dll", EntryPoint = "OsLdUnloadObj", CharSet = CharSet.Ansi)]
public static extern ushort OsLdUnloadObj(ref nint pLdObj);
[DllImport("idapi32.dll", EntryPoint = "DbiSchemaCacheFlush", CharSet = CharSet.Ansi)]
public static extern ushort DbiSchemaCacheFlush(nint hDb, string pszTableName);
[DllImport("idapi32.dll", EntryPoint = "DbiBeginConstraintLayer", CharSet = CharSet.Ansi)]
public static extern ushort DbiBeginConstraintLayer(nint hDb, ref nint hCur, pfDataSourcesCallback pDsCb, int lUserVal);
[DllImport("idapi32.dll", EntryPoint = "DbiEndConstraintLayer", CharSet = CharSet.Ansi)]
public static extern ushort DbiEndConstraintLayer(ref nint hCur);

/// <summary>
/// Runs once before the first use of any BDE member, so BDEHandle is zero and the shutdown handler
/// is in place before DbiInit can run.
/// </summary>
static BDE() {
  BDEHandle = 0;
  // Finalization is wrapped in a _FinalizeHandler and passed to bqb before InitializeUnit runs.
  Borland.Delphi.Units.System.bqb(new _FinalizeHandler(Finalization));
  InitializeUnit();
}

/// <summary>
/// Returns the high byte of a result code, which groups codes that share it.
/// </summary>
public static ushort ErrCat(ushort rslt) {
  // For example 0x2104 shifted right by 8 gives 0x21, that is 33. The low byte is discarded.
  ushort d = (ushort)(rslt >>> 8);
  return d;
}

/// <summary>
/// Runs a prepared statement without asking for a result cursor: zero goes to the native side in
/// place of the cursor address, and only the result code comes back.
/// </summary>
public static ushort DbiQExec(nint hStmt) {
  ushort d = _DbiQExec(hStmt, 0);
  return d;
}

/// <summary>
/// Returns zero without calling into the engine.
/// </summary>
public static ushort DbiDLLExit() {
  ushort d = 0;
  return d;
}

/// <summary>
/// Makes sure the engine DLL is in the process and then starts the engine with the given
/// environment record.
/// </summary>
public static ushort DbiInit([In] DBIEnv pEnv) {
  ushort d;
  TRegistry reg;
  string DriverPath;

  // GetModuleHandle returns zero only when idapi32 is not yet loaded. Only then is the install
  // path read and the library loaded here.
  if (Windows.GetModuleHandle("idapi32") == 0) {
    reg = new TRegistry();
    try {
      // 0x80000002 is the HKEY_LOCAL_MACHINE root. OpenKey with false opens the engine's key
      // without creating it when it is absent.
      reg.RootKey = 0x80000002;
      reg.OpenKey("SOFTWARE\\Borland\\Database Engine\\", false);
      // The PATH value is joined straight to the file name, so it must end with a backslash. A
      // value ending in a backslash gives a full file path, while one without it runs into the
      // file name.
      DriverPath = reg.ReadString("PATH");
    }
    finally {
      // Runs even when reading the key throws, so the registry object is always released.
      reg.Free();
    }
    // Keeping the handle lets Finalization free only a library that this method loaded itself.
    BDEHandle = Windows.LoadLibrary(DriverPath + "idapi32.dll");
  }
  // Passes the fixed version argument 502 and the environment record by reference. The result code
  // is returned unchanged.
  d = DbiInitFn(502, ref pEnv);
  return d;
}

/// <summary>
/// Frees the engine DLL only when DbiInit loaded it. A module loaded elsewhere, with BDEHandle
/// still zero, is left in place.
/// </summary>
public static void Finalization() {
  try {
    if (BDEHandle!= 0)
      Windows.FreeLibrary(BDEHandle);
  }
  finally {
  }
}

/// <summary>
/// Called last by the static constructor. Its body is empty.
/// </summary>
public static void InitializeUnit() {
}

/// <summary>
/// Gathers, as private fields, the handle, record, enum and callback types of the engine API in one
/// place. Apart from the handles, each field is named after its own type.
/// </summary>
private class TypeDeclarations {
  private nint PLocale;
  //---------------------------------------------------------------
  // Define the handles used to communicate in DBI API
  //---------------------------------------------------------------
  private nint _hDBIObj;
  /// <summary>
  /// Handles are nint, so each one is pointer-sized and matches the nint handle parameters of the
  /// imports.
  /// </summary>
  private nint hDBIObj;
  private nint hDBIDb;
  private nint hDBIQry;
  private nint hDBIStmt;
  private nint hDBICur;
  private nint hDBISes;
  private nint hDBIXlt;
  private nint hDBICfg;
  private nint hDBIXact;
  private nint hDBIFilter;
  private nint hDBIDR;
  private nint phDBICur;
  /// <summary>
  /// DBIKEY is a ushort array and DBIVCHK a byte array.
  /// </summary>
  private ushort[] DBIKEY;
  private byte[] DBIVCHK;
  //--------- startup structures ---------
  private DBIEnv DBIEnv;
  private SESInfo SESInfo;
  private FLDVchk FLDVchk;
  private FLDRights FLDRights;
  private FLDDesc FLDDesc;
  private BLOBParamDesc BLOBParamDesc;
  private IDXDesc IDXDesc;
  private LKUPType LKUPType;
  private VCHKDesc VCHKDesc;
  private DBIOBJType DBIOBJType;
  private ObjAttrDesc ObjAttrDesc;
  private ObjTypeDesc ObjTypeDesc;
  private DBIShareMode DBIShareMode;
  private DBIOpenMode DBIOpenMode;
  private DBILockType DBILockType;
  private XLTMode XLTMode;
  private ServerColDesc ServerColDesc;
  /// <summary>
  /// CURProps is the struct DbiGetCursorProps fills. DBIDelayedUpdCmd is the command argument of
  /// DbiApplyDelayedUpdates.
  /// </summary>
  private CURProps CURProps;
  private DBIDelayedUpdCmd DBIDelayedUpdCmd;
  //****************************************************************
  // Following types are added to handle additional DBI records
  //****************************************************************
  private RECProps RECProps;
  /// <summary>
  /// Transaction types: eXILType goes to DbiBeginTran, eXEnd to DbiEndTran and XInfo comes back
  /// from DbiGetTranInfo.
  /// </summary>
  private eXILType eXILType;
  private eXEnd eXEnd;
  private eXState eXState;
  private XInfo XInfo;
  /// <summary>
  /// DBISearchCond is taken by DbiSetToKey, CRTblDesc by DbiCreateTable and eBATMode by
  /// DbiBatchMove.
  /// </summary>
  private DBISearchCond DBISearchCond;
  private CRTblDesc CRTblDesc;
  private eBATMode eBATMode;
  //------------ Callback types -------------
  private CBType CBType;
  /// <summary>
  /// CBType and pfDBICallBack are the callback kind and delegate taken by DbiRegisterCallBack and
  /// DbiGetCallBack.
  /// </summary>
  private CBRType CBRType;
  private pfDBICallBack pfDBICallBack;
  //------- Delayed Update callback --------
  private DelayUpdErrOpType DelayUpdErrOpType;
  private DELAYUPDCbDesc DELAYUPDCbDesc;
  private TCBDBLogin TCBDBLogin;
  //--------- Schema Cache Callback --------
  private CBSCType CBSCType;
  /// <summary>
  /// DBIQryLang is the query language argument of DbiQExecDirect and DbiQAlloc. DBDesc,
  /// TBLBaseDesc, SPDesc and CFGDesc are record types read through DbiGetNextRecord.
  /// </summary>
  private DBIQryLang DBIQryLang;
  private DBDesc DBDesc;
  private TBLBaseDesc TBLBaseDesc;
  private SPDesc SPDesc;
  private CFGMode CFGMode;
  private CFGDesc CFGDesc;
  /// <summary>
  /// pfGENFilter is the delegate type DbiAddFilter takes. The same lifetime rule as for callbacks
  /// applies to it.
  /// </summary>
  private pfGENFilter pfGENFilter;
  private TOSBLObj TOSBLObj;
  //------------ Constraint Layer ----------
  private DataSources DataSources;
  private DsInfoReq DsInfoReq;
  private pfDataSourcesCallback pfDataSourcesCallback;
}

}

} // Borland.Vcl.Units
