/*
 * Drives the game's scripts through the Host layouts and the PlayerLoop frames, one behaviour per
 * test. Each test first sets the statics of Game, StorryManager or OpenStory, then calls
 * Host.Open. Open clears PlayerLoop.Scene, lays out the scene and runs frames until none ends in a
 * level load, so the scripts' first frames see those statics. Buttons are pressed with Host.Send,
 * and time passes with Host.Wait, which runs round(seconds / 0.1) frames. Assertions read the
 * statics, the loaded scene's name, and what text meshes and sprites show as of their last Commit.
 * All of this state is static and outlives a test, so each test sets what it reads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Game, StorryManager and OpenStory keep the run in statics, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each loading its scene through the host example's layouts, sending the button
/// messages that a player would and reading the statics and what the scene shows.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Application.loadedLevel indexes PlayerLoop.Levels, which Host.Open sets to Host.Levels, so
    /// this yields a name such as "Game".
    /// </summary>
    private static string Scene { get { return Host.Levels[Application.loadedLevel]; } }

    /// <summary>
    /// Returns the first component of type T or a subtype, in the order the objects joined the
    /// scene, or null when no object has one.
    /// </summary>
    private static T Find<T>() where T : Component
    {
        foreach (GameObject gameObject in PlayerLoop.Scene)
            if (gameObject.GetComponent<T>() != null)
                return gameObject.GetComponent<T>();
        return null;
    }

    private static string Shown(string name)
    {
        // List.Find gives null for an unknown name, so the object must exist and carry a text mesh
        // or this throws; it reads shownText, so only committed text counts.
        return PlayerLoop.Scene.Find(gameObject => gameObject.name == name).GetComponent<tk2dTextMesh>().shownText;
    }

    private static bool[] Unlocks()
    {
        // Same order as the expected array in FirstVisitOfAnEndingUnlocksItWithANotice.
        return new[] { OpenStory.isSacrifice, OpenStory.isEvilPath, OpenStory.isHero, OpenStory.isLoser };
    }

    /// <summary>
    /// The floating numbers that the scene shows, oldest first.
    /// </summary>
    private static List<tk2dTextMesh> Floating()
    {
        List<tk2dTextMesh> floating = new List<tk2dTextMesh>();
        // PlayerLoop.AddPrefab took the txtEffect prefab out of the scene, so only copies in the
        // scene are counted, in the order they were made.
        foreach (GameObject gameObject in PlayerLoop.Scene)
            if (gameObject.GetComponent<Effect>() != null)
                floating.Add(gameObject.GetComponent<tk2dTextMesh>());
        return floating;
    }

    private static Game StartGame(int mode)
    {
        // Set before Host.Open because Open's first frames already run Start and Update; these
        // values are also the reset state that EndingsPlayTheirStoryAndResetTheRun expects.
        Game.mode = mode;
        Game.Health = 100;
        Game.Level = 1;
        Game.Path = 0;
        Game.Blood = 100;
        Host.Open("Game");
        return Find<Game>();
    }

    [Fact]
    public void LaunchClearsTheUnlocksAndOpensTheMainMenu()
    {
        // All four are set first so that launching is seen to clear them rather than find them
        // clear.
        OpenStory.isSacrifice = OpenStory.isEvilPath = OpenStory.isHero = OpenStory.isLoser = true;
        Host.Open("start");
        Assert.Equal(new bool[4], Unlocks());
        // Host.Open steps until a frame ends with no load, so the start scene has already moved on
        // to Main.
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void MainMenuPlaysOpensTheUnlockedBoardAndQuits()
    {
        Host.Open("start");
        // With no ending unlocked, btnStory is not scaled to 1.3 and pressing it stays on the
        // menu.
        Assert.NotEqual(1.3f, Find<MainMenu>().btn.targetScale);
        Host.Send("btnStory");
        Assert.Equal("Main", Scene);

        // Non-default values, so that btnPlay is seen to reset them to mode 1 and story 0.
        Game.mode = 3;
        StorryManager.current = 4;
        Host.Send("btnPlay");
        Assert.Equal("story", Scene);
        Assert.Equal(1, Game.mode);
        Assert.Equal(0, StorryManager.current);

        // Set after the start scene, which clears the unlocks, and Main is then opened directly so
        // that the unlock survives.
        OpenStory.isLoser = true;
        Host.Open("Main");
        Assert.Equal(1.3f, Find<MainMenu>().btn.targetScale);
        Assert.Equal("Stories", Shown("btnStory"));
        Host.Send("btnStory");
        Assert.Equal("storyBord", Scene);

        Host.Open("Main");
        Assert.False(PlayerLoop.QuitRequested);
        // Mirrors the host's esc command: the key is held for one Step and then released, since
        // KeysHeld is static and would carry into later tests.
        PlayerLoop.KeysHeld.Add(KeyCode.Escape);
        Host.Step();
        PlayerLoop.KeysHeld.Remove(KeyCode.Escape);
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void StoryPagesTurnThenLeadOn()
    {
        Game.mode = 1;
        StorryManager.current = 0;
        Host.Open("story");
        // Story 0 in mode 1 shows these three pictures in turn, and the third btnNext leads into
        // Game.
        foreach (string picture in new[] { "YoungKnight", "sword", "playerStory" })
        {
            Assert.Equal(picture, Find<StorryManager>().sprite.spriteName);
            Assert.NotEqual("", Shown("txtStory"));
            Host.Send("btnNext");
        }
        Assert.Equal("Game", Scene);

        // Each tuple is a mode, a story index and the scene that btnNext leads to from that story;
        // mode 2 on story 5, for example, goes on to Game.
        foreach ((int mode, int story, string next) in new[] { (2, 5, "Game"), (1, 2, "Main"), (3, 2, "storyBord") })
        {
            Game.mode = mode;
            StorryManager.current = story;
            Host.Open("story");
            Assert.Equal(Find<StorryManager>().stories[story].text[0], Shown("txtStory"));
            Host.Send("btnNext");
            Assert.Equal(next, Scene);
        }
    }

    [Theory]
    [InlineData(1, "Sacrifice")]
    [InlineData(3, "Evil Path")]
    [InlineData(4, "Hero")]
    [InlineData(6, "Loser")]
    public void FirstVisitOfAnEndingUnlocksItWithANotice(int story, string name)
    {
        // Opening start clears the unlocks, so this is a first visit.
        Host.Open("start");
        Game.mode = 1;
        StorryManager.current = story;
        Host.Open("story");
        Assert.Equal(new[] { story == 1, story == 3, story == 4, story == 6 }, Unlocks());
        Unlock notice = Find<Unlock>();
        Assert.Equal("Unlock " + name + " Story", notice.txt.shownText);

        // 1.5 s is 15 frames: the notice is fading, neither opaque nor gone, and its box fades
        // with the text.
        Host.Wait(1.5f);
        Assert.InRange(notice.txt.shownColor.a, 0.01f, 0.99f);
        Assert.Equal(notice.txt.shownColor.a, notice.Box.color.a);
        // Ten more frames, 2.5 s in all, and the notice has been removed.
        Host.Wait(1f);
        Assert.Null(Find<Unlock>());

        // With its flag already set, reopening the same story shows no notice.
        Host.Open("story");
        Assert.Null(Find<Unlock>());
    }

    /// <summary>
    /// Columns: enemy type, button, path gained from 50, blood after the move, least and most
    /// health lost, and points gained. Killing an Enemy, for example, moves the path to 60, leaves
    /// blood at 100, costs 5 to 9 health and gives 10 points.
    /// </summary>
    [Theory]
    [InlineData(Enemy.EnemyType.Passengers, "btnAvoid", 10, 90, 0, 0, 0)]
    [InlineData(Enemy.EnemyType.Passengers, "btnHelp", 8, 90, 0, 0, 7)]
    [InlineData(Enemy.EnemyType.Enemy, "btnKill", 10, 100, 5, 9, 10)]
    [InlineData(Enemy.EnemyType.Enemy, "btnAvoid", 5, 90, 5, 9, 0)]
    [InlineData(Enemy.EnemyType.Enemy, "btnHelp", 0, 100, 5, 9, 0)]
    [InlineData(Enemy.EnemyType.Boss, "btnKill", 0, 110, 10, 24, 0)]
    [InlineData(Enemy.EnemyType.Boss, "btnAvoid", 0, 100, 5, 19, 0)]
    [InlineData(Enemy.EnemyType.Boss, "btnHelp", 0, 100, 5, 19, 0)]
    public void MovesChangeTheRun(Enemy.EnemyType against, string button, int step, int blood,
                                  int leastDamage, int mostDamage, int point)
    {
        StartGame(1);
        Game.Path = 40;
        Game.Blood = 20;
        // Reopening Game in mode 1 with path 40 and blood 20 is asserted to reset them to 0 and
        // 100.
        Host.Open("Game");
        Game game = Find<Game>();
        Assert.Equal(0, Game.Path);
        Assert.Equal(100, Game.Blood);

        // Set after the reset, so that the step is measured from 50.
        Game.Path = 50;
        game.enemyManager.NewEnemy.CurrentEnemy = against;
        Host.Send(button);
        Assert.Equal(50 + step, Game.Path);
        Assert.Equal(blood, Game.Blood);
        Assert.InRange(100 - Game.Health, leastDamage, mostDamage);
        Assert.Equal(point, game.Point);
    }

    [Fact]
    public void EnemyDrawFollowsBloodPathAndMode()
    {
        Game game = StartGame(1);
        Enemy enemy = game.enemyManager.NewEnemy;
        // Blood 70 draws an Enemy; its sprite stays transparent through 0.8 s more and is opaque
        // after another 0.3 s.
        Game.Blood = 70;
        Host.Send("btnAvoid");
        Assert.Equal(Enemy.EnemyType.Enemy, enemy.CurrentEnemy);
        Assert.Equal("enemy", enemy.sprite.spriteName);
        Assert.Equal(0f, enemy.sprite.color.a);
        Host.Wait(0.8f);
        Assert.Equal(0f, enemy.sprite.color.a);
        Host.Wait(0.3f);
        Assert.Equal(1f, enemy.sprite.color.a);

        // From path 95, a step of 10 is asserted to stop at 100, where the boss is drawn and
        // health refills.
        Game.Path = 95;
        Game.Health = 40;
        enemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        Host.Send("btnAvoid");
        Assert.Equal(100, Game.Path);
        Assert.Equal(Enemy.EnemyType.Boss, enemy.CurrentEnemy);
        Assert.Equal("boss", enemy.sprite.spriteName);
        Assert.Equal(100, Game.Health);

        // In mode 2 with blood 30, a passenger is drawn again.
        enemy = StartGame(2).enemyManager.NewEnemy;
        Game.Blood = 30;
        enemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        Host.Send("btnAvoid");
        Assert.Equal(Enemy.EnemyType.Passengers, enemy.CurrentEnemy);
    }

    /// <summary>
    /// Columns: mode, blood, and the exact good and bad advice, newlines and spacing included.
    /// </summary>
    [Theory]
    [InlineData(2, 20, "Please Don't \nDont kill Passenger", "one step \nYou will die")]
    [InlineData(2, 30, "Please Don't \nDont kill Passenger", "tow step \nYou will die")]
    [InlineData(2, 60, "Please Don't \nDont kill Passenger", "kill or \nYou will die")]
    [InlineData(2, 70, "Please Don't \nDont kill Passenger", "The sword thirsty \nneed blod")]
    [InlineData(2, 80, "Please rescue \npoor Passenger", "Kill him \nThe sword thirsty")]
    [InlineData(1, 70, "you should fight \n save the village", "Kill him \nThe sword thirsty")]
    public void AdviceFollowsTheEnemyAndBlood(int mode, int blood, string good, string bad)
    {
        Game game = StartGame(mode);
        Game.Blood = blood;
        game.enemyManager.NewEnemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        Host.Send("btnAvoid");
        Assert.Equal(good, Shown("txtGood"));
        Assert.Equal(bad, Shown("txtBad"));
    }

    [Fact]
    public void HudShowsTheRun()
    {
        StartGame(1);
        Game.Health = 42;
        Game.Level = 3;
        Game.Path = 55;
        Game.Blood = 7;
        // One frame of 0.1 s is enough for the HUD to commit the new values.
        Host.Wait(Host.DeltaTime);
        Assert.Equal(new[] { "42%", "3", "55%", "7%" },
                     new[] { Shown("txtHealth"), Shown("txtLevel"), Shown("txtPath"), Shown("txtBlood") });
    }

    [Fact]
    public void FloatingNumbersShowRiseFadeAndGo()
    {
        Game game = StartGame(1);
        game.enemyManager.NewEnemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        Host.Send("btnAvoid");
        List<tk2dTextMesh> floating = Floating();
        // Avoiding a passenger shows two numbers: +10 first, with full green, then -10 in red.
        Assert.Equal(new[] { "+10", "-10" }, floating.ConvertAll(mesh => mesh.shownText));
        Assert.Equal(1f, floating[0].shownColor.g);
        Assert.Equal(Color.red, floating[1].shownColor);

        // The height is taken before waiting: 5 frames later the +10 is higher and partly faded,
        // and 20 frames after that every number is gone.
        float rise = floating[0].transform.position.y;
        Host.Wait(0.5f);
        Assert.True(floating[0].transform.position.y > rise);
        Assert.InRange(floating[0].shownColor.a, 0.01f, 0.99f);
        Host.Wait(2f);
        Assert.Empty(Floating());

        game.enemyManager.NewEnemy.CurrentEnemy = Enemy.EnemyType.Enemy;
        Host.Send("btnKill");
        floating = Floating();
        Assert.Equal(2, floating.Count);
        // Killing an Enemy shows the damage, -9 to -5 with no green, before the +10.
        Assert.InRange(int.Parse(floating[0].shownText), -9, -5);
        Assert.Equal(0f, floating[0].shownColor.g);
        Assert.Equal("+10", floating[1].shownText);
    }

    [Fact]
    public void LevelUpRefillsHealthAndKeepsTheRestOfPoint()
    {
        Game game = StartGame(1);
        // From 80 points, one move is asserted to reach level 2, refill health and leave 45
        // points.
        game.Point = 80;
        Game.Health = 50;
        game.enemyManager.NewEnemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        Host.Send("btnAvoid");
        Assert.Equal(2, Game.Level);
        Assert.Equal(100, Game.Health);
        Assert.Equal(45, game.Point);
        Assert.Contains(Floating(), mesh => mesh.shownText == "Level : 2");
    }

    /// <summary>
    /// Columns: mode, health, path, blood, enemy, button, and the story index that the ending
    /// opens.
    /// </summary>
    [Theory]
    [InlineData(1, 5, 0, 100, Enemy.EnemyType.Enemy, "btnHelp", 6)]
    [InlineData(1, 100, 0, 10, Enemy.EnemyType.Passengers, "btnAvoid", 6)]
    [InlineData(1, 100, 0, 100, Enemy.EnemyType.Passengers, "btnKill", 3)]
    [InlineData(2, 100, 0, 10, Enemy.EnemyType.Passengers, "btnAvoid", 1)]
    [InlineData(2, 100, 90, 10, Enemy.EnemyType.Passengers, "btnAvoid", 4)]
    public void EndingsPlayTheirStoryAndResetTheRun(int mode, int health, int path, int blood,
                                                    Enemy.EnemyType against, string button, int story)
    {
        Game game = StartGame(mode);
        Game.Health = health;
        Game.Path = path;
        Game.Blood = blood;
        game.enemyManager.NewEnemy.CurrentEnemy = against;
        Host.Send(button);
        Assert.Equal("story", Scene);
        Assert.Equal(story, StorryManager.current);
        // Every ending leaves the run as StartGame(1) sets it, whatever mode it began in.
        Assert.Equal(new[] { 1, 100, 1, 0, 100 }, new[] { Game.mode, Game.Health, Game.Level, Game.Path, Game.Blood });
    }

    [Fact]
    public void BossFallsOnTheThirdHitIntoModeTwo()
    {
        Game game = StartGame(1);
        // Two kills at level 2 leave the boss at 30 and the game running. The third kill opens
        // story 5 in mode 2 at level 5, and its btnNext returns to Game.
        Game.Level = 2;
        game.enemyManager.NewEnemy.CurrentEnemy = Enemy.EnemyType.Boss;
        Host.Send("btnKill");
        Host.Send("btnKill");
        Assert.Equal("Game", Scene);
        Assert.Equal(30, game.Boss);
        Host.Send("btnKill");
        Assert.Equal("story", Scene);
        Assert.Equal(5, StorryManager.current);
        Assert.Equal(2, Game.mode);
        Assert.Equal(5, Game.Level);
        Host.Send("btnNext");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void StoryBoardReplaysUnlockedEndings()
    {
        Host.Open("start");
        // Set after start clears the unlocks. Locked buttons read Lock and have scale 1, below
        // tk2dButton's default of 1.1, and pressing one stays on the board.
        OpenStory.isHero = true;
        Host.Open("storyBord");
        Assert.Equal(new[] { "Lock", "Lock", "Hero", "Lock" },
                     new[] { Shown("btnNext1"), Shown("btnNext2"), Shown("btnNext3"), Shown("btnNext4") });
        Assert.Equal(1f, Find<OpenStory>().btnSacrifice.targetScale);
        Host.Send("btnNext1");
        Assert.Equal("storyBord", Scene);

        // Hero replays story 4 in mode 3, and btnNext in mode 3 returns to the board.
        Host.Send("btnNext3");
        Assert.Equal("story", Scene);
        Assert.Equal(3, Game.mode);
        Assert.Equal(4, StorryManager.current);
        Host.Send("btnNext");
        Assert.Equal("storyBord", Scene);

        // btnBack goes to Main and resets the mode to 1 and the story to 0.
        Host.Send("btnBack");
        Assert.Equal("Main", Scene);
        Assert.Equal(1, Game.mode);
        Assert.Equal(0, StorryManager.current);
    }

    [Fact]
    public void DemoBoxSpinsStopsAndReloads()
    {
        Host.Open("demo");
        Transform box = Find<tk2dDemoButtonController>().transform;
        // SpinLeft raises the y angle and SpinRight lowers it; after StopSpinning, ten frames
        // leave it unchanged.
        Host.Send("SpinLeft");
        float left = box.eulerAngles.y;
        Assert.True(left > 0f);
        Host.Send("SpinRight");
        Assert.True(box.eulerAngles.y < left);
        Host.Send("StopSpinning");
        float stopped = box.eulerAngles.y;
        Host.Wait(1f);
        Assert.Equal(stopped, box.eulerAngles.y);

        // Level 7 shows that Reload leaves the run's statics alone. The reloaded demo has a new
        // box at angle 0, since loading clears the scene and lays it out anew.
        Game.Level = 7;
        Host.Send("Reload");
        Assert.Equal("demo", Scene);
        Assert.NotSame(box, Find<tk2dDemoButtonController>().transform);
        Assert.Equal(0f, Find<tk2dDemoButtonController>().transform.eulerAngles.y);
        Assert.Equal(7, Game.Level);
    }
}
