/*
 * Registers the Windows service at install time. InitializeComponent builds a process installer
 * that runs as LocalSystem and a service installer for "puma Hizmeti" that starts automatically,
 * with Uygulama.Surum in its description, and adds both to Installers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace pumaService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) 
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pumaServiceProcessInstaller = new ServiceProcessInstaller();
            this.pumaServiceInstaller = new ServiceInstaller();

            // pumaServiceProcessInstaller
            this.pumaServiceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.pumaServiceProcessInstaller.Password = null;
            this.pumaServiceProcessInstaller.Username = null;

            // pumaServiceInstaller
            this.pumaServiceInstaller.Description = "PumaService: " + Uygulama.Surum;
            this.pumaServiceInstaller.DisplayName = "puma Hizmeti";
            this.pumaServiceInstaller.ServiceName = "puma Hizmeti";
            this.pumaServiceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new Installer[] { this.pumaServiceProcessInstaller, this.pumaServiceInstaller });
        }

        private IContainer components;

        private ServiceProcessInstaller pumaServiceProcessInstaller;
        private ServiceInstaller pumaServiceInstaller;
    }
}
