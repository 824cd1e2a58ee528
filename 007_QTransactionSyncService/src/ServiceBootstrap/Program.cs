/*
 * Process entry point that creates a single Service1 and passes it to ServiceBase.Run, which
 * blocks while the service control manager runs it.
 */
namespace ServiceBootstrap
{
    using System.Runtime.CompilerServices;
    using QTransactionSync.Service;
    using System.ServiceProcess;

    internal static class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new Service1() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
