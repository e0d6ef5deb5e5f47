/*
 * Stores SQL timestamp values in a dataset field: each read copies the record's bytes into
 * unmanaged memory through GetData and marshals them into a TSQLTimeStamp, and each write marshals
 * a TSQLTimeStamp out and hands it to SetData. The typed getters for date-time, float, string and
 * variant all go through GetValue, so a missing value reads as an empty timestamp, zero, empty
 * text or Null. The setters go through SetAsSQLTimeStamp, except that a zero date or an empty
 * string clears the field instead. DisplayFormat affects only display text, and the constructor
 * fixes the field type to ftTimeStamp.
 */
namespace Elrevia.Vcl
{
	#pragma warning disable 108, 114
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;
	using Elrevia.Vcl.Units;
	using VarType=System.Int32;
	/// <summary>
	/// <para>TSQLTimeStampField</para>
	/// </summary>
	/// <remarks>
	/// <para>Module: Elrevia.Vcl.Db</para>
	/// </remarks>
	[TUnitName("Elrevia.Vcl.Db")]
	public class TSQLTimeStampField : TField
	{
		#region vv (Nested type)
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class vv : TField.to
		{
			
			static vv()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TSQLTimeStampField).TypeHandle);
			}
			
			public vv()
			{
				this.FInstanceTypeHandle = typeof(TSQLTimeStampField).TypeHandle;
				this.FClassParent = TField.to.bgv;
			}
			
			public static TSQLTimeStampField.vv bjc = new TSQLTimeStampField.vv();
			public override Object __n44d8890f883820620ec58307(Component AOwner)
			{
				Object Result = new TSQLTimeStampField(AOwner);
				return Result;
			}
		}
		#endregion
		/// <summary>
		/// Format for display text; null and empty are treated alike.
		/// </summary>
		internal string FDisplayFormat;
		
		/// <summary>
		/// Returns false when GetData finds no value and then leaves Value untouched; the temporary
		/// block is freed in finally even if GetData throws.
		/// </summary>
		internal bool GetValue(ref TSQLTimeStamp Value)
		{
			bool Result;
			IntPtr Temp;
			Temp = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TSQLTimeStamp)));
			try 
			{
				Result = GetData(Temp, false);
				if (Result)
				{
					Value = ((TSQLTimeStamp) Marshal.PtrToStructure(Temp, typeof(TSQLTimeStamp)));
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Temp);
			}
			return Result;
		}
		
		internal void SetDisplayFormat([In] string Value)
		{
			// Null is compared as empty, so switching between null and empty raises no
			// PropertyChanged; the ordinal comparison counts a case change as a change.
			if (String.CompareOrdinal(FDisplayFormat ?? "", Value ?? "") != 0)
			{
				FDisplayFormat = Value;
				PropertyChanged(false);
			}
		}
		
		/// <summary>
		/// Copies the marshaled size of TSQLTimeStamp byte by byte: for a size of 16, Count starts
		/// as the last index 15, is raised to 16, and the loop copies offsets 0 to 15.
		/// </summary>
		protected internal override void CopyData(IntPtr Source, IntPtr Dest)
		{
			Int32 I;
			Int32 Count;
			I = ((int) 0);
			Count = Marshal.SizeOf(typeof(TSQLTimeStamp)) - 1;
			if (Count >= I)
			{
				Count++;
				do 
				{
					Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
					I++;
				}
				while (!(I == Count));
			}
		}
		
		/// <summary>
		/// A missing value yields TSQLTimeStamp.Empty() rather than the default struct.
		/// </summary>
		protected internal override TSQLTimeStamp GetAsSqlTimeStamp()
		{
			TSQLTimeStamp Result = default(TSQLTimeStamp);
			if (!GetValue(ref Result))
				Result = TSQLTimeStamp.Empty();
			return Result;
		}
		
		/// <summary>
		/// A missing value maps to 0.0, the same value SetAsDateTime treats as a request to clear.
		/// </summary>
		protected internal override Elrevia.Delphi.TDateTime GetAsDateTime()
		{
			Elrevia.Delphi.TDateTime Result;
			TSQLTimeStamp T = default(TSQLTimeStamp);
			if (!GetValue(ref T))
				Result = ((Elrevia.Delphi.TDateTime) 0.0);
			else
				Result = ((Elrevia.Delphi.TDateTime) T);
			return Result;
		}
		
		/// <summary>
		/// The float form is the TDateTime's numeric value, so a missing value reads as 0.0.
		/// </summary>
		protected internal override double GetAsFloat()
		{
			double Result = 0.0;
			Result = ((double) (GetAsDateTime()));
			return Result;
		}
		
		/// <summary>
		/// Calls GetText with DisplayText false, so DisplayFormat never applies to the string
		/// value.
		/// </summary>
		protected internal override string GetAsString()
		{
			string Result = null;
			GetText(ref Result, false);
			return Result;
		}
		
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object Result;
			TSQLTimeStamp T = default(TSQLTimeStamp);
			if (GetValue(ref T))
				Result = SqlTimSt.VarSQLTimeStampCreate(T);
			else
				Result = Variants.Null();
			return Result;
		}
		
		/// <summary>
		/// Byte size of one TSQLTimeStamp, the amount of record storage this field uses.
		/// </summary>
		protected internal override int GetDataSize()
		{
			int Result = 0;
			unsafe
			{
				Result = sizeof(TSQLTimeStamp);
			}
			return Result;
		}
		
		/// <summary>
		/// Twice the data size plus two; a DataSize of 16 would give 34.
		/// </summary>
		protected internal override int GetDefaultWidth()
		{
			int Result = 0;
			Result = this.DataSize * ((int) 2) + ((int) 2);
			return Result;
		}
		
		/// <summary>
		/// DisplayFormat is used only for display text and only when non-empty; otherwise ToString
		/// gets an empty format.
		/// </summary>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			string FmtStr;
			TSQLTimeStamp T = default(TSQLTimeStamp);
			if (GetValue(ref T))
			{
				if (DisplayText && !String.IsNullOrEmpty(FDisplayFormat))
					FmtStr = FDisplayFormat;
				else
					FmtStr = "";
				Text = T.ToString(FmtStr);
			}
			else
				Text = "";
		}
		
		/// <summary>
		/// StructureToPtr gets false because the block is newly allocated; DestroyStructure
		/// releases any marshaled sub-allocations before the block itself is freed.
		/// </summary>
		protected internal override void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
		{
			IntPtr Rec;
			Rec = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TSQLTimeStamp)));
			try 
			{
				Marshal.StructureToPtr(Value, Rec, false);
				SetData(Rec, false);
			}
			finally
			{
				Marshal.DestroyStructure(Rec, typeof(TSQLTimeStamp));
				Marshal.FreeHGlobal(Rec);
			}
		}
		
		/// <summary>
		/// A zero date clears the field instead of storing a timestamp.
		/// </summary>
		protected internal override void SetAsDateTime(Elrevia.Delphi.TDateTime Value)
		{
			if (Value == ((Elrevia.Delphi.TDateTime) 0.0))
				Clear();
			else
				SetAsSQLTimeStamp((TSQLTimeStamp) Value);
		}
		
		/// <summary>
		/// The number is taken as a TDateTime, so 0.0 also clears.
		/// </summary>
		protected internal override void SetAsFloat(double Value)
		{
			SetAsDateTime((Elrevia.Delphi.TDateTime) Value);
		}
		
		/// <summary>
		/// Null or empty text clears the field; other text is parsed into a timestamp.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (String.IsNullOrEmpty(Value))
				Clear();
			else
				SetAsSQLTimeStamp(TSQLTimeStamp.Parse(Value));
		}
		
		/// <summary>
		/// An unassigned variant raises a database error with the SUnassignedVar message before any
		/// conversion is tried.
		/// </summary>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			if (Variants.VarIsClear(Value))
				Elrevia.Vcl.Units.Db.DatabaseError(Elrevia.Delphi.Units.System.bnt(typeof(Elrevia.Vcl.Units.DBConsts), "Elrevia.Vcl.DBConsts:SUnassignedVar"), null);
			SetAsSQLTimeStamp(TSQLTimeStamp.op_Implicit(Value));
		}
		
		static TSQLTimeStampField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.Db).TypeHandle);
		}
		
		public TSQLTimeStampField(Component AOwner) : base(AOwner)
		{
			// Fixes the field's data type so the dataset treats it as a timestamp column.
			SetDataType(TFieldType.ftTimeStamp);
		}
		
		/// <summary>
		/// Typed access to the same storage as the SQL-timestamp getter and setter.
		/// </summary>
		[Browsable(false)]
		public TSQLTimeStamp Value
		{
			get
			{
				TSQLTimeStamp Result;
				Result = GetAsSqlTimeStamp();
				return Result;
			}
			[param: In]
			set
			{
				SetAsSQLTimeStamp(value);
			}
		}

		[Browsable(true)]
		public string DisplayFormat
		{
			get
			{
				string Result;
				Result = FDisplayFormat;
				return Result;
			}
			[param: In]
			set
			{
				SetDisplayFormat(value);
			}
		}

		/// <summary>
		/// Republishes the base EditMask with the TEditMask attribute on its accessors.
		/// </summary>
		[Browsable(true)]
		[TEditMask]
		public new string EditMask
		{
			[return: TEditMask]
			get
			{
				string Result;
				Result = base.EditMask;
				return Result;
			}
			[param: In]
			[param: TEditMask]
			set
			{
				base.EditMask = value;
			}
		}
	}

}
