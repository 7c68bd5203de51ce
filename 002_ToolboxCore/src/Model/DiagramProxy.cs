/*
 * Wraps an Enterprise Architect diagram so that its id, guid, package, parent, name and type can
 * be used without loading the full Diagram object. One constructor takes all of these values as
 * given. The other two take an id or a guid and fill in the rest by running a SQL query on
 * t_diagram and reading the XML rows it returns. Reads of these cached values never touch the
 * repository. Every other member forwards to the Diagram property, which loads the diagram by
 * guid, or by id when there is no guid, on first use and then keeps it.
 */
using EA;
using System.Linq;
using System.Xml.Linq;

namespace Toolbox.Core.Model
{
    /// <summary>
    /// proxy to expose a subset of the EA.Diagram object, useful when
    /// only the ID (and type) is known.
    /// </summary>
    public class DiagramProxy : IDualDiagram
    {
        /// <summary>
        /// Used both for the lazy diagram lookup and for the SQL query in FetchBasicDiagramInfo, so
        /// every member that reaches the Diagram property depends on it being set.
        /// </summary>
        private readonly Repository _repository;
        /// <summary>
        /// Stays null until the Diagram property first loads the diagram; after that the same
        /// object is reused for every forwarded call.
        /// </summary>
        private Diagram _diagram;
        /// <summary>
        /// Cached identity values. DiagramID, DiagramGUID and Type read these fields directly. When
        /// they were filled by a query that found no row, they keep their defaults (0 or null).
        /// </summary>
        private int _id;
        private int _packageId;
        private int _parentId;
        private string _guid;
        private string _name;
        private string _type;

        /// <summary>
        /// accessor for the underlying Diagram.
        /// backing field retrieved on demand
        /// </summary>
        public Diagram Diagram => _diagram ?? (_diagram = string.IsNullOrEmpty(_guid)
                ? _repository.GetDiagramByID(_id)
                : _repository.GetDiagramByGuid(_guid));

        /// <summary>
        /// constructor to populate proxy from other source (e.g. repository query)
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param>
        /// <param name="packageId"></param>
        /// <param name="parentId"></param>
        /// <param name="guid"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public DiagramProxy(Repository repository, int id, int packageId, int parentId, string guid, string name, string type)
        {
            // No query runs here. The values are stored exactly as passed and are not checked
            // against the repository.
            _repository = repository;
            _id = id;
            _packageId = packageId;
            _parentId = parentId;
            _guid = guid;
            _name = name;
            _type = type;
        }

        /// <summary>
        /// _guid is still null at this point, so FetchBasicDiagramInfo looks the row up by
        /// Diagram_ID and fills in the guid, name, type, package and parent from it.
        /// </summary>
        public DiagramProxy(Repository repository, int id)
        {
            _repository = repository;
            _id = id;
            FetchBasicDiagramInfo();
        }

        /// <summary>
        /// _guid is set before the fetch, so the lookup goes by ea_guid and the query result
        /// supplies _id instead.
        /// </summary>
        public DiagramProxy(Repository repository, string guid)
        {
            _repository = repository;
            _guid = guid;
            FetchBasicDiagramInfo();
        }

        /// <summary>
        /// this populates core values (e.g. Type) for objects which don't
        /// do so natively (e.g. from querying repository by GUID)
        /// </summary>
        private void FetchBasicDiagramInfo()
        {
            string idName;
            string idValue;
            // The guid is preferred as the key whenever one is present. Otherwise the numeric id
            // is used, and it goes into the SQL unquoted.
            if (string.IsNullOrEmpty(_guid))
            {
                idName = "Diagram_ID";
                idValue = _id.ToString();
            }
            else
            {
                idName = "ea_guid";
                // Each single quote is doubled so that the guid stays one SQL string literal; for
                // example a'b becomes 'a''b'.
                idValue = $"'{_guid.Replace("'", "''")}'";
            }

            // SQLQuery returns the result set as XML text, and each result row appears as a Row
            // element somewhere below the root.
            var diagramXml = XDocument.Parse(_repository
                .SQLQuery($"Select * from t_diagram where {idName} = {idValue}"));

            var results = from row in diagramXml.Root.Descendants("Row")
                select new
                {
                    // Each column is read through Element(...).Value. If a row lacks one of these
                    // elements, Element returns null and reading Value throws a
                    // NullReferenceException.
                    Id = row.Element("Diagram_ID").Value,
                    Guid = row.Element("ea_guid").Value,
                    Name = row.Element("Name").Value,
                    Type = row.Element("Diagram_Type").Value,
                    ParentId = row.Element("ParentID").Value,
                    PackageId = row.Element("Package_ID").Value,
                };
            // With a unique key there should be at most one row. If several rows come back, the
            // last one's values win. If none come back, every field keeps its current value.
            foreach (var row in results)
            {
                // Only the key that was not used for the lookup is filled from the row, so the key
                // the caller gave is never overwritten.
                if (string.IsNullOrEmpty(_guid))
                {
                    _guid = row.Guid;
                }
                else
                {
                    // If the text does not parse, TryParse sets _id to 0. The same holds for the
                    // package and parent ids below.
                    int.TryParse(row.Id, out _id);
                }
                int.TryParse(row.PackageId, out _packageId);
                int.TryParse(row.ParentId, out _parentId);
                _name = row.Name;
                _type = row.Type;
            }
        }


        #region IDualDiagram 

        /// <summary>
        /// Like every forwarded member, this loads the diagram on first use. Changes made through
        /// the setters are passed to the live Diagram object, and this is the call that hands them
        /// to Diagram.Update.
        /// </summary>
        public bool Update()
        {
            return Diagram.Update();
        }
        public string GetLastError()
        {
            return Diagram.GetLastError();
        }
        public void ReorderMessages()
        {
            Diagram.ReorderMessages();
        }
        public void ShowAsElementList(bool ShowAsList, bool Persist)
        {
            Diagram.ShowAsElementList(ShowAsList, Persist);
        }
        public bool ApplyUserLock()
        {
            return Diagram.ApplyUserLock();
        }
        public bool ReleaseUserLock()
        {
            return Diagram.ReleaseUserLock();
        }
        public bool ApplyGroupLock(string aGroupName)
        {
            return Diagram.ApplyGroupLock(aGroupName);
        }
        public bool SaveAsPDF(string sFilename)
        {
            return Diagram.SaveAsPDF(sFilename);
        }
        public void WriteStyle(string Style, string Value)
        {
            Diagram.WriteStyle(Style, Value);
        }
        public string ReadStyle(string Style)
        {
            return Diagram.ReadStyle(Style);
        }
        public DiagramObject GetDiagramObjectByID(int nID, string sDUID)
        {
            return Diagram.GetDiagramObjectByID(nID, sDUID);
        }
        public bool SaveImagePage(int x, int y, int sizeX, int sizeY, string FileName, int Flags)
        {
            return Diagram.SaveImagePage(x, y, sizeX, sizeY, FileName, Flags);
        }
        /// <summary>
        /// Read from the cached field, so this never triggers a repository load.
        /// </summary>
        public int DiagramID => _id;
        /// <summary>
        /// The setter updates the cached field and also assigns to the live diagram, which loads
        /// the diagram if it was not loaded yet. ParentID and Name below behave the same way.
        /// </summary>
        public int PackageID
        {
            get => _packageId;
            set
            {
                _packageId = value;
                Diagram.PackageID = value;
            }
        }
        public int ParentID
        {
            get => _parentId;
            set
            {
                _parentId = value;
                Diagram.ParentID = value;
            }
        }
        /// <summary>
        /// Read-only and cached. It comes from the constructor argument or the Diagram_Type column.
        /// </summary>
        public string Type => _type;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                Diagram.Name = value;
            }
        }
        /// <summary>
        /// From here on, most properties keep no cached copy; each read and write goes straight to
        /// the loaded Diagram object.
        /// </summary>
        public string Version
        {
            get => Diagram.Version;
            set => Diagram.Version = value;
        }
        public string Author
        {
            get => Diagram.Author;
            set => Diagram.Author = value;
        }
        public int ShowDetails
        {
            get => Diagram.ShowDetails;
            set => Diagram.ShowDetails = value;
        }
        public string Notes
        {
            get => Diagram.Notes;
            set => Diagram.Notes = value;
        }
        public string Stereotype
        {
            get => Diagram.Stereotype;
            set => Diagram.Stereotype = value;
        }
        public bool ShowPublic
        {
            get => Diagram.ShowPublic;
            set => Diagram.ShowPublic = value;
        }
        public bool ShowPrivate
        {
            get => Diagram.ShowPrivate;
            set => Diagram.ShowPrivate = value;
        }
        public bool ShowProtected
        {
            get => Diagram.ShowProtected;
            set => Diagram.ShowProtected = value;
        }
        public string Orientation
        {
            get => Diagram.Orientation;
            set => Diagram.Orientation = value;
        }
        public int cx
        {
            get => Diagram.cx;
            set => Diagram.cx = value;
        }
        public int cy
        {
            get => Diagram.cy;
            set => Diagram.cy = value;
        }
        public int Scale
        {
            get => Diagram.Scale;
            set => Diagram.Scale = value;
        }
        public System.DateTime CreatedDate
        {
            get => Diagram.CreatedDate;
            set => Diagram.CreatedDate = value;
        }
        public System.DateTime ModifiedDate
        {
            get => Diagram.ModifiedDate;
            set => Diagram.ModifiedDate = value;
        }
        public bool HighlightImports
        {
            get => Diagram.HighlightImports;
            set => Diagram.HighlightImports = value;
        }
        public bool ShowPackageContents
        {
            get => Diagram.ShowPackageContents;
            set => Diagram.ShowPackageContents = value;
        }
        public string ExtendedStyle
        {
            get => Diagram.ExtendedStyle;
            set => Diagram.ExtendedStyle = value;
        }
        public bool IsLocked
        {
            get => Diagram.IsLocked;
            set => Diagram.IsLocked = value;
        }
        public string DiagramGUID
        {
            get => _guid;
            set
            {
                // The diagram is fetched by its old GUID before the field changes.
                Diagram.DiagramGUID = value;
                _guid = value;
            }
        }
        public string Swimlanes
        {
            get => Diagram.Swimlanes;
            set => Diagram.Swimlanes = value;
        }
        /// <summary>
        /// The collections come from the live diagram, so reading them loads the diagram.
        /// </summary>
        public Collection DiagramObjects => Diagram.DiagramObjects;
        public Collection DiagramLinks => Diagram.DiagramLinks;
        public string StyleEx
        {
            get => Diagram.StyleEx;
            set { Diagram.StyleEx = value; }
        }
        public Collection SelectedObjects => Diagram.SelectedObjects;
        public ObjectType ObjectType => Diagram.ObjectType;
        public string StereotypeEx
        {
            get => Diagram.StereotypeEx;
            set { Diagram.StereotypeEx = value; }
        }
        public Connector SelectedConnector
        {
            get => Diagram.SelectedConnector;
            set { Diagram.SelectedConnector = value; }
        }
        public string MetaType
        {
            get => Diagram.MetaType;
        }
        public SwimlaneDef SwimlaneDef => Diagram.SwimlaneDef;  // getter only
        public int PageHeight => Diagram.PageHeight;
        public int PageWidth => Diagram.PageWidth;
        public bool VirtualizeConnector(int connId, int action, int x, int y)
        {
            return Diagram.VirtualizeConnector(connId, action, x, y);
        }
        public int VirtualizedEnd(int connId)
        {
            return Diagram.VirtualizedEnd(connId);
        }

        public bool FindElementInDiagram(int NewVal)
        {
            return Diagram.FindElementInDiagram(NewVal);
        }

        /// <summary>
        /// This explicit interface implementation adds a setter. Callers holding an IDualDiagram
        /// can assign MetaType, while callers holding a DiagramProxy see only the getter above.
        /// </summary>
        string IDualDiagram.MetaType
        {
            get => this.Diagram.MetaType;
            set => this.Diagram.MetaType = value;
        }

        public string FilterElements
        {
            get => Diagram.FilterElements;
            set => Diagram.FilterElements = value;
        }

        #endregion IDualDiagram
    }
}
