/*
 * Parses a semicolon-separated transformation parameter into several parts: level, source and
 * target viewpoints, element types and stereotypes, target model and diagram settings, connector
 * settings and a wizard value. The two constructors run the same steps and differ only in which
 * letters the leading code accepts and which table maps them to names. Initialized becomes true
 * only when every step succeeds. An early return leaves it false, with whatever properties were
 * already assigned. Deriving from MarshalByRefObject lets the object be used across application
 * domain boundaries through a proxy, and the lifetime override keeps that proxy from expiring.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.Remoting.Messaging;
using System.Collections.Generic;

using Toolbox.Core.Helpers;

namespace Toolbox.Core.Model
{
    public class TransformBaseParams : MarshalByRefObject
    {
        /// <summary>
        /// Check this before reading the other properties, since a failed parse can leave some of
        /// them set and others null or zero.
        /// </summary>
        public bool Initialized { get; private set; } = false;
        public int Level { get; set; }
        public string SrcViewpoint { get; set; }
        public string DestViewpoint { get; set; }
        public string SrcType { get; set; }
        public string SrcStereotype { get; set; }
        public string DestType { get; set; }
        public string DestStereotype { get; set; }
        public string DestModel { get; set; }
        public string DestDiagramType { get; set; }
        public string DestDiagramStyleEx { get; set; }
        public string ConnectorType { get; set; }
        public string ConnectorStereotype { get; set; }
        public string ConnectorDirection { get; set; }
        public TransformationWizards TransformWizard { get; set; }

        /// <summary>
        /// The field initializer runs before the constructor body, so the table is ready when the
        /// first constructor looks up letters.
        /// </summary>
        private readonly
                        Dictionary<string, string> _shortNameToViewpoint = new Dictionary<string, string>()
                {
                    { "r", "Requirements Viewpoint" },
                    { "f", "Function Viewpoint" },
                    { "l", "Logical Viewpoint" },
                    { "t", "Technical Viewpoint" }
                };

        /// <summary>
        /// Example: "l2rt;Class,Block;Component;Model;Logical;Style;Association,flow;None" gives
        /// Level 2, SrcViewpoint "Requirements Viewpoint" and DestViewpoint "Technical Viewpoint".
        /// It also gives SrcType "Class" with SrcStereotype "Block", DestType "Component" with no
        /// stereotype, ConnectorType "Association", ConnectorStereotype "flow", ConnectorDirection
        /// null and wizard None.
        /// </summary>
        public TransformBaseParams(string parameter)
        {
            string[] paramArray = parameter.Split(';');
            // With fewer than 8 fields nothing is assigned. Fields after the eighth are ignored.
            if (paramArray.Length < 8)
            {
                return;
            }

            // Parsing is as follows:
            // "l0rfC=...";
            // "SrcType";"DestType";"ModelName";"DestType";"DestStyleEx";"ConnectorType";"TransformWizard"

            string pattern = @"^l(\d)([rflt])([rflt])";
            // The pattern is anchored only at the start, so anything after the three code
            // characters in the first field is ignored. \d takes a single digit, so Level ranges
            // from 0 to 9.
            Match match = Regex.Match(paramArray[0], pattern);
            if (!match.Success)
            {
                return;
            }
            int level;
            if (!int.TryParse(match.Groups[1].ToString(), out level))
            {
                return;
            }
            Level = level;

            if (!_shortNameToViewpoint.TryGetValue(match.Groups[2].ToString(), out string viewpoint))
            {
                return;
            }
            SrcViewpoint = viewpoint;
            if (!_shortNameToViewpoint.TryGetValue(match.Groups[3].ToString(), out viewpoint))
            {
                return;
            }
            DestViewpoint = viewpoint;

            // Fields 1 to 7 are copied verbatim; the combined "type,stereotype" forms are split
            // further below.
            SrcType = paramArray[1];
            DestType = paramArray[2];
            DestModel = paramArray[3];
            DestDiagramType = paramArray[4];
            DestDiagramStyleEx = paramArray[5];
            ConnectorType = paramArray[6];
            // Enum.TryParse here is case-sensitive and also accepts numeric strings. Any other
            // text falls back to None instead of failing the parse.
            if (!Enum.TryParse(paramArray[7], out TransformationWizards wizard))
            {
                wizard = TransformationWizards.None;
            }
            TransformWizard = wizard;

            // Parse source
            // Expected format: element type, element stereotype

            paramArray = SrcType.Split(',');
            // Without a comma the whole field stays in SrcType and SrcStereotype stays null. With
            // more than two parts, only the first two are used.
            if (paramArray.Length > 1)
            {
                SrcType = paramArray[0];
                SrcStereotype = paramArray[1];
            }

            // Parse destination items
            // Expected format: element type, element stereotype

            paramArray = DestType.Split(',');
            if (paramArray.Length > 1)
            {
                DestType = paramArray[0];
                DestStereotype = paramArray[1];
            }

            // Parse connector items
            // Expected format: element type, element stereotype, ea direction

            paramArray = ConnectorType.Split(',');
            if (paramArray.Length > 1)
            {
                ConnectorType = paramArray[0];
                ConnectorStereotype = paramArray[1];
                // A third comma part becomes ConnectorDirection; any parts after it are dropped.
                ConnectorDirection = paramArray.Length > 2 ? paramArray[2] : null;
            }

            // Reached only when the regex matched and both viewpoint letters were found in the
            // table.
            Initialized = true;
        }

        /// <summary>
        /// Static, unlike the first table, so a single instance serves every object.
        /// </summary>
        private static readonly Dictionary<string, string> _shortRAMINameToViewpoint = new Dictionary<string, string>()
        {
            { "b", "Business Layer" },
            { "f", "Function Layer" },
            { "i", "Information Layer" },
            { "c", "Communication Layer" },
            { "g", "Integration Layer" },
            { "a", "Asset Layer" },
            { "p", "PPR" }
        };

        /// <summary>
        /// Same parsing as the single-argument constructor, but the first field's letters come from
        /// b, f, i, c, g, a and p and are mapped through _shortRAMINameToViewpoint. For example,
        /// "l1bi" gives Level 1, SrcViewpoint "Business Layer" and DestViewpoint "Information
        /// Layer".
        /// </summary>
        public TransformBaseParams(string parameter, bool isRAMI)
        {
            string[] paramArray = parameter.Split(';');
            if (paramArray.Length < 8)
            {
                return;
            }

            // Parsing is as follows:
            // "l0bfC=...";
            // "SrcType";"DestType";"ModelName";"DestType";"DestStyleEx";"ConnectorType";"TransformWizard"

            string pattern = @"^l(\d)([bficgap])([bficgap])";
            Match match = Regex.Match(paramArray[0], pattern);
            if (!match.Success)
            {
                return;
            }
            int level;
            if (!int.TryParse(match.Groups[1].ToString(), out level))
            {
                return;
            }
            Level = level;

            if (!_shortRAMINameToViewpoint.TryGetValue(match.Groups[2].ToString(), out string viewpoint))
            {
                return;
            }
            SrcViewpoint = viewpoint;
            if (!_shortRAMINameToViewpoint.TryGetValue(match.Groups[3].ToString(), out viewpoint))
            {
                return;
            }
            DestViewpoint = viewpoint;

            SrcType = paramArray[1];
            DestType = paramArray[2];
            DestModel = paramArray[3];
            DestDiagramType = paramArray[4];
            DestDiagramStyleEx = paramArray[5];
            ConnectorType = paramArray[6];
            if (!Enum.TryParse(paramArray[7], out TransformationWizards wizard))
            {
                wizard = TransformationWizards.None;
            }
            TransformWizard = wizard;

            // Parse source
            // Expected format: element type, element stereotype

            paramArray = SrcType.Split(',');
            if (paramArray.Length > 1)
            {
                SrcType = paramArray[0];
                SrcStereotype = paramArray[1];
            }

            // Parse destination items
            // Expected format: element type, element stereotype

            paramArray = DestType.Split(',');
            if (paramArray.Length > 1)
            {
                DestType = paramArray[0];
                DestStereotype = paramArray[1];
            }

            // Parse connector items
            // Expected format: element type, element stereotype, ea direction

            paramArray = ConnectorType.Split(',');
            if (paramArray.Length > 1)
            {
                ConnectorType = paramArray[0];
                ConnectorStereotype = paramArray[1];
                ConnectorDirection = paramArray.Length > 2 ? paramArray[2] : null;
            }

            Initialized = true;
        }

        // MarshalByRefObject disables the lifetime service
        // (https://msdn.microsoft.com/en-us/library/ms973841.aspx)
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,
                Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            // Returning null instead of a lease means remoting does not expire this object while
            // its domain lives, so callers across the boundary can keep using their proxy.
            return null;
        }
    }
}
