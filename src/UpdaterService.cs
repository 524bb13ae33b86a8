/*
 * Windows service host that initializes logging on start, creates the periodic update worker and
 * disposes it on stop. The service name comes from the updater install helper.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using App.Helpers.Updater;
using Serilog;
using UpdaterService.Workers;

namespace UpdaterService
{
    public class UpdaterService : ServiceBase
    {
        private UpdateServiceWorker _updateServiceWorker;
        private IContainer components;

        public UpdaterService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            // The logger is set up before the try block so the catch below can record a failed
            // worker construction.
            App.AppContext.InitializeLogger();
            
            try
            {
                Log.Information("Starting...");
                _updateServiceWorker = new UpdateServiceWorker();
            }
            catch (Exception e)
            {
                Log.Error(e, e.Message);
                // Rethrowing makes the service start fail rather than keep running without a
                // worker.
                throw;
            }
        }

        protected override void OnStop()
        {
            Log.Information("Stoping...");
            // The null-conditional is needed because OnStart may have thrown before the worker was
            // assigned.
            _updateServiceWorker?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ServiceName = UpdaterInstallHelper.UpdaterServiceName;
        }
    }
}
