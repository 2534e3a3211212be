// Stand-in for Unity's renderers and meshes (no drawing here): Renderer, SpriteRenderer, MeshRenderer
// and MeshFilter keep what the scripts set; a Mesh's geometry and a Material are never read, so they hold nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        public void SetVertices(List<Vector3> inVertices) { }
        public void SetTriangles(List<int> inTriangles, int submesh) { }
        public void SetUVs(int channel, List<Vector2> uvs) { }
    }

    public class Material : Object { }
}
