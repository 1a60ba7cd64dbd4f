/*
 * Moves a debris piece down in small steps on a five-column board. It stops on top of its column's
 * stored height and adds one to that column's count in Game storage. When near the space fighter,
 * it is destroyed if it is above the fighter. Otherwise it is pushed one column away from the
 * fighter and kept inside the board.
 */
using UnityEngine;

public class Debris : MonoBehaviour
{
    private float fall_speed = 0.05f;
    private float fall;
    private bool move = true;
    public int type;

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = new Vector2(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y));
        // This is the squared distance, so the 1.55 limit means a real distance of about 1.245
        // units.
        float distance = (transform.position - FindObjectOfType<SpaceFighter>().transform.position).sqrMagnitude;
        // destroy debris above space fighter
        if (distance <= 1.55f && pos.y - 0.88 >= FindObjectOfType<SpaceFighter>().position.y)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else if (distance <= 1.55f)
        {
            // move debris left or right to avoid overlay
            if (pos.x <= FindObjectOfType<SpaceFighter>().position.x)
            {
                transform.position += new Vector3(-1, 0, 0);
            }
            else
            {
                transform.position += new Vector3(1, 0, 0);
            }

            // change debris position
            if (transform.position.x < 0)
            {
                transform.position += new Vector3(1, 0, 0);
            }
            else if ((int)transform.position.x == 5)
            {
                transform.position += new Vector3(-1, 0, 0);
            }
        }

        // let debris move
        if (Time.time - fall >= fall_speed && move)
        {
            // Moves 0.05 units down at most once per 0.05 seconds. A blocked step is undone and
            // the piece stops for good, adding one to its column's count.
            transform.position += new Vector3(0, -1 * fall_speed, 0);
            if (!CheckPosition(transform.position))
            {
                transform.position += new Vector3(0, 1 * fall_speed, 0);
                move = false;
                FindObjectOfType<Game>().addStorageNum((int)transform.position.x);
            }
            fall = Time.time;
        }
    }

    // check if the position is empty
    bool CheckPosition(Vector2 pos)
    {
        float storageHight = 0;
        // Above y 5.5 the floor is 0, so pieces fall freely until they enter the storage area,
        // where the column's stored count becomes the floor.
        if (pos.y - 0.5 < 5)
        {
            storageHight += FindObjectOfType<Game>().getStorageNum((int)pos.x);
        }

        if (pos.x - 0.5 >= 0 && pos.x + 0.5 <= 5 && pos.y - 0.5 >= storageHight)
            return true;
        else
            return false;
    }
}
