/*
 * Wraps a native Windows menu tree in a component: TMenu owns a root TMenuItem (FItems) whose
 * handle is the menu handle, passes item change notifications on to its OnChange handler, and
 * keeps image-list links, owner-draw state and bidirectional layout in step with the window it is
 * attached to. Windows menu messages are handled by DispatchCommand, DispatchPopup, IsShortCut and
 * ProcessMenuChar, each of which looks up items with FindItem by handle, command ID or shortcut
 * across the merged menu and the item tree. UpdateImage compares a byte snapshot of the top-level
 * captions and states so callers can tell whether the native menu bar changed. The one-line
 * members near the end forward component and object services to TComponentHelper,
 * TPersistentHelper and TObjectHelper.
 */
namespace Elrevia.Vcl
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Text;
	using Elrevia.Delphi;
	using Elrevia.Vcl.Units;

	/// <summary>
	/// <para>Menu encapsulates a menu tree.</para>
	/// </summary>
	[RootDesignerSerializerAttribute("", "", false), TUnitName("Elrevia.Vcl.Menus")]
	public class TMenu : Component, IDisposable, u, ac
	{
		internal TBiDiMode FBiDiMode;
		/// <summary>
		/// Root of the item tree, created in the constructor; its handle is the menu handle
		/// returned by GetHandle, so most members assume it is non-null.
		/// </summary>
		internal TMenuItem FItems;
		/// <summary>
		/// Window the menu is attached to; 0 means unattached, which makes UpdateImage build an
		/// empty snapshot and makes DoBiDiModeChanged do nothing.
		/// </summary>
		internal uint FWindowHandle;
		/// <summary>
		/// Last snapshot from BuildMenuImage, kept so UpdateImage can report whether the native
		/// top-level menu has changed since the previous call.
		/// </summary>
		internal byte[] FMenuImage;
		internal bool FOwnerDraw;
		/// <summary>
		/// True while the layout direction is taken from the parent control; SetBiDiMode clears it,
		/// so code that copies the parent's mode sets it back afterwards.
		/// </summary>
		internal bool FParentBiDiMode;
		/// <summary>
		/// Registered with the current image list so that list changes reach ImageListChange and
		/// trigger UpdateItems.
		/// </summary>
		internal TChangeLink FImageChangeLink;
		internal TCustomImageList FImages;
		internal TMenuChangeEvent FOnChange;
		/// <summary>
		/// Set by Dispose so that a repeated Dispose does not free the items and change link a
		/// second time.
		/// </summary>
		protected internal bool Disposed_;

		internal void SetBiDiMode(TBiDiMode Value)
		{
			if (FBiDiMode != Value)
			{
				FBiDiMode = Value;
				// An explicit direction stops the menu from following its parent, and it also
				// makes IsBiDiModeStored report the property as worth streaming.
				FParentBiDiMode = false;
				DoBiDiModeChanged();
			}
		}

		
		internal void SetOwnerDraw(bool Value)
		{
			if (Value != FOwnerDraw)
			{
				FOwnerDraw = Value;
				UpdateItems();
			}
		}
		
		internal void SetImages(TCustomImageList Value)
		{
			// The old list has to drop the change link before the field is overwritten, otherwise
			// it would keep calling ImageListChange on this menu.
			if (FImages != null)
				FImages.UnRegisterChanges(FImageChangeLink);
			FImages = Value;
			if (FImages != null)
			{
				FImages.RegisterChanges(FImageChangeLink);
				// FreeNotification makes the image list call Notification with opRemove when it is
				// freed, and Notification then clears Images.
				FImages.FreeNotification(this);
			}
			// Having images switches IsOwnerDraw on or off, so every item's owner-draw state is
			// refreshed.
			UpdateItems();
		}
		
		internal void SetParentBiDiMode(bool Value)
		{
			if (Value != FParentBiDiMode)
			{
				FParentBiDiMode = Value;
				ParentBiDiModeChanged();
			}
		}
		
		internal void SetWindowHandle([HWND] uint Value)
		{
			unchecked
			{
				FWindowHandle = Value;
				// The snapshot is recomputed against the new window, and an empty one is built
				// when the handle is 0.
				UpdateImage();
				if (SysUtils.SysLocale.MiddleEast && (Value != 0)) 
				{
					// With a non-zero handle in a Middle East locale, the direction is re-read
					// from the parent control when inherited; otherwise AdjustBiDiBehavior forces
					// the explicit mode back onto the native menu.
					if (FParentBiDiMode)
						ParentBiDiModeChanged();
					else
						AdjustBiDiBehavior();
				}
			}
		}
		
		internal void ImageListChange(object Sender)
		{
			// Only changes from the list currently assigned matter; a stale link from an earlier
			// list is ignored.
			if (object.Equals(Sender, Images))
				UpdateItems();
		}
		
		internal bool IsBiDiModeStored()
		{
			bool result = !FParentBiDiMode;
			return result;
		}
		
		/// <summary>
		/// Returns true and stores the new snapshot when it differs from FMenuImage according to
		/// Menus.ImageEqual; otherwise the stored snapshot stays and the result is false.
		/// </summary>
		internal bool UpdateImage()
		{
			bool result = false;
			byte[] NewMenuImage = new byte[0];
			if (FWindowHandle != 0)
				NewMenuImage = this.BuildMenuImage(this.Handle);
			if (!Menus.ImageEqual(FMenuImage, NewMenuImage))
			{
				result = true;
				FMenuImage = NewMenuImage;
			}
			return result;
		}
		
		internal TMenuAutoFlag GetAutoHotkeys()
		{
			// The item keeps its own flag type, so the value is translated through the Menus
			// lookup table indexed by the enum's ordinal; the setter below uses the reverse table.
			TMenuAutoFlag result = (TMenuAutoFlag)Menus.cItemAutoFlagToMenu[(int)Items.FAutoHotkeys];
			return result;
		}
		
		internal void SetAutoHotkeys([In] TMenuAutoFlag Value)
		{
			Items.FAutoHotkeys = (TMenuItemAutoFlag)Menus.cMenuAutoFlagToItem[(int)Value];
		}
		
		internal TMenuAutoFlag GetAutoLineReduction()
		{
			TMenuAutoFlag result = (TMenuAutoFlag)Menus.cItemAutoFlagToMenu[(int)Items.FAutoLineReduction];
			return result;
		}
		
		internal void SetAutoLineReduction([In] TMenuAutoFlag Value)
		{
			Items.FAutoLineReduction = (TMenuItemAutoFlag)Menus.cMenuAutoFlagToItem[(int)Value];
		}

		/// <summary>
		/// Serialises each top-level item at a position as its caption bytes followed by state
		/// markers and a ';' separator, giving a compact value that UpdateImage can compare.
		/// </summary>
		internal byte[] BuildMenuImage([HMENU] uint Menu)
		{
			unchecked
			{
				int max = 512;
				byte[] result = new byte[max];
				int pos = 0;
				int cnt = Windows.GetMenuItemCount(Menu);
				for (int i = 0;i < cnt; i++) 
				{
					// Flag 1024 is MF_BYPOSITION, so i is a position and not a command ID.
					string s = this.DoGetMenuString(Menu, (uint)i, 1024);
					byte[] tmp = Elrevia.Delphi.Units.System.BytesOf(s);
					int sLen = tmp != null ? tmp.Length : 0;
					// The +4 reserves room for up to three state bytes plus the separator.
					// Example: with max 512, pos 500 and a 20-byte caption, 524 > 512, so the
					// buffer doubles to 1024 before copying.
					while (pos + sLen + 4 > max) 
					{
						max += max;
						Array.Resize(ref result, max);
					}
					Array.Copy(tmp, 0, result, pos, tmp != null ? tmp.Length : 0);
					pos += tmp != null ? tmp.Length : 0;
					// Bit 2 is MF_DISABLED, 64 is MF_MENUBREAK and 1 is MF_GRAYED; each one that
					// is set appends its own marker byte ('$', '@' or '#' in ASCII).
					int stat = unchecked((ushort)(int)Windows.GetMenuState(Menu, (uint)i, 1024));
					if ((stat & 2) != 0) 
					{
						result[pos] = 36;
						pos++;
					}
					if ((stat & 64) != 0) 
					{
						result[pos] = 64;
						pos++;
					}
					if ((stat & 1) != 0) 
					{
						result[pos] = 35;
						pos++;
					}
					result[pos] = 59;
					pos++;
				}
				// Trims the spare capacity so that two equal menus give arrays of equal length.
				Array.Resize(ref result, pos);
				return result;
			}
		}
		
		/// <summary>
		/// Toggles BiDiMode to the opposite value and then restores it, so DoBiDiModeChanged runs
		/// through SetBiDiMode and reapplies the right-to-left flags to the native menu even when
		/// the stored mode has not changed.
		/// </summary>
		protected internal void AdjustBiDiBehavior()
		{
			if (SysUtils.SysLocale.MiddleEast) 
			{
				TBiDiMode imd = FBiDiMode;
				bool ipbd = FParentBiDiMode;
				try 
				{
					if (BiDiMode == TBiDiMode.bdLeftToRight)
						BiDiMode = TBiDiMode.bdRightToLeft;
					else
						BiDiMode = TBiDiMode.bdLeftToRight;
				}
				finally
				{
					BiDiMode = imd;
					// Restoring BiDiMode through the setter clears FParentBiDiMode, so the saved
					// flag is written back last.
					FParentBiDiMode = ipbd;
				}
			}
		}
		
		protected internal virtual void DoChange(TMenuItem Source, bool Rebuild)
		{
			if (FOnChange != null)
				FOnChange(this, Source, Rebuild);
		}
		
		protected internal void DoBiDiModeChanged()
		{
			// Reads the type of the item at position 0 (the third argument is a true fByPosition)
			// and changes its right-to-left flags only when they disagree with IsRightToLeft.
			if (SysUtils.SysLocale.MiddleEast && (WindowHandle != 0)) 
			{
				uint Info = GetHandle();
				unchecked
				{
					tagMENUITEMINFO NewInfo = default(tagMENUITEMINFO);
					// 44 is the size of MENUITEMINFO without its last member, and fMask 16 is
					// MIIM_TYPE, so the call fills fType and copies the caption into the 80-byte
					// buffer allocated below.
					NewInfo.cbSize = 44;
					NewInfo.fMask = 16;
					NewInfo.cch = 80;
					NewInfo.dwTypeData = Marshal.AllocHGlobal(80);
					try
					{
						if ((int)Windows.GetMenuItemInfo(Info, 0, (LongBool)(-1), ref NewInfo) != 0)
						{
							// 0x6000 combines MFT_RIGHTORDER and MFT_RIGHTJUSTIFY; the test is
							// true when either bit is set. If that already matches the wanted
							// direction, the method returns and the finally block still frees the
							// buffer.
							if (Convert.ToBoolean(NewInfo.fType & 0x00006000) == IsRightToLeft())
							{
								Elrevia.Delphi.Units.System.bns = null;
								return;
							}
							// Clears both bits and sets them again only for right-to-left, then
							// redraws the menu bar if the write succeeded.
							NewInfo.fType = (NewInfo.fType & (~0x00006000u)) | (IsRightToLeft() ? 0x00006000u : 0u);
							NewInfo.fMask = 16;
							if ((int)Windows.SetMenuItemInfo(Info, 0, (LongBool)(-1), ref NewInfo) != 0)
								Windows.DrawMenuBar(WindowHandle);
						}
					}
					finally
					{
						Marshal.FreeHGlobal(NewInfo.dwTypeData);
						
					}
				}
			}
		}

		// Extracts menu item strings from menus. For owner-drawn menus the
		// caption of the corresponding TMenuItem is used.
		
		protected internal string DoGetMenuString([HMENU] uint Menu, uint ItemID, uint Flag)
		{
			string result;
			// Native item strings are not used for owner-drawn menus, so the caption comes from
			// the matching TMenuItem. Bit 16 (MF_POPUP) marks a submenu, which is matched by its
			// submenu handle; other items are matched by command ID.
			if (IsOwnerDraw()) 
			{
				TMenuItem Item = null;
				int Stat = unchecked((ushort)(int)Windows.GetMenuState(Menu, ItemID, Flag));
				if ((Stat & 16) != 0) 
				{
					Menu = Windows.GetSubMenu(Menu, (int)ItemID);
					Item = FindItem((int)Menu, TFindItemKind.fkHandle);
				}
				else
				{
					ItemID = Windows.GetMenuItemID(Menu, (int)ItemID);
					// GetMenuItemID returns uint.MaxValue (-1) when no command ID exists; in that
					// case and when no item is found the result is an empty string.
					if (ItemID != uint.MaxValue)
						Item = FindItem((int)ItemID, TFindItemKind.fkCommand);
				}
				if (Item != null)
					result = Item.Caption;
				else
					result = "";
			}
			else
			{
				// The native caption is read into a 1024-character buffer, so longer captions are
				// truncated.
				StringBuilder sb = new StringBuilder((1024));
				Windows.GetMenuString(Menu, ItemID, sb, sb.Capacity, Flag);
				result = sb.ToString();
			}
			return result;
		}
		
		[return: HMENU]
		protected internal virtual uint GetHandle()
		{
			uint result;
			if (FItems == null)
				result = 0;
			else
				result = FItems.GetHandle();
			return result;
		}
		
		protected internal bool IsOwnerDraw()
		{
			int tmp;
			// A menu counts as owner-drawn when OwnerDraw is set or an image list is assigned.
			if (!OwnerDraw && (Images == null))
				tmp = 0;
			else
				tmp = 1;
			bool result = tmp != 0;
			return result;
		}
		
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			// MenuChanged suppresses notifications during loading, so one DoChange with no source
			// and no rebuild is raised once loading is complete.
			DoChange(null, false);
		}
		
		void u.Loaded()
		{
			this.Loaded();
		}
		
		protected internal virtual void MenuChanged(object Sender, TMenuItem Source, bool Rebuild)
		{
			// Item changes during loading or destruction are dropped; Loaded raises a single
			// catch-up notification instead.
			if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)
				DoChange(Source, Rebuild);
		}
		
		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (object.Equals(AComponent, Images))
			{
				if (Operation == TOperation.opRemove)
					Images = null;
			}
		}
		
		void u.Notification(Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}
		
		protected internal virtual void SetChildOrder(Component Child, int Order)
		{
			FItems.SetChildOrder(Child, Order);
		}
		
		void u.SetChildOrder(Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}
		
		// Updates owner-draw info of all menu items.
		
		protected internal void UpdateItems()
		{
			// Applies Menus.UpdateItem to the merged menu and then to the item tree, both reached
			// from FItems.
			Menus.IterateMenus(new TIterator(Menus.UpdateItem), FItems.FMerged, FItems);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMenuChangeEvent get_OnChange()
		{
			TMenuChangeEvent result = FOnChange;
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TMenuChangeEvent Value)
		{
			FOnChange = Value;
		}
		
		[Browsable(false)]
		protected internal event TMenuChangeEvent OnChange
		{
			// Adding a handler replaces any existing one because a single delegate field is
			// stored; removing clears it only when the same delegate is passed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnChange(value);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (this.get_OnChange() == value)
					this.set_OnChange(null);
			}
			
		}
		
		public TMenu(Component AOwner) : base()
		{
			// Order matters: the item tree and its change handler are set up before anything else
			// can call MenuChanged or GetHandle.
			TComponentHelper.Create(this, AOwner);
			FItems = new TMenuItem(this);
			FItems.FOnChange = new TMenuChangeEvent(MenuChanged);
			FItems.FMenu = this;
			FImageChangeLink = new TChangeLink();
			FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
			// A new menu follows its parent's direction and uses automatic hotkeys and line
			// reduction until told otherwise.
			FParentBiDiMode = true;
			FItems.FAutoHotkeys = TMenuItemAutoFlag.maAutomatic;
			FItems.FAutoLineReduction = TMenuItemAutoFlag.maAutomatic;
			ParentBiDiModeChanged();
		}
		
		public virtual TMenuItem CreateMenuItem()
		{
			TMenuItem result;
			result = new TMenuItem(this);
			return result;
		}
		
		public virtual void Dispose()
		{
			if (!Disposed_) 
			{
				// The guard flag is set only after base disposal, so a second call does nothing.
				FItems.Free();
				FImageChangeLink.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public bool DispatchCommand(ushort ACommand)
		{
			TMenuItem Item;
			bool result = false;
			// Returns true only when an item owns the command ID; that item's Click runs before
			// the method returns.
			Item = this.FindItem(ACommand, TFindItemKind.fkCommand);
			if (Item != null) 
			{
				Item.Click();
				result = true;
			}
			return result;
		}
		
		public bool DispatchPopup([HMENU] uint AHandle)
		{
			TMenuItem Item;
			bool Changed;
			bool result = false;
			// Called for a popup handle before it is shown: the owning item's actions are updated
			// outside design mode, its Click runs, and hotkeys and separators are recalculated,
			// with the native handle rebuilt only if either pass changed something.
			Item = FindItem((int)AHandle, TFindItemKind.fkHandle);
			if (Item != null) 
			{
				if ((TComponentHelper.get_ComponentState(Item) & TComponentState.csDesigning) == 0)
					Item.InitiateActions();
				Item.Click();
				Changed = Item.InternalRethinkHotkeys(false);
				Changed = Item.InternalRethinkLines(false) || Changed;
				if (Changed)
					Item.RebuildHandle();
				if (Forms.Application.MainForm != null) 
				{
					TForm CurForm = Forms.Application.MainForm;
					// 0x234 is WM_MDIREFRESHMENU; when this item is the MDI form's window menu and
					// the refresh reports a new menu, the main form's menu bar is redrawn.
					if (CurForm.FormStyle == TFormStyle.fsMDIForm && object.Equals(CurForm.WindowMenu, Item) && Menus.SendMessage(CurForm.ClientHandle, 0x234, 0, 0) != 0)
						Windows.DrawMenuBar(CurForm.Handle);
				}
				result = true;
				return result;
			}
			// No item owns the handle; a runtime popup menu then updates actions for its root
			// items, and the result stays false.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && this is TPopupMenu)
				FItems.InitiateActions();
			return result;
		}
		
		// Finds the menu item by handle, command or shortcut.
		
		public TMenuItem FindItem(int Value, TFindItemKind Kind)
		{
			// The record carries the search key and the callback that IterateMenus calls for each
			// item; FoundItem stays null when no item matches.
			db CompareRecord = new db();
			CompareRecord.Value = Value;
			CompareRecord.Kind = Kind;
			Menus.IterateMenus(new TIterator(CompareRecord.Find), FItems.FMerged, FItems);
			TMenuItem result = CompareRecord.FoundItem;
			return result;
		}
		
		public virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			FItems.GetChildren(Proc, Root);
		}
		
		// Gets the help context associated with a menu item, given by handle or,
		// if ByCommand is True, by command. Parent items are searched when the
		// item has no help context. If nothing is found, Result is 0.
		
		public THelpContext GetHelpContext(int Value, bool ByCommand)
		{
			TMenuItem Item;
			THelpContext result = (THelpContext)0;
			TFindItemKind Kind = TFindItemKind.fkHandle;
			if (ByCommand)
				Kind = TFindItemKind.fkCommand;
			// A popup menu's own handle maps to the popup's help context. Otherwise the search
			// climbs parents from the found item: e.g. an item with context 0 under a parent with
			// 20 returns 20, and 0 is returned when no ancestor has one.
			if (Kind == TFindItemKind.fkHandle && this is TPopupMenu && (int)((TPopupMenu)this).Handle == Value)
				result = ((TPopupMenu)this).HelpContext;
			else
			{
				Item = this.FindItem(Value, Kind);
				while (Item != null && Item.FHelpContext == (THelpContext)0)
					Item = Item.FParent;
				if (Item != null)
					result = Item.FHelpContext;
			}
			return result;
		}
		
		[Browsable(false)]
		public TCustomImageList Images
		{
			get
			{
				TCustomImageList result = FImages;
				return result;
			}
			
			set
			{
				this.SetImages(value);
			}
			
		}
		
		public bool IsRightToLeft()
		{
			int tmp;
			// Right-to-left applies only in a Middle East system locale and when BiDiMode is not
			// bdLeftToRight.
			if (!SysUtils.SysLocale.MiddleEast || (BiDiMode == TBiDiMode.bdLeftToRight))
				tmp = 0;
			else
				tmp = 1;
			bool result = tmp != 0;
			return result;
		}
		
		public virtual bool IsShortCut(ref TWMKey Message)
		{
			unchecked
			{
				di Info;
				// A shared stack of item holders records the shortcut search in progress: the root
				// holder is pushed for the whole call and each found item's holder for the
				// duration of its click.
				Info.ShortCut = Menus.ShortCutFromMessage(Message);
				aao Response;
				dh ShortCutItems_S = new dh(FItems);
				Info.ShortCutItem = new dh(null);
				Menus.ShortCutItems.Push(ShortCutItems_S);
				try
				{
					// A click that reports crShortCutMoved makes the search repeat for the same
					// shortcut; the loop also ends once ShortCutItems_S.Value is null.
					do
					{
						Response = aao.crDisabled;
						Info.ShortCutItem.Value = this.FindItem((ushort)Info.ShortCut, TFindItemKind.fkShortCut);
						if (Info.ShortCutItem.Value != null)
						{
							Menus.ShortCutItems.Push(Info.ShortCutItem);
							try
							{
								Response = ClickShortCutItem(this, ref Info, ref Info.ShortCutItem.Value, 0);
							}
							finally
							{
								Menus.ShortCutItems.Pop();
							}
						}
					}
					while ((ShortCutItems_S.Value != null) && (Response == aao.crShortCutMoved));
				}
				finally
				{
					Menus.ShortCutItems.Pop();
				}
				int tmp;
				// Returns false only when no item with the shortcut was found and the root holder
				// is still set; every other outcome reports the key as handled.
				if ((Info.ShortCutItem.Value == null) && (ShortCutItems_S.Value != null))
					tmp = 0;
				else
					tmp = 1;
				bool result = tmp != 0;
				return result;
			}
		}
		
		public void ParentBiDiModeChanged()
		{
			if (FParentBiDiMode) 
			{
				// Copies the direction of the control that owns the window; SetBiDiMode clears
				// FParentBiDiMode, so it is set back to true. Nothing changes when no control is
				// found.
				TWinControl PC = Controls.FindControl(WindowHandle);
				if (PC != null) 
				{
					BiDiMode = PC.BiDiMode;
					FParentBiDiMode = true;
				}
			}
		}
		
		
		public void ParentBiDiModeChanged(object AControl)
		{
			if (FParentBiDiMode) 
			{
				// Same as the overload above, but the parent is given directly and cast to
				// TControl.
				BiDiMode = ((TControl)AControl).BiDiMode;
				FParentBiDiMode = true;
			}
		}
		
		
		/// <summary>
		/// Answers WM_MENUCHAR for key User: the high word of Result is 1 (close), 2 (execute) or 3
		/// (select) and the low word is an item position. Accelerator matches are tried first;
		/// first-letter matches only when none was found.
		/// </summary>
		public void ProcessMenuChar(TWMMenuChar Message)
		{
			unchecked
			{
				int I;
				ushort MenuInfo;
				int AccIndex = -1;
				int Count;
				int FirstSubItem = -1;
				int FirstDisabled = -1;
				Message.Result = 0;
				Count = Windows.GetMenuItemCount(Message.Menu);
				for (I = 0; I < Count; I++) 
				{
					MenuInfo = unchecked((ushort)(int)Windows.GetMenuState(Message.Menu, (uint)I, 1024));
					if (IsAccelItem(this, Message.Menu, MenuInfo, I, Message.User)) 
					{
						// Bit 2 (MF_DISABLED) on a matching item marks it with -2 unless an
						// enabled match was already seen; an enabled match later still replaces -2
						// because -2 is below zero.
						if ((MenuInfo & 2) != 0)
						{
							if (AccIndex < 0)
								AccIndex = -2;
						}
						else
						{
							// One enabled match gives execute (2); a second gives select (3). Bit
							// 128 (MF_HILITE) records the highlighted match, and FirstDisabled is
							// set to matching items that come after it.
							if (AccIndex < 0)
							{
								AccIndex = I;
								Message.Result = 2;
							}
							else
								Message.Result = 3;
							if ((MenuInfo & 128) != 0)
								FirstSubItem = I;
							else if (FirstSubItem >= 0)
								FirstDisabled = I;
						}
					}
				}
				// Every accelerator match was disabled, so the menu is closed: 65536 is 1 shifted
				// into the high word.
				if (AccIndex < -1)
				{
					Message.Result = 65536;
					return;
				}
				if (AccIndex < 0) 
				{
					for (I = 0; I < Count; I++) 
					{
						MenuInfo = unchecked((ushort)(int)Windows.GetMenuState(Message.Menu, (uint)I, 1024));
						if (IsFirstLetterItem(this, Message.Menu, MenuInfo, I, Message.User)) 
						{
							if ((MenuInfo & 2) != 0)
							{
								// A disabled first-letter match closes the menu and ends the scan
								// at once.
								Message.Result = 65536;
								break;
							}
							else if (AccIndex < 0)
							{
								AccIndex = I;
								Message.Result = 2;
							}
							else
								Message.Result = 3;
							if ((MenuInfo & 128) != 0)
								FirstSubItem = I;
							else if (FirstSubItem >= 0)
								FirstDisabled = I;
						}
					}
				}
				// Example: a single match at position 3 gives (2 << 16) | 3 = 131075. With several
				// matches the select result points past the highlighted match, or at the first
				// match when none follows it.
				if (Message.Result == 2)
					Message.Result = Message.Result << 16 | AccIndex;
				else if (Message.Result == 3) 
				{
					unchecked
					{
						if (FirstDisabled < 0)
							FirstDisabled = AccIndex;
						Message.Result = Message.Result << 16 | FirstDisabled;
					}
				}
			}
		}

		
		[Browsable(false)]
		public TMenuAutoFlag AutoHotkeys
		{
			get
			{
				TMenuAutoFlag result;
				result = GetAutoHotkeys();
				return result;
			}
			
			[param: In]
			set
			{
				SetAutoHotkeys(value);
			}
		}
		
		[Browsable(false)]
		public TMenuAutoFlag AutoLineReduction
		{
			get
			{
				TMenuAutoFlag result;
				result = GetAutoLineReduction();
				return result;
			}
			
			[param: In]
			set
			{
				SetAutoLineReduction(value);
			}
		}
		
		
		public TBiDiMode BiDiMode
		{
			get
			{
				TBiDiMode result = FBiDiMode;
				return result;
			}
			
			set
			{
				this.SetBiDiMode(value);
			}
			
		}
		
		/// <summary>
		/// BiDiMode is worth streaming only when it is not inherited from the parent.
		/// </summary>
		public bool stored_BiDiMode()
		{
			bool result = this.IsBiDiModeStored();
			return result;
		}
		
		[Browsable(false)]
		public uint Handle
		{
			[return: HMENU]
			get
			{
				uint result = this.GetHandle();
				return result;
			}
			
		}
		
		[Browsable(false)]
		public bool OwnerDraw
		{
			get
			{
				bool result = FOwnerDraw;
				return result;
			}
			
			set
			{
				this.SetOwnerDraw(value);
			}
			
		}
		
		[Browsable(false)]
		public bool ParentBiDiMode
		{
			get
			{
				bool result = FParentBiDiMode;
				return result;
			}
			
			set
			{
				this.SetParentBiDiMode(value);
			}
			
		}
		
		[Browsable(false)]
		public uint WindowHandle
		{
			[return: HWND]
			get
			{
				uint result = FWindowHandle;
				return result;
			}
			
			[param: HWND]
			set
			{
				this.SetWindowHandle(value);
			}
			
		}

		[Browsable(true)]
		public TMenuItem Items
		{
			get
			{
				TMenuItem result = FItems;
				return result;
			}
			
		}
		/// <summary>
		/// The component services below forward to the shared helpers; each explicit interface
		/// implementation calls the virtual member, so overrides in descendants take effect.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}
		
		[return: TComponentName]
		public string get_Name()
		{
			string result = GetName();
			return result;
		}

		protected internal virtual void SetName([In] [TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}
		
		void u.SetName(string NewName)
		{
			this.SetName(NewName);
		}
		
		public void set_Name([In] [TComponentName] string NewName)
		{
			SetName(NewName);
		}
		
		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}
		[return: Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}
		
		[Variant]
		[Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get
			{
				object result = GetTag();
				return result;
			}
			
			[param: Variant]
			set
			{
				SetTag(value);
			}
			
		}

		protected internal void SetTag([Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}

		protected internal void ChangeName([In] [TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}
		
		void ac.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}
		
		Component u.GetChildOwner()
		{
			return this.GetChildOwner();
		}
		
		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}
		
		Component u.GetChildParent()
		{
			return this.GetChildParent();
		}
		
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}
		
		MarshalByRefObject ac.GetOwner()
		{
			return this.GetOwner();
		}
		
		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}
		
		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		
		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}
		
		void u.PaletteCreated()
		{
			this.PaletteCreated();
		}
		
		protected internal virtual void ReadState(TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}
		
		void u.ReadState(TReader Reader)
		{
			this.ReadState(Reader);
		}
		
		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}

		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		
		protected internal void SetInline(bool Value)
		{
			TComponentHelper.SetInline(this, Value);
		}
		
		protected internal void SetDesignInstance(bool Value)
		{
			TComponentHelper.SetDesignInstance(this, Value);
		}
		
		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}
		
		void u.Updating()
		{
			this.Updating();
		}
		
		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}
		
		void u.Updated()
		{
			this.Updated();
		}
		
		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		
		void u.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}
		
		protected internal virtual void ValidateContainer(Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}
		
		void u.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}
		
		protected internal virtual void ValidateInsert(Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}
		
		void u.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}
		
		protected internal virtual void WriteState(TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}
		
		void u.WriteState(TWriter Writer)
		{
			this.WriteState(Writer);
		}
		
		public void DestroyComponents()
		{
			TComponentHelper.DestroyComponents(this);
		}
		
		public void Destroying()
		{
			TComponentHelper.Destroying(this);
		}
		
		public virtual bool ExecuteAction(TBasicAction Action)
		{
			return TComponentHelper.ExecuteAction(this, Action);
		}
		
		public Component FindComponent([In] string AName)
		{
			return TComponentHelper.FindComponent(this, AName);
		}
		
		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}
		
		public void RemoveFreeNotification(Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		
		public TComponentEnumerator GetEnumerator()
		{
			return TComponentHelper.GetEnumerator(this);
		}
		
		public virtual Component GetParentComponent()
		{
			return TComponentHelper.GetParentComponent(this);
		}
		
		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}
		
		public virtual bool HasParent()
		{
			return TComponentHelper.HasParent(this);
		}
		
		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}
		
		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}
		
		public virtual void SetParentComponent(Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}
		
		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		
		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}
		
		public bool IsImplementorOf([In] [IInterface] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}
		
		public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		
		public static void ChangeComponentName(Component Instance, [In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		
		public static void SetComponentParent(Component Instance, Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}
		
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		
		void ac.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		/// <summary>
		/// Instance and class-level object services below forward to TObjectHelper; the class-level
		/// ones receive the TMenu.qm instance as Self.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(Elrevia.Delphi.e))]
		public Elrevia.Delphi.e ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static string ClassName(TMenu.qm Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static bool ClassNameIs(TMenu.qm Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		[return: TAliasType(typeof(Elrevia.Delphi.e))]
		public static Elrevia.Delphi.e ClassParent(TMenu.qm Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static Type ClassInfo(TMenu.qm Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static bool InheritsFrom(TMenu.qm Self, Elrevia.Delphi.e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static MemberInfo MethodAddress(TMenu.qm Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(MethodKind.mkClassProcedure)]
		public static string MethodName(TMenu.qm Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces the Menus class constructor to run first, so its lookup tables and shortcut stack
		/// exist before any TMenu code uses them.
		/// </summary>
		static TMenu()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
		}
		/// <summary>
		/// Walks N parents up from Item, e.g. N = 2 gives the grandparent; the result is null when
		/// the chain is shorter than N.
		/// </summary>
		private static TMenuItem AncestorAt(TMenuItem Item, int N)
		{
			unchecked
			{
				TMenuItem result = Item;
				while ((N > 0) && (result != null))
				{
					result = result.Parent;
					N--;
				}
				return result;
			}
		}

		// Simulates menu item selection by its shortcut, clicking parent items
		// first.
		
		private static aao ClickShortCutItem([In] TMenu Self, [In] ref di d, ref TMenuItem Item, int Level)
		{
			// Clicks the ancestors from the root downward before the item itself, with Level
			// counting steps up from the shortcut item. If an ancestor's click reports crDisabled
			// or crShortCutFreed, this item is not clicked.
			unchecked
			{
				aao result = aao.crClicked;
				TMenuItem Parent = Item.Parent;
				if (Parent != null)
					result = ClickShortCutItem(Self, ref d, ref Parent, Level + 1);
				switch (result)
				{
					case aao.crDisabled:
						break;
						
					case aao.crShortCutFreed:
						break;
						
					default:
						if (result == aao.crShortCutMoved)
						{
							// After a move the shortcut is looked up again; if no item has it now,
							// the result is crShortCutFreed.
							if (((d.ShortCutItem.Value == null) || (d.ShortCutItem.Value.ShortCut != d.ShortCut)))
							{
								d.ShortCutItem.Value = Self.FindItem((ushort)d.ShortCut, TFindItemKind.fkShortCut);
								if (d.ShortCutItem.Value == null)
								{
									result = aao.crShortCutFreed;
									break;
								}
							}
							// The item at this level is re-derived from the new shortcut item and
							// used only if its parent is still the one just clicked; at Level 0
							// the re-found item itself is clicked as normal.
							Item = AncestorAt(d.ShortCutItem.Value, Level);
							if ((Item == null) || !object.Equals(Item.Parent, Parent))
								break;
							if (Level == 0)
								result = aao.crClicked;
						}
						if (Item.Enabled)
						{
							try
							{
								if ((TComponentHelper.get_ComponentState(Self) & TComponentState.csDesigning) == 0)
									Item.InitiateActions();
								Item.Click();
								// After the click, a missing shortcut item, or a different item
								// whose shortcut no longer matches, reports crShortCutMoved so the
								// caller repeats the search.
								if (d.ShortCutItem.Value == null || !object.Equals(Item, d.ShortCutItem.Value) && d.ShortCutItem.Value.ShortCut != d.ShortCut)
									result = aao.crShortCutMoved;
							}
							catch (System.Exception Ex)
							{
								// The thrown object, unwrapped if it is not an Exception, is
								// stored in a shared field only while Application.HandleException
								// runs, so one failing click does not stop the shortcut handling.
								object E = Ex is RuntimeWrappedException ? ((RuntimeWrappedException)Ex).WrappedException : Ex;
								Elrevia.Delphi.Units.System.bns = E;
								Forms.Application.HandleException(Self);
								Elrevia.Delphi.Units.System.bns = null;
							}
						}
						else
							result = aao.crDisabled;
						break;
				}
				return result;
			}
		}
		
		/// <summary>
		/// Finds the item behind a native position (bit 16 = MF_POPUP, matched by submenu handle;
		/// others by command ID) and reports whether C is its caption's accelerator; false when no
		/// item is found.
		/// </summary>
		private static bool IsAccelItem([In] TMenu Self, [HMENU] uint Menu, ushort State, int I, char C)
		{   
			TMenuItem Item = null;
			uint MenuItem;
			if ((State & 16) != 0)
			{
				Menu = Windows.GetSubMenu(Menu, I);
				Item = Self.FindItem((int)Menu, TFindItemKind.fkHandle);
			}
			else
			{
				MenuItem = Windows.GetMenuItemID(Menu, I);
				if (MenuItem != uint.MaxValue)
					Item = Self.FindItem((int)MenuItem, TFindItemKind.fkCommand);
			}
			bool result;
			if (Item != null)
				result = Forms.IsAccel(C, Item.Caption);
			else
				result = false;
			return result;
		}
		
		private static bool IsFirstLetterItem([In] TMenu Self, [HMENU] uint Menu, ushort State, int I, char C)
		{   
			TMenuItem Item;
			if ((State & 16) != 0)
			{
				Menu = Windows.GetSubMenu(Menu, I);
				Item = Self.FindItem((int)Menu, TFindItemKind.fkHandle);
			}
			else
			{
				Item = Self.FindItem((int)Menu, TFindItemKind.fkHandle);
				if (Item != null && I < Item.Count)
					Item = Item[I];
			}
			bool result;
			// Matches when the caption is non-empty, its first character equals C
			// case-insensitively, and GetHotkey finds no hotkey in it, so items with an
			// accelerator are left to IsAccelItem.
			if (Item != null && (Elrevia.Delphi.Units.System.bpe(Item.Caption, "") != 0))
			{
				int tmp;
				if (SysUtils.WideCompareText(Elrevia.Delphi.Units.System.bps(Item.Caption[0]), Elrevia.Delphi.Units.System.bps(C)) == 0)
					tmp = Elrevia.Delphi.Units.System.bpe(Menus.GetHotkey(Item.Caption), "") == 0 ? 1 : 0;
				else
					tmp = 0;
				result = tmp != 0;
			}
			else
				result = false;
			return result;
		}
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class qm : Elrevia.Delphi.e
		{
			
			/// <summary>
			/// Single shared instance, created by the static constructor.
			/// </summary>
			public static TMenu.qm bdu;
			public qm() : base()
			{
				// Records TMenu as the type this object describes.
				this.FInstanceTypeHandle = typeof(TMenu).TypeHandle;
			}
			
			static qm()
			{
				bdu = new TMenu.qm();
				// Runs TMenu's static constructor as well, so the Menus tables are also ready.
				RuntimeHelpers.RunClassConstructor(typeof(TMenu).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result;
				// Creates a new TMenu for the given owner.
				result = new TMenu(AOwner);
				return result;
			}
			
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
	}
}
