/*
 * Waits on the first screen until every DataLoadingTracker reports loaded, then switches to the
 * loading scene with the splash screen as its next target. The object survives the scene change;
 * it collects the trackers once in Awake and polls them every frame in Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GlobalData
{
	public class GlobalDataLoadingHandler : MonoBehaviour
	{
        private DataLoadingTracker[] dataLoadingTrackers;

        private void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
            // Trackers are collected only once, so any created after this Awake are not waited on.
            // An empty result passes the check at once.
            this.dataLoadingTrackers = GameObject.FindObjectsOfType<DataLoadingTracker>();
        }

        private void Update()
        {
            Debug.Log("---------------------------------------");
            if (this.AllDataHasBeenLoaded())
            {
                // Disabling the component first stops Update, so the scene load is requested only
                // once.
                this.enabled = false;
                this.ProgressToSplashScreen();
            }
        }

        private void ProgressToSplashScreen()
        {
            LoadingScene.nameNextScene = "SplashScreen";
            SceneManager.LoadScene("LoadingScene");
        }

        private bool AllDataHasBeenLoaded()
        {
            if (this.dataLoadingTrackers == null)
            {
                Debug.Log("GlobalDataLoadingHandler: Check your data setup at FirstScreen.unity");
                return false;
            }

            for (int i = 0; i < this.dataLoadingTrackers.Length; i++)
            {
                if (!this.dataLoadingTrackers[i].IsLoaded)
                {
                    Debug.Log("Data of " + this.dataLoadingTrackers[i].gameObject.name + " has not been loaded");
                    return false;
                }
            }

            return true;
        }
	}
}
