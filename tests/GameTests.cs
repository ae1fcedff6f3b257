/*
 * Plays the game through its typed command interface and checks the results in scene objects,
 * component fields and captured console output. For each test, the constructor redirects Console
 * into a StringWriter and boots the game. The test then sends commands such as seed, hold,
 * release, axis, touch, click, press, toggle and frames through Run. State is read back with fresh
 * FindObjectOfType and GameObject.Find lookups, so the helpers keep working after scene reloads.
 * Parallel runs are switched off for the assembly, because every test goes through the same static
 * Game calls and the same process-wide Console.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as play/ does, with scene 0 loaded, and plays it with play's typed commands.
public class GameTests
{
    /// <summary>
    /// Holds all console text from one test; the crash-sound and advertisement assertions match
    /// against it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own writer and its own boot.
    /// SetOut runs before Boot so that output printed while booting is captured too.
    /// </summary>
    public GameTests()
    {
        System.Console.SetOut(printed);
        Game.Boot();
    }

    static void Run(params string[] commands)
    {
        // Commands apply in the order given, so input such as "hold Jump" must come before the
        // "frames" command meant to feel it.
        foreach (var command in commands) Game.Command(command);
    }

    /// <summary>
    /// FindObjectOfType returns null when no active object of that type exists.
    /// </summary>
    static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();

    static PlayerController Controller => Find<PlayerController>();

    /// <summary>
    /// After a crash destroys the player, Unity's overloaded == reports this Transform as null; the
    /// tests rely on that.
    /// </summary>
    static Transform Player => Controller.player;

    /// <summary>
    /// Children are read by index; the spawn test expects them in groups of three: pillar, pillar,
    /// coin.
    /// </summary>
    static Transform Obstacles => GameObject.Find("Obstacles").transform;

    static Text TextOf(string name) => GameObject.Find(name).GetComponent<Text>();

    // Flies toward the next coin ahead, with Jump, or with the Horizontal axis in vertical play, until the
    // frames are spent, the player is gone or done says so.
    static void Fly(int frames, System.Func<bool> done = null)
    {
        // Player is checked before done, so done is never called once the player is gone.
        for (int i = 0; i < frames && Player != null && (done == null || !done()); i++)
        {
            // With no coin ahead, target stays 0 and the player steers toward y = 0.
            float target = 0, nearest = float.MaxValue;
            for (int c = 0; c < Obstacles.childCount; c++)
            {
                var child = Obstacles.GetChild(c);
                // A coin up to one unit behind the player still counts, and the smallest x wins.
                // With the player at 10 and coins at 9.5 and 14, the target is the coin at 9.5.
                if (child.gameObject.name == "Coin" && child.position.x > Player.position.x - 1 && child.position.x < nearest)
                {
                    nearest = child.position.x;
                    target = child.position.y;
                }
            }
            bool up = Player.position.y < target;
            // In vertical play, steering goes through the Horizontal axis (1 up, -1 down) instead
            // of Jump.
            if (Controller.verticalPlay)
                Run("axis Horizontal " + (up ? 1 : -1));
            else
                Run(up ? "hold Jump" : "release Jump");
            // Only one frame passes per step, so the direction is chosen again every frame.
            Run("frames 1");
        }
    }

    [Fact]
    public void JumpStartsARoundFromTheCyclingStartScreen()
    {
        var pressStart = TextOf("PressStart");
        // Two frames one apart must show different colours; this shows the prompt is cycling.
        Run("frames 1");
        var before = pressStart.color;
        Run("frames 1");
        Assert.True(pressStart.color != before);

        Run("hold Jump", "frames 1");

        Assert.True(Controller.isPlaying);
        Assert.Null(GameObject.Find("StoreManager"));
        Assert.Equal(0, pressStart.color.a);
        Assert.Equal("0", TextOf("Score").text);
    }

    [Fact]
    public void NothingStartsWhileTheOptionsAreOpenNorFromATouchOnTheirButton()
    {
        // Per the test name, this touch lands on the options button, so it must not start a round.
        Run("touch 48 448", "frames 2");
        Assert.False(Controller.isPlaying);

        Run("untouch", "click OptionsButton", "hold Jump", "frames 2");
        Assert.False(Controller.isPlaying);

        // Closing the menu and then touching elsewhere does start the round.
        Run("click OptionsButton", "touch 600 240", "frames 1");
        Assert.True(Controller.isPlaying);
    }

    [Fact]
    public void HoldingJumpClimbsReleasingFallsAndSpeedGrowsWithDistanceUpToTen()
    {
        Run("hold Jump", "frames 40");
        float top = Player.position.y;
        Assert.True(top > 2);
        // Speed is checked against 4 + x / 100 to two decimals; at x = 50 that gives 4.5.
        Assert.Equal(4 + Player.position.x / 100, Controller.horizontalSpeed, 2);
        Assert.NotEqual(0, Player.rotation.eulerAngles.z);

        Run("release Jump", "frames 20");
        Assert.True(Player.position.y < top);

        // At x = 700 the formula would give 11, so expecting 10 shows the cap.
        Player.position = new Vector3(700, 0, 0);
        Run("frames 2");
        Assert.Equal(10, Controller.horizontalSpeed);
    }

    [Fact]
    public void LeavingTheBandCrashesAndReloadsTheStartScreen()
    {
        // Seed 2 with one frame of Jump lets the player fall out of the band within 96 frames.
        Run("seed 2", "hold Jump", "frames 1", "release Jump", "frames 96");

        Assert.True(Player == null);
        // The pitch must print as 0.8 or begin 0.90 to 0.94.
        Assert.Matches(@"AudioSource plays crash at pitch 0\.(8|9[0-4])", printed.ToString());
        var particles = GameObject.Find("DeathParticles").transform;
        Assert.True(particles.position.y < -7.5f);
        Assert.True(Camera.main.transform.position.y < -1);

        // The advertisement comes after 40 more frames, and the start screen is back one frame
        // later.
        Run("frames 40");
        Assert.Contains("Advertisement shown", printed.ToString());
        Run("frames 1");
        Assert.False(Controller.isPlaying);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal("Highscore: 0", TextOf("Score").text);
    }

    [Fact]
    public void NoAdIsShownWhenAdsAreDisabled()
    {
        // Set before the round starts; 140 frames covers both the crash and the whole wait before
        // the reload.
        Find<GameControl>().disableAds = true;

        Run("seed 2", "hold Jump", "frames 1", "release Jump", "frames 140");

        Assert.Contains("AudioSource plays crash", printed.ToString());
        Assert.DoesNotContain("Advertisement shown", printed.ToString());
    }

    [Fact]
    public void HittingAPillarEndsTheRoundAndKnocksThePillarAway()
    {
        // Seed 1 puts a pillar in the fall path. Child 1 is the pillar that was hit, now dynamic
        // and pushed past x = 7.5.
        Run("seed 1", "hold Jump", "frames 1", "release Jump", "frames 95");

        Assert.True(Player == null);
        var pillar = Obstacles.GetChild(1);
        Assert.Equal(RigidbodyType2D.Dynamic, pillar.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(pillar.position.x > 7.5f);
        Run("frames 42");
        Assert.Equal("Highscore: 0", TextOf("Score").text);
    }

    [Fact]
    public void PillarPairsWithACoinMidwaySpawnAheadAndPassedOnesGo()
    {
        Run("frames 3");
        // Nine children are three pillar-pillar-coin groups, each spawned past x = 5.
        Assert.Equal(9, Obstacles.childCount);
        for (int c = 0; c < 9; c += 3)
        {
            Assert.True(Obstacles.GetChild(c).position.x > 5);
            // Each coin sits at the mean height of its two pillars, to three decimals.
            Assert.Equal((Obstacles.GetChild(c).position.y + Obstacles.GetChild(c + 1).position.y) / 2, Obstacles.GetChild(c + 2).position.y, 3);
        }

        Run("seed 3", "hold Jump", "frames 1");
        Fly(600);

        Assert.True(Player.position.x > 40);
        // No obstacle is more than 16.5 units behind the player, and the newest is over 10 ahead.
        for (int c = 0; c < Obstacles.childCount; c++) Assert.True(Obstacles.GetChild(c).position.x + 12.5f + 4 > Player.position.x);
        Assert.True(Obstacles.GetChild(Obstacles.childCount - 1).position.x > Player.position.x + 10);
    }

    [Fact]
    public void BackgroundsRepeatEveryThirtyOneAndAHalfUnitsAndThreeAreKept()
    {
        var backgrounds = GameObject.Find("Backgrounds").transform;
        Run("seed 3", "hold Jump", "frames 1");
        Fly(900);

        Assert.Equal(3, backgrounds.childCount);
        // Neighbouring backgrounds are 31.5 apart; the newest is named for the equipped default.
        Assert.Equal(backgrounds.GetChild(1).position.x + 31.5f, backgrounds.GetChild(2).position.x, 3);
        Assert.Equal("Background 0", backgrounds.GetChild(2).gameObject.name);
    }

    [Fact]
    public void PassingPillarsScoresASeventhOfThePointsAndARiseRecoloursTextAndPillars()
    {
        var score = TextOf("Score");
        var pillars = Find<ObsticleSpawning>().pillarPrefab.GetComponent<SpriteRenderer>();
        Run("seed 3", "hold Jump", "frames 1");
        Fly(600, () => Find<ScoreController>().score == 3);

        Assert.Equal("3", score.text);
        // Integer division: points from 21 to 27 all give 3.
        Assert.Equal(3, Find<ObsticleSpawning>().points / 7);
        Assert.True(score.color != Color.white);
        Assert.True(pillars.color != Color.white);
        Assert.True(float.IsFinite(pillars.color.a));
    }

    [Fact]
    public void PointsReachingExactlyFiveBecomeSevenOnce()
    {
        var spawning = Find<ObsticleSpawning>();
        // On the start screen, points of 5 turn into 7 within two frames, and the score becomes 1.
        spawning.points = 5;
        Run("frames 2");
        Assert.Equal(7, spawning.points);
        Assert.Equal(1, Find<ScoreController>().score);

        // A second 5 stays 5, showing the jump to 7 happens only once.
        spawning.points = 5;
        Run("frames 1");
        Assert.Equal(5, spawning.points);
    }

    [Fact]
    public void AboveScoreFiveARollTurnsToVerticalPlaySteeredByAxisOrTouchHalvesAndARollLeavesIt()
    {
        Run("seed 3", "hold Jump", "frames 1");
        Fly(3000, () => Controller.verticalPlay);
        Run("frames 1");
        Assert.True(Find<ScoreController>().score > 5);
        // In vertical play the camera is rolled to 90 degrees.
        Assert.Equal(90, Camera.main.transform.rotation.eulerAngles.z);

        Run("release Jump", "axis Horizontal 1", "frames 5");
        float y = Player.position.y;
        Run("frames 5");
        Assert.True(Player.position.y > y);
        // A touch on the left half (x = 100) steers down; after untouch and a frame, the right
        // half (x = 700) steers up.
        Run("axis Horizontal 0", "touch 100 240", "frames 5");
        y = Player.position.y;
        Run("frames 5");
        Assert.True(Player.position.y < y);
        Run("untouch", "frames 1", "touch 700 240", "frames 10");
        y = Player.position.y;
        Run("frames 5");
        Assert.True(Player.position.y > y);

        Run("untouch");
        // Flying on with the same helper lasts until a later roll ends vertical play and the
        // camera turns back to 0.
        Fly(3000, () => !Controller.verticalPlay);
        Run("frames 1");
        Assert.False(Controller.verticalPlay);
        Assert.Equal(0, Camera.main.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void TheOptionsButtonOpensAndClosesTheMenuAndHowToPlayShowsItsPanel()
    {
        var sprite = GameObject.Find("OptionsButton").GetComponent<SpriteRenderer>();
        Run("frames 1", "click OptionsButton");
        Assert.NotNull(GameObject.Find("OptionsMenu"));
        Assert.Null(GameObject.Find("PressStart"));
        Assert.Null(GameObject.Find("Score"));
        Assert.False(Controller.canStart);
        // While the menu is open, the button's sprite becomes "back"; closing the menu restores
        // "options".
        Assert.Equal("back", sprite.sprite.name);

        Run("press HowToPlayButton");
        Assert.NotNull(GameObject.Find("HowToPlayPanel"));
        Run("press HowToPlayButton");
        Assert.Null(GameObject.Find("HowToPlayPanel"));

        Run("click OptionsButton");
        Assert.Null(GameObject.Find("OptionsMenu"));
        Assert.NotNull(GameObject.Find("PressStart"));
        Assert.Equal("options", sprite.sprite.name);
    }

    [Fact]
    public void TheStoreMovesTheCameraLeftAndTheBackButtonLeavesIt()
    {
        Run("frames 1", "click OptionsButton", "press StoreButton", "frames 100");
        Assert.True(Camera.main.transform.position.x < -15);
        Assert.NotNull(GameObject.Find("StoreMenu"));

        // 400 frames give the camera time to slide back to its start position.
        Run("click OptionsButton", "frames 400");
        Assert.True(Camera.main.transform.position == new Vector3(0, 0, -10));
        Assert.Null(GameObject.Find("StoreMenu"));
    }

    [Theory]
    [InlineData("BackgroundsButton", "Background ")]
    [InlineData("PlayersButton", "Player ")]
    public void AStoreSceneEquipsTheToggledItemThatTheGameThenUses(string storeButton, string item)
    {
        // The shop opens with item 0 toggled on as the equipped one.
        Run("frames 1", "click OptionsButton", "press StoreButton", "press " + storeButton, "frames 2");
        Assert.True(GameObject.Find(item + "0").GetComponent<Toggle>().isOn);

        // Pressing OptionsButton leaves the shop for scene 0, which then holds item 2 in place of
        // item 0.
        Run("toggle " + item + "2", "press OptionsButton", "frames 2");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find(item + "2"));
        Assert.Null(GameObject.Find(item + "0"));
    }

    [Fact]
    public void TheHighScoreKeepsTheBestOfTwoRounds()
    {
        // Setting points to 14 gives score 2 in the first round and 7 gives 1 in the second; the
        // high score keeps 2.
        Run("seed 2", "hold Jump", "frames 1");
        Find<ObsticleSpawning>().points = 14;
        Run("release Jump", "frames 150", "hold Jump", "frames 1");
        Find<ObsticleSpawning>().points = 7;
        Run("release Jump", "frames 150");

        Assert.Equal("Highscore: 2", TextOf("Score").text);
    }
}
