/*
 * Reads a technology's name from its XML file, then deletes, imports, activates or removes EA MDG
 * technologies, and hides diagram links by connector stereotype. The settings-driven method reads
 * four add-in settings and resolves each to a file path. For each enabled entry whose file exists,
 * it reads the technology name from the file and imports under that name, which first deletes any
 * copy already loaded. Failures are logged when a logger is given, and the method then returns
 * false or null; without a logger it throws a new Exception carrying the message. Hiding saves and
 * reloads the diagram, hides the matching links, then updates and reloads it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.Logic
{
    public class CoreModelLogic
    {
        public CoreModelLogic()
        {
        }

        /// <summary>
        /// Returns the name attribute of the Documentation element directly under the
        /// MDG.Technology root. Returns null when that element or attribute is missing, or when
        /// reading fails and a logger is given.
        /// </summary>
        public static string GetMdgTechnologyNameFromXml(string mdgTechnologyFilePath, Helpers.Logger logger = null)
        {
            try
            {
                string mdgTechnologyXmlText = System.IO.File.ReadAllText(mdgTechnologyFilePath);
                XmlDocument mdgTechnologyXml = new XmlDocument();
                // A null XmlResolver keeps the parser from resolving external entities or DTDs
                // while loading.
                mdgTechnologyXml.XmlResolver = null;
                mdgTechnologyXml.LoadXml(mdgTechnologyXmlText);
                // The XPath is absolute, so the root element must be named exactly MDG.Technology.
                XmlNode mdgTechNode = mdgTechnologyXml.SelectSingleNode("/MDG.Technology/Documentation");
                if (mdgTechNode != null && mdgTechNode.Attributes["name"] != null)
                {
                    return mdgTechNode.Attributes["name"].Value;
                }
            } catch(Exception e)
            {
                if (logger != null)
                {
                    logger.Error("Error while trying to get MDG Technology name from XML file: " + mdgTechnologyFilePath + ", Message: " + e.Message, true);
                } else
                {
                    // The thrown exception carries only the message text, not the caught exception
                    // as inner exception.
                    throw new Exception("Error while trying to get MDG Technology name from XML file: " + mdgTechnologyFilePath + ", Message: " + e.Message);
                }
                
            }
                        
            return null;
        }
        
        /// <summary>
        /// Returns false for a null repository, or when the import fails and a logger is given.
        /// </summary>
        public static bool ImportMdgTechnology(EA.Repository repository, string mdgTechnologyFilePath, string mdgTechnologyName, Helpers.Logger logger = null)
        {
            if (repository == null)
            {
                return false;
            }

            //delete already loaded MDG Technologies to prevent conflicts
            if (repository.IsTechnologyLoaded(mdgTechnologyName) || repository.IsTechnologyEnabled(mdgTechnologyName))
            {
                if (logger != null)
                {
                    logger.Info("MDG Technology: " + mdgTechnologyName + " is already loaded, deleting now...", true);
                }
                // This deletion is outside the try block, so an exception from DeleteTechnology
                // reaches the caller even when a logger is given.
                repository.DeleteTechnology(mdgTechnologyName);
                if (logger != null)
                {
                    logger.Info("MDG Technology: " + mdgTechnologyName + " deleted.", true);
                }
            }

            try
            {
                string mdgTechnologyXmlText = System.IO.File.ReadAllText(mdgTechnologyFilePath);
                // ImportTechnology receives the XML content, not the file path.
                repository.ImportTechnology(mdgTechnologyXmlText);
                return true;
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Error("Error while trying to import MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message, true);
                }
                else
                {
                    throw new Exception("Error while trying to import MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Activates a technology by name; returns false for a null repository or for a logged
        /// failure.
        /// </summary>
        public static bool EnableMdgTechnology(EA.Repository repository, string mdgTechnologyName, Helpers.Logger logger = null)
        {
            if (repository == null)
            {
                return false;
            }

            try
            {
                repository.ActivateTechnology(mdgTechnologyName);
                return true;
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Error("Error while trying to enable MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message, true);
                }
                else
                {
                    throw new Exception("Error while trying to enable MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the technology by name, with the same null-repository and error handling as
        /// activation.
        /// </summary>
        public static bool DeleteMdgTechnology(EA.Repository repository, string mdgTechnologyName, Helpers.Logger logger = null)
        {
            if (repository == null)
            {
                return false;
            }

            try
            {
                repository.DeleteTechnology(mdgTechnologyName);
                return true;
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.Error("Error while trying to disable MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message, true);
                }
                else
                {
                    throw new Exception("Error while trying to disable MDG Technology: " + mdgTechnologyName + ", Message: " + e.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Each setting is a ';'-separated list of key=value pairs, read for the keys name,
        /// enabled, mdgPath, pathRelativeToAssemblyDirectory and description. The return value is
        /// always true; outcomes appear only in the log.
        /// </summary>
        public static bool ImportAndEnableDefinedModelMdgTechnologiesFromAppsettings(EA.Repository repository, IToolboxInfo toolboxInfo, IToolboxCore toolboxCore)
        {
            // Only the keys are used, as setting names; the empty values are never read.
            Dictionary<string, string> modelTechKeys = new Dictionary<string, string>();
            modelTechKeys.Add("modelTech1", "");
            modelTechKeys.Add("modelTech2", "");
            modelTechKeys.Add("modelTech3", "");
            modelTechKeys.Add("modelTech4", "");

            int counter = 0;
            foreach (var modelTech in modelTechKeys)
            {
                // The counter is 1-based and only feeds the fallback name, so an unnamed third
                // setting is logged as "Model Tech 3".
                counter++;
                string[] modelTechInfo = toolboxCore.GetAddInSetting(modelTech.Key, "", ";");
                
                Dictionary<string, string> info = new Dictionary<string, string>();
                foreach(string entry in modelTechInfo)
                {
                    // Entries that do not split into exactly two parts, such as "x" or "a=b=c",
                    // are ignored; a repeated key makes Add throw.
                    string[] entrySplit = entry.Split('=');
                    if(entrySplit.Length == 2)
                    {
                        info.Add(entrySplit[0], entrySplit[1]);
                    }
                }

                string name = info.ContainsKey("name") ? info["name"] : $"Model Tech {counter}";
                // The comparison ignores case, so "True" enables the entry; a missing key leaves
                // it disabled.
                bool enabled = info.ContainsKey("enabled") ? info["enabled"].ToLower() == "true" : false;
                string mdgPath = info.ContainsKey("mdgPath") ? info["mdgPath"] : "";
                bool isRelative = info.ContainsKey("pathRelativeToAssemblyDirectory") ? info["pathRelativeToAssemblyDirectory"].ToLower() == "true" : false;
                string description = info.ContainsKey("description") ? info["description"] : "";
                string absolutePath = mdgPath;
                if (isRelative)
                {
                    // Path.Combine returns mdgPath unchanged when mdgPath is already rooted.
                    absolutePath = Path.Combine(toolboxInfo.Info.AssemblyDirectory, mdgPath);
                }

                // Disabled entries are skipped before their path is checked, so a bad path on a
                // disabled entry is never reported.
                if (!enabled)
                {
                    toolboxInfo.Logger.Info("MDG Technology: \"" + name + "\" is not enabled, skipping import and enabling", true);
                }
                else if (!string.IsNullOrEmpty(absolutePath) && File.Exists(absolutePath))
                {
                    string mdgTechnologyName = GetMdgTechnologyNameFromXml(absolutePath, toolboxInfo.Logger);
                    // An empty name skips the entry with no further message here;
                    // GetMdgTechnologyNameFromXml has already logged any read error.
                    if (!string.IsNullOrEmpty(mdgTechnologyName))
                    {
                        // Deletion and import use the name read from the file, so an existing copy
                        // is found whatever the setting calls it.
                        if (ImportMdgTechnology(repository, absolutePath, mdgTechnologyName, toolboxInfo.Logger))
                        {
                            toolboxInfo.Logger.Info("MDG Technology: " + mdgTechnologyName + " imported successfully", true);
                        }
                        else
                        {
                            toolboxInfo.Logger.Error("MDG Technology: " + mdgTechnologyName + " failed to import", true);
                        }

                    }

                }
                else
                {
                    // The pathValid flag in the message is computed again from the same two
                    // checks.
                    toolboxInfo.Logger.Error("MDG Technology: " + name + " (path=\"" + absolutePath + "\") could not be imported, because the path is not valid, Info: " + String.Format("pathValid={0}.", !string.IsNullOrEmpty(absolutePath) && File.Exists(absolutePath)), true);
                }
            }

            return true;
        }

        /// <summary>
        /// Strips toolboxNamespace from each entry in place, which changes the caller's list. For
        /// example, "Tb::owns" with namespace "Tb::" becomes "owns" and is then matched exactly
        /// against each connector's stereotype.
        /// </summary>
        public static void HideDiagramForeignRelationships(List<string> connectorStereotypesToRemove, int diagramID, string toolboxNamespace, EA.Repository repository)
        {
            // Remove the namespace
            for (int i = 0; i < connectorStereotypesToRemove.Count; i++)
            {
                connectorStereotypesToRemove[i] = connectorStereotypesToRemove[i].Replace(toolboxNamespace, "");
            }

            // Load the current diagram
            EA.Diagram diagram = repository.GetDiagramByID(diagramID);
            if (diagram == null)
                return;

            // Pending diagram changes are saved and the diagram reloaded before its links are
            // enumerated.
            repository.SaveDiagram(diagramID);
            repository.ReloadDiagram(diagramID);

            // Loop DiagramLinks
            foreach (EA.DiagramLink link in diagram.DiagramLinks)
            {
                EA.Connector connector = repository.GetConnectorByID(link.ConnectorID);

                string stereotype = connector.Stereotype;

                // List.Contains compares exactly and case-sensitively, so a stereotype that still
                // carries the namespace does not match.
                if (connectorStereotypesToRemove.Contains(stereotype))
                {
                    CoreModelLogic.HideConnectorByDiagramLink(link);
                }
            }

            UpdateDiagramByID(diagramID, repository);
        }

        public static void HideConnectorByDiagramLink(EA.DiagramLink diagramLinkToHide)
        {
            // Update runs only when the flag changes, so links that are already hidden cause no
            // write.
            if (!diagramLinkToHide.IsHidden)
            {
                diagramLinkToHide.IsHidden = true;
                diagramLinkToHide.Update();
            }
        }

        /// <summary>
        /// Fetches the diagram again by ID, updates it, then reloads it so the view shows the
        /// hidden links.
        /// </summary>
        public static void UpdateDiagramByID(int diagramID, EA.Repository repository)
        {
            repository.GetDiagramByID(diagramID).Update();
            repository.ReloadDiagram(diagramID);
        }
    }

}
