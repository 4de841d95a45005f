// Stand-in for Unity's Renderer, Material, Shader and Texture: the material a renderer draws with, its colour and texture.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
    }

    public class Shader : Object
    {
        private Shader() { }
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }
}
