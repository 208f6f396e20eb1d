// Unity engine stand-in: Animator with no animation: it keeps the state last played and the
// parameters last set (a trigger stays set, as nothing consumes it here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The running state of the controller, not serialized: a copy starts afresh, as in Unity.
        private string m_StateName;
        private readonly HashSet<string> m_Triggers = new HashSet<string>();
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public void Play(string stateName) => m_StateName = stateName;

        public void Play(string stateName, int layer, float normalizedTime) => m_StateName = stateName;

        public void SetTrigger(string name) => m_Triggers.Add(name);

        public void SetBool(string name, bool value) => m_Bools[name] = value;

        public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool value) && value;

        public void SetFloat(string name, float value) => m_Floats[name] = value;

        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float value) ? value : 0f;

        // Stand-in's own: the state last given to Play, or null, for the host to check.
        public string GetCurrentStateName() => m_StateName;

        // Stand-in's own: whether a trigger is set and not yet reset, for the host to check.
        public bool IsTriggerSet(string name) => m_Triggers.Contains(name);
    }
}
