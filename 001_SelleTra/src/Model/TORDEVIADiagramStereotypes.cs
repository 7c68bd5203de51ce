namespace SelleTra.Model
{
    /// <summary>
    /// Diagram stereotypes for each layer; SelleTra is the prefix every other stereotype
    /// constant is built from.
    /// </summary>
    class TORDEVIADiagramStereotypes
    {
        /// <summary>
        /// Changing this prefix changes every stereotype constant in the model classes, since they
        /// are all concatenated from it.
        /// </summary>
        public const string SelleTra = "TORDEVIA Toolbox::";
        public const string DiagBusinessLayer = SelleTra + "TORDEVIA Business Layer";
        public const string DiagFunctionLayer = SelleTra + "TORDEVIA Function Layer";
        public const string DiagInformationLayer = SelleTra + "TORDEVIA Information Layer";
        public const string DiagCommunicationLayer = SelleTra + "TORDEVIA Communication Layer";
        public const string DiagComponentLayer = SelleTra + "TORDEVIA Component Layer";
    }
}
