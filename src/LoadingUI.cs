using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading scene's script: MenuUI opens Loading, and this goes on to the Game scene.
/// </summary>
public class LoadingUI : MonoBehaviour
{
    private void Start()
    {
        SceneManager.LoadScene(Scenes.Game);
    }
}
