/*
 * Builds the splash scene. It makes a LanguageControl object that also carries ObjDontDestroy, and
 * a SplashScreen root with a title, a story popup whose container starts hidden and whose duration
 * is 3, and a tap-to-play button that sends clickTapToPlay to the splash.
 */
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>SplashScreen: the SplashScreen component, its story popup and the tap-to-play button.</summary>
    public static class SplashScreenBuilder
    {
        public static void Build()
        {
            GameObject language = Inspector.Child(null, "LanguageControl");
            language.AddComponent<ObjDontDestroy>();
            language.AddComponent<LanguageControl>();

            GameObject root = Inspector.Child(null, "SplashScreen");
            SplashScreen splash = root.AddComponent<SplashScreen>();
            Inspector.Child<tk2dTextMesh>(root.transform, "Title").text = "DUUM";

            Story.StoryPopup story = Inspector.Child<Story.StoryPopup>(root.transform, "StoryPopup");
            GameObject container = Inspector.Child(story.transform, "StoryContainer");
            Inspector.Child<tk2dTextMesh>(container.transform, "StoryText").text = "The invasion has begun...";
            // The story container is hidden before it is handed to the popup.
            container.SetActive(false);
            Inspector.Set(story, "storyContainer", container);
            Inspector.Set(story, "duration", 3f);
            Inspector.Set(splash, "storyPopup", story);

            Ui.Button(root.transform, "TapToPlay", "Tap to play", splash, "clickTapToPlay");
        }
    }
}
