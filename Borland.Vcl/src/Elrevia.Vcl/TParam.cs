/*
 * TParam holds one query or stored-procedure parameter: a variant value in FData, a TFieldType, a
 * direction, a name and size details. Typed AsXxx setters record a field type and then call
 * set_Value, which lands in SetAsVariant. That method writes to the parameter returned by
 * ParamRef, inferring a type from the variant only while none has been set. GetData, SetData and
 * GetDataSize convert between the variant and a raw per-type byte layout, and GetDataSize reports
 * how many bytes GetData writes. Assign accepts another TParam, a TField, a TStrings or an
 * IStreamPersist.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Units;
using static Elrevia.Delphi.Units.System;
using static Elrevia.Vcl.Units.Classes;
using static Elrevia.Vcl.Units.Variants;
using static Elrevia.Vcl.Units.DBConsts;
using static Elrevia.Vcl.Units.Db;
using static Elrevia.Vcl.Units.FMTBcd;
using static Elrevia.Vcl.Units.SqlTimSt;
using static Elrevia.Vcl.Units.SysUtils;


namespace Elrevia.Vcl
{

    /// <summary>Instances of <c>TParam</c> represent input parameters for a query or stored procedure.</summary>
	[TUnitName("Elrevia.Vcl.Db")]
	public class TParam : TCollectionItem
	{

		/// <summary>
		/// uq builds TParam instances through two overrides that call the matching constructors,
		/// and keeps one shared instance in bhx.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class uq : kh
		{
            public static TParam.uq bhx;
			public uq()
			{
				// Records TParam as the type this factory stands for.
				FInstanceTypeHandle = typeof(TParam).TypeHandle;
				FClassParent = kh.axu;
			}
			/// <summary>
			/// Creating bhx here and forcing TParam's static constructor to run makes both ready as
			/// soon as uq is first touched.
			/// </summary>
			static uq() { bhx = new TParam.uq(); RuntimeHelpers.RunClassConstructor(typeof(TParam).TypeHandle); }
			/// <summary>
			/// Builds a TParam owned by the given collection.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TCollection Collection) { return new TParam(Collection); }
			/// <summary>
			/// Builds a TParam in AParams and sets its ParamType to AParamType.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TParams AParams, TParamType AParamType) { return new TParam(AParams, AParamType); }
		} // end of uq



        /// <summary>
        /// Cache for ParamRef; once set it is never recomputed, so renaming the parameter
        /// afterwards leaves it pointing at the first target found.
        /// </summary>
        internal TParam FParamRef;
		internal string FNativeStr;
		/// <summary>
		/// Variant holding the current value; Unassigned means no value has been given.
		/// </summary>
		internal object FData;
		internal int FPrecision;
		internal int FNumericScale;
		/// <summary>
		/// Null flag kept apart from FData; GetIsNull treats the parameter as null if this is set
		/// or if FData itself is Null or Unassigned.
		/// </summary>
		internal bool FNull;
		internal string FName;
		internal TFieldType FDataType;
		/// <summary>
		/// Set by SetAsVariant and AssignFieldValue; it alone decides whether Value is persisted
		/// through stored_Value.
		/// </summary>
		internal bool FBound;
		internal TParamType FParamType;
		internal int FSize;
        #region Private Implementation






        /// <summary>
        /// Resolves which parameter actually holds type, direction and variant value. When the
        /// parameter sits in a collection and bpe of its name against the empty string is nonzero,
        /// the collection's ParamByName supplies the target, so same-named entries can share one
        /// stored value; otherwise the parameter is its own target.
        /// </summary>
        internal TParam ParamRef()
		{
			if (FParamRef == null)
			{
				if (Collection != null && bpe(Name, "") != 0)
					FParamRef = ((TParams)Collection).ParamByName(Name);
				else
					FParamRef = this;
			}
			var Result = FParamRef;
			return Result;
		}

		/// <summary>
		/// Returns null when the parameter is not in a collection; SetDataType and the error calls
		/// in GetData and SetData pass this on.
		/// </summary>
		internal TDataSet GetDataSet()
		{
			TDataSet Result;
			if (Collection is null)
				Result = default;
			else
				Result = ((TParams)Collection).GetDataSet();
			return Result;
		}

		/// <summary>
		/// Storage of Value is tied to Bound only, not to whether the value is null.
		/// </summary>
		internal bool IsParamStored()
		{
			var Result = Bound;
			return Result;
		}

		/// <summary>
		/// Type and direction go through ParamRef, so same-named parameters see one shared setting.
		/// </summary>
		internal TFieldType GetDataType()
		{
			var Result = ParamRef().FDataType;
			return Result;
		}

		internal TParamType GetParamType()
		{
			var Result = ParamRef().FParamType;
			return Result;
		}

		internal void SetParamType(TParamType Value)
		{
			ParamRef().FParamType = Value;
		}

		/// <summary>
		/// Copies every setting from Param; a null Param is ignored.
		/// </summary>
		protected internal void AssignParam(TParam Param)
		{
            if (Param == null)
                return;
			// The type is written straight to FDataType before the value, so the SetAsVariant
			// inference is skipped and the source type is kept.
			FDataType = Param.DataType;
			if (Param.IsNull)
				Clear();
			else
				set_Value(Param.FData);
			// FBound is copied after the value because set_Value recomputes it from the variant.
			FBound = Param.Bound;
			Name = Param.Name;
			// Direction is taken from Param only while this parameter's ParamType is still the
			// enum default, so an explicit direction survives.
			if (ParamType == default)
				ParamType = Param.ParamType;
			Size = Param.Size;
			Precision = Param.Precision;
			NumericScale = Param.NumericScale;
		}

		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			// A TField target receives the raw variant, including Null or Unassigned; other
			// targets fall back to the base behaviour.
			if (Dest is TField)
				((TField)Dest).Value = FData;
			else
				base.AssignTo(Dest);
		}

		/// <summary>
		/// Null gives TBcd.Empty(); otherwise FData is unboxed as TBcd, and aqw is called on the
		/// result in both branches.
		/// </summary>
		protected internal TBcd GetAsFMTBCD()
		{
			TBcd Result = default;
			Result.__Initialize__();
			if (IsNull)
			{
				Result = TBcd.Empty();
				Result.aqw();
			}
			else
			{
				Result = (TBcd)FData;
				Result.aqw();
			}
			return Result;
		}

		/// <summary>
		/// The typed getters from GetAsBCD to GetAsString read this instance's FData directly, not
		/// ParamRef, and return a zero-like default when IsNull; the unbox cast needs FData to hold
		/// exactly the target type.
		/// </summary>
		protected internal Currency GetAsBCD()
		{
			Currency Result;
			if (IsNull)
				Result = 0;
			else
				Result = (Currency)FData;
			return Result;
		}

		protected internal bool GetAsBoolean()
		{
			bool Result;
			if (IsNull)
				Result = false;
			else
				Result = (bool)FData;
			return Result;
		}

		protected internal TDateTime GetAsDateTime()
		{
			TDateTime Result;
			if (IsNull)
				Result = 0;
			else
				Result = (TDateTime)FData;
			return Result;
		}

		protected internal TSQLTimeStamp GetAsSQLTimeStamp()
		{
			TSQLTimeStamp Result;
			if (IsNull)
				Result = TSQLTimeStamp.Empty();
			else
				Result = (TSQLTimeStamp)FData;
			return Result;
		}

		protected internal Currency GetAsCurrency()
		{
			Currency Result;
			if (IsNull)
				Result = 0;
			else
				Result = (Currency)FData;
			return Result;
		}

		/// <summary>
		/// Unlike the other getters, the value goes through VarCast to variant type code 5 before
		/// unboxing as double, so values of other variant types are converted rather than unboxed
		/// directly.
		/// </summary>
		protected internal double GetAsFloat()
		{
			double Result;
			if (IsNull)
				Result = 0.0;
			else
			{
				object TempData = default;
				VarCast(ref TempData, FData, 5);
				Result = (double)TempData;
			}
			return Result;
		}

		protected internal int GetAsInteger()
		{
			int Result;
			if (IsNull)
				Result = 0;
			else
				Result = (int)FData;
			return Result;
		}

		protected internal string GetAsMemo()
		{
			string Result;
            if (IsNull)
				Result = "";
			else
				Result = (string)FData;
			return Result;
		}

		/// <summary>
		/// Booleans become the resource strings looked up through bnt under the DBConsts keys
		/// STextTrue and STextFalse; any other type goes through VarToStr, and null gives the empty
		/// string.
		/// </summary>
		protected internal string GetAsString()
		{
			string Result;
			if (IsNull)
				Result = "";
			else if (DataType == TFieldType.ftBoolean)
			{
				if ((bool)FData)
					Result = bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:STextTrue");
				else
					Result = bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:STextFalse");
			}
			else
				Result = VarToStr(FData);
			return Result;
		}

		[return: Variant]
		protected internal object GetAsVariant()
		{
			// Unlike the typed getters, Value reads through ParamRef, so a same-named parameter
			// returns the shared value.
			var Result = ParamRef().FData;
			return Result;
		}

		protected internal bool GetIsNull()
		{
			bool Result;
			// Not null only when FNull is false and FData is neither Null nor Unassigned; e.g.
			// FNull false with FData Unassigned still reports null.
			if (FNull ? false : !VarIsNull(FData) && !VarIsClear(FData))
				Result = false;
			else
				Result = true;
			return Result;
		}

		protected internal bool IsEqual(TParam Value)
		{
			bool Result;
			// Two parameters differ if their variant types differ, their values differ while this
			// FData is not Unassigned, their names differ under bpe, or any of DataType, IsNull,
			// Bound or ParamType differs. A null Value throws when its FData is read.
			if (VarType(FData) != VarType(Value.FData) || !VarIsClear(FData) && !object.Equals(FData, Value.FData) || bpe(Name, Value.Name) != 0 || DataType != Value.DataType || IsNull != Value.IsNull || Bound != Value.Bound || ParamType != Value.ParamType)
				Result = false;
			else
				Result = true;
			return Result;
		}

		/// <summary>
		/// Each setter below stores its field type first, so SetAsVariant, which infers only while
		/// FDataType is the default, keeps that type.
		/// </summary>
		protected internal void SetAsBCD([In] Currency Value)
		{
			FDataType = TFieldType.ftBCD;
			set_Value(Value);
		}

		protected internal void SetAsFMTBCD([In] TBcd Value)
		{
			FDataType = TFieldType.ftFMTBcd;
			// The TBcd is wrapped as an FMTBcd variant before storing.
			set_Value((object)VarFMTBcdCreate(Value));
		}

		protected internal void SetAsBlob([In] string Value)
		{
			FDataType = TFieldType.ftBlob;
			set_Value((string)Value);
		}

		protected internal void SetAsBoolean(bool Value)
		{
			FDataType = TFieldType.ftBoolean;
			set_Value((bool)Value);
        }

        protected internal void SetAsCurrency([In] Currency Value)
		{
			FDataType = TFieldType.ftCurrency;
			set_Value((object)Value);
		}

		protected internal void SetAsDate([In] TDateTime Value)
		{
			FDataType = TFieldType.ftDate;
			set_Value((object)Value);
		}

		protected internal void SetAsDateTime([In] TDateTime Value)
		{
			FDataType = TFieldType.ftDateTime;
			set_Value((object)Value);
		}

		protected internal void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
		{
			FDataType = TFieldType.ftTimeStamp;
			set_Value((object)VarSQLTimeStampCreate(Value));
		}

		protected internal void SetAsFloat([In] double Value)
		{
			FDataType = TFieldType.ftFloat;
			set_Value((double)Value);
		}

		protected internal void SetAsInteger(int Value)
		{
			FDataType = TFieldType.ftInteger;
			set_Value((int)Value);
		}

		protected internal void SetAsMemo([In] string Value)
		{
			FDataType = TFieldType.ftMemo;
			set_Value((string)Value);
        }

		protected internal void SetAsString([In] string Value)
		{
			// A parameter already marked ftFixedChar keeps that type; any other becomes ftString.
			if (FDataType != TFieldType.ftFixedChar)
				FDataType = TFieldType.ftString;
			set_Value((string)Value);
		}

		protected internal void SetAsSmallInt(int Value)
		{
			FDataType = TFieldType.ftSmallint;
			set_Value((int)Value);
		}

		protected internal void SetAsTime([In] TDateTime Value)
		{
			FDataType = TFieldType.ftTime;
			set_Value((object)Value);
		}

		/// <summary>
		/// When this parameter is its own ParamRef it updates the flags and value here; otherwise
		/// the call is forwarded to the target.
		/// </summary>
		protected internal void SetAsVariant([In] [Variant] object Value)
		{
			if (ParamRef() == this)
			{
				// Bound means any value was given, even Null, while null covers both Unassigned
				// and Null; e.g. passing Null gives Bound true and FNull true.
				FBound = !VarIsClear(Value);
				FNull = VarIsClear(Value) || VarIsNull(Value);
				// The type is inferred from the variant type code only while no type has been set;
				// the listed groups of codes map to smallint, integer, BCD, float, date-time,
				// boolean, string and largeint.
				if (FDataType == default)
					switch (VarType(Value))
					{
						case 2:
						case 16:
						case 17:
							FDataType = TFieldType.ftSmallint;
                            break;
						case 3:
						case 18:
							FDataType = TFieldType.ftInteger;
							break;
						case 6:
						case 14:
							FDataType = TFieldType.ftBCD;
							break;
						case 4:
						case 5:
						case 19:
							FDataType = TFieldType.ftFloat;
							break;
						case 23:
							FDataType = TFieldType.ftDateTime;
							break;
						case 11:
							FDataType = TFieldType.ftBoolean;
							break;
						case 8:
							if (FDataType != TFieldType.ftFixedChar)
								FDataType = TFieldType.ftString;
							break;
						case 20:
							FDataType = TFieldType.ftLargeint;
							break;
						default:
							// Custom variant types are checked last, against the codes registered
							// for SQL timestamps and FMTBcd; anything else becomes ftUnknown.
							if (VarType(Value) == VarSQLTimeStamp())
								FDataType = TFieldType.ftTimeStamp;
							else if (VarType(Value) == VarFMTBcd())
								FDataType = TFieldType.ftFMTBcd;
                            else
								FDataType = TFieldType.ftUnknown;
							break;
					}
                // The variant is stored as given, with no conversion to the inferred type.
                FData = Value;
            }
            else
				ParamRef().SetAsVariant(Value);
		}

		protected internal void SetAsWord(int Value)
		{
			FDataType = TFieldType.ftWord;
			set_Value((int)Value);
		}

		/// <summary>
		/// Changing the type keeps the value only when the parameter belongs to a dataset and holds
		/// a non-null value; in every other case the value is cleared.
		/// </summary>
		protected internal void SetDataType(TFieldType Value)
		{
			ParamRef().FDataType = Value;
			if (DataSet != null && !ParamRef().IsNull)
			{
				// VarTypeMap gives the variant type code for the new field type; an entry of 10
				// clears the value rather than converting it.
				var VType = VarTypeMap[(int)Value];
				if (VType != 10)
				{
					object TempData = default;
                    try
                    {
						// If VarCast throws, the exception is caught and the value cleared instead
						// of the error propagating.
						VarCast(ref TempData, ParamRef().FData, VType);
						ParamRef().FData = TempData;
					}
					catch (Exception E)
					{
						// bns holds the caught exception only while Clear runs and is reset
						// afterwards.
						bns = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
						ParamRef().Clear();
						bns = null;
					}
				}
				else
					ParamRef().Clear();
			}
			else
				ParamRef().Clear();
		}

		/// <summary>
		/// Text assignment does not fix the type, so a string sets ftString only when no type was
		/// set yet.
		/// </summary>
		protected internal void SetText([In] string Value)
		{
			set_Value(Value);
		}

		protected internal override string GetDisplayName()
		{
			string Result;
			// Falls back to the base display name when FName compares equal to the empty string
			// under bpe.
			if (bpe(FName, "") == 0)
				Result = base.GetDisplayName();
			else
				Result = FName;
			return Result;
		}

		protected internal TDataSet DataSet
		{
			get
			{
				var Result = GetDataSet();
				return Result;
			}
		}
        #endregion

        #region Public Implementation





        /// <summary>
        /// Defaults: unknown direction and type, zero size, precision and scale, no value, not
        /// bound and null.
        /// </summary>
        public TParam( TCollection Collection ) : base( Collection )
		{
			ParamType = TParamType.ptUnknown;
			DataType = TFieldType.ftUnknown;
			FSize = 0;
			FPrecision = 0;
			FNumericScale = 0;
			FData = Unassigned();
			FBound = false;
			FNull = true;
			FNativeStr = "";
		}
		/// <summary>
		/// Chains to the collection constructor, then overrides the direction set there.
		/// </summary>
		public TParam( TParams AParams, TParamType AParamType ) : this( (TCollection)( AParams ) )
		{
			ParamType = AParamType;
		}

		/// <summary>
		/// Sources are tested in the order TParam, TField, TStrings, IStreamPersist; anything else
		/// goes to the base class.
		/// </summary>
		public override void Assign( MarshalByRefObject Source )
		{
			if (Source is TParam)
				AssignParam((TParam)Source);
			else if (Source is TField)
				AssignField((TField)Source);
			else if (Source is TStrings)
				AssignStrings(this, (TStrings)Source);
			else if (Source is IStreamPersist)
				AssignStreamPersist(this, (IStreamPersist)Source);
			else
				base.Assign(Source);
		}

		/// <summary>
		/// Copies the field's current value and settings, then takes its FieldName as the parameter
		/// name; a null field is ignored.
		/// </summary>
		public void AssignField( TField Field )
		{
            if (Field == null)
                return;
            AssignFieldValue(Field, Field.Value);
			Name = Field.FieldName;
		}
        public void AssignFieldValue(TField Field, [In][Variant] object Value)
        {
            if (Field == null)
                return;
            // Fixed-width string fields become ftFixedChar and memo fields whose Size exceeds 255
            // become ftString; all others copy the field type.
            if (Field.DataType == TFieldType.ftString && ((TStringField)Field).FixedChar)
                DataType = TFieldType.ftFixedChar;
            else if (Field.DataType == TFieldType.ftMemo && Field.Size > 255)
                DataType = TFieldType.ftString;
            else
                DataType = Field.DataType;
            // DataType is set first, so SetAsVariant does not re-infer it from Value.
            if (VarIsNull(Value))
                Clear();
            else
                            set_Value(Value);
            // Size takes the field's DataSize; for BCD and FMTBcd the field Size becomes
            // NumericScale.
            Size = Field.DataSize;
            switch (Field.DataType)
            {
                case TFieldType.ftBCD:
                case TFieldType.ftFMTBcd:
                    NumericScale = Field.Size;
                    break;
            }
            // The parameter counts as bound even when the value was Null and Clear ran.
            FBound = true;
        }

        /// <summary>
        /// Drops the value but leaves DataType and Bound unchanged.
        /// </summary>
        public void Clear()
		{
			FNull = true;
			FData = Unassigned();
		}

		/// <summary>
		/// Writes the value into unmanaged memory at Buffer in the layout chosen by DataType; the
		/// buffer needs at least GetDataSize bytes. Unknown and unsupported types raise a database
		/// error naming the parameter.
		/// </summary>
		public void GetData(nint Buffer)
		{
			byte[] TempBytes = default;
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString: case TFieldType.ftMemo: case TFieldType.ftFixedChar: case TFieldType.ftADT:
					// Strings are written with a trailing NUL, matching the extra byte GetDataSize
					// adds.
					string Temp = GetAsString() + "\0";
					Marshal.Copy(BytesOf(Temp), 0, Buffer, (TempBytes = BytesOf(Temp)) != null ? TempBytes.Length : 0);
					break;
				case TFieldType.ftSmallint:
					Marshal.WriteInt16(Buffer, (short)GetAsInteger());
					break;
				case TFieldType.ftInteger: case TFieldType.ftAutoInc:
					Marshal.WriteInt32(Buffer, GetAsInteger());
					break;
				case TFieldType.ftWord:
					// Word values pass through ushort, so only the low 16 bits are written; e.g.
					// 40000 is stored as the bit pattern 0x9C40.
					Marshal.WriteInt16(Buffer, (short)(ushort)GetAsInteger());
					break;
				case TFieldType.ftBoolean:
					// Booleans use two bytes, 1 for true and 0 for false.
					Marshal.WriteInt16(Buffer, (short)(GetAsBoolean() ? 1 : 0));
					break;
				case TFieldType.ftFloat: case TFieldType.ftCurrency:
					Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(GetAsFloat()));
					break;
				case TFieldType.ftBCD:
					// BCD and FMTBcd both use a 34-byte serialised TBcd.
					Marshal.Copy(TBcd.ToBytes((TBcd)AsBCD), 0, Buffer, 34);
					break;
				case TFieldType.ftDate:
					// Date and time each write one 32-bit part of the TTimeStamp built from
					// AsDateTime: Date for ftDate, Time for ftTime.
					var ATimeStamp = DateTimeToTimeStamp(AsDateTime);
					Marshal.WriteInt32(Buffer, ATimeStamp.Date);
					break;
				case TFieldType.ftTime:
					var ATimeStamp_ = DateTimeToTimeStamp(AsDateTime);
					Marshal.WriteInt32(Buffer, ATimeStamp_.Time);
					break;
				case TFieldType.ftDateTime:
					// Date-time is written as the TimeStampToMSecs milliseconds in double form; a
					// NaN or infinite result raises OverflowException instead of being written.
					var MSecs = (double)TimeStampToMSecs(DateTimeToTimeStamp(AsDateTime));
					if (double.IsNaN(MSecs) || double.IsInfinity(MSecs))
						throw new OverflowException();
					Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(MSecs));
					break;
				case TFieldType.ftBytes: case TFieldType.ftVarBytes:
					// Byte arrays are copied only when FData is a variant array; otherwise nothing
					// is written.
					if (VarIsArray(FData))
						Marshal.Copy(FData as byte[], 0, Buffer, (TempBytes = FData as byte[]) != null ? TempBytes.Length : 0);
					break;
				case TFieldType.ftBlob: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftParadoxOle: case TFieldType.ftDBaseOle: case TFieldType.ftTypedBinary: case TFieldType.ftOraBlob: case TFieldType.ftOraClob:
					Marshal.Copy(BytesOf(GetAsString()), 0, Buffer, (Temp = GetAsString()) != null ? Temp.Length : 0);
					break;
				// Cursor, array, reference and dataset types write nothing.
				case TFieldType.ftCursor: break;
				case TFieldType.ftArray: break;
				case TFieldType.ftReference: break;
				case TFieldType.ftDataSet: break;
				case TFieldType.ftTimeStamp:
					// Timestamps are marshalled as the TSQLTimeStamp structure.
					Marshal.StructureToPtr(AsSQLTimeStamp, Buffer, false);
					break;
				case TFieldType.ftFMTBcd:
					Marshal.Copy(TBcd.ToBytes(AsFMTBCD), 0, Buffer, 34);
					break;
				default:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Returns the byte count GetData needs for the current DataType, raising the same errors
		/// for unknown or unsupported types.
		/// </summary>
		public unsafe int GetDataSize()
		{
			int Result = 0;
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString: case TFieldType.ftMemo: case TFieldType.ftFixedChar: case TFieldType.ftADT:
					// One byte is added for the terminating NUL; e.g. a value whose BytesOf result
					// is 5 bytes needs 6.
					Result = (BytesOf(VarToStr(FData))?.Length ?? 0) + 1;
					break;
				case TFieldType.ftBoolean:
					Result = 2;
					break;
				case TFieldType.ftBCD: case TFieldType.ftFMTBcd:
					Result = 34;
					break;
				case TFieldType.ftTimeStamp:
					// Matches the structure size that GetData marshals for timestamps.
					Result = sizeof(TSQLTimeStamp);
					break;
				case TFieldType.ftFloat: case TFieldType.ftCurrency: case TFieldType.ftDateTime:
					Result = 8;
					break;
				case TFieldType.ftInteger: case TFieldType.ftDate: case TFieldType.ftTime: case TFieldType.ftAutoInc:
					Result = 4;
					break;
				case TFieldType.ftSmallint:
					Result = 2;
					break;
				case TFieldType.ftWord:
					Result = 2;
					break;
				case TFieldType.ftBytes: case TFieldType.ftVarBytes:
					if (VarIsArray(FData))
						Result = VarArrayHighBound(FData, 1) + 1;
					else
						Result = 0;
					break;
				case TFieldType.ftBlob: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftParadoxOle: case TFieldType.ftDBaseOle: case TFieldType.ftTypedBinary: case TFieldType.ftOraBlob: case TFieldType.ftOraClob:
					// Blobs report the character count of the value's string form.
					Result = (VarToStr(FData) is string Tmp_) ? Tmp_?.Length ?? 0 : 0;
					break;
				case TFieldType.ftCursor: case TFieldType.ftArray: case TFieldType.ftReference: case TFieldType.ftDataSet:
					Result = 0;
					break;
				default:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
			return Result;
		}

		/// <summary>
		/// The file stream is freed in the finally block even when loading throws.
		/// </summary>
		public void LoadFromFile( [In] string FileName, TBlobType BlobType )
		{
			var FileStream = new TFileStream( FileName, fmOpenRead );
			try
			{
				LoadFromStream(FileStream, BlobType);
            }
			finally
			{
				FileStream.Free();
			}
		}

		public void LoadFromStream( TStream Stream, TBlobType BlobType )
		{
			// BlobType is cast to TFieldType and stored before the value, so the blob type is kept
			// instead of being inferred.
			FDataType = (TFieldType)BlobType;
			// The stream is rewound so the whole content is read whatever its current position.
			Stream.Position = 0L;
			var StreamSize = (int)Stream.Size;
			// A negative size gives an empty array.
			var Buffer = new byte[StreamSize < 0 ? 0 : StreamSize];
			Stream.ReadBuffer(Buffer, StreamSize);
			// The bytes go through bpw and the ANSI encoding and are stored as a string.
			set_Value(StringOf(AnsiEncoding.GetBytes(bpw(Buffer))));
		}

		public void SetBlobData( byte[] Buffer, int Size )
		{
			// Decodes the first Size bytes with Encoding.Default and stores them as ftBlob.
			AsBlob = Encoding.Default.GetString(Buffer, 0, Size);
		}

		public void SetBlobData( nint Buffer )
		{
			// Reads a NUL-terminated ANSI string from unmanaged memory and stores it as ftBlob.
			AsBlob = Marshal.PtrToStringAnsi(Buffer);
		}

		/// <summary>
		/// Reverse of GetData for a managed buffer: decodes Buffer according to the current
		/// DataType through the typed setters, which also re-set DataType. Unknown and unsupported
		/// types raise a database error.
		/// </summary>
		public void SetData( byte[] Buffer )
		{
			TTimeStamp ATimeStamp;
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString: case TFieldType.ftFixedChar:
					set_Value(StringOf(Buffer));
					break;
				case TFieldType.ftSmallint:
					AsSmallInt = BitConverter.ToInt16(Buffer, 0);
					break;
				case TFieldType.ftInteger: case TFieldType.ftAutoInc:
					AsInteger = BitConverter.ToInt32(Buffer, 0);
					break;
				case TFieldType.ftWord:
					// Word is read unsigned, so the bytes FF FF give 65535.
					AsWord = BitConverter.ToUInt16(Buffer, 0);
					break;
				case TFieldType.ftBoolean:
					// Any nonzero 16-bit value counts as true.
					AsBoolean = BitConverter.ToUInt16(Buffer, 0) != 0;
					break;
				case TFieldType.ftFloat: AsFloat = BitConverter.ToDouble(Buffer, 0); break;
				case TFieldType.ftCurrency: AsCurrency = (Currency)BitConverter.ToDouble(Buffer, 0); break;
				case TFieldType.ftBCD: AsBCD = (Currency)TBcd.FromBytes(Buffer); break;
				case TFieldType.ftDate:
					// Dates start from a timestamp with Time 0; times below use DateDelta as the
					// date part.
					ATimeStamp.Time = 0;
					ATimeStamp.Date = BitConverter.ToInt32(Buffer, 0);
					AsDate = TimeStampToDateTime(ATimeStamp);
					break;
				case TFieldType.ftTime:
					ATimeStamp.Time = BitConverter.ToInt32(Buffer, 0);
					ATimeStamp.Date = DateDelta;
					AsTime = TimeStampToDateTime(ATimeStamp);
					break;
				case TFieldType.ftDateTime:
					// The stored double is passed through bnu before conversion back to a
					// date-time.
					AsDateTime = TimeStampToDateTime(MSecsToTimeStamp(bnu(BitConverter.ToDouble(Buffer, 0))));
					break;
				case TFieldType.ftBlob: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftParadoxOle: case TFieldType.ftDBaseOle: case TFieldType.ftTypedBinary: case TFieldType.ftOraBlob: case TFieldType.ftOraClob:
					// A null buffer is passed on with a length of 0.
					SetBlobData(Buffer == null ? null : Buffer, Buffer == null ? 0 : Buffer.Length);
					break;
				case TFieldType.ftMemo:
					AsMemo = StringOf(Buffer);
					break;
				case TFieldType.ftCursor:
					// Written straight to FData, bypassing SetAsVariant, so Bound and FNull are
					// not changed.
					FData = (sbyte)0;
					break;
				case TFieldType.ftTimeStamp:
					AsSQLTimeStamp = TSQLTimeStamp.FromBytes(Buffer);
					break;
				case TFieldType.ftFMTBcd:
					AsFMTBCD = TBcd.FromBytes(Buffer);
					break;
				default:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Same decoding as the byte-array overload, reading from unmanaged memory; strings and
		/// memos are read as NUL-terminated ANSI text.
		/// </summary>
		public void SetData( nint Buffer )
		{
			byte[] TempBytes = null;
			var ATimeStamp = default(TTimeStamp);
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString: case TFieldType.ftFixedChar:
					set_Value(Marshal.PtrToStringAnsi(Buffer));
					break;
				case TFieldType.ftSmallint:
					AsSmallInt = Marshal.ReadInt16(Buffer);
					break;
				case TFieldType.ftInteger: case TFieldType.ftAutoInc:
					AsInteger = Marshal.ReadInt32(Buffer);
					break;
				case TFieldType.ftWord:
					AsWord = (ushort)Marshal.ReadInt16(Buffer);
					break;
				case TFieldType.ftBoolean:
					AsBoolean = Marshal.ReadInt16(Buffer) != 0;
					break;
				case TFieldType.ftFloat:
					AsFloat = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Buffer));
					break;
				case TFieldType.ftCurrency:
					AsCurrency = (Currency)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Buffer));
					break;
				case TFieldType.ftBCD:
					// BCD and FMTBcd copy 34 bytes into a managed array before decoding.
					TempBytes = new byte[34];
					Marshal.Copy(Buffer, TempBytes, 0, TempBytes.Length);
					AsBCD = (Currency)TBcd.FromBytes(TempBytes);
					break;
				case TFieldType.ftDate:
					ATimeStamp.Time = 0;
					ATimeStamp.Date = Marshal.ReadInt32(Buffer);
					AsDate = TimeStampToDateTime(ATimeStamp);
					break;
				case TFieldType.ftTime:
					ATimeStamp.Time = Marshal.ReadInt32(Buffer);
					ATimeStamp.Date = DateDelta;
					AsTime = TimeStampToDateTime(ATimeStamp);
					break;
				case TFieldType.ftDateTime:
					AsDateTime = TimeStampToDateTime(MSecsToTimeStamp(bnu(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Buffer)))));
					break;
				case TFieldType.ftBlob: case TFieldType.ftGraphic: case TFieldType.ftFmtMemo: case TFieldType.ftParadoxOle: case TFieldType.ftDBaseOle: case TFieldType.ftTypedBinary: case TFieldType.ftOraBlob: case TFieldType.ftOraClob:
					SetBlobData(Buffer);
					break;
				case TFieldType.ftMemo:
					AsMemo = Marshal.PtrToStringAnsi(Buffer);
					break;
				case TFieldType.ftCursor:
					FData = (sbyte)0;
					break;
				// Timestamps are read back as the TSQLTimeStamp structure.
				case TFieldType.ftTimeStamp: AsSQLTimeStamp = (TSQLTimeStamp)Marshal.PtrToStructure(Buffer, typeof(TSQLTimeStamp)); break;
				case TFieldType.ftFMTBcd:
					TempBytes = new byte[34];
					Marshal.Copy(Buffer, TempBytes, 0, TempBytes.Length);
					AsFMTBCD = TBcd.FromBytes(TempBytes);
					break;
				default:
					DatabaseErrorFmt(bnt(typeof(DBConsts), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Each typed property pairs a getter with a setter that records its field type; getters
		/// return a zero-like value when IsNull.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public Currency AsBCD
		{
			get
			{
				var Result = GetAsBCD();
				return Result;
			}
			[param: In]
			set
			{
				SetAsBCD((Currency)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public TBcd AsFMTBCD
		{
			get
			{
				TBcd Result = default;
				Result.__Initialize__();
				Result = GetAsFMTBCD();
				Result.aqw();
				return Result;
			}
			[param: In]
			set
			{
				SetAsFMTBCD((TBcd)value);
			}
		}

		/// <summary>
		/// Reads through GetAsString, so the blob comes back as text.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public string AsBlob
		{
			get
			{
				var Result = GetAsString();
				return Result;
			}
			[param: In]
			set
			{
				SetAsBlob((string)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public bool AsBoolean
		{
			get
			{
				var Result = GetAsBoolean();
				return Result;
			}
			set
			{
				SetAsBoolean(value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public Currency AsCurrency
		{
			get
			{
				var Result = GetAsCurrency();
				return Result;
			}
			[param: In]
			set
			{
				SetAsCurrency((Currency)value);
			}
		}

		/// <summary>
		/// AsDate, AsDateTime and AsTime share GetAsDateTime; they differ only in the field type
		/// recorded on assignment.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public TDateTime AsDate
		{
			get
			{
				var Result = GetAsDateTime();
				return Result;
			}
			[param: In]
			set
			{
				SetAsDate((TDateTime)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public TDateTime AsDateTime
		{
			get
			{
				var Result = GetAsDateTime();
				return Result;
			}
			[param: In]
			set
			{
				SetAsDateTime((TDateTime)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public double AsFloat
		{
			get
			{
				var Result = GetAsFloat();
				return Result;
			}
			[param: In]
			set
			{
				SetAsFloat((double)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public int AsInteger
		{
			get
			{
				var Result = GetAsInteger();
				return Result;
			}
			set
			{
				SetAsInteger((int)value);
			}
		}

		/// <summary>
		/// AsSmallInt and AsWord read through GetAsInteger like AsInteger; only the type each
		/// setter records differs.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public int AsSmallInt
		{
			get
			{
				var Result = GetAsInteger();
				return Result;
			}
			set
			{
				SetAsSmallInt((int)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public TSQLTimeStamp AsSQLTimeStamp
		{
			get
			{
				var Result = GetAsSQLTimeStamp();
				return Result;
			}
			[param: In]
			set
			{
				SetAsSQLTimeStamp((TSQLTimeStamp)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public string AsMemo
		{
			get
			{
				var Result = GetAsMemo();
				return Result;
			}
			[param: In]
			set
			{
				SetAsMemo((string)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public string AsString
		{
			get
			{
				var Result = GetAsString();
				return Result;
			}
			[param: In]
			set
			{
				SetAsString((string)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public TDateTime AsTime
		{
			get
			{
				var Result = GetAsDateTime();
				return Result;
			}
			[param: In]
			set
			{
				SetAsTime((TDateTime)value);
			}
		}

		[System.ComponentModel.Browsable( false )]
		public int AsWord
		{
			get
			{
				var Result = GetAsInteger();
				return Result;
			}
			set
			{
				SetAsWord((int)value);
			}
		}

		/// <summary>
		/// Plain flag; setting it does not touch the value.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public bool Bound
		{
			get
			{
				var Result = FBound;
				return Result;
			}
			set
			{
				FBound = (bool)value;
			}
		}

		/// <summary>
		/// Computed from FNull and FData by GetIsNull; there is no setter, so Clear or a value
		/// assignment changes it.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public bool IsNull
		{
			get
			{
				var Result = GetIsNull();
				return Result;
			}
		}

		[System.ComponentModel.Browsable( false )]
		public string NativeStr
		{
			get
			{
				var Result = FNativeStr;
				return Result;
			}
			set
			{
				FNativeStr = (string)value;
			}
		}

		/// <summary>
		/// Reading gives the same text as AsString; writing goes through SetText without fixing a
		/// type.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public string Text
		{
			get
			{
				var Result = GetAsString();
				return Result;
			}
			[param: In]
			set
			{
				SetText((string)value);
			}
		}

		/// <summary>
		/// Goes through ParamRef; setting it may convert or clear the value, see SetDataType.
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		public TFieldType DataType
		{
			get
			{
				var Result = GetDataType();
				return Result;
			}
			set
			{
				SetDataType((TFieldType)value);
			}
		}

		[System.ComponentModel.DefaultValue( 0 )]
		[System.ComponentModel.Browsable( true )]
		public int Precision
		{
			get
			{
				var Result = FPrecision;
				return Result;
			}
			set
			{
				FPrecision = (int)value;
			}
		}

		[System.ComponentModel.DefaultValue( 0 )]
		[System.ComponentModel.Browsable( true )]
		public int NumericScale
		{
			get
			{
				var Result = FNumericScale;
				return Result;
			}
			set
			{
				FNumericScale = (int)value;
			}
		}

		[System.ComponentModel.Browsable( true )]
		public string Name
		{
			get
			{
				var Result = FName;
				return Result;
			}
			set
			{
				FName = (string)value;
			}
		}

		/// <summary>
		/// Shared through ParamRef like DataType.
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		public TParamType ParamType
		{
			get
			{
				var Result = GetParamType();
				return Result;
			}
			set
			{
				SetParamType((TParamType)value);
			}
		}

		[System.ComponentModel.DefaultValue( 0 )]
		[System.ComponentModel.Browsable( true )]
		public int Size
		{
			get
			{
				var Result = FSize;
				return Result;
			}
			set
			{
				FSize = (int)value;
			}
		}

		/// <summary>
		/// get_Value and set_Value form the variant Value accessor pair; stored_Value decides
		/// whether it is persisted.
		/// </summary>
		[return: Variant]
		public object get_Value()
		{
			var Result = GetAsVariant();
			return Result;
		}
        public void set_Value([In] [Variant] object Value)
        {
            SetAsVariant(Value);
        }

		/// <summary>
		/// True only when Bound.
		/// </summary>
		public bool stored_Value()
		{
			var Result = IsParamStored();
			return Result;
		}
        #endregion
        #region Optional methods





        // {StaticMethods} 
        private static void AssignStreamPersist( [In] TParam Self, [In] IStreamPersist StreamPersist )
		{
			// The object saves itself into a memory stream, which is then loaded as an ftGraphic
			// blob and freed in the finally block.
			var Temp = new TMemoryStream();
			try
			{
				StreamPersist.SaveToStream(Temp);
				Self.LoadFromStream(Temp, TBlobType.ftGraphic);
			}
			finally
			{
				Temp.Free();
            }
		}

		private static void AssignStrings( [In] TParam Self, TStrings Source )
		{
			// The whole string list's Text becomes a memo value.
			Self.AsMemo = Source.Text;
		}
        #endregion

    }
}
