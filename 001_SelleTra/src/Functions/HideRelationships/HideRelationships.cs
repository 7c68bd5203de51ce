using System;
using System.Collections.Generic;
using System.Linq;
using SelleTra.Model;
using EA;
using System.Windows;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;

namespace SelleTra.Functions.HideRelationships
{
    /// <summary>
    /// Zawiera metody do ukrywania relacji w zależności od tego, do której warstwy należy aktualne Diagram
    /// </summary>
    class HideRelationships
    {
        private Diagram currentDiagram;
        private int currentDiagramID;

        public IToolboxInfo Toolbox { get; set; }
        private Logger Logger => Toolbox.Logger;
        private Repository Repository => Toolbox.AddIn.App.Repository;

        public HideRelationships(IToolboxInfo Toolbox)
        {
            this.Toolbox = Toolbox;
        }

        /// <summary>
        /// Metoda mająca na celu adres do odpowiedniej metody ukrywającej dane relacji
        /// w zależności od podanego Diagramu/miejsca.
        /// </summary>
        public void hideForeignRelationships()
        {
            currentDiagram = Repository.GetCurrentDiagram();
            // With no diagram open there is nothing to work on, so the user is told and nothing is
            // changed.
            if (currentDiagram == null)
            {
                NothingToHideMessage();
                return;
            }
            // Only the ID is passed on, and the diagram is fetched again by ID when links are
            // hidden and when it is refreshed.
            currentDiagramID = currentDiagram.DiagramID;

            // MetaType is compared with the full prefixed name. Any other diagram type changes
            // nothing and only shows a message.
            switch (currentDiagram.MetaType)
            {
                case TORDEVIADiagramStereotypes.DiagInformationLayer:
                    HideInformationForeignRelationships();
                    break;
                case TORDEVIADiagramStereotypes.DiagCommunicationLayer:
                    HideCommunicationForeignRelationships();
                    break;
                case TORDEVIADiagramStereotypes.DiagComponentLayer:
                    HideComponentForeignRelationships();
                    break;
                default:
                    NothingToHideMessage();
                    break;
            }   
        }

        /// <summary>
        /// Metoda ukrywa relacje należące do innej warstwy architektury, aniżeli Information.
        /// </summary>
        private void HideInformationForeignRelationships()
        {
            // The message is modal, so the hiding starts only after the user closes it.
            MessageBox.Show("Information foreign will be hidden...", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
            // ToList builds a new list, so the prefix stripping later cannot alter the shared
            // stereotype lists.
            List<string> connectorStereotypesToRemove = TORDEVIACommunicationLayerStereotypes.CommunicationLayerRelationships
                                    .Concat(TORDEVIAComponentLayerStereotypes.ComponentLayerRelationships).ToList();
            HideDiagramForeignRelationships(connectorStereotypesToRemove, currentDiagramID);
        }

        /// <summary>
        /// Metoda ukrywa relacje należące do innej warstwy architektury, aniżeli Communication.
        /// </summary>
        private void HideCommunicationForeignRelationships()
        {
            MessageBox.Show("Communication foreign will be hidden...", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
            List<string> connectorStereotypesToRemove = TORDEVIAInformationLayerStereotypes.InformationLayerRelationships
                                    .Concat(TORDEVIAComponentLayerStereotypes.ComponentLayerRelationships).ToList();
            HideDiagramForeignRelationships(connectorStereotypesToRemove, currentDiagramID);
        }

        /// <summary>
        /// Metoda ukrywa relacje należące do innej warstwy architektury, aniżeli Component.
        /// </summary>
        private void HideComponentForeignRelationships()
        {
            MessageBox.Show("Component foreign will be hidden...", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
            List<string> connectorStereotypesToRemove = TORDEVIACommunicationLayerStereotypes.CommunicationLayerRelationships
                                    .Concat(TORDEVIAInformationLayerStereotypes.InformationLayerRelationships).ToList();
            HideDiagramForeignRelationships(connectorStereotypesToRemove, currentDiagramID);
        }

        /// <summary>
        /// Metoda wyświetla informaję o niemożności wykonania funkcji ukrywającej relacje innych warstw architektury.
        /// </summary>
        private void NothingToHideMessage()
        {
            MessageBox.Show("Nothing to hide here...", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Metoda ukrywa te relacje, których stereotyp zawiera się w pdoanej liście connectorStereotypesToRemove.
        /// </summary>
        /// <param name="connectorStereotypesToRemove">Lista zawierająca stereotypy relacji usuwanych.</param> 
        /// <param name="diagramID">ID aktualnego Diagramu</param>
        private void HideDiagramForeignRelationships (List<string> connectorStereotypesToRemove, int diagramID)
        { 
            string toolboxPrefix = TORDEVIADiagramStereotypes.SelleTra;

            //Usuwam ze stereotypów konektorów prefix związany z TORDEVIA Toolbox
            for(int i=0; i<connectorStereotypesToRemove.Count; i++)
            {
                // The lists carry the toolbox prefix, but the values compared against them come
                // from Connector.Stereotype, so the prefix is stripped to compare bare names. This
                // edits the list in place, which is why every caller passes a fresh ToList copy.
                connectorStereotypesToRemove[i] = connectorStereotypesToRemove[i].Replace(toolboxPrefix, "");
            }
            
            // Each link is mapped to its connector by ConnectorID, because the stereotype is held
            // on the connector, not on the diagram link.
            foreach (DiagramLink item in Repository.GetDiagramByID(diagramID).DiagramLinks)
            {
                string itemStereotype = Repository.GetConnectorByID(item.ConnectorID).Stereotype;
            
                // Matching is exact and case-sensitive. A connector whose stereotype is in neither
                // foreign layer stays visible, whatever layer it belongs to.
                if (connectorStereotypesToRemove.Contains(itemStereotype))
                {
                    HideConnector(item);
                } 
            }

            UpdateDiagram(diagramID);
        }

        /// <summary>
        /// Metoda ukrywa daną Diagram Link zawarty w Diagramie spełniający określone warunki.
        /// </summary>
        /// <param name="diagramLinkToHide">diagramLinkToHide Diagram Link do ukrycia</param>
        private void HideConnector(DiagramLink diagramLinkToHide)
        {
            // Links that are already hidden are skipped, so only changed links are written back
            // with Update.
            if (!diagramLinkToHide.IsHidden)
            {
                diagramLinkToHide.IsHidden = true;
                diagramLinkToHide.Update();
            }
        }

        /// <summary>
        /// Metoda odświeżająca Diagram.
        /// </summary>
        /// <param name="diagramID">ID aktualnego Diagramu</param>
        private void UpdateDiagram(int diagramID)
        {
            // The diagram is saved first and then reloaded. The open view only shows the hidden
            // links after the reload.
            Repository.GetDiagramByID(diagramID).Update();
            Repository.ReloadDiagram(diagramID);
        }
    }
}
