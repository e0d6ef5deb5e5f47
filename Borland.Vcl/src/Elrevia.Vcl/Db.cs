/*
 * Links a detail dataset to chosen fields of a master data source. The link keeps the master
 * fields named in FieldNames in Fields and tells the detail through OnMasterChange or
 * OnMasterDisable when they change. ActiveChanged rebuilds that list when activity, layout or the
 * names change, and RecordChanged fires OnMasterChange for edits to a tracked field. Each event
 * holds one handler, read and written under the instance lock.
 */
using Elrevia.Delphi;
using System.ComponentModel;

namespace Elrevia.Vcl
{
	using System.Runtime.InteropServices;
	using System;

	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.Db")]
	public class TMasterDataLink : TDetailDataLink
	{
		/// <summary>
		/// The detail dataset returned by GetDetailDataSet; the events fire only while it is
		/// active.
		/// </summary>
		internal TDataSet FDataSet;
		internal string FFieldNames;
		/// <summary>
		/// Created without ownership, so Clear and FreeAndNil drop the entries without freeing the
		/// fields.
		/// </summary>
		internal TObjectList FFields;
		internal TNotifyEvent FOnMasterChange;
		internal TNotifyEvent FOnMasterDisable;

		/// <summary>
		/// Nothing happens when bpe returns zero for the old and new names; otherwise the list is
		/// rebuilt at once.
		/// </summary>
		internal void SetFieldNames([In] string Value)
		{
			if (Elrevia.Delphi.Units.System.bpe(FFieldNames, Value) != 0)
			{
				FFieldNames = Value;
				ActiveChanged();
			}
		}

		/// <summary>
		/// On failure the list is cleared before rethrowing, so Fields is never left half-filled. A
		/// detail dataset that is active and not being destroyed gets OnMasterChange when the link
		/// is active with at least one field, and OnMasterDisable otherwise.
		/// </summary>
		protected internal override void ActiveChanged()
		{
			FFields.Clear();
			if (Active)
			{
				try
				{
					DataSet.GetFieldList(FFields, FFieldNames);
				}
				catch
				{
					FFields.Clear();
					throw;
				}
			}
			if (FDataSet.Active && (TComponentHelper.get_ComponentState(FDataSet) & TComponentState.csDestroying) == 0)
			{
				if (Active && FFields.Count > 0)
				{
					if (FOnMasterChange != null)
						FOnMasterChange(this);
				}
				else if (FOnMasterDisable != null)
				{
					FOnMasterDisable(this);
				}
			}
		}

		protected internal override void CheckBrowseMode()
		{
			if (FDataSet.Active)
				FDataSet.CheckBrowseMode();
		}

		protected internal override TDataSet GetDetailDataSet()
		{
			return FDataSet;
		}

		protected internal override void LayoutChanged()
		{
			ActiveChanged();
		}

		/// <summary>
		/// Ignored while the master is in dsSetKey state, while the detail is inactive, or while no
		/// fields are tracked. A null Field, which stands for the whole record, or a tracked field
		/// fires OnMasterChange.
		/// </summary>
		protected internal override void RecordChanged(TField Field)
		{
			if (DataSource.State != TDataSetState.dsSetKey && FDataSet.Active && FFields.Count > 0)
			{
				if (Field == null || FFields.IndexOf(Field) >= 0)
				{
					if (FOnMasterChange != null)
						FOnMasterChange(this);
				}
			}
		}

		public TMasterDataLink(TDataSet DataSet)
		{
			FDataSet = DataSet;
			FFields = new TObjectList(false);
		}

		/// <summary>
		/// FreeAndNil takes a ref object, so the list goes through a local and the field ends up
		/// null.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				object fields = FFields;
				Elrevia.Vcl.Units.SysUtils.FreeAndNil(ref fields);
				FFields = fields as TObjectList;
				base.Dispose();
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public string FieldNames
		{
			get { return FFieldNames; }
			[param: In]
			set { SetFieldNames(value); }
		}

		[Browsable(false)]
		public TObjectList Fields
		{
			get { return FFields; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMasterChange()
		{
			return FOnMasterChange;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnMasterChange(TNotifyEvent Value)
		{
			FOnMasterChange = Value;
		}

		/// <summary>
		/// Adding replaces any earlier handler; removing clears it only when the same delegate is
		/// passed.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnMasterChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { set_OnMasterChange(value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnMasterChange() == (object)value)
					set_OnMasterChange(null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMasterDisable()
		{
			return FOnMasterDisable;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnMasterDisable(TNotifyEvent Value)
		{
			FOnMasterDisable = Value;
		}

		[Browsable(false)]
		public event TNotifyEvent OnMasterDisable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { set_OnMasterDisable(value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnMasterDisable() == (object)value)
					set_OnMasterDisable(null);
			}
		}

		static TMasterDataLink()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Db).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTMasterDataLink : TDetailDataLink.vb
		{
			public static TMasterDataLink.MetaTMasterDataLink Instance;

			public MetaTMasterDataLink()
			{
				FInstanceTypeHandle = typeof(TMasterDataLink).TypeHandle;
				FClassParent = TDetailDataLink.vb.bii;
			}

			static MetaTMasterDataLink()
			{
				Instance = new TMasterDataLink.MetaTMasterDataLink();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMasterDataLink).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(TDataSet DataSet)
			{
				return new TMasterDataLink(DataSet);
			}
		}
	}
}
