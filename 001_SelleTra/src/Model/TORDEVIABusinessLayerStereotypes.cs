/*
 * Defines the business layer's element stereotypes (actor, goal, business and high-level use case)
 * and its relationship stereotypes as string constants. Each is the shared profile prefix from
 * TORDEVIADiagramStereotypes.SelleTra followed by a display name, and being const, the joined
 * value is fixed at compile time.
 */
namespace SelleTra.Model
{
    class TORDEVIABusinessLayerStereotypes
    {
        public const string BusinessActor = TORDEVIADiagramStereotypes.SelleTra + "Business Actor";
        public const string BusinessGoal = TORDEVIADiagramStereotypes.SelleTra + "Business Goal";
        public const string BUC = TORDEVIADiagramStereotypes.SelleTra + "Business Use Case";
        public const string HLUC = TORDEVIADiagramStereotypes.SelleTra + "High Level Use Case";

        public const string ContributesTo = TORDEVIADiagramStereotypes.SelleTra + "contributes to";
        public const string Enables = TORDEVIADiagramStereotypes.SelleTra + "enables";
        public const string ParticipatesIn = TORDEVIADiagramStereotypes.SelleTra + "participates in";
        public const string SeeksToAchieve = TORDEVIADiagramStereotypes.SelleTra + "seeks to achieve";
    }
}
