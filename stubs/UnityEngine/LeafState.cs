// Stand-in for the Unity engine (UnityEngine): clears the statics of the leaf parts (layers, GUI labels,
// shaders, trigger overlaps). Host.Reset calls it.
namespace UnityEngine
{
    internal static class LeafState
    {
        internal static void Reset()
        {
            LayerMask.ResetLayers();
            GUI.ResetLabels();
            Shader.ResetShaders();
            Physics.ResetOverlaps();
        }
    }
}
