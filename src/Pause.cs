using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject pop;

    // Start is called before the first frame update
    void Start()
    {
        // The popup is hidden at start; Game toggles it with Space.
        pop.SetActive(false);
    }

    // resume game
    public void resume()
    {
        pop.SetActive(false);
        Time.timeScale = 1f;
        // Keeps Game's toggle in step so the next Space press pauses again.
        FindObjectOfType<Game>().pause = false;
    }

    // restart game
    public void restart()
    {
        SceneManager.LoadScene(1);
        // Time must be unfrozen because a pause left it at 0.
        Time.timeScale = 1f;
    }
}
