/*
 * Adds each frame's scaled time to a running total, splits it into minutes and seconds, and writes
 * time, hit count and score into the attached Text. At a score of 100 or more it freezes time and
 * shows the win message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    private int hour;
    private int minute;
    private int second;
    private Text spendTime;
    private float timeSpend;
    public int score;
    public int hitTime;

    void Start()
    {
        // start timing
        spendTime = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // count time and score
        timeSpend += Time.deltaTime;
        hour = (int)timeSpend / 3600;
        // For 3725 seconds this gives hour 1, minute 2 and second 5; the hour is never printed.
        minute = ((int)timeSpend - hour * 3600) / 60;
        second = (int)timeSpend - hour * 3600 - minute * 60;
        spendTime.text = String.Format("{0}{1:D2}:{2:D2}    GH: {4:D1}    S: {3:D1}", "T: ", minute, second, score, hitTime);
        // win
        if (score >= 100)
        {
            Time.timeScale = 0f;
            FindObjectOfType<Message>().win();
        }
    }
}
