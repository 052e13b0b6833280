/*
 * Holds the player's audio, sensitivity and language settings in a serializable form. Volumes are
 * clamped to 0 to 1. Sensitivity is stored raw, but it can also be set and read as a rate through
 * a linear mapping.
 */
using UnityEngine;

namespace PlayerData
{
    [System.Serializable]
    public class Configuration
    {
        public const float MAX = 1f;
        public const float MIN = 0f;
        public const float SENSITIVITY_DEFAULT = 7f;
        public const float SENSITIVITY_RATE_DEFAULT = 0.5f;
        public const float SENSITIVITY_MIN = 1f;

        [SerializeField]
        float musicVolume;
        [SerializeField]
        float sfxVolume;
        [SerializeField]
        float sensitivity;
        [SerializeField]
        Language language;

        public Configuration()
        {
            this.musicVolume = 0.5f;
            this.sfxVolume = 0.5f;
            // This goes through the rate setter, so the default rate of 0.5 stores a sensitivity
            // of 8.
            this.CurrentSensitivityRate = SENSITIVITY_RATE_DEFAULT;
            this.language = LanguageControl.defaultLanguage;
        }

        public float MusicVolume
        {
            get { return this.musicVolume; }
            set { this.musicVolume = Mathf.Clamp(value, MIN, MAX); }
        }

        public float SfxVolume
        {
            get { return this.sfxVolume; }
            set
            {
                this.sfxVolume = Mathf.Clamp(value, MIN, MAX);
                // Also applies the value to AudioListener.volume, the global output volume. The
                // constructor writes the field directly and leaves the listener unchanged.
                AudioListener.volume = this.sfxVolume;
            }
        }

        public Language CurrentLanguage
        {
            get
            {
                return this.language;
            }
            set { this.language = value; }
        }

        public float CurrentSensitivityRate
        {
            get
            {
                // The reverse of the setter: sensitivity 8 gives (8 - 1) / 7 * 0.5 = 0.5, so rates
                // round-trip, with rate 0 mapping to 1 and rate 1 to 15.
                return (this.sensitivity - SENSITIVITY_MIN) / SENSITIVITY_DEFAULT * SENSITIVITY_RATE_DEFAULT;
            }

            set
            {
                this.sensitivity = (SENSITIVITY_DEFAULT * 2) * value + SENSITIVITY_MIN;
            }
        }

        public float Sensitivity
        {
            get { return this.sensitivity; }
            // Unlike the volume setters, this one does not clamp.
            set { this.sensitivity = value; }
        }
    }
}
