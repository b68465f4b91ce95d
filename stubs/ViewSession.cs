// Stand-in for the maker's Awesome.Iiko.ViewSession, which holds the session the plugin's views
// run in; no view runs here, so it does nothing.
namespace Awesome.Iiko.ViewSession
{
	public static class ViewSession
	{
		public static void Initialize()
		{
		}

		public static void Shutdown()
		{
		}
	}
}
