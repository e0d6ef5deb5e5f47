/*
 * Abstract base for read-only string lists that map names to a data set's items and rebuild
 * themselves on demand. The Updated flag gates reads: FindItem, GetCount and the subclass indexers
 * call Update when it is false. Update clears the list, calls the subclass's UpdateList and marks
 * the list current. Locked is true except during Update, and ListChanging, hooked to OnChanging in
 * the constructor, raises a database error whenever a change starts while locked.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi.Units;
using Elrevia.Delphi;
using Elrevia.Vcl.Units;

namespace Elrevia.Vcl
{
	[TUnitName("Elrevia.Vcl.Db")]
	public abstract class TFlatList : TStringList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TFlatListMeta : TStringList.ou
		{
			public static TFlatList.TFlatListMeta Instance;

			public virtual System.Object CreateInstance(TDataSet ADataSet)
			{
				System.Object result = Activator.CreateInstance(typeof(TFlatList), ADataSet);
				return result;
			}

			public TFlatListMeta()
			{
				this.FInstanceTypeHandle = typeof(TFlatList).TypeHandle;
				this.FClassParent = TStringList.ou.bce;
			}

			static TFlatListMeta()
			{
				TFlatList.TFlatListMeta.Instance = new TFlatList.TFlatListMeta();
				RuntimeHelpers.RunClassConstructor(typeof(TFlatList).TypeHandle);
			}
		}

		internal TDataSet FDataSet;

		internal Boolean FLocked;

		internal Boolean FUpdated;

		protected internal abstract void UpdateList();

		/// <summary>
		/// Keeps outside code from editing the list; only Update unlocks it.
		/// </summary>
		protected internal void ListChanging(System.Object Sender)
		{
			if (this.Locked)
			{
				Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(RTLConsts), "Elrevia.Vcl.RTLConsts:SReadOnlyProperty"), this.DataSet);
			}
		}

		/// <summary>
		/// Rebuilds if stale, then looks the name up; a missing name raises a formatted error
		/// naming it when MustExist is true, otherwise the result is null.
		/// </summary>
		protected internal System.Object FindItem([In] String Name, Boolean MustExist)
		{
			if (!this.Updated)
			{
				this.Update();
			}

			System.Int32 num = ((TStringList)(this)).IndexOf(Name);
			System.Object result;
			if (num > -1)
			{
				result = ((TStringList)(this)).GetObject(num);
			}
			else
			{
				if (MustExist)
				{
					System.String fmt = Elrevia.Delphi.Units.System.bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldNotFound");
					System.Object[] args = new System.Object[]
					{
						Name
					};
					Db.DatabaseErrorFmt(fmt, args, this.DataSet);
				}
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Rebuilds first so Count reflects current data set contents.
		/// </summary>
		protected internal override System.Int32 GetCount()
		{
			if (!this.Updated)
			{
				this.Update();
			}

			System.Int32 result = base.GetCount();
			return result;
		}

		protected internal virtual System.Boolean GetUpdated()
		{
			Boolean result = this.FUpdated;
			return result;
		}

		/// <summary>
		/// Starts locked and not updated, so the first read triggers a build.
		/// </summary>
		public TFlatList(TDataSet ADataSet)
		{
			this.FDataSet = ADataSet;
			base.set_OnChanging(new TNotifyEvent(this.ListChanging));
			this.FLocked = true;
		}

		/// <summary>
		/// Unlocking must come before Clear, or ListChanging would raise. If UpdateList throws,
		/// FUpdated stays false and the next read retries, while the finally block still ends the
		/// update and relocks the list.
		/// </summary>
		public void Update()
		{
			if (!this.Updated)
			{
				this.Locked = false;
				this.BeginUpdate();
				try
				{
					((TStringList)(this)).Clear();
					this.UpdateList();
					this.FUpdated = true;
				}
				finally
				{
					this.EndUpdate();
					this.Locked = true;
				}
			}
		}

		static TFlatList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}

		/// <summary>
		/// Setting false forces a rebuild on the next read; subclasses may override GetUpdated to
		/// add further conditions.
		/// </summary>
		protected internal Boolean Updated
		{
			get
			{
				Boolean result = this.GetUpdated();
				return result;
			}

			set
			{
				this.FUpdated = value;
			}
		}

		protected internal Boolean Locked
		{
			get
			{
				Boolean result = this.FLocked;
				return result;
			}

			set
			{
				this.FLocked = value;
			}
		}

		[Browsable(false)]
		public TDataSet DataSet
		{
			get
			{
				TDataSet result = this.FDataSet;
				return result;
			}
		}
	}
}
