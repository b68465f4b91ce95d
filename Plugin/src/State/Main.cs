using System;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace Plugin.State
{
	public static class Main
	{
		/// <summary>
		/// Starts the module; its subscription, pushed onto the plugin's stack, is released when the
		/// plugin disposes it.
		/// </summary>
		public static void Run(Stack<IDisposable> subscriptions)
		{
			PluginContext.Logger.Information("{ModuleName:l} started");
			subscriptions.Push(Disposable.Create(
				() => PluginContext.Logger.Information("{ModuleName:l} subscriptions released")));
		}

		public static void Stop()
		{
			PluginContext.Logger.Information("{ModuleName:l} stopped");
		}
	}
}
