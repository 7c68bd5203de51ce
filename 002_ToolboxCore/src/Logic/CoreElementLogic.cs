using EA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Toolbox.Core.Helpers;
using Toolbox.Core.Model;

namespace Toolbox.Core.Logic
{
    public class CoreElementLogic
    {
        /// <summary>
        /// Regular expression that extracts the level number from a package name.
        /// </summary>
        public static string LevelIdRegEx { get; set; } = @"^L(\d)";

        /// <summary>
        /// Gets the current selected package or the parent package of a selected diagram.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns>Current selected package.</returns>
        public static Package GetCurrentPackage(Repository repository)
        {
            // Starts from the tree selection, but an open diagram takes precedence over it, so the
            // result is the diagram's owning package whenever a diagram is current.
            Package currPackage = repository.GetTreeSelectedPackage();
            Diagram currDiagram = repository.GetCurrentDiagram();
            if (currDiagram != null)
            {
                currPackage = repository.GetPackageByID(currDiagram.PackageID);
            }
            return currPackage;
        }

        /// <summary>
        /// Attempts to find the top model package in the repository tree from the selected package
        /// </summary>
        /// <param name="repository">The repository instance to be used</param>
        /// <param name="package">The package from which the search shall be started, traversing the tree upwards (towards the root of the tree)</param>
        /// <returns>The topmost model package or null, if it does not exist</returns>
        public static Package GetModel(Repository repository, Package package)
        {
            Package modelPackage = null;
            // Recurses to the root first, so the deepest call (ParentID 0) supplies the result;
            // the fallback below only applies to that root call, making this always return the
            // root package of the chain.
            if (package.ParentID != 0) modelPackage = GetModel(repository, repository.GetPackageByID(package.ParentID));
            if (modelPackage == null) modelPackage = package;
            return modelPackage;
        }

        /// <summary>
        /// Gets the RAMI structure.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="package">The package.</param>
        /// <returns>The ancestor package directly below the RAMI package.</returns>
        public static Package GetRAMITreeStructure(Repository repository, Package package)
        {
            // Loop up to the RAMI package
            Package modelPackage = null;
            
            // Stops one step below a package named "RAMI 4.0", returning the child of that package
            // on the path; without such an ancestor it stops at the root package.
            while (package.ParentID != 0)
            {
                modelPackage = repository.GetPackageByID(package.ParentID);
                // Compared against the parent, not the current package, so the package returned is
                // the ancestor whose parent carries this exact, case-sensitive name.
                if (modelPackage.Name == "RAMI 4.0") break;
                package = modelPackage;
            }

            return package;
        }

        /// <summary>
        /// Gets the level package of the given or current package, optionally shifted by a number of levels.
        /// </summary>
        /// <returns>The level package.</returns>
        public static Package GetCurrentLevelPackage(Repository repository, Package package = null, int addLevel = 0)
        {
            if (package == null) { package = GetCurrentPackage(repository); }
            // Find the Level Package
            string view = string.Empty;
            Package currentLevelPackage = FindTopLevelPackage(repository, package, out int level, ref view);
            // Only a positive shift is applied; zero or negative keeps the top package found
            // above. The shifted level is searched among the repository's root models, and if none
            // matches, the unshifted package is kept.
            if (addLevel>0) {
                // For example, a package under "L2 ..." with addLevel 1 looks for a root model
                // whose name starts with "L3".
                level = level + addLevel;
                foreach (Package mainPackage in repository.Models)
                {
                    if (GetPackageLevel(mainPackage) == level)
                    {
                        currentLevelPackage = mainPackage;
                        break;
                    }
                }

            }
            return currentLevelPackage;
        }

        /// <summary>
        /// Finds the top level package.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="package">The package.</param>
        /// <param name="packageLevel">The package level 1..9</param>
        /// <param name="packageView">The package view.</param>
        /// <returns>The top level package.</returns>
        public static Package FindTopLevelPackage(Repository repository, Package package, out int packageLevel, ref string packageView)
        {
            // Set before recursion because an out parameter must be assigned on every path;
            // overwritten at the end.
            packageLevel = -1;
            
            // non Level elements have exactly the Stereotype 'view'
            if (package.StereotypeEx.ToLower() == "view") packageView = package.Name;

            // Recursively loop up to Top Level
            int currLevel = 0;
            // The currLevel returned by the recursion is not used; the level is recomputed from
            // the root package that the recursion returns.
            if (package.ParentID != 0) package = FindTopLevelPackage(repository, repository.GetPackageByID(package.ParentID), out currLevel, ref packageView);

            packageLevel = GetPackageLevel(package);
            return package;
        }

        /// <summary>
        /// Finds a view from the level.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="level">The level target.</param>
        /// <param name="packageView">The package view.</param>
        /// <returns>The target package view from a level.</returns>
        public static Package FindViewInLevel(Repository repository, int level, string packageView)
        {
            Package viewPackage = null;
            foreach (Package mainPackage in repository.Models)
            {
                // Only the first root model whose name yields the level is used. If the view is
                // not found beneath it, the level package itself is returned, so callers get a
                // package even without a view match.
                if (GetPackageLevel(mainPackage) == level)
                {
                    viewPackage = mainPackage;
                    foreach (Package subPackage in mainPackage.Packages)
                    {
                        if (subPackage.Name == packageView)
                        {
                            viewPackage = subPackage;
                            break;
                        }
                    }
                    break;
                }
            }
            return viewPackage;
        }

        /// <summary>
        /// Finds a view from the level.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="level">The level target.</param>
        /// <param name="packageView">The package view.</param>
        /// <returns>The target package view from a level.</returns>
        public static Package FindViewInLevelRAMI(Repository repository, int level, string packageView)
        {
            Package viewPackage = null;

            // Get the root package
            string[] entries = CoreElementLogic.RAMIAssemblyPath.Split(';');
            string guidRoot = "";
            foreach (string entry in entries)
            {
                string[] levels = entry.Split('=');
                try
                {
                    // 1 CW=Characteristic Worlds;2 EN=Enterprises;3 WU=Work Units;4 WS=Work Systems;5 CD=Common Data Dictionary;6 DE=Data Exchange;7 PR=Products
                    if (levels[0] == LevelParameterToLevelAbb[level] && levels[1] != "null")
                    {
                        guidRoot = levels[1];
                    }
                }
                catch (Exception) { }
            }

            //level is not a level viewpoint so find it in the profile and assign it as the viewPackage
            if (!string.IsNullOrEmpty(guidRoot))
            {
                viewPackage = repository.GetPackageByGuid(guidRoot);
                if (viewPackage != null)
                {
                    // Get the sub structure packages
                    foreach (Package subPackage in viewPackage.Packages)
                    {
                        // Every package with the "Interop Layers" stereotype is searched, and the
                        // inner break only leaves the inner loop, so if several layers contain the
                        // view name the last match wins. When nothing matches, the root package
                        // found by GUID is returned.
                        if (subPackage.StereotypeEx == "Interop Layers")
                        {
                            // Find the interop layer
                            foreach (Package subSubPackage in subPackage.Packages)
                            {
                                if (subSubPackage.Name == packageView)
                                {
                                    viewPackage = subSubPackage;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no GUID configured for the level, the result is the last root model named
                // "RAMI 4.0", or null when none exists.
                foreach (Package mainPackage in repository.Models)
                {
                    if (mainPackage.Name == "RAMI 4.0")
                    {
                        viewPackage = mainPackage;
                    }
                }
            }
            return viewPackage;
        }

        /// <summary>
        /// Gets the package level.
        /// </summary>
        /// <param name="package">The package.</param>
        /// <returns>The package level or -1.</returns>
        private static int GetPackageLevel(Package package)
        {
            int level = -1;
            // The default pattern captures one digit after a leading "L", case-insensitive, so "L3
            // Work Units" gives 3 and "L12" gives 1; names without a match give -1.
            Match match = Regex.Match(package.Name, LevelIdRegEx, RegexOptions.IgnoreCase);
            if (!match.Success) return level;
            if (match.Groups.Count < 2) return level;
            // If parsing fails, TryParse sets level to 0, not -1.
            int.TryParse(match.Groups[1].ToString(), out level);
            return level;
        }

        /// <summary>
        /// Keys are the level numbers used by FindViewInLevelRAMI; the abbreviations must equal the
        /// left-hand side of the RAMIAssemblyPath entries.
        /// </summary>
        private static readonly Dictionary<int, string> LevelParameterToLevelAbb = new Dictionary<int, string>{
            {1,"CW" }, //Characteristic World(s)
            {2,"EN" }, //Entities
            {3,"WU"}, //Work Units
            {4, "WS"}, //Work Systems
            {5,"CD"}, //Common Data Dictionary
            {6,"DE"}, //Data Export
            {7, "PR" }, //Products
        };

        /// <summary>
        /// Semicolon-separated "ABB=guid" pairs; the value "null" marks a level with no root
        /// package.
        /// </summary>
        public static string RAMIAssemblyPath { get; set; } = "";

        #region CORE
        #region READ
        public static List<IDualElement> ExtractElementsByType(Repository repository, string type, string stereotype = "", Package package = null, bool invalidateCache = true)
        {
            return ExtractElementsByType<IDualElement>(repository, type, stereotype, package, invalidateCache);
        }

        public static List<TSource> ExtractElementsByType<TSource>(Repository repository, string type, string stereotype = "", Package package = null, bool invalidateCache = true) where TSource : IDualElement
        {
            List<TSource> elemsAssignedToType = new List<TSource>();
            if (repository == null) return elemsAssignedToType;
            // The caches are static and shared, so every call rebinds them to the given
            // repository. Passing invalidateCache false reuses whatever an earlier call loaded,
            // possibly from another repository.
            ElementCache.Repository = repository;
            PackageCache.Repository = repository;
            if (invalidateCache)
            {
                ElementCache.InvalidateCache();
                PackageCache.InvalidateCache();
            }

            foreach (var element in ElementCache.GetCachedElements())
            {
                // Contains is a substring test, so a type such as "Class" also matches any type
                // name containing it; an empty type matches everything.
                if (element.Type.Contains(type))
                {
                    // With a stereotype given, it must be a substring of both the fully qualified
                    // and the plain stereotype.
                    if (string.IsNullOrEmpty(stereotype) || (element.FQStereotype.Contains(stereotype) && element.Stereotype.Contains(stereotype)))
                    {
                        if (package == null)
                        {
                            elemsAssignedToType.Add((TSource)element);
                        }
                        else if (PackageCache.IsValidChild(package.PackageID, element.PackageID))
                        {
                            elemsAssignedToType.Add((TSource)element);
                        }
                    }
                }
            }
            return elemsAssignedToType;
        }

        public static List<IDualDiagram> ExtractDiagramsByType(Repository repository, string type, Package package = null, bool invalidateCache = true)
        {
            return ExtractDiagramsByType<IDualDiagram>(repository, type, package, invalidateCache);
        }

        public static List<TSource> ExtractDiagramsByType<TSource>(Repository repository, string type, Package package = null, bool invalidateCache = true) where TSource : IDualDiagram
        {
            List<TSource> diagsAssignedToType = new List<TSource>();
            if (repository == null) return diagsAssignedToType;
            DiagramCache.Repository = repository;
            PackageCache.Repository = repository;
            if (invalidateCache)
            {
                DiagramCache.InvalidateCache();
                PackageCache.InvalidateCache();
            }
            foreach (var diagram in DiagramCache.GetCachedDiagrams())
            {
                if (diagram.Type.Contains(type))
                {
                    // Same substring type test as for elements; the package filter uses the
                    // package cache for the hierarchy.
                    if (package == null) diagsAssignedToType.Add((TSource)diagram);
                    else if (PackageCache.IsValidChild(package.PackageID, diagram.PackageID)) diagsAssignedToType.Add((TSource)diagram);
                }
            }
            return diagsAssignedToType;
        }

        /// <summary>
        /// Shared across all callers and threads; repository binding is set per call by the Extract
        /// methods.
        /// </summary>
        public static ElementCache ElementCache = new ElementCache(null);
        public static PackageCache PackageCache = new PackageCache(null);
        public static DiagramCache DiagramCache = new DiagramCache(null);

        public static List<IDualElement> ExtractElementsUsingStrategy(Repository repository, int srcLevel, string srcViewpoint, string type, string stereotype, CrawlStrategy currCrawlStrategy, bool isRAMI, bool addLevel = false)
        {
            Package curPackage = null;
            if (isRAMI)
            {
                // curPackage may be null when no view or level is found. The model and RAMI tree
                // strategies then find nothing, while CurrentPackage falls back to an unfiltered
                // search, because a null package means no filter.
                curPackage = FindViewInLevelRAMI(repository, srcLevel, srcViewpoint);
            }
            else
            {
                curPackage = FindViewInLevel(repository, srcLevel, srcViewpoint);
            }
            
            List<IDualElement> elementsFound = new List<IDualElement>();
            switch (currCrawlStrategy)
            {
                case CrawlStrategy.CurrentPackage:
                    elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, curPackage, invalidateCache: true));
                    break;
                case CrawlStrategy.CurrentModel:
                    if (curPackage != null) elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, CoreElementLogic.GetModel(repository, curPackage), invalidateCache: true));
                    break;
                case CrawlStrategy.CurrentRAMITreeStructure:
                    if (curPackage != null) elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, CoreElementLogic.GetRAMITreeStructure(repository, curPackage), invalidateCache: true));
                    break;
                case CrawlStrategy.Repository:
                    elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, invalidateCache: true));
                    break;
                case CrawlStrategy.CurrentLevel:
                    elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, CoreElementLogic.GetCurrentLevelPackage(repository, curPackage), invalidateCache: true));
                    break;
                case CrawlStrategy.CurrentToNextLevel:
                    // With addLevel false this is identical to CurrentLevel.
                    elementsFound.AddRange(CoreElementLogic.ExtractElementsByType(repository, type, stereotype, CoreElementLogic.GetCurrentLevelPackage(repository, curPackage, addLevel ? 1 : 0), invalidateCache: true));
                    break;
            }
            return elementsFound;
        }

        public static List<IDualElement> FetchConnectedElementsByType(Repository repository, IDualElement element, string type, string stereotype = "")
        {
            List<IDualElement> elements = new List<IDualElement>();
            if (repository == null) return elements;
            ElementCache.Repository = repository;
            foreach (IDualConnector connector in element.Connectors)
            {
                // Picks the far end of the connector; for a self-connector both IDs are equal, so
                // the client, meaning the element itself, is returned.
                int connectedElementId = (connector.SupplierID != element.ElementID) ? connector.SupplierID : connector.ClientID;
                // Exclusion Rule Activated !!!
                if (connectedElementId != element.ParentID)
                {
                    // The cache supplies the element, loading it if absent, so only the repository
                    // binding is set here and the cache is not invalidated.
                    IDualElement connectedElement = ElementCache.GetOrAdd(connectedElementId);
                    if (connectedElement.Type.Contains(type))
                    {
                        if (string.IsNullOrEmpty(stereotype) || connectedElement.Stereotype.Contains(stereotype)) { elements.Add(connectedElement); }
                    }
                }
            }
            return elements;
        }
        #endregion
        #region UPDATE
        /// <summary>
        /// Updates the element connection.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="srcElement">The source element.</param>
        /// <param name="destElement">The destination element.</param>
        /// <param name="connectorType">Type of the connector.</param>
        /// <param name="connectorStereotype">The connector stereotype.</param>
        /// <param name="connectorDirection">The connector direction.</param>
        /// <param name="addConnection">if set to <c>true</c> [add connection].</param>
        public static void UpdateElementConnection(Repository repository, IDualElement srcElement, IDualElement destElement, string connectorType, string connectorStereotype = "", string connectorDirection = "", bool addConnection = true)
        {
            if (srcElement == null || destElement == null) return;

            if (addConnection) { CreateConnector(repository, srcElement, destElement, connectorType, connectorStereotype, connectorDirection); }
            else
            {
                // Both directions are checked, because the connector may be owned by either end;
                // each call removes at most one match.
                CheckAndRemoveConnection(srcElement, destElement, connectorType, connectorStereotype);
                CheckAndRemoveConnection(destElement, srcElement, connectorType, connectorStereotype);
            }
        }

        /// <summary>
        /// Creates the connector.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="srcElem">The source element.</param>
        /// <param name="destElem">The destination element.</param>
        /// <param name="connectorType">Type of the connector.</param>
        /// <param name="connectorStereotype">The connector stereotype.</param>
        /// <param name="connectorDirection">The connector direction.</param>
        /// <returns>True if the connector was created else false.</returns>
        public static bool CreateConnector(Repository repository, IDualElement srcElem, IDualElement destElem, string connectorType, string connectorStereotype = "", string connectorDirection = "")
        {
            if (srcElem == null || destElem == null || string.IsNullOrEmpty(connectorType)) return false;
            Connector newConn = null;
            const string targetCurrElement = "invert";
            // With "invert" the connector is created on the destination element but its supplier
            // is still set to the source, so the client and supplier roles are swapped while the
            // arguments keep their order.
            if (connectorDirection == targetCurrElement) { newConn = destElem.Connectors.AddNew("", connectorType); }
            else { newConn = srcElem.Connectors.AddNew("", connectorType); }
            newConn.Type = connectorType;
            if (!string.IsNullOrEmpty(connectorStereotype)) newConn.Stereotype = connectorStereotype;
            // Checks to verify if it is a to or from connection
            if (connectorDirection == targetCurrElement)
            {
                newConn.SupplierEnd.IsNavigable = true;
                // Must be the SourceID used here to get the desired effect. Yes it's confusing
                newConn.SupplierID = srcElem.ElementID;
            }
            else { newConn.SupplierID = destElem.ElementID; }

            // Aggregation also adds a "part" property on the source element typed by the
            // destination element. Supplier aggregation 2 and client 0 put the composite marker at
            // the supplier end.
            if (connectorType == "Aggregation")
            {
                //target element sets the [role] privat for associations
                newConn.SupplierEnd.Aggregation = 2;
                newConn.ClientEnd.Aggregation = 0;
   
                IDualElement partProperty = srcElem.EmbeddedElements.AddNew("part", "Property");
                partProperty.PropertyType = destElem.ElementID;
                partProperty.Update();
                partProperty.Refresh();
            }
            // Update persists the connector; the Refresh calls reload both elements' collections
            // so that they show the new connector.
            newConn.Update();
            srcElem.Refresh();
            destElem.Refresh();
            return true;
        }


        /// <summary>
        /// Removes the first matching connection from the source element to the destination element.
        /// </summary>
        /// <param name="srcElement">Souce element.</param>
        /// <param name="destElement">Destination element.</param>
        /// <param name="connectorType">Type of the connector.</param>
        /// <param name="connectorStereotype">The connector stereotype.</param>
        public static void CheckAndRemoveConnection(IDualElement srcElement, IDualElement destElement, string connectorType, string connectorStereotype = "")
        {
            if (srcElement == null || destElement == null) return;
            bool isConnected = false;
            // The counter tracks the index of the matched connector for DeleteAt. It is
            // incremented only after the break check, so on a match it still holds that
            // connector's position.
            short counter = 0;
            foreach (IDualConnector innerConnector in srcElement.Connectors)
            {
                if (innerConnector.Type == connectorType)
                {
                    if ((innerConnector.ClientID == destElement.ElementID) || (innerConnector.SupplierID == destElement.ElementID))
                    {
                        // The stereotype may match the fully qualified or the plain form, which is
                        // looser than ExtractElementsByType, where both are required.
                        if (!string.IsNullOrEmpty(connectorStereotype)) isConnected = innerConnector.FQStereotype.Contains(connectorStereotype) || innerConnector.Stereotype.Contains(connectorStereotype);
                        else { isConnected = true; }
                        if (isConnected) { break; }
                    }
                }
                counter++;
            }
            if (isConnected) { srcElement.Connectors.DeleteAt(counter, true); }
        }

        #endregion
        #region WRITE
        /// <summary>
        /// Finds or creates a package.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="level">The level.</param>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <param name="model">The model.</param>
        /// <param name="currCrawlStrategy"></param>
        /// <returns>Return Model Package found or created.</returns>
        public static IDualPackage FindOrCreatePackage(Repository repository, int level, string viewpoint, string model, CrawlStrategy currCrawlStrategy)
        {
            // CurrentToNextLevel places the package one level below the given level, in line with
            // the elements it collects.
            int currLevel = (currCrawlStrategy == CrawlStrategy.CurrentToNextLevel) ? level+1 :level;
            Package viewPackage = FindViewInLevel(repository, currLevel, viewpoint);
            // viewPackage is null when no root model has the level; null is then returned.
            if (!string.IsNullOrEmpty(model) && viewPackage != null)
            {
                Package currPackage = null;
                foreach (Package package in viewPackage.Packages)
                {
                    if (package.Name == model)
                    {
                        currPackage = package;
                        break;
                    }
                }

                if (currPackage == null)
                {
                    // A missing model package is created with stereotype "model". Refresh makes
                    // the new child visible in the Packages collection on later lookups.
                    currPackage = viewPackage.Packages.AddNew(model, "Package");
                    currPackage.StereotypeEx = "model";
                    currPackage.Update();
                    viewPackage.Packages.Refresh();
                    viewPackage.Update();
                }

                viewPackage = currPackage;
            }
            return viewPackage;
        }

        /// <summary>
        /// Finds/creates the diagram.
        /// </summary>
        /// <param name="currPackage">The current package.</param>
        /// <param name="diagType">Type of the diagram.</param>
        /// <param name="diagStyleEx">The diagram style ex.</param>
        /// <returns>The corresponding diagram in currect package with diagType and styleEx.</returns>
        public static IDualDiagram FindOrCreateDiagram(IDualPackage currPackage, string diagType, string diagStyleEx)
        {
            IDualDiagram currDiagram = null;
            if (!string.IsNullOrEmpty(diagType) && currPackage != null)
            {
                foreach (Diagram diagram in currPackage.Diagrams)
                {
                    // Diagrams are matched on StyleEx only, not on diagType; an empty diagStyleEx
                    // matches the first diagram.
                    if (diagram.StyleEx.Contains(diagStyleEx))
                    {
                        currDiagram = diagram;
                        break;
                    }
                }

                if (currDiagram == null)
                {
                    // The name becomes "<package>-<type>", for example "Sensors-Logical". The
                    // trailing ";" in StyleEx keeps the style string well formed so that the
                    // Contains search above finds it again.
                    currDiagram = currPackage.Diagrams.AddNew(String.Format("{0}-{1}", currPackage.Name, diagType), diagType);
                    currDiagram.StyleEx = String.Format("{0};", diagStyleEx);
                    currDiagram.Update();
                    currPackage.Diagrams.Refresh();
                    currPackage.Update();
                }
            }
            return currDiagram;
        }

        /// <summary>
        /// Checks and adds an element to a diagram.
        /// </summary>
        /// <param name="currDiagram">The current diagram.</param>
        /// <param name="element">The element to add.</param>
        /// <returns>True if element is added else false.</returns>
        /// <remarks>Element is added if it is not already in diagram and arguments are valid.</remarks>
        public static bool AddElementToDiagram(IDualDiagram currDiagram, IDualElement element)
        {
            if (currDiagram == null || element == null) return false;
            bool exists = false;
            foreach (DiagramObject diagObject in currDiagram.DiagramObjects)
            {
                if (diagObject.ElementID == element.ElementID)
                {
                    exists = true;
                    break;
                }
            }
            if (exists) return false;
            // Empty name and type create a plain object; it is bound to the element by setting
            // ElementID before Update.
            DiagramObject diagramObj = currDiagram.DiagramObjects.AddNew("", "");
            diagramObj.ElementID = element.ElementID;
            diagramObj.Update();
            return true;
        }

        /// <summary>
        /// Updates the and layout diagram.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="currDiagram">The current diagram.</param>
        public static void UpdateAndLayoutDiagram(Repository repository, IDualDiagram currDiagram)
        {
            if (repository == null || currDiagram == null) return;
            currDiagram.DiagramObjects.Refresh();
            currDiagram.Update();
            // The diagram is closed before layout and reopened afterwards so the open view shows
            // the new layout rather than a stale one. The layout arguments are 4 iterations, layer
            // and column spacing 20, and no cycle removal.
            repository.CloseDiagram(currDiagram.DiagramID);
            repository.GetProjectInterface().LayoutDiagramEx(currDiagram.DiagramGUID, (int)ConstLayoutStyles.lsDiagramDefault,4,20,20, false);
            repository.OpenDiagram(currDiagram.DiagramID);
        }

        /// <summary>
        /// Creates the element.
        /// </summary>
        /// <param name="currPackage">The current package.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="stereotype">The stereotype.</param>
        /// <returns>Created element or null.</returns>
        public static IDualElement CreateElementInPackage(IDualPackage currPackage, string name, string type, string stereotype = "")
        {
            if (currPackage == null) return null;
            Element elem = currPackage.Elements.AddNew(name, type);
            if (!string.IsNullOrEmpty(stereotype)) elem.StereotypeEx = stereotype;
            elem.Update();
            currPackage.Elements.Refresh();
            currPackage.Update();
            return elem;
        }

        /// <summary>
        /// Creates/connects elements.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="currPackage">The current package containing the source element.</param>
        /// <param name="srcElement">The source element.</param>
        /// <param name="destElements">The destination elements.</param>
        /// <param name="destElementType">Type of the destination element.</param>
        /// <param name="destElementStereotype">The destination element stereotype.</param>
        /// <param name="connectorType">Type of the connector.</param>
        /// <param name="connectorStereotype">The connector stereotype.</param>
        /// <param name="connectorDirection">The connector direction.</param>
        /// <param name="currDiagram">The current diagram.</param>
        public static void CreateAndConnectElements(Repository repository, IDualPackage currPackage, IDualElement srcElement, List<string> destElements, string destElementType, string destElementStereotype, string connectorType, string connectorStereotype, string connectorDirection = "", IDualDiagram currDiagram = null)
        {
            if (repository == null || currPackage == null) return;
            // Every destination name creates a new element; existing elements of the same name are
            // not reused, so repeated calls produce duplicates.
            AddElementToDiagram(currDiagram, srcElement);
            foreach (string destElementName in destElements)
            {
                IDualElement destElement = CreateElementInPackage(currPackage, destElementName, destElementType, destElementStereotype);
                CreateConnector(repository, srcElement, destElement, connectorType, connectorStereotype, connectorDirection);
                AddElementToDiagram(currDiagram, destElement);
            }
            // Does nothing when currDiagram is null, because UpdateAndLayoutDiagram returns early.
            UpdateAndLayoutDiagram(repository, currDiagram);
        }
        #endregion
        #endregion
    }
}
