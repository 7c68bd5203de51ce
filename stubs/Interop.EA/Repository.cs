// Stand-in for Enterprise Architect's automation interface (EA.Repository, EA.App, EA.Project): a plain
// replacement that keeps the model in one SQLite file, so the add-in's SQL and its object calls see the same data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Mono.Data.Sqlite;

namespace EA
{
    public class Repository
    {
        private const string Schema =
            "CREATE TABLE IF NOT EXISTS t_package (Package_ID INTEGER PRIMARY KEY, Name TEXT, Parent_ID INTEGER DEFAULT 0, ea_guid TEXT, Stereotype TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_object (Object_ID INTEGER PRIMARY KEY, Object_Type TEXT, Name TEXT, Stereotype TEXT, Package_ID INTEGER DEFAULT 0, ParentID INTEGER DEFAULT 0, PDATA1 TEXT, ea_guid TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_diagram (Diagram_ID INTEGER PRIMARY KEY, Package_ID INTEGER DEFAULT 0, ParentID INTEGER DEFAULT 0, Diagram_Type TEXT, Name TEXT, StyleEx TEXT, MetaType TEXT, ea_guid TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_diagramobjects (Instance_ID INTEGER PRIMARY KEY, Diagram_ID INTEGER, Object_ID INTEGER, RectTop INTEGER DEFAULT 0, RectLeft INTEGER DEFAULT 0, RectRight INTEGER DEFAULT 0, RectBottom INTEGER DEFAULT 0, ObjectStyle TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_connector (Connector_ID INTEGER PRIMARY KEY, Connector_Type TEXT, Stereotype TEXT, Start_Object_ID INTEGER, End_Object_ID INTEGER, ea_guid TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_diagramlinks (Instance_ID INTEGER PRIMARY KEY, Diagram_ID INTEGER, ConnectorID INTEGER, Hidden INTEGER DEFAULT 0);" +
            "CREATE TABLE IF NOT EXISTS t_xref (XrefID TEXT, Name TEXT, Type TEXT, Visibility TEXT, Namespace TEXT, Requirement TEXT, \"Constraint\" TEXT, Behavior TEXT, Partition TEXT, Description TEXT, Client TEXT, Supplier TEXT, Link TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_trxtypes (TRX_ID INTEGER, Description TEXT, NumericWeight NUMERIC, Notes TEXT, TRX TEXT, Style TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_template (TemplateID TEXT, TemplateType TEXT, TemplateName TEXT, Notes TEXT, Style TEXT, Template TEXT);" +
            "CREATE TABLE IF NOT EXISTS t_project (ProjectGUID TEXT);";

        private SqliteConnection _connection;
        private string _lastError = "";
        private Diagram _currentDiagram;
        private object _treeSelection;
        private readonly Dictionary<string, object> _windows = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _tabs = new Dictionary<string, object>();
        private readonly Dictionary<string, string> _technologies = new Dictionary<string, string>();
        private readonly HashSet<string> _activeTechnologies = new HashSet<string>();

        public Repository()
        {
            App = new App { Repository = this };
        }

        public App App { get; }
        public bool BatchAppend { get; set; }
        /// <summary>
        /// A fixed build number in this stub, unlike EA, which reports the build of the installed
        /// library.
        /// </summary>
        public int LibraryVersion { get; set; } = 1628;
        public string ProjectGUID { get; private set; }

        /// <summary>Opens the model file, creating it and its tables when absent.</summary>
        public bool OpenFile(string filePath)
        {
            CloseFile();
            _connection = new SqliteConnection("Data Source=" + filePath);
            _connection.Open();
            Run(Schema);
            ProjectGUID = Select("SELECT ProjectGUID FROM t_project").Select(r => Convert.ToString(r["ProjectGUID"])).FirstOrDefault();
            if (string.IsNullOrEmpty(ProjectGUID))
            {
                ProjectGUID = NewGuid();
                Run("INSERT INTO t_project (ProjectGUID) VALUES (@p0)", ProjectGUID);
            }
            return true;
        }

        public void CloseFile()
        {
            _connection?.Close();
            _connection = null;
            _currentDiagram = null;
            _treeSelection = null;
        }

        /// <summary>
        /// Only closes the model file here, unlike EA, where Exit also shuts the application down.
        /// </summary>
        public void Exit()
        {
            CloseFile();
        }

        /// <summary>Runs a query; every record becomes a Row element whose children are named as the query names its columns.</summary>
        public string SQLQuery(string sql)
        {
            var data = new XElement("Data");
            try
            {
                foreach (var row in Select(sql))
                {
                    data.Add(new XElement("Row", row.Select(c => new XElement(XmlConvert.EncodeLocalName(c.Key), Text(c.Value)))));
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                data.RemoveAll();
            }
            return new XElement("EADATA", new XElement("Dataset_0", data)).ToString();
        }

        public void Execute(string sql)
        {
            Run(sql);
        }

        public string GetLastError()
        {
            return _lastError;
        }

        internal static string NewGuid()
        {
            return "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        internal static string Text(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private SqliteCommand Command(string sql, object[] args)
        {
            if (_connection == null) throw new InvalidOperationException("No model file is open");
            var command = new SqliteCommand(sql, _connection);
            for (var i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        internal List<Dictionary<string, object>> Select(string sql, params object[] args)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var command = Command(sql, args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader.GetValue(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal void Run(string sql, params object[] args)
        {
            using (var command = Command(sql, args))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Runs an insert and gives the new row's id.</summary>
        internal int Insert(string sql, params object[] args)
        {
            Run(sql, args);
            return Convert.ToInt32(Select("SELECT last_insert_rowid() AS Id")[0]["Id"]);
        }

        internal List<T> Load<T>(Func<T> create, string where, params object[] args) where T : RowObject
        {
            var sample = create();
            return Select($"SELECT * FROM {sample.Table} WHERE {where} ORDER BY {sample.Key}", args)
                .Select(row => { var item = create(); item.Fill(row); return item; }).ToList();
        }

        private T First<T>(Func<T> create, string where, object arg) where T : RowObject
        {
            return _connection == null ? null : Load(create, where, arg).FirstOrDefault();
        }

        // ----------- model access

        public Collection Models => new Collection(() => Load(() => new Package(this), "Parent_ID = 0"),
            (name, type) => new Package(this) { Name = name });

        public Element GetElementByID(int elementId) => First(() => new Element(this), "Object_ID = @p0", elementId);
        public Element GetElementByGuid(string guid) => First(() => new Element(this), "ea_guid = @p0", guid);
        public Package GetPackageByID(int packageId) => First(() => new Package(this), "Package_ID = @p0", packageId);
        public Package GetPackageByGuid(string guid) => First(() => new Package(this), "ea_guid = @p0", guid);
        public Diagram GetDiagramByID(int diagramId) => First(() => new Diagram(this), "Diagram_ID = @p0", diagramId);
        public Diagram GetDiagramByGuid(string guid) => First(() => new Diagram(this), "ea_guid = @p0", guid);
        public Connector GetConnectorByID(int connectorId) => First(() => new Connector(this), "Connector_ID = @p0", connectorId);

        // ----------- user interface state

        public void OpenDiagram(int diagramId)
        {
            _currentDiagram = GetDiagramByID(diagramId);
        }

        public void CloseDiagram(int diagramId)
        {
            if (_currentDiagram?.DiagramID == diagramId) _currentDiagram = null;
        }

        public Diagram GetCurrentDiagram()
        {
            return _currentDiagram == null ? null : GetDiagramByID(_currentDiagram.DiagramID);
        }

        /// <summary>
        /// Does nothing in this stub, unlike EA, which saves the open diagram; here each object's
        /// Update() has already written its row.
        /// </summary>
        public void SaveDiagram(int diagramId)
        {
        }

        /// <summary>
        /// Does nothing in this stub, unlike EA, which reloads the diagram in its view.
        /// </summary>
        public void ReloadDiagram(int diagramId)
        {
        }

        public void ShowInProjectView(object item)
        {
            _treeSelection = item;
        }

        public Package GetTreeSelectedPackage() => _treeSelection as Package;

        public dynamic GetTreeSelectedObject() => _treeSelection;

        public ObjectType GetTreeSelectedItem(out object item)
        {
            item = _treeSelection;
            return (_treeSelection as RowObject)?.ObjectType ?? ObjectType.otNone;
        }

        /// <summary>Creates the control class that classId names: a loaded type whose ProgId is classId, or whose full name and assembly version joined by a dot are.</summary>
        private static object CreateControl(string classId)
        {
            // Searches only the assemblies already loaded in this process, unlike EA, which
            // creates the control from its COM registration.
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
            }).FirstOrDefault(t =>
                t.GetCustomAttributesData().Any(a => a.AttributeType.Name == "ProgIdAttribute" && Equals(a.ConstructorArguments[0].Value, classId))
                || t.FullName + "." + t.Assembly.GetName().Version == classId);
            try
            {
                return type == null ? null : Activator.CreateInstance(type);
            }
            catch (TargetInvocationException)
            {
                // as EA does, a control that fails to start is not added
                return null;
            }
        }

        public object AddWindow(string title, string classId)
        {
            var control = CreateControl(classId);
            if (control != null) _windows[title] = control;
            return control;
        }

        public object AddTab(string title, string classId)
        {
            var control = CreateControl(classId);
            if (control != null) _tabs[title] = control;
            return control;
        }

        /// <summary>
        /// Only reports whether a window with that title was added, unlike EA, which also shows
        /// that window.
        /// </summary>
        public bool ShowAddinWindow(string title) => _windows.ContainsKey(title);

        /// <summary>
        /// Gives 1 for any added tab and never 2, unlike EA, which gives 2 for a tab that is open
        /// and active.
        /// </summary>
        public int IsTabOpen(string title) => _tabs.ContainsKey(title) ? 1 : 0;

        public bool ActivateTab(string title) => _tabs.ContainsKey(title);

        // ----------- technologies

        /// <summary>Keeps the technology document under the name in its Documentation element.</summary>
        public bool ImportTechnology(string technology)
        {
            var name = XDocument.Parse(technology).Root?.Element("Documentation")?.Attribute("name")?.Value;
            if (string.IsNullOrEmpty(name)) return false;
            _technologies[name] = technology;
            return true;
        }

        public bool IsTechnologyLoaded(string technologyId) => _technologies.ContainsKey(technologyId);

        public bool IsTechnologyEnabled(string technologyId) => _activeTechnologies.Contains(technologyId);

        public bool ActivateTechnology(string technologyId)
        {
            if (!_technologies.ContainsKey(technologyId)) return false;
            _activeTechnologies.Add(technologyId);
            return true;
        }

        public bool DeleteTechnology(string technologyId)
        {
            _activeTechnologies.Remove(technologyId);
            return _technologies.Remove(technologyId);
        }

        public Project GetProjectInterface() => new Project();
    }

    public class App
    {
        public Repository Repository { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>EA's project interface: layout and reference data import are the host's own work and do nothing here.</summary>
    public class Project
    {
        public bool LayoutDiagramEx(string diagramGuid, int layoutStyle, int iterations, int layerSpacing, int columnSpacing, bool saveToDiagram) => true;

        public bool ImportReferenceData(string fileName, string dataSets) => true;
    }

    public class EventProperties
    {
        public int Count { get; set; }
    }

    public enum ConstLayoutStyles
    {
        lsDiagramDefault = 0
    }

    public enum EnumRelationSetType
    {
        rsGeneralizeStart,
        rsGeneralizeEnd,
        rsRealizeStart,
        rsRealizeEnd,
        rsDependStart,
        rsDependEnd,
        rsParents
    }
}
