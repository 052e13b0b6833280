/*
 * A per-object flag that a data handler sets once its data is loaded and that
 * GlobalDataLoadingHandler polls; nothing shown resets it.
 */
using UnityEngine;

namespace GlobalData
{
    public class DataLoadingTracker : MonoBehaviour
    {
        private bool isLoaded;

        public bool IsLoaded
        {
            get { return this.isLoaded; }
        }

        public void SetDataLoadedSuccessfully()
        {
            this.isLoaded = true;
        }
    }
}
