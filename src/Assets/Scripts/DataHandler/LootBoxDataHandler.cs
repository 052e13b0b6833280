/*
 * Loads the loot box config from a JSON TextAsset in Resources on Awake, prepares it, and marks
 * this object's DataLoadingTracker as loaded.
 */
using ApplicationCore.Singletons;
using UnityEngine;

namespace GlobalData
{
    public class LootBoxDataHandler : SingletonMonoBehaviour<LootBoxDataHandler>
    {
        private LootBoxConfig config;

        public LootBoxConfig Config
        {
            get { return this.config; }
        }

        private void Awake()
        {
            Debug.Log("LootBoxData: On creating object");
            this.config = this.LoadConfig("Data/LootBoxConfig");
            // Prepare runs before the tracker reports, so the config is already prepared by the
            // time loading counts as done.
            this.config.Prepare();
            this.GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();
        }

        private void OnDestroy()
        {
            Debug.Log("LootBoxData: On destroying object");
        }

        private LootBoxConfig LoadConfig(string path)
        {
            string jsonStr = Resources.Load<TextAsset>(path).text;
            return JsonUtility.FromJson<LootBoxConfig>(jsonStr);
        }
    }
}
