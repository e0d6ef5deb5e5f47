/*
 * Exposes a client dataset's blob field as an in-memory stream. The constructor finds the active
 * record buffer and, for write modes, checks that the field and dataset may be edited. It then
 * either empties the stream or copies the blob's bytes from the cursor through unmanaged memory.
 * Write and Truncate mark the stream as modified. Dispose then pushes the whole buffer back with
 * PutBlob, flags the field as modified and raises a field-change event.
 */
namespace Elrevia.Vcl
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Elrevia.Vcl;
	using Elrevia.Vcl.Units;
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;
	using DBConsts = Elrevia.Vcl.Units.DBConsts;

	[Elrevia.Delphi.TUnitName("Elrevia.Vcl.DBClient")]
	public class TClientBlobStream : TMemoryStream, System.IDisposable
	{
		internal TBlobField FField;
		internal TCustomClientDataSet FDataSet;
		internal System.IntPtr FBuffer = System.IntPtr.Zero;
		internal int FFieldNo = 0;
		internal bool FModified = false;
		protected internal bool Disposed_;

		/// <summary>
		/// Asks the cursor for the blob length first, then allocates exactly that many unmanaged
		/// bytes, fetches from offset 0, and resizes and fills the stream. A zero length leaves the
		/// stream untouched.
		/// </summary>
		internal void ReadBlobData()
		{
			uint DataLen = 0;

            FDataSet.Check(FDataSet.DSCursor.GetBlobLen(FBuffer, (uint)FFieldNo, ref DataLen));

			if (DataLen > 0)
			{
				Position = 0;

				IntPtr PData = Marshal.AllocHGlobal((int)DataLen);

				try
				{
                    FDataSet.Check(FDataSet.DSCursor.GetBlob(FBuffer, (uint)FFieldNo, 0, PData, ref DataLen));

					// DataLen is passed by ref, so the size used here is the value after GetBlob
					// returns.
					SetSize((long)DataLen);
					Marshal.Copy(PData, Memory, 0, (int)DataLen);
				}
				finally
				{
					// Frees the unmanaged block even when Check throws.
					Marshal.FreeHGlobal(PData);
				}
			}
		}
		public TClientBlobStream(TBlobField Field, TBlobStreamMode Mode) : base()
		{
			FField = Field;
			FFieldNo = FField.FieldNo;
			FDataSet = (TCustomClientDataSet)FField.DataSet;

			// Without an active record buffer, the stream stays empty and the mode checks are
			// skipped.
			if (FDataSet.GetActiveRecBuf(ref FBuffer))
			{
				if (Mode != TBlobStreamMode.bmRead)
				{
					if (FField.ReadOnly)
						Elrevia.Vcl.Units.Db.DatabaseErrorFmt(Elrevia.Delphi.Units.System.bqm(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SFieldReadOnly"), new object[]{FField.DisplayName}, FDataSet);

					// Relies on enum order: writing is allowed from dsEdit up to, but not
					// including, dsSetKey, or exactly in dsNewValue.
					if ((FDataSet.State < TDataSetState.dsEdit) || ((FDataSet.State >= TDataSetState.dsSetKey) && (FDataSet.State != TDataSetState.dsNewValue)))
						Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bqm(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SNotEditing"), FDataSet);
				}

				// bmWrite starts empty; every other mode loads the stored blob.
				if (Mode == TBlobStreamMode.bmWrite)
					Truncate();
				else
					ReadBlobData();
			}
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Unmodified streams dispose without touching the cursor.
				if (FModified)
				{
					try
					{
						IntPtr PData = Marshal.AllocHGlobal((int)Size);

						try
						{
							// The copy is skipped when Memory is null.
							if (Memory != null)
								Marshal.Copy(Memory, 0, PData, (int)Size);
							FDataSet.Check(FDataSet.DSCursor.PutBlob(FBuffer, (uint)FFieldNo, 0, PData, (uint)Size));
						}
						finally
						{
							Marshal.FreeHGlobal(PData);
						}

						FField.Modified = true;
						FDataSet.DataEvent(TDataEvent.deFieldChange, FField);
					}
					catch (System.Exception E)
					{
						object ExObject = (object)(E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
						Elrevia.Delphi.Units.System.bql = ExObject;

						if (Elrevia.Vcl.Units.Classes.ApplicationHandleException != null)
							Elrevia.Vcl.Units.Classes.ApplicationHandleException(this);
						Elrevia.Delphi.Units.System.bql = null;
					}
				}
				// Set even after a failed write-back, so a second Dispose does not retry.
				Disposed_ = true;
			}
		}

		public override int Write([In] byte[] Buffer, int Offset, int Count)
		{
			int Result = 0;
			Result = base.Write(Buffer, Offset, Count);
			// Any Write call, even with Count 0, marks the stream as modified.
			FModified = true;
			return Result;
		}

		public void Truncate()
		{
			Clear();
			FModified = true;
		}

		static TClientBlobStream()
		{
			// Forces DBClient's class constructor to run before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.DBClient).TypeHandle);
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new class zv : Elrevia.Vcl.TMemoryStream.lu
		{
			public static zv boo;

			public zv()
			{
				FInstanceTypeHandle = typeof(TClientBlobStream).TypeHandle;
				FClassParent = TMemoryStream.lu.bau;
			}

			/// <summary>
			/// Creates the single boo instance, then runs TClientBlobStream's static constructor.
			/// </summary>
			static zv()
			{
				boo = new zv();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TClientBlobStream).TypeHandle);
			}

			/// <summary>
			/// Builds a TClientBlobStream from the given field and mode and returns it typed as
			/// object.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307(TBlobField Field, TBlobStreamMode Mode)
			{
				object Result = new TClientBlobStream(Field, Mode);
				return Result;
			}
		}
	}
}
