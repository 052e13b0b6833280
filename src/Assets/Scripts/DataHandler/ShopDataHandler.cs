/*
 * Loads the shop config from a JSON TextAsset in Resources on Awake, exposes it through Config,
 * and then marks this object's DataLoadingTracker as loaded.
 */
using ApplicationCore.Singletons;
using UnityEngine;

namespace GlobalData
{
    public class ShopDataHandler : SingletonMonoBehaviour<ShopDataHandler>
    {
        private ShopConfig shopConfig;

        public ShopConfig Config
        {
            get { return this.shopConfig; }
        }

        private void Awake()
        {
            Debug.Log("ShopData: On creating object");
            this.shopConfig = this.LoadConfig("Data/ShopConfig");
            // Reached only if parsing succeeded, so Config is already set whenever the tracker
            // reports loaded.
            this.GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();
        }

        private void OnDestroy()
        {
            Debug.Log("ShopData: On destroying object");
        }

        private ShopConfig LoadConfig(string path)
        {
            string jsonStr = Resources.Load<TextAsset>(path).text;
            return JsonUtility.FromJson<ShopConfig>(jsonStr);
        }
    }
}
