// Stand-in for the Unity engine's AnimationClip: a length in seconds; holds no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
