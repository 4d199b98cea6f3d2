using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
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
    public TMP_Dropdown aiSpeedDropdown;

    void Start()
    {
        // Option i is speed i in Settings.UpdateAISpeed.
        aiSpeedDropdown.AddOptions(new List<string> { "Slow", "Normal", "Fast" });

        musicVolumeSlider.value = Settings.instance.volumeBGM;
        sfxVolumeSlider.value = Settings.instance.volumeSFX;
        onlineToggle.isOn = Settings.instance.isPlayingOnline;
        aiSpeedDropdown.value = (int)Settings.instance.speedValue;

        musicVolumeSlider.onValueChanged.AddListener(Settings.instance.UpdateMusicVolume);
        sfxVolumeSlider.onValueChanged.AddListener(Settings.instance.UpdateSFXVolume);
        onlineToggle.onValueChanged.AddListener(Settings.instance.UpdateOnlineStatus);
        aiSpeedDropdown.onValueChanged.AddListener((int index) => Settings.instance.UpdateAISpeed(index));
    }
}
