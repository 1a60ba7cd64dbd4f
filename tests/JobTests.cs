/*
 * Plays through the features from the menu to the finish screen, using typed commands, direct
 * edits of game fields and dropped particles, then asserts on the scene index, time scale, object
 * state and text. The Field constructor calls Begin before each test, which resets the time scale,
 * quit flag and input and reloads scene 0. The engine, time and input are static, so the assembly
 * attribute keeps tests from running in parallel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in JOBS.md
public class JobTests : Field
{
    [Fact]
    public void StartLoadsTheGameAndSetsTimeRunning()
    {
        // Zeroed first so the assertion below shows that starting the game sets the scale to 1
        // rather than leaving it as found.
        Time.timeScale = 0f;
        // The press runs one frame after the call, and a scene asked for during a frame is loaded
        // at that frame's end, so scene 1 is already current here.
        Play.Command("press GameStart StartGame 1");
        Assert.Equal(1, Engine.scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find<Game>());
    }

    [Fact]
    public void HelpIsHiddenShownByItsButtonAndHiddenByAClick()
    {
        Assert.False(Named("Help").activeSelf);
        // Press tries the object before its scripts, so this reaches GameObject.SetActive; "true"
        // becomes a bool in Argument, so the lookup matches SetActive(bool).
        Play.Command("press Help SetActive true");
        Assert.True(Named("Help").activeSelf);
        // A click lasts one frame: GetMouseButtonDown(2) is true only then, and Frames clears the
        // input afterwards.
        Play.Command("click 2");
        Assert.False(Named("Help").activeSelf);
    }

    [Fact]
    public void ExitQuitsFromTheMenuAndTheFinishScreen()
    {
        Play.Command("press Exit exit");
        Assert.True(Application.hasQuit);
        // Cleared by hand because Frames runs no frame while the flag is set and Begin is not run
        // again.
        Application.hasQuit = false;
        // Load builds the finish scene without a frame, so its scripts have had no Start before
        // exit is called.
        Engine.Load(2);
        Play.Command("press Exit exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FieldHasBordersTheFighterAndAParticleEveryTwoSeconds()
    {
        Game game = NewGame(true);
        Assert.Equal(5f, game.gameObject.GetComponent<LineRenderer>().GetPosition(1).y);
        SpaceFighter fighter = Find<SpaceFighter>();
        Assert.Equal(8f, fighter.gameObject.GetComponent<LineRenderer>().GetPosition(1).y);
        Assert.Equal(new Vector3(2.5f, 6.5f, 0), fighter.transform.position);
        // The 80 frames are about 1.3 s of play that pass before the counting window starts.
        Play.Command("hold LeftArrow 80");
        List<string> drops = new List<string>();
        // The window is 500 frames of 1/60 s, about 8.3 s.
        for (int frame = 0; frame < 500; frame++)
        {
            Play.Command("wait 1");
            // New objects go to the end of the list, so this is the newest one; it is counted only
            // while it sits exactly at the spawn point.
            GameObject last = Engine.objects[Engine.objects.Count - 1];
            if (last.transform.position.Equals(new Vector3(2.5f, 11.5f, 0)))
            {
                Assert.Contains(last.name, new[] { "Debris(Clone)", "IPR(Clone)", "IPG(Clone)", "IPB(Clone)" });
                // Two drops in a row must not be of the same kind.
                Assert.NotEqual(drops.Count > 0 ? drops[drops.Count - 1] : null, last.name);
                drops.Add(last.name);
            }
        }
        Assert.Equal(4, drops.Count);
    }

    [Fact]
    public void FighterMovesInsideItsBoxAndOnlyDownUnderAParticle()
    {
        NewGame();
        Transform fighter = Find<SpaceFighter>().transform;
        Play.Command("hold RightArrow 20");
        // From 2.5 to 3 in 20 frames is 0.5 units in a third of a second, that is 1.5 units per
        // second or 0.025 per frame.
        Assert.Equal(3f, fighter.position.x, 3);
        Play.Command("hold RightArrow 100");
        Play.Command("hold UpArrow 100");
        // After 100 more frames the fighter should be stopped near 4.2 and 7.2; each range spans
        // two frames' steps of 0.025.
        Assert.InRange(fighter.position.x, 4.2f, 4.25f);
        Assert.InRange(fighter.position.y, 7.2f, 7.25f);
        Play.Command("hold LeftArrow 200");
        Play.Command("hold DownArrow 100");
        Assert.InRange(fighter.position.x, 0.75f, 0.8f);
        Assert.InRange(fighter.position.y, 5.75f, 5.8f);

        Play.Command("hold UpArrow 30");
        // Red over column 0, which the fighter at x≈0.77 lies under.
        Drop(1, 0, 9.5f);
        Vector3 held = fighter.position;
        Play.Command("hold RightArrow 20");
        Play.Command("hold UpArrow 20");
        // The test expects that, with the particle on it, the fighter no longer moves right or up.
        Assert.Equal(held, fighter.position);
        Play.Command("hold DownArrow 10");
        Assert.True(fighter.position.y < held.y);
    }

    [Fact]
    public void ParticlesArePushedAsideByTheFighterAndStackInTheColumns()
    {
        Game game = NewGame();
        // At 0.025 per frame, 48 frames move the fighter from 2.5 to 3.7 before the red drop over
        // column 2.
        Play.Command("hold RightArrow 48");
        Play.Command("hold DownArrow 30");
        IP red = Drop(1, 2, 9.5f);
        Play.Command("wait 300");
        IP green = Drop(2, 1);
        // The height is rounded to a tenth to absorb small float drift in the resting y.
        Assert.Equal(new Vector3(1.5f, 0.5f, 0), new Vector3(red.transform.position.x, Mathf.Round(red.transform.position.y * 10) / 10, 0));
        Assert.Equal(new[] { 0, 2, 0, 0, 0 }, game.storage);
        Assert.Same(red, game.particle[1, 0]);
        Assert.Same(green, game.particle[1, 1]);
    }

    [Fact]
    public void DebrisStruckByTheFighterVanishesAndScores()
    {
        NewGame();
        IP debris = Drop(0, 2, 9.5f);
        Assert.DoesNotContain(debris.gameObject, Engine.objects);
        Assert.Equal(5, Find<Counter>().score);
        Assert.Equal(1, Find<Counter>().hitTime);
    }

    [Fact]
    public void ARowOfThreeVanishesAndTheParticlesAboveFallIntoTheGap()
    {
        Game game = NewGame();
        // Column 1 gets R, G, G, B from the bottom; the reds added in columns 3 and 2 complete a
        // red row at y 0 across columns 1 to 3.
        IP[] column = { Drop(1, 1), Drop(2, 1), Drop(2, 1), Drop(3, 1) };
        IP[] row = { Drop(1, 3), Drop(1, 2) };
        foreach (IP red in new[] { column[0], row[0], row[1] })
        {
            Assert.DoesNotContain(red.gameObject, Engine.objects);
        }
        Assert.Equal(10, Find<Counter>().score);
        // One red line gives 1 here even though three reds vanished.
        Assert.Equal(new[] { 1, 0, 0 }, Find<RGBcounter>().rgb);
        Assert.Equal(new[] { 0, 3, 0, 0, 0 }, game.storage);
        for (int y = 0; y < 3; y++)
        {
            Assert.Same(column[y + 1], game.particle[1, y]);
            // Each of the G, G, B has fallen one row, so the truncated y equals its index.
            Assert.Equal(y, (int)column[y + 1].transform.position.y);
        }
        Assert.Null(game.particle[1, 3]);
    }

    [Fact]
    public void HudShowsTimeHitsScoreAndColourCounts()
    {
        NewGame();
        Find<Counter>().score = 15;
        Find<Counter>().hitTime = 2;
        Find<RGBcounter>().rgb = new[] { 1, 2, 3 };
        // 60 frames of 1/60 s make one second, hence 00:01; the IPG total of 6 is 1 + 2 + 3.
        Play.Command("wait 60");
        Assert.Equal("T: 00:01    GH: 2    S: 15", Find<Counter>().gameObject.GetComponent<Text>().text);
        Assert.Equal("IPG: 6   R: 1   G: 2   B: 3", Find<RGBcounter>().gameObject.GetComponent<Text>().text);
    }

    [Fact]
    public void AScoreOf100WinsStopsTheGameAndShowsTheFinishScreen()
    {
        NewGame();
        Find<Counter>().score = 100;
        Play.Command("wait 2");
        Text message = Find<Message>().gameObject.GetComponent<Text>();
        Assert.Equal("Congratulations! You Won!", message.text);
        Assert.Equal(Color.yellow, message.color);
        Assert.Equal(0f, Time.timeScale);
        // At time scale 0, deltaTime is 0, but these 140 frames still call every script's Update.
        Play.Command("wait 140");
        Assert.Equal(2, Engine.scene);
        Assert.Equal("100", Find<Finish>().gameObject.GetComponent<Text>().text);
    }

    [Fact]
    public void AParticleFallingOntoTheOneOnTheFighterLosesTheGame()
    {
        NewGame();
        Text message = Find<Message>().gameObject.GetComponent<Text>();
        // Red lands on the fighter, still at x 2.5, and green is then dropped from a higher start
        // over the same column.
        Drop(1, 2, 9.5f);
        Drop(2, 2, 10.5f);
        Assert.Equal("Opps! Space Fighter has been destroyed!", message.text);
        Assert.Equal(Color.red, message.color);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void SpacePausesAndResumesAndThePopupResumesOrRestarts()
    {
        NewGame();
        // Each one-frame hold counts as a new press for GetKeyDown, because Frames clears the held
        // keys afterwards.
        Play.Command("hold Space 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Named("Popup").activeSelf);
        Play.Command("hold Space 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Named("Popup").activeSelf);
        Play.Command("hold Space 1");
        Play.Command("press Pause resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Named("Popup").activeSelf);
        Play.Command("hold Space 1");
        Assert.Equal(0f, Time.timeScale);
        Find<Counter>().score = 7;
        Play.Command("press Pause restart");
        // Restart's scene load happens at the end of the press's frame; this extra frame runs
        // Start on the new scripts.
        Play.Command("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Find<Counter>().score);
    }

    [Fact]
    public void FinishShowsTheSavedScoreAndNewGameGoesToTheMenu()
    {
        Game game = NewGame();
        Find<Counter>().score = 35;
        Play.Command("wait 1");
        // Six debris is one more than the five allowed, so this frame is expected to end the game.
        game.debris = 6;
        Play.Command("wait 140");
        Assert.Equal("35", Find<Finish>().gameObject.GetComponent<Text>().text);
        Play.Command("press NewGame restart");
        Assert.Equal(0, Engine.scene);
    }
}
