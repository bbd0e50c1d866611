using System.Configuration;

namespace WinSeediForms.Properties {
    public sealed partial class Settings {
        /// <summary>
        /// Mono saves a setting that still holds its default as an empty value, which the next
        /// start reads as "" instead of the drive letter. Each setting is given its own value
        /// first, so that the value itself is saved.
        /// </summary>
        public override void Save() {
            foreach (SettingsPropertyValue value in PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }
    }
}
