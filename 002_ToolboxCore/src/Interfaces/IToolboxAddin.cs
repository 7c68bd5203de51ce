using System;
using EA;

namespace Toolbox.Core.Interfaces
{
	/// <summary>
	/// An interface representing a Toolbox addin utilizing Toolbox.Core library
	/// </summary>
	public interface IToolboxAddin
	{
		// EA.App

		/// <summary>
		/// Gets or sets the Enterprise Architect application object.
		/// </summary>
		App App { get; set; }

		// Toolbox.Core

		/// <summary>
		/// Gets Toolbox Core object.
		/// </summary>
		IToolboxCore Core { get; }

		// Events

		/// <summary>Fires when the <see cref="EA.Repository"/> changes.</summary>
		event EventHandler ActiveRepositoryChanged;

		/// <summary>Fires when the <see cref="EA.Diagram"/> changes.</summary>
		event EventHandler ActiveDiagramChanged;

		// Methods

		/// <summary>
		/// Get AddIn setting defined in configuration file or its default value.
		/// </summary>
		/// <param name="setting">setting key</param>
		/// <param name="defaultValue">default value</param>
		/// <returns>setting value or its default value</returns>
		string GetAddInSetting(string setting, string defaultValue);

		// Enterprise Architect

		/// <summary>
		/// Interceptor Initialize
		/// </summary>
		/// <param name="repository">repository</param>
		/// <returns>AddIn GUID</returns>
		string EA_Connect(Repository repository);

		/// <summary>
		/// Interceptor On Initialize Technologies
		/// </summary>
		/// <param name="repository">repository</param>
		object EA_OnInitializeTechnologies(Repository repository);

		/// <summary>
		/// Interceptor On Repository Opened
		/// </summary>
		/// <param name="repository">repository</param>
		void EA_FileOpen(Repository repository);

		/// <summary>
		/// Interceptor On Repository New
		/// </summary>
		/// <param name="repository">repository</param>
		void EA_FileNew(Repository repository);

		/// <summary>
		/// Interceptor ON Repository Closed
		/// </summary>
		/// <param name="repository">repository</param>
		void EA_FileClose(Repository repository);

		/// <summary>
		/// On Post Initialized
		/// </summary>
		/// <param name="repository">repository</param>
		void EA_OnPostInitialized(Repository repository);

		/// <summary>
		/// Interceptor On Post Open Diagram
		/// </summary>
		/// <param name="repository">repository</param>
		/// <param name="diagramId">diagram id</param>
		void EA_OnPostOpenDiagram(Repository repository, int diagramId);

		/// <summary>
		/// Interceptor On Post Close Diagram
		/// </summary>
		/// <param name="repository">repository</param>
		/// <param name="diagramId">diagram id</param>
		void EA_OnPostCloseDiagram(Repository repository, int diagramId);

		/// <summary>
		/// Interceptor On Post New Diagram
		/// </summary>
		/// <param name="repository">repository</param>
		/// <param name="info">event properties</param>
		bool EA_OnPostNewDiagram(Repository repository, EventProperties info);

		/// <summary>
		/// Interceptor On Tab Changed
		/// </summary>
		/// <param name="repository">repository</param>
		/// <param name="tabName">tab name</param>
		/// <param name="diagramId">diagram id</param>
		void EA_OnTabChanged(Repository repository, string tabName, int diagramId);

		/// <summary>
		/// Get MDG Menu items
		/// </summary>
		/// <param name="repository">Enterprise Architect Repository</param>
		/// <param name="location">menu location</param>
		/// <param name="menuName">menu name</param>
		object EA_GetMenuItems(Repository repository, string location, string menuName);

		/// <summary>
		/// Get menu item state
		/// </summary>
		/// <param name="repository">Enterprise Architect Repository</param>
		/// <param name="location">menu location</param>
		/// <param name="menuName">menu name</param>
		/// <param name="itemName">menu item</param>
		/// <param name="isEnabled">enabled state</param>
		/// <param name="isChecked">checked state</param>
		void EA_GetMenuState(
			Repository repository, string location, string menuName, string itemName, ref bool isEnabled, ref bool isChecked
		);

		/// <summary>
		/// Interceptor Activate Menu
		/// </summary>
		/// <param name="repository">repository</param>
		/// <param name="location">menu location</param>
		/// <param name="menuName">menu name</param>
		/// <param name="itemName">menu item</param>
		void EA_MenuClick(Repository repository, string location, string menuName, string itemName);

		/// <summary>
		/// Interceptor On Unload
		/// </summary>
		void EA_Disconnect();
	}
}
