/*
 * Draws a message in the bottom-right corner of the HUD. It fades in, waits, fades out and then
 * removes itself. The static Show removes any tooltips already in the scene before adding the new
 * one.
 */
using Celeste;
using Microsoft.Xna.Framework;
using Monocle;
using System.Collections;
using System.Linq;

namespace Celeste.Mod.RoomNames {
    public class TooltipBottomRight : Entity {
        private const int Padding = 25;
        private readonly string message;
        private float alpha;
        private float unEasedAlpha;
        private readonly float duration;

        private TooltipBottomRight(string message, float duration = 1f) {
            this.message = message;
            this.duration = duration;
            var size = ActiveFont.Measure(message);
            // Places the text so that it ends 12.5 pixels (Padding / 2) in from the right and
            // bottom edges of the screen.
            Position = new Vector2(Engine.Width - size.X - Padding / 2f, Engine.Height - size.Y - Padding / 2f);
            // These update tags keep the fade running while the game is frozen, paused or in a
            // room transition, which is when the module calls Show.
            Tag = Tags.HUD | Tags.Global | Tags.FrozenUpdate | Tags.PauseUpdate | Tags.TransitionUpdate;
            Add(new Coroutine(Show()));
        }

        private IEnumerator Show() {
            while (alpha < 1f) {
                // Moves 5 units per unscaled second, so fading in takes about 0.2 s.
                unEasedAlpha = Calc.Approach(unEasedAlpha, 1f, Engine.RawDeltaTime * 5f);
                alpha = Ease.SineOut(unEasedAlpha);
                yield return null;
            }
            yield return Dismiss();
        }

        private IEnumerator Dismiss() {
            // Yielding a float makes the coroutine wait that many seconds.
            yield return duration;
            while (alpha > 0f) {
                unEasedAlpha = Calc.Approach(unEasedAlpha, 0f, Engine.RawDeltaTime * 5f);
                alpha = Ease.SineIn(unEasedAlpha);
                yield return null;
            }
            RemoveSelf();
        }

        public override void Render() {
            base.Render();
            // Cubing alpha for the outline makes it fade faster than the text.
            ActiveFont.DrawOutline(message, Position, Vector2.Zero, Vector2.One, Color.White * alpha, 2f, Color.Black * alpha * alpha * alpha);
        }

        public static void Show(string message, float duration = 1f) {
            var scene = Engine.Scene;
            if (scene != null) {
                // Scans the entity list when the tracker has no entry for this type.
                if (!scene.Tracker.Entities.TryGetValue(typeof(TooltipBottomRight), out var list)) {
                    list = scene.Entities.FindAll<TooltipBottomRight>().Cast<Entity>().ToList();
                }
                list.ForEach(entity => entity.RemoveSelf());
                scene.Add(new TooltipBottomRight(message, duration));
            }
        }
    }
}
