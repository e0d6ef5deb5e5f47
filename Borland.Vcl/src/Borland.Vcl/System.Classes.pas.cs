/*
 * Declares enumerations and delegate types for a VCL-style component library on .NET, with no
 * executable code. Many enums come in pairs: an element enum with implicit ordinals, and a [Flags]
 * set enum whose TSetElementType attribute names that element enum, with each set bit equal to 1
 * shifted left by the element's ordinal. Subrange types carry TSubrange plus a TUInt32Subrange or
 * TInt32Subrange attribute giving their bounds and base type, and name only those bounds as
 * MinValue and MaxValue. Each set's underlying integer is wide enough for its highest bit: byte up
 * to eight bits, ushort up to sixteen, uint beyond that. The delegates are event signatures, and
 * their ref parameters let a handler pass values back to whoever invokes it.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Six members with ordinals 0 through 5, stored as byte. In this enum, as in every enum here
	/// without explicit values, inserting or reordering a member shifts the number of every later
	/// member.
	/// </summary>
	public enum TKeyIndex : byte
	{
		kiLookup,
		kiRangeStart,
		kiRangeEnd,
		kiCurRangeStart,
		kiCurRangeEnd,
		kiSave
	}

	/// <summary>
	/// Key is passed by ref, so a handler can overwrite the character and the invoker sees the new
	/// value once the call returns. Handled, Allow, DefaultDraw and Name use the same ref pattern
	/// in delegates further down.
	/// </summary>
	public delegate void TKeyPressEvent(System.Object Sender, ref char Key);

	/// <summary>
	/// Unlike the neighbouring list-box delegates, this one returns an int rather than filling a
	/// ref parameter. What that int means is up to the code that invokes it.
	/// </summary>
	public delegate int TLBFindDataEvent(TWinControl Control, System.String FindString);
	
	/// <summary>
	/// Data is ref so the handler can supply the string for the given Index back to the caller. The
	/// DataObject delegate that follows does the same for an object.
	/// </summary>
	public delegate void TLBGetDataEvent(TWinControl Control, int Index, ref System.String Data);
	
	public delegate void TLBGetDataObjectEvent(TWinControl Control, int Index, ref System.Object DataObject);

	/// <summary>
	/// A subrange: TUInt32Subrange bounds it to ordinals 0..1 of TAlignment, so taLeftJustify and
	/// taRightJustify take ordinals 0 and 1 of that base type.
	/// </summary>
	[TSubrange, TUInt32Subrange(0, 1, typeof (TAlignment))]
	public enum TLeftRight : byte
	{
		taLeftJustify,
		taRightJustify
	}

	public enum TListAssignOp : byte
	{
		laCopy,
		laAnd,
		laOr,
		laXor,
		laSrcUnique,
		laDestUnique
	}

	public enum TListBoxStyle : byte
	{
		lbStandard,
		lbOwnerDrawFixed,
		lbOwnerDrawVariable,
		lbVirtual,
		lbVirtualOwnerDraw
	}

	public enum TListNotification : byte
	{
		lnAdded,
		lnExtracted,
		lnDeleted
	}

	public delegate int TListSortCompare(System.Object Item1, System.Object Item2);

	public enum TLoadResource : byte
	{
		lrDefaultColor,
		lrDefaultSize,
		lrFromFile,
		lrMap3DColors,
		lrTransparent,
		lrMonoChrome
	}

	/// <summary>
	/// Set form of TLoadResource. lrMap3DColors has ordinal 3 there, so its bit is 1 &lt;&lt; 3 =
	/// 8, and lrMonoChrome at ordinal 5 gives 32. Six bits fit in a byte. The mapping holds only
	/// while both enums keep the same member order.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TLoadResource)), System.FlagsAttribute]
	public enum TLoadResources : byte
	{
		lrDefaultColor = 1,
		lrDefaultSize = 2,
		lrFromFile = 4,
		lrMap3DColors = 8,
		lrTransparent = 16,
		lrMonoChrome = 32
	}

	public enum TLocaleOptions : byte
	{
		loInvariantLocale,
		loUserLocale
	}

	public enum TLocateOption : byte
	{
		loCaseInsensitive,
		loPartialKey
	}

	/// <summary>
	/// loCaseInsensitive (ordinal 0) maps to 1 and loPartialKey (ordinal 1) maps to 2, so a value
	/// with both options set is 3.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TLocateOption)), System.FlagsAttribute]
	public enum TLocateOptions : byte
	{
		loCaseInsensitive = 1,
		loPartialKey = 2
	}

	public enum TLockType : byte
	{
		ltReadLock,
		ltWriteLock
	}

	public delegate void TLoginEvent(System.Object Sender, System.String Username, System.String Password);
	
	public enum TMaskCharType : byte
	{
		mcNone,
		mcLiteral,
		mcIntlLiteral,
		mcDirective,
		mcMask,
		mcMaskOpt,
		mcFieldSeparator,
		mcField
	}

	/// <summary>
	/// Four bits, 1 through 8, for the element type TMaskDirective, held in a byte.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TMaskDirective)), System.FlagsAttribute]
	public enum TMaskDirectives : byte
	{
		mdReverseDir = 1,
		mdUpperCase = 2,
		mdLowerCase = 4,
		mdLiteralChar = 8
	}

	[Serializable, System.FlagsAttribute, Borland.Delphi.TSetElementType(typeof (TMaskedStateItem))]
	public enum TMaskedState : byte
	{
		msMasked = 1,
		msReEnter = 2,
		msDBSetText = 4
	}

	public delegate void TMeasureItemEvent(TWinControl Control, int Index, ref int Height);

	/// <summary>
	/// Here the flag set is the singular TMenuAnimation and its element enum is the plural
	/// TMenuAnimations, the opposite of most pairs in this file. maNone, ordinal 4 in
	/// TMenuAnimations, maps to 1 &lt;&lt; 4 = 16.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TMenuAnimations)), System.FlagsAttribute]
	public enum TMenuAnimation : byte
	{
		maLeftToRight = 1,
		maRightToLeft = 2,
		maTopToBottom = 4,
		maBottomToTop = 8,
		maNone = 16
	}

	public enum TMenuAnimations : byte
	{
		maLeftToRight,
		maRightToLeft,
		maTopToBottom,
		maBottomToTop,
		maNone
	}

	/// <summary>
	/// Subrange of TMenuItemAutoFlag from maAutomatic (0) through maManual (1), which leaves out
	/// maParent (2). Its own members keep ordinals 0 and 1, so a value converts between the two
	/// enums by cast without renumbering.
	/// </summary>
	[TSubrange, TUInt32Subrange(((uint) TMenuItemAutoFlag.maAutomatic), ((uint) TMenuItemAutoFlag.maManual), typeof (TMenuItemAutoFlag))]
	public enum TMenuAutoFlag : byte
	{
		maAutomatic,
		maManual
	}

	public enum TMenuBreak : byte
	{
		mbNone,
		mbBreak,
		mbBarBreak
	}

	public delegate void TMenuChangeEvent(System.Object Sender, TMenuItem Source, bool Rebuild);
	
	public delegate void TMenuDrawItemEvent(System.Object Sender, TCanvas ACanvas, TRect ARect, bool Selected);

	public enum TMenuItemAutoFlag : byte
	{
		maAutomatic,
		maManual,
		maParent
	}

	public delegate void TMenuMeasureItemEvent(System.Object Sender, TCanvas ACanvas, ref int Width, ref int Height);

	/// <summary>
	/// No Sender parameter. The message record and Handled are both ref, so a handler can change
	/// the message and report back whether it dealt with it.
	/// </summary>
	public delegate void TMessageEvent(ref tagMSG Msg, ref bool Handled);

	public enum TMethodKind : byte
	{
		mkProcedure,
		mkFunction,
		mkConstructor,
		mkDestructor,
		mkClassProcedure,
		mkClassFunction,
		mkClassConstructor,
		mkOperatorOverload,
		mkSafeProcedure,
		mkSafeFunction
	}

	public enum TMonitorDefaultTo : byte
	{
		mdNearest,
		mdNull,
		mdPrimary
	}

	/// <summary>
	/// The handle parameters are plain integers tagged with the HMONITOR and HDC attributes, not
	/// distinct handle types. r is passed by ref, so the rectangle struct is not copied for each
	/// call.
	/// </summary>
	public delegate bool TMonitorEnumProc([HMONITOR] int hm, [HDC] uint dc, ref TRect r, int l);
	
	public enum TMouseActivate : byte
	{
		maDefault,
		maActivate,
		maActivateAndEat,
		maNoActivate,
		maNoActivateAndEat
	}

	/// <summary>
	/// MouseActivate is ref, so the caller must assign it before the call, and the handler may
	/// replace it with any of the five TMouseActivate values.
	/// </summary>
	public delegate void TMouseActivateEvent(System.Object Sender, TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest, ref TMouseActivate MouseActivate);
	
	public enum TMouseButton : byte
	{
		mbLeft,
		mbRight,
		mbMiddle
	}

	public delegate void TMouseEvent(System.Object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
	
	public delegate void TMouseMoveEvent(System.Object Sender, TShiftState Shift, int X, int Y);
	
	public delegate void TMouseWheelEvent(System.Object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled);
	
	public delegate void TMouseWheelUpDownEvent(System.Object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled);
	
	public delegate void TMovedEvent(System.Object Sender, int FromIndex, int ToIndex);

	public enum TMsgDlgBtn : byte
	{
		mbYes,
		mbNo,
		mbOK,
		mbCancel,
		mbAbort,
		mbRetry,
		mbIgnore,
		mbAll,
		mbNoToAll,
		mbYesToAll,
		mbHelp
	}

	/// <summary>
	/// Eleven elements need eleven bits: mbHelp has ordinal 10, giving 1 &lt;&lt; 10 = 1024, which
	/// is past a byte's 255, so the set is a ushort. For example, mbYes | mbNo = 3.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TMsgDlgBtn)), System.FlagsAttribute]
	public enum TMsgDlgButtons : ushort
	{
		mbYes = 1,
		mbNo = 2,
		mbOK = 4,
		mbCancel = 8,
		mbAbort = 16,
		mbRetry = 32,
		mbIgnore = 64,
		mbAll = 128,
		mbNoToAll = 256,
		mbYesToAll = 512,
		mbHelp = 1024
	}

	public enum TMsgDlgType : byte
	{
		mtWarning,
		mtError,
		mtInformation,
		mtConfirmation,
		mtCustom
	}

	/// <summary>
	/// Two bits for the element type TNavButtonStyleItem.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TNavButtonStyleItem)), System.FlagsAttribute]
	public enum TNavButtonStyle : byte
	{
		nsAllowTimer = 1,
		nsFocusRect = 2
	}

	public enum TNavigateBtn : byte
	{
		nbFirst,
		nbPrior,
		nbNext,
		nbLast,
		nbInsert,
		nbDelete,
		nbEdit,
		nbPost,
		nbCancel,
		nbRefresh
	}

	public delegate void TNotifyEvent(System.Object Sender);

	public enum TNullCompareRule : byte
	{
		ncrError,
		ncrStrict,
		ncrLoose
	}

	/// <summary>
	/// Subrange 1..4 over byte. Only the bounds are named, so 2 and 3 are in range but are reached
	/// only by a cast such as (TNumGlyphs)2.
	/// </summary>
	[TSubrange, TUInt32Subrange(1, 4, typeof (byte))]
	public enum TNumGlyphs : byte
	{
		MinValue = 1,
		MaxValue = 4
	}

	public delegate void TOnGetPickListItems(int ACol, int ARow, TStrings Items);

	public enum TOperation : byte
	{
		opInsert,
		opRemove
	}

	public enum TOrdType : byte
	{
		otSByte,
		otUByte,
		otSWord,
		otUWord,
		otSLong,
		otULong
	}

	/// <summary>
	/// Same subrange pattern with bounds 0..3. The bounds are cast to uint to match the
	/// TUInt32Subrange attribute.
	/// </summary>
	[TSubrange, TUInt32Subrange(((uint) 0), ((uint) 3), typeof (byte))]
	public enum TOverlay : byte
	{
		MinValue = 0,
		MaxValue = 3
	}

	/// <summary>
	/// Thirteen bits, the highest being odComboBoxEdit = 4096 = 1 &lt;&lt; 12. That does not fit in
	/// a byte, so the set is a ushort.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TOwnerDrawStateItem)), System.FlagsAttribute]
	public enum TOwnerDrawState : ushort
	{
		odSelected = 1,
		odGrayed = 2,
		odDisabled = 4,
		odChecked = 8,
		odFocused = 16,
		odDefault = 32,
		odHotLight = 64,
		odInactive = 128,
		odNoAccel = 256,
		odNoFocusRect = 512,
		odReserved1 = 1024,
		odReserved2 = 2048,
		odComboBoxEdit = 4096
	}

	public enum TParamFlag : byte
	{
		pfVar,
		pfConst,
		pfArray,
		pfAddress,
		pfReference,
		pfOut
	}

	/// <summary>
	/// Set form of TParamFlag. pfOut has ordinal 5, giving 32, and pfVar | pfConst = 3.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TParamFlag)), System.FlagsAttribute]
	public enum TParamFlags : byte
	{
		pfVar = 1,
		pfConst = 2,
		pfArray = 4,
		pfAddress = 8,
		pfReference = 16,
		pfOut = 32
	}

	public enum TParamType : byte
	{
		ptUnknown,
		ptInput,
		ptOutput,
		ptInputOutput,
		ptResult
	}

	public enum TParserOption : byte
	{
		poExtSyntax,
		poAggregate,
		poDefaultExpr,
		poUseOrigNames,
		poFieldNameGiven,
		poFieldDepend
	}

	/// <summary>
	/// Set form of TParserOption. poFieldDepend has ordinal 5, giving 1 &lt;&lt; 5 = 32.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TParserOption)), System.FlagsAttribute]
	public enum TParserOptions : byte
	{
		poExtSyntax = 1,
		poAggregate = 2,
		poDefaultExpr = 4,
		poUseOrigNames = 8,
		poFieldNameGiven = 16,
		poFieldDepend = 32
	}

	public delegate void TPasswordEvent(System.Object Sender, ref bool Continue);

	public enum TPenMode : byte
	{
		pmBlack,
		pmWhite,
		pmNop,
		pmNot,
		pmCopy,
		pmNotCopy,
		pmMergePenNot,
		pmMaskPenNot,
		pmMergeNotPen,
		pmMaskNotPen,
		pmMerge,
		pmNotMerge,
		pmMask,
		pmNotMask,
		pmXor,
		pmNotXor
	}

	public enum TPenStyle : byte
	{
		psSolid,
		psDash,
		psDot,
		psDashDot,
		psDashDotDot,
		psClear,
		psInsideFrame
	}

	public enum TPixelFormat : byte
	{
		pfDevice,
		pf1bit,
		pf4bit,
		pf8bit,
		pf15bit,
		pf16bit,
		pf24bit,
		pf32bit,
		pfCustom
	}

	public enum TPopupAlignment : byte
	{
		paLeft,
		paRight,
		paCenter
	}

	public enum TPopupMode : byte
	{
		pmNone,
		pmAuto,
		pmExplicit
	}

	public enum TPosition : byte
	{
		poDesigned,
		poDefault,
		poDefaultPosOnly,
		poDefaultSizeOnly,
		poScreenCenter,
		poDesktopCenter,
		poMainFormCenter,
		poOwnerFormCenter
	}

	public enum TPrintScale : byte
	{
		poNone,
		poProportional,
		poPrintToFit
	}

	/// <summary>
	/// Declared before its element enum TPrinterCapability, which C# allows. pcCollation has
	/// ordinal 2, giving 4.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TPrinterCapability)), System.FlagsAttribute]
	public enum TPrinterCapabilities : byte
	{
		pcCopies = 1,
		pcOrientation = 2,
		pcCollation = 4
	}

	public enum TPrinterCapability : byte
	{
		pcCopies,
		pcOrientation,
		pcCollation
	}

	public enum TPrinterOrientation : byte
	{
		poPortrait,
		poLandscape
	}

	public enum TPrinterState : byte
	{
		psNoHandle,
		psHandleIC,
		psHandleDC
	}

	/// <summary>
	/// PercentDone is a byte, so its type bounds it to 0..255. This signature alone does not narrow
	/// it any further.
	/// </summary>
	public delegate void TProgressEvent(System.Object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, TRect R, System.String Msg);

	public enum TProgressStage : byte
	{
		psStarting,
		psRunning,
		psEnding
	}

	public enum TProviderFlag : byte
	{
		pfInUpdate,
		pfInWhere,
		pfInKey,
		pfHidden
	}

	/// <summary>
	/// Set form of TProviderFlag. pfHidden has ordinal 3, giving 8, and pfInUpdate | pfInKey = 5.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TProviderFlag)), System.FlagsAttribute]
	public enum TProviderFlags : byte
	{
		pfInUpdate = 1,
		pfInWhere = 2,
		pfInKey = 4,
		pfHidden = 8
	}

	public delegate void TReadComponentsProc(Component Component);
	
	public delegate void TReaderError(TReader Reader, System.String Message, ref bool Handled);
	
	public delegate void TReaderProc(TReader Reader);

	public enum TRecNoStatus : byte
	{
		rnDbase,
		rnParadox,
		rnNotSupported
	}

	public delegate void TReferenceNameEvent(TReader Reader, ref System.String Name);

	public enum TRegDataType : byte
	{
		rdUnknown,
		rdString,
		rdExpandString,
		rdInteger,
		rdBinary
	}

	/// <summary>
	/// Two bits for the element type TReplaceFlag. With both set, the value is 3.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TReplaceFlag)), System.FlagsAttribute]
	public enum TReplaceFlags : byte
	{
		rfReplaceAll = 1,
		rfIgnoreCase = 2
	}

	public enum TResType : byte
	{
		rtBitmap,
		rtCursor,
		rtIcon
	}

	[Serializable, Borland.Delphi.TSetElementType(typeof (TResyncModeItem)), System.FlagsAttribute]
	public enum TResyncMode : byte
	{
		rmExact = 1,
		rmCenter = 2
	}

	public enum TSQLToken : byte
	{
		stUnknown,
		stTableName,
		stFieldName,
		stAscending,
		stDescending,
		stSelect,
		stFrom,
		stWhere,
		stGroupBy,
		stHaving,
		stUnion,
		stPlan,
		stOrderBy,
		stForUpdate,
		stEnd,
		stPredicate,
		stValue,
		stIsNull,
		stIsNotNull,
		stLike,
		stAnd,
		stOr,
		stNumber,
		stAllFields,
		stComment,
		stDistinct
	}

	[Serializable, Borland.Delphi.TSetElementType(typeof (TScalingFlag)), System.FlagsAttribute]
	public enum TScalingFlags : byte
	{
		sfLeft = 1,
		sfTop = 2,
		sfWidth = 4,
		sfHeight = 8,
		sfFont = 16,
		sfDesignSize = 32
	}

	/// <summary>
	/// Subrange 1..32767 over ushort. The upper bound equals short.MaxValue, even though the ushort
	/// type could hold up to 65535.
	/// </summary>
	[TSubrange, TUInt32Subrange(((uint) 1), ((uint) 32767), typeof (ushort))]
	public enum TScrollBarInc : ushort
	{
		MinValue = 1,
		MaxValue = 32767
	}

	public enum TScrollBarKind : byte
	{
		sbHorizontal,
		sbVertical
	}

	public enum TScrollBarStyle : byte
	{
		ssRegular,
		ssFlat,
		ssHotTrack
	}

	public enum TScrollStyle : byte
	{
		ssNone,
		ssHorizontal,
		ssVertical,
		ssBoth
	}

	public enum TSeekOrigin : byte
	{
		soBeginning,
		soCurrent,
		soEnd
	}

	public delegate void TSetNameEvent(TReader Reader, Component Component, ref System.String Name);
	
	public delegate void TSettingChangeEvent(System.Object Sender, int Flag, System.String Section, ref int Result);

	/// <summary>
	/// Seven bits in one byte, the highest being ssDouble = 64. For example, ssCtrl | ssLeft = 4 |
	/// 8 = 12.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TShiftStateItem)), System.FlagsAttribute]
	public enum TShiftState : byte
	{
		ssShift = 1,
		ssAlt = 2,
		ssCtrl = 4,
		ssLeft = 8,
		ssRight = 16,
		ssMiddle = 32,
		ssDouble = 64
	}

	public delegate void TShortCutEvent(ref TWMKey Msg, ref bool Handled);

	public enum TShowAction : byte
	{
		saIgnore,
		saRestore,
		saMinimize,
		saMaximize
	}

	public delegate void TShowHintEvent(ref System.String HintStr, ref bool CanShow, ref THintInfo HintInfo);
	
	/// <summary>
	/// Thirteen members with ordinals 0 through 12, stObj being 12.
	/// </summary>
	public enum TSimpleType : byte
	{
		stErr,
		stEmp,
		stNul,
		stBoo,
		stI32,
		stU32,
		stI64,
		stU64,
		stDec,
		stDtm,
		stDbl,
		stStr,
		stObj
	}

	public enum TSizingOrientation : byte
	{
		soNone,
		soHorizontal,
		soVertical
	}

	/// <summary>
	/// Subrange 1..2147483647, an upper bound equal to int.MaxValue, although the underlying type
	/// is uint.
	/// </summary>
	[TSubrange, TUInt32Subrange(((uint) 1), ((uint) 2147483647), typeof (uint))]
	public enum TSoundexLength : uint
	{
		MinValue = 1,
		MaxValue = 2147483647
	}

	public delegate void TStartDockEvent(System.Object Sender, ref TDragDockObject DragObject);
	
	public delegate void TStartDragEvent(System.Object Sender, ref TDragObject DragObject);

	public enum TStreamOwnership : byte
	{
		soReference,
		soOwned
	}

	public delegate void TStreamProc(TStream Stream);

	/// <summary>
	/// The comparer receives the list and two indexes rather than the items themselves, so it reads
	/// whatever it compares from List.
	/// </summary>
	public delegate int TStringListSortCompare(TStringList List, int Index1, int Index2);

	/// <summary>
	/// Four bits for the element type TStringsDefinedItem, 1 through 8.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TStringsDefinedItem)), System.FlagsAttribute]
	public enum TStringsDefined : byte
	{
		sdDelimiter = 1,
		sdQuoteChar = 2,
		sdNameValueSeparator = 4,
		sdLineBreak = 8
	}

	/// <summary>
	/// Two ref outputs: Flags, a TTBCustomDrawFlags set, and DefaultDraw. A handler can change
	/// either of them.
	/// </summary>
	public delegate void TTBAdvancedCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, TCustomDrawStage Stage, ref TTBCustomDrawFlags Flags, ref bool DefaultDraw);
	
	public delegate void TTBAdvancedCustomDrawEvent(TToolBar Sender, TRect ARect, TCustomDrawStage Stage, ref bool DefaultDraw);
	
	public delegate void TTBButtonEvent(TToolBar Sender, TToolButton Button);
	
	public delegate void TTBCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, ref bool DefaultDraw);
	
	public delegate void TTBCustomDrawEvent(TToolBar Sender, TRect ARect, ref bool DefaultDraw);

	/// <summary>
	/// Five bits for the element type TTBCustomDrawFlag, the highest being tbNoEtchedEffect = 16.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TTBCustomDrawFlag)), System.FlagsAttribute]
	public enum TTBCustomDrawFlags : byte
	{
		tbNoEdges = 1,
		tbHiliteHotTrack = 2,
		tbNoOffset = 4,
		tbNoMark = 8,
		tbNoEtchedEffect = 16
	}

	public delegate void TTBCustomizeQueryEvent(TToolBar Sender, int Index, ref bool Allow);
	
	public delegate void TTBNewButtonEvent(TToolBar Sender, int Index, ref TToolButton Button);

	/// <summary>
	/// Uses TInt32Subrange rather than TUInt32Subrange because the lower bound -1 is negative. The
	/// short type holds -1..32767 exactly, since 32767 is short.MaxValue.
	/// </summary>
	[TSubrange, TInt32Subrange(-1, 32767, typeof (short))]
	public enum TTabOrder : short
	{
		MinValue = -1,
		MaxValue = 32767
	}

	public enum TTableType : byte
	{
		ttDefault,
		ttParadox,
		ttDBase,
		ttFoxPro,
		ttASCII
	}

	/// <summary>
	/// Flag set whose element type is the plural TTextFormats. tfVerticalCenter has ordinal 16,
	/// giving 65536, and tfWordBreak has ordinal 17, giving 131072. Both exceed ushort's 65535, so
	/// the set is a uint. The element enum stays a byte because it holds only ordinals 0..17.
	/// </summary>
	[Serializable, Borland.Delphi.TSetElementType(typeof (TTextFormats)), System.FlagsAttribute]
	public enum TTextFormat : uint
	{
		tfBottom = 1,
		tfCalcRect = 2,
		tfCenter = 4,
		tfEditControl = 8,
		tfEndEllipsis = 16,
		tfPathEllipsis = 32,
		tfExpandTabs = 64,
		tfExternalLeading = 128,
		tfLeft = 256,
		tfModifyString = 512,
		tfNoClip = 1024,
		tfNoPrefix = 2048,
		tfRight = 4096,
		tfRtlReading = 8192,
		tfSingleLine = 16384,
		tfTop = 32768,
		tfVerticalCenter = 65536,
		tfWordBreak = 131072
	}

	public enum TTextFormats : byte
	{
		tfBottom,
		tfCalcRect,
		tfCenter,
		tfEditControl,
		tfEndEllipsis,
		tfPathEllipsis,
		tfExpandTabs,
		tfExternalLeading,
		tfLeft,
		tfModifyString,
		tfNoClip,
		tfNoPrefix,
		tfRight,
		tfRtlReading,
		tfSingleLine,
		tfTop,
		tfVerticalCenter,
		tfWordBreak
	}

	public enum TTextLayout : byte
	{
		tlTop,
		tlCenter,
		tlBottom
	}

	/// <summary>
	/// The themed enums start with a DontCare member at 0 and a Root member at 1, followed by their
	/// specific values. This one has thirty members, with ordinals 0 through 29.
	/// </summary>
	public enum TThemedButton : byte
	{
		tbButtonDontCare,
		tbButtonRoot,
		tbPushButtonNormal,
		tbPushButtonHot,
		tbPushButtonPressed,
		tbPushButtonDisabled,
		tbPushButtonDefaulted,
		tbRadioButtonUncheckedNormal,
		tbRadioButtonUncheckedHot,
		tbRadioButtonUncheckedPressed,
		tbRadioButtonUncheckedDisabled,
		tbRadioButtonCheckedNormal,
		tbRadioButtonCheckedHot,
		tbRadioButtonCheckedPressed,
		tbRadioButtonCheckedDisabled,
		tbCheckBoxUncheckedNormal,
		tbCheckBoxUncheckedHot,
		tbCheckBoxUncheckedPressed,
		tbCheckBoxUncheckedDisabled,
		tbCheckBoxCheckedNormal,
		tbCheckBoxCheckedHot,
		tbCheckBoxCheckedPressed,
		tbCheckBoxCheckedDisabled,
		tbCheckBoxMixedNormal,
		tbCheckBoxMixedHot,
		tbCheckBoxMixedPressed,
		tbCheckBoxMixedDisabled,
		tbGroupBoxNormal,
		tbGroupBoxDisabled,
		tbUserButton
	}

	public enum TThemedClock : byte
	{
		tcClockDontCare,
		tcClockRoot,
		tcTimeNormal
	}

	public enum TThemedComboBox : byte
	{
		tcComboBoxDontCare,
		tcComboBoxRoot,
		tcDropDownButtonNormal,
		tcDropDownButtonHot,
		tcDropDownButtonPressed,
		tcDropDownButtonDisabled
	}

	public enum TThemedEdit : byte
	{
		teEditDontCare,
		teEditRoot,
		teEditTextNormal,
		teEditTextHot,
		teEditTextSelected,
		teEditTextDisabled,
		teEditTextFocused,
		teEditTextReadOnly,
		teEditTextAssist,
		teEditCaret
	}

	/// <summary>
	/// Twenty-four members, with ordinals 0 through 23 in declaration order.
	/// </summary>
	public enum TThemedElement : byte
	{
		teButton,
		teClock,
		teComboBox,
		teEdit,
		teExplorerBar,
		teHeader,
		teListView,
		teMenu,
		tePage,
		teProgress,
		teRebar,
		teScrollBar,
		teSpin,
		teStartPanel,
		teStatus,
		teTab,
		teTaskBand,
		teTaskBar,
		teToolBar,
		teToolTip,
		teTrackBar,
		teTrayNotify,
		teTreeview,
		teWindow
	}

	public enum TThemedExplorerBar : byte
	{
		tebExplorerBarDontCare,
		tebExplorerBarRoot,
		tebHeaderBackgroundNormal,
		tebHeaderBackgroundHot,
		tebHeaderBackgroundPressed,
		tebHeaderCloseNormal,
		tebHeaderCloseHot,
		tebHeaderClosePressed,
		tebHeaderPinNormal,
		tebHeaderPinHot,
		tebHeaderPinPressed,
		tebHeaderPinSelectedNormal,
		tebHeaderPinSelectedHot,
		tebHeaderPinSelectedPressed,
		tebIEBarMenuNormal,
		tebIEBarMenuHot,
		tebIEBarMenuPressed,
		tebNormalGroupBackground,
		tebNormalGroupCollapseNormal,
		tebNormalGroupCollapseHot,
		tebNormalGroupCollapsePressed,
		tebNormalGroupExpandNormal,
		tebNormalGroupExpandHot,
		tebNormalGroupExpandPressed,
		tebNormalGroupHead,
		tebSpecialGroupBackground,
		tebSpecialGroupCollapseSpecial,
		tebSpecialGroupCollapseHot,
		tebSpecialGroupCollapsePressed,
		tebSpecialGroupExpandSpecial,
		tebSpecialGroupExpandHot,
		tebSpecialGroupExpandPressed,
		tebSpecialGroupHead
	}

	public enum TThemedHeader : byte
	{
		thHeaderDontCare,
		thHeaderRoot,
		thHeaderItemNormal,
		thHeaderItemHot,
		thHeaderItemPressed,
		thHeaderItemLeftNormal,
		thHeaderItemLeftHot,
		thHeaderItemLeftPressed,
		thHeaderItemRightNormal,
		thHeaderItemRightHot,
		thHeaderItemRightPressed,
		thHeaderSortArrowSortedUp,
		thHeaderSortArrowSortedDown
	}

	public enum TThemedListview : byte
	{
		tlListviewDontCare,
		tlListviewRoot,
		tlListItemNormal,
		tlListItemHot,
		tlListItemSelected,
		tlListItemDisabled,
		tlListItemSelectedNotFocus,
		tlListGroup,
		tlListDetail,
		tlListSortDetail,
		tlEmptyText
	}

	public enum TThemedMenu : byte
	{
		tmMenuDontCare,
		tmMenuRoot,
		tmMenuItemNormal,
		tmMenuItemSelected,
		tmMenuItemDemoted,
		tmMenuDropDown,
		tmMenuBarItem,
		tmMenuBarDropDown,
		tmChevron,
		tmSeparator
	}

	public enum TThemedPage : byte
	{
		tpPageDontCare,
		tpPageRoot,
		tpUpNormal,
		tpUpHot,
		tpUpPressed,
		tpUpDisabled,
		tpDownNormal,
		tpDownHot,
		tpDownPressed,
		tpDownDisabled,
		tpUpHorzNormal,
		tpUpHorzHot,
		tpUpHorzPressed,
		tpUpHorzDisabled,
		tpDownHorzNormal,
		tpDownHorzHot,
		tpDownHorzPressed,
		tpDownHorzDisabled
	}

	public enum TThemedProgress : byte
	{
		tpProgressDontCare,
		tpProgressRoot,
		tpBar,
		tpBarVert,
		tpChunk,
		tpChunkVert
	}

	/// <summary>
	/// Eighteen members, with ordinals 0 through 17. As in the other themed enums, DontCare is 0
	/// and Root is 1.
	/// </summary>
	public enum TThemedRebar : byte
	{
		trRebarDontCare,
		trRebarRoot,
		trGripper,
		trGripperVert,
		trBandNormal,
		trBandHot,
		trBandPressed,
		trBandDisabled,
		trBandChecked,
		trBandHotChecked,
		trChevronNormal,
		trChevronHot,
		trChevronPressed,
		trChevronDisabled,
		trChevronVertNormal,
		trChevronVertHot,
		trChevronVertPressed,
		trChevronVertDisabled
	}
}
