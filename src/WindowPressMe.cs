/*
 * Fills the press-me window with four random name, position and link rows. It also offers share
 * and rate buttons, each of which plays a click sound and sends a Share analytics event with
 * location 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// A list row; OpenLink opens its stored link with the system handler.
/// </summary>
public class PositonNameitem : MonoBehaviour
{
    public Text NameText;
    public Text PositionText;
	public string link;

	public void OpenLink()
	{
		Application.OpenURL(link);
	}
}

public class PressMeWindow : MonoBehaviour
{
    public GameObject NamePositionPrefab;
    public Transform NamesParent;


	public string[] Names;
	public string[] Positions;
	public string[] LInLinks;

	/// <summary>
	/// Each row picks its name, position and link separately at random, so the three need not come
	/// from the same index. The range is taken from Names, so Positions and LInLinks must be at
	/// least as long.
	/// </summary>
	private void Start()
	{
		PositonNameitem item;
		int count = Names.Length;
		for (int i = 0; i < 4; i++)
		{
			item = Instantiate(NamePositionPrefab).GetComponent<PositonNameitem>();
			// Passing false keeps the prefab's local layout instead of preserving its world
			// position.
			item.transform.SetParent(NamesParent, false);
			item.NameText.text = Names[Random.Range(0,count)];
			item.PositionText.text = Positions[Random.Range(0,count)];
			item.link = LInLinks[Random.Range(0,count)];
		}
	}

    public void ShareFB()
    {
        PlayButtonSound();
        UM_ShareUtility.FacebookShare("I like ElnoLia! " + Links.GooglePlay);

        // report to analytics
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        parameters.Add ("method", "fb");
        parameters.Add ("location", 0);
        Analytics.CustomEvent ("Share", parameters);
    }
    public void ShareTwitter()
    {
        PlayButtonSound();
        UM_ShareUtility.TwitterShare("I like ElnoLia! " + Links.GooglePlay);

        // report to analytics
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        parameters.Add ("method", "twitter");
        parameters.Add ("location", 0);
        Analytics.CustomEvent ("Share", parameters);
    }

    public void RateApp()
    {
        PlayButtonSound();
        Application.OpenURL(Links.GooglePlayApp);

        // report to analytics
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        
        parameters.Add ("method", "rateapp");
        parameters.Add ("location", 0);
        Analytics.CustomEvent ("Share", parameters);
    }

    public void PlayButtonSound()
    {
        SoundManager.PlaySound(Sounds.Buttons);
    }
}
