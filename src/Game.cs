/*
 * Runs the board. Every second seconds it spawns a random particle prefab above the top centre,
 * ends the game once more than five debris have landed, and toggles pause on Space. At start it
 * spawns the space fighter and draws white lines at y 5 and y 8. storage holds the stacked count
 * per column and particle holds the stacked IP objects by column and row; falling pieces read and
 * change both.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public IP block;
    public float second = 2;
    /// <summary>
    /// Stacked piece count for each of the five columns, used as the landing floor; an index
    /// outside 0 to 4 throws.
    /// </summary>
    public int[] storage = new int[5];
    public IP[,] particle = new IP[5, 5];
    private float passSecond;
    public int pre;
    public int debris;
    public bool pause;

    private LineRenderer border1;
    private LineRenderer border2;

    // Start is called before the first frame update
    void Start()
    {
        // draw border
        drawBorder();
    }

    // Update is called once per frame
    void Update()
    {
        // generate ionised or debris particle
        if (passSecond > second)
        {
            // x 2.5 is the centre of the board, which is five units wide, and y 11.5 is above the
            // upper border at y 8.
            Instantiate(Resources.Load(generateParticle(), typeof(GameObject)), new Vector2(2.5f, 11.5f), Quaternion.identity);
            passSecond = 0;
        }
        passSecond += Time.deltaTime;

        // lost when debris overfill
        if(debris > 5)
        {
            Time.timeScale = 0f;
            FindObjectOfType<Message>().fail2();
        }

        // pause the game
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (pause)
            {
                Time.timeScale = 1f;
                pause = false;
                FindObjectOfType<Pause>().pop.SetActive(false);
            }
            else
            {
                Time.timeScale = 0f;
                pause = true;
                FindObjectOfType<Pause>().pop.SetActive(true);
            }
        }
    }

    void drawBorder()
    {
        // draw the border at y = 5 and y = 8
        Instantiate(Resources.Load("Space_Fighter", typeof(GameObject)), new Vector2(2.5f, 6.5f), Quaternion.identity);

        border1 = gameObject.AddComponent<LineRenderer>();
        border1.material = new Material(Shader.Find("GUI/Text Shader"));
        border1.positionCount = 2;
        border1.startWidth = 0.1f;
        border1.endWidth = 0.1f;
        border1.startColor = Color.white;
        border1.endColor = Color.white;
        border1.SetPosition(0, new Vector3(0, 5, 6));
        border1.SetPosition(1, new Vector3(5, 5, 6));

        // A GameObject holds only one Renderer, so the second line is placed on the fighter
        // spawned just above.
        border2 = FindObjectOfType<SpaceFighter>().gameObject.AddComponent<LineRenderer>();
        border2.material = new Material(Shader.Find("GUI/Text Shader"));
        border2.positionCount = 2;
        border2.startWidth = 0.1f;
        border2.endWidth = 0.1f;
        border2.startColor = Color.white;
        border2.endColor = Color.white;
        border2.SetPosition(0, new Vector3(0, 8, 6));
        border2.SetPosition(1, new Vector3(5, 8, 6));
    }

    // generate an ionised or debris particle, never the same kind twice in a row
    string generateParticle()
    {
        // Picks 0 to 3 (the upper bound is exclusive) and rerolls until the value differs from
        // pre, so the same kind never spawns twice in a row. Each new IP reads pre as its type.
        int t = Random.Range(0, 4);

        while (t == pre)
        {
            t = Random.Range(0, 4);
        }
        pre = t;

        string tag = "IPB";
        switch (t)
        {
            case 0:
                tag = "Debris";
                break;
            case 1:
                tag = "IPR";
                break;
            case 2:
                tag = "IPG";
                break;
            case 3:
                tag = "IPB";
                break;
        }
        return tag;
    }

    // read details from storage
    public int getStorageNum(int index)
    {
        return storage[index];
    }

    // add details to storage
    public void addStorageNum(int index)
    {
        storage[index] = storage[index] + 1;
    }

    // update details to storage
    public void reduceStorageNum(int index)
    {
        storage[index] = storage[index] - 1;
    }
}
