/*
 * Builds the tutorial assets and the gameplay tutorial popup. Tutorials makes one Tutorial per
 * entry in Kinds, with ids by position, and builds a step panel for each step, where the first
 * panel of a delayed kind starts hidden. Popup builds the level popup under a canvas: it finds
 * LevelSpecificTutorial by name through reflection, fills an array of two entries for levels 0 and
 * 101, and wires the speech text, the HUD and a Continue button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The tutorials: the assets the first screen's TutorialController holds (one per Tutorial kind, named after it,
    /// with its step panels: a TutorialPanel whose "Panel/Mask" button steps on), and the level popup of GameplayLogic.
    /// </summary>
    public static class TutorialBuilder
    {
        /// <summary>Each kind with its number of steps; the first step of some opens late (and may give an item first).</summary>
        private static readonly (Type type, int steps, bool delayed, ItemType item)[] Kinds =
        {
            (typeof(TutorialPhase2), 2, false, ItemType.Gold), (typeof(TutorialPhase3), 2, false, ItemType.Gold),
            (typeof(TutorialPhase4), 1, true, ItemType.Heal), (typeof(TutorialPhase5), 1, false, ItemType.Gold),
            (typeof(TutorialUpgradeGun), 1, false, ItemType.Gold), (typeof(TutorialPhase7), 1, false, ItemType.Gold),
            (typeof(TutorialPhase8), 3, false, ItemType.Gold), (typeof(TutorialEquipGun), 2, false, ItemType.Gold),
            (typeof(TutorialPhase9), 1, true, ItemType.AttackBooster), (typeof(TutorialPhase10), 3, false, ItemType.Gold),
            (typeof(TutorialEquipItem), 3, false, ItemType.Gold), (typeof(TutorialPhase12), 1, true, ItemType.Gold),
            (typeof(TutorialPhase14), 4, true, ItemType.Gold)
        };

        /// <summary>
        /// The id comes from the list's count before the add, so ids follow the order of Kinds:
        /// TutorialPhase2 is 1 and TutorialPhase14 is 13.
        /// </summary>
        public static List<Tutorial> Tutorials()
        {
            List<Tutorial> tutorials = new List<Tutorial>();
            foreach ((Type type, int steps, bool delayed, ItemType item) in Kinds)
            {
                Tutorial tutorial = (Tutorial)ScriptableObject.CreateInstance(type);
                tutorial.name = type.Name;
                tutorial.id = tutorials.Count + 1;
                GameObject[] panels = new GameObject[steps];
                for (int i = 0; i < steps; i++)
                {
                    // Both values are declared inside the loop, so each lambda captures its own
                    // copies; TutorialPhase14 gives the steps "TutorialPhase14_0" to "_3", and
                    // only _0 is late.
                    string name = type.Name + "_" + i;
                    bool late = delayed && i == 0;
                    panels[i] = Engine.BuildAsset(() => Step(name, late, item));
                }
                Inspector.Set(tutorial, "tutorials", panels);
                tutorials.Add(tutorial);
            }
            return tutorials;
        }

        /// <summary>
        /// A delayed step's "Panel" starts inactive, and the panel's Mask button sends
        /// OnClickMaskBtn to the TutorialPanel.
        /// </summary>
        private static GameObject Step(string name, bool delayed, ItemType item)
        {
            TutorialPanel panel = Ui.Add<TutorialPanel>(null, name);
            GameObject shown = Ui.Go(panel.transform, "Panel", !delayed);
            Inspector.Set(panel, "tutorialPanel", shown);
            Inspector.Set(panel, "itemType", item);
            Ui.Button(shown.transform, "Mask", "Tap", panel, "OnClickMaskBtn");
            return panel.gameObject;
        }

        /// <summary>The level popup ("UIGroup/Canvas/TutorialPopup"): the speech, the tutorials of levels 0 and 101, Continue.</summary>
        public static TutorialPopupController Popup(Transform canvas, UiGameplayController hud)
        {
            TutorialPopupController popup = Ui.Add<TutorialPopupController>(canvas, "TutorialPopup");
            popup.gameObject.SetActive(false);
            Transform background = Ui.Go(popup.transform, "Background").transform;
            // Assembly.GetType returns null when no type has that name, and Array.CreateInstance
            // would then throw.
            Type levelType = typeof(TutorialPopupController).Assembly.GetType("LevelSpecificTutorial");
            Array levels = Array.CreateInstance(levelType, 2);
            string[] ids = { "0", "101" };
            Transform tutorials = Ui.Go(background, "Tutorials").transform;
            for (int i = 0; i < ids.Length; i++)
            {
                GameObject ui = Ui.Go(tutorials, ids[i], false);
                // Only the level 0 entry gets the hand and fire texts.
                if (i == 0)
                {
                    Ui.Add<Text>(ui.transform, "HandText");
                    Ui.Add<Text>(ui.transform, "FireText");
                }
                // Passing true lets Activator use a non-public parameterless constructor.
                object level = Activator.CreateInstance(levelType, true);
                Inspector.Set(level, "uiObject", ui);
                Inspector.Set(level, "key", "tutorial_level_" + ids[i]);
                levels.SetValue(level, i);
            }
            Inspector.Set(popup, "levelSpecificTutorials", levels);
            SpeechText speech = Ui.Add<SpeechText>(background, "Speech");
            Inspector.Set(speech, "textComponent", speech.gameObject.AddComponent<Text>());
            Inspector.Set(speech, "speechAnimTime", 1f);
            Inspector.Set(popup, "speechText", speech);
            Inspector.Set(popup, "mainUI", hud);
            // With a null label the button gets no tk2d text, and a UI Text child is added under
            // it instead.
            Ui.Add<Text>(Ui.Button(background, "Continue", null, popup, "Continue").transform, "Text");
            return popup;
        }
    }
}
