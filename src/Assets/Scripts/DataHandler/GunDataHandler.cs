/*
 * Loads the gun configuration from a JSON TextAsset in Resources on Awake, exposes it through
 * Config, and then marks this object's DataLoadingTracker as loaded.
 */
using ApplicationCore.Singletons;
using UnityEngine;

namespace GlobalData
{
    public class GunDataHandler : SingletonMonoBehaviour<GunDataHandler>
    {
        private GunConfig gunConfig;

        public GunConfig Config
        {
            get { return this.gunConfig; }
        }

        private void Awake()
        {
            Debug.Log("GunData: On creating object");
            this.gunConfig = this.LoadConfig("Data/GunConfig");
            // Reached only if parsing succeeded, so Config is already set whenever the tracker
            // reports loaded.
            this.GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();
        }

        private void OnDestroy()
        {
            Debug.Log("GunData: On destroying object");
        }

        private GunConfig LoadConfig(string path)
        {
            string jsonStr = Resources.Load<TextAsset>(path).text;
            return JsonUtility.FromJson<GunConfig>(jsonStr);
        }
    }
}
