/*
 * Each test points the static PluginContext at a fresh host log and operations, then creates and
 * disposes EntryPoint and reads back the host's lines.
 */
using System;
using System.IO;
using System.Linq;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
	/// <summary>
	/// Runs the plugin as iiko Front does once its licence is granted.
	/// </summary>
	public class EntryPointTests
	{
		private readonly StringWriter host = new StringWriter();

		/// <summary>
		/// RemoveEmptyEntries drops the empty piece after the final line's terminator.
		/// </summary>
		private string[] Lines => host.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

		private void SetHost(HostRestaurant restaurant)
		{
			PluginContext.Log = new HostLog(host);
			PluginContext.Operations = new HostOperations(Guid.NewGuid(),
				new HostTerminal { Id = Guid.NewGuid(), Name = "T1" }, restaurant);
		}

		[Fact]
		public void StartsAndStopsInOrder()
		{
			SetHost(new HostRestaurant { Name = "R1", DepartmentCode = "D1" });
			new EntryPoint().Dispose();

			// Modules start and stop in one order, but their subscriptions are released in
			// reverse, as popping the Stack they were pushed onto gives.
			Assert.Equal(new[]
			{
				"Info Quademex started",
				"Info State started",
				"Warn Start project:\"iiko-quademex\", version:\"0.2.2\", env:\"dev\"",
				"Info Quademex stopped",
				"Info State stopped",
				"Info State subscriptions released",
				"Info Quademex subscriptions released",
				"Info Plugin stopped.",
			}, Lines);
		}

		[Fact]
		public void FailureWhileStartingIsOnlyLogged()
		{
			// A null restaurant makes start-up throw a NullReferenceException, which opens the
			// log; no module starts, yet disposal still logs the stop.
			SetHost(null);
			new EntryPoint().Dispose();

			Assert.StartsWith("Error Object reference not set", Lines[0]);
			Assert.DoesNotContain(Lines, line => line.Contains("started"));
			Assert.Equal("Info Plugin stopped.", Lines.Last());
		}

		[Fact]
		public void WarningsAreSentryEventsAndInformationBreadcrumbs()
		{
			SetHost(new HostRestaurant { Name = "R1", DepartmentCode = "D1" });
			using (new EntryPoint())
			{
				// The start warning is expected to be a Sentry event and later information only a
				// breadcrumb, so LastEventId must not change.
				var startInfo = SentrySdk.LastEventId;
				Log.Information("breadcrumb only");

				Assert.NotEqual(SentryId.Empty, startInfo);
				Assert.Equal(startInfo, SentrySdk.LastEventId);
				SentrySdk.ConfigureScope(scope =>
					Assert.Contains(scope.Breadcrumbs, crumb => crumb.Message == "breadcrumb only"));
			}
		}
	}
}
