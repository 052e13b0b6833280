// Stand-in for Spine's animation state (Spine.AnimationState, TrackEntry): keeps, per track, the animation
// playing and the ones queued after it. Visual only: an animation that does not loop is over at the next update,
// and the next queued one takes its place.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        internal readonly string animationName;
        internal readonly bool loop;

        internal TrackEntry(string animationName, bool loop)
        {
            this.animationName = animationName;
            this.loop = loop;
        }
    }

    public class AnimationState
    {
        private readonly SortedDictionary<int, TrackEntry> current = new SortedDictionary<int, TrackEntry>();
        private readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

        /// <summary>Plays the animation on the track at once, dropping what was queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            current[trackIndex] = entry;
            Queue(trackIndex).Clear();
            return entry;
        }

        /// <summary>Queues the animation after the track's current one (at once if the track is empty).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            if (!current.ContainsKey(trackIndex))
            {
                current[trackIndex] = entry;
            }
            else
            {
                Queue(trackIndex).Enqueue(entry);
            }
            return entry;
        }

        /// <summary>Moves each track whose animation does not loop on to its next queued animation.</summary>
        internal void Update(float delta)
        {
            foreach (int track in new List<int>(current.Keys))
            {
                Queue<TrackEntry> next = Queue(track);
                if (!current[track].loop && next.Count > 0)
                {
                    current[track] = next.Dequeue();
                }
            }
        }

        /// <summary>The animation names playing, track by track ("idle", or "idle+aim" for two tracks).</summary>
        internal string Describe()
        {
            List<string> names = new List<string>();
            foreach (TrackEntry entry in current.Values)
            {
                names.Add(entry.animationName);
            }
            return string.Join("+", names);
        }

        private Queue<TrackEntry> Queue(int trackIndex)
        {
            Queue<TrackEntry> q;
            if (!queued.TryGetValue(trackIndex, out q))
            {
                queued[trackIndex] = q = new Queue<TrackEntry>();
            }
            return q;
        }
    }
}
