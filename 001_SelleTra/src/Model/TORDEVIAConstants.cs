/*
 * Holds fixed strings in three groups: element stereotype names with a "TORDEVIA::" prefix,
 * diagram type names with a "TORDEVIA Toolbox::" prefix, and unprefixed lowercase relationship
 * names. As C# const fields, their values are built into every assembly that uses them.
 */
using System;

namespace SelleTra.Model
{
    class TORDEVIAConstants
    {
        /// <summary>
        /// The "TORDEVIA::" prefix keeps these stereotypes apart from the unprefixed Requirement and
        /// Port below.
        /// </summary>
        public const string BUC = "TORDEVIA::Business Use Case";
        /// <summary>
        /// Each value includes the prefix, the spaces and the letter case, and ordinary C# string
        /// equality is case-sensitive.
        /// </summary>
        public const string PUC = "TORDEVIA::Primary Use Case";
        public const string HLUC = "TORDEVIA::High Level Use Case";
        public const string BusinessGoal = "TORDEVIA::Business Goal";
        public const string BusinessActor = "TORDEVIA::Business Actor";
        public const string Function = "TORDEVIA::Function";
        public const string InformationObject = "TORDEVIA::Information Object";
        public const string DataObject = "TORDEVIA::Data Object";
        public const string DataRepresentation = "TORDEVIA::Data Representation";
        public const string LogicalComponent = "TORDEVIA::Logical Component";
        public const string TechnicalComponent = "TORDEVIA::Technical Component";
        public const string Requirement = "Requirement";
        public const string Port = "Port";
        /// <summary>
        /// Diagram names use a different prefix from element stereotypes, so no diagram value
        /// equals any element value.
        /// </summary>
        public const string DiagBusinessLayer = "TORDEVIA Toolbox::TORDEVIA BusinessLayer";
        public const string DiagFunctionLayer = "TORDEVIA Toolbox::TORDEVIA Function Layer";
        public const string DiagInformationLayer = "TORDEVIA Toolbox::TORDEVIA Information Layer";
        public const string DiagCommunicationLayer = "TORDEVIA Toolbox::TORDEVIA Communication Layer";
        public const string DiagComponentLayer = "TORDEVIA Toolbox::TORDEVIA Component Layer";
        /// <summary>
        /// Relationship names are lowercase and carry no prefix, unlike the two groups above.
        /// </summary>
        public const string Usage = "usage";
        public const string Has = "has";
        public const string Invokes = "invokes";
        public const string Satisfy = "satisfy";
        
    }
}
