using Serilog;

namespace Plugin.Quademex
{
	/// <summary>
	/// The Quademex module's context: its logger, which names the module in its messages.
	/// </summary>
	public static class PluginContext
	{
		public static ILogger Logger { get; private set; }

		public static void Initialize()
		{
			Logger = Log.ForContext("ModuleName", "Quademex");
		}
	}
}
