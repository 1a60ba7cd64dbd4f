/*
 * Button handler that loads the scene with build index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewGame : MonoBehaviour
{
    public void restart()
    {
        // restart game
        SceneManager.LoadScene(0);
    }
}
