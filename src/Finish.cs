/*
 * On start, shows the score saved in PlayerPrefs under "score" in the attached Text; a missing key
 * reads as 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Finish : MonoBehaviour
{
    private Text totalScore;

    void Start()
    {
        // read score
        totalScore = gameObject.GetComponent<Text>();
        totalScore.text = String.Format("{0:D1}", PlayerPrefs.GetInt("score"));
    }
}
