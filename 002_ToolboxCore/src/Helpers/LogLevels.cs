/*
 * Implicit values order severity from All at 0 to Off at 6.
 */
namespace Toolbox.Core.Helpers
{
	public enum LogLevels
	{
		All,
		Debug,
		Info,
		Warn,
		Error,
		Fatal,
		Off
	}
}
