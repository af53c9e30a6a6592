/*
 * Per-save session data for the module, with no fields.
 */
using Celeste.Mod;

namespace Celeste.Mod.RoomNames {
    public class RoomNamesModuleSession : EverestModuleSession {
        public RoomNamesModuleSession() {
        }
    }
}
