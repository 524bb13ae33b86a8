/*
 * Manages a plugin updater that lives apart from this application: fixed paths under the base
 * directory and temp folder, downloads through the shared service client, a version lookup of the
 * installed executable, registration as an auto-start Windows service through sc, and removal of
 * its processes and folder. CreateAllNeedFolders must run before LoadPluginUpdaterExe, because
 * DownloadFile does not create the target directory.
 */
using System.Diagnostics;
using System.IO;

namespace App.Helpers.Updater
{
    public static class UpdaterPathHelper
    {
        public static string PluginUpdaterPath => Path.Combine(AppContext.BasePath, "PluginUpdater");

        public static string PluginUpdaterExePath => Path.Combine(PluginUpdaterPath, "PluginUpdater.exe");

        public static string TempPluginUpdaterPackagesZipPath =>
            Path.Combine(Path.GetTempPath(), "PluginUpdater.zip");
    }

    public static class UpdaterLoadHelper
    {
        public static void CreateAllNeedFolders()
        {
            Directory.CreateDirectory(UpdaterPathHelper.PluginUpdaterPath);
        }

        public static void LoadPluginUpdaterPackagesZip()
        {
            AppContext.ServiceClient.DownloadFile("PluginUpdater.zip", UpdaterPathHelper.TempPluginUpdaterPackagesZipPath);
        }

        public static void LoadPluginUpdaterExe()
        {
            AppContext.ServiceClient.DownloadFile("PluginUpdater.exe", UpdaterPathHelper.PluginUpdaterExePath);
        }
    }

    public static class UpdaterVersionHelper
    {
        public static string GetInstallVersionPluginUpdater()
        {
            // Null means no executable at the expected path; FileVersion can also be null when the
            // file carries no version resource.
            return File.Exists(UpdaterPathHelper.PluginUpdaterExePath)
                ? FileVersionInfo.GetVersionInfo(UpdaterPathHelper.PluginUpdaterExePath).FileVersion
                : null;
        }
    }

    public static class UpdaterInstallHelper
    {
        public const string UpdaterServiceName = "UpdaterService";
        public const string PluginServiceName = "PluginUpdater";

        public static void InstallAndRunPluginUpdater()
        {
            // sc needs the space after binPath= and start=, and the quotes keep a path with spaces
            // as one value; waiting lets creation finish before the start command.
            Process.Start("sc", $"create {PluginServiceName} binPath= \"{UpdaterPathHelper.PluginUpdaterExePath}\" start= auto")
                .WaitForExit();
            Process.Start("sc", $"start {PluginServiceName}").WaitForExit();
        }
    }

    public static class UpdaterProcessHelper
    {
        public static void KillAndDeletePluginUpdaterProcess()
        {
            foreach (var process in Process.GetProcessesByName(UpdaterInstallHelper.PluginServiceName))
            {
                process.Kill();
                process.WaitForExit();
            }

            if (Directory.Exists(UpdaterPathHelper.PluginUpdaterPath))
            {
                Directory.Delete(UpdaterPathHelper.PluginUpdaterPath, true);
            }
        }
    }
}
