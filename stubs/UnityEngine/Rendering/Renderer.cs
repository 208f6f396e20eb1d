// Unity engine stand-in: Renderer, SpriteRenderer and MeshRenderer as plain data (nothing is drawn):
// sorting, materials, and bounds taken from the transform.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private Material m_SharedMaterial;

        // The material this renderer made for itself; not serialized, so a copy makes its own.
        private Material m_OwnMaterial;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value ?? "Default"; }
        }

        /// <summary>
        /// This renderer's own material: on first use, a copy of the shared one (or a new one when
        /// there is none) that replaces it on this renderer only.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_OwnMaterial == null || m_SharedMaterial != m_OwnMaterial)
                {
                    m_OwnMaterial = m_SharedMaterial == null
                        ? new Material { name = "Default-Material (Instance)" }
                        : new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" };
                    m_SharedMaterial = m_OwnMaterial;
                }
                return m_OwnMaterial;
            }
        }

        /// <summary>No mesh or sprite size here: a box at the position, as large as the scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class MeshRenderer : Renderer { }
}
