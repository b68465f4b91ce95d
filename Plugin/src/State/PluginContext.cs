using Serilog;

namespace Plugin.State
{
	/// <summary>
	/// The State module's context: its logger, which names the module in its messages.
	/// </summary>
	public static class PluginContext
	{
		public static ILogger Logger { get; private set; }

		public static void Initialize()
		{
			Logger = Log.ForContext("ModuleName", "State");
		}
	}
}
