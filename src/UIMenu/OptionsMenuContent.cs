/*
 * Options screen that binds toggles and sliders to the master audio listener, the music, effects
 * and stadium audio sources, and vibration. InternalInitialize loads master volume, master mute
 * and vibration from PlayerPrefs into the live settings, then copies all current values into the
 * controls. The UI callbacks apply each change immediately, and InternalDeactivate writes
 * everything back to PlayerPrefs. Volume toggles mean muted, while the stored mute flags are
 * inverted, with 1 meaning sound on.
 */
using UnityEngine;

namespace UIMenu
{
    public class OptionsMenuContent : IMenuContent
    {
        /// <summary>
        /// PlayerPrefs key for vibration; a stored 1 means enabled, and 1 is the default.
        /// </summary>
        private static readonly string VibrationPPref = "Vibration";

        [SerializeField]
        UIToggle VibrationCheckbox;
        [SerializeField]
        UIToggle MainCheckbox;
        [SerializeField]
        UIToggle MusicCheckbox;
        [SerializeField]
        UIToggle GameFXCheckbox;
        [SerializeField]
        UIToggle StadiumCheckbox;
        [SerializeField]
        UISlider MainVolume;
        [SerializeField]
        UISlider MusicVolume;
        [SerializeField]
        UISlider GameFXVolume;
        [SerializeField]
        UISlider StadiumVolume;

        protected override void InternalInitialize()
        {
            InitValues();
        }

        private void InitValues()
        {
            // With nothing saved, the defaults are volume 0.5 and not muted.
            AudioListener.volume = PlayerPrefs.GetFloat("MainVolume", 0.5f);
            // A stored 1 means sound on, so the default 1 gives pause false and a stored 0 gives
            // pause true.
            AudioListener.pause = (PlayerPrefs.GetInt("MainMuted", 1) == 1 ? false : true);
            MainVolume.value = AudioListener.volume;
            // The main toggle reads as muted: checked means the listener is paused.
            MainCheckbox.value = AudioListener.pause;

            // Sub-source volumes and mute states come from the audio source classes, not from
            // PlayerPrefs.
            MusicVolume.value = MusicAudioSource.Volume;
            MusicCheckbox.value = MusicAudioSource.MuteState;
            GameFXVolume.value = GameFXAudioSource.Volume;
            GameFXCheckbox.value = GameFXAudioSource.MuteState;
            StadiumVolume.value = StadiumAudioSource.Volume;
            StadiumCheckbox.value = StadiumAudioSource.MuteState;
            
			Vibration.enabled = (PlayerPrefs.GetInt(OptionsMenuContent.VibrationPPref, 1) == 0 ? false : true);
			VibrationCheckbox.value = Vibration.enabled;
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            // Settings are persisted only when the screen is hidden.
            SavePlayerPrefs();
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "OptionsMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc()
        {
            base.Dealloc();
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("OptionsMenuContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("OptionsMenuContent", OnTextureLoadRequestCompleted);
        }

        private void SavePlayerPrefs()
        {
            // A checked (muted) toggle is saved as 0, matching the inverted read in InitValues.
            PlayerPrefs.SetInt("MainMuted", MainCheckbox.value ? 0 : 1);
            PlayerPrefs.SetFloat("MainVolume", MainVolume.value);
            PlayerPrefs.SetInt("MusicMuted", MusicCheckbox.value ? 0 : 1);
            // Sub-volumes are saved from the audio sources, which the slider callbacks keep equal
            // to the sliders.
            PlayerPrefs.SetFloat("MusicVolume", MusicAudioSource.Volume);
            PlayerPrefs.SetInt("GameFxMuted", GameFXCheckbox.value ? 0 : 1);
            PlayerPrefs.SetFloat("GameFxVolume", GameFXAudioSource.Volume);
            PlayerPrefs.SetInt("StadiumMuted", StadiumCheckbox.value ? 0 : 1);
            PlayerPrefs.SetFloat("StadiumVolume", StadiumAudioSource.Volume);
            PlayerPrefs.SetInt(OptionsMenuContent.VibrationPPref, VibrationCheckbox.value ? 1 : 0);
        }

        public void OnMainVolumeChanged()
        {
            AudioListener.volume = MainVolume.value;
        }

        public void OnMusicVolumeChanged()
        {
            MusicAudioSource.Volume = MusicVolume.value;
        }

        public void OnGameFXVolumeChanged()
        {
            GameFXAudioSource.Volume = GameFXVolume.value;
        }

        public void OnStadiumVolumeChanged()
        {
            StadiumAudioSource.Volume = StadiumVolume.value;
        }
        
        
        public void OnMainMuteChanged()
        {
            // A muted master hides its own slider and every sub-control. Each sub-slider shows
            // only when neither the master nor its own toggle is muted; with the master on and
            // music muted, only the music slider is hidden.
            MainVolume.gameObject.SetActive(!MainCheckbox.value);
            AudioListener.pause = MainCheckbox.value;

            MusicCheckbox.gameObject.SetActive(!MainCheckbox.value);
            MusicVolume.gameObject.SetActive(!MainCheckbox.value && !MusicCheckbox.value);

            GameFXCheckbox.gameObject.SetActive(!MainCheckbox.value);
            GameFXVolume.gameObject.SetActive(!MainCheckbox.value && !GameFXCheckbox.value);

            StadiumCheckbox.gameObject.SetActive(!MainCheckbox.value);
            StadiumVolume.gameObject.SetActive(!MainCheckbox.value && !StadiumCheckbox.value);
        }

        public void OnMusicMuteChanged()
        {
            // The same visibility rule as in OnMainMuteChanged, re-evaluated for this channel
            // alone.
            MusicVolume.gameObject.SetActive(!MainCheckbox.value && !MusicCheckbox.value);
            MusicAudioSource.MuteState = MusicCheckbox.value;
        }

        public void OnGameFXMuteChanged()
        {
            GameFXVolume.gameObject.SetActive(!MainCheckbox.value && !GameFXCheckbox.value);
            GameFXAudioSource.MuteState = GameFXCheckbox.value;
        }

        public void OnStadiumMuteChanged()
        {
            StadiumVolume.gameObject.SetActive(!MainCheckbox.value && !StadiumCheckbox.value);
            StadiumAudioSource.MuteState = StadiumCheckbox.value;
        }

        public void OnVibrationEnableStateChanged()
        {
            Vibration.enabled = VibrationCheckbox.value;
        }
    }
}
