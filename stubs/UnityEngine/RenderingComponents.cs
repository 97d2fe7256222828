// Stand-in for Unity's Renderer, MeshRenderer, SkinnedMeshRenderer, Camera and the UnityEngine.Rendering enums: they keep their settings, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] _materials;
        [System.NonSerialized] bool _instanced;

        public bool enabled = true, receiveShadows = true, motionVectors = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public Rendering.LightProbeUsage lightProbeUsage = Rendering.LightProbeUsage.BlendProbes;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
        // No camera draws anything: a renderer counts as seen while it is enabled and active.
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Like Unity, the first read gives this renderer its own copies of the shared materials (a blank one if none was set).
        public Material[] materials
        {
            get
            {
                if (_materials == null || _materials.Length == 0) _materials = new Material[1];
                if (!_instanced)
                    for (int i = 0; i < _materials.Length; i++)
                        _materials[i] = _materials[i] == null ? new Material((Shader)null) : new Material(_materials[i]);
                _instanced = true;
                return _materials;
            }
            set { _materials = value; _instanced = false; }
        }
        public Material material
        {
            get { return materials[0]; }
            set { if (_materials == null || _materials.Length == 0) _materials = new Material[1]; _materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly System.Collections.Generic.Dictionary<int, float> _weights = new System.Collections.Generic.Dictionary<int, float>();
        public void SetBlendShapeWeight(int index, float value) { _weights[index] = value; }
        public void BakeMesh(Mesh mesh) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        public void Render() { }

        // A plain pinhole camera looking along its transform's forward over the stand-in's screen.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = Screen.height * 0.5f, t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var dir = new Vector3((position.x - Screen.width * 0.5f) / half * t, (position.y - half) / half * t, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
