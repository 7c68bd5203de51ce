namespace Toolbox.Core.Model
{
	/// <summary>
	/// Crawl Strategy
	/// <para>Repository: The whole Repository structure see  <see cref="EA.Repository.Models"/></para>
	/// </summary>
	public enum CrawlStrategy
	{
		/// <summary>Transform current package</summary>
		CurrentPackage,

		/// <summary>Transform current model</summary>
		CurrentModel,

		/// <summary>Transform RAMI Tree Structure</summary>
		CurrentRAMITreeStructure,

		/// <summary>Transform current level</summary>
		CurrentLevel,

		/// <summary>Transform current level to next level</summary>
		CurrentToNextLevel,

		/// <summary>Transform whole repository</summary>
		Repository
	}
}
