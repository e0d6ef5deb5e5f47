/*
 * Shared helpers for data-aware controls: they decide whether a field's alignment may be mirrored
 * for right-to-left display, and they compare variants without letting a failed comparison escape.
 * The static constructor fills BtnTypeName and resets SearchTickCount. It then runs the class
 * constructors of every unit it uses in a set order and calls UnitInitialization, which stores a
 * new gc instance as Db.DBScreen and exposes the same object as Db.DBApplication.
 * DBUseRightToLeftAlignment calls OkToChangeFieldAlignment, so a change to the type rules there
 * also changes its result.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class DBCtrls
	{
		internal static string[] BtnTypeName;

		internal static int SearchTickCount;

		static DBCtrls()
		{
			// These fields are filled before the dependent units' class constructors run, so they
			// already hold their values if any of those constructors reads this class while it is
			// still initializing.
			DBCtrls.BtnTypeName = new string[]
			{
				"FIRST",
				"PRIOR",
				"NEXT",
				"LAST",
				"INSERT",
				"DELETE",
				"EDIT",
				"POST",
				"CANCEL",
				"REFRESH"
			};
			DBCtrls.SearchTickCount = 0;
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Mask).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(VDBConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBLogDlg).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBPWDlg).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Clipbrd).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
			DBCtrls.UnitInitialization();
		}

		public static bool OkToChangeFieldAlignment(TField AField, TAlignment Alignment)
		{
			bool result;
			if (AField != null)
			{
				// With a field, the answer depends only on its DataType and ignores Alignment.
				// Types from ftSmallint up to ftDateTime other than ftBoolean, plus ftAutoInc and
				// ftFMTBcd, give false, and every other type gives true. The range test relies on
				// the declaration order of TFieldType.
				if (AField.DataType >= TFieldType.ftSmallint && AField.DataType != TFieldType.ftBoolean && (AField.DataType <= TFieldType.ftDateTime || AField.DataType == TFieldType.ftAutoInc || AField.DataType == TFieldType.ftFMTBcd))
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			else
			{
				// Without a field, only centred alignment is refused: taCenter gives false and
				// taLeftJustify gives true.
				result = (Alignment != TAlignment.taCenter);
			}
			return result;
		}

		public static bool DBUseRightToLeftAlignment(TControl AControl, TField AField)
		{
			TAlignment Alignment;
			if (AField != null)
			{
				Alignment = AField.Alignment;
			}
			else
			{
				// A null field falls back to left alignment, for which OkToChangeFieldAlignment
				// returns true, so the result then rests on the locale and BiDiMode alone.
				Alignment = TAlignment.taLeftJustify;
			}
			// Because of short-circuit evaluation, AControl is dereferenced only when
			// SysLocale.MiddleEast is true.
			return SysUtils.SysLocale.MiddleEast && AControl.BiDiMode == TBiDiMode.bdRightToLeft && DBCtrls.OkToChangeFieldAlignment(AField, Alignment);
		}

		internal static bool VarEquals([In] [Variant] object V1, [In] [Variant] object V2)
		{
			bool result = false;
			try
			{
				// Any exception thrown by the comparison leaves result false.
				result = VariantHelper.op_Equality(V1, V2);
			}
			catch (Exception E)
			{
				// Non-CLS exceptions arrive wrapped in RuntimeWrappedException; the inner object
				// is unwrapped, stored in System.bns and then immediately reset to null.
				object tempVal = (E is RuntimeWrappedException) ? ((RuntimeWrappedException)E).WrappedException : E;
				global::Borland.Delphi.Units.System.bns = tempVal;
				global::Borland.Delphi.Units.System.bns = null;
			}
			return result;
		}

		public static void UnitInitialization()
		{
			Db.DBScreen = new gc();
			Db.DBApplication = (IDBApplication)(object)Db.DBScreen;
		}

		private class UnitTypes
		{
			private IDataControl IDataControl;
			private TNavigateBtn TNavigateBtn;
			private TButtonSet TButtonSet;
			private TNavButtonStyle TNavButtonStyle;
			private ENavClick ENavClick;
			private TDBNavigator TDBNavigator;
			private TNavButton TNavButton;
			private TNavDataLink TNavDataLink;
			private TDataSourceLink TDataSourceLink;
			private TListSourceLink TListSourceLink;
			private TDBLookupControl TDBLookupControl;
			private TDBLookupListBox TDBLookupListBox;
			private TPopupDataList TPopupDataList;
		}
	}
}
