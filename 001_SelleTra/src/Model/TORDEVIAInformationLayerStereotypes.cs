/*
 * Declares the information layer's stereotype constants and a static list of the ones treated as
 * relationships.
 */
using System.Collections.Generic;

namespace SelleTra.Model
{
    class TORDEVIAInformationLayerStereotypes
    {
        public const string DataObject = TORDEVIADiagramStereotypes.SelleTra + "Data Object";
        public const string DataRepresentation = TORDEVIADiagramStereotypes.SelleTra + "Data Representation";
        public const string DataObjectFlow = TORDEVIADiagramStereotypes.SelleTra + "Data Object Flow";

        public const string Defines = TORDEVIADiagramStereotypes.SelleTra + "defines";
        public const string ExpressedBy = TORDEVIADiagramStereotypes.SelleTra + "expressed by";

        /// <summary>
        /// Contains DataObjectFlow, Defines and ExpressedBy, but neither DataObject nor
        /// DataRepresentation.
        /// </summary>
        public static List<string> InformationLayerRelationships = new List<string>()
        {
            DataObjectFlow,
            Defines,
            ExpressedBy
        };
    }
}
