/*
 * Plays whole games through Play's commands and checks their effects on the objects Scenes keeps.
 * xUnit builds a new GameTests per test, so the constructor resets the statics the scripts share,
 * destroys the menu kept from the last game and starts again at the title. Do feeds commands and
 * fails on the first one Run refuses. Fly first loads the level and starts the flight.
 */
using UnityEngine;
using Xunit;
using static CheckPointManager;
using static CollectableManager;
using static OptionsMenuManager;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game through the example's scenes and commands.
public class GameTests
{
    static OptionsMenuManager Menu => OptionsMenuManager.instance;
    static AudioSource Song => Scenes.player.GetComponent<AudioSource>();
    static Vector3 Position => Scenes.player.transform.position;

    public GameTests()
    {
        // The menu is kept across loads, so without this Menu would be the last game's; Object's
        // != skips one already destroyed.
        if (Menu != null)
        {
            UnityEngine.Object.Destroy(Menu.gameObject);
        }
        // Checkpoints and counts outlive reloads, so leftovers would start a new level at an
        // earlier test's checkpoint.
        playPressed = gamePaused = gameEnded = CP1 = CP2 = CP3 = CP4 = false;
        CurrentCheckPoint = totalHealthCount = totalSlowDownCount = 0;
        CC = new int[5, 2];
        // Input holds axes until they are set, so a steering test would drift the next player.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Time.timeScale = 1;
        Play.Begin();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // The command is the failure message.
            Assert.True(Play.Run(command), command);
        }
    }

    static void Fly(params string[] commands) => Do(["click PlayPress", "click startGame", .. commands]);

    [Fact]
    public void PlayPressLoadsTheLevelWithTheOptionsMenu()
    {
        Do("click PlayPress");
        Assert.True(Scenes.title == null);
        Assert.Same(Scenes.player, GameObject.FindGameObjectWithTag("Player"));
        Assert.True(Menu.canvas.enabled && Menu.optionsPanel.activeSelf && Menu.playButton.activeSelf && Menu.GameTitle.activeSelf);
    }

    /// <summary>
    /// Nothing moves before startGame; after it, 2 s of song puts the player near z 10, at five
    /// units per second.
    /// </summary>
    [Fact]
    public void StartGameHidesTheMenuAndStartsTheFlight()
    {
        Do("click PlayPress", "key Escape", "wait 1");
        Assert.True(Menu.canvas.enabled && !gamePaused);
        Assert.Equal((0f, 0f), (Song.time, Position.z));
        Do("click startGame", "wait 2");
        Assert.True(!Menu.canvas.enabled && !Menu.playButton.activeSelf && Menu.restartButton.activeSelf);
        Assert.InRange(Song.time, 1.9f, 2.1f);
        Assert.InRange(Position.z, 9.5f, 10.5f);
    }

    /// <summary>
    /// A paused second moves neither song nor player: pitch 0 stops the song, which advances on
    /// real seconds.
    /// </summary>
    [Fact]
    public void EscapePausesAndResumes()
    {
        Fly("wait 1", "key Escape", "wait 0.1");
        (float song, Vector3 position) = (Song.time, Position);
        Do("wait 1");
        Assert.True(Menu.canvas.enabled && gamePaused);
        Assert.Equal((0f, 0f, song, position), (Time.timeScale, Song.pitch, Song.time, Position));
        Do("key Escape", "wait 1");
        Assert.False(Menu.canvas.enabled || gamePaused);
        Assert.Equal((1f, 1f), (Time.timeScale, Song.pitch));
        Assert.InRange(Song.time - song, 0.9f, 1.1f);
    }

    /// <summary>
    /// Escape from a page returns to the options panel while the game stays paused; QuitGame sets
    /// quitRequested, which ends Program's read loop.
    /// </summary>
    [Fact]
    public void MenuPagesOpenAndCloseBackToTheOptionsPanel()
    {
        Fly("key Escape");
        foreach ((string open, GameObject page) in new[] { ("ShowCreditsPanel", Menu.creditsPanel), ("ShowGuidePanel", Menu.guide) })
        {
            Do("click " + open);
            Assert.True(page.activeSelf && !Menu.optionsPanel.activeSelf);
            Do("key Escape");
            Assert.True(!page.activeSelf && Menu.optionsPanel.activeSelf && gamePaused);
        }
        Do("click ShowQuitPanel");
        Assert.True(Menu.QuitPanel.activeSelf && !Menu.optionsPanel.activeSelf);
        Do("click ReturnToOptionsPanel");
        Assert.True(!Menu.QuitPanel.activeSelf && Menu.optionsPanel.activeSelf);
        Do("key Escape", "click QuitGame");
        Assert.False(gamePaused);
        Assert.True(Application.quitRequested);
    }

    /// <summary>
    /// The game is not over after 221 s of flight but is by 223 s, when Escape shows the end
    /// screen.
    /// </summary>
    [Fact]
    public void PastTheSongsEndTheEndScreenShowsUntilARestart()
    {
        Fly("wait 221");
        Assert.False(gameEnded || Menu.canvas.enabled);
        Do("wait 2", "key Escape");
        Assert.True(Menu.canvas.enabled && Menu.EndTitle.activeSelf && !Menu.GameTitle.activeSelf);
        Do("click restartGame", "wait 1");
        Assert.False(gameEnded || Menu.canvas.enabled || Menu.EndTitle.activeSelf);
        Assert.True(Menu.GameTitle.activeSelf && Song.isPlaying);
    }

    /// <summary>
    /// Unlike a crash, a restart clears the checkpoints, so 1 s in the song is near 1 s and z near
    /// 5; the first menu survives with its pages.
    /// </summary>
    [Fact]
    public void RestartReloadsTheLevelFromTheStart()
    {
        Fly("wait 65", "key Escape");
        (OptionsMenuManager first, GameObject oldPlayer) = (Menu, Scenes.player);
        Do("click restartGame", "wait 1");
        Assert.False(CP1 || CP2 || CurrentCheckPoint != 0);
        Assert.True(oldPlayer == null && Scenes.menu == null && first != null && first.optionsPanel != null);
        Assert.Same(first, Menu);
        Assert.InRange(Song.time, 0.9f, 1.1f);
        Assert.InRange(Position.z, 4.5f, 5.5f);
    }

    /// <summary>
    /// Held axes move the player partway in 0.1 s; a further second pins it at the (4, 3) corner
    /// with a (10, 180, 5) tilt.
    /// </summary>
    [Fact]
    public void HeldAxesSteerWithinBoundsAndTilt()
    {
        Fly("axis Horizontal 0.5", "axis Vertical 1", "wait 0.1");
        Assert.InRange(Position.x, 0.6f, 0.8f);
        Assert.InRange(Position.y, 1.1f, 1.3f);
        Do("wait 1");
        Assert.Equal((4f, 3f, new Vector3(10, 180, 5)), (Position.x, Position.y, Scenes.player.transform.rotation.eulerAngles));
        Do("axis Horizontal -1", "axis Vertical -1", "wait 1");
        Assert.Equal((-4f, -2f), (Position.x, Position.y));
    }

    /// <summary>
    /// At 25 s, past checkpoint 1, Space with no boost does nothing. Two pickups and then two
    /// presses a frame apart spend one boost, leaving 1 in the total and in row 1.
    /// </summary>
    [Fact]
    public void SpaceSpendsOneSlowDownBoostAtATime()
    {
        Fly("wait 25", "key Space");
        Animator animator = Scenes.player.GetComponent<Animator>();
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Slow Down Action"));
        Do("hit SlowDown", "hit SlowDown");
        Assert.Equal("x 2", Scenes.slowDown.text);
        Do("key Space", "key Space");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Slow Down Action"));
        Assert.Equal((1, 1), (totalSlowDownCount, CC[1, 1]));
    }

    /// <summary>
    /// Each row gives the flight seconds, the checkpoint reached, and that checkpoint's z and song
    /// time, z being 5 times the time; 25 s passes checkpoint 1 at 20 s, so the respawn is at z
    /// 100.
    /// </summary>
    [Theory]
    [InlineData(25, 1, 100, 20)]
    [InlineData(65, 2, 300, 60)]
    [InlineData(125, 3, 600, 120)]
    [InlineData(185, 4, 900, 180)]
    public void ACrashRespawnsAtTheFurthestCheckpoint(int seconds, int checkPoint, float z, float songTime)
    {
        Fly("wait " + seconds);
        Assert.Equal(checkPoint, CurrentCheckPoint);
        GameObject crashed = Scenes.player;
        // 0.92 s after the hit the timer is short of collisionTime 1, so the player stays; 0.2 s
        // more passes it and the reload on the next frame.
        Do("hit Wall", "wait 0.9");
        Assert.True(crashed != null);
        Do("wait 0.2");
        Assert.True(crashed == null && checkPoint == CurrentCheckPoint);
        Assert.InRange(Position.z, z, z + 1);
        Assert.InRange(Song.time, songTime, songTime + 0.2f);
    }

    /// <summary>
    /// Time.timeScale slows game time while pitch slows the song's real-time advance, so one second
    /// moves the song about 0.5 s.
    /// </summary>
    [Fact]
    public void ThePlayersTimeScaleSlowsTimeAndTheSong()
    {
        Fly("wait 1");
        Scenes.player.GetComponent<PlayerController>().timeScale = 0.5f;
        float song = Song.time;
        Do("wait 1");
        Assert.Equal((0.5f, 0.5f), (Time.timeScale, Song.pitch));
        Assert.InRange(Song.time - song, 0.45f, 0.55f);
    }

    /// <summary>
    /// With no checkpoint reached, the pickup counts in row 0; pickups are not crashes, so the
    /// player survives.
    /// </summary>
    [Fact]
    public void AHealthPickupCountsOnTheHudAndIsGone()
    {
        Fly();
        Assert.Equal("x 0", Scenes.health.text);
        GameObject player = Scenes.player;
        Do("hit Health", "wait 2");
        Assert.Equal(("x 1", 1), (Scenes.health.text, CC[0, 0]));
        Assert.Null(GameObject.FindGameObjectWithTag("Health"));
        Assert.True(player != null);
    }

    /// <summary>
    /// 9 and 11 s straddle the light's start at 10, and by 31 s the cube's pieces show. Each wall
    /// is checked a second or less after its start, and 0 is expected at 45 s because a played
    /// state lasts one second.
    /// </summary>
    [Fact]
    public void SceneryMovesInTimeWithTheSong()
    {
        Fly("wait 9");
        Animator light = Scenes.light.GetComponent<Animator>(), walls = Scenes.walls.GetComponent<Animator>();
        MeshRenderer cube = Scenes.cube.transform.GetComponentInChildren<MeshRenderer>();
        Assert.False(light.GetBool("start") || cube.enabled);
        Do("wait 2");
        Assert.True(light.GetBool("start"));
        Do("wait 20");
        Assert.True(cube.enabled);
        foreach ((int seconds, int wall) in new[] { (10, 1), (4, 0), (6, 2), (10, 3), (10, 4) })
        {
            Do("wait " + seconds);
            Assert.Equal(wall, Enumerable.Range(1, 4).FirstOrDefault(n => walls.GetCurrentAnimatorStateInfo(0).IsName("Wall Animation " + n)));
        }
        Assert.True(Scenes.cube == null);

        // 200 frames of 0.02 s cover 4 s of swing.
        float[] swing = Enumerable.Range(0, 200).Select(_ => Play.Run("wait 0.02") ? Scenes.sphere.transform.position.x : 0).ToArray();
        Assert.InRange(swing.Min(), -2f, -1.99f);
        Assert.InRange(swing.Max(), 1.99f, 2f);

        Material floor = Scenes.floor.GetComponent<Renderer>().sharedMaterial;
        floor.SetColor("_EmissionColor", new Color(1, 0, 0));
        Do("wait 0.02");
        // Reading material gives the trim its own copy, so the floor's shared material stays a
        // different object.
        Material trim = Scenes.trim.GetComponent<Renderer>().material;
        Assert.Equal(new Color(1, 0, 0), trim.GetColor("_EmissionColor"));
        Assert.True(floor != trim && floor == Scenes.floor.GetComponent<Renderer>().sharedMaterial);
    }

    // A branch that the jobs above rest on and do not take.
    [Fact]
    public void ANonzeroSkipTimeOverridesTheCheckpoint()
    {
        Fly("wait 61");
        Scenes.player.GetComponent<TrackManager>().skipTime = 97.25f;
        // Stop sets the time to 0; one frame later it must sit at the skip time, not checkpoint
        // 2's 60 s.
        Song.Stop();
        Do("wait 0.02");
        Assert.InRange(Song.time, 97.25f, 97.3f);
    }
}
