/*
 * Declares the communication layer's bus stereotype constants and gathers all six into one static
 * list that callers can check stereotype names against.
 */
using System.Collections.Generic;

namespace SelleTra.Model
{
    /// <summary>
    /// Stereotypes for the communication layer; every name carries the "TORDEVIA Toolbox::" profile
    /// prefix.
    /// </summary>
    class TORDEVIACommunicationLayerStereotypes
    {
        public const string AutomotiveBusSystem = TORDEVIADiagramStereotypes.SelleTra + "Automotive BUS System";
        public const string CAN = TORDEVIADiagramStereotypes.SelleTra + "CAN";
        public const string Ethernet = TORDEVIADiagramStereotypes.SelleTra + "Ethernet";
        public const string FlexRay = TORDEVIADiagramStereotypes.SelleTra + "FlexRay";
        public const string LIN = TORDEVIADiagramStereotypes.SelleTra + "LIN";
        public const string MOST = TORDEVIADiagramStereotypes.SelleTra + "MOST";

        /// <summary>
        /// Filled during type initialization in declaration order, from the general bus system
        /// through to MOST.
        /// </summary>
        public static List<string> CommunicationLayerRelationships = new List<string>()
        {
            AutomotiveBusSystem,
            CAN,
            Ethernet,
            FlexRay,
            LIN,
            MOST
        };
    }
}
