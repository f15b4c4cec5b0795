// Stand-in for Unity's ParticleSystem and Renderer (no Unity here): nothing is drawn; the Renderer keeps its sorting layer.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }
}
