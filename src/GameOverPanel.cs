/*
 * Restart reloads the active scene and Quit loads build index 1; both reset Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
    public void OnClickRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;

    }
    public void OnClickQuit()
    {
        SceneManager.LoadScene(1);
        Time.timeScale = 1;
    }

}
