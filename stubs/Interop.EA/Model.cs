// Stand-in for Enterprise Architect's automation interface: packages, elements, diagrams, connectors,
// diagram objects and diagram links as rows of the model file. Members that only the proxies forward are plain.
using System;
using System.Linq;

namespace EA
{
    public class Package : RowObject, IDualPackage
    {
        internal Package(Repository repository) : base(repository, "t_package", "Package_ID", "ea_guid") { }

        public override ObjectType ObjectType => ObjectType.otPackage;
        public int PackageID => Id;
        public string PackageGUID { get => Str("ea_guid"); set => Set("ea_guid", value); }
        public string Name { get => Str("Name"); set => Set("Name", value); }
        public int ParentID { get => Int("Parent_ID"); set => Set("Parent_ID", value); }
        public string StereotypeEx { get => Str("Stereotype"); set => Set("Stereotype", value); }
        public bool IsModel => ParentID == 0;

        public Collection Packages => Children(() => new Package(Repository), "Parent_ID = @p0",
            (name, type) => new Package(Repository) { Name = name, ParentID = PackageID });
        public Collection Elements => Children(() => new Element(Repository), "Package_ID = @p0 AND ParentID = 0",
            (name, type) => new Element(Repository) { Name = name, Type = type, PackageID = PackageID });
        public Collection Diagrams => Children(() => new Diagram(Repository), "Package_ID = @p0",
            (name, type) => new Diagram(Repository) { Name = name, Type = type, PackageID = PackageID });
        public Collection Connectors => Empty();
        /// <summary>
        /// In EA, a package other than the model root has an Element that stands for it; here this
        /// is always null.
        /// </summary>
        public Element Element => null;

        public string Notes { get; set; } = "";
        public bool IsNamespace { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public bool IsControlled { get; set; }
        public bool IsProtected { get; set; }
        public bool UseDTD { get; set; }
        public bool LogXML { get; set; }
        public string XMLPath { get; set; } = "";
        public string Version { get; set; } = "";
        public DateTime LastLoadDate { get; set; }
        public DateTime LastSaveDate { get; set; }
        public string Flags { get; set; } = "";
        public string Owner { get; set; } = "";
        public string CodePath { get; set; } = "";
        public string UMLVersion { get; set; } = "";
        public int TreePos { get; set; }
        public int BatchLoad { get; set; }
        public int BatchSave { get; set; }
        public string Alias { get; set; } = "";
        public bool IsVersionControlled { get; set; }

        public CodeObject GetCodeObject(string CodeID) => null;
        public void SetCodeProject(string GUID, string ProjectType) { }
        public CodeObject GetClassCodeObjects(string CodeIDs) => null;
        public void GenerateSourceCode() { }
        public void GetCodeProject(out string GUID, out string ProjectType) { GUID = ""; ProjectType = ""; }
        public CodeObject ShallowGetClassCodeObjects(string CodeIDs) => null;
        public object FindObject(string DottedID) => null;
        public void VersionControlAdd(string ConfigGuid, string XMLFile, string Comment, bool KeepCheckedOut) { }
        public void VersionControlRemove() { }
        /// <summary>
        /// These version control calls do nothing here, whereas EA would run them against the
        /// package's version control.
        /// </summary>
        public void VersionControlCheckout(string Comment = "0") { }
        public void VersionControlCheckin(string Comment = "0") { }
        public void VersionControlPutLatest(string Comment = "0") { }
        public int VersionControlGetStatus() => 0;
        /// <summary>
        /// Returns null, unlike EA, which copies the package.
        /// </summary>
        public Package Clone() => null;
        /// <summary>
        /// Locks are not applied and always report success here; EA applies them when security is
        /// enabled.
        /// </summary>
        public bool ApplyUserLock() => true;
        public bool ReleaseUserLock() => true;
        public bool ApplyGroupLock(string aGroupName) => true;
        public void VersionControlGetLatest(bool ForceImport) { }
        public void VersionControlResynchPkgStatus(bool ClearSettings) { }
        public void VersionControlCheckinEx(string Comment, bool PreserveCrossPkgRefs) { }
        public void SetReadOnly(bool ReadOnly, bool IncludeSubPkgs) { }
        public bool ApplyUserLockRecursive(bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages) => true;
        public bool ReleaseUserLockRecursive(bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages) => true;
        public bool ApplyGroupLockRecursive(string aGroupName, bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages) => true;
    }

    public class Element : RowObject, IDualElement
    {
        internal Element(Repository repository) : base(repository, "t_object", "Object_ID", "ea_guid") { }

        public override ObjectType ObjectType => ObjectType.otElement;
        public int ElementID => Id;
        public string ElementGUID => Str("ea_guid");
        public string Name { get => Str("Name"); set => Set("Name", value); }
        public string Type { get => Str("Object_Type"); set => Set("Object_Type", value); }
        public string Stereotype { get => StereotypeName; set => Set("Stereotype", value); }
        public string StereotypeEx { get => Str("Stereotype"); set => Set("Stereotype", value); }
        public string FQStereotype => Str("Stereotype");
        public int PackageID { get => Int("Package_ID"); set => Set("Package_ID", value); }
        public int ParentID { get => Int("ParentID"); set => Set("ParentID", value); }
        public int PropertyType { get => Int("PDATA1"); set => Set("PDATA1", value.ToString()); }

        public Collection Connectors => Children(() => new Connector(Repository), "Start_Object_ID = @p0 OR End_Object_ID = @p0",
            (name, type) => new Connector(Repository) { Name = name, Type = type, ClientID = ElementID });
        public Collection EmbeddedElements => Children(() => new Element(Repository), "ParentID = @p0",
            (name, type) => new Element(Repository) { Name = name, Type = type, ParentID = ElementID, PackageID = PackageID });

        /// <summary>
        /// This collection and the ones after it, except Elements, come from Empty() instead of the
        /// element's own requirements, tagged values, methods, attributes and other parts that EA
        /// reads from the model.
        /// </summary>
        public Collection Requirements => Empty();
        public Collection Constraints => Empty();
        public Collection Scenarios => Empty();
        public Collection Files => Empty();
        public Collection Efforts => Empty();
        public Collection Risks => Empty();
        public Collection Metrics => Empty();
        public Collection Issues => Empty();
        public Collection Tests => Empty();
        public Collection TaggedValues => Empty();
        public Collection Methods => Empty();
        public Collection Attributes => Empty();
        public Collection Resources => Empty();
        /// <summary>
        /// In EA, Elements holds an element's child elements and EmbeddedElements holds its
        /// embedded ones, such as ports; here both give the same ParentID query.
        /// </summary>
        public Collection Elements => EmbeddedElements;
        public Collection Diagrams => Empty();
        public Collection Partitions => Empty();
        public Collection CustomProperties => Empty();
        public Collection StateTransitions => Empty();
        public Collection BaseClasses => Empty();
        public Collection Realizes => Empty();
        public Collection TaggedValuesEx => Empty();
        public Collection AttributesEx => Empty();
        public Collection MethodsEx => Empty();
        public Collection ConstraintsEx => Empty();
        public Collection RequirementsEx => Empty();
        public Collection TemplateParameters => Empty();
        /// <summary>
        /// Null here, where EA gives the element's Properties collection.
        /// </summary>
        public Properties Properties => null;

        public string Notes { get; set; } = "";
        public bool Locked { get; set; }
        public string Version { get; set; } = "";
        public string Multiplicity { get; set; } = "";
        public string ExtensionPoints { get; set; } = "";
        public string Tablespace { get; set; } = "";
        public string Tag { get; set; } = "";
        public string Genlinks { get; set; } = "";
        public string Abstract { get; set; } = "";
        public string Alias { get; set; } = "";
        public string Author { get; set; } = "";
        public string Complexity { get; set; } = "";
        public string Visibility { get; set; } = "";
        public string Priority { get; set; } = "";
        public string Phase { get; set; } = "";
        public string Persistence { get; set; } = "";
        public bool IsActive { get; set; }
        public bool IsLeaf { get; set; }
        public bool IsNew { get; set; }
        public bool IsSpec { get; set; }
        public int Subtype { get; set; }
        public int ClassfierID { get; set; }
        public int ClassifierID { get; set; }
        public string ClassifierName { get; set; } = "";
        public string ClassifierType => "";
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string Difficulty { get; set; } = "";
        public string Genfile { get; set; } = "";
        public string Gentype { get; set; } = "";
        public object Header1 { get; set; }
        public object Header2 { get; set; }
        public string StyleEx { get; set; } = "";
        public string EventFlags { get; set; } = "";
        public string ActionFlags { get; set; } = "";
        public string Status { get; set; } = "";
        public int TreePos { get; set; }
        public string MetaType { get; set; } = "";
        public string RunState { get; set; } = "";
        public object CompositeDiagram => null;
        public bool IsComposite { get; set; }
        public int AssociationClassConnectorID => 0;
        public object PropertyTypeName => "";
        public bool IsInternalDocArtifact => false;
        public bool IsRoot { get; set; }
        /// <summary>
        /// Only the name here; EA's FQName includes the owning packages.
        /// </summary>
        public string FQName => Name;

        /// <summary>
        /// Always empty here, whereas EA returns the element's PDATA fields by index.
        /// </summary>
        public string get_MiscData(int index) => "";
        public void SetAppearance(int Scope, int Item, int Value) { }
        public string GetRelationSet(EnumRelationSetType Type) => "";
        public string GetStereotypeList() => StereotypeEx;
        public string GetLinkedDocument() => "";
        public bool LoadLinkedDocument(string FileName) => false;
        public bool SaveLinkedDocument(string FileName) => false;
        public bool ApplyUserLock() => true;
        public bool ReleaseUserLock() => true;
        public bool ApplyGroupLock(string aGroupName) => true;
        public bool CreateAssociationClass(int ConnectorID) => false;
        public bool UnlinkFromAssociation() => false;
        public bool IsAssociationClass() => false;
        public bool SynchTaggedValues(string sProfile, string sStereotype) => true;
        public bool SynchConstraints(string sProfile, string sStereotype) => true;
        public string GetBusinessRules() => "";
        public bool DeleteLinkedDocument() => false;
        public bool SetCompositeDiagram(string sGUID) => false;
        public bool HasStereotype(string stereo) => StereotypeEx == stereo || Stereotype == stereo;
        public bool ImportInternalDocumentArtifact(string filenamne) => false;
        public bool ExportInternalDocumentArtifact(string filenamne) => false;
        public Element Clone() => null;
        public string GetDecisionTable() => "";
    }

    public class Diagram : RowObject, IDualDiagram
    {
        internal Diagram(Repository repository) : base(repository, "t_diagram", "Diagram_ID", "ea_guid") { }

        public override ObjectType ObjectType => ObjectType.otDiagram;
        public int DiagramID => Id;
        public string DiagramGUID { get => Str("ea_guid"); set => Set("ea_guid", value); }
        public int PackageID { get => Int("Package_ID"); set => Set("Package_ID", value); }
        public int ParentID { get => Int("ParentID"); set => Set("ParentID", value); }
        public string Type { get => Str("Diagram_Type"); set => Set("Diagram_Type", value); }
        public string Name { get => Str("Name"); set => Set("Name", value); }
        public string StyleEx { get => Str("StyleEx"); set => Set("StyleEx", value); }
        public string MetaType { get => Str("MetaType"); set => Set("MetaType", value); }

        public Collection DiagramObjects => Children(() => new DiagramObject(Repository), "Diagram_ID = @p0",
            (name, type) => new DiagramObject(Repository) { DiagramID = DiagramID });
        public Collection DiagramLinks => Children(() => new DiagramLink(Repository), "Diagram_ID = @p0",
            (name, type) => new DiagramLink(Repository) { DiagramID = DiagramID });
        /// <summary>
        /// Always Empty() here; EA returns the objects selected in the open diagram.
        /// </summary>
        public Collection SelectedObjects => Empty();

        public string Version { get; set; } = "";
        public string Author { get; set; } = "";
        public int ShowDetails { get; set; }
        public string Notes { get; set; } = "";
        public string Stereotype { get; set; } = "";
        public string StereotypeEx { get; set; } = "";
        public bool ShowPublic { get; set; }
        public bool ShowPrivate { get; set; }
        public bool ShowProtected { get; set; }
        public string Orientation { get; set; } = "";
        public int cx { get; set; }
        public int cy { get; set; }
        public int Scale { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool HighlightImports { get; set; }
        public bool ShowPackageContents { get; set; }
        public string ExtendedStyle { get; set; } = "";
        public bool IsLocked { get; set; }
        public string Swimlanes { get; set; } = "";
        public Connector SelectedConnector { get; set; }
        public SwimlaneDef SwimlaneDef => null;
        public int PageHeight => 0;
        public int PageWidth => 0;
        public string FilterElements { get; set; } = "";

        public void ReorderMessages() { }
        public void ShowAsElementList(bool ShowAsList, bool Persist) { }
        public bool ApplyUserLock() => true;
        public bool ReleaseUserLock() => true;
        public bool ApplyGroupLock(string aGroupName) => true;
        /// <summary>
        /// No PDF or image file is written here; these always return false, unlike EA.
        /// </summary>
        public bool SaveAsPDF(string sFilename) => false;
        /// <summary>
        /// WriteStyle ignores its arguments and ReadStyle returns an empty string, while EA writes
        /// and reads the named entry of the diagram's style.
        /// </summary>
        public void WriteStyle(string Style, string Value) { }
        public string ReadStyle(string Style) => "";
        /// <summary>
        /// The DUID is ignored and the first object showing the element, or null, is returned,
        /// whereas EA uses the DUID to tell several objects of the same element apart.
        /// </summary>
        public DiagramObject GetDiagramObjectByID(int nID, string sDUID) => DiagramObjects.Cast<DiagramObject>().FirstOrDefault(o => o.ElementID == nID);
        public bool SaveImagePage(int x, int y, int sizeX, int sizeY, string FileName, int Flags) => false;
        public bool VirtualizeConnector(int connId, int action, int x, int y) => false;
        public int VirtualizedEnd(int connId) => 0;
        public bool FindElementInDiagram(int NewVal) => GetDiagramObjectByID(NewVal, "") != null;
    }

    public class Connector : RowObject, IDualConnector
    {
        internal Connector(Repository repository) : base(repository, "t_connector", "Connector_ID", "ea_guid") { }

        public override ObjectType ObjectType => ObjectType.otConnector;
        public int ConnectorID => Id;
        public string ConnectorGUID => Str("ea_guid");
        public string Type { get => Str("Connector_Type"); set => Set("Connector_Type", value); }
        public string Stereotype { get => StereotypeName; set => Set("Stereotype", value); }
        public string StereotypeEx { get => Str("Stereotype"); set => Set("Stereotype", value); }
        public string FQStereotype => Str("Stereotype");
        public int ClientID { get => Int("Start_Object_ID"); set => Set("Start_Object_ID", value); }
        public int SupplierID { get => Int("End_Object_ID"); set => Set("End_Object_ID", value); }
        public string Name { get; set; } = "";
        public ConnectorEnd ClientEnd { get; } = new ConnectorEnd();
        public ConnectorEnd SupplierEnd { get; } = new ConnectorEnd();
    }

    public class ConnectorEnd
    {
        public bool IsNavigable { get; set; }
        public int Aggregation { get; set; }
    }

    public class DiagramObject : RowObject
    {
        internal DiagramObject(Repository repository) : base(repository, "t_diagramobjects", "Instance_ID") { }

        public override ObjectType ObjectType => ObjectType.otDiagramObject;
        public int InstanceID => Id;
        public int DiagramID { get => Int("Diagram_ID"); set => Set("Diagram_ID", value); }
        public int ElementID { get => Int("Object_ID"); set => Set("Object_ID", value); }
        public int top { get => Int("RectTop"); set => Set("RectTop", value); }
        public int left { get => Int("RectLeft"); set => Set("RectLeft", value); }
        public int right { get => Int("RectRight"); set => Set("RectRight", value); }
        public int bottom { get => Int("RectBottom"); set => Set("RectBottom", value); }
        public string Style { get => Str("ObjectStyle"); set => Set("ObjectStyle", value); }

        /// <summary>Sets "name=value;" in Style, replacing the entry of that name.</summary>
        public void SetStyleEx(string name, string value)
        {
            var entries = Style.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(e => e.Split('=')[0] != name);
            Style = string.Concat(entries.Select(e => e + ";")) + name + "=" + value + ";";
        }
    }

    public class DiagramLink : RowObject
    {
        internal DiagramLink(Repository repository) : base(repository, "t_diagramlinks", "Instance_ID") { }

        public override ObjectType ObjectType => ObjectType.otDiagramLink;
        public int InstanceID => Id;
        public int DiagramID { get => Int("Diagram_ID"); set => Set("Diagram_ID", value); }
        public int ConnectorID { get => Int("ConnectorID"); set => Set("ConnectorID", value); }
        public bool IsHidden { get => Int("Hidden") != 0; set => Set("Hidden", value ? 1 : 0); }
    }

    public class CodeObject { }

    public class Properties { }

    public class SwimlaneDef { }
}
