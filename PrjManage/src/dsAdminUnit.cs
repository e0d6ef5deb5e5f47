/*
 * A typed DataSet holding two tables of string columns, Department (ID, Name) and Class (ID,
 * DepID, Subject), each with a required, unique ID as its primary key.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace dsAdminUnit
{
	// The departments and their classes, which AdminSetRelation fills and relates.
	[Serializable, DesignerCategory("code"), ToolboxItem(true)]
	public class dsAdmin : DataSet
	{
		public dsAdmin()
		{
			this.InitClass();
		}

		private void InitClass()
		{
			this.DataSetName = "dsAdmin";
			this.Prefix = "";
			this.Namespace = "http://www.changeme.now/dsAdmin.xsd";
			this.Locale = new System.Globalization.CultureInfo("zh-CN");
			// Comparisons ignore case, including the unique ID check, so "a1" and "A1" count as
			// duplicates.
			this.CaseSensitive = false;
			this.EnforceConstraints = true;
			base.Tables.Add(NewTable("Department", "ID", "Name"));
			base.Tables.Add(NewTable("Class", "ID", "DepID", "Subject"));
		}

		private static DataTable NewTable(string tableName, params string[] columnNames)
		{
			DataTable table = new DataTable(tableName);
			foreach (string columnName in columnNames)
			{
				table.Columns.Add(columnName, typeof(string));
			}
			// Every table built here must list an "ID" column, or this lookup gives null and the
			// line throws.
			table.Columns["ID"].AllowDBNull = false;
			table.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { table.Columns["ID"] }, true));
			return table;
		}
	}
}
