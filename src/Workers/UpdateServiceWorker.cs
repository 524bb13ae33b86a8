/*
 * Compares the plugin updater version returned by the service client with the installed one and,
 * when they differ, replaces and reinstalls the plugin updater. The constructor may run one check
 * immediately, then starts the base worker, which is given the configured update interval.
 */
using System;
using App.Helpers;
using App.Helpers.Updater;
using Awesome.Worker.Base;
using Serilog;

namespace UpdaterService.Workers
{
    internal sealed class UpdateServiceWorker : BaseWorker
    {
        public UpdateServiceWorker() : base("UpdateServiceWorker",
            App.AppContext.UpdaterConfig.WorkersConfig.UpdateServiceWorkers
                .PluginServiceUpdateInterval)
        {
            try
            {
                // An empty installed version means nothing is installed yet, so the first install
                // runs at once instead of waiting an interval; errors are logged and Start still
                // runs.
                if (string.IsNullOrWhiteSpace(UpdaterVersionHelper.GetInstallVersionPluginUpdater()))
                {
                    Elapsed();
                }
            }
            catch (Exception e)
            {
                Log.Error(e, e.Message);
            }

            Start();
        }

        public override void Elapsed()
        {
            try
            {
                var lastVersion = App.AppContext.ServiceClient.GetVersion();

                // Any mismatch triggers a reinstall, not only a newer version.
                if (lastVersion != UpdaterVersionHelper.GetInstallVersionPluginUpdater())
                {
                    // Order matters: stop and delete the old process, ensure folders exist, load
                    // the package zip, unzip it into the updater path, load the executable, then
                    // install and run. An exception at any step skips the rest and is logged
                    // below.
                    UpdaterProcessHelper.KillAndDeletePluginUpdaterProcess();
                    UpdaterLoadHelper.CreateAllNeedFolders();
                    UpdaterLoadHelper.LoadPluginUpdaterPackagesZip();
                    ZipHelper.UnzipPackages(UpdaterPathHelper.TempPluginUpdaterPackagesZipPath,
                        UpdaterPathHelper.PluginUpdaterPath);
                    UpdaterLoadHelper.LoadPluginUpdaterExe();
                    UpdaterInstallHelper.InstallAndRunPluginUpdater();
                    Log.Warning("{PluginServiceName} version {LastVersion} installed",
                        UpdaterInstallHelper.PluginServiceName, lastVersion);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, e.Message);
            }
        }
    }
}
