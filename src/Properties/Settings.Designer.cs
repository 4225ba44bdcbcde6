namespace pumaService.Properties
{
    [System.Runtime.CompilerServices.CompilerGenerated()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string ConStr
        {
            get
            {
                return ((string)(this["ConStr"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaData")]
        public string DBName
        {
            get
            {
                return ((string)(this["DBName"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaDataMerkez")]
        public string DBNameMerkez
        {
            get
            {
                return ((string)(this["DBNameMerkez"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaDataKIOSK")]
        public string DBNameKIOSK
        {
            get
            {
                return ((string)(this["DBNameKIOSK"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaDataArsiv")]
        public string DBNameArsiv
        {
            get
            {
                return ((string)(this["DBNameArsiv"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaService.log")]
        public string LogFile
        {
            get
            {
                return ((string)(this["LogFile"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("pumaServiceDevir.log")]
        public string DevirLogFile
        {
            get
            {
                return ((string)(this["DevirLogFile"]));
            }
        }

        [System.Configuration.ApplicationScopedSetting()]
        [System.Configuration.DefaultSettingValue("DovizKur.txt")]
        public string KurDosyasi
        {
            get
            {
                return ((string)(this["KurDosyasi"]));
            }
        }
    }
}
