/*
 * Checks the rules beneath the jobs without running a whole workflow. These are the parsing of
 * transform parameter strings, the add and remove transaction bookkeeping and how list focus
 * drives it, and the package cache's parent chains. They also include writing a diagram proxy
 * back, falling back to setting defaults, and reading the technology name from an MDG file. Tests
 * that touch a model open their own repository file.
 */
using System;
using System.IO;
using Toolbox.Core.Helpers;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// The rules and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TransformParamsParseBothLayoutsAndLeaveShortOrMalformedInputUninitialized()
        {
            // Eight semicolon-separated fields. The first code, l2rf, gives level 2 and maps r and
            // f to the Requirements and Function viewpoints; the last field names the wizard.
            var viewpoints = new TransformBaseParams("l2rf;Requirement,Functional;Activity;Functions;Logical;MDG=X;Dependency,trace,invert;FAS");
            Assert.True(viewpoints.Initialized);
            Assert.Equal(2, viewpoints.Level);
            Assert.Equal("Requirements Viewpoint", viewpoints.SrcViewpoint);
            Assert.Equal("Function Viewpoint", viewpoints.DestViewpoint);
            // A type field with no comma leaves its stereotype null.
            Assert.Equal(("Requirement", "Functional", "Activity", (string)null), (viewpoints.SrcType, viewpoints.SrcStereotype, viewpoints.DestType, viewpoints.DestStereotype));
            Assert.Equal(("Dependency", "trace", "invert"), (viewpoints.ConnectorType, viewpoints.ConnectorStereotype, viewpoints.ConnectorDirection));
            Assert.Equal(TransformationWizards.FAS, viewpoints.TransformWizard);

            // With the second argument true, the code letters name layers instead of viewpoints,
            // so i and c give the Information and Communication Layer. An empty field still
            // parses, and an unknown wizard name falls back to None.
            var layers = new TransformBaseParams("l3ic;Class;Class,Bus;M;Logical;;Association;Unknown", true);
            Assert.True(layers.Initialized);
            Assert.Equal(("Information Layer", "Communication Layer"), (layers.SrcViewpoint, layers.DestViewpoint));
            Assert.Equal("Bus", layers.DestStereotype);
            Assert.Equal(TransformationWizards.None, layers.TransformWizard);

            // Each of these stays uninitialized: seven fields are too few, a code starting with x
            // is refused, and the code rf is refused in layer mode.
            Assert.False(new TransformBaseParams("l2rf;A;B;C;D;E;F").Initialized);
            Assert.False(new TransformBaseParams("x2rf;A;B;C;D;E;F;G").Initialized);
            Assert.False(new TransformBaseParams("l2rf;A;B;C;D;E;F;G", true).Initialized);
        }

        [Fact]
        public void TransactionsAddCancelOnOppositeTypeAndCancelAgainstTheCounterpartInTheOtherList()
        {
            var source = new TransformListItem();
            var destination = new TransformListItem();
            var transactions = new Transactions();
            var raised = 0;
            transactions.PropertyChanged += (sender, args) => raised++;

            // A null source is refused. The first add is recorded and raises PropertyChanged,
            // while a repeated add returns false and raises nothing. The opposite type cancels the
            // pending add, returns false and raises again, so there are two notifications in all.
            Assert.False(transactions.ProcessTransaction(null, TransactionTypes.AddConnection, destination));
            Assert.True(transactions.ProcessTransaction(source, TransactionTypes.AddConnection, destination));
            Assert.False(transactions.ProcessTransaction(source, TransactionTypes.AddConnection, destination));
            Assert.True(transactions.HasTransactions(source));
            Assert.False(transactions.ProcessTransaction(source, TransactionTypes.RemoveConnection, destination));
            Assert.False(transactions.HasTransactions(source));
            Assert.Equal(2, raised);

            // A pending remove for the reverse pair in the other list makes this add cancel
            // against it. Both sides end with no transactions, and the call returns false.
            var counter = new Transactions();
            counter.ProcessTransaction(destination, TransactionTypes.RemoveConnection, source);
            Assert.False(transactions.ProcessTransaction(source, TransactionTypes.AddConnection, destination, counter));
            Assert.False(transactions.HasTransactions(source));
            Assert.False(counter.HasTransactions(destination));
        }

        [Fact]
        public void FocusSelectsTheCurrentItemAndInEditModeTogglesItsConnectionAsATransaction()
        {
            using (var model = new TestModel())
            {
                var package = model.AddPackage("P");
                // The two lists refer to each other through ConnectedList, which is how focus and
                // edit mode reach the other side.
                var sources = new TransformList();
                var destinations = new TransformList { ConnectedList = sources };
                sources.ConnectedList = destinations;
                var source = new TransformListItem { Element = model.AddElement(package, "S", "Requirement") };
                var destination = new TransformListItem { Element = model.AddElement(package, "D", "Activity") };
                sources.Add(source);
                destinations.Add(destination);

                // Outside edit mode, focus only makes the item current, and the other list's item
                // stays outside the active collection.
                source.IsFocused = true;
                Assert.Same(source, sources.CurrentItem);
                Assert.False(destination.IsPartOfActiveCollection);

                // In edit mode, focusing a destination links it to the source current in the other
                // list and records a transaction on the source list. It then clears its own focus
                // and the list's current item.
                destinations.IsEditing = true;
                destination.IsFocused = true;
                Assert.Contains(source, destination.ConnectedItems);
                Assert.True(destination.IsPartOfActiveCollection);
                Assert.False(destination.IsFocused);
                Assert.Null(destinations.CurrentItem);
                Assert.True(sources.Transactions.HasTransactions(source));

                // Focusing again removes that link and cancels the transaction it made.
                destination.IsFocused = true;
                Assert.Empty(source.ConnectedItems);
                Assert.False(sources.Transactions.HasTransactions(source));
            }
        }

        [Fact]
        public void PackageCacheFindsAChildListedBeforeItsParent()
        {
            using (var model = new TestModel())
            {
                // Rows are inserted child first (3 under 4 under 5), so the cache has to resolve
                // parents whatever the listing order; 7 is a separate root.
                model.Repository.Execute("INSERT INTO t_package (Package_ID, Name, Parent_ID) VALUES (5, 'Root', 0), (4, 'Middle', 5), (3, 'Leaf', 4), (7, 'Other', 0)");
                var cache = new PackageCache(model.Repository);
                Assert.True(cache.IsValidChild(5, 3));
                Assert.False(cache.IsValidChild(7, 3));
                var name = "";
                // Climbs from 3 to 4 to 5 and returns 5, passing the root's name back through the
                // ref argument.
                Assert.Equal(5, cache.GetRootPackage(3, ref name));
                Assert.Equal("Root", name);
                Assert.Equal("Leaf", cache.GetPackageName(3));
            }
        }

        [Fact]
        public void DiagramProxyWritesANewGuidToTheDiagramItStandsFor()
        {
            using (var model = new TestModel())
            {
                var diagram = model.AddDiagram(model.AddPackage("P"), "D");
                // Setting the proxy's GUID and calling Update writes the new GUID to the diagram
                // with the same ID.
                var proxy = new DiagramProxy(model.Repository, diagram.DiagramID, diagram.PackageID, 0, diagram.DiagramGUID, "D", "Logical");
                proxy.DiagramGUID = "{NEW}";
                proxy.Update();
                Assert.Equal("{NEW}", model.Repository.GetDiagramByID(diagram.DiagramID).DiagramGUID);
            }
        }

        [Fact]
        public void SettingsFallBackToTheirDefaultForAMissingKeyOrAMissingConfigFile()
        {
            using (var model = new TestModel())
            {
                var toolbox = new TestToolbox();
                // Before EA_Connect the default is returned. After connecting, an absent key also
                // gives its default, and the list form splits an empty default into one empty
                // string.
                Assert.Equal("Disabled", toolbox.Core.GetAddInSetting("mdgFeatureEnableState", "Disabled"));
                toolbox.Core.EA_Connect(model.Repository);
                Assert.Equal("fallback", toolbox.Core.GetAddInSetting("NoSuchKey", "fallback"));
                Assert.Equal(new[] { "" }, toolbox.Core.GetAddInSetting("NoSuchKey", "", ";"));

                // Built on an assembly with no config file beside it, connecting still works and
                // settings fall back to their defaults.
                var withoutConfig = new TestToolbox(new AssemblyInfo(typeof(EA.Repository).Assembly));
                withoutConfig.Core.EA_Connect(model.Repository);
                Assert.False(File.Exists(withoutConfig.Info.AssemblyPath + ".config"));
                Assert.Equal("Disabled", withoutConfig.Core.GetAddInSetting("mdgFeatureEnableState", "Disabled"));
                Assert.Equal(StabilityTypes.Alpha, withoutConfig.Stability);
            }
        }

        [Fact]
        public void TechnologyNameOfABadFileIsNullWithALoggerAndAnErrorWithout()
        {
            var path = Path.GetTempFileName();
            try
            {
                // A truncated file gives null when a logger is passed and throws an exception
                // naming the path when none is. A well-formed file without a technology name gives
                // null.
                File.WriteAllText(path, "<MDG.Technology><Documentation");
                Assert.Null(CoreModelLogic.GetMdgTechnologyNameFromXml(path, new Logger()));
                Assert.Contains(path, Assert.Throws<Exception>(() => CoreModelLogic.GetMdgTechnologyNameFromXml(path)).Message);
                File.WriteAllText(path, "<MDG.Technology><Documentation id=\"x\" /></MDG.Technology>");
                Assert.Null(CoreModelLogic.GetMdgTechnologyNameFromXml(path));
            }
            finally
            {
                // Removes the temporary file even when an assertion fails.
                File.Delete(path);
            }
        }
    }
}
