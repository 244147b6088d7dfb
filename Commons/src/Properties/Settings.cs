namespace Commons.Properties {

    internal sealed partial class Settings {

        public Settings() {
            // Mono saves a user setting still at its default as an empty value, so each one is
            // given its value before a save.
            this.SettingsSaving += delegate {
                foreach (global::System.Configuration.SettingsProperty p in this.Properties)
                    if (p.Attributes[typeof(global::System.Configuration.UserScopedSettingAttribute)] != null)
                        this[p.Name] = this[p.Name];
            };
        }
    }
}
