/*
 * Registers this assembly's WMI instrumentation at install time through the default management
 * installer.
 */
using System.Configuration.Install;
using System.Management.Instrumentation;

[System.ComponentModel.RunInstaller(true)]
public class TheInstaller : DefaultManagementInstaller {
    public TheInstaller() : base() {}
}
