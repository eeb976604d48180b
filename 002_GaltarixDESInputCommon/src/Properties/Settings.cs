using System.Configuration;

namespace Galtarix.DES.Input.Common.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
            // Mono's settings provider writes a setting that this process never assigned with an
            // empty value; each setting is given its own value again before it is saved.
            this.SettingsSaving += (sender, e) => {
                foreach (SettingsProperty property in this.Properties) {
                    this[property.Name] = this[property.Name];
                }
            };
        }
    }
}
