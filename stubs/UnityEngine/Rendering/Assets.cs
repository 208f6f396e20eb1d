// Unity engine stand-in: the drawing assets as plain data: Material (texture offsets) and Sprite.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private List<string> m_OffsetNames = new List<string>();
        [SerializeField] private List<Vector2> m_Offsets = new List<Vector2>();

        // Stand-in's own: Unity makes materials from a shader, which is not kept here.
        public Material() { }

        /// <summary>A copy of the source's properties (used for a renderer's own material).</summary>
        internal Material(Material source)
        {
            m_OffsetNames.AddRange(source.m_OffsetNames);
            m_Offsets.AddRange(source.m_Offsets);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            int index = m_OffsetNames.IndexOf(name);
            if (index < 0)
            {
                m_OffsetNames.Add(name);
                m_Offsets.Add(value);
            }
            else
            {
                m_Offsets[index] = value;
            }
        }
    }

    public sealed class Sprite : Object
    {
        // Stand-in's own: a sprite with no image, for the host to hand out.
        public Sprite() { }
    }
}
