/*
 * Declares the value types used across this namespace: plain enumerations, bit-set enumerations
 * and bounded-range enumerations. A bit set is paired with its element enum through
 * TSetElementType. Each set member holds 1 shifted left by the element's ordinal, so beBottom = 3
 * in TBevelEdge becomes 8 in TBevelEdges, and a set of beLeft and beTop is 1 | 2 = 3. Types marked
 * TSubrange hold only MinValue and MaxValue constants, and their attribute repeats the bounds and
 * names the base type. Each set's underlying integer is wide enough for its highest bit: byte up
 * to 128, ushort up to 32768, uint beyond.
 */
using Borland.Vcl;

namespace Borland.Vcl
{
    using System;

    public enum TBatchMode : byte
    {
        batAppend = 0,
        batUpdate = 1,
        batAppendUpdate = 2,
        batDelete = 3,
        batCopy = 4,
    }

    public enum TBevelCut : byte
    {
        bvNone = 0,
        bvLowered = 1,
        bvRaised = 2,
        bvSpace = 3,
    }

    /// <summary>
    /// Ordinals 0 to 3 here are the bit positions used by TBevelEdges. Reordering these members
    /// would move the matching set bits out of step.
    /// </summary>
    public enum TBevelEdge : byte
    {
        beLeft = 0,
        beTop = 1,
        beRight = 2,
        beBottom = 3,
    }

    /// <summary>
    /// Bit set over TBevelEdge. All four edges together is 1 | 2 | 4 | 8 = 15, and the empty set is
    /// 0, which has no named member.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TBevelEdge))]
    [System.Flags]
    public enum TBevelEdges : byte
    {
        beLeft = 1,
        beTop = 2,
        beRight = 4,
        beBottom = 8,
    }

    public enum TBevelKind : byte
    {
        bkNone = 0,
        bkTile = 1,
        bkSoft = 2,
        bkFlat = 3,
    }

    public enum TBevelShape : byte
    {
        bsBox = 0,
        bsFrame = 1,
        bsTopLine = 2,
        bsBottomLine = 3,
        bsLeftLine = 4,
        bsRightLine = 5,
        bsSpacer = 6,
    }

    public enum TBevelStyle : byte
    {
        bsLowered = 0,
        bsRaised = 1,
    }

    /// <summary>
    /// The attribute and the two constants both give the bounds 1 to 2147483647 and must agree. C#
    /// does not check enum casts, so the declaration itself does not stop a variable of this type
    /// from holding 0.
    /// </summary>
    [Borland.Delphi.TUInt32Subrange(1u, 2147483647u, typeof(uint))]
    [Borland.Delphi.TSubrange]
    public enum TBevelWidth : uint
    {
        MinValue = 1u,
        MaxValue = 2147483647u,
    }

    public enum TBiDiMode : byte
    {
        bdLeftToRight = 0,
        bdRightToLeft = 1,
        bdRightToLeftNoAlign = 2,
        bdRightToLeftReadingOnly = 3,
    }

    public enum TBitmapHandleType : byte
    {
        bmDIB = 0,
        bmDDB = 1,
    }

    public enum TBlobStreamMode : byte
    {
        bmRead = 0,
        bmWrite = 1,
        bmReadWrite = 2,
    }

    /// <summary>
    /// Subrange of TFieldType covering ordinals 15 to 31. Each constant has the same name and
    /// number as in TFieldType, so a cast through the byte maps ftMemo = 16 onto TFieldType.ftMemo.
    /// Field types outside 15..31, such as ftString = 1, have no name here.
    /// </summary>
    [Borland.Delphi.TSubrange]
    [Borland.Delphi.TUInt32Subrange(15u, 31u, typeof(TFieldType))]
    public enum TBlobType : byte
    {
        ftBlob = 15,
        ftMemo = 16,
        ftGraphic = 17,
        ftFmtMemo = 18,
        ftParadoxOle = 19,
        ftDBaseOle = 20,
        ftTypedBinary = 21,
        ftCursor = 22,
        ftFixedChar = 23,
        ftWideString = 24,
        ftLargeint = 25,
        ftADT = 26,
        ftArray = 27,
        ftReference = 28,
        ftDataSet = 29,
        ftOraBlob = 30,
        ftOraClob = 31,
    }

    public enum TBookmarkFlag : byte
    {
        bfCurrent = 0,
        bfBOF = 1,
        bfEOF = 2,
        bfInserted = 3,
    }

    public enum TBooleanToStringRule : byte
    {
        bsrAsIs = 0,
        bsrLower = 1,
        bsrUpper = 2,
    }

    public enum TBorderIcon : byte
    {
        biSystemMenu = 0,
        biMinimize = 1,
        biMaximize = 2,
        biHelp = 3,
    }

    /// <summary>
    /// Each bit is 1 &lt;&lt; the TBorderIcon ordinal: biHelp, ordinal 3, becomes 8. System menu
    /// plus minimize is 1 | 2 = 3.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TBorderIcon))]
    [System.Flags]
    public enum TBorderIcons : byte
    {
        biSystemMenu = 1,
        biMinimize = 2,
        biMaximize = 4,
        biHelp = 8,
    }

    /// <summary>
    /// Subrange of TFormBorderStyle limited to its first two ordinals. bsNone = 0 and bsSingle = 1
    /// therefore carry the same numbers in both types, while bsSizeable = 2 and above fall outside
    /// this range.
    /// </summary>
    [Borland.Delphi.TUInt32Subrange(0u, 1u, typeof(TFormBorderStyle))]
    [Borland.Delphi.TSubrange]
    public enum TBorderStyle : byte
    {
        bsNone = 0,
        bsSingle = 1,
    }

    /// <summary>
    /// Unlike TBevelWidth, the lower bound is 0, so a zero width is in range. The upper bound
    /// equals int.MaxValue even though the storage is uint.
    /// </summary>
    [Borland.Delphi.TSubrange]
    [Borland.Delphi.TUInt32Subrange(0u, 2147483647u, typeof(uint))]
    public enum TBorderWidth : uint
    {
        MinValue = 0u,
        MaxValue = 2147483647u,
    }

    public enum TBrushStyle : byte
    {
        bsSolid = 0,
        bsClear = 1,
        bsHorizontal = 2,
        bsVertical = 3,
        bsFDiagonal = 4,
        bsBDiagonal = 5,
        bsCross = 6,
        bsDiagCross = 7,
    }

    public enum TButtonLayout : byte
    {
        blGlyphLeft = 0,
        blGlyphRight = 1,
        blGlyphTop = 2,
        blGlyphBottom = 3,
    }

    /// <summary>
    /// Ten members run up to bit 9 (nbRefresh = 512), which does not fit in a byte, so the set is
    /// stored as ushort. The attribute names TNavigateBtn as the element type.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TNavigateBtn))]
    [System.Flags]
    public enum TButtonSet : ushort
    {
        nbFirst = 1,
        nbPrior = 2,
        nbNext = 4,
        nbLast = 8,
        nbInsert = 16,
        nbDelete = 32,
        nbEdit = 64,
        nbPost = 128,
        nbCancel = 256,
        nbRefresh = 512,
    }

    public enum TButtonState : byte
    {
        bsUp = 0,
        bsDisabled = 1,
        bsDown = 2,
        bsExclusive = 3,
    }

    /// <summary>
    /// Operator codes numbered consecutively from 0 to 37 with no gaps. This is a plain enum, not a
    /// set, so its values are single codes rather than bits to combine with |.
    /// </summary>
    public enum TCANOperator : byte
    {
        coNOTDEFINED = 0,
        coISBLANK = 1,
        coNOTBLANK = 2,
        coEQ = 3,
        coNE = 4,
        coGT = 5,
        coLT = 6,
        coGE = 7,
        coLE = 8,
        coNOT = 9,
        coAND = 10,
        coOR = 11,
        coTUPLE2 = 12,
        coFIELD2 = 13,
        coCONST2 = 14,
        coMINUS = 15,
        coADD = 16,
        coSUB = 17,
        coMUL = 18,
        coDIV = 19,
        coMOD = 20,
        coREM = 21,
        coSUM = 22,
        coCOUNT = 23,
        coMIN = 24,
        coMAX = 25,
        coAVG = 26,
        coCONT = 27,
        coUDF2 = 28,
        coCONTINUE2 = 29,
        coLIKE = 30,
        coIN = 31,
        coLIST2 = 32,
        coUPPER = 33,
        coLOWER = 34,
        coFUNC2 = 35,
        coLISTELEM2 = 36,
        coASSIGN = 37,
    }

    public enum TCachedDataBit : byte
    {
        ciMinValue = 0,
        ciMaxValue = 1,
        ciParams = 2,
    }

    /// <summary>
    /// Bit set over TCachedDataBit. ciParams, ordinal 2, becomes 4, and all three flags together is
    /// 7.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TCachedDataBit))]
    [System.Flags]
    public enum TCachedDataBits : byte
    {
        ciMinValue = 1,
        ciMaxValue = 2,
        ciParams = 4,
    }

    public enum TCanvasOrientation : byte
    {
        coLeftToRight = 0,
        coRightToLeft = 1,
    }

    /// <summary>
    /// The naming is reversed here compared with most pairs in this file. This singular name is the
    /// bit set, and TCanvasStates, which the attribute names, holds the ordinals. csBrushValid is
    /// ordinal 3 there and bit 8 here.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TCanvasStates))]
    [System.Flags]
    public enum TCanvasState : byte
    {
        csHandleValid = 1,
        csFontValid = 2,
        csPenValid = 4,
        csBrushValid = 8,
    }

    /// <summary>
    /// Ordinal enum for the TCanvasState bit set. Its values 0 to 3 are the shift counts behind the
    /// set's bits 1, 2, 4 and 8.
    /// </summary>
    public enum TCanvasStates : byte
    {
        csHandleValid = 0,
        csFontValid = 1,
        csPenValid = 2,
        csBrushValid = 3,
    }

    public enum TCloseAction : byte
    {
        caNone = 0,
        caHide = 1,
        caFree = 2,
        caMinimize = 3,
    }

    public enum TCollectionNotification : byte
    {
        cnAdded = 0,
        cnExtracting = 1,
        cnDeleting = 2,
    }

    public enum TColumnButtonStyle : byte
    {
        cbsAuto = 0,
        cbsEllipsis = 1,
        cbsNone = 2,
    }

    public enum TColumnValue : byte
    {
        cvColor = 0,
        cvWidth = 1,
        cvFont = 2,
        cvAlignment = 3,
        cvReadOnly = 4,
        cvTitleColor = 5,
        cvTitleCaption = 6,
        cvTitleAlignment = 7,
        cvTitleFont = 8,
        cvImeMode = 9,
        cvImeName = 10,
    }

    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TColumnValue))]
    public enum TColumnValues : ushort
    {
        cvColor = 1,
        cvWidth = 2,
        cvFont = 4,
        cvAlignment = 8,
        cvReadOnly = 16,
        cvTitleColor = 32,
        cvTitleCaption = 64,
        cvTitleAlignment = 128,
        cvTitleFont = 256,
        cvImeMode = 512,
        cvImeName = 1024,
    }

    /// <summary>
    /// Twelve members up to csNotificationSent = 2048 (bit 11) are stored in a ushort. Several
    /// states can be present at once, so testing for one uses a mask, as in (state &amp; csLoading)
    /// != 0.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TComponentStateElement))]
    [System.Flags]
    public enum TComponentState : ushort
    {
        csLoading = 1,
        csReading = 2,
        csWriting = 4,
        csDestroying = 8,
        csDesigning = 16,
        csAncestor = 32,
        csUpdating = 64,
        csFixups = 128,
        csFreeNotification = 256,
        csInline = 512,
        csDesignInstance = 1024,
        csNotificationSent = 2048,
    }

    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TComponentStyleElement))]
    public enum TComponentStyle : byte
    {
        csInheritable = 1,
        csCheckPropAvail = 2,
        csSubComponent = 4,
        csTransient = 8,
    }

    /// <summary>
    /// The same reversed naming as TCanvasState applies: this singular type is the set, and
    /// TConfigModes holds ordinals 0 to 2. A value of cfmVirtual plus cfmSession here is 1 | 4 = 5.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TConfigModes))]
    public enum TConfigMode : byte
    {
        cfmVirtual = 1,
        cfmPersistent = 2,
        cfmSession = 4,
    }

    public enum TConfigModes : byte
    {
        cfmVirtual = 0,
        cfmPersistent = 1,
        cfmSession = 2,
    }

    /// <summary>
    /// Same bounds as TBorderWidth. 0 is allowed as a constraint size, and values above 2147483647
    /// are outside the declared range.
    /// </summary>
    [Borland.Delphi.TUInt32Subrange(0u, 2147483647u, typeof(uint))]
    [Borland.Delphi.TSubrange]
    public enum TConstraintSize : uint
    {
        MinValue = 0u,
        MaxValue = 2147483647u,
    }

    /// <summary>
    /// Eleven bits up to csDocking = 1024 (bit 10) need more than a byte, so the set uses a ushort.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TControlStateElement))]
    public enum TControlState : ushort
    {
        csLButtonDown = 1,
        csClicked = 2,
        csPalette = 4,
        csReadingState = 8,
        csAlignmentNeeded = 16,
        csFocusing = 32,
        csCreating = 64,
        csPaintCopy = 128,
        csCustomPaint = 256,
        csDestroyingHandle = 512,
        csDocking = 1024,
    }

    /// <summary>
    /// Nineteen members end at csParentBackground = 262144 (bit 18). That is past the 16 bits a
    /// ushort holds, so the set is stored as uint.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TControlStyleElement))]
    [System.Flags]
    public enum TControlStyle : uint
    {
        csAcceptsControls = 1u,
        csCaptureMouse = 2u,
        csDesignInteractive = 4u,
        csClickEvents = 8u,
        csFramed = 16u,
        csSetCaption = 32u,
        csOpaque = 64u,
        csDoubleClicks = 128u,
        csFixedWidth = 256u,
        csFixedHeight = 512u,
        csNoDesignVisible = 1024u,
        csReplicatable = 2048u,
        csNoStdEvents = 4096u,
        csDisplayDragImage = 8192u,
        csReflector = 16384u,
        csActionClient = 32768u,
        csMenuEvents = 65536u,
        csNeedsBorderPaint = 131072u,
        csParentBackground = 262144u,
    }

    public enum TCustomDrawStage : byte
    {
        cdPrePaint = 0,
        cdPostPaint = 1,
        cdPreErase = 2,
        cdPostErase = 3,
    }

    /// <summary>
    /// Nine members up to cdsIndeterminate = 256 (bit 8) need a ushort. A selected, focused item is
    /// 1 | 16 = 17.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TCustomDrawStateElement))]
    [System.Flags]
    public enum TCustomDrawState : ushort
    {
        cdsSelected = 1,
        cdsGrayed = 2,
        cdsDisabled = 4,
        cdsChecked = 8,
        cdsFocused = 16,
        cdsDefault = 32,
        cdsHot = 64,
        cdsMarked = 128,
        cdsIndeterminate = 256,
    }

    public enum TCustomDrawTarget : byte
    {
        dtControl = 0,
        dtItem = 1,
        dtSubItem = 2,
    }

    public enum TDBGridColumnsState : byte
    {
        csDefault = 0,
        csCustomized = 1,
    }

    /// <summary>
    /// Ordinals 0 to 12 here are the shift counts for TDBGridOptions. Adding a member anywhere but
    /// the end renumbers every later bit.
    /// </summary>
    public enum TDBGridOption : byte
    {
        dgEditing = 0,
        dgAlwaysShowEditor = 1,
        dgTitles = 2,
        dgIndicator = 3,
        dgColumnResize = 4,
        dgColLines = 5,
        dgRowLines = 6,
        dgTabs = 7,
        dgRowSelect = 8,
        dgAlwaysShowSelection = 9,
        dgConfirmDelete = 10,
        dgCancelOnExit = 11,
        dgMultiSelect = 12,
    }

    /// <summary>
    /// dgMultiSelect, ordinal 12, becomes 1 &lt;&lt; 12 = 4096. Titles plus indicator is 4 | 8 =
    /// 12.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TDBGridOption))]
    [System.Flags]
    public enum TDBGridOptions : ushort
    {
        dgEditing = 1,
        dgAlwaysShowEditor = 2,
        dgTitles = 4,
        dgIndicator = 8,
        dgColumnResize = 16,
        dgColLines = 32,
        dgRowLines = 64,
        dgTabs = 128,
        dgRowSelect = 256,
        dgAlwaysShowSelection = 512,
        dgConfirmDelete = 1024,
        dgCancelOnExit = 2048,
        dgMultiSelect = 4096,
    }

    public enum TDBScreenCursor : byte
    {
        dcrDefault = 0,
        dcrHourGlass = 1,
        dcrSQLWait = 2,
        dcrOther = 3,
    }

    public enum TDataAction : byte
    {
        daFail = 0,
        daAbort = 1,
        daRetry = 2,
    }

    public enum TDataEvent : byte
    {
        deFieldChange = 0,
        deRecordChange = 1,
        deDataSetChange = 2,
        deDataSetScroll = 3,
        deLayoutChange = 4,
        deUpdateRecord = 5,
        deUpdateState = 6,
        deCheckBrowseMode = 7,
        dePropertyChange = 8,
        deFieldListChange = 9,
        deFocusControl = 10,
        deParentScroll = 11,
        deConnectChange = 12,
        deReconcileError = 13,
        deDisabledStateChange = 14,
    }

    /// <summary>
    /// A plain enumeration: a data set is in exactly one of these thirteen states at a time, unlike
    /// the bit sets in this file.
    /// </summary>
    public enum TDataSetState : byte
    {
        dsInactive = 0,
        dsBrowse = 1,
        dsEdit = 2,
        dsInsert = 3,
        dsSetKey = 4,
        dsCalcFields = 5,
        dsFilter = 6,
        dsNewValue = 7,
        dsOldValue = 8,
        dsCurValue = 9,
        dsBlockRead = 10,
        dsInternalCalc = 11,
        dsOpening = 12,
    }

    public enum TDatabaseEvent : byte
    {
        dbOpen = 0,
        dbClose = 1,
        dbAdd = 2,
        dbRemove = 3,
        dbAddAlias = 4,
        dbDeleteAlias = 5,
        dbAddDriver = 6,
        dbDeleteDriver = 7,
    }

    public enum TDefaultMonitor : byte
    {
        dmDesktop = 0,
        dmPrimary = 1,
        dmMainForm = 2,
        dmActiveForm = 3,
    }

    public enum TDockOrientation : byte
    {
        doNoOrient = 0,
        doHorizontal = 1,
        doVertical = 2,
    }

    public enum TDragKind : byte
    {
        dkDrag = 0,
        dkDock = 1,
    }

    public enum TDragMessage : byte
    {
        dmDragEnter = 0,
        dmDragLeave = 1,
        dmDragMove = 2,
        dmDragDrop = 3,
        dmDragCancel = 4,
        dmFindTarget = 5,
    }

    public enum TDragMode : byte
    {
        dmManual = 0,
        dmAutomatic = 1,
    }

    public enum TDragState : byte
    {
        dsDragEnter = 0,
        dsDragLeave = 1,
        dsDragMove = 2,
    }

    public enum TDrawingStyle : byte
    {
        dsFocus = 0,
        dsSelected = 1,
        dsNormal = 2,
        dsTransparent = 3,
    }

    public enum TDuplicates : byte
    {
        dupIgnore = 0,
        dupAccept = 1,
        dupError = 2,
    }

    public enum TEdgeBorder : byte
    {
        ebLeft = 0,
        ebTop = 1,
        ebRight = 2,
        ebBottom = 3,
    }

    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TEdgeBorder))]
    [System.Flags]
    public enum TEdgeBorders : byte
    {
        ebLeft = 1,
        ebTop = 2,
        ebRight = 4,
        ebBottom = 8,
    }

    public enum TEdgeStyle : byte
    {
        esNone = 0,
        esRaised = 1,
        esLowered = 2,
    }

    public enum TEditCharCase : byte
    {
        ecNormal = 0,
        ecUpperCase = 1,
        ecLowerCase = 2,
    }

    public enum TEditStyle : byte
    {
        esSimple = 0,
        esEllipsis = 1,
        esPickList = 2,
    }

    public enum TEllipsisPosition : byte
    {
        epNone = 0,
        epPathEllipsis = 1,
        epEndEllipsis = 2,
        epWordEllipsis = 3,
    }

    public enum TExprNodeKind : byte
    {
        enField = 0,
        enConst = 1,
        enOperator = 2,
        enFunc = 3,
    }

    public enum TExprScopeKind : byte
    {
        skField = 0,
        skAgg = 1,
        skConst = 2,
    }

    public enum TExprToken : byte
    {
        etEnd = 0,
        etSymbol = 1,
        etName = 2,
        etLiteral = 3,
        etLParen = 4,
        etRParen = 5,
        etEQ = 6,
        etNE = 7,
        etGE = 8,
        etLE = 9,
        etGT = 10,
        etLT = 11,
        etADD = 12,
        etSUB = 13,
        etMUL = 14,
        etDIV = 15,
        etComma = 16,
        etLIKE = 17,
        etISNULL = 18,
        etISNOTNULL = 19,
        etIN = 20,
    }

    public enum TFieldAttribute : byte
    {
        faHiddenCol = 0,
        faReadonly = 1,
        faRequired = 2,
        faLink = 3,
        faUnNamed = 4,
        faFixed = 5,
    }

    /// <summary>
    /// Bit set over TFieldAttribute. faFixed, ordinal 5, becomes 32, and read-only plus required is
    /// 2 | 4 = 6.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TFieldAttribute))]
    public enum TFieldAttributes : byte
    {
        faHiddenCol = 1,
        faReadonly = 2,
        faRequired = 4,
        faLink = 8,
        faUnNamed = 16,
        faFixed = 32,
    }

    public enum TFieldKind : byte
    {
        fkData = 0,
        fkCalculated = 1,
        fkLookup = 2,
        fkInternalCalc = 3,
        fkAggregate = 4,
    }

    /// <summary>
    /// fkCalculated | fkLookup gives 2 | 4 = 6. fkAggregate, ordinal 4, becomes 16.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TFieldKind))]
    [System.Flags]
    public enum TFieldKinds : byte
    {
        fkData = 1,
        fkCalculated = 2,
        fkLookup = 4,
        fkInternalCalc = 8,
        fkAggregate = 16,
    }

    /// <summary>
    /// Ordinals 15 to 31 are reused by the TBlobType subrange with identical names. Renumbering any
    /// member here would break the one-to-one casts with that type.
    /// </summary>
    public enum TFieldType : byte
    {
        ftUnknown = 0,
        ftString = 1,
        ftSmallint = 2,
        ftInteger = 3,
        ftWord = 4,
        ftBoolean = 5,
        ftFloat = 6,
        ftCurrency = 7,
        ftBCD = 8,
        ftDate = 9,
        ftTime = 10,
        ftDateTime = 11,
        ftBytes = 12,
        ftVarBytes = 13,
        ftAutoInc = 14,
        ftBlob = 15,
        ftMemo = 16,
        ftGraphic = 17,
        ftFmtMemo = 18,
        ftParadoxOle = 19,
        ftDBaseOle = 20,
        ftTypedBinary = 21,
        ftCursor = 22,
        ftFixedChar = 23,
        ftWideString = 24,
        ftLargeint = 25,
        ftADT = 26,
        ftArray = 27,
        ftReference = 28,
        ftDataSet = 29,
        ftOraBlob = 30,
        ftOraClob = 31,
        ftVariant = 32,
        ftInterface = 33,
        ftIDispatch = 34,
        ftGuid = 35,
        ftTimeStamp = 36,
        ftFMTBcd = 37,
    }

    public enum TFilerFlag : byte
    {
        ffInherited = 0,
        ffChildPos = 1,
        ffInline = 2,
    }

    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TFilerFlag))]
    [System.Flags]
    public enum TFilerFlags : byte
    {
        ffInherited = 1,
        ffChildPos = 2,
        ffInline = 4,
    }

    public enum TFillStyle : byte
    {
        fsSurface = 0,
        fsBorder = 1,
    }

    public enum TFilterOption : byte
    {
        foCaseInsensitive = 0,
        foNoPartialCompare = 1,
    }

    /// <summary>
    /// Both filter options together is 1 | 2 = 3, and 0 means neither option is set.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TFilterOption))]
    [System.Flags]
    public enum TFilterOptions : byte
    {
        foCaseInsensitive = 1,
        foNoPartialCompare = 2,
    }

    public enum TFinalizeNotifyKind : byte
    {
        fnBeforeFinalizeList = 0,
        fnAfterFinalizeList = 1,
    }

    public enum TFindItemKind : byte
    {
        fkCommand = 0,
        fkHandle = 1,
        fkShortCut = 2,
    }

    public enum TFloatFormat : byte
    {
        ffGeneral = 0,
        ffExponent = 1,
        ffFixed = 2,
        ffNumber = 3,
        ffCurrency = 4,
    }

    public enum TFloatType : byte
    {
        ftSingle = 0,
        ftDouble = 1,
        ftExtended = 2,
        ftComp = 3,
        ftCurr = 4,
    }

    public enum TFontPitch : byte
    {
        fpDefault = 0,
        fpVariable = 1,
        fpFixed = 2,
    }

    public enum TFontStyle : byte
    {
        fsBold = 0,
        fsItalic = 1,
        fsUnderline = 2,
        fsStrikeOut = 3,
    }

    /// <summary>
    /// Bold plus italic is 1 | 2 = 3. All four styles give 15, which still fits the byte.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TFontStyle))]
    [System.Flags]
    public enum TFontStyles : byte
    {
        fsBold = 1,
        fsItalic = 2,
        fsUnderline = 4,
        fsStrikeOut = 8,
    }

    public enum TFormBorderStyle : byte
    {
        bsNone = 0,
        bsSingle = 1,
        bsSizeable = 2,
        bsDialog = 3,
        bsToolWindow = 4,
        bsSizeToolWin = 5,
    }

    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TFormStateElement))]
    public enum TFormState : byte
    {
        fsCreating = 1,
        fsVisible = 2,
        fsShowing = 4,
        fsModal = 8,
        fsCreatedMDIChild = 16,
        fsActivated = 32,
    }

    public enum TFormStyle : byte
    {
        fsNormal = 0,
        fsMDIChild = 1,
        fsMDIForm = 2,
        fsStayOnTop = 3,
    }

    public enum TFormatSection : byte
    {
        sectionPositive = 0,
        sectionNegative = 1,
        sectionZero = 2,
    }

    public enum TGetMode : byte
    {
        gmCurrent = 0,
        gmNext = 1,
        gmPrior = 2,
    }

    public enum TGetResult : byte
    {
        grOK = 0,
        grBOF = 1,
        grEOF = 2,
        grError = 3,
    }

    /// <summary>
    /// A cell that is both selected and focused is 1 | 2 = 3. gdFixed at 4 is the highest bit.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TGridDrawStateElement))]
    [System.Flags]
    public enum TGridDrawState : byte
    {
        gdSelected = 1,
        gdFocused = 2,
        gdFixed = 4,
    }

    public enum TGridOption : byte
    {
        goFixedVertLine = 0,
        goFixedHorzLine = 1,
        goVertLine = 2,
        goHorzLine = 3,
        goRangeSelect = 4,
        goDrawFocusSelected = 5,
        goRowSizing = 6,
        goColSizing = 7,
        goRowMoving = 8,
        goColMoving = 9,
        goEditing = 10,
        goTabs = 11,
        goRowSelect = 12,
        goAlwaysShowEditor = 13,
        goThumbTracking = 14,
    }

    /// <summary>
    /// Fifteen members end at goThumbTracking = 16384 (bit 14), one bit short of the ushort limit.
    /// A sixteenth option would still fit, but a seventeenth would not.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TGridOption))]
    [System.Flags]
    public enum TGridOptions : ushort
    {
        goFixedVertLine = 1,
        goFixedHorzLine = 2,
        goVertLine = 4,
        goHorzLine = 8,
        goRangeSelect = 16,
        goDrawFocusSelected = 32,
        goRowSizing = 64,
        goColSizing = 128,
        goRowMoving = 256,
        goColMoving = 512,
        goEditing = 1024,
        goTabs = 2048,
        goRowSelect = 4096,
        goAlwaysShowEditor = 8192,
        goThumbTracking = 16384,
    }

    /// <summary>
    /// Directions can combine, for example sdLeft | sdUp = 5.
    /// </summary>
    [System.Serializable]
    [Borland.Delphi.TSetElementType(typeof(TGridScrollDirectionElement))]
    [System.Flags]
    public enum TGridScrollDirection : byte
    {
        sdLeft = 1,
        sdRight = 2,
        sdUp = 4,
        sdDown = 8,
    }

    public enum TGridState : byte
    {
        gsNormal = 0,
        gsSelecting = 1,
        gsRowSizing = 2,
        gsColSizing = 3,
        gsRowMoving = 4,
        gsColMoving = 5,
    }

    public enum TGroupPosInd : byte
    {
        gbFirst = 0,
        gbMiddle = 1,
        gbLast = 2,
    }

    /// <summary>
    /// A signed range over int. The lower bound is -2147483647, one above int.MinValue, so
    /// int.MinValue itself lies outside the declared range.
    /// </summary>
    [Borland.Delphi.TSubrange]
    [Borland.Delphi.TInt32Subrange(-2147483647, 2147483647, typeof(int))]
    public enum THelpContext : int
    {
        MinValue = -2147483647,
        MaxValue = 2147483647,
    }

    public enum THelpType : byte
    {
        htKeyword = 0,
        htContext = 1,
    }

    public enum TImageType : byte
    {
        itImage = 0,
        itMask = 1,
    }

    public enum TImeMode : byte
    {
        imDisable = 0,
        imClose = 1,
        imOpen = 2,
        imDontCare = 3,
        imSAlpha = 4,
        imAlpha = 5,
        imHira = 6,
        imSKata = 7,
        imKata = 8,
        imChinese = 9,
        imSHanguel = 10,
        imHanguel = 11,
    }

    public enum TIndexOption : byte
    {
        ixPrimary = 0,
        ixUnique = 1,
        ixDescending = 2,
        ixCaseInsensitive = 3,
        ixExpression = 4,
        ixNonMaintained = 5,
    }

    /// <summary>
    /// ixDescending | ixCaseInsensitive gives 4 | 8 = 12. ixNonMaintained, ordinal 5, becomes 32.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    [Borland.Delphi.TSetElementType(typeof(TIndexOption))]
    public enum TIndexOptions : byte
    {
        ixPrimary = 1,
        ixUnique = 2,
        ixDescending = 4,
        ixCaseInsensitive = 8,
        ixExpression = 16,
        ixNonMaintained = 32,
    }
}
