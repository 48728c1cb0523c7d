// Stand-in for Unity's Texture, Texture2D, Material and Shader (engine, not served by any registry): no pixels are drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class Shader : Object {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name yields a shader, made on first use, whereas Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader) || !shader) shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) {
            this.shader = shader;
            name = shader.name;
        }
    }
}
