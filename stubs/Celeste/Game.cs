// Stand-in for the game: levels, rooms, tags, and a font that prints each draw.
using System;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste {
    public enum AreaMode {
        Normal,
        BSide,
        CSide
    }

    public struct AreaKey {
        public int ID;
        public AreaMode Mode;

        // With one level set, a chapter's index in it is its ID.
        public int GetRelativeIndex() => ID;
    }

    public class Session {
        public AreaKey Area;
    }

    public class Level : Scene {
        public Session Session;
    }

    public class LevelData {
        public string Name;
    }

    public static class Tags {
        public const int HUD = 1, Global = 2, FrozenUpdate = 4, PauseUpdate = 8, TransitionUpdate = 16;
    }

    public static class ActiveFont {
        // Monospace: 30 pixels a character, 60 a line.
        public static Vector2 Measure(string text) => new Vector2(text.Length * 30f, 60f);

        public static void DrawOutline(string text, Vector2 position, Vector2 justify, Vector2 scale, Color color, float stroke, Color strokeColor) {
            Console.WriteLine($"{text} at ({position.X}, {position.Y}) alpha {color.A / 255f:F2} outline {strokeColor.A / 255f:F2}");
        }
    }
}
