// Stand-in for iiko Front's licence server: it always refuses.
namespace Resto.Front.Api
{
	public static class LicenseServer
	{
		/// <summary>
		/// Whether the licence server grants the module: never here.
		/// </summary>
		public static bool Grants(int moduleId) => false;
	}
}
