// The start: does iiko Front's part in loading the plugin, behind its licence check.
using System;
using System.Reflection;
using Plugin;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

PluginContext.Log = new HostLog(Console.Out);
PluginContext.Operations = new HostOperations(Guid.NewGuid(),
	new HostTerminal { Id = Guid.NewGuid(), Name = "Example terminal" },
	new HostRestaurant { Name = "Example restaurant", DepartmentCode = "001" });

var moduleId = typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
if (!LicenseServer.Grants(moduleId))
{
	PluginContext.Log.Error($"No licence for module {moduleId}: the plugin is not loaded.");
	return;
}

using (new EntryPoint())
	Console.ReadLine();
