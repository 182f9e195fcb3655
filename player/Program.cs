/*
 * Runs the game as a console program. Main registers the two scene builders with Engine, requests
 * the Title scene and runs two frames so it is built and started. It then prints the screen and
 * takes one command per line until input ends or "quit" is typed. Each builder creates objects
 * with new GameObject, which adds them to Engine.Objects, and fills the behaviours' fields by
 * hand; objects passed through Engine.Prefab leave the scene, so only their clones appear. Command
 * turns play, tap and wait into a button invocation or frames, and Screen prints the active texts,
 * images and the star grid after each command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The console player: does the host's part that Unity and its scene files do. It builds the two
/// scenes in code, drives the frames and takes typed commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Game seconds per frame; wait divides by it, so "wait 1" runs 10 frames and "wait 0.01"
    /// rounds to 0 and is raised to 1 by Math.Max.
    /// </summary>
    public const float FrameLength = 0.1f;
    /// <summary>
    /// Both the title icons and the star prefabs follow this order. Screen prints a star by its
    /// tag's first letter, and Board in the tests picks a colour by that letter, so the initials
    /// must stay distinct.
    /// </summary>
    public static readonly string[] Colours = { "Red", "Blue", "Green", "Yellow" };

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Title");
        // LoadScene only marks the scene: the first frame builds it and calls Awake, and the
        // second calls Start.
        Frames(2);
        Screen();
        string line;
        // ReadLine returns null at end of input, which ends the loop as quit does; spaces around
        // quit are ignored.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
            Screen();
        }
    }

    public static void Register()
    {
        // The keys are the names passed to SceneManager.LoadScene, which throws for a name not
        // registered here.
        Engine.Scenes["Title"] = BuildTitle;
        Engine.Scenes["SampleScene"] = BuildSampleScene;
    }

    /// <summary>play, tap R,C or wait S; each runs at least one frame.</summary>
    public static void Command(string line)
    {
        // At most two parts, so the argument keeps any inner spaces; "tap 2,1" gives "tap" and
        // "2,1".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        Button play = Object.FindObjectOfType<Button>();
        // A star is found by its clone name, so "tap 2,1" looks for "2,1(Clone)"; any other
        // command finds nothing here.
        GameObject star = GameObject.Find(argument + "(Clone)");
        // A live Button exists only on the title; the two frames cover a scene load that the click
        // may request.
        if (words.Length == 1 && words[0] == "play" && play)
        {
            play.onClick.Invoke();
            Frames(2);
        }
        else if (words.Length == 2 && words[0] == "tap" && star && star.GetComponent<Star>())
            Engine.Frame(FrameLength, star.transform.position);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Frames(Math.Max(1, (int)Math.Round(seconds / FrameLength)));
        else if (words.Length == 2 && words[0] == "tap")
            Console.WriteLine("no star at " + argument);
        else
            Console.WriteLine("unknown command: " + line.Trim() + " (play, tap R,C, wait S, quit)");
    }

    /// <summary>A scene loads at the end of a frame and starts in the next, so a load takes two.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(FrameLength);
    }

    /// <summary>Each active Text and Image, then the star grid, top row first.</summary>
    static void Screen()
    {
        // Engine.Objects keeps creation order, so labels print in the order the builder made them;
        // prefabs have left the list and never print.
        foreach (GameObject obj in Engine.Objects.Where(o => o.activeSelf))
        {
            if (obj.GetComponent<Text>())
                Console.WriteLine(obj.name + ": " + obj.GetComponent<Text>().text);
            if (obj.GetComponent<Image>())
                Console.WriteLine(obj.name + ": " + obj.GetComponent<Image>().sprite.name);
        }
        // The title has no StarManagement, so the row loop starts at 0 and prints no grid.
        StarManagement stars = Object.FindObjectOfType<StarManagement>();
        for (int row = stars ? stars.m_Row : 0; row >= 1; row--)
            Console.WriteLine(string.Concat(Enumerable.Range(1, stars.m_Col).Select(col => GameObject.Find(row + "," + col + "(Clone)")?.tag[0] ?? '.')));
        Console.WriteLine();
    }

    static void BuildTitle()
    {
        GameObject play = new GameObject("Play");
        play.AddComponent<Text>().text = "Play";
        // The Button shares the object with its Text and is handed to ButtonPlay, so the play
        // command's FindObjectOfType<Button> finds this one.
        play.AddComponent<ButtonPlay>().m_PlayButton = play.AddComponent<Button>();
        // The sprites carry only names, which the icon Images show on screen.
        new GameObject("Icons").AddComponent<IconPreview>().icons = Colours.Select(colour => new Sprite { name = colour + " Star" }).ToArray();
    }

    static void BuildSampleScene()
    {
        // Taken out of the scene, so it is only ever copied, never updated or printed itself.
        GameObject explosion = Engine.Prefab(new GameObject("Explosion"));
        GameObject game = new GameObject("Game");
        StarManagement stars = game.AddComponent<StarManagement>();
        stars.m_AudioMouseClick = new GameObject("Mouse Click").AddComponent<AudioSource>();
        float unit = 1, radius = 2.01f;
        foreach (string colour in Colours)
        {
            // The tag is the colour plus " Star", the value Screen and the tests read.
            GameObject star = Engine.Prefab(new GameObject(colour) { tag = colour + " Star" });
            Box(star, unit, radius);
            star.AddComponent<Star>().m_Exploition = explosion;
            star.AddComponent<SoundManagement>().m_TouchPress = star.AddComponent<AudioSource>();
            stars.m_Stars.Add(star);
        }
        LevelManagement level = game.AddComponent<LevelManagement>();
        level.m_LevelText = Label("Level");
        level.m_LevelCompleteMessageText = Label("Level Complete", "Level complete!");
        level.m_LevelCompleteMessageText.gameObject.AddComponent<Animator>();
        level.m_Exploition = explosion;
        level.m_CongragulationWindow = Label("Congratulations", "Congratulations, all levels done!").gameObject;
        // GameObject.Find skips inactive objects, so this window cannot be found until it is
        // activated.
        level.m_CongragulationWindow.SetActive(false);
        PlayerScore score = new GameObject("Player Score").AddComponent<PlayerScore>();
        score.m_CurrentPlayerScore = Label("Score");
        score.m_HighScore = Label("High Score");
        score.m_Timer = Label("Timer");
        score.m_ExpectedScoreText = Label("Target");
        Text plusOne = Label("+1", "+1");
        plusOne.gameObject.AddComponent<Animator>();
        new GameObject("Score Popup").AddComponent<ScoreManagement>().m_PlusOneScore = plusOne.gameObject;
        // A slot at each position where GenerateStar puts a star, reaching only that star.
        for (int row = 1; row <= stars.m_Row; row++)
            for (int col = 1; col <= stars.m_Col; col++)
            {
                GameObject slot = new GameObject("Slot " + row + "," + col) { tag = row + "," + col };
                // With unit 1 and radius 2.01, columns lie 5.015 apart and rows 4.01; slot 2,3
                // sits at (10.03, 4.01).
                slot.transform.position = new Vector3((col - 1) * ((unit * 2) + radius + 1.005f), (row - 1) * (unit * 2 + radius), 0);
                // A star box reaches 0.5 + 2.01 = 2.51 each way, so contact needs centres within
                // 2.51 + 0.05 + 0.01 = 2.57 on each axis, well under the 4.01 and 5.015 spacing.
                Box(slot, 0.1f, 0).isTrigger = true;
                slot.AddComponent<SpotManagement>();
            }
    }

    static BoxCollider2D Box(GameObject obj, float size, float edgeRadius)
    {
        // size is the full side; Engine extends the box by half of it plus edgeRadius in each
        // direction.
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.edgeRadius = edgeRadius;
        return box;
    }

    static Text Label(string name, string text = "")
    {
        // Each label is its own object, so Screen and the tests look it up by name.
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
