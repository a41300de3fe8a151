// Stand-in for MEC (More Effective Coroutines): coroutines of floats run on the engine's frames.
// A coroutine runs to its first yield at once, and resumes once game time reaches the time it
// yielded.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public static class Timing
    {
        private static readonly List<Entry> entries = new List<Entry>();

        public static void RunCoroutine(IEnumerator<float> coroutine)
        {
            Entry entry = new Entry { coroutine = coroutine };
            entries.Add(entry);
            Advance(entry);
        }

        /// <summary>
        /// The game time at which the coroutine that yields it goes on.
        /// </summary>
        public static float WaitForSeconds(float waitTime)
        {
            return SceneRuntime.time + waitTime;
        }

        internal static void Step()
        {
            foreach (Entry entry in entries.ToArray())
            {
                if (SceneRuntime.time >= entry.resumeAt)
                {
                    Advance(entry);
                }
            }
        }

        internal static void Clear()
        {
            entries.Clear();
        }

        private static void Advance(Entry entry)
        {
            bool running = false;
            SceneRuntime.Guard(() => running = entry.coroutine.MoveNext());
            if (running)
            {
                entry.resumeAt = entry.coroutine.Current;
            }
            else
            {
                entries.Remove(entry);
            }
        }

        private class Entry
        {
            public IEnumerator<float> coroutine;
            public float resumeAt;
        }
    }
}
