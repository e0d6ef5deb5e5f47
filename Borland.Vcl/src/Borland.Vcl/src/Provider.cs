/*
 * Builds data packets from a TDataSet through a native IDSWriter. GetDataPacket calls InitWriter,
 * which on first use, or whenever grMetaData is requested, creates the writer and builds a tree of
 * TPutFieldInfo records mirroring fields, ADT children, array elements and detail datasets.
 * WriteMetaData then writes the column descriptors and packet attributes from that tree.
 * WriteDataSet walks the records, and PutProc sends each field to a Put* method by field kind and
 * type; that method copies the field bytes into unmanaged memory and hands them to
 * DSWriter.PutField. FPutFieldInfo survives between calls and is reused until metadata is
 * requested again. Reset closes detail datasets the writer opened, and Dispose releases the tree.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    /// <summary>
    /// Turns a dataset into a packet in two phases. The column and attribute metadata is written
    /// once per field-info tree, and the rows are written on every GetDataPacket call.
    /// </summary>
    [TUnitName("Borland.Vcl.Provider")]
    public class TDataPacketWriter : TCustomPacketWriter {
        /// <summary>
        /// Backs Constraints. When true, WriteMetaData calls AddConstraints, which adds record,
        /// field and default-expression constraints to the packet.
        /// </summary>
        private bool FConstraints;
        /// <summary>
        /// Root of the TPutFieldInfo tree for the top-level dataset, built by InitWriter.
        /// WriteMetaData compares it by reference to tell the root level from nested levels, and
        /// Dispose and InitWriter free it with FreeInfoRecords before dropping it.
        /// </summary>
        private Array FPutFieldInfo;
        /// <summary>
        /// Provider options that steer both metadata and row output: read-only and disable flags,
        /// cascade semantics, on-demand blobs and details, extra field properties and server
        /// ordering.
        /// </summary>
        private TProviderOptions FOptions;
        /// <summary>
        /// grMetaData forces InitWriter to rebuild the tree and keep the metadata in the packet.
        /// grXML and grXMLUTF8 choose the writer's XML mode, with grXMLUTF8 checked first.
        /// </summary>
        private TGetRecordOptions FPacketOptions;
        /// <summary>
        /// Holds a single handler, not a chain: adding a handler to OnGetParams replaces whatever
        /// was stored before.
        /// </summary>
        private TGetParamsEvent FOnGetParams;

        /// <summary>
        /// Writes one column descriptor plus its field-level attributes, then recurses so that
        /// child columns follow their parent directly. A detail dataset entry, which has no field,
        /// becomes a column that carries the number of infos in its subtree, followed by the
        /// detail's own metadata.
        /// </summary>
        protected internal virtual void AddColumn([In] TPutFieldInfo Info) {
            string text;
            int fldType;
            int attrs;

            // Detail entries are made by InitFieldInfo with a null Field. Their type word ORs
            // fixed bits with CountFieldInfos of the subtree; for example, 3 detail fields, one an
            // ADT with 2 children, give 5 in the low bits.
            if (Info.IsDetail && Info.Field == null) {
                fldType = 0xE0000 | CountFieldInfos((TPutFieldInfo[]) Info.FieldInfos) | 0x1000000;
                AddFieldDesc(this, Info.DataSet.Name, fldType, 0);
                WriteMetaData(Info.DataSet, (TPutFieldInfo[]) Info.FieldInfos, false);
                return;
            }
            // The attribute bits are built up independently. Read-only or non-data fields get 2,
            // required fields get 4 (autoinc fields are exempt), and hidden fields get both 1 and
            // 2.
            attrs = 0;
            if (Info.Field.ReadOnly || (Info.Field.FieldKind != TFieldKind.fkData)) {
                attrs = attrs | 2;
            }
            if (Info.Field.Required && (Info.Field.DataType != TFieldType.ftAutoInc)) {
                attrs = attrs | 4;
            }
            if ((Info.Field.ProviderFlags & TProviderFlags.pfHidden) != 0) {
                attrs = attrs | 1 | 2;
            }
            int size = 0;
            // The base packet type is looked up by DataType. Every branch below shifts it into the
            // upper 16 bits and puts a width, byte count or child count into the lower bits.
            fldType = Borland.Vcl.Units.Provider.PacketTypeMap[(int) Info.Field.DataType];
            switch (Info.Field.DataType) {
                case TFieldType.ftString:
                case TFieldType.ftFixedChar:
                case TFieldType.ftWideString:
                case TFieldType.ftGuid:
                case TFieldType.ftVarBytes: {
                    // String-like types choose low bits 1 or 2 from Info.Size, which InitFieldInfo
                    // already adjusted. For example, a string with Info.Size 20 gets 1 and a WIDTH
                    // of 20, while one with Info.Size 300 gets 2.
                    fldType = (fldType << 0x10) | 0x400000;
                    if (Info.Size < 0xff) {
                        fldType |= 1;
                    } else {
                        fldType |= 2;
                    }
                    size = Info.Size;
                    break;
                }

                // Uses the field's precision, or 32 when the field is not a TBCDField or has no
                // precision. The byte count is half the precision, rounded up to even, plus 2.
                // Precision 15 gives 7, then 8, then 10; precision 32 gives 16 and then 18.
                case TFieldType.ftBCD: {
                    if (!(Info.Field is TBCDField) || ((Info.Field as TBCDField).Precision == 0)) {
                        size = 0x20;
                    } else {
                        size = (Info.Field as TBCDField).Precision;
                    }
                    int tmpSize = size >> 1;
                    tmpSize += tmpSize & 1;
                    fldType = (fldType << 0x10) | (tmpSize + 2);
                    break;
                }

                case TFieldType.ftADT: {
                    // An ADT column stores its direct child count in the low bits. The child
                    // columns themselves are written by the recursion at the end of this method.
                    fldType = fldType << 0x10;
                    fldType |= 0x1000000;
                    TObjectField field = Info.Field as TObjectField;
                    fldType |= field.FieldCount;
                    break;
                }

                case TFieldType.ftArray: {
                    // An array column stores its element count (Size) in the low bits, although
                    // only one element descriptor is written later, because the tree holds a
                    // single element info.
                    fldType = fldType << 0x10;
                    fldType |= 0x1000000;
                    fldType |= 0x2000000;
                    TObjectField field2 = Info.Field as TObjectField;
                    fldType |= field2.Size;
                    break;
                }

                case TFieldType.ftReference:
                case TFieldType.ftDataSet: {
                    // A nested dataset or reference column carries the count of all infos in its
                    // subtree, counted the same way as for a detail entry above.
                    fldType = fldType << 0x10;
                    fldType |= 0x1000000;
                    fldType |= 0x4000000;
                    fldType |= CountFieldInfos((TPutFieldInfo[]) Info.FieldInfos);
                    break;
                }

                // The width is the marshalled size of TSQLTimeStamp, so it follows that struct's
                // layout rather than the field's DataSize.
                case TFieldType.ftTimeStamp: {
                    fldType = fldType << 0x10;
                    fldType |= Marshal.SizeOf(typeof(TSQLTimeStamp));
                    break;
                }

                // When the field is not a TFMTBCDField, the precision is inferred from the byte
                // size as (DataSize - 2) * 2, falling back to 32 when that is not positive. For
                // example, DataSize 18 gives 32 digits, then 16 bytes, then 18.
                case TFieldType.ftFMTBcd: {
                    if (!(Info.Field is TFMTBCDField)) {
                        size = (Info.Field.DataSize - 2) << 1;
                        if (size <= 0) {
                            size = 0x20;
                        }
                    } else if ((Info.Field as TFMTBCDField).Precision == 0) {
                        size = 0x20;
                    } else {
                        size = (Info.Field as TFMTBCDField).Precision;
                    }
                    int tmpSize = size >> 1;
                    tmpSize += tmpSize & 1;
                    fldType = (fldType << 0x10) | (tmpSize + 2);
                    break;
                }

                default: {
                    // Blob fields get fixed low bits, and their declared Size feeds the WIDTH
                    // attribute. Every other type uses its adjusted Info.Size directly as the low
                    // bits.
                    if (Info.Field.IsBlob()) {
                        fldType = (fldType << 0x10) | 0x400000 | 4;
                        size = Info.Field.Size;
                        break;
                    }
                    fldType = (fldType << 0x10) | Info.Size;
                    break;
                }
            }
            AddFieldDesc(this, Info.Field.FieldName, fldType, attrs);
            // A null name counts as length 0. Names of 32 characters or more are also stored in
            // full as a FIELDNAME attribute.
            if ((Info.Field.FieldName == null ? 0 : Info.Field.FieldName.Length) >= 0x20) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "FIELDNAME", Info.Field.FieldName, true);
            }
            if (Info.Field.FieldKind != TFieldKind.fkData) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "SERVER_CALC", true, true);
            }
            // PROVFLAGS is written only when the flags differ from exactly pfInUpdate plus
            // pfInWhere. The byte cast keeps only the low 8 bits of the set.
            if (Info.Field.ProviderFlags != (TProviderFlags.pfInUpdate | TProviderFlags.pfInWhere)) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "PROVFLAGS", ((byte) Info.Field.ProviderFlags), true);
            }
            if (!string.IsNullOrEmpty(Info.Field.Origin)) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "ORIGIN", Info.Field.Origin, true);
            }
            // size stays 0 except in the string-like, BCD, FMTBcd and blob branches, so only those
            // types get a WIDTH attribute.
            if (size > 0) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "WIDTH", size, false);
            }
            // For BCD types, Field.Size holds the scale. A scale of 0 writes no DECIMALS
            // attribute.
            switch (Info.Field.DataType) {
                case TFieldType.ftBCD:
                case TFieldType.ftFMTBcd: {
                    if (Info.Field.Size != 0) {
                        AddAttribute(TPcktAttrArea.fldAttrArea, "DECIMALS", Info.Field.Size, false);
                    }
                    break;
                }
            }
            AddMinMaxAttributes(this, Info.Field);
            // Chooses a SUBTYPE name by data type. An empty result adds no attribute, and an ADT
            // is tagged only when its parent field is a reference or nested dataset.
            switch (Info.Field.DataType) {
                case TFieldType.ftString: {
                    if ((Info.Field is TStringField) && ((Info.Field as TStringField).FixedChar)) {
                        text = "FixedChar";
                    } else {
                        text = "";
                    }
                    break;
                }

                case TFieldType.ftCurrency: {
                    text = "Money";
                    break;
                }

                case TFieldType.ftVarBytes: {
                    text = "Binary";
                    break;
                }

                case TFieldType.ftAutoInc: {
                    text = "Autoinc";
                    break;
                }

                case TFieldType.ftBlob: {
                    text = "Binary";
                    break;
                }

                case TFieldType.ftMemo: {
                    text = "Text";
                    break;
                }

                case TFieldType.ftGraphic: {
                    text = "Graphics";
                    break;
                }

                case TFieldType.ftFmtMemo: {
                    text = "Formatted";
                    break;
                }

                case TFieldType.ftParadoxOle: {
                    text = "Ole";
                    break;
                }

                case TFieldType.ftDBaseOle: {
                    text = "dBASEOle";
                    break;
                }

                case TFieldType.ftTypedBinary: {
                    text = "TypedBinary";
                    break;
                }

                case TFieldType.ftADT: {
                    if (Info.Field.ParentField != null) {
                        switch (Info.Field.ParentField.DataType) {
                            case TFieldType.ftReference:
                            case TFieldType.ftDataSet: {
                                text = "ADTNestedTable";
                                break;
                            }

                            default: {
                                text = "";
                                break;
                            }
                        }
                    } else {
                        text = "";
                    }
                    break;
                }

                case TFieldType.ftReference: {
                    text = "Reference";
                    break;
                }

                case TFieldType.ftOraBlob: {
                    text = "HBinary";
                    break;
                }

                case TFieldType.ftOraClob: {
                    text = "HMemo";
                    break;
                }

                case TFieldType.ftGuid: {
                    text = "Guid";
                    break;
                }

                default: {
                    text = "";
                    break;
                }
            }
            if (!string.IsNullOrEmpty(text)) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "SUBTYPE", text, false);
            }
            // Every object field (ADT, array, reference or nested dataset) also records its
            // ObjectType as TYPENAME.
            if (Info.Field is TObjectField) {
                AddAttribute(TPcktAttrArea.fldAttrArea, "TYPENAME", (Info.Field as TObjectField).ObjectType, false);
            }
            // Serialises extra stored properties of the field only when poIncFieldProps is set.
            if ((Options & TProviderOptions.poIncFieldProps) != 0) {
                AddExtraFieldProps(Info.Field);
            }
            // Child columns follow their parent. ADT and array recurse on their child infos, and
            // an array has exactly one element info. A nested dataset writes its full metadata,
            // marked read-only when it is a reference.
            switch (Info.Field.DataType) {
                case TFieldType.ftADT:
                case TFieldType.ftArray: {
                    TPutFieldInfo[] fieldInfos = (TPutFieldInfo[]) Info.FieldInfos;
                    int count = fieldInfos == null ? 0 : fieldInfos.Length;
                    for (int i = 0; i < count; i++) {
                        AddColumn(((TPutFieldInfo[]) Info.FieldInfos)[i]);
                    }
                    return;
                }

                case TFieldType.ftReference:
                case TFieldType.ftDataSet: {
                    if (Info.Field is TDataSetField) {
                        TDataSetField dataSetField = Info.Field as TDataSetField;
                        WriteMetaData(dataSetField.NestedDataSet, (TPutFieldInfo[]) Info.FieldInfos, Info.Field.DataType == TFieldType.ftReference);
                    }
                    return;
                }

                default: {
                    return;
                }
            }
        }

        /// <summary>
        /// Adds expression attributes for dataset-level check constraints, then for each field's
        /// default expression and field constraints. Any failure is rethrown as EDSWriter, with a
        /// message naming the dataset or field.
        /// </summary>
        protected internal virtual void AddConstraints(TDataSet DataSet) {
            TField field;
            int i;
            int count;
            string text;
            object[] args;

            // A single parser over DataSet is shared by every AddExprAttribute call here, and it
            // is freed in the outer finally, even when a constraint fails.
            TExprParser exprParser = new TExprParser(DataSet, "", (TFilterOptions) 0, (TParserOptions) 0, "", null, Borland.Vcl.Units.DSIntf.FieldTypeMap);
            try {
                TCheckConstraint constraint;
                TCheckConstraints constraints;
                // Constraints is read by name, so a dataset without a TCheckConstraints property
                // simply skips record constraints.
                object constraintsProp = Borland.Vcl.Units.Provider.GetObjectProperty(DataSet, "Constraints");
                if (constraintsProp != null && constraintsProp is TCheckConstraints) {
                    constraints = (TCheckConstraints) constraintsProp;
                    try {
                        count = constraints.Count;
                        for (i = 0; i < count; i++) {
                            constraint = constraints[i];
                            // Both the imported and the custom text of each constraint are sent.
                            // AddExprAttribute ignores empty text, so either one can be blank.
                            AddExprAttribute(this, exprParser, constraint.ImportedConstraint, constraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
                            AddExprAttribute(this, exprParser, constraint.CustomConstraint, constraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
                        }
                    } catch (Exception e) {
                        // Non-CLS exceptions reach here wrapped in RuntimeWrappedException.
                        // Unwrapping lets the inner Exception's message be used as the format
                        // argument, and a blank message is used otherwise.
                        object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
                        // The resource text is prefixed with the dataset name when there is one.
                        // The result is then used as a format string, with the original error
                        // message as its argument.
                        if (!string.IsNullOrEmpty(DataSet.Name)) {
                            text = Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {DataSet.Name, Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SRecConstFail")});
                        } else {
                            text = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SRecConstFail");
                        }
                        if (exceptObject is Exception) {
                            args = new object[] {(exceptObject as Exception).Message};
                        } else {
                            args = new object[] {""};
                        }
                        throw EDSWriter.CreateFmt(EDSWriter.MetaEDSWriter.Instance, text, args);
                    }
                }
                // Field constraints use FieldList, so nested ADT subfields are visited too. The
                // index passed is i + 1, a 1-based position within this list.
                count = DataSet.FieldList.Count;
                for (i = 0; i < count; i++) {
                    field = DataSet.FieldList[i];
                    try {
                        // Default expressions and field constraints have separate try blocks, so
                        // the error text says which of the two failed.
                        AddExprAttribute(this, exprParser, field.DefaultExpression, "", field.FullName, i + 1, TConstraintType.ctDefault, false);
                    } catch (Exception e) {
                        object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
                        string message = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SDefExprFail");
                        // Picks the most specific label: the component name of the field, then the
                        // dataset name plus FullName, then FullName alone.
                        if (!string.IsNullOrEmpty(field.Name)) {
                            text = Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {field.Name, message});
                        } else if (!string.IsNullOrEmpty(field.DataSet.Name)) {
                            text = Borland.Vcl.Units.SysUtils.Format("%s.%s: %s", new object[] {field.DataSet.Name, field.FullName, message});
                        } else {
                            text = Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {field.FullName, message});
                        }
                        if (exceptObject is Exception) {
                            args = new object[] {(exceptObject as Exception).Message};
                        } else {
                            args = new object[] {""};
                        }
                        throw EDSWriter.CreateFmt(EDSWriter.MetaEDSWriter.Instance, text, args);
                    }
                    try {
                        // Field constraints share ConstraintErrorMessage for both the imported and
                        // the custom expression.
                        AddExprAttribute(this, exprParser, field.ImportedConstraint, field.ConstraintErrorMessage, field.FullName, i + 1, TConstraintType.ctField, false);
                        AddExprAttribute(this, exprParser, field.CustomConstraint, field.ConstraintErrorMessage, field.FullName, i + 1, TConstraintType.ctField, false);
                    } catch (Exception e) {
                        object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException) e).WrappedException : e;
                        string message = Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SFieldConstFail");
                        if (!string.IsNullOrEmpty(field.Name)) {
                            text = Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {field.Name, message});
                        } else if (!string.IsNullOrEmpty(field.DataSet.Name)) {
                            text = Borland.Vcl.Units.SysUtils.Format("%s.%s: %s", new object[] {field.DataSet.Name, field.FullName, message});
                        } else {
                            text = Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {field.FullName, message});
                        }
                        if (exceptObject is Exception) {
                            args = new object[] {(exceptObject as Exception).Message};
                        } else {
                            args = new object[] {""};
                        }
                        throw EDSWriter.CreateFmt(EDSWriter.MetaEDSWriter.Instance, text, args);
                    }
                }
            } finally {
                exprParser.Free();
            }
        }

        /// <summary>
        /// Lets the OnGetParams handler add packet-level attributes. The handler fills a list with
        /// TPacketAttribute items, and each one is written with its own IncludeInDelta flag.
        /// </summary>
        protected internal virtual void AddDataSetAttributes(TDataSet DataSet) {
            if (FOnGetParams != null) {
                int i;
                TList list = new TList();
                try {
                    FOnGetParams(DataSet, list);
                    int count = list.Count;
                    for (i = 0; i < count; i++) {
                        TPacketAttribute attr = (TPacketAttribute) list[i];
                        AddAttribute(TPcktAttrArea.pcktAttrArea, attr.Name, attr.Value, attr.IncludeInDelta);
                    }
                } finally {
                    list.Free();
                }
            }
        }

        /// <summary>
        /// Serialises the stored properties named in ExtraFieldProps into a FIELDPROPS attribute.
        /// The attribute block is a 4-byte length followed by the stream bytes.
        /// </summary>
        protected internal void AddExtraFieldProps(TField Field) {
            {
                int i;
                TMemoryStream ms;
                TFieldPropsWriter writer;
                ms = new TMemoryStream();
                try {
                    // The writer buffers up to 0x400 bytes, so FlushBuffer must run before ms.Size
                    // is read; otherwise some of the property bytes would not yet be counted.
                    writer = new TFieldPropsWriter(ms, 0x400);
                    try {
                        writer.WriteListBegin();
                        i = 0;
                        // Checks exactly 11 table entries. WriteStoredProp skips names the field
                        // class lacks and properties that are not stored.
                        do {
                            WriteStoredProp(Field, Borland.Vcl.Units.Provider.ExtraFieldProps[i], writer);
                            i++;
                        } while (i != 11);
                        writer.WriteListEnd();
                        ((TWriter) writer).FlushBuffer();
                        // The attribute is added only when the stream holds more than 2 bytes.
                        if (ms.Size > 2) {
                            uint iFldType = 0x808B0001;
                            // Lays out [int32 length][stream bytes]. For example, a 40-byte stream
                            // gives a 44-byte block whose first int is 40, and the length passed
                            // is also 44.
                            IntPtr pData = Marshal.AllocHGlobal(((int) (ms.Size + 4)));
                            try {
                                Marshal.WriteInt32(pData, ((int) ms.Size));
                                Marshal.Copy(ms.Memory, 0, new IntPtr(pData.ToInt64() + 4), ((int) ms.Size));
                                IntPtr pName = Marshal.StringToHGlobalAnsi("FIELDPROPS");
                                try {
                                    Check(DSWriter.AddAttribute(TPcktAttrArea.fldAttrArea, pName, iFldType, ((uint) (ms.Size + 4)), pData));
                                } finally {
                                    Marshal.FreeHGlobal(pName);
                                }
                            } finally {
                                Marshal.FreeHGlobal(pData);
                            }
                        }
                    } finally {
                        writer.Free();
                    }
                } finally {
                    ms.Free();
                }
            }
        }

        /// <summary>
        /// Adds an MD_FIELDLINKS attribute for each detail entry in Info that has at least one link
        /// field and at least as many master fields as detail fields.
        /// </summary>
        protected internal virtual void AddFieldLinks([In] TPutFieldInfo[] Info) {
            {
                int i, j;
                object links;
                TObjectList detailFields;
                TObjectList masterFields;
                detailFields = new TObjectList();
                try {
                    masterFields = new TObjectList();
                    try {
                        int count = Info == null ? 0 : Info.Length;
                        for (i = 0; i < count; i++) {
                            if (Info[i].IsDetail && (Info[i].Field == null)) {
                                Info[i].DataSet.GetDetailLinkFields(detailFields, masterFields);
                                if (detailFields.Count > 0 && detailFields.Count <= masterFields.Count) {
                                    // With n link pairs the bounds are 0..2n: slot 0 is the
                                    // detail's local index, slots 1..n hold indexes of
                                    // detailFields resolved in Info, and slots n+1..2n hold
                                    // indexes of masterFields resolved in the detail's own infos.
                                    // For example, n = 2 gives 5 slots.
                                    links = Borland.Vcl.Units.Variants.VarArrayCreate(new int[] {0, detailFields.Count << 1}, 2);
                                    VariantHelper.set_Items(links, new int[] {0}, Info[i].LocalFieldIndex);
                                    int linkCount = detailFields.Count;
                                    for (j = 0; j < linkCount; j++) {
                                        // GetFieldIdx searches only one level and returns -1 for a
                                        // name it cannot find, so an unmatched field ends up as -1
                                        // in the link array.
                                        VariantHelper.set_Items(links, new int[] {j + 1}, GetFieldIdx((detailFields[j] as TField).FieldName, Info));
                                    }
                                    linkCount = detailFields.Count;
                                    for (j = 0; j < linkCount; j++) {
                                        VariantHelper.set_Items(links, new int[] {j + detailFields.Count + 1}, GetFieldIdx((masterFields[j] as TField).FieldName, (TPutFieldInfo[]) Info[i].FieldInfos));
                                    }
                                    AddAttribute(TPcktAttrArea.pcktAttrArea, "MD_FIELDLINKS", links, false);
                                }
                            }
                        }
                    } finally {
                        masterFields.Free();
                    }
                } finally {
                    detailFields.Free();
                }
            }
        }

        /// <summary>
        /// Writes DEFAULT_ORDER, PRIMARY_KEY and one UNIQUE_KEY per unique index. The three lists
        /// are shared scratch space, and GetIndexFields clears them on each call.
        /// </summary>
        protected internal void AddIndexDefs(TDataSet DataSet, [In] TPutFieldInfo[] Info) {
            TObjectList fieldList = new TObjectList();
            try {
                TObjectList caseList = new TObjectList();
                try {
                    TObjectList descList = new TObjectList();
                    try {
                        int i;
                        TIndexDefs indexDefs;
                        object value;
                        TIndexDef defaultOrder;
                        TIndexDef uniqueIndex;
                        // poRetainServerOrder suppresses DEFAULT_ORDER completely. Otherwise the
                        // dataset's default order index, when one exists, is encoded and then
                        // freed.
                        if ((Options & TProviderOptions.poRetainServerOrder) == 0) {
                            defaultOrder = ((IProviderSupport) DataSet).PSGetDefaultOrder();
                        } else {
                            defaultOrder = null;
                        }
                        if (defaultOrder != null) {
                            try {
                                value = GetIndexFields(this, Info, DataSet, fieldList, caseList, descList, defaultOrder);
                                AddAttribute(TPcktAttrArea.pcktAttrArea, "DEFAULT_ORDER", value, false);
                            } finally {
                                defaultOrder.Free();
                            }
                        }
                        string keyFields = ((IProviderSupport) DataSet).PSGetKeyFields();
                        indexDefs = ((IProviderSupport) DataSet).PSGetIndexDefs(TIndexOptions.ixUnique);
                        try {
                            // Without key fields no PRIMARY_KEY is written. A unique index
                            // covering the key fields is preferred because it carries case and
                            // descending flags.
                            if (!string.IsNullOrEmpty(keyFields)) {
                                value = Borland.Vcl.Units.Variants.Null();
                                if (indexDefs != null) {
                                    uniqueIndex = indexDefs.GetIndexForFields(keyFields, false);
                                    if (uniqueIndex != null) {
                                        value = GetIndexFields(this, Info, DataSet, fieldList, caseList, descList, uniqueIndex);
                                        uniqueIndex.Free();
                                    }
                                }
                                // When no matching unique index was found, the key is built from
                                // the key field list as plain local indexes, with no case or
                                // descending bits.
                                if (Borland.Vcl.Units.Variants.VarIsNull(value)) {
                                    fieldList.Clear();
                                    DataSet.GetFieldList(fieldList, keyFields);
                                    value = Borland.Vcl.Units.Variants.VarArrayCreate(new int[] {0, fieldList.Count - 1}, 2);
                                    int count = fieldList.Count;
                                    for (i = 0; i < count; i++) {
                                        OleVariantHelper.set_Items(value, new int[] {i}, GetFieldIdx((fieldList[i] as TField).FieldName, Info));
                                    }
                                }
                                if (!Borland.Vcl.Units.Variants.VarIsNull(value)) {
                                    AddAttribute(TPcktAttrArea.pcktAttrArea, "PRIMARY_KEY", value, false);
                                }
                            }
                            // Every unique index is emitted as UNIQUE_KEY, including one already
                            // used for PRIMARY_KEY.
                            if (indexDefs != null) {
                                int count = indexDefs.Count;
                                for (i = 0; i < count; i++) {
                                    value = GetIndexFields(this, Info, DataSet, fieldList, caseList, descList, indexDefs[i]);
                                    AddAttribute(TPcktAttrArea.pcktAttrArea, "UNIQUE_KEY", value, false);
                                }
                            }
                        } finally {
                            indexDefs.Free();
                        }
                    } finally {
                        descList.Free();
                    }
                } finally {
                    caseList.Free();
                }
            } finally {
                fieldList.Free();
            }
        }

        /// <summary>
        /// Clears child arrays depth-first, so that nested records are released before their
        /// parent's reference to them is dropped. The entries in Info are kept; the caller nulls
        /// the root.
        /// </summary>
        protected internal virtual void FreeInfoRecords(ref Array Info) {
            int i;
            TPutFieldInfo[] infos = (TPutFieldInfo[]) Info;
            int count = infos == null ? 0 : infos.Length;
            for (i = 0; i < count; i++) {
                if (((TPutFieldInfo[]) Info)[i].FieldInfos != null) {
                    FreeInfoRecords(ref ((TPutFieldInfo[]) Info)[i].FieldInfos);
                    ((TPutFieldInfo[]) Info)[i].FieldInfos = null;
                }
            }
        }

        /// <summary>
        /// A linear search of one level only, skipping detail entries that have no Field. Null
        /// names compare as empty strings, and the result is the entry's LocalFieldIndex, or -1
        /// when no match exists.
        /// </summary>
        protected internal int GetFieldIdx([In] string FieldName, [In] TPutFieldInfo[] Info) {
            int i;
            int count = Info == null ? 0 : Info.Length;
            for (i = 0; i < count; i++) {
                if (Info[i].Field != null && (Info[i].Field.FieldName ?? "") == (FieldName ?? "")) {
                    return Info[i].LocalFieldIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds one level of the tree: field entries first, then detail entries at FieldCount +
        /// i. Local indexes restart at 1 on each level, while GlobalIdx is shared and grows by one
        /// for every entry created anywhere below.
        /// </summary>
        protected internal TPutFieldInfo[] InitFieldInfos(TDataSet ADataSet, ref int GlobalIdx) {
            {
                int i;
                int count;
                int LocalIdx;
                TObjectList DetailDataSets;
                TPutFieldInfo[] Result = null;
                LocalIdx = 1;
                // A non-owning list, so freeing it does not free the detail datasets.
                DetailDataSets = new TObjectList(false);
                try {
                    ADataSet.GetDetailDataSets(DetailDataSets);
                    // The array size must match the two loops below. For example, 3 fields and 1
                    // detail give 4 entries with local indexes 1 to 4 when no ADT or array fields
                    // shift them.
                    Result = new TPutFieldInfo[ADataSet.FieldCount + DetailDataSets.Count];
                    count = ADataSet.FieldCount;
                    for (i = 0; i < count; i++) {
                        InitFieldInfo(this, ADataSet, ADataSet.Fields[i], ref Result[i], ref GlobalIdx, ref LocalIdx);
                    }
                    count = DetailDataSets.Count;
                    for (i = 0; i < count; i++) {
                        InitFieldInfo(this, DetailDataSets[i] as TDataSet, null, ref Result[ADataSet.FieldCount + i], ref GlobalIdx, ref LocalIdx);
                    }
                } finally {
                    DetailDataSets.Free();
                }
                return Result;
            }
        }

        /// <summary>
        /// Repoints Field and DataSet in an existing tree without resizing it. This relies on the
        /// field and detail counts still matching the layout InitFieldInfos produced.
        /// </summary>
        protected internal void RefreshFieldInfos(TDataSet ADataSet, ref Array Info) {
            {
                int i;
                int count;
                TObjectList DetailDataSets;
                DetailDataSets = new TObjectList(false);
                try {
                    ADataSet.GetDetailDataSets(DetailDataSets);
                    count = ADataSet.FieldCount;
                    for (i = 0; i < count; i++) {
                        RefreshFieldInfo(ADataSet, ADataSet.Fields[i], ref ((TPutFieldInfo[]) Info)[i]);
                    }
                    count = DetailDataSets.Count;
                    for (i = 0; i < count; i++) {
                        RefreshFieldInfo(DetailDataSets[i] as TDataSet, null, ref ((TPutFieldInfo[]) Info)[ADataSet.FieldCount + i]);
                    }
                } finally {
                    DetailDataSets.Free();
                }
            }
        }

        /// <summary>
        /// Sends a field to its writer: a null Field means a detail dataset, non-data fields go to
        /// PutCalcField, and the rest go by DataType. An unlisted type raises a database error
        /// naming the field.
        /// </summary>
        protected internal void PutProc(TPutFieldInfo Info) {
            if (Info.Field == null) {
                PutDataSetField(Info);
            } else if (Info.Field.FieldKind != TFieldKind.fkData) {
                PutCalcField(Info);
            } else {
                switch (Info.Field.DataType) {
                    case TFieldType.ftString:
                    case TFieldType.ftFixedChar:
                    case TFieldType.ftGuid: {
                        PutStringField(Info);
                        break;
                    }

                    case TFieldType.ftWideString: {
                        PutWideStringField(Info);
                        break;
                    }

                    case TFieldType.ftVarBytes: {
                        PutVarBytesField(Info);
                        break;
                    }

                    case TFieldType.ftADT: {
                        PutADTField(Info);
                        break;
                    }

                    case TFieldType.ftArray: {
                        PutArrayField(Info);
                        break;
                    }

                    case TFieldType.ftReference:
                    case TFieldType.ftDataSet: {
                        PutDataSetField(Info);
                        break;
                    }

                    case TFieldType.ftSmallint:
                    case TFieldType.ftInteger:
                    case TFieldType.ftWord:
                    case TFieldType.ftBoolean:
                    case TFieldType.ftFloat:
                    case TFieldType.ftCurrency:
                    case TFieldType.ftBCD:
                    case TFieldType.ftDate:
                    case TFieldType.ftTime:
                    case TFieldType.ftDateTime:
                    case TFieldType.ftBytes:
                    case TFieldType.ftAutoInc:
                    case TFieldType.ftLargeint:
                    case TFieldType.ftTimeStamp:
                    case TFieldType.ftFMTBcd: {
                        PutField(Info);
                        break;
                    }

                    case TFieldType.ftBlob:
                    case TFieldType.ftMemo:
                    case TFieldType.ftGraphic:
                    case TFieldType.ftFmtMemo:
                    case TFieldType.ftParadoxOle:
                    case TFieldType.ftDBaseOle:
                    case TFieldType.ftTypedBinary:
                    case TFieldType.ftOraBlob:
                    case TFieldType.ftOraClob: {
                        PutBlobField(Info);
                        break;
                    }

                    default: {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] {Info.Field.FieldName}, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a status marker with no data for the ADT itself, then every child value in order.
        /// Children are written even when the parent is null, so the column count stays fixed.
        /// </summary>
        protected internal void PutADTField(TPutFieldInfo Info) {
            int i;

            if (Info.Field.IsNull) {
                DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
            } else {
                DSWriter.PutField(TPcktFldStatus.fldIsChanged, 0, IntPtr.Zero);
            }
            TPutFieldInfo[] fieldInfos = (TPutFieldInfo[]) Info.FieldInfos;
            int count = fieldInfos == null ? 0 : fieldInfos.Length;
            for (i = 0; i < count; i++) {
                PutProc(((TPutFieldInfo[]) Info.FieldInfos)[i]);
            }
        }

        /// <summary>
        /// Writes the array's status, then reuses the single element info for each element.
        /// AssignFieldInfo retargets it before each write; for example, 3 elements give 3 writes
        /// from one info.
        /// </summary>
        protected internal void PutArrayField(TPutFieldInfo Info) {
            int i;

            if (Info.Field.IsNull) {
                DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
            } else {
                DSWriter.PutField(TPcktFldStatus.fldIsChanged, 0, IntPtr.Zero);
            }
            int count = (Info.Field as TArrayField).FieldCount;
            for (i = 0; i < count; i++) {
                AssignFieldInfo((Info.Field as TArrayField).Fields[i], ref ((TPutFieldInfo[]) Info.FieldInfos)[0]);
                PutProc(((TPutFieldInfo[]) Info.FieldInfos)[0]);
            }
        }

        /// <summary>
        /// Has two modes. With blobs inline the data is read and written here. With
        /// poFetchBlobsOnDemand only a 4-byte Info.Size is written, using a fixed length constant
        /// in place of a byte count.
        /// </summary>
        protected internal void PutBlobField(TPutFieldInfo Info) {
            string Source = null;

            IntPtr pData;
            byte[] Buffer;
            byte[] lpBuffer;
            if ((Options & TProviderOptions.poFetchBlobsOnDemand) == 0) {
                // Starts with an 8 KB buffer. GetBlobFieldData takes it by ref and returns the
                // byte count, and a count of 0 is written as null.
                Buffer = new byte[0x2000];
                Info.Size = Info.DataSet.GetBlobFieldData(Info.FieldNo, ref Buffer);
                if (Info.Size != 0) {
                    // Grows the buffer to Info.Size + 1 when it has no room for the trailing zero
                    // byte, keeping the existing content.
                    if ((Buffer == null ? 0 : Buffer.Length) <= Info.Size) {
                        byte[] newBuffer = new byte[Info.Size + 1];
                        if (Buffer != null && Buffer.Length > 0) {
                            Array.Copy(Buffer, newBuffer, Buffer.Length);
                        }
                        Buffer = newBuffer;
                    }
                    Buffer[Info.Size] = 0;
                    pData = IntPtr.Zero;
                    try {
                        // Transliterated blobs are translated, stripped of NUL characters and
                        // re-encoded, and Info.Size becomes the new byte length.
                        if (((TBlobField) Info.Field).Transliterate) {
                            Info.DataSet.Translate(Borland.Delphi.Units.System.StringOf(Buffer), ref Source, false);
                            lpBuffer = Borland.Delphi.Units.System.BytesOf(Source.Trim(new char[] {'\0'}));
                            Info.Size = lpBuffer == null ? 0 : lpBuffer.Length;
                            pData = Marshal.AllocHGlobal(Info.Size);
                            Marshal.Copy(lpBuffer, 0, pData, Info.Size);
                        } else {
                            pData = Marshal.AllocHGlobal(Buffer.Length);
                            Marshal.Copy(Buffer, 0, pData, Buffer.Length);
                        }
                        DSWriter.PutField(TPcktFldStatus.fldIsChanged, (uint) Info.Size, pData);
                    } finally {
                        if (pData != IntPtr.Zero) {
                            Marshal.FreeHGlobal(pData);
                        }
                    }
                } else {
                    DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                }
            } else {
                pData = Marshal.AllocHGlobal(4);
                try {
                    Marshal.WriteInt32(pData, Info.Size);
                    DSWriter.PutField(TPcktFldStatus.fldIsChanged, 0x80000001, pData);
                } finally {
                    Marshal.FreeHGlobal(pData);
                }
            }
        }

        /// <summary>
        /// Calculated and lookup values are fetched into a fixed 8 KB block. For string fields,
        /// Info.Size is reset from the translated or plain string length; other types keep the size
        /// set by InitFieldInfo.
        /// </summary>
        protected internal void PutCalcField(TPutFieldInfo Info) {
            IntPtr PData;

            PData = Marshal.AllocHGlobal(0x2000);
            byte[] FBuffer;
            string Source = null;

            try {
                if (Info.DataSet.GetFieldData(Info.Field, PData)) {
                    if (Info.Field is TStringField) {
                        if (((TStringField) Info.Field).Transliterate) {
                            FBuffer = new byte[0x2000];
                            Marshal.Copy(PData, FBuffer, 0, 0x2000);
                            Info.Size = Info.DataSet.Translate(Borland.Delphi.Units.System.StringOf(FBuffer), ref Source, false);
                        } else {
                            FBuffer = new byte[0x2000];
                            Marshal.Copy(PData, FBuffer, 0, 0x2000);
                            Source = Borland.Delphi.Units.System.StringOf(FBuffer);
                            Info.Size = Source == null ? 0 : Source.Length;
                        }
                    }
                    DSWriter.PutField(TPcktFldStatus.fldIsChanged, (uint) Info.Size, PData);
                } else {
                    DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                }
            } finally {
                Marshal.FreeHGlobal(PData);
            }
        }

        /// <summary>
        /// A nested dataset field or a detail entry is written as a 4-byte marker. It is
        /// int.MinValue when details are fetched on demand, and -1 otherwise; with -1, all rows of
        /// the nested dataset follow straight away.
        /// </summary>
        protected internal void PutDataSetField(TPutFieldInfo Info) {
            {
                TDataSet DataSet;
                if (Info.Field != null) {
                    // A null nested field writes a null marker and no rows.
                    if (Info.Field.IsNull) {
                        DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                        return;
                    } else {
                        DataSet = (Info.Field as TDataSetField).NestedDataSet;
                    }
                } else {
                    DataSet = Info.DataSet;
                }
                IntPtr PData = Marshal.AllocHGlobal(4);
                try {
                    if ((TProviderOptions.poFetchDetailsOnDemand & Options) != 0) {
                        Marshal.WriteInt32(PData, int.MinValue);
                    } else {
                        Marshal.WriteInt32(PData, -1);
                    }
                    DSWriter.PutField(TPcktFldStatus.fldIsChanged, 4, PData);
                    if ((TProviderOptions.poFetchDetailsOnDemand & Options) == 0 && (Marshal.ReadInt32(PData) == -1)) {
                        // The nested dataset is rewound and read in one large block while its rows
                        // are written. BlockReadSize is set back to 0 in finally, even if writing
                        // fails.
                        DataSet.UpdateCursorPos();
                        DataSet.First();
                        DataSet.BlockReadSize = int.MaxValue;
                        try {
                            WriteDataSet(DataSet, ref Info.FieldInfos, -1);
                            DSWriter.EndOfNestedRows();
                        } finally {
                            DataSet.BlockReadSize = 0;
                        }
                    }
                } finally {
                    Marshal.FreeHGlobal(PData);
                }
            }
        }

        /// <summary>
        /// Fixed-size types are copied as Info.Size raw bytes by field number. A false return from
        /// GetFieldData means null.
        /// </summary>
        protected internal void PutField(TPutFieldInfo Info) {
            IntPtr pData = Marshal.AllocHGlobal(Info.Size);
            try {
                if (Info.DataSet.GetFieldData(Info.FieldNo, pData)) {
                    DSWriter.PutField(TPcktFldStatus.fldIsChanged, (uint) Info.Size, pData);
                } else {
                    DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                }
            } finally {
                Marshal.FreeHGlobal(pData);
            }
        }

        /// <summary>
        /// Reads Info.Size bytes plus one byte of slack. Info.Size is then replaced by the
        /// translated length or the string length, and that value is passed as the byte count to
        /// PutField.
        /// </summary>
        protected internal void PutStringField(TPutFieldInfo Info) {
            {
                string Source = null;

                IntPtr PData = Marshal.AllocHGlobal(Info.Size + 1);
                byte[] FBuffer;
                try {
                    if (Info.DataSet.GetFieldData(Info.FieldNo, PData)) {
                        if ((Info.Field is TStringField) && ((TStringField) Info.Field).Transliterate) {
                            FBuffer = new byte[Info.Size + 1];
                            Marshal.Copy(PData, FBuffer, 0, Info.Size);
                            Info.Size = Info.DataSet.Translate(Borland.Delphi.Units.System.StringOf(FBuffer), ref Source, false);
                        } else {
                            FBuffer = new byte[Info.Size + 1];
                            Marshal.Copy(PData, FBuffer, 0, Info.Size);
                            Source = Borland.Delphi.Units.System.StringOf(FBuffer);
                            Info.Size = Source == null ? 0 : Source.Length;
                        }
                        DSWriter.PutField(TPcktFldStatus.fldIsChanged, (uint) Info.Size, PData);
                    } else {
                        DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                    }
                } finally {
                    Marshal.FreeHGlobal(PData);
                }
            }
        }

        /// <summary>
        /// Info.Size already holds the size in bytes (InitFieldInfo doubles the character count),
        /// so this buffer is roughly twice what is needed. The value is read up to its UTF-16
        /// terminator and written as chars * 2 bytes; for example, "abc" gives 6.
        /// </summary>
        protected internal void PutWideStringField(TPutFieldInfo Info) {
            {
                IntPtr PData = Marshal.AllocHGlobal(2 * (Info.Size + 1));
                try {
                    if (Info.DataSet.GetFieldData(Info.Field, PData, false)) {
                        string value = Marshal.PtrToStringUni(PData);
                        Info.Size = value == null ? 0 : value.Length;
                        DSWriter.PutField(TPcktFldStatus.fldIsChanged, (uint) (Info.Size << 1), PData);
                    } else {
                        DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                    }
                } finally {
                    Marshal.FreeHGlobal(PData);
                }
            }
        }

        /// <summary>
        /// The buffer starts with a 2-byte length and the bytes follow it. For example, a stored
        /// length of 5 writes the 5 bytes that start at offset 2.
        /// </summary>
        protected internal void PutVarBytesField(TPutFieldInfo Info) {
            {
                ushort i;
                IntPtr PData = Marshal.AllocHGlobal(0x2000);
                try {
                    if (Info.DataSet.GetFieldData(Info.FieldNo, PData)) {
                        i = (ushort) Marshal.ReadInt16(PData);
                        DSWriter.PutField(TPcktFldStatus.fldIsChanged, i, new IntPtr(PData.ToInt64() + 2));
                    } else {
                        DSWriter.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero);
                    }
                } finally {
                    Marshal.FreeHGlobal(PData);
                }
            }
        }

        /// <summary>
        /// Writes all columns of a level, then its packet-level attributes, in a fixed order. A
        /// reference nested table is also marked READONLY. The extra AddAttribute call at the end
        /// runs only for levels other than the root tree in FPutFieldInfo.
        /// </summary>
        protected internal virtual void WriteMetaData(TDataSet DataSet, [In] TPutFieldInfo[] Info, [DefaultParameterValue(false)] bool IsReference) {
            int i;
            int count = Info == null ? 0 : Info.Length;
            for (i = 0; i < count; i++) {
                AddColumn(Info[i]);
            }
            if ((TProviderOptions.poReadOnly & Options) != 0 || IsReference) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "READONLY", true, false);
            }
            if ((TProviderOptions.poDisableEdits & Options) != 0) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "DISABLE_EDITS", true, false);
            }
            if ((TProviderOptions.poDisableInserts & Options) != 0) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "DISABLE_INSERTS", true, false);
            }
            if ((TProviderOptions.poDisableDeletes & Options) != 0) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "DISABLE_DELETES", true, false);
            }
            if ((TProviderOptions.poNoReset & Options) != 0) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "NO_RESET_CALL", true, false);
            }
            if (Constraints) {
                AddConstraints(DataSet);
            }
            AddIndexDefs(DataSet, Info);
            AddFieldLinks(Info);
            // MD_SEMANTICS combines 1 for cascade deletes and 2 for cascade updates, so both
            // options give 3. The attribute is omitted when neither is set.
            int iMDSemantics = 0;
            if ((TProviderOptions.poCascadeDeletes & Options) != 0) {
                iMDSemantics = 1;
            }
            if ((TProviderOptions.poCascadeUpdates & Options) != 0) {
                iMDSemantics = iMDSemantics | 2;
            }
            if (iMDSemantics != 0) {
                AddAttribute(TPcktAttrArea.pcktAttrArea, "MD_SEMANTICS", iMDSemantics, true);
            }
            AddDataSetAttributes(DataSet);
            if (Info != ((TPutFieldInfo[]) FPutFieldInfo)) {
                Check(DSWriter.AddAttribute(TPcktAttrArea.pcktAttrArea, IntPtr.Zero, 0, 0, IntPtr.Zero));
            }
        }

        /// <summary>
        /// Writes up to RecsOut records starting at the current cursor, where -1 means unlimited,
        /// and returns how many were written. Each record starts with a 1-byte zero marker written
        /// as a changed field.
        /// </summary>
        protected internal virtual int WriteDataSet(TDataSet DataSet, ref Array Info, int RecsOut) {
            {
                int i;
                int Result;
                Result = 0;
                if (RecsOut == -1) {
                    RecsOut = int.MaxValue;
                }
                // DefaultFields datasets get their tree repointed at the current field objects
                // before every write.
                if (DataSet.DefaultFields) {
                    RefreshFieldInfos(DataSet, ref Info);
                }
                // Details are opened for the duration only when they are written inline. They are
                // closed again at the end only if this call actually changed their state.
                bool UpdateState = (TProviderOptions.poFetchDetailsOnDemand & Options) == 0;
                UpdateState = SetDetailsActive((TPutFieldInfo[]) Info, UpdateState) & UpdateState;
                while (!DataSet.Eof && Result < RecsOut) {
                    IntPtr PData = Marshal.AllocHGlobal(1);
                    try {
                        Marshal.WriteByte(PData, 0);
                        DSWriter.PutField(TPcktFldStatus.fldIsChanged, 1, PData);
                    } finally {
                        Marshal.FreeHGlobal(PData);
                    }
                    TPutFieldInfo[] infos = (TPutFieldInfo[]) Info;
                    int count = infos == null ? 0 : infos.Length;
                    for (i = 0; i < count; i++) {
                        PutProc(((TPutFieldInfo[]) Info)[i]);
                    }
                    Result++;
                    // Next is skipped after the last requested record, so the cursor stays on it.
                    // For example, RecsOut 2 over 5 records writes 2 and advances once.
                    if (Result < RecsOut) {
                        DataSet.Next();
                    }
                }
                if (UpdateState) {
                    SetDetailsActive((TPutFieldInfo[]) Info, false);
                }
                return Result;
            }
        }

        /// <summary>
        /// Runs once: it frees the field-info tree before the base class releases its resources,
        /// and it is guarded by Disposed_.
        /// </summary>
        public override void Dispose() {
            if (!Disposed_) {
                FreeInfoRecords(ref FPutFieldInfo);
                FPutFieldInfo = null;
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Writes rows from the dataset's current position, not from First, and sets RecsOut to the
        /// number actually written. The packet pointer from the writer is then converted into the
        /// Data variant.
        /// </summary>
        public virtual void GetDataPacket(TDataSet DataSet, ref int RecsOut, [OleVariant] out object Data) {
            InitWriter(this, DataSet);
            RecsOut = WriteDataSet(DataSet, ref FPutFieldInfo, RecsOut);
            IntPtr pDataPacket = IntPtr.Zero;
            DSWriter.GetDataPacket(ref pDataPacket);
            Data = null;
            Borland.Vcl.Units.DSIntf.DataPacketToVariant(pDataPacket, ref Data);
        }

        /// <summary>
        /// Closes only the detail datasets this writer opened itself, recursing through nested
        /// detail levels.
        /// </summary>
        public void Reset() {
            CloseDetails((TPutFieldInfo[]) FPutFieldInfo);
        }
        [Browsable(false)]
        public bool Constraints {
            get {
                bool Result;
                Result = FConstraints;
                return Result;
            }
            set {
                FConstraints = value;
            }
        }
        [Browsable(false)]
        public TGetRecordOptions PacketOptions {
            get {
                TGetRecordOptions Result;
                Result = FPacketOptions;
                return Result;
            }
            set {
                FPacketOptions = value;
            }
        }
        [Browsable(false)]
        public TProviderOptions Options {
            get {
                TProviderOptions Result;
                Result = FOptions;
                return Result;
            }
            set {
                FOptions = value;
            }
        }
        /// <summary>
        /// The synchronized accessors serialize access to the single stored handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TGetParamsEvent get_OnGetParams() {
            TGetParamsEvent Result;
            Result = FOnGetParams;
            return Result;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetParams(TGetParamsEvent Value) {
            FOnGetParams = Value;
        }
        /// <summary>
        /// Add replaces the stored handler. Remove clears it only when the same delegate instance
        /// is passed.
        /// </summary>
        [Browsable(false)]
        public event TGetParamsEvent OnGetParams {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnGetParams(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((object) get_OnGetParams() == (object) value) {
                    set_OnGetParams(null);
                }
            }
        }
        /// <summary>
        /// Forces the static constructor of Borland.Vcl.Units.Provider to run first; this class
        /// reads its PacketTypeMap and ExtraFieldProps tables.
        /// </summary>
        static TDataPacketWriter() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Provider).TypeHandle);
        }
        public TDataPacketWriter() {
        }

        /// <summary>
        /// Class-reference object for TDataPacketWriter. It links to the parent metaclass and
        /// creates instances through the parameterless constructor.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTDataPacketWriter : TCustomPacketWriter.MetaTCustomPacketWriter {
            public static new TDataPacketWriter.MetaTDataPacketWriter Instance;

            public MetaTDataPacketWriter() : base() {
                FInstanceTypeHandle = typeof(TDataPacketWriter).TypeHandle;
                FClassParent = TCustomPacketWriter.MetaTCustomPacketWriter.Instance;
            }
            /// <summary>
            /// Creates the shared Instance, then makes sure the static setup of TDataPacketWriter
            /// has also run.
            /// </summary>
            static MetaTDataPacketWriter() {
                Instance = new TDataPacketWriter.MetaTDataPacketWriter();
                RuntimeHelpers.RunClassConstructor(typeof(TDataPacketWriter).TypeHandle);
            }
            public override object CreateInstance() {
                return new TDataPacketWriter();
            }
        }

        /// <summary>
        /// Repoints an info, and recursively its children, at another field. A field that has child
        /// infos must be a TADTField; otherwise EDSWriter is thrown, naming the field's class.
        /// </summary>
        private static void AssignFieldInfo(TField Src, ref TPutFieldInfo Dest) {
            Dest.Field = Src;
            Dest.FieldNo = Src.FieldNo;
            if (Dest.FieldInfos != null) {
                int i;
                TADTField SrcADT;

                if (!(Src is TADTField)) {
                    throw EDSWriter.CreateFmt(EDSWriter.MetaEDSWriter.Instance, Borland.Delphi.Units.System.LoadResourceString(typeof(Borland.Vcl.Units.MidConst), "Borland.Vcl.MidConst:SArrayElementError"), new object[] {TField.ClassName(Borland.Delphi.Units.System.GetClassRef(Src) as TField.MetaTField)});
                }
                SrcADT = (TADTField) Src;
                int count = SrcADT.FieldCount;
                for (i = 0; i < count; i++) {
                    AssignFieldInfo(SrcADT.Fields[i], ref ((TPutFieldInfo[]) Dest.FieldInfos)[i]);
                }
            }
        }

        /// <summary>
        /// Sets Active on the detail entries of one level only, with no recursion, and records the
        /// new state in Opened. It returns true if any dataset actually changed state.
        /// </summary>
        private static bool SetDetailsActive(TPutFieldInfo[] Info, bool ActiveState) {
            int i;
            bool Result = false;
            int count = Info == null ? 0 : Info.Length;
            for (i = 0; i < count; i++) {
                if (Info[i].IsDetail && Info[i].DataSet.Active != ActiveState) {
                    Info[i].DataSet.Active = ActiveState;
                    Info[i].Opened = ActiveState;
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// Looks up the property by name on the instance's class. The property is written only when
        /// it exists and is stored.
        /// </summary>
        private static void WriteStoredProp(MarshalByRefObject Instance, [In] string PropName, TFieldPropsWriter Writer) {
            MemberInfo Prop = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassRef(Instance)), PropName);
            if (Prop != null && Borland.Vcl.Units.TypInfo.IsStoredProp(Instance, Prop)) {
                Writer.WriteProperty(Instance, Prop);
            }
        }

        /// <summary>
        /// The attribute bits are truncated to 16 bits. Any failure code from AddColumnDesc goes
        /// through Check.
        /// </summary>
        private static void AddFieldDesc([In] TDataPacketWriter Self, [In] string FldName, int FldType, int Attributes) {
            TDSDataPacketFldDesc Desc = new TDSDataPacketFldDesc();

            Desc.szFieldName = FldName;
            Desc.iFieldType = FldType;
            Desc.iAttributes = (ushort) Attributes;
            Self.Check(Self.DSWriter.AddColumnDesc(ref Desc));
        }

        /// <summary>
        /// Counts the entries and all their descendants. For example, 3 entries, one of which holds
        /// 2 children, give 5.
        /// </summary>
        private static int CountFieldInfos(TPutFieldInfo[] Info) {
            int i;
            int Result = Info == null ? 0 : Info.Length;
            int count = Info == null ? 0 : Info.Length;
            for (i = 0; i < count; i++) {
                if (Info[i].FieldInfos != null) {
                    Result = Result + CountFieldInfos((TPutFieldInfo[]) Info[i].FieldInfos);
                }
            }
            return Result;
        }

        /// <summary>
        /// Writes MINVALUE and MAXVALUE together, and only when at least one of them is set:
        /// nonzero for numbers, non-empty for FMTBcd. For example, min 0 and max 100 still write
        /// both.
        /// </summary>
        private static void AddMinMaxAttributes([In] TDataPacketWriter Self, TField AField) {
            switch (AField.DataType) {
                case TFieldType.ftSmallint:
                case TFieldType.ftInteger: {
                    if ((AField is TIntegerField) && ((((TIntegerField) AField).MinValue != 0 || ((TIntegerField) AField).MaxValue != 0))) {
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MINVALUE", ((TIntegerField) AField).MinValue, false);
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MAXVALUE", ((TIntegerField) AField).MaxValue, false);
                    }
                    break;
                }

                case TFieldType.ftFloat:
                case TFieldType.ftCurrency: {
                    if ((AField is TFloatField) && ((((TFloatField) AField).MinValue != 0 || ((TFloatField) AField).MaxValue != 0))) {
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MINVALUE", ((TFloatField) AField).MinValue, false);
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MAXVALUE", ((TFloatField) AField).MaxValue, false);
                    }
                    break;
                }

                case TFieldType.ftBCD: {
                    if ((AField is TBCDField) && ((((TBCDField) AField).MinValue != (Borland.Delphi.Currency) 0 || ((TBCDField) AField).MaxValue != (Borland.Delphi.Currency) 0))) {
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MINVALUE", ((TBCDField) AField).MinValue, false);
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MAXVALUE", ((TBCDField) AField).MaxValue, false);
                    }
                    break;
                }

                case TFieldType.ftFMTBcd: {
                    // FMTBcd bounds are stored as strings and converted with the field's precision
                    // and size before being written.
                    if ((AField is TFMTBCDField) && ((!string.IsNullOrEmpty(((TFMTBCDField) AField).MaxValue) || !string.IsNullOrEmpty(((TFMTBCDField) AField).MinValue)))) {
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MINVALUE", Borland.Vcl.Units.FMTBcd.VarFMTBcdCreate(((TFMTBCDField) AField).MinValue, ((ushort) ((TFMTBCDField) AField).Precision), ((ushort) ((TFMTBCDField) AField).Size)), false);
                        Self.AddAttribute(TPcktAttrArea.fldAttrArea, "MAXVALUE", Borland.Vcl.Units.FMTBcd.VarFMTBcdCreate(((TFMTBCDField) AField).MaxValue, ((ushort) ((TFMTBCDField) AField).Precision), ((ushort) ((TFMTBCDField) AField).Size)), false);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Empty expressions add nothing. Otherwise the compiled expression goes into an 8 KB block
        /// after a 4-byte length prefix, under an attribute name chosen by constraint type.
        /// </summary>
        private static void AddExprAttribute([In] TDataPacketWriter Self, TExprParser ExprParser, [In] string ExprText, [In] string ExprErrMsg, [In] string FieldName, int FieldIndex, TConstraintType ConstraintType, bool Required) {
            {
                IntPtr pName;
                if (!string.IsNullOrEmpty(ExprText)) {
                    int PDataSize = 0x2000;
                    IntPtr PData = Marshal.AllocHGlobal(PDataSize);
                    try {
                        // AddSQLExprAttr writes at offset 4 with 8188 bytes of room and sets
                        // PDataSize to the bytes it used. That count becomes the prefix, and the
                        // total length is PDataSize + 4.
                        PDataSize -= 4;
                        Borland.Vcl.Units.DBClient.AddSQLExprAttr(ExprParser, ExprText, ExprErrMsg, FieldName, FieldIndex, ConstraintType, Required, new IntPtr(PData.ToInt64() + 4), ref PDataSize);
                        Marshal.WriteInt32(PData, PDataSize);
                        pName = Marshal.StringToHGlobalAnsi(TConstraintAttrInfo.TypeStr[((int) ConstraintType)]);
                        try {
                            Self.Check(Self.DSWriter.AddAttribute(TPcktAttrArea.pcktAttrArea, pName, (uint) TConstraintAttrInfo.Attr, (uint) (PDataSize + 4), PData));
                        } finally {
                            Marshal.FreeHGlobal(pName);
                        }
                    } finally {
                        Marshal.FreeHGlobal(PData);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes an index as one element per field: the field's local index, plus 16384 when it
        /// is case-insensitive and 32768 when it is descending. For example, local index 3
        /// descending gives 32771.
        /// </summary>
        [return: OleVariant]
        private static object GetIndexFields([In] TDataPacketWriter Self, TPutFieldInfo[] Info, TDataSet ADataSet, TObjectList FieldList, TObjectList CaseList, TObjectList DescList, TIndexDef Index) {
            int i;
            int j;
            object Result;
            FieldList.Clear();
            CaseList.Clear();
            DescList.Clear();
            ADataSet.GetFieldList(FieldList, Index.Fields);
            ADataSet.GetFieldList(CaseList, Index.CaseInsFields);
            ADataSet.GetFieldList(DescList, Index.DescFields);
            Result = Borland.Vcl.Units.Variants.VarArrayCreate(new int[] {0, FieldList.Count - 1}, 3);
            int count = FieldList.Count;
            for (j = 0; j < count; j++) {
                i = Self.GetFieldIdx((FieldList[j] as TField).FieldName, Info);
                // For a single-field index, the index-wide options also set the flags, even when
                // the field is absent from the case or descending lists.
                if (CaseList.IndexOf(FieldList[j]) != -1 || (j == 0 && FieldList.Count == 1 && (Index.Options & TIndexOptions.ixCaseInsensitive) != 0)) {
                    i = i | 16384;
                }
                if (DescList.IndexOf(FieldList[j]) != -1 || (j == 0 && FieldList.Count == 1 && (Index.Options & TIndexOptions.ixDescending) != 0)) {
                    i = i | 32768;
                }
                OleVariantHelper.set_Items(Result, new int[] {j}, i);
            }
            return Result;
        }

        /// <summary>
        /// Sets Field and DataSet again, recursing only into ADT children. Array element infos and
        /// nested dataset infos are left untouched.
        /// </summary>
        private static void RefreshFieldInfo(TDataSet ADataSet, TField AField, ref TPutFieldInfo Info) {
            int i;

            Info.Field = AField;
            if (AField == null) {
                Info.DataSet = ADataSet;
            } else {
                Info.DataSet = AField.DataSet;
                if (AField.DataType == TFieldType.ftADT) {
                    TADTField adtField = AField as TADTField;
                    int count = adtField.FieldCount;
                    for (i = 0; i < count; i++) {
                        RefreshFieldInfo(ADataSet, adtField.Fields[i], ref ((TPutFieldInfo[]) Info.FieldInfos)[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one entry and its subtree. Each call takes the next local index at its level and
        /// raises GlobalIdx by one, so the shared counters depend on the order of calls.
        /// </summary>
        private static void InitFieldInfo([In] TDataPacketWriter Self, TDataSet ADataSet, TField AField, ref TPutFieldInfo Info, ref int GlobalIdx, ref int LocalIdx) {
            {
                int i;
                int LocalIdxStart;
                TPutFieldInfo[] TempFieldInfos;
                Info.IsDetail = AField == null;
                Info.Field = AField;
                GlobalIdx = GlobalIdx + 1;
                Info.LocalFieldIndex = LocalIdx;
                LocalIdx = LocalIdx + 1;
                if (AField == null) {
                    // A detail dataset that is inactive is opened here, and Opened records this so
                    // that CloseDetails only closes what the writer opened.
                    Info.Opened = !ADataSet.Active;
                    if (Info.Opened) {
                        ADataSet.Open();
                    }
                    Info.DataSet = ADataSet;
                    Info.FieldInfos = Self.InitFieldInfos(Info.DataSet, ref GlobalIdx);
                } else {
                    // Info.Size starts from DataSize and is adjusted by type: minus 1 for
                    // string-like types, minus 2 for var bytes, and character count * 2 for wide
                    // strings.
                    Info.FieldNo = Info.Field.FieldNo;
                    Info.Size = Info.Field.DataSize;
                    Info.DataSet = Info.Field.DataSet;
                    switch (Info.Field.DataType) {
                        case TFieldType.ftString:
                        case TFieldType.ftFixedChar:
                        case TFieldType.ftGuid: {
                            Info.Size = Info.Size - 1;
                            break;
                        }

                        case TFieldType.ftWideString: {
                            Info.Size = AField.Size << 1;
                            break;
                        }

                        case TFieldType.ftVarBytes: {
                            Info.Size = Info.Size - 2;
                            break;
                        }

                        case TFieldType.ftADT: {
                            TADTField ADTField = Info.Field as TADTField;
                            // ADT children take local indexes from this same level, so columns
                            // after the ADT are shifted by its child count.
                            TempFieldInfos = new TPutFieldInfo[ADTField.FieldCount];
                            int count = ADTField.FieldCount;
                            for (i = 0; i < count; i++) {
                                InitFieldInfo(Self, ADataSet, ADTField.Fields[i], ref TempFieldInfos[i], ref GlobalIdx, ref LocalIdx);
                            }
                            Info.FieldInfos = TempFieldInfos;
                            break;
                        }

                        case TFieldType.ftArray: {
                            TArrayField fieldArray = Info.Field as TArrayField;
                            TempFieldInfos = new TPutFieldInfo[1];
                            // Only the first element is described, but LocalIdx advances as if
                            // every element were. For example, 4 elements that each use 3 indexes
                            // give 3 + 3 * 3 = 12.
                            LocalIdxStart = LocalIdx;
                            InitFieldInfo(Self, ADataSet, fieldArray.Fields[0], ref TempFieldInfos[0], ref GlobalIdx, ref LocalIdx);
                            Info.FieldInfos = TempFieldInfos;
                            LocalIdx = LocalIdx + (LocalIdx - LocalIdxStart) * (fieldArray.FieldCount - 1);
                            break;
                        }

                        case TFieldType.ftReference:
                        case TFieldType.ftDataSet: {
                            TDataSet NestedDS = (Info.Field as TDataSetField).NestedDataSet;
                            // Nested dataset children restart at local index 1 in their own
                            // counter and leave this level's LocalIdx unchanged.
                            LocalIdxStart = 1;
                            TempFieldInfos = new TPutFieldInfo[NestedDS.FieldCount];
                            int count = NestedDS.FieldCount;
                            for (i = 0; i < count; i++) {
                                InitFieldInfo(Self, (Info.Field as TDataSetField).NestedDataSet, NestedDS.Fields[i], ref TempFieldInfos[i], ref GlobalIdx, ref LocalIdxStart);
                            }
                            Info.FieldInfos = TempFieldInfos;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the writer and tree on first use or when metadata is requested. Otherwise it only
        /// resets the existing writer, so the next rows start a fresh packet.
        /// </summary>
        private static void InitWriter([In] TDataPacketWriter Self, TDataSet DataSet) {
            int Options;
            int LocalIdx;
            IntPtr pData = IntPtr.Zero;
            LocalIdx = 1;
            if (Self.FPutFieldInfo == null || (Self.PacketOptions & TGetRecordOptions.grMetaData) != 0) {
                IDSWriter VarDSWriter;
                Guid CLSID_DSWriter;
                Guid IID_IDSWriter;
                object Obj;
                CLSID_DSWriter = new Guid(Borland.Vcl.Units.DSIntf.CLSID_DSWriter);
                IID_IDSWriter = new Guid("9E8D2FA6-591C-11D0-BF52-0020AF32BD64");
                Borland.Vcl.Units.DSIntf.CreateDbClientObject(CLSID_DSWriter, IID_IDSWriter, out Obj);
                VarDSWriter = Obj as IDSWriter;
                Self.SetDSWriter(VarDSWriter);
                // An older tree is released before it is replaced, so detail records from the last
                // build are not kept.
                if (Self.FPutFieldInfo != null) {
                    Self.FreeInfoRecords(ref Self.FPutFieldInfo);
                    Self.FPutFieldInfo = null;
                }
                // LocalIdx is passed as the global counter and grows once for each entry in the
                // whole tree. For example, 3 fields plus a detail with 2 fields leave 7, so
                // Init_Sequential gets 6.
                Self.FPutFieldInfo = Self.InitFieldInfos(DataSet, ref LocalIdx);
                if ((TProviderOptions.poFetchBlobsOnDemand & Self.Options) != 0) {
                    Options = 3;
                } else {
                    Options = 1;
                }
                if ((Self.PacketOptions & TGetRecordOptions.grXMLUTF8) != 0) {
                    Self.DSWriter.SetXMLMode(13);
                } else if ((Self.PacketOptions & TGetRecordOptions.grXML) != 0) {
                    Self.DSWriter.SetXMLMode(5);
                } else {
                    Self.DSWriter.SetXMLMode(0);
                }
                Self.Check(Self.DSWriter.Init_Sequential(((uint) Options), (ushort) (LocalIdx - 1)));
                Self.WriteMetaData(DataSet, ((TPutFieldInfo[]) Self.FPutFieldInfo), false);
                // When only rows are wanted, the metadata packet is taken and freed straight away,
                // then Reset below clears the writer for the data.
                if ((Self.PacketOptions & TGetRecordOptions.grMetaData) == 0) {
                    Self.DSWriter.GetDataPacket(ref pData);
                    Borland.Vcl.Units.DSIntf.FreeDataPacket(ref pData);
                }
            }
            if ((Self.PacketOptions & TGetRecordOptions.grMetaData) == 0) {
                Self.Check(Self.DSWriter.Reset());
            }
        }

        /// <summary>
        /// Walks detail entries recursively. It closes only datasets that are still active and that
        /// were opened by this writer, then clears their Opened flag.
        /// </summary>
        private static void CloseDetails([In] TPutFieldInfo[] Info) {
            int i;
            int count = Info == null ? 0 : Info.Length;
            for (i = 0; i < count; i++) {
                if (Info[i].IsDetail) {
                    if (Info[i].Opened && Info[i].DataSet.Active) {
                        Info[i].DataSet.Close();
                        Info[i].Opened = false;
                    }
                    CloseDetails((TPutFieldInfo[]) Info[i].FieldInfos);
                }
            }
        }
    }
}
