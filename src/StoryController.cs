/*
 * Shows a story canvas once per app session. The static Showed flag is set when the continue
 * button appears after two seconds, and any later instance destroys itself on Start. CloseCanvas
 * plays the exit animation and removes the canvas after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class StoryController : MonoBehaviour {

    public static bool Showed = false;
    public GameObject ButtonContinue;
    public Animation GoOutAnim;

	public void Start ()
    {
        if (Showed)
        {
            Destroy(gameObject);
        }
        StartCoroutine(AppearButton());
    }

    IEnumerator AppearButton()
    {
        yield return new WaitForSeconds(2f);
        ButtonContinue.SetActive(true);
        Showed = true;
    }

    public void CloseCanvas()
    {
        GoOutAnim.Play();
        StartCoroutine(RemoveCanvas());
        ButtonContinue.SetActive(false);
    }

    IEnumerator RemoveCanvas()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
