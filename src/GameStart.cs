/*
 * Loads the scene by build index and sets the time scale back to normal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    public void StartGame(int sceneNum)
    {
        // start game
        SceneManager.LoadScene(sceneNum);
        Time.timeScale = 1f;
    }
}
