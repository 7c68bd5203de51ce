/*
 * Gives each test its own repository file in the temp folder, with helpers that add packages,
 * elements, diagrams and connectors and save each with Update before returning it; Dispose closes
 * and deletes the file. TestToolbox supplies the add-in side the core reads: assembly info,
 * shipped file paths, logger and stability. It can also rewrite the config's appSettings around an
 * action. Tests run one at a time, which keeps config rewrites and the shared Functionality
 * instance from overlapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EA;
using SelleTra.Functions.Functionallity;
using Toolbox.Core;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Toolbox.Tests
{
    /// <summary>
    /// A model file of its own, opened through the EA stand-in, with helpers that add rows through
    /// the stand-in's objects.
    /// </summary>
    internal sealed class TestModel : IDisposable
    {
        /// <summary>
        /// A new GUID in the name keeps each instance's file apart from every other.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eap");

        public TestModel()
        {
            Repository.OpenFile(_path);
        }

        public Repository Repository { get; } = new Repository();

        public Package AddPackage(string name, Package parent = null)
        {
            // Without a parent, the package is added to the repository's Models collection as a
            // root package.
            Package package = (parent?.Packages ?? Repository.Models).AddNew(name, "Package");
            package.Update();
            return package;
        }

        public Element AddElement(Package package, string name, string type, string stereotype = "")
        {
            Element element = package.Elements.AddNew(name, type);
            element.StereotypeEx = stereotype;
            element.Update();
            return element;
        }

        public Diagram AddDiagram(Package package, string name, string metaType = "")
        {
            // Every diagram is created as Logical; the metaType argument only sets MetaType.
            Diagram diagram = package.Diagrams.AddNew(name, "Logical");
            diagram.MetaType = metaType;
            diagram.Update();
            return diagram;
        }

        public Connector Connect(Element client, Element supplier, string type, string stereotype = "")
        {
            // The connector is added to the client's collection and given its supplier before
            // Update, so the stored row has both ends.
            Connector connector = client.Connectors.AddNew("", type);
            connector.Stereotype = stereotype;
            connector.SupplierID = supplier.ElementID;
            connector.Update();
            return connector;
        }

        public void Dispose()
        {
            // Closes the file first so it is no longer in use when deleted.
            Repository.CloseFile();
            File.Delete(_path);
        }
    }

    /// <summary>
    /// The add-in's side as the core sees it: SelleTra's assembly, its shipped data files and its
    /// config file, with an AddinBase of its own.
    /// </summary>
    internal sealed class TestToolbox : IToolboxInfo
    {
        public TestToolbox(AssemblyInfo info = null)
        {
            // Without an explicit AssemblyInfo, the assembly holding Functionality is used, so
            // Shipped paths point next to it.
            Info = info ?? new AssemblyInfo(typeof(Functionality).Assembly);
            Core = new AddinBase(this);
        }

        public AddinBase Core { get; }
        public AssemblyInfo Info { get; set; }
        public IToolboxAddin AddIn => Core;
        public IStepThroughDockableHost DockableHost => null;
        public Logger Logger { get; set; } = new Logger();
        public StabilityTypes Stability { get; set; } = StabilityTypes.Alpha;
        public string MdgTechnologyPath => Shipped("TORDEVIA-Toolbox.xml");
        public string ReferenceDataPath => Shipped("Reference-Data.xml");
        public string AddinShortName => "TORDEVIA";

        public string Shipped(string fileName) => Path.Combine(Info.AssemblyDirectory, fileName);

        /// <summary>
        /// Runs the action with the given appSettings written into the add-in's config file, and
        /// puts the shipped file back afterwards.
        /// </summary>
        public void WithSettings(Dictionary<string, string> settings, Action action)
        {
            // The config path is the assembly path with .config appended. Its shipped text is kept
            // so that the finally block restores it exactly, even when the action throws.
            var configPath = Info.AssemblyPath + ".config";
            var shipped = File.ReadAllText(configPath);
            try
            {
                var config = XDocument.Parse(shipped);
                foreach (var setting in settings)
                {
                    var appSettings = config.Root.Element("appSettings");
                    // Any existing entry with the same key is removed before the new one is
                    // appended, so each key appears once.
                    appSettings.Elements("add").Where(e => (string)e.Attribute("key") == setting.Key).Remove();
                    appSettings.Add(new XElement("add", new XAttribute("key", setting.Key), new XAttribute("value", setting.Value)));
                }
                config.Save(configPath);
                action();
            }
            finally
            {
                File.WriteAllText(configPath, shipped);
            }
        }
    }
}
