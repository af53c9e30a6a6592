// Stand-in for the Monocle engine: scenes, entities, coroutines and the math the module calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Monocle {
    public static class Engine {
        /// <summary>
        /// Fixed at 1920 by 1080 here; in Monocle, Width and Height report the resolution the game
        /// sets at startup.
        /// </summary>
        public const int Width = 1920, Height = 1080;
        public static float RawDeltaTime = 1f / 60f;
        public static Scene Scene;
    }

    public class Scene {
        public Tracker Tracker { get; } = new Tracker();
        public EntityList Entities { get; } = new EntityList();

        /// <summary>
        /// Adds at once and calls no hook here, while Monocle queues the entity until the list next
        /// updates and then calls its Added.
        /// </summary>
        public void Add(Entity entity) {
            entity.Scene = this;
            Entities.Add(entity);
        }

        // Over a copy, skipping what is removed mid-frame.
        public void Update() {
            foreach (var entity in Entities.ToArray().Where(entity => entity.Scene == this)) {
                entity.Update();
            }
        }

        public void Render() {
            Entities.ForEach(entity => entity.Render());
        }
    }

    public class EntityList : List<Entity> {
        public List<T> FindAll<T>() where T : Entity => this.OfType<T>().ToList();
    }

    // Holds only types marked for tracking; none are.
    public class Tracker {
        public Dictionary<Type, List<Entity>> Entities { get; } = new Dictionary<Type, List<Entity>>();
    }

    public class Entity {
        public Vector2 Position;
        public int Tag;
        public Scene Scene { get; internal set; }
        private readonly List<Component> components = new List<Component>();

        public void Add(Component component) => components.Add(component);

        public void RemoveSelf() {
            Scene?.Entities.Remove(this);
            Scene = null;
        }

        public void Update() => components.ForEach(component => component.Update());

        public virtual void Render() {
        }
    }

    public abstract class Component {
        public abstract void Update();
    }

    // Null waits a frame, a float waits that many seconds, an IEnumerator runs nested first.
    public class Coroutine : Component {
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        private float waitTimer;

        public Coroutine(IEnumerator routine) => routines.Push(routine);

        public override void Update() {
            if (waitTimer > 0f && (waitTimer -= Engine.RawDeltaTime) > 0f) {
                return;
            }
            while (routines.Count > 0) {
                var routine = routines.Peek();
                if (!routine.MoveNext()) {
                    routines.Pop();
                } else if (routine.Current is IEnumerator nested) {
                    routines.Push(nested);
                } else {
                    waitTimer = routine.Current as float? ?? 0f;
                    return;
                }
            }
        }
    }

    public static class Calc {
        public static float Approach(float value, float target, float maxMove) =>
            value > target ? Math.Max(value - maxMove, target) : Math.Min(value + maxMove, target);
    }

    public static class Ease {
        public static float SineIn(float t) => 1f - (float) Math.Cos(t * Math.PI / 2);
        public static float SineOut(float t) => (float) Math.Sin(t * Math.PI / 2);
    }
}
