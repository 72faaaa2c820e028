/*
 * Runs the main menu scene. On start it unloads the game scene, resets the time scale, applies the
 * saved sound setting and starts the menu music. It also asks the game service to connect once per
 * app run and places the press-me button at a random child position of PlacesForPressMe. Menu
 * buttons load the other scenes with a click sound, while StartGame plays the fade-out animations
 * and loads the loading scene after a short delay.
 */
using ElnoLia;
using ElnoLia.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Image and sprites of a sound toggle; OptionUI uses the same type.
/// </summary>
[System.Serializable]
public class SoundButton
{
    [SerializeField]
    public UnityEngine.UI.Image SoundImage;
    public Sprite OnSprite;
    public Sprite OffSprite;
}

public class MenuUI : MonoBehaviour
{
    public SoundButton soundButton = new SoundButton();

    public Animation[] FadeOutAnimations;

    public RectTransform PressMeButton;
    public RectTransform PlacesForPressMe;

    /// <summary>
    /// Static, so it keeps its value across scene loads; the menu tries to connect only once per
    /// app run, even if that attempt fails.
    /// </summary>
    private static bool PSConnected = false;

    private void Start()
    {
        SceneManager.UnloadScene(Scenes.Game);
        // Restores normal time in case the game left it changed.
        Time.timeScale = 1f;
        
        if (PlayerPrefs.HasKey(Prefs.Sound))
        {
            // Here a saved 1 means sound on, and it is applied directly.
            GameVariables.SoundOn = PlayerPrefs.GetInt(Prefs.Sound) == 1;
            soundButton.SoundImage.sprite = GameVariables.SoundOn ? soundButton.OnSprite : soundButton.OffSprite;
            AudioListener.volume = GameVariables.SoundOn ? 1 : 0;
        }

        SoundManager.PlayMusic(Sounds.MenuMusic);

        //google play services event callbacks
        UM_GameServiceManager.OnConnectionStateChnaged += OnConnectionStateChnaged;
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        
        //connect to google play services
        if(UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED && PSConnected == false)
        {
            UM_GameServiceManager.Instance.Connect();
            PSConnected = true;
        }
        
        // Random.Range with ints excludes the upper bound, so rand is a valid child index.
        int rand = Random.Range(0, PlacesForPressMe.childCount);
        PressMeButton.localPosition = PlacesForPressMe.GetChild(rand).localPosition;
        
    }
    
    void OnConnectionStateChnaged(UM_ConnectionState state)
    {
        Debug.Log("OnConnectionStateChnaged " + state.ToString());
    }
    
    void OnPlayerConnected()
    {
        Debug.Log("OnPlayerConnected ");
    }
    
    void OnPlayerDisconnected()
    {
        Debug.Log("OnPlayerDisconnected ");
    }

    void OnDestroy ()
    {
        UM_GameServiceManager.OnConnectionStateChnaged -= OnConnectionStateChnaged;
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }

    private Coroutine _loadSceneCoroutine;
    public void StartGame()
    {
        // Guards against repeated taps: the coroutine handle is not cleared, so the game starts
        // once.
        if(_loadSceneCoroutine==null)
        {
            SoundManager.PlaySound(Sounds.StartButton);
            _loadSceneCoroutine = StartCoroutine(LoadScene());
            foreach (Animation item in FadeOutAnimations)
            {
                item.Play();
            }
        }

    }

    private IEnumerator LoadScene()
    {
        // Asks the ad SDK to cache a rewarded video before the game starts.
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.GameScreen);
        // Gives the fade-out animations 0.7 s before the scene changes.
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene(Scenes.Loading);
    }

    public void SwitchShop ()
    {
        SceneManager.LoadScene (Scenes.Shop);
		// SceneManager.LoadScene completes on the next frame, so this sound call still runs.
		PlayButtonSound();
    }

    public void SwitchOptions ()
    {
        SceneManager.LoadScene (Scenes.Options);
		PlayButtonSound();
    }

    public void SwitchStats ()
    {
        SceneManager.LoadScene (Scenes.Stats);
		PlayButtonSound();
    }

    public void SwitchCredentials ()
    {
    }

    public void PlayButtonSound()
    {
        SoundManager.PlaySound(Sounds.Buttons, true);
    }

    public void SwitchSound()
    {
        GameVariables.SoundOn = !GameVariables.SoundOn;
        soundButton.SoundImage.sprite = GameVariables.SoundOn ? soundButton.OnSprite : soundButton.OffSprite;
        PlayerPrefs.SetInt(Prefs.Sound, GameVariables.SoundOn ? 1 : 0);
        AudioListener.volume = GameVariables.SoundOn ? 1 : 0;
        // The click plays only when sound is turned on; when sound is turned off, the volume is
        // already 0.
        if(GameVariables.SoundOn) PlayButtonSound();
    }
}

#pragma warning restore 618
