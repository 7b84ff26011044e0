// Stand-in for WMI's installer, which Mono lacks: installutil runs TheInstaller through it, and
// with no WMI host here there is nothing to register.
namespace System.Management.Instrumentation
{
    public class DefaultManagementInstaller : System.Configuration.Install.Installer
    {
    }
}
