namespace Plugin.Extension {
    public static class Consts {
        /// <summary>
        /// Для передачи данных для регистрации лицензии
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;
        
        /// <summary>
        /// Пин пользователя iiko (тот, который будет сеять заказы)
        /// </summary>
        public const string IikoUserPin = "<IIKO_USER_PIN>";

        /// <summary>
        /// Error reports are sent to this address.
        /// </summary>
        public const string SentryDsn = "https://<SENTRY_PUBLIC_KEY>@sentry.example/57";
        /// <summary>
        /// Address of the log collector.
        /// </summary>
        public const string ElkUrl = "https://crm4rest.elk.example";
        /// <summary>
        /// The release version, release type, project, source and plugin names below are constants
        /// fixed at build time.
        /// </summary>
        public const string ReleaseVersion = "0.2.2";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-quademex";
        public const string SourceName = "plugin";
        public const string PluginName = "QuademexPlugin";
    }
}
