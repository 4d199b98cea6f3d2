using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks a colour with red, green and blue sliders and raises onColorChanged with each change.
/// </summary>
public class ColorPicker : MonoBehaviour
{
    public Slider redSlider;
    public Slider greenSlider;
    public Slider blueSlider;

    public Color defaultColor = Color.white;

    public Action<Color> onColorChanged;

    void Start()
    {
        redSlider.onValueChanged.AddListener((float value) => RaiseColorChanged());
        greenSlider.onValueChanged.AddListener((float value) => RaiseColorChanged());
        blueSlider.onValueChanged.AddListener((float value) => RaiseColorChanged());
        Reset();
    }

    /// <summary>
    /// Sets the sliders back to defaultColor; each slider that moves raises onColorChanged.
    /// </summary>
    public void Reset()
    {
        redSlider.value = defaultColor.r;
        greenSlider.value = defaultColor.g;
        blueSlider.value = defaultColor.b;
    }

    private void RaiseColorChanged()
    {
        if (onColorChanged != null)
        {
            onColorChanged(new Color(redSlider.value, greenSlider.value, blueSlider.value));
        }
    }
}
