/*
 * Builds and walks a tree that mirrors a source dataset with its nested and linked detail
 * datasets, pairing each node with a delta packet of pending changes and a resolver that applies
 * them. InitData walks the source side and InitDelta walks the delta's nested dataset fields, and
 * both create or reuse child nodes by case-insensitive name through GetTree. DoUpdates visits each
 * delta row, applying inserts before the row's children and modifications and deletes after them.
 * Failed rows go into an error packet whose nested datasets come from the root's, and RefreshData
 * re-fetches rows and blobs through the resolver's provider.
 */
using Borland;
using Borland.Vcl;
namespace Borland.Vcl {
  using Borland.Vcl.Units;
  using System.ComponentModel;

  [Borland.Delphi.TUnitName("Borland.Vcl.Provider")]
  public class TUpdateTree : System.IDisposable {

    internal TPacketDataSet FDeltaDS;

    /// <summary>
    /// Created lazily by GetErrorDS, so a non-null value is what HasErrors reports.
    /// </summary>
    internal TPacketDataSet FErrorDS;

    /// <summary>
    /// True only when InitData opened the source itself, so InitData(null) closes just those
    /// datasets.
    /// </summary>
    internal bool FOpened;

    internal TDataSet FSourceDS;

    internal TUpdateTree FParent;

    internal TList FDetails;

    internal TSQLInfo FData;

    internal TCustomResolver FResolver;

    internal string FName;

    protected internal bool Disposed_;

    public TUpdateTree(
      TUpdateTree AParent,
      TCustomResolver AResolver) {
      FResolver = AResolver;
      FParent = AParent;
      // Placeholder delta; InitDelta frees it when it is handed a different dataset.
      FDeltaDS = new TPacketDataSet(null);
      FDeltaDS.ObjectView = true;
      FDeltaDS.FieldDefs.HiddenFields = true;
      FDetails = new TList();
      FName = "";
    }

    protected internal bool Opened {
      get {
        var Result = FOpened;
        return Result;
      }
      set { FOpened = value; }

    }

    protected internal TList DetailList {
      get {
        var Result = FDetails;
        return Result;
      }

    }

    internal int GetDetailCount() {
      var Result = FDetails.Count;
      return Result;
    }

    internal TUpdateTree GetDetail(
      int Index) {
      var Result = FDetails[Index] as TUpdateTree;
      return Result;
    }

    [BrowsableAttribute(false)]
    public TSQLInfo Data {
      get {
        var Result = FData;
        return Result;
      }
      set { FData = value; }
    }

    [BrowsableAttribute(false)]
    public TPacketDataSet Delta {
      get {
        var Result = FDeltaDS;
        return Result;
      }
      set { FDeltaDS = value; }
    }

    [BrowsableAttribute(false)]
    public int DetailCount {
      get {
        var Result = GetDetailCount();
        return Result;
      }

    }

    [System.Runtime.CompilerServices.IndexerName("Details")]
    [BrowsableAttribute(false)]
    public TUpdateTree this[int Index] {
      get {
        var Result = GetDetail(Index);
        return Result;
      }

    }

    /// <summary>
    /// The root builds its error packet from the delta's structure, while a nested node takes the
    /// nested dataset of the matching field in the parent's error packet, which recursively forces
    /// the parent's packet into existence first.
    /// </summary>
    internal TPacketDataSet GetErrorDS() {
      TPacketDataSet Result;
      if (FErrorDS == null) {
        if (Parent == null) {
          FErrorDS = new TPacketDataSet(null);
          FErrorDS.ObjectView = true;
          FErrorDS.CreateFromDelta(Delta);
        }
        else {
          var LField = Parent.ErrorDS.FieldByName(Delta.DataSetField.FieldName);
          FErrorDS = (TPacketDataSet)((TDataSetField)LField).NestedDataSet;
        }

        // Done once at creation: error rows are not logged as changes, and autoincrement is
        // disabled.
        FErrorDS.LogChanges = false;
        FErrorDS.DSBase.SetProp(DSProp.dspropAUTOINC_DISABLED, 1U);
      }

      Result = FErrorDS;
      return Result;
    }

    [BrowsableAttribute(false)]
    public TPacketDataSet ErrorDS {
      get {
        var Result = GetErrorDS();
        return Result;
      }
      set { FErrorDS = value; }
    }

    internal bool GetHasErrors() {
      var Result = FErrorDS != null;
      return Result;
    }

    [BrowsableAttribute(false)]
    public bool HasErrors {
      get {
        var Result = GetHasErrors();
        return Result;
      }

    }

    internal bool GetIsNested() {
      // False when Source is still unset, as before InitData runs.
      var Result = Source != null && Source.DataSetField != null;
      return Result;
    }

    [BrowsableAttribute(false)]
    public bool IsNested {
      get {
        var Result = GetIsNested();
        return Result;
      }

    }

    [BrowsableAttribute(false)]
    public string Name {
      get {
        var Result = FName;
        return Result;
      }
      set { FName = value; }
    }

    [BrowsableAttribute(false)]
    public TUpdateTree Parent {
      get {
        var Result = FParent;
        return Result;
      }

    }

    [BrowsableAttribute(false)]
    public TCustomResolver Resolver {
      get {
        var Result = FResolver;
        return Result;
      }

    }

    [BrowsableAttribute(false)]
    public TDataSet Source {
      get {
        var Result = FSourceDS;
        return Result;
      }
      set { FSourceDS = value; }
    }

    /// <summary>
    /// Matching ignores case, so "Orders" finds an existing "ORDERS" child; an unmatched name
    /// appends a new child sharing this node's resolver, so the result is never null.
    /// </summary>
    internal TUpdateTree GetTree(
      [System.Runtime.InteropServices.In] string AName) {
      TUpdateTree Result;
      for (var I = 0; I < DetailCount; I++) {
        if (SysUtils.CompareText(this[I].Name, AName) == 0) {
          Result = this[I];
          return Result;
        }
      }

      Result = new TUpdateTree(this, FResolver);
      Result.Name = AName;
      FDetails.Add(Result);
      return Result;
    }

    /// <summary>
    /// The resolver releases its per-node data before the children are freed; FreeAndNil goes
    /// through a local object because its ref parameter is typed object.
    /// </summary>
    public virtual void Dispose() {
      if (!Disposed_) {
        if (FResolver != null) {
          FResolver.FreeTreeData(this);
        }

        Clear();
        object LDetails = FDetails;
        SysUtils.FreeAndNil(ref LDetails);
        FDetails = LDetails as TList;
        if (Parent == null) {
          object LDelta = FDeltaDS;
          SysUtils.FreeAndNil(ref LDelta);
          FDeltaDS = LDelta as TPacketDataSet;
        }

        Disposed_ = true;
      }

    }

    /// <summary>
    /// Frees every child and empties this node's delta; only the root frees its error packet,
    /// because nested error datasets belong to it.
    /// </summary>
    public virtual void Clear() {
      for (var I = 0; I < DetailCount; I++) {
        this[I].Free();
      }

      FDetails.Clear();
      FDeltaDS.Data = OleVariantHelper.op_Implicit(Variants.Null());
      if (Parent == null) {
        FErrorDS.Free();
        FErrorDS = null;
      }

    }

    /// <summary>
    /// Returns false at the first row the resolver fails on, leaving the delta positioned on that
    /// row.
    /// </summary>
    public virtual bool DoUpdates() {
      var Result = true;
      Delta.First();
      while (!Delta.Eof) {
        // Shows the row's current values for the insert step; after the children are done, an
        // unmodified row is switched to its alternate buffers with true before the modify and
        // delete checks.
        Delta.InitAltRecBuffers(false);
        FResolver.InternalBeforeResolve(this);
        // Inserted rows are applied before the children, so a new master row exists before its
        // detail rows are resolved.
        if (Delta.UpdateStatus() == TUpdateStatus.usInserted) {
          Result = FResolver.InternalUpdateRecord(this);
          if (!Result) {
            break;
          }
        }

        // This break leaves only the child loop; the check after it stops the row loop too.
        for (var I = 0; I < DetailCount; I++) {
          Result = this[I].DoUpdates();
          if (!Result) {
            break;
          }

        }

        if (!Result) {
          break;
        }

        if (Delta.UpdateStatus() == TUpdateStatus.usUnmodified) {
          Delta.InitAltRecBuffers(true);
        }

        // Modified and deleted rows are applied only after all children have been processed.
        if (Delta.UpdateStatus() == TUpdateStatus.usModified) {
          Result = FResolver.InternalUpdateRecord(this);
        }

        if (Delta.UpdateStatus() == TUpdateStatus.usDeleted) {
          Result = FResolver.InternalUpdateRecord(this);
        }

        if (!Result) {
          break;
        }

        Delta.Next();
      }

      return Result;
    }

    /// <summary>
    /// A null source recursively resets the whole subtree, closing any dataset this tree opened
    /// itself.
    /// </summary>
    public virtual void InitData(
      TDataSet ASource) {
      if (ASource == null) {
        for (var I = 0; I < FDetails.Count; I++) {
          (FDetails[I] as TUpdateTree).InitData(null);
        }

        if (FOpened) {
          FSourceDS.Close();
        }

        FOpened = false;
        return;
      }

      FSourceDS = ASource;
      // For example, an object-view, bidirectional source with no fields yet (FieldCount 0) gets
      // opened here, so its fields exist for the scan below.
      FOpened = (FSourceDS.FieldCount == 0) && (FSourceDS.ObjectView) && !(FSourceDS.IsUniDirectional);
      if (FOpened) {
        FSourceDS.Open();
      }

      // Each ftDataSet field becomes a child node named after the field and fed its nested
      // dataset.
      if (FSourceDS.ObjectView) {
        for (var I = 0; I < FSourceDS.FieldCount; I++) {
          var AType = FSourceDS.Fields[I].DataType;
          if (AType == TFieldType.ftDataSet) {
            var Field = FSourceDS.Fields[I] as TDataSetField;
            var LTree = GetTree(FSourceDS.Fields[I].FieldName);
            LTree.InitData(Field.NestedDataSet);
          }

        }

      }

      // The list does not own its items, so freeing it leaves the detail datasets alive.
      var DataSets = new TObjectList(false);
      try {
        FSourceDS.GetDetailDataSets(DataSets);
        for (var I = 0; I < DataSets.Count; I++) {
          var LTree = GetTree((DataSets[I] as TDataSet).Name);
          LTree.InitData(DataSets[I] as TDataSet);
        }

      }
      finally {
        DataSets.Free();
      }

    }

    /// <summary>
    /// Adopts the given packet as this node's delta and copies provider metadata from its optional
    /// field parameters onto the fields, recursing into nested dataset fields.
    /// </summary>
    public virtual void InitDelta(
      TPacketDataSet ADelta) {
      // The old delta is freed only when it is a different object, so passing the current one back
      // is allowed.
      if ((FDeltaDS != null) && !(object.Equals(FDeltaDS, ADelta))) {
        FDeltaDS.Free();
      }

      FDeltaDS = ADelta;
      FDeltaDS.LogChanges = false;
      var KeySet = false;
      {
        var LStream = new TMemoryStream();
        try {
          for (var I = 0; I < FDeltaDS.FieldCount; I++) {
            // Each parameter is applied only when present, meaning neither null nor unassigned.
            var VarProps = FDeltaDS.InternalGetOptionalParam("PROVFLAGS", FDeltaDS.Fields[I].FieldNo);
            if (!Variants.VarIsNull(VarProps) && !Variants.VarIsClear(VarProps)) {
              FDeltaDS.Fields[I].ProviderFlags = (TProviderFlags)(byte)(Borland.Delphi.Units.System.bre((uint)(byte)VariantHelper.op_Implicit(VarProps), 1, 0, 1, 0));
            }

            VarProps = FDeltaDS.InternalGetOptionalParam("ORIGIN", FDeltaDS.Fields[I].FieldNo);
            if (!Variants.VarIsNull(VarProps) && !Variants.VarIsClear(VarProps)) {
              FDeltaDS.Fields[I].Origin = VariantHelper.op_Implicit(VarProps);
            }

            VarProps = FDeltaDS.InternalGetOptionalParam("SERVER_CALC", FDeltaDS.Fields[I].FieldNo);
            // A tag of 1 marks a field whose SERVER_CALC parameter is boolean true.
            if (!Variants.VarIsClear(VarProps) && !Variants.VarIsNull(VarProps) && (Variants.VarType(VarProps) == Variants.varBoolean) && (VariantHelper.op_Implicit(VarProps))) {
              FDeltaDS.Fields[I].Tag = 1;
            }

            VarProps = FDeltaDS.InternalGetOptionalParam("FIELDPROPS", FDeltaDS.Fields[I].FieldNo);
            // FIELDPROPS is a byte array read as a streamed property list, each property assigned
            // onto the field.
            if (!Variants.VarIsNull(VarProps) && !Variants.VarIsClear(VarProps) && Variants.VarIsArray(VarProps)) {
              LStream.Size = ((long)Variants.VarArrayHighBound(VarProps, 1));
              LStream.Write(VariantHelper.op_Implicit(VarProps), (int)LStream.Size);
              LStream.Position = 0;
              VarProps = Variants.Null();
              var LReader = new TReader(LStream, 1024);
              try {
                LReader.ReadListBegin();
                while (!LReader.EndOfList()) {
                  LReader.ReadProperty(FDeltaDS.Fields[I]);
                }

              }
              finally {
                LReader.Free();
              }

            }

            var Info = new TFieldInfo();
            // Origin ends up as the parsed original field name, or the field name itself when the
            // origin cannot be parsed.
            if (DBCommon.GetFieldInfo(FDeltaDS.Fields[I].Origin, ref Info)) {
              FDeltaDS.Fields[I].Origin = Info.OriginalFieldName;
            }
            else {
              FDeltaDS.Fields[I].Origin = FDeltaDS.Fields[I].FieldName;
            }

            if ((((byte)(FDeltaDS.Fields[I].ProviderFlags) & ((byte)(TProviderFlags.pfInKey))) != 0)) {
              KeySet = true;
            }

            if (Delta.Fields[I].DataType == TFieldType.ftDataSet) {
              var Field = Delta.Fields[I] as TDataSetField;
              var LTree = GetTree(Delta.Fields[I].FieldName);
              LTree.InitDelta(Field.NestedDataSet as TPacketDataSet);
            }

          }

        }
        finally {
          LStream.Free();
        }

      }
      FResolver.InitTreeData(this);
      // Only when no field carries pfInKey does the resolver choose the key fields.
      if (!KeySet) {
        FResolver.InitKeyFields(this, FDeltaDS);
      }

    }

    /// <summary>
    /// Loads the variant packet into the existing delta dataset, clearing the children first if it
    /// is already open, then runs the dataset overload on it.
    /// </summary>
    public virtual void InitDelta(
      [System.Runtime.InteropServices.In] [OleVariant] object ADelta) {
      if (FDeltaDS.Active) {
        Clear();
      }

      FDeltaDS.Data = ADelta;
      InitDelta(FDeltaDS);
    }

    /// <summary>
    /// Writes an error row for the current delta row, keyed by its record number; parents are first
    /// given a skip entry so the nested error row has a master row to live in.
    /// </summary>
    public virtual void InitErrorPacket(
      EUpdateError E,
      TResolverResponse Response) {
      var EData = ErrorDS;
      if (Parent != null) {
        Parent.InitErrorPacket(null, TResolverResponse.rrSkip);
      }

      Delta.UpdateCursorPos();
      var ErrorRecNo = new uint();
      Delta.DSCursor.GetRecordNumber(ref ErrorRecNo);
      // An existing row for the same record number is edited, so repeated calls update one row
      // rather than add another.
      if (!(EData.Locate("ERROR_RECORDNO", VariantHelper.op_Implicit((int)ErrorRecNo), default(TLocateOptions)))) {
        EData.Append();
      }
      else {
        EData.Edit();
      }

      // With no exception, a skip response stores just the record number and posts; other
      // responses fill a placeholder modify entry.
      if (E == null) {
        if (Response == TResolverResponse.rrSkip) {
          EData.SetFields(new object[] { ErrorRecNo });
          EData.Post();
        }
        else {
          EData.SetFields(new object[] { ErrorRecNo, (byte)TUpdateKind.ukModify, "", "", (byte)0, (byte)0 });
        }

      }
      else {
        // Stores the response ordinal plus one, the message and the exception's error code.
        EData.SetFields(new object[] { ErrorRecNo, (int)Response + 1, E.Message, "", (byte)1, E.ErrorCode });
      }

    }

    /// <summary>
    /// foRecord re-reads the whole current row once, and SkipFetch then keeps the per-field fetches
    /// below from fetching it again.
    /// </summary>
    public virtual void RefreshData(
      TFetchOptions Options) {
      var SkipFetch = false;
      if ((Options & TFetchOptions.foRecord) != 0) {
        if (Delta.RecordCount > 0) {
          SkipFetch = true;
          FResolver.Provider.UpdateRecord(Source, Delta, false, true);
        }

      }

      for (var I = 0; I < Delta.FieldCount; I++) {
        var Field = Delta.Fields[I];
        if (!SkipFetch && ((Options & TFetchOptions.foBlobs) != 0)) {
          if ((Borland.Delphi.Units.System.bqx(Field) as TField.uu).IsBlob()) {
            // A blob that is null or an empty array triggers a single blob fetch for the row.
            if ((Variants.VarIsNull(Field.NewValue)) || Variants.VarIsArray(Field.NewValue) && ((Field.NewValue as System.Array).Length == 0)) {
              SkipFetch = true;
              FResolver.Provider.UpdateRecord(Source, Delta, true, false);
            }

          }

        }

        // Before descending into a detail, the source is positioned on the matching master row
        // unless a fetch above already moved it.
        if (Field is TDataSetField) {
          if (!SkipFetch) {
            FResolver.Provider.LocateRecord(Source, Delta);
          }

          var DetailTree = GetTree(Field.FieldName);
          if (DetailTree != null) {
            // A non-null detail value with rows is refreshed recursively; a null value means the
            // details are fetched whole instead.
            if (!(Variants.VarIsNull(Field.NewValue))) {
              if (DetailTree.Delta.RecordCount > 0) {
                DetailTree.RefreshData(Options);
              }

            }
            else {
              FResolver.Provider.FetchDetails(DetailTree.Source, DetailTree.Delta);
            }

          }

        }

      }

    }

    public void Free() {
      Borland.Delphi.TObjectHelper.Free(this);
    }

  }

  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
  public struct TSQLInfo {

    public bool IsSQLBased;

    public string QuoteChar;

    public string QuotedTable;

    public string QuotedTableDot;

    public bool Opened;

    public bool HasObjects;

  }

}
