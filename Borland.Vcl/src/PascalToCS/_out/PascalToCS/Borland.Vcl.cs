/*
 * Declares the managed view of a native dataset engine and the shared types the rest of the
 * library builds on: three imported COM interfaces (IDSBase, IDSCursor, IDSWriter), a provider
 * registration interface, event delegates, and option enums. IDSCursor is bound to an IDSBase
 * through InitCursor, and cursors can be chained to one another through CloneCursor and
 * LinkCursors. Every imported method returns a raw status code that callers must inspect
 * themselves. Each flag-set enum is tied to a single-option enum through TSetElementType, so that
 * a set is stored as OR-ed bits, one per option.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    #region Interfaces

    /// <summary>
    /// ComImport with InterfaceIsIUnknown binds each method to the vtable slot given by its
    /// position after the three IUnknown slots. Methods must therefore stay in exactly this order,
    /// because inserting, removing or sorting them would make calls land on the wrong native
    /// function. PreserveSig passes the native ushort result straight back instead of turning
    /// failures into exceptions.
    /// </summary>
    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9E8D2FA2-591C-11D0-BF52-0020AF32BD64")]
    public interface IDSBase
    {
        [PreserveSig] ushort Create(uint iFields, IntPtr pFldDes, string pszName);
        [PreserveSig] ushort AddField(IntPtr pFldDes);
        [PreserveSig] ushort AppendData(IntPtr Packet, LongBool bEof);
        [PreserveSig] ushort GetOptParameter(uint iNo, uint iFldNo, ref IntPtr ppName, ref uint piType, ref uint piLen, ref IntPtr ppValue);
        [PreserveSig] ushort AddOptParameter(uint iFldNo, IntPtr pszAttr, uint iType, uint iLen, IntPtr pValue);
        [PreserveSig] ushort GetProps(ref DSProps Prop);
        [PreserveSig] ushort GetFieldDescs(IntPtr Fields);
        [PreserveSig] ushort GetIndexDescs(IntPtr p1);
        /// <summary>
        /// The delta comes back as a second COM interface, so the caller gets a separate IDSBase
        /// object whose lifetime follows COM reference counting, not the lifetime of this one.
        /// </summary>
        [PreserveSig] ushort GetDelta(out IDSBase DsDelta);
        [PreserveSig] ushort StreamDS(out IntPtr Packet);
        [PreserveSig] ushort AcceptChanges();
        [PreserveSig] ushort PutBlank(IntPtr pRecBuf, uint iRecNo, uint iFldNo, uint iBlankValue);
        [PreserveSig] ushort CreateIndex(ref DSIDXDesc IdxDesc);
        [PreserveSig] ushort RemoveIndex(IntPtr pszName);
        [PreserveSig] ushort GetErrorString(ushort iErrCode, IntPtr pString);
        /// <summary>
        /// Unlike every other method on this interface, FldCmp returns an int rather than the
        /// ushort status, so its return value cannot be checked the way the others are.
        /// </summary>
        [PreserveSig] int FldCmp(uint iFldType, IntPtr pFld1, IntPtr pFld2, uint iUnits1, uint iUnits2);
        [PreserveSig] ushort GetProp(DSProp eProp, IntPtr piPropValue);
        [PreserveSig] ushort SetProp(DSProp eProp, uint iPropValue);
        /// <summary>
        /// A delegate marshaled as FunctionPtr yields a native pointer that stays valid only while
        /// the delegate object is reachable. The caller must keep a reference for as long as the
        /// engine may call back, or the callback can fail after garbage collection.
        /// </summary>
        [PreserveSig] ushort SetFieldCalculation(uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSCalcField pfCalc);
        [PreserveSig] ushort Reconcile(IntPtr DeltaPacket, IntPtr ErrorPacket, uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
        /// <summary>
        /// Reserved1 to Reserved3 hold vtable slots so that Refresh and every later method keep
        /// their native positions, even though nothing here names a purpose for them.
        /// </summary>
        [PreserveSig] ushort Reserved1(IntPtr Input);
        [PreserveSig] ushort Reserved2(IntPtr Input);
        [PreserveSig] ushort Reserved3(IntPtr Input);
        [PreserveSig] ushort Refresh(IntPtr NewPacket, uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
        [PreserveSig] ushort Reset();
        [PreserveSig] ushort RollBack([SAVEPOINT] int iSavePoint);
        [PreserveSig] ushort GetEmbeddedDS(uint iFieldID, out IDSBase DsDet);
        [PreserveSig] ushort MakeEmbedded(IDSBase DsDet, uint iFieldsLink, IntPtr piFieldsM, IntPtr piFieldsD, string pMasterFieldName, string pDetailFieldName);
        [PreserveSig] ushort RefreshRecords(IntPtr NewDataPacket, uint iRecNo, uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile pfReconcile);
        [PreserveSig] ushort ReleaseBlobs(uint iBlobId);
        /// <summary>
        /// DataSet is passed by ref, so the native side sees the interface given in and can replace
        /// it with another one on return.
        /// </summary>
        [PreserveSig] ushort Clone(uint iPType, LongBool bRecurse, LongBool bCloneOptParams, ref IDSBase DataSet);
        [PreserveSig] ushort Reconcile_MD(IDSBase pDsRec, IntPtr pDeltaPacket, IntPtr pErrorPacket, uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSReconcile_MD pfReconcile_MD);
        [PreserveSig] ushort DropOptParameter(uint iFldNo, IntPtr pName);
    }

    /// <summary>
    /// The same slot-order rule applies as for IDSBase: this interface has its own GUID and its own
    /// vtable, so its methods must stay in declared order.
    /// </summary>
    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9E8D2FA4-591C-11D0-BF52-0020AF32BD64")]
    public interface IDSCursor
    {
        [PreserveSig] ushort InitCursor(IDSBase DataSet);
        [PreserveSig] ushort CloneCursor(IDSCursor Cursor);
        [PreserveSig] ushort GetCursorProps(ref DSProps p1);
        [PreserveSig] ushort GetIndexDescs(LongBool bCurrentOnly, ref DSIDXDesc IdxDesc);
        [PreserveSig] ushort GetFieldDescs(IntPtr p1);
        [PreserveSig] ushort GetCurrentRecord(IntPtr pRecBuf);
        /// <summary>
        /// piRecs is passed by reference, so the native side can read the count set before the call
        /// and overwrite it with a different count on return.
        /// </summary>
        [PreserveSig] ushort GetRecordBlock(ref uint piRecs, IntPtr pRecBuf);
        [PreserveSig] ushort GetCurrentBookMark(IntPtr pBookMark);
        [PreserveSig] ushort GetSequenceNumber(ref uint iSeq);
        [PreserveSig] ushort GetRecordAttribute([DSAttr] ref byte Attr);
        [PreserveSig] ushort GetRecordCount(ref int iRecs);
        [PreserveSig] ushort MoveToBOF();
        [PreserveSig] ushort MoveToEOF();
        [PreserveSig] ushort MoveRelative(int i);
        [PreserveSig] ushort MoveToSeqNo(uint i);
        [PreserveSig] ushort MoveToBookMark(IntPtr pBookMark);
        [PreserveSig] ushort MoveToKey(DBSearchCond SearchCond, uint iFields, uint iPartLen, IntPtr pRecBuf);
        [PreserveSig] ushort CompareBookMarks(IntPtr pBookMark1, IntPtr pBookMark2, ref int iCmp);
        [PreserveSig] ushort ExtractKey(IntPtr pRecBuf, IntPtr pKeyBuf);
        [PreserveSig] ushort GetRecordForKey(uint iFields, uint iPartLen, IntPtr pKey, IntPtr pRecBuf);
        [PreserveSig] ushort GetField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf, ref int bBlank);
        [PreserveSig] ushort PutField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf);
        [PreserveSig] ushort GetBlobLen(IntPtr pRecBuf, uint iFieldNo, ref uint iLength);
        [PreserveSig] ushort GetBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, ref uint iLength);
        [PreserveSig] ushort PutBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, uint iLength);
        [PreserveSig] ushort InitRecord(IntPtr pRecBuf);
        [PreserveSig] ushort DeleteRecord();
        [PreserveSig] ushort ModifyRecord(IntPtr pRecBuf);
        [PreserveSig] ushort InsertRecord(IntPtr pRecBuf);
        [PreserveSig] ushort UndoLastChange(LongBool bFollowChange);
        [PreserveSig] ushort AddFilter(IntPtr pcanExpr, uint iLen, ref IntPtr hFilter);
        [PreserveSig] ushort DropFilter(IntPtr hFilter);
        [PreserveSig] ushort SetRange(uint iFields, IntPtr pKey1, LongBool bKey1Incl, IntPtr pKey2, LongBool bKey2Incl);
        [PreserveSig] ushort DropRange();
        [PreserveSig] ushort SortOnFields(uint iFields, IntPtr piFields, IntPtr pDescending, IntPtr pCaseInsensitive);
        [PreserveSig] ushort UseIndexOrder(IntPtr pszName);
        /// <summary>
        /// Both the notify and filter callbacks are marshaled as function pointers. The same
        /// keep-alive rule as for SetFieldCalculation applies to pfCallBack and pfFilter.
        /// </summary>
        [PreserveSig] ushort SetNotifyCallBack(uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfCHANGECallBack pfCallBack);
        [PreserveSig] ushort AddFilterCallBack(uint iClientData, [MarshalAs(UnmanagedType.FunctionPtr)] pfDSFilter pfFilter, ref IntPtr hFilter);
        [PreserveSig] ushort VerifyField(uint iFieldNo, IntPtr pFldBuf);
        [PreserveSig] ushort GetProp(CURProp eProp, IntPtr piPropValue);
        [PreserveSig] ushort RevertRecord();
        [PreserveSig] ushort LocateWithFilter(IntPtr pCanExpr, uint iLen);
        /// <summary>
        /// hAgg comes back through ref and is then handed by value to DropAggregate,
        /// GetAggregateValue and GetAggregateDesc, which all take a parameter of the same form.
        /// </summary>
        [PreserveSig] ushort AddAggregate(uint iFlds, uint iCanLen, IntPtr pCanExpr, [hDSAggregate] ref int hAgg);
        [PreserveSig] ushort DropAggregate([hDSAggregate] int hAgg);
        [PreserveSig] ushort GetAggregateValue([hDSAggregate] int hAgg, IntPtr pValue, ref LongBool bBlank);
        [PreserveSig] ushort GetAggregateDesc([hDSAggregate] int hAgg, ref DSFLDDesc Desc);
        [PreserveSig] ushort MoveToNextSubGroup(uint iFields);
        [PreserveSig] ushort GetSubGroupState(uint iFields, ref GROUPSTATE iSubGroupState);
        /// <summary>
        /// The detail cursor is passed as a COM interface alongside the master and detail field
        /// arrays, whose length is given by iFieldsM.
        /// </summary>
        [PreserveSig] ushort LinkCursors(uint iFieldsM, IntPtr piFieldsM, IntPtr piFieldsD, IDSCursor hCurDet);
        [PreserveSig] ushort ResyncWithMaster();
        [PreserveSig] ushort SetProp(CURProp eProp, uint iPropValue);
        [PreserveSig] ushort GetRecordNumber(ref uint iRecNo);
        /// <summary>
        /// Packet is a raw IntPtr, so the marshaler neither converts nor frees what it points to;
        /// whoever receives it handles it directly.
        /// </summary>
        [PreserveSig] ushort GetRowRequestPacket(LongBool bKeysOnly, LongBool bFetchAllBlobs, LongBool bFetchAllDetails, LongBool bInclMetaData, out IntPtr Packet);
        [PreserveSig] ushort RefreshRecord(IntPtr Packet);
    }

    /// <summary>
    /// This interface carries a Guid but neither ComImport nor InterfaceType, so it is an ordinary
    /// managed interface and its methods take managed TCustomProvider objects.
    /// </summary>
    [Guid("EEE9FFD4-752F-11D4-80DD-00C04F6BB88C")]
    public interface IProviderContainer
    {
        void RegisterProvider(TCustomProvider Prov);
        void UnRegisterProvider(TCustomProvider Prov);
    }

    /// <summary>
    /// The slot-order and PreserveSig rules of the other imported interfaces hold here as well.
    /// GetXMLMode is the one method returning uint instead of a ushort status code.
    /// </summary>
    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9E8D2FA6-591C-11D0-BF52-0020AF32BD64")]
    public interface IDSWriter
    {
        [PreserveSig] ushort Init_Sequential(uint Version, ushort Columns);
        [PreserveSig] ushort Init(uint Version, ushort Columns, ref TDSDataPacketFldDesc FieldDesc);
        [PreserveSig] ushort AddAttribute(TPcktAttrArea AttrArea, IntPtr Attr, uint AttrType, uint Len, IntPtr Value);
        [PreserveSig] ushort GetDataPacket(ref IntPtr SA);
        [PreserveSig] ushort GetSize(ref uint DataPacketSize);
        [PreserveSig] ushort PutField(TPcktFldStatus FldStatus, uint Len, IntPtr Src);
        [PreserveSig] ushort AddColumnDesc(ref TDSDataPacketFldDesc FldDes);
        [PreserveSig] ushort Reset();
        [PreserveSig] ushort GetColumnCount(ref uint Count);
        [PreserveSig] ushort GetColumnDescs(IntPtr FieldDes);
        [PreserveSig] ushort GetErrorString(ushort iErrCode, IntPtr pString);
        [PreserveSig] ushort EndOfNestedRows();
        [PreserveSig] ushort SetXMLMode(int iMode);
        [PreserveSig] uint GetXMLMode();
    }

    #endregion

    #region Types

    public delegate void TAfterUpdateRecordEvent(object Sender, TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind);
    public delegate void TAggUpdateEvent(TAggregate Agg);
    public delegate void TBeforeCommitEvent(object Sender, TCustomClientDataSet DeltaDS, int ErrorCount, int MaxErrors, [OleVariant] object ResultVar);
    /// <summary>
    /// Applied is passed by ref, so whatever value the handler assigns flows back to the code that
    /// raised the event.
    /// </summary>
    public delegate void TBeforeUpdateRecordEvent(object Sender, TDataSet SourceDS, TCustomClientDataSet DeltaDS, TUpdateKind UpdateKind, ref bool Applied);

    /// <summary>
    /// Byte-backed enums number their members from 0 in declaration order: csStateClosed is 0 and
    /// csStateDisconnecting is 5, and default(TConnectionState) is csStateClosed.
    /// </summary>
    public enum TConnectionState : byte { csStateClosed, csStateOpen, csStateConnecting, csStateExecuting, csStateFetching, csStateDisconnecting }

    public enum TConstraintType : byte { ctField, ctRecord, ctDefault }

    public enum TDataPacketFormat : byte { dfBinary, dfXML, dfXMLUTF8 }

    [return: OleVariant]
    public delegate object TDataRequestEvent(object Sender, [OleVariant] object Input);

    /// <summary>
    /// Each ordinal here maps to bit 1 &lt;&lt; ordinal in TDataSetOptions. For example,
    /// doDisableEdits has ordinal 2, which gives flag value 4, so reordering these members breaks
    /// that pairing.
    /// </summary>
    public enum TDataSetOption : byte { doDisableInserts, doDisableDeletes, doDisableEdits, doNoResetCall }

    /// <summary>
    /// The flag values are distinct powers of two, so options combine with bitwise OR. For example,
    /// doDisableInserts | doDisableEdits is 1 + 4 = 5.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TDataSetOption))]
    [Flags]
    public enum TDataSetOptions : byte
    {
        doDisableInserts = 1,
        doDisableDeletes = 2,
        doDisableEdits = 4,
        doNoResetCall = 8
    }

    public delegate IClassFactory TDllGetClassObject(Guid CLSID, Guid IID);

    /// <summary>
    /// foDetails has ordinal 2, which matches flag 4 in TFetchOptions below.
    /// </summary>
    public enum TFetchOption : byte { foRecord, foBlobs, foDetails }

    [Serializable]
    [TSetElementType(typeof(TFetchOption))]
    [Flags]
    public enum TFetchOptions : byte
    {
        foRecord = 1,
        foBlobs = 2,
        foDetails = 4
    }

    public delegate void TGetDSProps(object Sender, TDataSet DataSet, [OleVariant] out object Properties);
    public delegate void TGetParamsEvent(TDataSet DataSet, TList Params);

    /// <summary>
    /// grXMLUTF8 has ordinal 3, which matches flag 8 in TGetRecordOptions.
    /// </summary>
    public enum TGetRecordOption : byte { grMetaData, grReset, grXML, grXMLUTF8 }

    /// <summary>
    /// Options combine by OR. For example, grMetaData | grXML is 1 + 4 = 5, and testing (value
    /// &amp; grXML) != 0 picks out the XML bit.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TGetRecordOption))]
    [Flags]
    public enum TGetRecordOptions : byte
    {
        grMetaData = 1,
        grReset = 2,
        grXML = 4,
        grXMLUTF8 = 8
    }

    public delegate void TGetStrProc(string S);
    public delegate void TGetTableNameEvent(object Sender, TDataSet DataSet, ref string TableName);
    public delegate void TGetUsernameEvent(object Sender, ref string Username);

    /// <summary>
    /// Each position indicator has its own bit, so a value can carry several at once. For example,
    /// gbFirst | gbLast is 5.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TGroupPosInd))]
    [Flags]
    public enum TGroupPosInds : byte
    {
        gbFirst = 1,
        gbMiddle = 2,
        gbLast = 4
    }

    /// <summary>
    /// The largest flag, ptResult = 16, uses bit 4, leaving three more bits free in the byte before
    /// the underlying type would have to widen.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TParamType))]
    [Flags]
    public enum TParamTypes : byte
    {
        ptUnknown = 1,
        ptInput = 2,
        ptOutput = 4,
        ptInputOutput = 8,
        ptResult = 16
    }

    public delegate void TParseInsertSqlEvent(ref TStrings FieldNames, string SQL, ref bool BindAllFields, ref string TableName);
    public delegate void TParseSqlEvent(ref TStrings FieldNames, string SQL, ref string TableName);

    /// <summary>
    /// This enum and TPcktFldStatus are passed by value into IDSWriter.AddAttribute and PutField,
    /// so their uint underlying type sets the width of the marshaled argument and must not change.
    /// </summary>
    public enum TPcktAttrArea : uint { fldAttrArea, pcktAttrArea }

    public enum TPcktFldStatus : uint { fldIsChanged, fldIsNull, fldIsUnChanged }

    public delegate void TProviderDataEvent(object Sender, TCustomClientDataSet DataSet);

    /// <summary>
    /// Sixteen options, with ordinals 0 to 15, each pairing with the flag 1 &lt;&lt; ordinal in
    /// TProviderOptions.
    /// </summary>
    public enum TProviderOption : byte
    {
        poFetchBlobsOnDemand, poFetchDetailsOnDemand, poIncFieldProps, poCascadeDeletes, poCascadeUpdates, poReadOnly,
        poAllowMultiRecordUpdates, poDisableInserts, poDisableEdits, poDisableDeletes, poNoReset, poAutoRefresh,
        poPropogateChanges, poAllowCommandText, poRetainServerOrder, poUseQuoteChar
    }

    /// <summary>
    /// The enum is backed by ushort because sixteen flags fill all 16 bits: poUseQuoteChar, with
    /// ordinal 15, is 1 &lt;&lt; 15 = 32768. A seventeenth option would not fit without widening
    /// the type.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TProviderOption))]
    [Flags]
    public enum TProviderOptions : ushort
    {
        poFetchBlobsOnDemand = 1,
        poFetchDetailsOnDemand = 2,
        poIncFieldProps = 4,
        poCascadeDeletes = 8,
        poCascadeUpdates = 16,
        poReadOnly = 32,
        poAllowMultiRecordUpdates = 64,
        poDisableInserts = 128,
        poDisableEdits = 256,
        poDisableDeletes = 512,
        poNoReset = 1024,
        poAutoRefresh = 2048,
        poPropogateChanges = 4096,
        poAllowCommandText = 8192,
        poRetainServerOrder = 16384,
        poUseQuoteChar = 32768
    }

    /// <summary>
    /// raSkip is 0 and so is the default value. Handlers report their choice by assigning to the
    /// ref Action parameter of TReconcileErrorEvent.
    /// </summary>
    public enum TReconcileAction : byte { raSkip, raAbort, raMerge, raCorrect, raCancel, raRefresh }
    public delegate void TReconcileErrorEvent(TCustomClientDataSet DataSet, EReconcileError E, TUpdateKind UpdateKind, ref TReconcileAction Action);
    public delegate void TRemoteEvent(object Sender, [OleVariant] ref object OwnerData);
    public delegate void TResolverErrorEvent(object Sender, TCustomClientDataSet DataSet, EUpdateError E, TUpdateKind UpdateKind, ref TResolverResponse Response);

    /// <summary>
    /// rrSkip is 0 and so is the default. TResolverErrorEvent passes Response by ref so the
    /// handler's choice reaches the caller.
    /// </summary>
    public enum TResolverResponse : byte { rrSkip, rrAbort, rrMerge, rrApply, rrIgnore }

    public delegate CBRType TSQLCallbackEvent(int CallType, IntPtr CBInfo);

    /// <summary>
    /// Values count from 0 in declaration order, ending with eCommDecimalSeparator at 18. Inserting
    /// a member anywhere other than the end shifts every value after it.
    /// </summary>
    public enum TSQLCommandOption : uint
    {
        eCommRowsetSize, eCommBlobSize, eCommBlockRead, eCommBlockWrite, eCommParamCount, eCommNativeHandle, eCommCursorName, eCommStoredProc,
        eCommSQLDialect, eCommTransactionID, eCommPackageName, eCommTrimChar, eCommQualifiedName, eCommCatalogName, eCommSchemaName, eCommObjectName,
        eCommQuotedObjectName, eCommPrepareSQL, eCommDecimalSeparator
    }

    public enum TSQLCommandType : byte { ctQuery, ctTable, ctStoredProc }

    public delegate void TSQLConnectionLoginEvent(TSQLConnection Database, TStrings LoginParams);

    #endregion
}
