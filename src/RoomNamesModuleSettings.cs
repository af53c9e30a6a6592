/*
 * Holds the module's user-visible setting that switches room names on or off.
 */
using Celeste;
using Celeste.Mod;

namespace Celeste.Mod.RoomNames {
    public class RoomNamesModuleSettings : EverestModuleSettings {
        public bool Enabled { get; set; }
    }
}
