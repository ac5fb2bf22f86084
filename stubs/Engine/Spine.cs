// Plain stand-in for the Spine skeletal-animation runtime (Spine, Spine.Unity): slots with colours, a skin, and
// animations that fire their events at set times. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class EventData { public string name; }
    public class Event { public EventData Data; }
    public class SlotData { public string name; }

    public class Slot
    {
        public SlotData data;
        public Color color = Color.white;
        public void SetColor(Color c) => color = c;
    }

    public class Skeleton
    {
        public List<Slot> slots = new List<Slot>();
        public string Skin;
        public bool FlipX;
        /// <summary>
        /// Any name is accepted here, unlike Spine, which throws when the skeleton has no skin of
        /// that name.
        /// </summary>
        public void SetSkin(string skinName) => Skin = skinName;
    }

    public delegate void TrackEntryEventDelegate(AnimationState state, int trackIndex, Event e);

    public class AnimationState
    {
        readonly Dictionary<string, (float duration, (string name, float time)[] events)> animations;
        readonly Queue<(string name, bool loop)> queue = new Queue<(string, bool)>();
        bool loop;
        float time;

        public string Current { get; private set; }
        public event TrackEntryEventDelegate Event;

        public AnimationState(Dictionary<string, (float, (string, float)[])> animations) { this.animations = animations; }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queue.Clear();
            Start(animationName, loop);
        }

        /// <summary>
        /// The delay and track index are ignored here, unlike Spine, which times the queued entry
        /// by its delay. Here it starts only when the current animation reaches its end.
        /// </summary>
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay) => queue.Enqueue((animationName, loop));

        void Start(string animationName, bool loop)
        {
            Current = animationName;
            this.loop = loop;
            time = 0;
        }

        // Fires the events whose time the animation passes.
        internal void Update(float deltaTime)
        {
            if (Current == null || !animations.TryGetValue(Current, out var a)) return;
            float from = time;
            time += deltaTime;
            foreach (var e in a.events.Where(e => e.time > from && e.time <= time))
                Event?.Invoke(this, 0, new Spine.Event { Data = new EventData { name = e.name } });
            if (time < a.duration) return;
            if (queue.Count > 0) { var next = queue.Dequeue(); Start(next.name, next.loop); }
            else if (loop) time -= a.duration;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton;
        public AnimationState state;

        /// What the host gives: slot names, animations (length and timed events) and the starting animation.
        public string[] slotNames = new string[0];
        public Dictionary<string, (float, (string, float)[])> animations = new Dictionary<string, (float, (string, float)[])>();
        public string startingAnimation;

        void Awake()
        {
            skeleton = new Skeleton { slots = slotNames.Select(n => new Slot { data = new SlotData { name = n } }).ToList() };
            state = new AnimationState(animations);
            if (startingAnimation != null) state.SetAnimation(0, startingAnimation, true);
        }

        void Update() => state.Update(Time.deltaTime);
    }
}
