using UnityEngine;
using UnityEngine.UI;
using CTD;

/// <summary>
/// The settings window: music and sound effect volume, online play and the computer opponent's
/// speed, each bound to its Settings.Update method. Only these controls change the settings, so
/// after Start shows the current values they stay in step with them.
/// </summary>
public class SettingsView : MonoBehaviour
{
    public Slider musicVolumeSlider;
    public Slider sfxVolumeSlider;
    public Toggle onlineToggle;
    public Slider aiSpeedSlider;

    void Start()
    {
        musicVolumeSlider.value = Settings.instance.volumeBGM;
        sfxVolumeSlider.value = Settings.instance.volumeSFX;
        onlineToggle.isOn = Settings.instance.isPlayingOnline;
        aiSpeedSlider.value = Settings.instance.speedValue;

        musicVolumeSlider.onValueChanged.AddListener(Settings.instance.UpdateMusicVolume);
        sfxVolumeSlider.onValueChanged.AddListener(Settings.instance.UpdateSFXVolume);
        onlineToggle.onValueChanged.AddListener(Settings.instance.UpdateOnlineStatus);
        aiSpeedSlider.onValueChanged.AddListener(Settings.instance.UpdateAISpeed);
    }
}
