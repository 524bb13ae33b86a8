/*
 * Loads shared settings once per process: the application's base directory, the updater
 * configuration parsed from UpdaterConfig.json in that directory, and one web client whose
 * relative requests resolve against the configured server URL.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Serilog;

namespace App
{
    public static class AppContext
    {
        public static readonly string BasePath = AppDomain.CurrentDomain.BaseDirectory;

        public static readonly UpdaterConfig UpdaterConfig =
            JsonConvert.DeserializeObject<UpdaterConfig>(
                File.ReadAllText(Path.Combine(BasePath, "UpdaterConfig.json")));

        /// <summary>
        /// Declared after UpdaterConfig because static fields initialize in text order; placed
        /// earlier, it would read a null config.
        /// </summary>
        public static readonly ServiceClient ServiceClient =
            new ServiceClient { BaseAddress = UpdaterConfig.ServerUrl };

        public static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File(Path.Combine(BasePath, "logs", "updater.log"))
                .CreateLogger();
        }
    }

    public class ServiceClient : WebClient
    {
        public string GetVersion()
        {
            // Trims so a trailing newline in the server's response does not become part of the
            // version.
            return DownloadString("version").Trim();
        }
    }

    public class UpdaterConfig
    {
        public string ServerUrl { get; set; }
        public WorkersConfig WorkersConfig { get; set; }
    }

    public class WorkersConfig
    {
        public UpdateServiceWorkersConfig UpdateServiceWorkers { get; set; }
    }

    public class UpdateServiceWorkersConfig
    {
        public double PluginServiceUpdateInterval { get; set; }
    }
}
