/*
 * Runs the model-side jobs against a fresh repository file and checks the rows they leave behind.
 * The jobs are hiding diagram links by connector stereotype; finding source elements and creating,
 * connecting and relinking their counterparts; and reading, removing and writing a diagram's
 * matrix. The tests also cover switching diagram objects to native drawing, sorting roads by
 * friction, and the names held in the resources and in the shipped step-through file. Most tests
 * build their own packages, elements and diagrams through TestModel. The native-drawing and road
 * tests go through the shared Functionality instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using EA;
using SelleTra.Functions.Functionallity;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// The jobs that work on the model: hiding foreign relationships, the transform's model logic,
    /// the matrix and the add-in's public helpers.
    /// </summary>
    public class ModelJobTests
    {
        [Fact]
        public void HideForeignRelationshipsOnAnInformationLayerDiagramHidesCommunicationAndComponentLinks()
        {
            using (var model = new TestModel())
            {
                var package = model.AddPackage("Information");
                var diagram = model.AddDiagram(package, "Data", "TORDEVIA Toolbox::TORDEVIA Information Layer");
                var a = model.AddElement(package, "A", "Class");
                var b = model.AddElement(package, "B", "Class");
                // Adds three connectors between the same two classes, each with its own qualified
                // stereotype. Each one gets a diagram link so that its visibility can be read
                // back.
                foreach (var stereotype in new[] { "TORDEVIA Toolbox::CAN", "TORDEVIA Toolbox::part of", "TORDEVIA Toolbox::defines" })
                {
                    DiagramLink link = diagram.DiagramLinks.AddNew("", "");
                    link.ConnectorID = model.Connect(a, b, "Association", stereotype).ConnectorID;
                    link.Update();
                }

                var foreign = new List<string> { "TORDEVIA Toolbox::CAN", "TORDEVIA Toolbox::Ethernet", "TORDEVIA Toolbox::part of", "TORDEVIA Toolbox::physical connector" };
                // The foreign list holds CAN and part of but not defines; Ethernet and physical
                // connector are listed but have no link here. The read-back keys on the stored
                // Stereotype, which comes back without the prefix.
                CoreModelLogic.HideDiagramForeignRelationships(foreign, diagram.DiagramID, "TORDEVIA Toolbox::", model.Repository);

                // Reloads the diagram by ID so that the hidden flags come from the stored links.
                var hidden = model.Repository.GetDiagramByID(diagram.DiagramID).DiagramLinks.Cast<DiagramLink>()
                    .ToDictionary(link => model.Repository.GetConnectorByID(link.ConnectorID).Stereotype, link => link.IsHidden);
                Assert.Equal(new Dictionary<string, bool> { ["CAN"] = true, ["part of"] = true, ["defines"] = false }, hidden);
            }
        }

        [Fact]
        public void TransformExtractsElementsCreatesAndConnectsThemAndUpdatesTheConnection()
        {
            using (var model = new TestModel())
            {
                // Level 1 holds the requirements viewpoint with R1 (stereotype Functional) and R2
                // (no stereotype). R3 is also Functional but lives under a separate top package
                // named for level 2.
                var level = model.AddPackage("L1 System");
                var requirements = model.AddPackage("Requirements Viewpoint", level);
                model.AddPackage("Function Viewpoint", level);
                var requirement = model.AddElement(requirements, "R1", "Requirement", "TORDEVIA::Functional");
                model.AddElement(requirements, "R2", "Requirement");
                model.AddElement(model.AddPackage("L2 Other"), "R3", "Requirement", "TORDEVIA::Functional");

                // The current-package strategy with level 1 and the Functional stereotype matches
                // only R1: R2 lacks the stereotype and R3 is in another package.
                var sources = CoreElementLogic.ExtractElementsUsingStrategy(model.Repository, 1, "Requirements Viewpoint", "Requirement", "Functional", CrawlStrategy.CurrentPackage, false);
                Assert.Equal(new[] { "R1" }, sources.Select(e => e.Name));
                // An empty stereotype together with the repository strategy counts every
                // Requirement, so all three are found.
                Assert.Equal(3, CoreElementLogic.ExtractElementsUsingStrategy(model.Repository, 1, "Requirements Viewpoint", "Requirement", "", CrawlStrategy.Repository, false).Count);
                // Outside a RAMI model the tree strategy climbs to the model root; a level without
                // a root model gives nothing, and no package to create a model package in.
                Assert.Equal(new[] { "R1" }, CoreElementLogic.ExtractElementsUsingStrategy(model.Repository, 1, "Requirements Viewpoint", "Requirement", "Functional", CrawlStrategy.CurrentRAMITreeStructure, false).Select(e => e.Name));
                // Level 3 has no matching package, so both strategies come back empty. The level-3
                // package lookup likewise gives FindOrCreateDiagram nothing to work on, and it
                // returns null.
                foreach (var strategy in new[] { CrawlStrategy.CurrentModel, CrawlStrategy.CurrentRAMITreeStructure })
                    Assert.Empty(CoreElementLogic.ExtractElementsUsingStrategy(model.Repository, 3, "Requirements Viewpoint", "Requirement", "", strategy, false));
                Assert.Null(CoreElementLogic.FindOrCreateDiagram(CoreElementLogic.FindOrCreatePackage(model.Repository, 3, "Function Viewpoint", "Functions", CrawlStrategy.CurrentPackage), "Logical", ""));

                // A second call with the same arguments returns the same package ID, so the
                // package the first call created is found again instead of being added twice.
                var package = CoreElementLogic.FindOrCreatePackage(model.Repository, 1, "Function Viewpoint", "Functions", CrawlStrategy.CurrentPackage);
                Assert.Equal(package.PackageID, CoreElementLogic.FindOrCreatePackage(model.Repository, 1, "Function Viewpoint", "Functions", CrawlStrategy.CurrentPackage).PackageID);
                // The diagram name joins the package name and the diagram type with a hyphen:
                // Functions and Logical give Functions-Logical.
                var diagram = CoreElementLogic.FindOrCreateDiagram(package, "Logical", "MDG=TORDEVIA");
                Assert.Equal("Functions-Logical", diagram.Name);
                Assert.Equal(new[] { diagram.DiagramID }, CoreElementLogic.ExtractDiagramsByType(model.Repository, "Logical", model.Repository.GetPackageByID(package.PackageID)).Select(d => d.DiagramID));
                // Creates F1 as an Activity in the Functions package and connects it to R1 with a
                // trace Dependency. Afterwards the diagram holds two objects.
                CoreElementLogic.CreateAndConnectElements(model.Repository, package, sources[0], new List<string> { "F1" }, "Activity", "", "Dependency", "trace", "", diagram);

                var connected = CoreElementLogic.FetchConnectedElementsByType(model.Repository, sources[0], "Activity");
                Assert.Equal(new[] { "F1" }, connected.Select(e => e.Name));
                Assert.Equal(package.PackageID, connected[0].PackageID);
                Assert.Equal(2, model.Repository.GetDiagramByID(diagram.DiagramID).DiagramObjects.Count);

                // With the final flag false, the call removes the trace between R1 and F1, leaving
                // R1 with no connected Activity. The next call leaves the flag at its default and
                // connects them again, giving exactly one.
                CoreElementLogic.UpdateElementConnection(model.Repository, sources[0], connected[0], "Dependency", "trace", "", false);
                Assert.Empty(CoreElementLogic.FetchConnectedElementsByType(model.Repository, requirement, "Activity"));
                CoreElementLogic.UpdateElementConnection(model.Repository, requirement, connected[0], "Dependency", "trace");
                Assert.Single(CoreElementLogic.FetchConnectedElementsByType(model.Repository, requirement, "Activity"));
            }
        }

        [Fact]
        public void MatrixTypeIsReadFromTrxTypesAndADiagramsMatrixIsFoundRemovedAndCreated()
        {
            using (var model = new TestModel())
            {
                // Prepares the LIKE operator for this repository's database before the reference
                // data and matrix queries run.
                DBLogic.SetSqlLikeOperatorAccordingToDb(model.Repository);
                var toolbox = new TestToolbox();
                DBLogic.UpdateReferenceData(model.Repository, toolbox.AddinShortName, toolbox.ReferenceDataPath, toolbox.Logger);
                // The shipped reference data yields five entries for this matrix type, the first
                // being the Business Layer row with Public access.
                var matrix = MatrixLogic.ExtractMatrixFromRepository(model.Repository, "TORDEVIA Layers");
                Assert.Equal(5, matrix.EntryList.Count);
                Assert.Contains("'TORDEVIA Layers', 'Business Layer', 'Public'", matrix.EntryList[0]);

                var diagram = model.AddDiagram(model.AddPackage("Layers"), "Matrix");
                // The matrix style flag and a matrixitem row in t_xref, whose Client is the
                // diagram GUID, make CheckForExistingMatrix return the matrix name.
                diagram.StyleEx = "MatrixActive=1;SwimlanesActive=0;";
                diagram.Update();
                model.Repository.Execute($"INSERT INTO t_xref (XrefID, Name, Type, Client) VALUES ('{{X1}}', 'TORDEVIA Layers', 'matrixitem', '{diagram.DiagramGUID}')");
                Assert.Equal("TORDEVIA Layers", MatrixLogic.CheckForExistingMatrix(model.Repository, diagram.DiagramGUID));

                // Removal clears the diagram's matrix rows, so the check then returns an empty
                // string. It also sets MatrixActive to 0 and leaves the other StyleEx keys as they
                // were.
                MatrixLogic.RemoveExistingMatrixFromDiagram(model.Repository, diagram.DiagramID, diagram.DiagramGUID);
                Assert.Equal("", MatrixLogic.CheckForExistingMatrix(model.Repository, diagram.DiagramGUID));
                Assert.Equal("MatrixActive=0;SwimlanesActive=0;", model.Repository.GetDiagramByID(diagram.DiagramID).StyleEx);

                // The note contains an apostrophe, doubled here for SQL. The assertions below
                // expect five items ordered by Partition, the first carrying that note intact in
                // Description, and MatrixActive set back to 1.
                model.Repository.Execute("UPDATE t_trxtypes SET Notes = 'The driver''s view' WHERE Description = 'Business Layer'");
                MatrixLogic.CreateMatrixInDiagram(model.Repository, diagram, "TORDEVIA Layers");
                var items = XDocument.Parse(model.Repository.SQLQuery($"SELECT Description FROM t_xref WHERE Client = '{diagram.DiagramGUID}' ORDER BY Partition")).Descendants("Description").ToList();
                Assert.Equal(5, items.Count);
                Assert.Equal("The driver's view", items[0].Value);
                Assert.Equal("MatrixActive=1;SwimlanesActive=0;", model.Repository.GetDiagramByID(diagram.DiagramID).StyleEx);
            }
        }

        [Fact]
        public void ChangeToNativeDrawingSetsHideIconOnEveryObjectOfTheDiagram()
        {
            using (var model = new TestModel())
            {
                var package = model.AddPackage("P");
                var diagram = model.AddDiagram(package, "D");
                // Adds one object with an empty style and one whose style already has HideIcon=0
                // after another key.
                foreach (var style in new[] { "", "DUID=1A;HideIcon=0;" })
                {
                    DiagramObject diagramObject = diagram.DiagramObjects.AddNew("", "");
                    diagramObject.ElementID = model.AddElement(package, "E", "Class").ElementID;
                    diagramObject.Style = style;
                    diagramObject.Update();
                }

                // changeToNativeDrawing works on the shared instance's current diagram, so that
                // field must be set first.
                Functionality.Instance.curdiagram = diagram;
                Functionality.Instance.changeToNativeDrawing();

                // An empty style gains HideIcon=1. An existing HideIcon=0 becomes 1 in place, and
                // the DUID key before it is kept.
                var styles = model.Repository.GetDiagramByID(diagram.DiagramID).DiagramObjects.Cast<DiagramObject>().Select(o => o.Style);
                Assert.Equal(new[] { "HideIcon=1;", "DUID=1A;HideIcon=1;" }, styles);
            }
        }

        /// <summary>
        /// Each road has a friction limit. Above it comes the dry or snow name, at or below it the
        /// wet or ice name: 0.8 for asphalt, 0.6 for gravel and 0.1 for snow and ice. An unlisted
        /// road gives Road.
        /// </summary>
        [Theory]
        [InlineData(0.81, "RoadAsphalt", "RoadAsphaltDry")]
        [InlineData(0.8, "RoadAsphalt", "RoadAsphaltWet")]
        [InlineData(0.61, "RoadGravel", "RoadGravelDry")]
        [InlineData(0.6, "RoadGravel", "RoadGravelWet")]
        [InlineData(0.11, "RoadSnowIce", "RoadSnow")]
        [InlineData(0.1, "RoadSnowIce", "RoadIce")]
        [InlineData(0.9, "Sand", "Road")]
        public void RoadTypeFollowsTheFrictionLimitOfEachRoad(double friction, string road, string expected)
        {
            Assert.Equal(expected, Functionality.Instance.checkRoadType(friction, road));
        }

        [Fact]
        public void ResourcesLoadAndTheShippedStepThroughNamesTheCommandsAndTheLayerChapters()
        {
            // Reads the resources by their full manifest name from the assembly that holds
            // Functionality.
            var assembly = typeof(Functionality).Assembly;
            var resources = new ResourceManager("SelleTra.Properties.Resources", assembly);
            Assert.Equal("-&TORDEVIA-Toolbox", resources.GetString("MenuHeader"));
            Assert.NotNull(resources.GetObject("TORDEVIAIcon") as System.Drawing.Bitmap);

            // The shipped step-through file must list exactly the four command captions in this
            // order. It must also hold the five layer chapter captions twice: as the descriptions
            // of each region's child elements and as the names of the description elements.
            var config = XDocument.Load(new TestToolbox().Shipped("TORDEVIAStepThrough.xml"));
            var captions = new[] { "MenuHideForeignRelationships", "MenuShowStepThrough", "MenuAddinSettings", "MenuAbout" }.Select(resources.GetString);
            Assert.Equal(captions, config.Descendants("menuitem").Select(m => (string)m.Attribute("command")));
            var chapters = new[] { "Business", "Function", "Information", "Communication", "Component" }.Select(layer => resources.GetString("StepThrough_GenDiag" + layer + "Layer")).ToList();
            Assert.Equal(chapters, config.Descendants("region").Elements().Select(b => (string)b.Attribute("description")));
            Assert.Equal(chapters, config.Descendants("description").Select(d => (string)d.Attribute("name")));
        }
    }
}
