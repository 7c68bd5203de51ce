/*
 * Declares the component layer's four element stereotypes and three relationship stereotypes, and
 * collects only the relationship ones into a static list for membership checks.
 */
using System.Collections.Generic;

namespace SelleTra.Model
{
    class TORDEVIAComponentLayerStereotypes
    {
        public const string EEComponent = TORDEVIADiagramStereotypes.SelleTra + "EE Component";
        public const string MechanicalComponent = TORDEVIADiagramStereotypes.SelleTra + "Mechanical Component";
        public const string SoftwareComponent = TORDEVIADiagramStereotypes.SelleTra + "Software Component";
        public const string TechnicalComponent = TORDEVIADiagramStereotypes.SelleTra + "Technical Component";

        public const string PartOf = TORDEVIADiagramStereotypes.SelleTra + "part of";
        public const string PhysicalConnector = TORDEVIADiagramStereotypes.SelleTra + "physical connector";
        public const string TechnicalRealization = TORDEVIADiagramStereotypes.SelleTra + "technical realization";

        /// <summary>
        /// Holds PartOf, PhysicalConnector and TechnicalRealization; none of the four component
        /// element stereotypes is in it, so a lookup for one of them finds nothing.
        /// </summary>
        public static List<string> ComponentLayerRelationships = new List<string>()
        {
            PartOf,
            PhysicalConnector,
            TechnicalRealization
        };
    }
}
