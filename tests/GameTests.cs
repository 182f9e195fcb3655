/*
 * Checks the game end to end through the player's scenes and the Engine's frames. Each test
 * registers the scenes and loads one, which clears the previous scene's objects, coroutines and
 * pending destroys. It then drives play with Program.Command and Engine.Frame and reads names,
 * tags, texts and PlayerPrefs. Board swaps the random colours of a freshly spawned grid for a
 * known layout, and Output captures what a call prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine is one global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job through the player's own scenes and commands, and the stand-in's frames.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one; PlayerPrefs builds its
    /// path from ApplicationData, which .NET on Linux takes from XDG_CONFIG_HOME.
    /// </summary>
    public GameTests()
    {
        // PlayerPrefs start empty, in a folder of the test's own.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
        // Re-registering overwrites the same two keys, so repeating it each test is harmless.
        Program.Register();
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One frame builds the scene and calls Awake; Start waits for the frames run by the test's
        // first command.
        Engine.Frame(Program.FrameLength);
    }

    /// <summary>
    /// Throws if no active object has the name, so a hidden label fails the test rather than
    /// reading as empty.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Counts every Star, active or not, and sorts by name so a comparison does not depend on
    /// creation order.
    /// </summary>
    static string[] Stars() => Engine.Objects.Where(o => o.GetComponent<Star>()).Select(o => o.name).OrderBy(n => n).ToArray();

    /// <summary>A known board, top row first, one letter a star's colour, counted one second after the spawn.</summary>
    static void Board(params string[] rows)
    {
        Load("SampleScene");
        StarManagement stars = Object.FindObjectOfType<StarManagement>();
        stars.m_Row = rows.Length;
        stars.m_Col = rows[0].Length;
        // The size is set before any further frame runs, so the spawn in the next frames uses it.
        Program.Command("wait 0.2");
        for (int row = 1; row <= rows.Length; row++)
            for (int col = 1; col <= rows[0].Length; col++)
                GameObject.Find(row + "," + col + "(Clone)").tag = Program.Colours.First(c => c[0] == rows[rows.Length - row][col - 1]) + " Star";
        // The target appears a second after the spawn, so it is counted from these colours, not
        // the random ones.
        Program.Command("wait 1");
    }

    static string Output(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            // Restored in finally so a failing run still leaves later output on the console.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void PlayOnTheTitleLoadsTheGameAndOtherCommandsAreRefused()
    {
        Load("Title");
        Program.Command("wait 0.1");
        // The title's icons are named icon0 to icon3 and follow Colours order.
        Assert.Equal(Program.Colours.Select(c => c + " Star"), Enumerable.Range(0, 4).Select(i => GameObject.Find("icon" + i).GetComponent<Image>().sprite.name));
        // The title has no star clones, so tap falls through to the "no star" message.
        Assert.Contains("no star at 1,1", Output(() => Program.Command("tap 1,1")));
        Assert.Contains("unknown command: jump", Output(() => Program.Command("jump")));
        Assert.NotNull(GameObject.Find("Play"));
        Program.Command("play");
        // The load destroyed the title's objects, so Play can no longer be found.
        Assert.Null(GameObject.Find("Play"));
        Assert.Equal("Level 1", Text("Level"));
    }

    [Fact]
    public void ANewBoardIsFullAndGetsItsTargetASecondLater()
    {
        Load("SampleScene");
        Program.Command("wait 0.2");
        // The default grid is 5 rows by 7 columns; the expected names are sorted the same way as
        // Stars.
        Assert.Equal(from row in Enumerable.Range(1, 5) from col in Enumerable.Range(1, 7) orderby row + "," + col + "(Clone)" select row + "," + col + "(Clone)", Stars());
        // At 0.3 seconds the target is still empty.
        Assert.Equal("", Text("Target"));
        Program.Command("wait 1");
        Assert.Equal(Object.FindObjectOfType<Star>().ExpectedScore().ToString(), Text("Target"));
    }

    [Fact]
    public void ATapRemovesTheWholeGroupForOnePointAndALoneStarNothing()
    {
        Board("RRB",
              "GBB");
        // 2,1 and 2,2 are the R pair on top; only they go, and a group of two scores one point.
        Program.Command("tap 2,1");
        Program.Command("wait 0.1");
        Assert.Equal(new[] { "1,1(Clone)", "1,2(Clone)", "1,3(Clone)", "2,3(Clone)" }, Stars());
        Assert.Equal("1", Text("Score"));
        Assert.True(GameObject.Find("+1").GetComponent<Animator>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("High Score"));
        Assert.Equal("1", Text("High Score"));
        // 1,1 is the lone G, so nothing is removed and the score stays.
        Program.Command("tap 1,1");
        Program.Command("wait 0.1");
        Assert.Equal(4, Stars().Length);
        Assert.Equal("1", Text("Score"));
    }

    [Fact]
    public void TheStoredHighScoreIsShownWhenTheGameLoadsAgain()
    {
        // Stored before the load, as if from an earlier run.
        PlayerPrefs.SetInt("High Score", 5);
        Load("SampleScene");
        Program.Command("wait 0.1");
        Assert.Equal("5", Text("High Score"));
        Assert.Equal("0", Text("Score"));
    }

    [Fact]
    public void TheTimerShowsHoursMinutesAndSeconds()
    {
        Load("SampleScene");
        Program.Command("wait 62.5");
        Assert.Equal("00h : 01m : 03s", Text("Timer"));
    }

    [Fact]
    public void ALevelEndsOnlyWithTheTargetMetAndNoGroupLeftThenTheBoardIsClearedAndRespawned()
    {
        Board("RRBY",
              "GGYB");
        // A target of 1 is met by the first tap, yet the level stays at 1 while the GG pair still
        // forms a group.
        Object.FindObjectOfType<PlayerScore>().Set_m_ExpectedScoreText(1);
        Program.Command("tap 2,1");
        Program.Command("wait 3");
        Assert.Equal("Level 1", Text("Level"));
        Assert.Equal(6, Stars().Length);
        // With GG gone, the four left have no same-colour neighbour, so the level completes.
        Program.Command("tap 1,1");
        Program.Command("wait 0.2");
        Assert.Equal("Level 2", Text("Level"));
        Program.Command("wait 5");
        // Five seconds into the clear, only the two yellow stars remain.
        Assert.Equal(new[] { "Yellow Star", "Yellow Star" }, Engine.Objects.Where(o => o.GetComponent<Star>()).Select(o => o.tag));
        Program.Command("wait 4");
        Assert.Empty(Stars());
        Program.Command("wait 2");
        Assert.Equal(8, Stars().Length);
        Assert.Equal(Object.FindObjectOfType<Star>().ExpectedScore().ToString(), Text("Target"));
    }

    [Fact]
    public void AtLevelSevenTheCongratulationWindowOpensAndTheLevelStays()
    {
        Load("SampleScene");
        StarManagement stars = Object.FindObjectOfType<StarManagement>();
        // Only the Red prefab is left, so every board is one colour and one tap clears it.
        stars.m_Stars.RemoveRange(1, 3);
        Program.Command("wait 1.5");
        for (int level = 1; level <= 6; level++)
        {
            Assert.Equal("Level " + level, Text("Level"));
            Program.Command("tap 1,1");
            // 11.5 seconds cover the clear and the respawn after each level ends.
            Program.Command("wait 11.5");
        }
        Assert.Null(GameObject.Find("Congratulations"));
        Program.Command("tap 1,1");
        Program.Command("wait 12");
        Assert.NotNull(GameObject.Find("Congratulations"));
        Assert.Equal("Level 7", Text("Level"));
        Assert.Empty(Stars());
    }

    [Fact]
    public void APressPlaysTheClickAndAStarItsTouchSound()
    {
        Board("RB");
        string tap = Output(() => Program.Command("tap 1,2"));
        Assert.Contains("(sound) Mouse Click", tap);
        Assert.Contains("(sound) 1,2(Clone)", tap);
        // A press far from every star still plays the mouse click, and nothing else.
        Assert.Equal("(sound) Mouse Click", Output(() => Engine.Frame(Program.FrameLength, new Vector3(-100, -100, 0))).Trim());
    }

    [Fact]
    public void ASlotRenamesTheStarRestingInIt()
    {
        Load("SampleScene");
        Program.Command("wait 0.2");
        GameObject star = GameObject.Find("2,3(Clone)");
        // The slot touching the star renames it back during the next frame's trigger pass.
        star.name = "moved";
        Program.Command("wait 0.1");
        Assert.Equal("2,3(Clone)", star.name);
    }

    [Fact]
    public void TheTargetCountsOnlyGroupsOfOneColourSoTheLevelCanBeFinished()
    {
        // The R stars form two pairs split by B, so the target is two groups; two taps meet it and
        // leave only B, ending the level.
        Board("RRBRR");
        Assert.Equal("2", Text("Target"));
        Program.Command("tap 1,1");
        Program.Command("tap 1,4");
        Program.Command("wait 0.2");
        Assert.Equal("Level 2", Text("Level"));
    }
}
