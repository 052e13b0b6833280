/*
 * Widens a gun's spread by a fixed step on each fire event and narrows it at a steady rate per
 * second, clamped between 0 and the gun's max spread. Each change is written to the
 * GunController's CurrentSpread. While the spread is positive, the crosshair grows by half the
 * spread on x and y. The rates and the cap are read once in Start from the gun's collected data.
 */
using UnityEngine;

namespace Guns
{
    public class ExpandCrosshair : MonoBehaviour
    {

        private float spreadIncreaseRate;
        private float spreadDecreaseRate;
        private float maxSpread;
        private GunController gunController;
        private CrossHairController crosshair;

        private float _currentSpread;
        /// <summary>
        /// The setter clamps the value and pushes it to the gun controller, so changes must go
        /// through this property rather than _currentSpread.
        /// </summary>
        private float currentSpread
        {
            get 
            {
                return _currentSpread;
            }
            set 
            {
                //clamp
                _currentSpread = Mathf.Clamp(value, 0f, maxSpread);
                if (gunController)
                {
                    gunController.CurrentSpread = currentSpread;
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            gunController = GetComponent<GunController>();
            gunController.onFire.AddListener(Expand);

            GunCollectedData collectedData = new GunCollectedData(GunInventoryTools.GetGun(gunController.gunID));
            this.maxSpread = collectedData.MaxSpread;
            this.spreadIncreaseRate = collectedData.SpreadIncreaseRate;
            this.spreadDecreaseRate = collectedData.SpreadDecreaseRate;

            crosshair = FindObjectOfType<UiGameplayController>().crosshair;
        }

        private void Expand()
        {
            currentSpread += spreadIncreaseRate;
        }

        private void Shrink()
        {
            currentSpread -= spreadDecreaseRate * Time.deltaTime;
        }

        // Update is called once per frame
        void Update()
        {
            // The scale is set after Shrink, so the frame that clamps the spread to 0 leaves the
            // crosshair at scale 1, and later frames skip the work.
            if (currentSpread > 0)
            {
                Shrink();
                // Example: a spread of 0.4 gives a scale of (1.2, 1.2, 1).
                crosshair.transform.localScale = Vector3.one + new Vector3(currentSpread / 2f, currentSpread / 2f, 0);
            }
        }
    }
}
