/*
 * Holds one database column's metadata and display settings, and sends each typed As* read or
 * write through virtual accessors; the base class answers most of them with an access error,
 * leaving real conversions to subclasses. Raw values move through GetData and SetData, which call
 * the owning dataset's field-buffer methods. During validation, GetData instead reads the pending
 * buffer that SetData or Validate parked in FValueBuffer. SetDataSet and SetParentField keep
 * DataSet, ParentField and the owning field lists consistent, and several structural setters call
 * CheckInactive first, so they fail while the dataset is open. Lookup fields take their value
 * either from a cached key/result list filled by RefreshLookupList or from a live Lookup on
 * another dataset, while a nested metaclass supplies type-level checks such as IsBlob and
 * CheckTypeSize.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("","",false),
    Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public partial class TField : System.ComponentModel.Component, IDisposable, IComponentMembers, IPersistentMembers
    {
      /// <summary>
      /// Metaclass for TField. Instance code reaches it through GetClassRef(this) cast to this
      /// type, so it can call type-level checks such as IsBlob and CheckTypeSize, which an
      /// overriding metaclass can replace.
      /// </summary>
      [CLSCompliant(false),
      System.Runtime.InteropServices.ComVisibleAttribute(false)]
      public class TFieldClass : Borland.Delphi.TMetaClass { 
        /// <summary>
        /// Single shared metaclass object; its constructor records TField's type handle.
        /// </summary>
        public static Borland.Vcl.TField.TFieldClass Instance = new Borland.Vcl.TField.TFieldClass();
        public TFieldClass () : base() 
        {
          FInstanceTypeHandle = typeof(Borland.Vcl.TField).TypeHandle;
        }
        /// <summary>
        /// Forces TField's static constructor to run, and that constructor in turn runs the Db unit
        /// type's static constructor before the metaclass is used.
        /// </summary>
        static TFieldClass()
        {
          Type type = typeof(Borland.Vcl.TField);
          System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
	/// <summary>
	/// Rejects any nonzero size for a non-blob type by raising the invalid-field-size database
	/// error. Zero always passes, and a metaclass whose IsBlob returns true accepts any value.
	/// SetSize calls this before it stores FSize.
	/// </summary>
	protected internal virtual void CheckTypeSize(int Value) {
          if ((Value != 0) && (IsBlob()==false))
            Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
        }
	/// <summary>
	/// Builds a plain TField owned by AOwner; because the method is virtual, an overriding
	/// metaclass can construct a different field type.
	/// </summary>
	public virtual object CreateInstance(System.ComponentModel.Component AOwner) {
          return new Borland.Vcl.TField(AOwner);
        }
	public virtual bool IsBlob() {
          return false;
        }
	protected internal virtual void UpdateRegistry(bool Register, string ClassID, string ProgID) {
          TComponentHelper.UpdateRegistry(this,Register,ClassID,ProgID);
        }
      }
      internal TAutoRefreshFlag FAutoGenerateValue;
internal TDataSet FDataSet;
internal string FFieldName;
/// <summary>
/// Owning field list; SetIndex, SetFieldKind, ValidateLookupInfo and Dispose act through it.
/// </summary>
internal TFields FFields;
internal TFieldType FDataType;
internal bool FReadOnly;
internal TFieldKind FFieldKind;
internal TAlignment FAlignment;
internal bool FVisible;
internal bool FRequired;
/// <summary>
/// True only while an OnValidate handler runs inside Validate; GetData then reads FValueBuffer
/// instead of asking the dataset.
/// </summary>
internal bool FValidating;
internal int FSize;
internal int FOffset;
/// <summary>
/// Raw field number as stored; GetFieldNo shifts it for fields nested in object fields.
/// </summary>
internal int FFieldNo;
internal int FDisplayWidth;
internal string FDisplayLabel;
internal string FEditMask;
/// <summary>
/// Unmanaged pointer to the value being written. SetData sets it for the duration of the dataset
/// write, and Validate sets it when it is still zero. Zero means no pending value, which GetData
/// reports as null during validation.
/// </summary>
internal IntPtr FValueBuffer;
/// <summary>
/// Dataset queried for lookup values. It may not be the field's own dataset, and Notification
/// clears it when that component is removed.
/// </summary>
internal TDataSet FLookupDataSet;
internal string FKeyFields;
internal string FLookupKeyFields;
internal string FLookupResultField;
internal bool FLookupCache;
/// <summary>
/// Created on first access by GetLookupList and released in Dispose.
/// </summary>
internal TLookupList FLookupList;
internal string FAttributeSet;
internal string FCustomConstraint;
internal string FImportedConstraint;
internal string FConstraintErrorMessage;
internal string FDefaultExpression;
internal string FOrigin;
internal TProviderFlags FProviderFlags;
internal TObjectField FParentField;
internal byte[] FValidChars;
internal TFieldNotifyEvent FOnChange;
internal TFieldNotifyEvent FOnValidate;
internal TFieldGetTextEvent FOnGetText;
internal TFieldSetTextEvent FOnSetText;
/// <summary>
/// Guards Dispose so that its detach and free steps run only once.
/// </summary>
protected internal bool Disposed_;
      /// <summary>
      /// Computes a lookup field's value from the owning dataset's current key fields. With
      /// LookupCache on, it searches the cached key/result pairs filled by RefreshLookupList.
      /// Otherwise it queries the lookup dataset directly, but only while that dataset is active,
      /// so a missing or inactive lookup dataset leaves Value untouched.
      /// </summary>
      internal void CalcLookupValue() {
        if (FLookupCache)
          Value = LookupList.ValueOfKey(FDataSet.get_FieldValues(FKeyFields));
        else
          if ((FLookupDataSet != null)&&FLookupDataSet.Active)
            Value = FLookupDataSet.Lookup(FLookupKeyFields, FDataSet.get_FieldValues(FKeyFields), FLookupResultField);
      }
      internal bool GetCalculated() {
        return FFieldKind == TFieldKind.fkCalculated;
      }
      internal string GetDisplayLabel() {
        return GetDisplayName();
      }
      /// <summary>
      /// Returns the label when one is set and falls back to FieldName. SetDisplayLabel and
      /// SetFieldName store an empty label whenever it would equal the name, so the fallback yields
      /// the same text.
      /// </summary>
      internal string GetDisplayName() {
        if (Borland.Delphi.Units.System.Equal(FDisplayLabel, "")==false) {
          return FDisplayLabel;
        } else {
          return FFieldName;
        };
      }
      /// <summary>
      /// An assigned OnGetText handler replaces GetText entirely. It receives an empty string and
      /// true for the DisplayText flag, and whatever it leaves in Result is returned.
      /// </summary>
      internal string GetDisplayText() {
        string Result = "";
        if (FOnGetText != null)
          FOnGetText(this, ref Result, true);
        else
          GetText(ref Result, true);
        return Result;
      }
      /// <summary>
      /// A stored width of zero or less counts as unset, so the type's default width is used; the
      /// base default is 10. IsDisplayWidthStored applies the same test, so only positive widths
      /// are streamed.
      /// </summary>
      internal int GetDisplayWidth() {
        if (FDisplayWidth > 0) {
          return FDisplayWidth;
        } else {
          return GetDefaultWidth();
        };
      }
      /// <summary>
      /// Edit-side counterpart of GetDisplayText. It follows the same handler-or-GetText path,
      /// passing false as the DisplayText flag.
      /// </summary>
      internal string GetEditText() {
        string Result = "";
        if (FOnGetText != null)
          FOnGetText(this, ref Result, false);
        else
          GetText(ref Result, false);
        return Result;
      }
      /// <summary>
      /// Top-level fields, and fields without a dataset, use their own FieldName; nested fields let
      /// the dataset compose the qualified name.
      /// </summary>
      internal string GetFullName() {
        if ((FParentField == null)||(DataSet == null))
          return FieldName;
        else
          return DataSet.GetFieldFullName(this);
      }
      /// <summary>
      /// Gives the position in the parent field's list for nested fields and in the dataset's field
      /// list for top-level ones. Returns -1 when the field belongs to neither.
      /// </summary>
      internal int GetIndex() {
        if (FParentField != null) {
          return FParentField.Fields.IndexOf(this);
        } else if (FDataSet != null) {
          return DataSet.FFields.IndexOf(this);
        } else {
          return -1;
        };
      }
      /// <summary>
      /// Only top-level fields attached to a dataset can be index fields; nested or detached fields
      /// report false.
      /// </summary>
      internal bool GetIsIndexField() {
        if ((FDataSet != null)&&(FParentField == null)) {
          return DataSet.GetIsIndexField(this);
        } else {
          return false;
        };
      }
      internal bool GetLookup() {
        return FFieldKind == TFieldKind.fkLookup;
      }
      /// <summary>
      /// Creates the list on first access, so LookupList never returns null. RefreshLookupList
      /// relies on this before it adds to FLookupList directly.
      /// </summary>
      internal TLookupList GetLookupList() {
        if (FLookupList == null)
          FLookupList = new TLookupList();
        return FLookupList;
      }
      /// <summary>
      /// CurValue, NewValue and OldValue all read this field under a different dataset state, and
      /// the dataset does the work. DataSet must be assigned.
      /// </summary>
      [return: Variant]
      internal object GetCurValue() {
        return DataSet.GetStateFieldValue(TDataSetState.dsCurValue, this);
      }
      [return: Variant]
      internal object GetNewValue() {
        return DataSet.GetStateFieldValue(TDataSetState.dsNewValue, this);
      }
      [return: Variant]
      internal object GetOldValue() {
        return DataSet.GetStateFieldValue(TDataSetState.dsOldValue, this);
      }
      /// <summary>
      /// Decides whether DisplayLabel is written when streaming. An empty label is not stored,
      /// including one cleared because it matched the field name.
      /// </summary>
      internal bool IsDisplayLabelStored() {
        return (Borland.Delphi.Units.System.Equal(FDisplayLabel, ""))==false;
      }
      internal bool IsDisplayWidthStored() {
        return FDisplayWidth > 0;
      }
      internal void ReadAttributeSet(TReader Reader) {
        FAttributeSet = Reader.ReadString();
      }
      /// <summary>
      /// A streamed true switches the kind to calculated, while false leaves the current kind
      /// unchanged. ReadLookup below works the same way for the lookup kind.
      /// </summary>
      internal void ReadCalculated(TReader Reader) {
        if (Reader.ReadBoolean()) {
          FFieldKind = TFieldKind.fkCalculated;
        };
      }
      internal void ReadLookup(TReader Reader) {
        if (Reader.ReadBoolean()) {
          FFieldKind = TFieldKind.fkLookup;
        };
      }
      /// <summary>
      /// Alignment changes are announced without the layout flag, unlike DisplayLabel,
      /// DisplayWidth, ReadOnly and Visible. PropertyChanged does nothing unless the dataset is
      /// open.
      /// </summary>
      internal void SetAlignment(TAlignment Value) {
        if (FAlignment != Value) {
          FAlignment = Value;
          PropertyChanged(false);
        };
      }
      /// <summary>
      /// Setting true always makes the field calculated. Setting false reverts to a data field only
      /// when the field is currently calculated, so clearing Calculated on a lookup field keeps it
      /// a lookup field. Both paths go through FieldKind and its checks.
      /// </summary>
      internal void SetCalculated(bool Value) {
        if (Value) {
          FieldKind = TFieldKind.fkCalculated;
        } else {
          if (FieldKind == TFieldKind.fkCalculated)
            FieldKind = TFieldKind.fkData;
        };
      }
      /// <summary>
      /// A label equal to the field name is stored as empty. For a field named CustName, setting
      /// DisplayLabel to CustName leaves FDisplayLabel empty, and DisplayLabel still reads
      /// CustName. Real changes notify with the layout flag set.
      /// </summary>
      internal void SetDisplayLabel(string Value) {
        if (Borland.Delphi.Units.System.Equal(Value, FFieldName)) {
          Value = "";
        };
        if (Borland.Delphi.Units.System.Equal(FDisplayLabel, Value)==false) {
          FDisplayLabel = Value;
          PropertyChanged(true);
        };
      }
      internal void SetDisplayWidth(int Value) {
        if (FDisplayWidth != Value) {
          FDisplayWidth = Value;
          PropertyChanged(true);
        };
      }
      /// <summary>
      /// Stores the mask and notifies without the layout flag, even when the mask has not changed.
      /// </summary>
      internal void SetEditMask([TEditMask] string Value) {
        FEditMask = Value;
        PropertyChanged(false);
      }
      /// <summary>
      /// An assigned OnSetText handler takes over the whole text-to-value conversion; without one,
      /// SetText passes the text to AsString.
      /// </summary>
      internal void SetEditText(string Value) {
        if (FOnSetText != null)
          FOnSetText(this, Value);
        else
          SetText(Value);
      }
      /// <summary>
      /// Renames the field, which requires its dataset to be closed. The uniqueness check is
      /// skipped when the new name differs only in letter case, because CompareText ignores case,
      /// so renaming id to ID passes straight through. A display label equal to the new name is
      /// cleared, and the dataset's field list is told it changed.
      /// </summary>
      internal void SetFieldName(string Value) {
        CheckInactive();
        if (FDataSet != null) {
          bool SameName = Borland.Vcl.Units.SysUtils.CompareText(Value, FFieldName) == 0;
          if (SameName == false) {
            FFields.CheckFieldName(Value);
          };
        };
        FFieldName = Value;
        if (Borland.Delphi.Units.System.Equal(FDisplayLabel, Value)) {
          FDisplayLabel = "";
        };
        if (FDataSet != null)
          FDataSet.FFields.Changed();
      }
      /// <summary>
      /// Moves the field within its owning list; a field with no list ignores the request.
      /// </summary>
      internal void SetIndex(int Value) {
        if (FFields != null)
          FFields.SetFieldIndex(this, Value);
      }
      /// <summary>
      /// Same pattern as SetCalculated: false reverts only a lookup field to a data field.
      /// </summary>
      internal void SetLookup(bool Value) {
        if (Value) {
          FieldKind = TFieldKind.fkLookup;
        } else {
          if (FieldKind == TFieldKind.fkLookup)
            FieldKind = TFieldKind.fkData;
        };
      }
      /// <summary>
      /// A field cannot look up values in its own dataset; trying raises a circular-link error
      /// naming this field. Null is accepted and clears the link. Like the lookup setters below,
      /// this requires the owning dataset to be closed.
      /// </summary>
      internal void SetLookupDataSet(TDataSet Value) {
        CheckInactive();
        if ((Value != null)&&object.Equals(Value, FDataSet))
          Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SCircularDataLink"), this);
        FLookupDataSet = Value;
      }
      internal void SetLookupKeyFields(string Value) {
        CheckInactive();
        FLookupKeyFields = Value;
      }
      internal void SetLookupResultField(string Value) {
        CheckInactive();
        FLookupResultField = Value;
      }
      internal void SetKeyFields(string Value) {
        CheckInactive();
        FKeyFields = Value;
      }
      internal void SetLookupCache(bool Value) {
        CheckInactive();
        FLookupCache = Value;
      }
      internal void SetNewValue([Variant] object Value) {
        DataSet.SetStateFieldValue(TDataSetState.dsNewValue, this, Value);
      }
      internal void SetReadOnly(bool Value) {
        if (FReadOnly != Value) {
          FReadOnly = Value;
          PropertyChanged(true);
        };
      }
      internal void SetVisible(bool Value) {
        if (FVisible != Value) {
          FVisible = Value;
          PropertyChanged(true);
        };
      }
      /// <summary>
      /// Checks that the lookup settings are complete and that the named fields exist. KeyFields
      /// must not be empty in either mode, because that test stands outside the All condition. With
      /// All set, the lookup dataset and both lookup field names must also be present; otherwise
      /// the lookup-info error names the field.
      /// </summary>
      internal void ValidateLookupInfo(bool All) {
        if (All && ((FLookupDataSet == null)||(Borland.Delphi.Units.System.Equal(FLookupKeyFields, ""))||(Borland.Delphi.Units.System.Equal(FLookupResultField, "")))||Borland.Delphi.Units.System.Equal(FKeyFields, "")) {
          string Msg = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SLookupInfoError");
          Borland.Vcl.Units.Db.DatabaseErrorFmt(Msg, (new object[]{DisplayName}), null);
        };
        // KeyFields name fields in this field's own list; this check runs even when All is false.
        FFields.CheckFieldNames(FKeyFields);
        // With All, the lookup dataset is opened so its key fields and result field can be
        // resolved by name. RefreshLookupList restores the previous Active state afterwards; Bind
        // does not.
        if (All) {
          FLookupDataSet.Open();
          FLookupDataSet.FFields.CheckFieldNames(FLookupKeyFields);
          FLookupDataSet.FieldByName(FLookupResultField);
        };
      }
      internal void WriteAttributeSet(TWriter Writer) {
        Writer.WriteString(FAttributeSet);
      }
      /// <summary>
      /// WriteCalculated and WriteLookup write a constant true, and the matching readers act only
      /// on a true value.
      /// </summary>
      internal void WriteCalculated(TWriter Writer) {
        Writer.WriteBoolean(true);
      }
      internal void WriteLookup(TWriter Writer) {
        Writer.WriteBoolean(true);
      }
      /// <summary>
      /// Builds the error used by unsupported typed accessors without throwing it. The message
      /// names the field's display name and the requested type, and callers throw the returned
      /// exception themselves.
      /// </summary>
      protected internal virtual EDatabaseError AccessError(string TypeName) {
        string Msg = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldAccessError");
        return new EDatabaseError(Borland.Vcl.Units.SysUtils.Format(Msg, (new object[]{DisplayName, TypeName})));
      }
      /// <summary>
      /// Only lookup fields react, and only when binding. A cached lookup reloads its key/result
      /// list, while a live lookup validates its settings, which opens the lookup dataset.
      /// Unbinding does nothing here.
      /// </summary>
      protected internal virtual void Bind(bool Binding) {
        if (FFieldKind == TFieldKind.fkLookup) {
          if (Binding) {
            if (FLookupCache)
              RefreshLookupList();
            else
              ValidateLookupInfo(true);
          };
        };
      }
      /// <summary>
      /// Guard used by structural setters: a field without a dataset passes, and otherwise the
      /// dataset's own CheckInactive decides.
      /// </summary>
      protected internal void CheckInactive() {
        if (FDataSet != null)
          FDataSet.CheckInactive();
      }
      protected internal virtual void Change() {
        if (FOnChange != null)
          FOnChange(this);
      }
      /// <summary>
      /// Sends a deFieldChange data event for this field; FDataSet must be assigned.
      /// </summary>
      protected internal void DataChanged() {
        FDataSet.DataEvent(TDataEvent.deFieldChange, this);
      }
      /// <summary>
      /// Registers three extra streamed values. Each is written only when its Has*Data helper
      /// returns true, which compares against the filer's ancestor when there is one and otherwise
      /// tests for a non-default value.
      /// </summary>
      protected internal virtual void DefineProperties(TFiler Filer) {
        Filer.DefineProperty("AttributeSet", new TReaderProc(ReadAttributeSet), new TWriterProc(WriteAttributeSet), HasAttributeSetData(this, Filer));
        Filer.DefineProperty("Calculated", new TReaderProc(ReadCalculated), new TWriterProc(WriteCalculated), HasCalculatedData(this, Filer));
        Filer.DefineProperty("Lookup", new TReaderProc(ReadLookup), new TWriterProc(WriteLookup), HasLookupData(this, Filer));
      }
      void IPersistentMembers.DefineProperties(TFiler Filer) { this.DefineProperties(Filer); }
      protected internal virtual void FreeBuffers() {
      }
      /// <summary>
      /// The default BCD read goes through currency, which in turn goes through GetAsFloat. In the
      /// base class that chain ends in an access error, so a subclass that overrides only
      /// GetAsFloat also gets currency and BCD reads.
      /// </summary>
      protected internal virtual TBcd GetAsBCD() {
        TBcd Result = new TBcd(); Result.__Initialize__();
        Result = (TBcd)GetAsCurrency();
        Result.Normalize();
        return Result;
      }
      /// <summary>
      /// The typed getters below raise an access error naming the requested type unless a subclass
      /// overrides them.
      /// </summary>
      protected internal virtual bool GetAsBoolean() {
        throw AccessError("Boolean");
      }
      /// <summary>
      /// Reads the raw value in non-native format into a temporary unmanaged block of DataSize
      /// bytes, then copies it into a managed array. A null field gives an empty array, and the
      /// block is freed even if GetData throws.
      /// </summary>
      protected internal virtual byte[] GetAsByteArray() {
        byte[] Result = new byte[0];
        IntPtr Temp = Marshal.AllocHGlobal(DataSize);
        try {
          if (GetData(Temp, false)==false)
            Result = new byte[0];
          else {
            // A negative size is clamped to zero for the array length.
            Result = new byte[DataSize < 0 ? 0 : DataSize];
            System.Runtime.InteropServices.Marshal.Copy(Temp, Result, 0, DataSize);
          };
        } finally {
          System.Runtime.InteropServices.Marshal.FreeHGlobal(Temp);
        };
        return Result;
      }
      protected internal virtual Borland.Delphi.Currency GetAsCurrency() {
        return (Borland.Delphi.Currency)GetAsFloat();
      }
      protected internal virtual Borland.Delphi.TDateTime GetAsDateTime() {
        throw AccessError("DateTime");
      }
      protected internal virtual double GetAsFloat() {
        throw AccessError("Float");
      }
      protected internal virtual int GetAsInteger() {
        throw AccessError("Integer");
      }
      protected internal virtual TSQLTimeStamp GetAsSqlTimeStamp() {
        throw AccessError("SQLTimeStamp");
      }
      /// <summary>
      /// The base string form is the type description from GetClassDesc, not the value; Text and
      /// DisplayText show it through GetText unless a subclass overrides.
      /// </summary>
      protected internal virtual string GetAsString() {
        return GetClassDesc();
      }
      [return: Variant]
      protected internal virtual object GetAsVariant() {
        throw AccessError("Variant");
      }
      /// <summary>
      /// Only fields with a positive physical number can be modified.
      /// </summary>
      protected internal virtual bool GetCanModify() {
        if (FieldNo > 0) {
          // Flag is 1 or 0. In set-key state IsIndexField alone decides; otherwise ReadOnly, or a
          // dataset that cannot modify, gives 0.
          int Flag = ((DataSet.State == TDataSetState.dsSetKey) ? ((IsIndexField) ? 1 : 0) : (((ReadOnly)||(DataSet.CanModify == false)) ? 0 : 1));
          return Flag != 0;
        } else {
          return false;
        };
      }
      /// <summary>
      /// Builds a short type description in parentheses from the class name: a leading T is
      /// skipped, and a trailing Field suffix, matched case-insensitively, is dropped. For
      /// TIntegerField, Len is 13 and Index becomes 2. The last five characters match, so Len
      /// becomes 8, and the copy takes characters 2 to 8, giving (Integer).
      /// </summary>
      protected internal virtual string GetClassDesc() {
        string Result = default(string);
        byte[] TempClassName = new byte[64];
        string s;
        byte[] TypeName = new byte[256];
        int Index;
        int Len;
        // The name is held as a length-prefixed byte string: byte 0 is the length, characters
        // start at index 1, and only the first 63 bytes are kept.
        Borland.Delphi.Units.System.SetString(ref TypeName, 255, ClassName((object)Borland.Delphi.Units.System.GetClassRef(this) as TField.TFieldClass));
        Borland.Delphi.Units.System.ByteMove(ref TempClassName, TypeName, 63);
        Index = 1;
        Len = (sbyte)TempClassName[0];
        if (TempClassName[1] == 'T')
          Index = 2;
        // At least five characters must remain after the optional T before the suffix is tested.
        // For TField, 6 minus 2 is 4, so nothing is dropped and the result is (Field).
        if (Len - Index >= 5) {
          byte[] Suffix = new byte[64];
          Borland.Delphi.Units.System.ShortStringCopy(ref Suffix, 64, TempClassName, Len - 4, 5);
          if (Borland.Vcl.Units.SysUtils.CompareText(Borland.Delphi.Units.System.ShortStringToString(Suffix), "FIELD")==0)
            Len = Len - 5;
        };
        byte[] ShortName = new byte[64];
        Borland.Delphi.Units.System.ShortStringCopy(ref ShortName, 64, TempClassName, Index, (Len + 1) - Index);
        Borland.Vcl.Units.SysUtils.FmtStr(ref Result, "(%s)", (new object[]{ShortName}));
        // When the field holds a value, the whole description is upper-cased, so TIntegerField
        // gives (INTEGER); a null field keeps the mixed case.
        if (IsNull == false) {
          if (Borland.Delphi.Units.System.Equal(Result, null)==false)
            s = Result.ToUpper();
          else
            s = "";
          Result = s;
        };
        return Result;
      }
      protected internal virtual int GetDataSize() {
        return 0;
      }
      /// <summary>
      /// Copies DataSize bytes one at a time from Source to Dest. With DataSize 4, Last is 3 and
      /// bytes 0 to 3 are copied; a size of 0 or less copies nothing. GetData uses this to hand out
      /// the pending value during validation.
      /// </summary>
      protected internal virtual void CopyData(IntPtr Source, IntPtr Dest) {
        int I = 0;
        int Last = DataSize-1;
        if (Last >= 0)
          do {
            Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
            I++;
          } while (I!=Last+1);
      }
      /// <summary>
      /// Width used when DisplayWidth is not set.
      /// </summary>
      protected internal virtual int GetDefaultWidth() {
        return 10;
      }
      /// <summary>
      /// For non-blob data fields nested in an object field, the stored number is shifted to the
      /// field's position in the flattened record. A positive own Offset is added directly.
      /// Otherwise the nearest ancestor with a positive Offset adds Offset times (Size + 1):
      /// FFieldNo 2 under a parent with Offset 3 and Size 4 gives 2 + 3 * 5 = 17. Top-level, blob
      /// and non-data fields return FFieldNo unchanged, and so does a chain with no positive
      /// Offset.
      /// </summary>
      protected internal virtual int GetFieldNo() {
        int Result = FFieldNo;
        // The metaclass decides blob status, so a type whose metaclass reports IsBlob keeps its
        // raw number.
        if ((FParentField != null)&&(((object)Borland.Delphi.Units.System.GetClassRef(this) as TField.TFieldClass).IsBlob())==false && (FieldKind == TFieldKind.fkData)) {
          if (Offset > 0) {
            Result = Result + Offset;
          } else {
            TObjectField P = FParentField;
            if (P != null)
              do {
                // The walk stops at the first ancestor with a positive Offset; ancestors further
                // up add nothing.
                if (P.Offset > 0) {
                  Result = Result + (P.Offset * (P.Size + 1));
                  break;
                };
                P = P.ParentField;
              } while (P != null);
          };
        };
        return Result;
      }
      /// <summary>
      /// True when any of the custom constraint, the imported constraint or the default expression
      /// is non-empty.
      /// </summary>
      protected internal virtual bool GetHasConstraints() {
        int Flag = ((Borland.Delphi.Units.System.Equal(CustomConstraint, ""))&&Borland.Delphi.Units.System.Equal(ImportedConstraint, "")&&(Borland.Delphi.Units.System.Equal(DefaultExpression, ""))) ? 0 : 1;
        return Flag != 0;
      }
      /// <summary>
      /// Asks for the value with no destination buffer; a false result from GetData means the field
      /// is null.
      /// </summary>
      protected internal virtual bool GetIsNull() {
        return GetData(IntPtr.Zero, true)==false;
      }
      protected internal virtual int GetSize() {
        return FSize;
      }
      /// <summary>
      /// The base conversion ignores the DisplayText flag and uses AsString; overrides can format
      /// display and edit text differently.
      /// </summary>
      protected internal virtual void GetText(ref string Text, bool DisplayText) {
        Text = GetAsString();
      }
      /// <summary>
      /// After the standard handling, the lookup dataset is forgotten when it is the component
      /// being removed, so the field does not keep a reference to it.
      /// </summary>
      protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
        TComponentHelper.Notification(this,AComponent,Operation);
        if ((Operation == TOperation.opRemove)&&object.Equals(AComponent, FLookupDataSet))
          FLookupDataSet = null;
      }
      void IComponentMembers.Notification(System.ComponentModel.Component AComponent, TOperation Operation) { this.Notification(AComponent, Operation); }
      /// <summary>
      /// Notifies an open dataset that a field property changed, choosing the second DataEvents
      /// entry when layout is affected and the first otherwise. A closed or missing dataset gets no
      /// event.
      /// </summary>
      protected internal void PropertyChanged(bool LayoutAffected) {
        if ((FDataSet != null)&&FDataSet.Active)
          FDataSet.DataEvent(Borland.Vcl.Units.Db.DataEvents[ LayoutAffected ? 1 : 0 ], 0);
      }
      /// <summary>
      /// After the standard state reading, the reader's parent decides ownership: an object field
      /// becomes ParentField and a dataset becomes DataSet. Any other parent leaves both unchanged.
      /// </summary>
      protected internal virtual void ReadState(TReader Reader) {
        TComponentHelper.ReadState(this,Reader);
        if (Reader.Parent is TObjectField) {
          ParentField = Reader.Parent as TObjectField;
        } else {
          if (Reader.Parent is TDataSet)
            DataSet = Reader.Parent as TDataSet;
        };
      }
      void IComponentMembers.ReadState(TReader Reader) { this.ReadState(Reader); }
      /// <summary>
      /// SetAsBCD and SetAsCurrency funnel down to SetAsFloat, so a subclass that implements
      /// SetAsFloat accepts all three; the base SetAsFloat raises an access error.
      /// </summary>
      protected internal virtual void SetAsBCD(TBcd Value) {
        SetAsCurrency((Borland.Delphi.Currency)Value);
      }
      /// <summary>
      /// The typed setters below raise an access error naming the requested type unless a subclass
      /// overrides them.
      /// </summary>
      protected internal virtual void SetAsBoolean(bool Value) {
        throw AccessError("Boolean");
      }
      /// <summary>
      /// Writes raw bytes in non-native format. Arrays longer than DataSize are rejected with an
      /// error naming the field.
      /// </summary>
      protected internal virtual void SetAsByteArray(byte[] Value) {
        if ((Value != null ? Value.Length : 0) > DataSize) {
          string Msg = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray");
          Borland.Vcl.Units.Db.DatabaseErrorFmt(Msg, (new object[]{DisplayName}), null);
        };
        // A shorter array fills only the start of the DataSize-byte block. The block is passed to
        // SetData and freed afterwards, even when the write fails.
        IntPtr Temp = Marshal.AllocHGlobal(DataSize);
        try {
          if (Value != null)
            Marshal.Copy(Value, 0, Temp, Value.Length);
          SetData(Temp, false);
        } finally {
          Marshal.FreeHGlobal(Temp);
        };
      }
      protected internal virtual void SetAsCurrency(Borland.Delphi.Currency Value) {
        SetAsFloat((double)Value);
      }
      protected internal virtual void SetAsDateTime(Borland.Delphi.TDateTime Value) {
        throw AccessError("DateTime");
      }
      protected internal virtual void SetAsFloat(double Value) {
        throw AccessError("Float");
      }
      protected internal virtual void SetAsInteger(int Value) {
        throw AccessError("Integer");
      }
      protected internal virtual void SetAsSQLTimeStamp(TSQLTimeStamp Value) {
        throw AccessError("SQLTimeStamp");
      }
      protected internal virtual void SetAsString(string Value) {
        throw AccessError("String");
      }
      /// <summary>
      /// A null variant clears the field; anything else goes to SetVarValue, which raises an access
      /// error in the base class.
      /// </summary>
      protected internal virtual void SetAsVariant([Variant] object Value) {
        if (Borland.Vcl.Units.Variants.VarIsNull(Value))
          Clear();
        else {
          try {
            SetVarValue(Value);
          } catch (EVariantError E) {
            // A variant conversion error becomes a field-value database error naming the field,
            // with the original exception recorded as RaisedException while that error is raised.
            Borland.Delphi.Units.System.RaisedException = E;
            string Msg = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldValueError");
            Borland.Vcl.Units.Db.DatabaseErrorFmt(Msg, (new object[]{DisplayName}), null);
            Borland.Delphi.Units.System.RaisedException = null;
          };
        };
      }
      /// <summary>
      /// Moves the field between datasets while keeping the field lists consistent. Both the old
      /// and the new dataset must be closed, and the name must be free in the target list, which is
      /// the aggregate list for aggregate fields and the regular list otherwise. Passing the
      /// current dataset does nothing.
      /// </summary>
      protected internal virtual void SetDataSet(TDataSet ADataSet) {
        if (object.Equals(ADataSet, FDataSet)==false) {
          if (FDataSet != null)
            FDataSet.CheckInactive();
          if (ADataSet != null) {
            ADataSet.CheckInactive();
            if (FieldKind == TFieldKind.fkAggregate) {
              ADataSet.FAggFields.CheckFieldName(FFieldName);
            } else {
              ADataSet.FFields.CheckFieldName(FFieldName);
            };
          };
          // A nested field whose parent belongs to a different dataset is detached from that
          // parent; otherwise the field leaves its old dataset's list.
          if ((FParentField != null)&&(object.Equals(FParentField.DataSet, ADataSet)==false)) {
            FParentField.FFields.Remove(this);
            FParentField = null;
          } else {
            if (FDataSet != null) {
              if (FieldKind == TFieldKind.fkAggregate) {
                FDataSet.FAggFields.Remove(this);
              } else {
                FDataSet.FFields.Remove(this);
              };
            };
          };
          // The field joins the new dataset's list only when it has no parent field; nested fields
          // stay reachable through their parent.
          if ((ADataSet != null)&&(FParentField == null)) {
            if (FieldKind == TFieldKind.fkAggregate) {
              ADataSet.FAggFields.Add(this);
            } else {
              ADataSet.FFields.Add(this);
            };
          };
          // Assigned only after the old list has been left and the new one joined.
          FDataSet = ADataSet;
        };
      }
      protected internal void SetDataType(TFieldType Value) {
        FDataType = Value;
      }
      /// <summary>
      /// A kind change is first checked by the owning list. With a designer attached, the change is
      /// wrapped in BeginDesign and EndDesign and no inactive check is made. Without one, the
      /// dataset must be closed.
      /// </summary>
      protected internal virtual void SetFieldKind(TFieldKind Value) {
        if (FFieldKind != Value) {
          if (FFields != null)
            FFields.CheckFieldKind(Value, this);
          if ((DataSet != null)&&DataSet.FDesigner != null) {
            TDataSetDesigner Designer = DataSet.Designer;
            Designer.BeginDesign();
            try {
              FFieldKind = Value;
            } finally {
              Designer.EndDesign();
            };
          } else {
            CheckInactive();
            FFieldKind = Value;
          };
        };
      }
      /// <summary>
      /// Re-parents the field under an object field, or back to the top level with null. Both
      /// datasets involved must be closed, and the name must be free among the new parent's
      /// children. Nothing happens when AField is already the parent.
      /// </summary>
      protected internal virtual void SetParentField(TObjectField AField) {
        if (object.Equals(AField, FParentField)==false) {
          if (FDataSet != null)
            FDataSet.CheckInactive();
          // Attaching adds the field to the new parent's list, removes it from its dataset's
          // top-level list and adopts the parent's dataset.
          if (AField != null) {
            if (AField.DataSet != null)
              AField.DataSet.CheckInactive();
            AField.Fields.CheckFieldName(FFieldName);
            AField.Fields.Add(this);
            if (FDataSet != null)
              FDataSet.FFields.Remove(this);
            FDataSet = AField.DataSet;
          } else {
            // Detaching puts the field back into its dataset's top-level list.
            if (FDataSet != null)
              FDataSet.FFields.Add(this);
          };
          // The old parent's list is left only after the new placement is done.
          if (FParentField != null)
            FParentField.Fields.Remove(this);
          FParentField = AField;
        };
      }
      /// <summary>
      /// The dataset must be closed, and the type's metaclass checks the size before it is stored.
      /// The base metaclass rejects any nonzero size on a non-blob type.
      /// </summary>
      protected internal virtual void SetSize(int Value) {
        CheckInactive();
        ((object)Borland.Delphi.Units.System.GetClassRef(this) as TField.TFieldClass).CheckTypeSize(Value);
        FSize = Value;
      }
      protected internal virtual void SetText(string Value) {
        SetAsString(Value);
      }
      protected internal virtual void SetVarValue([Variant] object Value) {
        throw AccessError("Variant");
      }
      protected internal void SetAutoGenerateValue(TAutoRefreshFlag Value) {
        CheckInactive();
        FAutoGenerateValue = Value;
      }
      /// <summary>
      /// Runs only once. An attached field closes its dataset before leaving the owning list, then
      /// frees the lookup list and disposes the component.
      /// </summary>
      public virtual void Dispose() {
        if (Disposed_ == false) {
          if (FDataSet != null) {
            FDataSet.Close();
            if (FFields != null)
              FFields.Remove(this);
          };
          // FreeAndNil takes an object reference, so the list goes through o2 and the result is
          // copied back into FLookupList.
          object o2 = FLookupList;
          Borland.Vcl.Units.SysUtils.FreeAndNil(ref o2);
          FLookupList = o2 as TLookupList;
          base.Dispose();
          Disposed_ = true;
        };
      }
      /// <summary>
      /// Null clears the field. Another field's value is copied through the variant Value property,
      /// so conversion follows both fields' variant accessors; any other source goes to the
      /// standard persistent assignment.
      /// </summary>
      public virtual void Assign(System.MarshalByRefObject Source) {
        if (Source == null) {
          Clear();
        } else {
          if (Source is TField) {
            Value = (((TField)Source).Value);
          } else {
            TPersistentHelper.Assign(this, Source);
          };
        };
      }
      /// <summary>
      /// Dispatches on the variant type code of Value to a typed setter. The case groups call
      /// AsInteger, AsFloat, AsCurrency, AsDateTime, AsString, AsBoolean, AsVariant or AsBCD, and
      /// the first group clears the field. The codes listed just before default, and every unlisted
      /// code, go to runtime checks for arrays, SQL timestamp and FMTBcd variants; anything else
      /// raises the field-value error.
      /// </summary>
      public void AssignValue([Variant] object Value) {
        int I;
        I = Borland.Vcl.Units.Variants.VarType(Value);
        switch (I) {
          case 0: case 1: 
            Clear();
            break;
          case 2: case 3: case 16: case 17: case 18: case 19: case 20: case 21: 
            AsInteger = Convert.ToInt32(Value);
            break;
          case 4: case 5: 
            AsFloat = Convert.ToDouble(Value);
            break;
          case 6: 
            AsCurrency = ((Borland.Delphi.Currency)(Value));
            break;
          case 7: case 23: 
            AsDateTime = ((Borland.Delphi.TDateTime)(Value));
            break;
          case 8: case 22: 
            AsString = Convert.ToString(Value);
            break;
          case 11: 
            AsBoolean = Convert.ToBoolean(Value);
            break;
          case 12: 
            AsVariant = Value;
            break;
          case 14: 
            AsBCD = ((TBcd)(Value));
            break;
          case 9: case 10: case 13: case 15: 
          default: 
            if (Borland.Vcl.Units.Variants.VarIsArray(Value))
              AsVariant = Value;
            else {
              // The SQL timestamp and FMTBcd codes come from function calls rather than constants,
              // so they are tested here instead of as case labels.
              if (Borland.Vcl.Units.Variants.VarType(Value) == Borland.Vcl.Units.SqlTimSt.VarSQLTimeStamp())
                AsDateTime = ((Borland.Delphi.TDateTime)(Value));
              else {
                if (Borland.Vcl.Units.Variants.VarType(Value) == Borland.Vcl.Units.FMTBcd.VarFMTBcd())
                  AsBCD = ((TBcd)(Value));
                else {
                  string Msg = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldValueError");
                  Borland.Vcl.Units.Db.DatabaseErrorFmt(Msg, (new object[]{DisplayName}), null);
                };
              };
            };
            break;
        };
      }
      /// <summary>
      /// Only data and internal-calculated fields are cleared, by writing a null through SetData;
      /// other kinds ignore the call.
      /// </summary>
      public virtual void Clear() {
        TFieldKind Kind = FieldKind;
        if (Kind == TFieldKind.fkData || Kind == TFieldKind.fkInternalCalc) {
          SetData(IntPtr.Zero, true);
        };
      }
      /// <summary>
      /// Sends a deFocusControl data event for this field, but only to an open dataset.
      /// </summary>
      public void FocusControl() {
        if ((FDataSet != null)&&FDataSet.Active)
          FDataSet.DataEvent(TDataEvent.deFocusControl, this);
      }
      /// <summary>
      /// Reads the current value into Buffer, or only tests for null when Buffer is zero. A missing
      /// dataset raises an error naming the field.
      /// </summary>
      public bool GetData(IntPtr Buffer, [DefaultParameterValue(true)] bool NativeFormat) {
        bool Result;
        if (FDataSet == null)
          Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), (new object[]{DisplayName}), null);
        // While validating, the pending value in FValueBuffer is returned instead, so an
        // OnValidate handler sees the value being written; a zero FValueBuffer reads as null.
        if (FValidating) {
          Result = FValueBuffer != IntPtr.Zero;
          if (Result && Buffer != IntPtr.Zero)
            CopyData(FValueBuffer, Buffer);
        } else {
          Result = FDataSet.GetFieldData(this, Buffer, NativeFormat);
        };
        return Result;
      }
      public virtual System.ComponentModel.Component GetParentComponent() {
        if (ParentField != null) {
          return ParentField;
        } else {
          return DataSet;
        };
      }
      /// <summary>
      /// Fields always report a parent; GetParentComponent gives the parent field, or the dataset
      /// when there is none.
      /// </summary>
      public virtual bool HasParent() {
        return true;
      }
      /// <summary>
      /// Reloads the cached key/result pairs from the lookup dataset. Full validation opens the
      /// dataset; then every row is read from the first one with controls disabled. Without a
      /// lookup dataset, only the partial check runs, and it still requires KeyFields.
      /// </summary>
      public void RefreshLookupList() {
        bool PrevActive;
        TDataSet LookupDataSet;
        if (FLookupDataSet != null) {
          PrevActive = FLookupDataSet.Active;
          ValidateLookupInfo(true);
          LookupDataSet = FLookupDataSet;
          try {
            // Going through LookupList creates the list if needed, so the direct FLookupList.Add
            // below has a list to add to.
            LookupList.Clear();
            LookupDataSet.DisableControls();
            try {
              LookupDataSet.First();
              // Eof ends the walk; an empty lookup dataset leaves the list empty.
              while (LookupDataSet.Eof==false) {
                FLookupList.Add(LookupDataSet.get_FieldValues(FLookupKeyFields), LookupDataSet.get_FieldValues(FLookupResultField));
                LookupDataSet.Next();
              };
            } finally {
              LookupDataSet.EnableControls();
            };
          } finally {
            // Restoring Active closes the dataset again if it was closed before validation opened
            // it, even when reading rows failed.
            LookupDataSet.Active = PrevActive;
          };
        } else {
          ValidateLookupInfo(false);
        };
      }
      /// <summary>
      /// Writes Buffer to the dataset for this field, where zero means null, as Clear uses it. A
      /// missing dataset raises an error naming the field.
      /// </summary>
      public void SetData(IntPtr Buffer, [DefaultParameterValue(true)] bool NativeFormat) {
        if (FDataSet == null)
          Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), (new object[]{DisplayName}), null);
        // The buffer is parked for the duration of the dataset call, so Validate and GetData
        // reached during it use this buffer; it is reset to zero afterwards, even on failure.
        FValueBuffer = Buffer;
        try {
          FDataSet.SetFieldData(this, Buffer, NativeFormat);
        } finally {
          FValueBuffer = IntPtr.Zero;
        };
      }
      /// <summary>
      /// Empty in the base class.
      /// </summary>
      public virtual void SetFieldType(TFieldType Value) {
      }
      /// <summary>
      /// Ignored while loading, when ReadState attaches the field from the reader's parent instead.
      /// Otherwise an object field becomes the parent, and any other component is cast to a
      /// dataset.
      /// </summary>
      public virtual void SetParentComponent(System.ComponentModel.Component AParent) {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) {
          if (AParent is TObjectField)
            ParentField = ((TObjectField)AParent);
          else
            DataSet = ((TDataSet)(object)AParent);
        };
      }
      /// <summary>
      /// Runs OnValidate, if assigned, with FValidating set so GetData returns the pending value
      /// instead of the stored one. Without a handler, nothing changes.
      /// </summary>
      public void Validate(IntPtr Buffer) {
        if (get_OnValidate() != null) {
          // Buffer is adopted only when no value is parked yet, so during SetData the buffer
          // passed there takes precedence.
          if (FValueBuffer == IntPtr.Zero)
            FValueBuffer = Buffer;
          FValidating = true;
          try {
            get_OnValidate()(this);
          } finally {
            FValidating = false;
          };
        };
      }
      [Browsable(false)]
      public TBcd AsBCD {
        // The getter normalizes whatever GetAsBCD returns; the setter passes the value to SetAsBCD
        // unchanged.
        get {
          TBcd Result = new TBcd(); Result.__Initialize__();
          Result = GetAsBCD();
          Result.Normalize();
          return Result;
        }
        set {
          SetAsBCD(value);
        }
      }
      [Browsable(false)]
      public bool AsBoolean {
        get {
          return GetAsBoolean();
        }
        set {
          SetAsBoolean(value);
        }
      }
      [Browsable(false)]
      public Borland.Delphi.Currency AsCurrency {
        get {
          return GetAsCurrency();
        }
        set {
          SetAsCurrency(value);
        }
      }
      [Browsable(false)]
      public Borland.Delphi.TDateTime AsDateTime {
        get {
          return GetAsDateTime();
        }
        set {
          SetAsDateTime(value);
        }
      }
      [Browsable(false)]
      public TSQLTimeStamp AsSQLTimeStamp {
        get {
          return GetAsSqlTimeStamp();
        }
        set {
          SetAsSQLTimeStamp(value);
        }
      }
      [Browsable(false)]
      public double AsFloat {
        get {
          return GetAsFloat();
        }
        set {
          SetAsFloat(value);
        }
      }
      [Browsable(false)]
      public int AsInteger {
        get {
          return GetAsInteger();
        }
        set {
          SetAsInteger(value);
        }
      }
      [Browsable(false)]
      public string AsString {
        get {
          return GetAsString();
        }
        set {
          SetAsString(value);
        }
      }
      /// <summary>
      /// AsVariant and Value share the same accessors, so writing a null variant to either clears
      /// the field.
      /// </summary>
      [Browsable(false)]
      public object AsVariant {
        [return: Variant]
        get {
          return GetAsVariant();
        }
        [param: Variant]
        set {
          SetAsVariant(value);
        }
      }
      [Browsable(false)]
      public string AttributeSet {
        get {
          return FAttributeSet;
        }
        set {
          FAttributeSet = value;
        }
      }
      [Browsable(false)]
      public bool Calculated {
        get {
          return GetCalculated();
        }
        set {
          SetCalculated(value);
        }
      }
      [Browsable(false)]
      public bool CanModify {
        get {
          return GetCanModify();
        }
      }
      [Browsable(false)]
      public object CurValue {
        [return: Variant]
        get {
          return GetCurValue();
        }
      }
      /// <summary>
      /// Assigning runs SetDataSet with its list bookkeeping. stored_DataSet returns false, and on
      /// load ReadState sets the dataset from the reader's parent.
      /// </summary>
      public TDataSet DataSet {
        get {
          return FDataSet;
        }
        set {
          SetDataSet(value);
        }
      }
      public bool stored_DataSet() {
          return false;
      }
      [Browsable(false)]
      public int DataSize {
        get {
          return GetDataSize();
        }
      }
      [Browsable(false)]
      public TFieldType DataType {
        get {
          return FDataType;
        }
      }
      [Browsable(false)]
      public string DisplayName {
        get {
          return GetDisplayName();
        }
      }
      [Browsable(false)]
      public string DisplayText {
        get {
          return GetDisplayText();
        }
      }
      [Browsable(false)]
      public string EditMask {
        [return: TEditMask]
        get {
          return FEditMask;
        }
        [param: TEditMask]
        set {
          SetEditMask(value);
        }
      }
      /// <summary>
      /// Read-only alias of EditMask.
      /// </summary>
      [Browsable(false)]
      public string EditMaskPtr {
        [return: TEditMask]
        get {
          return FEditMask;
        }
      }
      [Browsable(false)]
      public int FieldNo {
        get {
          return GetFieldNo();
        }
      }
      [Browsable(false)]
      public string FullName {
        get {
          return GetFullName();
        }
      }
      [Browsable(false)]
      public bool IsIndexField {
        get {
          return GetIsIndexField();
        }
      }
      [Browsable(false)]
      public bool IsNull {
        get {
          return GetIsNull();
        }
      }
      [Browsable(false)]
      public bool Lookup {
        get {
          return GetLookup();
        }
        set {
          SetLookup(value);
        }
      }
      [Browsable(false)]
      public TLookupList LookupList {
        get {
          return GetLookupList();
        }
      }
      [Browsable(false)]
      public object NewValue {
        [return: Variant]
        get {
          return GetNewValue();
        }
        [param: Variant]
        set {
          SetNewValue(value);
        }
      }
      [Browsable(false)]
      public int Offset {
        get {
          return FOffset;
        }
      }
      [Browsable(false)]
      public object OldValue {
        [return: Variant]
        get {
          return GetOldValue();
        }
      }
      [Browsable(false)]
      public TObjectField ParentField {
        get {
          return FParentField;
        }
        set {
          SetParentField(value);
        }
      }
      [Browsable(false)]
      public int Size {
        get {
          return GetSize();
        }
        set {
          SetSize(value);
        }
      }
      [Browsable(false)]
      public string Text {
        get {
          return GetEditText();
        }
        set {
          SetEditText(value);
        }
      }
      [Browsable(false)]
      public byte[] ValidChars {
        get {
          byte[] Result = new byte[0];
          Borland.Delphi.Units.System.Assign(ref Result, FValidChars, 32);
          return Result;
        }
        set {
          Borland.Delphi.Units.System.Assign(ref FValidChars, value, 32);
        }
      }
      [Browsable(false)]
      public object Value {
        [return: Variant]
        get {
          return GetAsVariant();
        }
        [param: Variant]
        set {
          SetAsVariant(value);
        }
      }
      [DefaultValue((short)0),
      Browsable(true)]
      public TAlignment Alignment {
        get {
          return FAlignment;
        }
        set {
          SetAlignment(value);
        }
      }
      [DefaultValue((short)0),
      Browsable(true)]
      public TAutoRefreshFlag AutoGenerateValue {
        get {
          return FAutoGenerateValue;
        }
        set {
          SetAutoGenerateValue(value);
        }
      }
      [Browsable(true)]
      public string CustomConstraint {
        get {
          return FCustomConstraint;
        }
        set {
          FCustomConstraint = value;
        }
      }
      [Browsable(true)]
      public string ConstraintErrorMessage {
        get {
          return FConstraintErrorMessage;
        }
        set {
          FConstraintErrorMessage = value;
        }
      }
      [Browsable(true)]
      public string DefaultExpression {
        get {
          return FDefaultExpression;
        }
        set {
          FDefaultExpression = value;
        }
      }
      /// <summary>
      /// Reads fall back to FieldName when no label is set; stored_DisplayLabel reports it for
      /// streaming only when the label is non-empty.
      /// </summary>
      public string DisplayLabel {
        get {
          return GetDisplayLabel();
        }
        set {
          SetDisplayLabel(value);
        }
      }
      public bool stored_DisplayLabel() {
          return IsDisplayLabelStored();
      }
      /// <summary>
      /// Reads fall back to the type's default width when the stored width is not positive.
      /// </summary>
      public int DisplayWidth {
        get {
          return GetDisplayWidth();
        }
        set {
          SetDisplayWidth(value);
        }
      }
      public bool stored_DisplayWidth() {
          return IsDisplayWidthStored();
      }
      [Browsable(true),
      DefaultValue((short)0)]
      public TFieldKind FieldKind {
        get {
          return FFieldKind;
        }
        set {
          SetFieldKind(value);
        }
      }
      [Browsable(true)]
      public string FieldName {
        get {
          return FFieldName;
        }
        set {
          SetFieldName(value);
        }
      }
      [Browsable(true),
      DefaultValue((short)0)]
      public bool HasConstraints {
        get {
          return GetHasConstraints();
        }
      }
      /// <summary>
      /// Reading searches the owning list each time, and writing moves the field through its Fields
      /// list; stored_Index returns false.
      /// </summary>
      public int Index {
        get {
          return GetIndex();
        }
        set {
          SetIndex(value);
        }
      }
      public bool stored_Index() {
          return false;
      }
      [Browsable(true)]
      public string ImportedConstraint {
        get {
          return FImportedConstraint;
        }
        set {
          FImportedConstraint = value;
        }
      }
      [Browsable(true)]
      public TDataSet LookupDataSet {
        get {
          return FLookupDataSet;
        }
        set {
          SetLookupDataSet(value);
        }
      }
      [Browsable(true)]
      public string LookupKeyFields {
        get {
          return FLookupKeyFields;
        }
        set {
          SetLookupKeyFields(value);
        }
      }
      [Browsable(true)]
      public string LookupResultField {
        get {
          return FLookupResultField;
        }
        set {
          SetLookupResultField(value);
        }
      }
      [Browsable(true)]
      public string KeyFields {
        get {
          return FKeyFields;
        }
        set {
          SetKeyFields(value);
        }
      }
      [Browsable(true),
      DefaultValue((short)0)]
      public bool LookupCache {
        get {
          return FLookupCache;
        }
        set {
          SetLookupCache(value);
        }
      }
      [Browsable(true)]
      public string Origin {
        get {
          return FOrigin;
        }
        set {
          FOrigin = value;
        }
      }
      [Browsable(true),
      DefaultValue((short)3)]
      public TProviderFlags ProviderFlags {
        get {
          return FProviderFlags;
        }
        set {
          FProviderFlags = value;
        }
      }
      [DefaultValue((short)0),
      Browsable(true)]
      public bool ReadOnly {
        get {
          return FReadOnly;
        }
        set {
          SetReadOnly(value);
        }
      }
      [DefaultValue((short)0),
      Browsable(true)]
      public bool Required {
        get {
          return FRequired;
        }
        set {
          FRequired = value;
        }
      }
      [Browsable(true),
      DefaultValue((short)(-1))]
      public bool Visible {
        get {
          return FVisible;
        }
        set {
          SetVisible(value);
        }
      }
      /// <summary>
      /// Each event keeps a single handler. The get_ and set_ accessors read and write the field
      /// under a lock on this object, and adding a handler replaces any previous one.
      /// </summary>
      public TFieldNotifyEvent get_OnChange() {
          lock (this) {
              return FOnChange;
          };
      }
      public void set_OnChange(TFieldNotifyEvent Value) {
          lock (this) {
              FOnChange = Value;
          };
      }
      public event TFieldNotifyEvent OnChange {
          [MethodImpl(MethodImplOptions.Synchronized)] add {
              set_OnChange(value);
          }
          // Removing clears the handler only when the same delegate instance is passed; a
          // different handler leaves the current one in place.
          [MethodImpl(MethodImplOptions.Synchronized)] remove {
              if ((object)get_OnChange() == (object)value)
                  set_OnChange(null);
          }
      }
      public TFieldGetTextEvent get_OnGetText() {
          lock (this) {
              return FOnGetText;
          };
      }
      public void set_OnGetText(TFieldGetTextEvent Value) {
          lock (this) {
              FOnGetText = Value;
          };
      }
      public event TFieldGetTextEvent OnGetText {
          [MethodImpl(MethodImplOptions.Synchronized)] add {
              set_OnGetText(value);
          }
          [MethodImpl(MethodImplOptions.Synchronized)] remove {
              if ((object)get_OnGetText() == (object)value)
                  set_OnGetText(null);
          }
      }
      public TFieldSetTextEvent get_OnSetText() {
          lock (this) {
              return FOnSetText;
          };
      }
      public void set_OnSetText(TFieldSetTextEvent Value) {
          lock (this) {
              FOnSetText = Value;
          };
      }
      public event TFieldSetTextEvent OnSetText {
          [MethodImpl(MethodImplOptions.Synchronized)] add {
              set_OnSetText(value);
          }
          [MethodImpl(MethodImplOptions.Synchronized)] remove {
              if ((object)get_OnSetText() == (object)value)
                  set_OnSetText(null);
          }
      }
      public TFieldNotifyEvent get_OnValidate() {
          lock (this) {
              return FOnValidate;
          };
      }
      public void set_OnValidate(TFieldNotifyEvent Value) {
          lock (this) {
              FOnValidate = Value;
          };
      }
      public event TFieldNotifyEvent OnValidate {
          [MethodImpl(MethodImplOptions.Synchronized)] add {
              set_OnValidate(value);
          }
          [MethodImpl(MethodImplOptions.Synchronized)] remove {
              if ((object)get_OnValidate() == (object)value)
                  set_OnValidate(null);
          }
      }
      /// <summary>
      /// The remaining component, persistence and object members forward to shared helper classes
      /// with this instance as the target. The explicit interface implementations call the virtual
      /// methods, so overrides are reached either way.
      /// </summary>
      [return: TComponentName]
      protected internal string GetName() { return TComponentHelper.GetName(this); }
      public string Name { [return: TComponentName] get { return GetName(); } [param: TComponentName] set { SetName(value); } }
      protected internal virtual void SetName([TComponentName] string NewName) { TComponentHelper.SetName(this, NewName); }
      void IComponentMembers.SetName(string NewName) { this.SetName(NewName); }
      public bool stored_Name() { return TComponentHelper.stored_Name(this); }
      [return: Variant]
      protected internal object GetTag() { return TComponentHelper.GetTag(this); }
      [Browsable(true), Variant] 
      public object Tag { [return: Variant]get { return GetTag(); } [param: Variant]set { SetTag(value); } }
      protected internal void SetTag([Variant] object Value) { TComponentHelper.SetTag(this, Value); }
      protected internal void ChangeName([TComponentName] string NewName) { TComponentHelper.ChangeName(this, NewName); }
      protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
      void IComponentMembers.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) { this.GetChildren(Proc, Root); }
      protected internal virtual System.ComponentModel.Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
      System.ComponentModel.Component IComponentMembers.GetChildOwner() { return this.GetChildOwner(); }
      protected internal virtual System.ComponentModel.Component GetChildParent() { return TComponentHelper.GetChildParent(this); }
      System.ComponentModel.Component IComponentMembers.GetChildParent() { return this.GetChildParent(); }
      protected internal virtual System.MarshalByRefObject GetOwner() { return TComponentHelper.GetOwner(this); }
      System.MarshalByRefObject IPersistentMembers.GetOwner() { return this.GetOwner(); }
      protected internal TComponentSite GetSiteObject() { return TComponentHelper.GetSiteObject(this); }
      protected internal void HandleDisposed(object Sender, EventArgs Args) { TComponentHelper.HandleDisposed(this, Sender, Args); }
      protected internal virtual void Loaded() { TComponentHelper.Loaded(this); }
      void IComponentMembers.Loaded() { this.Loaded(); }
      protected internal virtual void PaletteCreated() { TComponentHelper.PaletteCreated(this); }
      void IComponentMembers.PaletteCreated() { this.PaletteCreated(); }
      protected internal void SetAncestor(bool Value) { TComponentHelper.SetAncestor(this, Value); }
      protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) { TComponentHelper.SetDesigning(this, Value, SetChildren); }
      protected internal void SetInline(bool Value) { TComponentHelper.SetInline(this, Value); }
      protected internal void SetDesignInstance(bool Value) { TComponentHelper.SetDesignInstance(this, Value); }
      protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }
      void IComponentMembers.SetChildOrder(System.ComponentModel.Component Child, int Order) { this.SetChildOrder(Child, Order); }
      protected internal virtual void Updating() { TComponentHelper.Updating(this); }
      void IComponentMembers.Updating() { this.Updating(); }
      protected internal virtual void Updated() { TComponentHelper.Updated(this); }
      void IComponentMembers.Updated() { this.Updated(); }
      protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
      void IComponentMembers.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) { this.ValidateRename(AComponent, CurName, NewName); }
      protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) { TComponentHelper.ValidateContainer(this, AComponent); }
      void IComponentMembers.ValidateContainer(System.ComponentModel.Component AComponent) { this.ValidateContainer(AComponent); }
      protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) { TComponentHelper.ValidateInsert(this, AComponent); }
      void IComponentMembers.ValidateInsert(System.ComponentModel.Component AComponent) { this.ValidateInsert(AComponent); }
      protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }
      void IComponentMembers.WriteState(TWriter Writer) { this.WriteState(Writer); }
      public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }
      public void Destroying() { TComponentHelper.Destroying(this); }
      public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }
      public System.ComponentModel.Component FindComponent(string AName) { return TComponentHelper.FindComponent(this, AName); }
      public void FreeNotification(System.ComponentModel.Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }
      public void RemoveFreeNotification(System.ComponentModel.Component AComponent) { TComponentHelper.RemoveFreeNotification(this, AComponent); }
      public TComponentEnumerator GetEnumerator() { return TComponentHelper.GetEnumerator(this); }
      public virtual string GetNamePath() { return TComponentHelper.GetNamePath(this); }
      public void InsertComponent(System.ComponentModel.Component AComponent) { TComponentHelper.InsertComponent(this, AComponent); }
      public void RemoveComponent(System.ComponentModel.Component AComponent) { TComponentHelper.RemoveComponent(this, AComponent); }
      public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this, IsSubComponent); }
      public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
      public bool IsImplementorOf([Borland.Delphi.IInterface] object I) { return TComponentHelper.IsImplementorOf(this, I); }
      public bool ReferenceInterface([Borland.Delphi.IInterface] object I, TOperation Operation) { return TComponentHelper.ReferenceInterface(this, I, Operation); }
      public static void ChangeComponentName(System.ComponentModel.Component Instance, string NewName) { TComponentHelper.ChangeComponentName(Instance, NewName); }
      public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) { TComponentHelper.SetComponentParent(Instance, Parent); }
      protected internal virtual void AssignTo(System.MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
      void IPersistentMembers.AssignTo(System.MarshalByRefObject Dest) { this.AssignTo(Dest); }
      public virtual IDesignerNotify GetRootDesigner() { return TPersistentHelper.GetRootDesigner(this); }
      public void Free() { Borland.Delphi.TObjectHelper.Free(this); }
      [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TMetaClass))]
      public Borland.Delphi.TMetaClass ClassType() { return Borland.Delphi.TObjectHelper.ClassType(this); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static string ClassName(TFieldClass Self) { return Borland.Delphi.TObjectHelper.ClassName(Self); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static bool ClassNameIs(TFieldClass Self, string Name) { return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TMetaClass))]
      public static Borland.Delphi.TMetaClass ClassParent(TFieldClass Self) { return Borland.Delphi.TObjectHelper.ClassParent(Self); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static System.Type ClassInfo(TFieldClass Self) { return Borland.Delphi.TObjectHelper.ClassInfo(Self); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static bool InheritsFrom(TFieldClass Self, Borland.Delphi.TMetaClass AClass) { return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static System.Reflection.MemberInfo MethodAddress(TFieldClass Self, string AName) { return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); }
      [Borland.Delphi.TMethod(Borland.Delphi.MethodKind.Static)] public static string MethodName(TFieldClass Self, System.Reflection.MemberInfo ACode) { return Borland.Delphi.TObjectHelper.MethodName(Self, ACode); }
      public object FieldAddress(string AName) { return Borland.Delphi.TObjectHelper.FieldAddress(this, AName); }
      public void Dispatch(ref object Message) { Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }
      /// <summary>
      /// Runs the Db unit type's static constructor before TField is used.
      /// </summary>
      static TField() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle); }
      /// <summary>
      /// The attribute set is streamed when it differs from the ancestor's, compared
      /// case-insensitively, or, without an ancestor, when it is non-empty.
      /// </summary>
      private static bool HasAttributeSetData(TField Self, TFiler Filer) {
        bool Result;
        if (Filer.Ancestor != null)
          Result = Borland.Vcl.Units.SysUtils.CompareText(Self.FAttributeSet, ((object)Filer.Ancestor as TField).FAttributeSet) != 0;
        else
          Result = (Borland.Delphi.Units.System.Equal(Self.FAttributeSet, ""))==false;
        return Result;
      }
      /// <summary>
      /// Calculated is streamed when it differs from the ancestor field's flag, or, without an
      /// ancestor, when it is set.
      /// </summary>
      private static bool HasCalculatedData(TField Self, TFiler Filer) {
        bool Result;
        if (Filer.Ancestor != null)
          Result = Self.Calculated != ((object)Filer.Ancestor as TField).Calculated;
        else
          Result = Self.Calculated;
        return Result;
      }
      /// <summary>
      /// Same rule as HasCalculatedData, applied to the Lookup flag.
      /// </summary>
      private static bool HasLookupData(TField Self, TFiler Filer) {
        bool Result;
        if (Filer.Ancestor != null)
          Result = Self.Lookup != ((object)Filer.Ancestor as TField).Lookup;
        else
          Result = Self.Lookup;
        return Result;
      }
    } /* TField */
} /* Borland.Vcl */
