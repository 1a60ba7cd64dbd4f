using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as play/ does and drives its frames and input through the stand-in.
public abstract class Field
{
    protected Field()
    {
        Play.Begin();
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    protected static GameObject Named(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    // starts a game from the menu; unless spawning, no particle drops by itself
    protected static Game NewGame(bool spawning = false)
    {
        Play.Command("press GameStart StartGame 1");
        Play.Command("wait 1");
        if (!spawning)
        {
            Find<Game>().second = float.MaxValue;
        }
        return Find<Game>();
    }

    // drops a particle of a type (0 debris, 1 R, 2 G, 3 B) over a column and lets it fall for a while
    protected static IP Drop(int type, int column, float y = 4.5f)
    {
        Find<Game>().pre = type;
        Object prefab = Resources.Load(new[] { "Debris", "IPR", "IPG", "IPB" }[type], typeof(GameObject));
        GameObject particle = (GameObject)Object.Instantiate(prefab, new Vector2(column + 0.5f, y), Quaternion.identity);
        Play.Command("wait 400");
        return particle.GetComponent<IP>();
    }
}
