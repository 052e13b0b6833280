using UnityEngine;

namespace Host.Scenes
{
    /// <summary>SplashScreen: the SplashScreen component, its story popup and the tap-to-play button.</summary>
    public static class SplashScreenBuilder
    {
        public static void Build()
        {
            GameObject root = Inspector.Child(null, "SplashScreen");
            SplashScreen splash = root.AddComponent<SplashScreen>();
            Inspector.Child<tk2dTextMesh>(root.transform, "Title").text = "DUUM";

            Story.StoryPopup story = Inspector.Child<Story.StoryPopup>(root.transform, "StoryPopup");
            GameObject container = Inspector.Child(story.transform, "StoryContainer");
            Inspector.Child<tk2dTextMesh>(container.transform, "StoryText").text = "The invasion has begun...";
            container.SetActive(false);
            Inspector.Set(story, "storyContainer", container);
            Inspector.Set(story, "duration", 3f);
            Inspector.Set(splash, "storyPopup", story);

            Button(root.transform, "TapToPlay", "Tap to play", root, "clickTapToPlay");
        }

        /// <summary>A tk2d button whose click sends a message by name, as the inspector wires it.</summary>
        public static tk2dUIItem Button(Transform parent, string name, string label, GameObject target, string method)
        {
            tk2dUIItem item = Inspector.Child<tk2dUIItem>(parent, name);
            item.sendMessageTarget = target;
            item.SendMessageOnClickMethodName = method;
            if (label != null)
            {
                Inspector.Child<tk2dTextMesh>(item.transform, "Text").text = label;
            }
            return item;
        }
    }
}
