// Unity engine stand-in: ParticleSystem, which plays and pauses but emits no particles;
// with playOnAwake it starts playing each time its object becomes active, and with the stop
// action Disable it deactivates its object once its duration has played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable }

    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }

            public Vector3 velocity { get; set; }

            public float remainingLifetime { get; set; }
        }

        private static readonly List<ParticleSystem> s_Timed = new List<ParticleSystem>();

        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private ParticleSystemStopAction m_StopAction;

        // Play state is the running system's, not serialized: a copy starts from playOnAwake.
        private bool m_Playing;
        private bool m_Paused;
        private bool m_Active;
        private float m_PlayedAt;

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                set { m_System.m_Duration = value; }
            }

            public ParticleSystemStopAction stopAction
            {
                set { m_System.m_StopAction = value; }
            }
        }

        public MainModule main => new MainModule(this);

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isPlaying => m_Playing;

        public bool isPaused => m_Paused;

        /// <summary>The engine's call each time the object becomes active.</summary>
        internal void Activated()
        {
            if (m_Active)
            {
                return;
            }
            m_Active = true;
            if (m_PlayOnAwake)
            {
                Play(false);
            }
        }

        /// <summary>The engine's call when the object stops being active: the system stops.</summary>
        internal void Deactivated()
        {
            m_Active = false;
            m_Playing = false;
            m_Paused = false;
        }

        /// <summary>The engine's call each frame: a system whose duration has played takes its stop action.</summary>
        internal static void Tick()
        {
            foreach (ParticleSystem system in s_Timed.ToArray())
            {
                if (system.m_Destroyed || !system.m_Playing)
                {
                    s_Timed.Remove(system);
                }
                else if (Time.time >= system.m_PlayedAt + system.m_Duration)
                {
                    s_Timed.Remove(system);
                    system.m_Playing = false;
                    system.gameObject.SetActive(false);
                }
            }
        }

        internal static void Reset() => s_Timed.Clear();

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (!system.m_Playing && !system.m_Paused)
                {
                    system.m_PlayedAt = Time.time;
                }
                if (system.m_StopAction != ParticleSystemStopAction.None && !s_Timed.Contains(system))
                {
                    s_Timed.Add(system);
                }
                system.m_Playing = true;
                system.m_Paused = false;
            }
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.m_Playing)
                {
                    system.m_Playing = false;
                    system.m_Paused = true;
                }
            }
        }

        public int GetParticles(Particle[] particles) => 0;

        public void SetParticles(Particle[] particles, int size) { }

        /// <summary>
        /// This system and, with children, the systems below it, going down through children that
        /// have a system as Unity does.
        /// </summary>
        private List<ParticleSystem> Systems(bool withChildren)
        {
            var systems = new List<ParticleSystem> { this };
            if (withChildren)
            {
                AddChildSystems(transform, systems);
            }
            return systems;
        }

        private static void AddChildSystems(Transform parent, List<ParticleSystem> systems)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                ParticleSystem system = child.GetComponent<ParticleSystem>();
                if (system != null)
                {
                    systems.Add(system);
                    AddChildSystems(child, systems);
                }
            }
        }
    }
}
