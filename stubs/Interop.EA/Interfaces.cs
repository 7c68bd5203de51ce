// Stand-in for Enterprise Architect's automation interface: the dual interfaces that the project's proxies
// implement, with the members the project calls through them.
namespace EA
{
    /// <summary>
    /// Only members the project calls are declared; EA's interfaces carry many more.
    /// </summary>
    public interface IDualElement
    {
        int ElementID { get; }
        string ElementGUID { get; }
        string Name { get; set; }
        string Type { get; set; }
        string Stereotype { get; set; }
        string StereotypeEx { get; set; }
        string FQStereotype { get; }
        int PackageID { get; set; }
        int ParentID { get; set; }
        int PropertyType { get; set; }
        Collection Connectors { get; }
        Collection EmbeddedElements { get; }
        bool Update();
        void Refresh();
    }

    public interface IDualPackage
    {
        int PackageID { get; }
        string Name { get; set; }
        Collection Packages { get; }
        Collection Elements { get; }
        Collection Diagrams { get; }
        bool Update();
        void VersionControlCheckout(string Comment = "0");
        void VersionControlCheckin(string Comment = "0");
        void VersionControlPutLatest(string Comment = "0");
    }

    public interface IDualDiagram
    {
        int DiagramID { get; }
        string DiagramGUID { get; set; }
        int PackageID { get; set; }
        string Type { get; }
        string Name { get; set; }
        string MetaType { get; set; }
        string StyleEx { get; set; }
        Collection DiagramObjects { get; }
        bool Update();
    }

    public interface IDualConnector
    {
        int ConnectorID { get; }
        string Type { get; set; }
        string Stereotype { get; set; }
        string FQStereotype { get; }
        int ClientID { get; set; }
        int SupplierID { get; set; }
    }
}
