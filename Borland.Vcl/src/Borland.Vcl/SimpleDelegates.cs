/*
 * Declares the callback signatures used by components, readers, writers, data sets and native
 * Win32-style procedures in this namespace. A handler returns its result either as a return value
 * (bool, int, uint or LongBool) or by assigning ref parameters that the invoker reads once the
 * call returns. Parameters tagged [HWND] or [HDC] carry native handles as uint.
 */
using Borland.Vcl;

namespace Borland.Vcl
{
    using System;

    public delegate Borland.Vcl.CBRType TBDECallbackEvent(System.IntPtr CBInfo);

    public delegate void TBDEInitProc(TSession Session);

    /// <summary>
    /// All three ref values are read and writable. A handler can replace the proposed NewWidth,
    /// NewHeight and Resize, and the invoker sees whatever they hold after the call.
    /// </summary>
    public delegate void TCanResizeEvent(System.Object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize);

    /// <summary>
    /// Action is passed by ref, so in a multicast chain each handler sees the previous one's choice
    /// and the last assignment wins. If one sets caHide and a later one caFree, the invoker sees
    /// caFree.
    /// </summary>
    public delegate void TCloseEvent(System.Object Sender, ref TCloseAction Action);

    public delegate void TCloseQueryEvent(System.Object Sender, ref bool CanClose);

    public delegate bool TCompareTextProc(string AText, string AOther);

    public delegate void TConnectChangeEvent(System.Object Sender, bool Connecting);

    /// <summary>
    /// The four bounds come in by ref. A handler tightens or widens them in place rather than
    /// returning a value.
    /// </summary>
    public delegate void TConstrainedResizeEvent(System.Object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight);

    public delegate void TContextPopupEvent(System.Object Sender, Borland.Vcl.TPoint MousePos, ref bool Handled);

    /// <summary>
    /// Component is by ref so the handler can supply the instance created for ComponentClass.
    /// </summary>
    public delegate void TCreateComponentEvent(TReader Reader, [Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))] Borland.Delphi.TClass ComponentClass, ref System.ComponentModel.Component Component);

    public delegate void TDBGridClickEvent(TColumn Column);

    public delegate void TDataChangeEvent(System.Object Sender, TField Field);

    public delegate void TDataOperation();

    /// <summary>
    /// Action, a TDataAction of daFail, daAbort or daRetry, is written back through ref after the
    /// handler inspects E.
    /// </summary>
    public delegate void TDataSetErrorEvent(TDataSet DataSet, EDatabaseError E, ref TDataAction Action);

    public delegate void TDataSetNotifyEvent(TDataSet DataSet);

    public delegate void TDatabaseLoginEvent(TDatabase Database, TStrings LoginParams);

    public delegate void TDatabaseNotifyEvent(TDatabaseEvent DBEvent, object Param);

    public delegate void TDefUpdateMethod();

    public delegate void TDockDropEvent(System.Object Sender, TDragDockObject Source, int X, int Y);

    /// <summary>
    /// Accept by ref lets the handler answer whether Source may dock at X, Y during each TDragState
    /// phase.
    /// </summary>
    public delegate void TDockOverEvent(System.Object Sender, TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept);

    public delegate void TDragDropEvent(System.Object Sender, object Source, int X, int Y);

    public delegate void TDragOverEvent(System.Object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);

    public delegate void TDrawColumnCellEvent(System.Object Sender, Borland.Vcl.TRect Rect, int DataCol, TColumn Column, TGridDrawState State);

    public delegate void TDrawDataCellEvent(System.Object Sender, Borland.Vcl.TRect Rect, TField Field, TGridDrawState State);

    public delegate void TDrawItemEvent(TWinControl Control, int Index, Borland.Vcl.TRect Rect, TOwnerDrawState State);

    public delegate void TEndDragEvent(System.Object Sender, object Target, int X, int Y);

    public delegate void TExceptionEvent(System.Object Sender, System.Exception E);

    /// <summary>
    /// Native-style callback: the device context arrives as a uint tagged [HDC], and the result is
    /// a LongBool rather than a C# bool.
    /// </summary>
    public delegate Borland.Delphi.LongBool TFNAbortProc([HDC] uint DC, int p2);

    public delegate int TFNHookProc(int code, int wparam, int lparam);

    public delegate int TFNMsgHookProc(int code, int wparam, System.IntPtr lparam);

    public delegate int TFNOldFontEnumProc(ref tagLOGFONT logfont, ref tagTEXTMETRIC textmetric, uint dword, int lparam);

    public delegate uint TFNThreadStartRoutine(System.IntPtr lpThreadParameter);

    public delegate void TFNTimerProc([HWND] uint p1, uint p2, uint p3, uint p4);

    public delegate Borland.Delphi.LongBool TFNWndEnumProc([HWND] uint p1, int p2);

    /// <summary>
    /// Four-argument native procedure shape: a uint handle tagged [HWND], a uint and two ints, with
    /// an int result.
    /// </summary>
    public delegate int TFNWndProc([HWND] uint p1, uint p2, int p3, int p4);

    /// <summary>
    /// Text is by ref, so the handler replaces the string. DisplayText is an input that
    /// distinguishes the two text requests.
    /// </summary>
    public delegate void TFieldGetTextEvent(TField Sender, ref string Text, bool DisplayText);

    public delegate void TFieldNotifyEvent(TField Sender);

    public delegate void TFieldSetTextEvent(TField Sender, string Text);

    public delegate void TFilterRecordEvent(TDataSet DataSet, ref bool Accept);

    public delegate void TFinalizeHWNDNotify([HWND] uint Handle);

    public delegate void TFinalizeNotifyProc();

    /// <summary>
    /// The handler may set both Ancestor and RootAncestor. Name and Component are inputs only.
    /// </summary>
    public delegate void TFindAncestorEvent(TWriter Writer, System.ComponentModel.Component Component, string Name, ref System.ComponentModel.Component Ancestor, ref System.ComponentModel.Component RootAncestor);

    public delegate void TFindComponentClassEvent(TReader Reader, string ClassName, [Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))] ref Borland.Delphi.TClass ComponentClass);

    public delegate void TFindComponentInstanceEvent(TReader Reader, string Name, ref object Instance);

    public delegate System.ComponentModel.Component TFindGlobalComponent(string Name);

    /// <summary>
    /// Two outputs: the resolved member is written to Address, and Error is set by ref.
    /// </summary>
    public delegate void TFindMethodEvent(TReader Reader, string MethodName, ref System.Reflection.MemberInfo Address, ref bool Error);

    public delegate void TFindMethodInstanceEvent(TReader Reader, string MethodName, ref Borland.Delphi.TMethod Method, ref bool Error);

    public delegate void TFindMethodNameEvent(TWriter Writer, Borland.Delphi.TMethod Method, ref string MethodName);

    public delegate void TForEachZoneProc(TDockZone Zone);

    public delegate void TGetChildProc(System.ComponentModel.Component Child);

    public delegate void TGetClass([Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))] Borland.Delphi.TClass AClass);

    public delegate int TGetExtentsFunc(int Index);

    public delegate void TGetHandleEvent([HWND] ref uint Handle);

    public delegate void TGetLookupInfoEvent(ref System.MarshalByRefObject Ancestor, ref System.ComponentModel.Component Root, ref System.ComponentModel.Component LookupRoot, ref System.ComponentModel.Component RootAncestor);

    public delegate void TGetSiteInfoEvent(System.Object Sender, TControl DockClient, ref Borland.Vcl.TRect InfluenceRect, Borland.Vcl.TPoint MousePos, ref bool CanDock);

    /// <summary>
    /// Returns a bool and also writes CallHelp by ref, so the caller gets two separate answers from
    /// one call.
    /// </summary>
    public delegate bool THelpEvent(ushort Command, object Data, ref bool CallHelp);

    public delegate void THintEvent(ref string HintStr, ref bool CanShow);

    /// <summary>
    /// Result travels two ways: the bool return reports success and the converted number is written
    /// to Int. TIntToIdent below mirrors this in the opposite direction.
    /// </summary>
    public delegate bool TIdentToInt(string Ident, ref int Int);

    public delegate void TIdleEvent(System.Object Sender, ref bool Done);

    public delegate bool TIntToIdent(int Int, ref string Ident);

    public delegate bool TIsUniqueGlobalComponentName(string Name);

    /// <summary>
    /// Internal, so it is visible only within this assembly. It is invoked per TMenuItem and
    /// returns a bool to the caller walking the items.
    /// </summary>
    internal delegate bool TIterator(TMenuItem MenuItem);

    /// <summary>
    /// Key is a ref ushort, so a handler can change or replace the key code the caller continues
    /// with.
    /// </summary>
    public delegate void TKeyEvent(System.Object Sender, ref ushort Key, TShiftState Shift);
}
