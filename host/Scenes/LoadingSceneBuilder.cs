using UnityEngine;

namespace Host.Scenes
{
    /// <summary>LoadingScene: the LoadingScene component with its info text; it loads the next scene.</summary>
    public static class LoadingSceneBuilder
    {
        public static void Build()
        {
            GameObject go = Inspector.Child(null, "Loading");
            tk2dTextMesh text = Inspector.Child<tk2dTextMesh>(go.transform, "TextInfo");
            text.text = "Loading...";
            go.AddComponent<LoadingScene>().textInfo = text;
        }
    }
}
