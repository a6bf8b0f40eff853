// Stand-in for Unity's Animator (engine, plain stand-in): keeps the played state and sends that state's events, added by the scene builder with AddEvent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal class StateEvent
        {
            public string stateName;
            public float time;
            public string functionName;
        }

        List<StateEvent> events = new List<StateEvent>();
        int plays;

        public float speed = 1f;

        public string state { get; private set; }

        // Stand-in only: the clip of stateName calls functionName on this object at that many seconds.
        public void AddEvent(string stateName, float time, string functionName)
        {
            events.Add(new StateEvent { stateName = stateName, time = time, functionName = functionName });
        }

        /// <summary>
        /// layer is ignored here, while Unity plays the state on the given layer.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName == state && float.IsNegativeInfinity(normalizedTime))
            {
                return;
            }
            state = stateName;
            plays++;
            List<StateEvent> pending = events.FindAll(e => e.stateName == stateName);
            pending.Sort((a, b) => a.time.CompareTo(b.time));
            if (pending.Count > 0)
            {
                Advance(plays, 0f, pending);
            }
        }

        void Advance(int play, float elapsed, List<StateEvent> pending)
        {
            Engine.Later(() =>
            {
                if (this == null || play != plays)
                {
                    return;
                }
                if (enabled && gameObject.activeInHierarchy)
                {
                    elapsed += Time.deltaTime * speed;
                    while (pending.Count > 0 && pending[0].time <= elapsed && play == plays)
                    {
                        string functionName = pending[0].functionName;
                        pending.RemoveAt(0);
                        SendMessage(functionName);
                    }
                }
                if (pending.Count > 0 && play == plays)
                {
                    Advance(play, elapsed, pending);
                }
            });
        }
    }
}
