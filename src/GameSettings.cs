/*
 * A settings panel with sliders for player speed and the boost and turbo values. Each slider works
 * on a 0 to 1 range: Start sets it to the value divided by its maximum. Each change handler writes
 * the slider value times that maximum back into GameVariables and into the text beside it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a slider with the text that shows its current value.
/// </summary>
[System.Serializable]
public class SliderPanelSettings
{
    public Slider slider;
    public Text textValue;
}

public class GameSettings : MonoBehaviour
{
    public GameObject SettingsPanel;
    [Header( "PlayerSpeed" )]
    public Text SpeedText;
    public SliderPanelSettings playerSpeed = new SliderPanelSettings();

    [Header( "BoostSpeed" )]
    public SliderPanelSettings boostSpeed = new SliderPanelSettings();

    [Header( "BoostTime" )]
    public SliderPanelSettings boostTime = new SliderPanelSettings();

    [Header( "TurboSpeed" )]
    public SliderPanelSettings turboSpeed = new SliderPanelSettings();

    [Header( "TurboTime" )]
    public SliderPanelSettings turboTime = new SliderPanelSettings();


    private void Start()
    {
        // The panel starts hidden whatever its state in the scene.
        SettingsPanel.SetActive( false );
        // E.g. a speed of 10 with a maximum of 20 puts the slider at 0.5.
        playerSpeed.slider.value = GameVariables.PlayerSpeed / GameVariables.MaxPlayerSpeed;
        playerSpeed.textValue.text = GameVariables.PlayerSpeed.ToString();

        boostSpeed.slider.value = GameVariables.BoostSpeed / GameVariables.MaxBoostSpeed;
        boostSpeed.textValue.text = GameVariables.BoostSpeed.ToString();

        boostTime.slider.value = GameVariables.BoostTime / GameVariables.MaxBoostTime;
        boostTime.textValue.text = GameVariables.BoostTime.ToString();

        turboSpeed.slider.value = GameVariables.TurboSpeed / GameVariables.MaxTurboSpeed;
        turboSpeed.textValue.text = GameVariables.TurboSpeed.ToString();

        turboTime.slider.value = GameVariables.TurboTime / GameVariables.MaxTurboTime;
        turboTime.textValue.text = GameVariables.TurboTime.ToString();

    }

    public void TogglePanel( GameObject panel )
    {
        // Showing a panel pauses the game by setting Time.timeScale to 0; hiding it sets 1.
        panel.SetActive( !panel.activeSelf );
        Time.timeScale = panel.activeSelf ? 0f : 1f;
    }

    public void PlayerSpeedChangeSlider()
    {
        GameVariables.PlayerSpeed = playerSpeed.slider.value * GameVariables.MaxPlayerSpeed;
        // Also sets TrackPart's base speed, so moving pieces take the new speed at once; the other
        // handlers only store their values.
        ElnoLia.Track.TrackPart.Speed = GameVariables.PlayerSpeed;
        playerSpeed.textValue.text = GameVariables.PlayerSpeed.ToString();
    }

    public void PlayerBoostSpeedChange()
    {
        GameVariables.BoostSpeed = boostSpeed.slider.value * GameVariables.MaxBoostSpeed;
        boostSpeed.textValue.text = GameVariables.BoostSpeed.ToString();
    }

    public void PlayerBoostTimeChange()
    {
        GameVariables.BoostTime = boostTime.slider.value * GameVariables.MaxBoostTime;
        boostTime.textValue.text = GameVariables.BoostTime.ToString();
    }

    public void TurboSpeedChange()
    {
        GameVariables.TurboSpeed = turboSpeed.slider.value * GameVariables.MaxTurboSpeed;
        turboSpeed.textValue.text = GameVariables.TurboSpeed.ToString();
    }

    public void TurboTimeChange()
    {
        GameVariables.TurboTime = turboTime.slider.value * GameVariables.MaxTurboTime;
        turboTime.textValue.text = GameVariables.TurboTime.ToString();
    }
}
