// Stand-in for Unity's Post Processing Stack (v1): the behaviour on the camera and its profiles,
// with the screen-space reflection settings that the game changes. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile : Object
    {
        public ScreenSpaceReflectionModel screenSpaceReflection = new ScreenSpaceReflectionModel();

        public PostProcessingProfile(string name) { this.name = name; }
    }

    public class ScreenSpaceReflectionModel
    {
        public struct ReflectionSettings
        {
            public float maxDistance;
        }

        /// <summary>A struct: read, change and assign back.</summary>
        public struct Settings
        {
            public ReflectionSettings reflection;
        }

        public Settings settings { get; set; }
    }
}
