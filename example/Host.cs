// The host example: plays the Unity engine's part for the game on a console. It lays out the
// prefabs and the scenes that the editor would hold, runs the frames, takes the player's commands
// from standard input and prints what is on screen. No scene or prefab file is written.
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Lays out the prefabs and the scenes by name, and plays them with a fixed deltaTime.
/// </summary>
public static class Host
{
    public const float DeltaTime = 0.1f;

    /// <summary>
    /// The scenes in build order: level 0 is the start scene.
    /// </summary>
    public static readonly string[] Levels = { "start", "Main", "story", "Game", "storyBord", "demo" };

    /// <summary>
    /// Starts at the named level, as one opens a scene and presses Play, then reads one command a
    /// line and prints the screen after each.
    /// </summary>
    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : Levels[0]);
        System.Console.Write(Screen());
        string line;
        while (!PlayerLoop.QuitRequested && (line = System.Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            if (words[0] == "esc")
            {
                PlayerLoop.KeysHeld.Add(KeyCode.Escape);
                Step();
                PlayerLoop.KeysHeld.Remove(KeyCode.Escape);
            }
            else if (words[0] == "wait")
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] != "")
                Send(words[0]);
            System.Console.Write("> " + line.Trim() + "\n" + (PlayerLoop.QuitRequested ? "(quit)\n" : Screen()));
        }
    }

    /// <summary>
    /// Lays out the prefabs and the build order, loads the named level and runs its first frames.
    /// </summary>
    public static void Open(string level)
    {
        PlayerLoop.Levels = Levels;
        PlayerLoop.LayOut = LayOut;
        PlayerLoop.QuitRequested = false;

        Effect effect = Add<Effect>("txtEffect");
        effect.gameObject.AddComponent<tk2dTextMesh>();
        effect.YEffect = 1f;
        effect.color = new Color(1f, 1f, 1f, 1f);
        effect.color2 = new Color(1f, 1f, 1f, 1f);
        PlayerLoop.AddPrefab(effect.gameObject);

        Unlock unlock = Add<Unlock>("Open");
        unlock.Ok = unlock.gameObject.AddComponent<tk2dSprite>();
        unlock.Box = unlock.gameObject.AddComponent<tk2dSprite>();
        unlock.txt = unlock.gameObject.AddComponent<tk2dTextMesh>();
        PlayerLoop.AddPrefab(unlock.gameObject);

        // Its art is missing: a blank object.
        PlayerLoop.AddPrefab(new GameObject("hit"));

        PlayerLoop.Load(System.Array.IndexOf(Levels, level));
        Step();
    }

    /// <summary>
    /// Runs frames until one ends with no level load, so that a new scene has started.
    /// </summary>
    public static void Step()
    {
        while (PlayerLoop.Frame(DeltaTime))
        {
        }
    }

    /// <summary>
    /// Sends a button's message to each object of the scene, then steps.
    /// </summary>
    public static void Send(string message)
    {
        foreach (GameObject gameObject in PlayerLoop.Scene.ToArray())
            gameObject.SendMessage(message);
        Step();
    }

    /// <summary>
    /// Runs frames for that many seconds of game time.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / DeltaTime); frame++)
            PlayerLoop.Frame(DeltaTime);
    }

    /// <summary>
    /// The scene's name, each text that a text mesh shows and each sprite shown, with its colour
    /// where that is not white and its alpha where that is not 1, and the box's angle in the demo.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Levels[Application.loadedLevel] + "\n");
        foreach (GameObject gameObject in PlayerLoop.Scene)
        {
            foreach (tk2dTextMesh mesh in gameObject.GetComponents<tk2dTextMesh>())
                if (mesh.shownText != "")
                    screen.Append(gameObject.name + ": " + mesh.shownText.Replace("\n", "\n    ") + Tint(mesh.shownColor) + "\n");
            foreach (tk2dSprite sprite in gameObject.GetComponents<tk2dSprite>())
                if (sprite.spriteName != "")
                    screen.Append(gameObject.name + ": [" + sprite.spriteName + "]" + Tint(sprite.color) + "\n");
            if (gameObject.GetComponent<tk2dDemoButtonController>() != null)
                screen.Append(gameObject.name + " angle: " + Number(gameObject.transform.eulerAngles.y) + " degrees\n");
        }
        return screen.ToString();
    }

    private static string Tint(Color color)
    {
        string tint = color.r == 1f && color.g == 1f && color.b == 1f ? ""
            : " colour (" + Number(color.r) + ", " + Number(color.g) + ", " + Number(color.b) + ")";
        return color.a == 1f ? tint : tint + " alpha " + Number(color.a);
    }

    private static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A new object of the scene with one component.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A button's label, showing its text from the start.
    /// </summary>
    private static tk2dTextMesh Label(tk2dButton button, string text)
    {
        tk2dTextMesh label = button.gameObject.AddComponent<tk2dTextMesh>();
        label.text = text;
        label.Commit();
        return label;
    }

    /// <summary>
    /// Makes the objects of the named scene and wires the fields that its scripts read. Labels and
    /// sprites that the scripts set start blank.
    /// </summary>
    private static void LayOut(string scene)
    {
        switch (scene)
        {
            case "start":
                Add<StartPro>("StartPro");
                break;
            case "Main":
                MainMenu menu = Add<MainMenu>("MainMenu");
                menu.btn = Add<tk2dButton>("btnStory");
                menu.txt = menu.btn.gameObject.AddComponent<tk2dTextMesh>();
                break;
            case "story":
                StorryManager story = Add<StorryManager>("StorryManager");
                story.sprite = Add<tk2dSprite>("picture");
                story.txt = Add<tk2dTextMesh>("txtStory");
                break;
            case "Game":
                // Game updates before the HUD, so the HUD shows the first frame's reset at once.
                Game game = Add<Game>("Game");
                game.enemyManager = Add<EnemyManager>("EnemyManager");
                game.enemyManager.NewEnemy = Add<Enemy>("Enemy");
                game.enemyManager.NewEnemy.gameObject.AddComponent<tk2dSprite>();
                game.chat = Add<ChatSystem>("ChatSystem");
                game.chat.txtGood = Add<tk2dTextMesh>("txtGood");
                game.chat.txtBad = Add<tk2dTextMesh>("txtBad");
                MenuManager hud = Add<MenuManager>("MenuManager");
                hud.txtHealth = Add<tk2dTextMesh>("txtHealth");
                hud.txtLevel = Add<tk2dTextMesh>("txtLevel");
                hud.txtPath = Add<tk2dTextMesh>("txtPath");
                hud.txtBlood = Add<tk2dTextMesh>("txtBlood");
                break;
            case "storyBord":
                OpenStory board = Add<OpenStory>("OpenStory");
                board.btnSacrifice = Add<tk2dButton>("btnNext1");
                board.txtSacrifice = Label(board.btnSacrifice, "Sacrifice");
                board.btnEvilPath = Add<tk2dButton>("btnNext2");
                board.txtEvilPath = Label(board.btnEvilPath, "Evil Path");
                board.btnHero = Add<tk2dButton>("btnNext3");
                board.txtHero = Label(board.btnHero, "Hero");
                board.btnLoser = Add<tk2dButton>("btnNext4");
                board.txtLoser = Label(board.btnLoser, "Loser");
                break;
            case "demo":
                GameObject box = new GameObject("box");
                box.AddComponent<tk2dDemoButtonController>();
                box.AddComponent<tk2dDemoReloadController>();
                break;
        }
    }
}
