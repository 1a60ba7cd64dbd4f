/*
 * Button handler that quits the running application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour
{
    public void exit()
    {
        Application.Quit();
    }
}
