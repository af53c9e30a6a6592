// Stand-in for the Everest mod loader. TransitionTo raises what the game's level raises on a room change.
using System;
using Microsoft.Xna.Framework;

namespace Celeste.Mod {
    public abstract class EverestModule {
        public EverestModuleSettings _Settings { get; set; }
        public EverestModuleSession _Session { get; set; }
        public virtual Type SettingsType => null;
        public virtual Type SessionType => null;

        public abstract void Load();
        public abstract void Unload();
    }

    public class EverestModuleSettings {
    }

    public class EverestModuleSession {
    }

    public static class Everest {
        public static class Events {
            public static class Level {
                public static event Action<global::Celeste.Level, LevelData, Vector2> OnTransitionTo;

                public static void TransitionTo(global::Celeste.Level level, LevelData next, Vector2 direction) =>
                    OnTransitionTo?.Invoke(level, next, direction);
            }
        }
    }
}
