using UnityEngine;

public class IP : MonoBehaviour
{
    /// <summary>
    /// 0 means debris, 1 to 3 are the colours; RGBcounter indexes rgb by type minus 1.
    /// </summary>
    public int type;
    private float speed = 0.05f;
    private float fall;
    /// <summary>
    /// move1 is the first fall into storage; move2 is a later fall after cells below it clear.
    /// </summary>
    public bool move1 = true;
    public bool move2 = false;
    public bool block = false;
    /// <summary>
    /// Target row used by move2 falls instead of the column count.
    /// </summary>
    public int positionY;

    // Start is called before the first frame update
    void Start()
    {
        type = FindObjectOfType<Game>().pre;
    }

    // Update is called once per frame
    void Update()
    {
        if (move1 || move2)
        {
            // let particles move
            Vector2 pos = new Vector2(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y));
            float distance = (transform.position - FindObjectOfType<SpaceFighter>().transform.position).sqrMagnitude;
            collide(pos, distance);
            moveDown(distance);
        }
    }

    // resolve the situation that particle collides with space fighter
    void collide(Vector2 position, float distance)
    {
        // Fighter contact below or level with the particle pushes it aside; contact from above
        // acts as a landing.
        if (distance <= 1.55f && position.y - 0.88 <= FindObjectOfType<SpaceFighter>().position.y)
        {
            // move particle left or right when overlay space fighter
            if (position.x <= FindObjectOfType<SpaceFighter>().position.x)
            {
                transform.position += new Vector3(-1, 0, 0);
            }
            else
            {
                transform.position += new Vector3(1, 0, 0);
            }

            // change particle position
            if (transform.position.x < 0)
            {
                transform.position += new Vector3(1, 0, 0);
                return;
            }
            else if ((int)transform.position.x == 5)
            {
                transform.position += new Vector3(-1, 0, 0);
                return;
            }
        }
        else if (distance <= 1.55f)
        {
            // particle disappears immediately when it is debris
            if (type == 0)
            {
                // Debris struck by the fighter scores 5 and counts a hit; the object is gone after
                // this call.
                DestroyImmediate(gameObject);
                FindObjectOfType<Counter>().hitTime++;
                FindObjectOfType<Counter>().score += 5;
            }
            // stop space fighter moving up while an ionised particle sits on it
            else
            {
                // An ionised particle resting on the fighter stops it moving up and sideways, and
                // is recorded as the blocker.
                FindObjectOfType<SpaceFighter>().up = false;
                FindObjectOfType<Game>().block = this;
                block = true;
            }
        }
    }

    // let particle move down
    void moveDown(float distance)
    {
        // Particles only fall while clear of the fighter, and at most once every 0.05 s.
        if (distance > 1.55f && Time.time - fall >= speed)
        {
            // space fighter can move up without overlay
            FindObjectOfType<SpaceFighter>().up = true;
            if (block)
            {
                block = false;
                FindObjectOfType<Game>().block = null;
            }

            transform.position += new Vector3(0, -1 * speed, 0);

            // the particle overlay the stored particle above
            if (transform.position.y - 0.5 > 5 && FindObjectOfType<Game>().block != null)
            {
                // Another particle falling onto the blocking particle above the storage crushes
                // the fighter.
                if ((transform.position - FindObjectOfType<Game>().block.transform.position).sqrMagnitude <= 1.1f)
                {
                    Time.timeScale = 0f;
                    FindObjectOfType<Message>().fail3();
                }
            }

            // check empty position
            positionCheck();
            fall = Time.time;
        }
    }

    // check next empty position
    void positionCheck()
    {
        if (!checkPosition(transform.position))
        {
            transform.position += new Vector3(0, 1 * speed, 0);
            move1 = false;
            if (!move2)
            {
                // Refalling particles already hold a storage slot, so only first landings increase
                // the count.
                FindObjectOfType<Game>().addStorageNum((int)transform.position.x);
            }
            // fail when particles are filled over 5 in a column
            if (FindObjectOfType<Game>().storage[(int)transform.position.x] > 5)
            {
                Time.timeScale = 0f;
                FindObjectOfType<Message>().fail1();
            }
            // store the particle in a specific tag for destroying use(e.g. x = 2, the third(begin from 0) row of column 2 stores particle 23(tag), the fourth(begin from 0) row of column 2 stores particle 24(tag))
            else
            {
                // Name is the column digit then the row digit, e.g. column 2 row 3 gives "23";
                // GameObject.Find uses this.
                string tag = ((int)transform.position.x).ToString() + (FindObjectOfType<Game>().storage[(int)transform.position.x] - 1).ToString();
                if (!move2)
                    name = tag;
                FindObjectOfType<Game>().particle[(int)transform.position.x, move2 ? positionY : FindObjectOfType<Game>().storage[(int)transform.position.x] - 1] = this;
                
                // destroy particles condition check
                destroyCondition(false);

                // change move2 state
                if (move2)
                    move2 = false;
            }
        }
    }

    // check destroy particle conditions
    void destroyCondition(bool destroy)
    {
        // destroy particles under particle ionised at y(to avoid spreading)
        if (type != 0)
        {
            int height = FindObjectOfType<Game>().storage[(int)transform.position.x];
            // a refalling particle under the top of its column checks the two beneath its own row
            if (move2 && positionY + 1 < height)
                height = positionY + 1;
            // Vertical match: this particle and the two beneath it, at rows height-1, height-3 and
            // height-2.
            if (height >=3 && type == FindObjectOfType<Game>().particle[(int)transform.position.x, (height - 2)].type && type == FindObjectOfType<Game>().particle[(int)transform.position.x, (height - 3)].type)
            {
                // Only two slots are freed here; this particle's slot is freed below when destroy
                // stays true.
                FindObjectOfType<Game>().storage[(int)transform.position.x] -= 2;
                DestroyImmediate(GameObject.Find(((int)transform.position.x).ToString() + (height - 3).ToString()));
                DestroyImmediate(GameObject.Find(((int)transform.position.x).ToString() + (height - 2).ToString()));
                FindObjectOfType<Game>().particle[(int)transform.position.x, (height - 3)] = null;
                FindObjectOfType<Game>().particle[(int)transform.position.x, (height - 2)] = null;
                destroy = true;
            }

            // destroy particles at y(from 0 row)
            for (int i = 0; i < 3; i++)
            {
                // Horizontal scan of three adjacent columns in this particle's row; debris (type
                // 0) never matches.
                if (FindObjectOfType<Game>().particle[i, (int)transform.position.y] != null && FindObjectOfType<Game>().particle[i + 1, (int)transform.position.y] != null && FindObjectOfType<Game>().particle[i + 2, (int)transform.position.y] != null && FindObjectOfType<Game>().particle[i, (int)transform.position.y].type == FindObjectOfType<Game>().particle[i + 1, (int)transform.position.y].type && FindObjectOfType<Game>().particle[i, (int)transform.position.y].type == FindObjectOfType<Game>().particle[i + 2, (int)transform.position.y].type && FindObjectOfType<Game>().particle[i, (int)transform.position.y].type != 0)
                {
                    FindObjectOfType<Game>().storage[i]--;
                    FindObjectOfType<Game>().storage[i + 1]--;
                    FindObjectOfType<Game>().storage[i + 2]--;
                    // Find uses the whole row, as in the names given on landing.
                    DestroyImmediate(GameObject.Find((i + 1).ToString() + ((int)transform.position.y).ToString()));
                    DestroyImmediate(GameObject.Find((i + 2).ToString() + ((int)transform.position.y).ToString()));
                    DestroyImmediate(GameObject.Find(i.ToString() + ((int)transform.position.y).ToString()));
                    FindObjectOfType<Game>().particle[i + 2, (int)transform.position.y] = null;
                    FindObjectOfType<Game>().particle[i + 1, (int)transform.position.y] = null;
                    FindObjectOfType<Game>().particle[i, (int)transform.position.y] = null;

                    // revise score and count the numbers of ionised particle filled in storage
                    if (destroy)
                    {
                        destroy = false;
                        FindObjectOfType<Counter>().score += 30;
                        FindObjectOfType<RGBcounter>().rgb[type - 1] += 2;
                    }
                    else
                    {
                        FindObjectOfType<Counter>().score += 10;
                        FindObjectOfType<RGBcounter>().rgb[type - 1] += 1;
                    }

                    for (int x = i; x < i + 3; x++)
                    {
                        // avoid destroying current particle
                        if (x != (int)transform.position.x)
                        {
                            // let the rest of particle above the destroy particle move down
                            for (int y = (int)transform.position.y + 1; y < 5; y++)
                            {
                                if (FindObjectOfType<Game>().particle[x, y] == null)
                                {
                                    break;
                                }
                                else
                                {
                                    // Each particle above the gap is renamed one row lower and
                                    // refalls to that row via move2.
                                    IP above = GameObject.Find(x.ToString() + y.ToString()).GetComponent<IP>();
                                    above.move2 = true;
                                    above.name = x.ToString() + (y - 1).ToString();
                                    above.positionY = (y - 1);
                                    FindObjectOfType<Game>().particle[x, y - 1] = above;
                                    FindObjectOfType<Game>().particle[x, y] = null;
                                }
                            }
                        }
                    }
                }
            }

            // Set only by a vertical match that no row match has already consumed.
            if(destroy)
            {
                FindObjectOfType<Game>().particle[(int)transform.position.x, (int)transform.position.y] = null;
                FindObjectOfType<Game>().storage[(int)transform.position.x] -= 1;
                // Must come after reading type and position; the object is destroyed immediately.
                DestroyImmediate(gameObject);
                FindObjectOfType<Counter>().score += 10;
                FindObjectOfType<RGBcounter>().rgb[type - 1] += 1;
            }
        }
        // count the numbers of debris filled in the storage
        else if(!move2)
        {
            // Debris landing for the first time counts toward the debris loss limit.
            FindObjectOfType<Game>().debris++;
        }
    }

    // check if the position is empty
    bool checkPosition(Vector3 position)
    {
        float storageHight = 0;
        if (position.y - 0.5 < 5)
        {
            // let particle continue move down storage when it is the first particle down destroy
            if (move2)
            {
                // A refalling particle stops at its assigned row, not on top of the column count.
                storageHight += positionY;
            }
            else
            {
                storageHight += FindObjectOfType<Game>().getStorageNum((int)position.x);
            }
        }

        if (position.x - 0.5 >= 0 && position.x + 0.5 <= 5 && position.y - 0.5 >= storageHight)
            return true;
        else
            return false;
    }
}
