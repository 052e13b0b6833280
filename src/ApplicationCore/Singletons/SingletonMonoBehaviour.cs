using UnityEngine;

namespace ApplicationCore.Singletons
{
    /// <summary>
    /// A MonoBehaviour that the whole game reaches through Instance. The instance is found when it is first
    /// asked for (the subclasses have their own Awake), and found again once the one it had is destroyed.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
