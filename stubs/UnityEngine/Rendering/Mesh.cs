// Unity engine stand-in: Mesh (vertices, triangles and colours, checked as Unity checks them)
// and MeshFilter, which holds one.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] m_Vertices = new Vector3[0];
        [SerializeField] private int[] m_Triangles = new int[0];
        [SerializeField] private Color[] m_Colors = new Color[0];

        public Mesh() { }

        /// <summary>A copy of the source's data (used for a MeshFilter's own mesh).</summary>
        internal Mesh(Mesh source)
        {
            m_Vertices = (Vector3[])source.m_Vertices.Clone();
            m_Triangles = (int[])source.m_Triangles.Clone();
            m_Colors = (Color[])source.m_Colors.Clone();
        }

        /// <summary>
        /// Setting fewer vertices than the triangles use is refused; the colours follow a change of the
        /// vertex count.
        /// </summary>
        public Vector3[] vertices
        {
            set
            {
                Vector3[] v = value ?? new Vector3[0];
                foreach (int index in m_Triangles)
                {
                    if (index >= v.Length)
                    {
                        Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
                        return;
                    }
                }
                if (m_Colors.Length > 0 && m_Colors.Length != v.Length)
                {
                    Array.Resize(ref m_Colors, v.Length);
                }
                m_Vertices = (Vector3[])v.Clone();
            }
        }

        /// <summary>Null clears them; a count that is not a multiple of 3 or an index past the vertices is refused.</summary>
        public int[] triangles
        {
            set
            {
                int[] t = value ?? new int[0];
                if (t.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int index in t)
                {
                    if (index < 0 || index >= m_Vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " +
                            t.Length + ", VertexCount: " + m_Vertices.Length);
                        return;
                    }
                }
                m_Triangles = (int[])t.Clone();
            }
        }

        /// <summary>Null or empty clears them; otherwise there must be one per vertex.</summary>
        public Color[] colors
        {
            set
            {
                if (SizeFits(value, "colors"))
                {
                    m_Colors = value == null ? new Color[0] : (Color[])value.Clone();
                }
            }
        }

        private bool SizeFits(Array channel, string name)
        {
            if (channel == null || channel.Length == 0 || channel.Length == m_Vertices.Length)
            {
                return true;
            }
            Debug.LogError("Mesh." + name + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
            return false;
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        // The mesh this filter made for itself; not serialized, so a copy makes its own.
        private Mesh m_OwnMesh;

        /// <summary>
        /// This filter's own mesh: on first use, a copy of the shared one (or a new empty one when
        /// there is none) that replaces it on this filter only.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (m_OwnMesh == null || m_Mesh != m_OwnMesh)
                {
                    m_OwnMesh = m_Mesh == null ? new Mesh() : new Mesh(m_Mesh) { name = m_Mesh.name + " Instance" };
                    m_Mesh = m_OwnMesh;
                }
                return m_OwnMesh;
            }
            set
            {
                m_Mesh = value;
                m_OwnMesh = value;
            }
        }
    }
}
