using System;
using UnityEngine;
using UnityEngine.UI;

// count ionised particle
public class RGBcounter : MonoBehaviour
{
    private Text text_RGB;
    public int[] rgb = new int[3];

    // Start is called before the first frame update
    void Start()
    {
        text_RGB = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // The total is placeholder 6, shown first; labels and counts alternate as arguments.
        text_RGB.text = String.Format("IPG: {6:D1}{0:D1}{1:D1}{2:D1}{3:D1}{4:D1}{5:D1}", "   R: ", rgb[0], "   G: ", rgb[1], "   B: ", rgb[2], (rgb[0] + rgb[1] + rgb[2]));
    }
}
