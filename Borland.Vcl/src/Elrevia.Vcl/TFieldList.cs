/*
 * Builds a flat name-to-TField list for a data set, keyed by each field's FullName and including
 * fields nested inside ADT and array fields. Rebuilding is lazy through TFlatList: the indexer,
 * Find and FieldByName call Update when the list is stale, and Update calls UpdateList. UpdateList
 * then walks the data set's fields recursively.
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
	public class TFieldList : TFlatList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TFieldListMeta : TFlatList.TFlatListMeta
		{
			public static new TFieldList.TFieldListMeta Instance;

			public override System.Object CreateInstance(TDataSet ADataSet)
			{
				System.Object result = new TFieldList(ADataSet);
				return result;
			}

			public TFieldListMeta()
			{
				this.FInstanceTypeHandle = typeof(TFieldList).TypeHandle;
				this.FClassParent = TFlatList.TFlatListMeta.Instance;
			}

			static TFieldListMeta()
			{
				TFieldList.TFieldListMeta.Instance = new TFieldList.TFieldListMeta();
				RuntimeHelpers.RunClassConstructor(typeof(TFieldList).TypeHandle);
			}
		}

		/// <summary>
		/// Rebuilds first if stale, so Index follows the current flattened order.
		/// </summary>
		internal TField GetField(System.Int32 Index)
		{
			if (!this.Updated)
			{
				this.Update();
			}

			TField result = ((TStringList)(this)).get_Objects(Index) as TField;
			return result;
		}

		protected internal override void UpdateList()
		{
			TFieldList.AddFields(this, this.DataSet.FFields);
		}

		/// <summary>
		/// FullName already carries any parent qualification, so no prefix is passed down; an empty
		/// field list adds nothing.
		/// </summary>
		private static void AddFields([In] TFieldList Self, [In] TFields AFields)
		{
			System.Int32 num = 0;
			System.Int32 num2 = AFields.FList.Count - 1;
			System.Int32 num3 = num;
			Int32 local_5;
			if (num2 >= num3)
			{
				local_5 = num2 + 1;
				do
				{
					TField tField = AFields[num3];
					((TStringList)(Self)).AddObject(tField.FullName, tField);
					if (tField.DataType == TFieldType.ftADT || tField.DataType == TFieldType.ftArray)
					{
						// ADT and array fields recurse into their owned sub-fields, which are
						// listed right after their parent.
						TFieldList.AddFields(Self, (tField as TObjectField).FOwnedFields);
					}
					num3++;
				}
				while (num3 != local_5);
			}
		}

		public TFieldList(TDataSet ADataSet)
			: base(ADataSet)
		{
		}

		/// <summary>
		/// Raises a database error when no field has this name; Find returns null instead.
		/// </summary>
		public TField FieldByName([In] String Name)
		{
			TField result = (TField)this.FindItem(Name, true);
			return result;
		}

		public TField Find([In] String Name)
		{
			TField result = (TField)this.FindItem(Name, false);
			return result;
		}

		static TFieldList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}

		[IndexerName("Fields")]
		[Browsable(false)]
		public TField this[System.Int32 Index]
		{
			get
			{
				TField result = this.GetField(Index);
				return result;
			}
		}
	}
}
