/*
 * Checks the grid rules: same-coloured threes vanishing in a column or a row, including both at
 * once, and what then falls. It also covers debris that never lines up, the three ways to lose,
 * and Play's replies to unknown input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on: lines and the grid, the losses, and play/'s answers
public class RuleTests : Field
{
    [Fact]
    public void ThreeOfAColourInAColumnVanish()
    {
        Game game = NewGame();
        // Three reds stacked in column 4 form one vertical line worth 10 and empty the column.
        Drop(1, 4);
        Drop(1, 4);
        Drop(1, 4);
        Assert.Equal(10, Find<Counter>().score);
        Assert.Equal(0, game.storage[4]);
        Assert.Null(game.particle[4, 0]);
    }

    [Fact]
    public void AColumnAndARowAtOnceScore30()
    {
        Game game = NewGame();
        // Column 1 gets G, B, R and column 3 gets B, G, R from the bottom; three reds in column 2
        // then fill a column that shares its top cell with a red row at y 2.
        Drop(2, 1);
        Drop(3, 1);
        Drop(1, 1);
        Drop(3, 3);
        Drop(2, 3);
        Drop(1, 3);
        Drop(1, 2);
        Drop(1, 2);
        Drop(1, 2);
        Assert.Equal(30, Find<Counter>().score);
        // Two red lines are counted, and the score is 30 rather than twice 10.
        Assert.Equal(new[] { 2, 0, 0 }, Find<RGBcounter>().rgb);
        Assert.Equal(new[] { 0, 2, 0, 2, 0 }, game.storage);
    }

    [Fact]
    public void ARowUnderAFullColumnLetsItAndTheNextColumnFallOneRow()
    {
        Game game = NewGame();
        // R, G, B, R, G in column 0 hold no three alike; reds later dropped in columns 1 and 2
        // make a row at y 0, and the particles above it fall one row.
        int[] types = { 1, 2, 3, 1, 2 };
        IP[] column = new IP[5];
        for (int y = 0; y < 5; y++)
        {
            column[y] = Drop(types[y], 0);
        }
        Drop(1, 1);
        IP next = Drop(3, 1);
        Drop(1, 2);
        Play.Command("wait 200");
        Assert.Equal(4, game.storage[0]);
        for (int y = 0; y < 4; y++)
        {
            Assert.Same(column[y + 1], game.particle[0, y]);
            Assert.Equal(y, (int)column[y + 1].transform.position.y);
        }
        Assert.Same(next, game.particle[1, 0]);
        Assert.Equal(0, (int)next.transform.position.y);
    }

    [Fact]
    public void DebrisMakeNoLine()
    {
        Game game = NewGame();
        Drop(0, 0);
        Drop(0, 1);
        Drop(0, 2);
        Assert.Equal(0, Find<Counter>().score);
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, game.storage);
        Assert.Equal(3, game.debris);
    }

    [Fact]
    public void AColumnFilledPast5LosesTheGame()
    {
        NewGame();
        Text message = Find<Message>().gameObject.GetComponent<Text>();
        for (int i = 0; i < 6; i++)
        {
            // Red and green alternate, so no line forms and the sixth drop overfills column 0.
            Drop(1 + i % 2, 0);
        }
        Assert.Equal("Opps! Ionised particles are not successfully lined in the storage!", message.text);
        Assert.Equal(new Color(0xEE / 255f, 0x76 / 255f, 0), message.color);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MoreThan5DebrisLoseTheGame()
    {
        NewGame();
        Text message = Find<Message>().gameObject.GetComponent<Text>();
        for (int i = 0; i < 6; i++)
        {
            // Columns 0, 2, 4, 0, 2, 4 take two debris each, so no column overfills; only the
            // sixth debris should stop time.
            Drop(0, i % 3 * 2);
            Assert.Equal(i < 5 ? 1f : 0f, Time.timeScale);
        }
        Assert.Equal("Opps! Debris are filled in the storage!", message.text);
        Assert.Equal(Color.black, message.color);
    }

    [Fact]
    public void PlaySaysWhatItDoesNotKnow()
    {
        Assert.Equal("unknown command jump 3\n", Play.Command("jump 3"));
        Assert.Equal("unknown object Nobody\n", Play.Command("press Nobody exit"));
        Assert.Equal("unknown method leave\n", Play.Command("press Exit leave"));
        // After a known command the screen is returned: the scene line, then each active object;
        // Help is inactive, so Exit follows GameStart directly.
        Assert.StartsWith("scene 0\nGameStart 0.00 0.00\nExit 0.00 0.00\n", Play.Command("wait 1"));
    }
}
