/*
 * Checks how the WriteTo.IikoSink sink maps Serilog levels onto HostLog lines; assembly tests run
 * one at a time because they share static host state.
 */
using System;
using System.IO;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
	public class HostLogTests
	{
		[Fact]
		public void SerilogLevelsMapToHostLevels()
		{
			var host = new StringWriter();
			PluginContext.Log = new HostLog(host);
			var exception = new InvalidOperationException("broken");
			using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
			{
				logger.Error(exception, "failed");
				logger.Error("plain error");
				logger.Information("info");
				logger.Warning("warning");
				logger.Debug("debug");
			}

			// Debug is expected as Warn, and an exception's text follows its message; CRLF is
			// normalised so the check holds on any platform.
			var expected = "Error failed " + exception + "\nError plain error\nInfo info\nWarn warning\nWarn debug\n";
			Assert.Equal(expected, host.ToString().Replace("\r\n", "\n"));
		}
	}
}
