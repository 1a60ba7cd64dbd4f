/*
 * Hides its panel at start, and while the panel is shown hides it again on any left, right or
 * middle mouse press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Help : MonoBehaviour
{
    void Start()
    {
        // close help panel
        gameObject.SetActive(false);
    }

    void Update()
    {
        // hide help panel
        if (Input.GetMouseButtonDown(2) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            if (isActiveAndEnabled)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
