/*
 * Holds a table's index file names and keeps them in step with the table. While the owner is
 * active, adding or inserting a name opens that index file, and deleting or clearing closes files.
 * Add, Delete and Insert mark the owner's IndexDefs as out of date.
 */
namespace Elrevia.Vcl
{
	using Elrevia.Delphi;
	using System.Runtime.InteropServices;
	using System;

	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.DBTables")]
	public class TIndexFiles : TStringList
	{
		internal TTable FOwner;

		public TIndexFiles(TTable AOwner)
		{
			FOwner = AOwner;
		}

		/// <summary>
		/// The file is opened before the name is stored, so an exception from OpenIndexFile leaves
		/// the list unchanged.
		/// </summary>
		public override int Add([In] string S)
		{
			if (FOwner.Active)
				FOwner.OpenIndexFile(S);
			FOwner.IndexDefs.Updated = false;
			return base.Add(S);
		}

		/// <summary>
		/// Each listed file is closed only while the owner is active; the names are cleared either
		/// way.
		/// </summary>
		public override void Clear()
		{
			if (FOwner.Active)
			{
				int last = Count - 1;
				for (int i = 0; i <= last; i++)
					FOwner.CloseIndexFile(get_Strings(i));
			}
			base.Clear();
		}

		public override void Delete(int Index)
		{
			if (FOwner.Active)
				FOwner.CloseIndexFile(get_Strings(Index));
			FOwner.IndexDefs.Updated = false;
			base.Delete(Index);
		}

		/// <summary>
		/// Unlike Add, this stores the name before opening the file.
		/// </summary>
		public override void Insert(int Index, [In] string S)
		{
			base.Insert(Index, S);
			if (FOwner.Active)
				FOwner.OpenIndexFile(S);
			FOwner.IndexDefs.Updated = false;
		}

		static TIndexFiles()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.DBTables).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTIndexFiles : TStringList.ou
		{
			public static TIndexFiles.MetaTIndexFiles Instance;

			public MetaTIndexFiles()
			{
				FInstanceTypeHandle = typeof(TIndexFiles).TypeHandle;
				FClassParent = TStringList.ou.bce;
			}

			static MetaTIndexFiles()
			{
				Instance = new TIndexFiles.MetaTIndexFiles();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIndexFiles).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(TTable AOwner)
			{
				return new TIndexFiles(AOwner);
			}
		}
	}
}
