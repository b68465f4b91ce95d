// Stand-in for the Sentry.Serilog package, which NuGet does not serve here: a Serilog sink that
// hands on to the Sentry package, which does the sending.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
	public class SentrySerilogOptions : SentryOptions
	{
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }
		public LogEventLevel MinimumEventLevel { get; set; }
	}

	/// <summary>
	/// Sends events at or above MinimumEventLevel to Sentry, and those at or above
	/// MinimumBreadcrumbLevel as breadcrumbs; disposing it flushes and closes the SDK.
	/// </summary>
	internal sealed class SentrySink : ILogEventSink, IDisposable
	{
		private readonly SentrySerilogOptions options;
		private readonly IDisposable sdk;

		public SentrySink(SentrySerilogOptions options)
		{
			this.options = options;
			sdk = SentrySdk.Init(options);
		}

		public void Emit(LogEvent logEvent)
		{
			var message = logEvent.RenderMessage();
			// Sentry's levels start at Debug, one step above Serilog's Verbose; its breadcrumb levels
			// start one step below its event levels.
			var level = Math.Max(0, (int)logEvent.Level - 1);

			if (logEvent.Level >= options.MinimumEventLevel)
				SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = (SentryLevel)level });
			else if (logEvent.Level >= options.MinimumBreadcrumbLevel)
				SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)level - 1);
		}

		public void Dispose() => sdk.Dispose();
	}
}

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		/// <summary>
		/// Runs configure at once, then starts the Sentry SDK with those options and adds its sink.
		/// </summary>
		public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
			Action<SentrySerilogOptions> configure)
		{
			var options = new SentrySerilogOptions();
			configure(options);
			return loggerConfiguration.Sink(new SentrySink(options));
		}
	}
}
