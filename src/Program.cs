/*
 * Entry point that hands the Windows service control manager a single updater service instance to
 * run.
 */
using System;
using System.ServiceProcess;

namespace UpdaterService
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ServiceBase.Run(new ServiceBase[]
            {
                new UpdaterService()
            });
        }
    }
}
