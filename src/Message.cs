/*
 * Shows the end-of-game text in the attached Text and saves the current score to PlayerPrefs. win
 * and the three fail methods differ only in text and colour. Each frame Update copies the Counter
 * score. Once a method has set changeScene, Update loads scene 2 after time has been frozen long
 * enough.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// show message when player wins or loses
public class Message : MonoBehaviour
{
    private Text message;
    public int score;
    public float time1;
    public float time2;
    private bool changeScene;

    void Start()
    {
        message = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        time1 = Time.time;
        score = FindObjectOfType<Counter>().score;
        if(Time.timeScale == 0)
        {
            // Time.time stops while timeScale is 0, but time2 grows by 0.03 each frame. The gap
            // therefore passes 4 after about 134 frozen frames.
            time2 += 0.03f;
        }
        else
        {
            time2 = time1;
        }

        // show message for a while before changing scene
        if(time2 - time1 > 4 && changeScene)
        {
            // Only runs after an ending message, once time has stopped.
            SceneManager.LoadScene(2);
        }
    }

    // messages
    public void win()
    {
        message.text = "Congratulations! You Won!";
        message.color = Color.yellow;
        PlayerPrefs.SetInt("score", score);
        changeScene = true;
    }

    public void fail1()
    {
        message.text = "Opps! Ionised particles are not successfully lined in the storage!";
        Color c;
        ColorUtility.TryParseHtmlString("#EE7600", out c);
        message.color = c;
        PlayerPrefs.SetInt("score", score);
        changeScene = true;
    }

    public void fail2()
    {
        message.text = "Opps! Debris are filled in the storage!";
        message.color = Color.black;
        PlayerPrefs.SetInt("score", score);
        changeScene = true;
    }

    public void fail3()
    {
        message.text = "Opps! Space Fighter has been destroyed!";
        message.color = Color.red;
        PlayerPrefs.SetInt("score", score);
        changeScene = true;
    }
}
