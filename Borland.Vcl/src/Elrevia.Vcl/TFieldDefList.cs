/*
 * Flattens a data set's field definitions, nested children included, into a string list that maps
 * each qualified name to its TFieldDef. TFlatList supplies the lazy rebuild: the indexer, Find and
 * FieldByName call Update when the list is stale. UpdateList refreshes the data set's FieldDefs
 * while it is active, then AddFieldDefs walks them recursively. The list counts as current only
 * while both its own flag and the data set's FieldDefs are updated.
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
	public class TFieldDefList : TFlatList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TFieldDefListMeta : TFlatList.TFlatListMeta
		{
			public static new TFieldDefList.TFieldDefListMeta Instance;

			public override System.Object CreateInstance(TDataSet ADataSet)
			{
				System.Object result = new TFieldDefList(ADataSet);
				return result;
			}

			public TFieldDefListMeta()
			{
				this.FInstanceTypeHandle = typeof(TFieldDefList).TypeHandle;
				this.FClassParent = TFlatList.TFlatListMeta.Instance;
			}

			static TFieldDefListMeta()
			{
				TFieldDefList.TFieldDefListMeta.Instance = new TFieldDefList.TFieldDefListMeta();
				RuntimeHelpers.RunClassConstructor(typeof(TFieldDefList).TypeHandle);
			}
		}

		/// <summary>
		/// Rebuilds first if stale, so indexes refer to the current flattened order.
		/// </summary>
		internal TFieldDef GetFieldDef(System.Int32 Index)
		{
			if (!this.Updated)
			{
				this.Update();
			}

			TFieldDef result = ((TStringList)(this)).get_Objects(Index) as TFieldDef;
			return result;
		}

		/// <summary>
		/// Also depends on the data set's FieldDefs, so any change there makes this list stale.
		/// </summary>
		protected internal override System.Boolean GetUpdated()
		{
			System.Int32 num;
			if (this.FUpdated && this.DataSet.FieldDefs.Updated)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}

			Boolean result = num != 0;
			return result;
		}

		/// <summary>
		/// Adds each definition under ParentName + Name and recurses into children; e.g. ADT "Addr"
		/// with child "City" yields "Addr" and "Addr.City", and array "Phones" of Size 2 yields
		/// "Phones", "Phones[0]" and "Phones[1]".
		/// </summary>
		private static void AddFieldDefs([In] TFieldDefList Self, [In] String ParentName, [In] TFieldDefs FieldDefs)
		{
			System.Int32 num = 0;
			// An empty FieldDefs gives num2 = -1, so the loop body is skipped.
			System.Int32 num2 = FieldDefs.Count - 1;
			System.Int32 num3 = num;
			Int32 local_6;
			if (num2 >= num3)
			{
				local_6 = num2 + 1;
				do
				{
					TFieldDef tFieldDef = FieldDefs[num3];
					String text = ParentName + tFieldDef.Name;
					((TStringList)(Self)).AddObject(text, tFieldDef);

					if (tFieldDef.HasChildDefs())
					{
						if (tFieldDef.DataType == TFieldType.ftArray)
						{
							// Every array element entry maps to the same first child definition; a
							// Size of 0 adds no element entries.
							TFieldDef tFieldDef2 = tFieldDef.ChildDefs[0];
							System.Int32 num5 = tFieldDef.Size;
							System.Int32 num6 = 0;
							System.Int32 num4 = num5 - 1;
							System.Int32 num7 = num6;
							Int32 local_5;
							if (num4 >= num7)
							{
								local_5 = num4 + 1;
								do
								{
									String text2 = SysUtils.Format("%s[%d]", new System.Object[]
									{
											text,
											num7
									});

									((TStringList)(Self)).AddObject(text2, tFieldDef2);

									if (tFieldDef2.DataType == TFieldType.ftADT)
									{
										// ADT elements expand under the element name, e.g.
										// "Phones[0].Number".
										AddFieldDefs(Self, text2 + ".", tFieldDef2.ChildDefs);
									}
									
									num7++;
								}
								while (num7 != local_5);
							}
						}
						else if ((tFieldDef.Attributes & TFieldAttributes.faUnNamed) != 0)
						{
							// Children of an unnamed definition are added with no prefix at all,
							// not even ParentName.
							AddFieldDefs(Self, "", tFieldDef.ChildDefs);
						}
						else
						{
							AddFieldDefs(Self, ParentName + tFieldDef.Name + ".", tFieldDef.ChildDefs);
						}
					}
					
					num3++;
				}
				while (num3 != local_6);
			}
		}

		public TFieldDefList(TDataSet ADataSet)
			: base(ADataSet)
		{
		}

		/// <summary>
		/// Raises a database error when the name is missing, whereas Find returns null.
		/// </summary>
		public TFieldDef FieldByName([In] String Name)
		{
			TFieldDef result = this.FindItem(Name, true) as TFieldDef;
			return result;
		}

		public TFieldDef Find([In] String Name)
		{
			TFieldDef result = this.FindItem(Name, false) as TFieldDef;
			return result;
		}

		/// <summary>
		/// Refreshes the source definitions only while the data set is active; otherwise the
		/// existing FieldDefs are flattened as they are.
		/// </summary>
		protected internal override void UpdateList()
		{
			if (this.DataSet.Active)
			{
				this.DataSet.FieldDefs.Update();
			}

			TFieldDefList.AddFieldDefs(this, "", this.DataSet.FieldDefs);
		}

		static TFieldDefList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}

		[IndexerName("FieldDefs")]
		[Browsable(false)]
		public TFieldDef this[System.Int32 Index]
		{
			get
			{
				TFieldDef result = this.GetFieldDef(Index);
				return result;
			}
		}
	}
}
