/*
 * Defines the function layer's element stereotypes (function, information object, logical
 * component, primary use case) and its five relationship stereotypes. Each is the shared profile
 * prefix plus a display name, and unlike the communication, component and information layers, no
 * relationship list is kept here.
 */
namespace SelleTra.Model
{
    class TORDEVIAFunctionLayerStereotypes
    {
        public const string Function = TORDEVIADiagramStereotypes.SelleTra + "Function";
        public const string InformationObject = TORDEVIADiagramStereotypes.SelleTra + "Information Object";
        public const string LogicalComponent = TORDEVIADiagramStereotypes.SelleTra + "Logical Component";
        public const string PUC = TORDEVIADiagramStereotypes.SelleTra + "Primary Use Case";

        public const string DetailedThrough = TORDEVIADiagramStereotypes.SelleTra + "detailed through";
        public const string Identifies = TORDEVIADiagramStereotypes.SelleTra + "identifies";
        public const string InformationObjectFlow = TORDEVIADiagramStereotypes.SelleTra + "Information Object Flow";
        public const string Invokes = TORDEVIADiagramStereotypes.SelleTra + "invokes";
        public const string LinkedTo = TORDEVIADiagramStereotypes.SelleTra + "linked to";
    }
}
