/*
 * Starts the plugin by setting up Serilog to write to Sentry and the host log, initializing two
 * plugin contexts and the view session, then running two modules that push their subscriptions
 * onto a shared stack. Any exception during start is logged to the host log and swallowed, so
 * later steps are skipped but the constructor still returns. Dispose stops both modules, disposes
 * the subscriptions in reverse order, shuts down the view session and flushes Serilog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extension;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;

// ReSharper disable once CheckNamespace
namespace Plugin
{
	[PluginLicenseModuleId(21016318)]
	public sealed class EntryPoint : IFrontPlugin
	{
		/// <summary>
		/// Last in, first out, so shutdown disposes subscriptions in the reverse order the two Run
		/// calls registered them.
		/// </summary>
		private readonly Stack<IDisposable> subscriptions;

		public EntryPoint()
		{
			subscriptions = new Stack<IDisposable>();
			try
			{
				// Runs first so the Serilog logger exists before the modules start; if it throws,
				// no module is started.
				InitializeComponents();
				ViewSession.Initialize();
				Quademex.Main.Run(subscriptions);
				State.Main.Run(subscriptions);
				ShowStartInfo();
			}
			catch (Exception e)
			{
				// Uses the host log rather than Serilog, because Serilog may not have been
				// configured when this fails.
				PluginContext.Log.Error(e.Message, e);
			}
		}

		private void ShowStartInfo()
		{
			try
			{
				// Logged at Warning because only Warning and above become Sentry events under this
				// configuration.
				Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
					Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}
		}

		private void InitializeComponents()
		{
			InitializeLogger();

			Quademex.PluginContext.Initialize();
			State.PluginContext.Initialize();
		}

		private static void InitializeLogger()
		{
			Log.Logger = new Serilog.LoggerConfiguration()
				.Enrich.WithProperty("ProjectName", Consts.ProjectName)
				.Enrich.WithProperty("SourceName", Consts.SourceName)
				.Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
				.Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
				.WriteTo.Sentry(item =>
				{
					item.Dsn = "https://PUBLIC_KEY@sentry.example/0";
					item.SendDefaultPii = true;
					item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
					item.MaxBreadcrumbs = 300;
					item.Environment = Consts.ReleaseType;
					item.Release = Consts.ReleaseVersion;
					item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
					// Information and above are kept as breadcrumbs, up to 300, while Warning and
					// above are sent as events.
					item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
					item.DefaultTags.Add("ProjectName", Consts.ProjectName);
					item.DefaultTags.Add("SourceName", Consts.SourceName);
					item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
					item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
					// Host values are read once here, so they stay fixed for the life of the
					// logger; a throw here aborts logger creation.
					AddIikoTags(item);
				}).WriteTo.IikoSink()
				.CreateLogger();
		}

		private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
		{
			var hostAgentId = PluginContext.Operations.GetHostAgentId();
			item.DefaultTags.Add("HostAgentId", hostAgentId.ToString());

			var terminal = PluginContext.Operations.GetHostTerminal();
			item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
			item.DefaultTags.Add("TerminalName", terminal.Name);

			var restaurant = PluginContext.Operations.GetHostRestaurant();
			item.DefaultTags.Add("RestaurantName", restaurant.Name);
			item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
		}

		/// <summary>
		/// Each step has its own try, so one failure doesn't skip the rest;
		/// InvalidComObjectException is dropped without logging.
		/// </summary>
		public void Dispose()
		{
			try
			{
				Quademex.Main.Stop();
			}
			catch (InvalidComObjectException)
			{
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}

			try
			{
				State.Main.Stop();
			}
			catch (InvalidComObjectException)
			{ 
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}

			// The item is popped before Dispose, so a throwing Dispose is logged and the loop
			// still moves on to the next one.
			while (subscriptions.Any())
				try
				{
					subscriptions.Pop().Dispose();
				}
				catch (InvalidComObjectException)
				{ 
				}
				catch (Exception e)
				{
					PluginContext.Log.Error(e.Message, e);
				}

			try
			{
				ViewSession.Shutdown();
			}
			catch (Exception e)
			{
				PluginContext.Log.Error(e.Message, e);
			}
			Log.CloseAndFlush();
			// Serilog is closed by now, so this final message goes through the host log.
			PluginContext.Log.Info("Plugin stopped.");
		}
	}
}
