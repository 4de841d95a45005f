// Stand-in for Unity's Renderer, Material, Shader and Texture: the material a renderer draws with, its colour and texture.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;
        [System.NonSerialized] private bool m_Instanced;

        public bool enabled { get; set; } = true;

        // As in Unity, reading material gives this renderer its own copy of a shared material.
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Material != null)
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                m_Instanced = true;
                return m_Material;
            }
            set { m_Material = value; m_Instanced = true; }
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
        }
    }

    public class Shader : Object
    {
        private Shader() { }
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }
}
