/*
 * Loads the GameScene scene or quits the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void QuitGame()
    {
        // Ignored when running in the editor.
        Application.Quit();
    }
}
