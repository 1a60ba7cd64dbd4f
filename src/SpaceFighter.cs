/*
 * Moves the fighter with the arrow keys at 1.5 units per second and undoes any step that leaves
 * its allowed box. Up, left and right are blocked while up is false, which IP sets when a particle
 * rests on the fighter; down always works. The rounded position is published for falling pieces.
 */
using UnityEngine;

// space fighter
public class SpaceFighter : MonoBehaviour
{
    private float speed = 1.5f;
    public Vector2 position = new Vector2(2.5f, 6.5f);
    public bool up = true;

    // Update is called once per frame
    void Update()
    {
        // key control
        if(Input.GetKey(KeyCode.UpArrow) && up)
        {
            // Moves first, then tests; a failed test undoes the step with the same delta, so the
            // fighter stays put instead of crossing the edge.
            transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
            if (!checkPosition())
            {
                transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
            }
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
            if (!checkPosition())
            {
                transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
            }
        }
        if (Input.GetKey(KeyCode.RightArrow) && up)
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
            if (!checkPosition())
            {
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            }
        }
        if (Input.GetKey(KeyCode.LeftArrow) && up)
        {
            transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            if (!checkPosition())
            {
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
            }
        }

        // track position
        position.x = Mathf.Round(transform.position.x);
        position.y = Mathf.Round(transform.position.y);
    }

    // check if it can move
    bool checkPosition()
    {
        // The centre must stay 0.75 inside each boundary: x from 0.75 to 4.25 and y from 5.75 to
        // 7.25.
        if (transform.position.x - 0.75 < 0 || transform.position.x + 0.75 > 5)
        {
            return false;
        }
        if (transform.position.y - 0.75 < 5 || transform.position.y + 0.75 > 8)
        {
            return false;
        }
        return true;
    }
}
