using System.Collections.Generic;
using Toolbox.Core.Model;

namespace Toolbox.Core.Interfaces
{
	/// <summary>
	/// Toolbox Core interface
	/// </summary>
	public interface IToolboxCore
	{
		// Transform

		/// <summary>
		/// Transform items.
		/// </summary>
		/// <param name="baseParams">base params object</param>
		/// <param name="crawlStrategy">crawl strategy</param>
		/// <param name="LevelIdRegEx">level GUID RegEx</param>
		void TransformItems(TransformBaseParams baseParams, CrawlStrategy crawlStrategy, string LevelIdRegEx = "");

		// Web Browser stuff

		/// <summary>
		/// Displays url in HTML window
		/// </summary>
		void ViewHtmlDocument(string url);

		/// <summary>
		/// Registers StepThroughDockableHost object
		/// </summary>
		/// <param name="dockableHost">StepThroughDockableHost</param>
		bool RegisterStepThroughDockable(IStepThroughDockableHost dockableHost);

		/// <summary>
		/// Updates StepThroughDockable
		/// </summary>
		/// <param name="dockableConfigPath">path to dockable configuration file</param>
		void UpdateStepThroughDockable(string dockableConfigPath);

		/// <summary>
		/// Updates StepThroughDockable
		/// </summary>
		/// <param name="dockableConfigPath">path to dockable configuration file</param>
		/// <param name="models">models to refresh</param>
		void UpdateStepThroughDockable(string dockableConfigPath, List<string> models);

		/// <summary>
		/// Activates docked window
		/// </summary>
		void ActivateDockableWindow();

		// AddinSettings

		/// <summary>
		/// Saves addin setting
		/// </summary>
		/// <param name="setting">setting key</param>
		/// <param name="values">setting value</param>
		/// <param name="separator">used setting value separator</param>
		void SetAddInSetting(string setting, string[] values, string separator);

		/// <summary>
		/// Saves addin setting
		/// </summary>
		/// <param name="setting">setting key</param>
		/// <param name="value">setting value</param>
		void SetAddInSetting(string setting, string value);

		/// <summary>
		/// Get AddIn setting defined in configuration file or its default value.
		/// </summary>
		/// <param name="setting">setting key</param>
		/// <param name="defaultValue">default value</param>
		/// <returns>setting value or its default value</returns>
		string GetAddInSetting(string setting, string defaultValue = "");

		/// <summary>
		/// Get AddIn setting defined in configuration file or its default value.
		/// </summary>
		/// <param name="setting">setting key</param>
		/// <param name="defaultValue">default value</param>
		/// <param name="separator">values separator</param>
		/// <returns>string array of setting values or array with default value</returns>
		string[] GetAddInSetting(string setting, string defaultValue, string separator);
	}
}
