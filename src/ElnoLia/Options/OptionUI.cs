/*
 * Options screen that sends the player back to the menu and toggles sound. The toggle keeps the
 * saved preference, the sound button's sprite and the global listener volume in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ElnoLia.Options
{
    public class OptionUI : MonoBehaviour
    {
        public SoundButton soundButton;


        private void Start()
        {
            if (PlayerPrefs.HasKey(Prefs.Sound))
            {
                // Stores the inverse of the saved flag so that SwitchSound flips it back: a saved
                // 1 gives false here, then true, the On sprite and volume 1.
                GameVariables.SoundOn = PlayerPrefs.GetInt(Prefs.Sound) == 0;
                SwitchSound();
            }
        }

        public void SwitchMenu ()
        {
            SceneManager.LoadScene (Scenes.Menu);
        }

        public void SwitchSound()
        {
            GameVariables.SoundOn = !GameVariables.SoundOn;
            soundButton.SoundImage.sprite = GameVariables.SoundOn ? soundButton.OnSprite : soundButton.OffSprite;
            PlayerPrefs.SetInt(Prefs.Sound, GameVariables.SoundOn ? 1 : 0);
            AudioListener.volume = GameVariables.SoundOn ? 1 : 0;
        }
    }
}
