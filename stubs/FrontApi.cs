// Stand-in for Resto.Front.Api, iiko Front's plugin API, and for iiko Front's side of it: the host
// program is not rebuilt, only the members the plugin and its start call.
using System;
using System.IO;

namespace Resto.Front.Api
{
	/// <summary>
	/// A plugin that iiko Front creates to load and disposes to unload.
	/// </summary>
	public interface IFrontPlugin : IDisposable
	{
	}

	/// <summary>
	/// What the host hands the plugin: its log and its operations.
	/// </summary>
	public static class PluginContext
	{
		public static HostLog Log { get; set; }
		public static HostOperations Operations { get; set; }
	}

	/// <summary>
	/// The host log: each line with its level, and the exception's text where one is given.
	/// </summary>
	public class HostLog
	{
		private readonly TextWriter writer;

		public HostLog(TextWriter writer)
		{
			this.writer = writer;
		}

		public void Info(string message) => writer.WriteLine("Info " + message);
		public void Warn(string message) => writer.WriteLine("Warn " + message);
		public void Error(string message) => writer.WriteLine("Error " + message);
		public void Error(string message, Exception exception) => writer.WriteLine("Error " + message + " " + exception);
	}

	/// <summary>
	/// Answers with the agent id, terminal and restaurant that the host hands it.
	/// </summary>
	public class HostOperations
	{
		private readonly Guid hostAgentId;
		private readonly HostTerminal terminal;
		private readonly HostRestaurant restaurant;

		public HostOperations(Guid hostAgentId, HostTerminal terminal, HostRestaurant restaurant)
		{
			this.hostAgentId = hostAgentId;
			this.terminal = terminal;
			this.restaurant = restaurant;
		}

		public Guid GetHostAgentId() => hostAgentId;
		public HostTerminal GetHostTerminal() => terminal;
		public HostRestaurant GetHostRestaurant() => restaurant;
	}

	public class HostTerminal
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
	}

	public class HostRestaurant
	{
		public string Name { get; set; }
		public string DepartmentCode { get; set; }
	}
}

namespace Resto.Front.Api.Attributes
{
	/// <summary>
	/// The licence module that iiko Front checks before it loads the plugin.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
			ModuleId = moduleId;
		}

		public int ModuleId { get; }
	}
}
