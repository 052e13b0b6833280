/*
 * Loads the recharge bonus and subscription configs from JSON TextAssets in Resources on Awake,
 * exposes them read-only, and then marks this object's DataLoadingTracker as loaded.
 */
using ApplicationCore.Singletons;
using UnityEngine;

namespace GlobalData
{
    public class EventDataHandler : SingletonMonoBehaviour<EventDataHandler>
    {
        private RechargeBonusConfig rechargeBonusConfig;
        private SubcriptionConfig subcriptionConfig;

        public RechargeBonusConfig RechargeBonus
        {
            get { return this.rechargeBonusConfig; }
        }

        public SubcriptionConfig Subcription
        {
            get
            {
                return this.subcriptionConfig;
            }
        }

        private void Awake()
        {
            Debug.Log("ShopData: On creating object");
            this.rechargeBonusConfig = this.LoadConfig<RechargeBonusConfig>("Data/RechargeBonusConfig");
            this.subcriptionConfig = this.LoadConfig<SubcriptionConfig>("Data/SubcriptionConfig");
            // Runs only if both loads succeed. A missing resource makes Resources.Load return null
            // and the .text access throw, so the tracker never reports and the global loader keeps
            // waiting.
            this.GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();
        }

        private void OnDestroy()
        {
            Debug.Log("ShopData: On destroying object");
        }

        private T LoadConfig<T>(string path)
        {
            string jsonStr = Resources.Load<TextAsset>(path).text;
            return JsonUtility.FromJson<T>(jsonStr);
        }
    }
}
