// Unity engine stand-in: AnimationCurve and Keyframe, as the engine defines them (evaluated linearly between keys).
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] m_Keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        // The keys are kept sorted by time.
        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = SortedCopy(keys);
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k.Length == 0)
                return 0F;
            if (time <= k[0].time)
                return k[0].value;
            int last = k.Length - 1;
            if (time >= k[last].time)
                return k[last].value;
            for (int i = 0; i < last; i++)
            {
                Keyframe a = k[i];
                Keyframe b = k[i + 1];
                if (time >= a.time && time <= b.time)
                {
                    float span = b.time - a.time;
                    if (span <= 0F)
                        return b.value;
                    float t = (time - a.time) / span;
                    return a.value + (b.value - a.value) * t;
                }
            }
            return k[last].value;
        }

        // OrderBy is a stable sort: keys at the same time keep their order.
        private static Keyframe[] SortedCopy(Keyframe[] keys) =>
            keys == null ? new Keyframe[0] : keys.OrderBy(k => k.time).ToArray();
    }
}
