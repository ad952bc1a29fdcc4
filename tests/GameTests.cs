/*
 * Drives each scene of the game through the static engine frame by frame, the way Program's typed
 * commands do, and checks the active scene, positions, tags, panels and timeScale. Load rebuilds
 * the scene list, clears saved ints, resets timeScale and runs two frames: the first switches to
 * the scene, and the second runs its Awake, Start and first Update, so each test begins from a
 * fresh scene. Hold, Move and direct UIManager calls then act between frames, and Engine.Touch and
 * Engine.Part stand in for physical contact. Frame counts turn into seconds at 0.02 s per frame
 * while timeScale is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time: the engine is static.
public class GameTests
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static GameObject Find(string name) => GameObject.Find(name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    static UIManager Buttons => Get<UIManager>("UIManager");

    static void Load(int index)
    {
        Program.Build();
        PlayerPrefs.DeleteAll();
        // Reset here because timeScale is static across tests, and winning or dying leaves it at
        // 0, as the tests below assert.
        Time.timeScale = 1;
        SceneManager.LoadScene(index);
        Wait(2);
    }

    static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static void Hold(KeyCode key, int frames)
    {
        Input.held.Add(key);
        Wait(frames);
        Input.held.Clear();
    }

    static void Move(float x, float y = 0)
    {
        Find("Player").transform.position = new Vector3(x, y, 0);
        Engine.Frame();
    }

    [Fact]
    public void SplashOpensMainMenuAfterOneSecond()
    {
        Load(0);
        // The 50th frame after Load is the first one that switches the scene, which is one second
        // at 0.02 s per frame.
        Wait(49);
        Assert.Equal(0, Scene);
        Wait(1);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MainMenuClickOpensLevelMenuOnce()
    {
        Load(1);
        GameObject touchHere = Find("TouchHereText");
        Input.clicked = true;
        Engine.Frame();
        Assert.Equal("LoadingAnimation", Get<Animator>("LoadingText").state);
        Assert.Equal("CanvasAnimation", Get<Animator>("Canvas").state);
        Assert.False(touchHere.activeSelf);
        // Shown and clicked again, the text must stay visible, while the scene still changes 50
        // frames after the first click.
        touchHere.SetActive(true);
        Input.clicked = true;
        Wait(49);
        Assert.True(touchHere.activeSelf);
        Wait(1);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void LevelMenuOpensLevelsAndDeletesProgress()
    {
        Load(2);
        PlayerPrefs.SetInt("walls", 1);
        Buttons.DeleteProgressBtn();
        Assert.False(PlayerPrefs.HasKey("walls"));
        Buttons.LoadLevelScene(6);
        Engine.Frame();
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void PlayerWalksAndJumpsOnlyFromTheGround()
    {
        Load(7);
        Transform player = Find("Player").transform;
        Hold(KeyCode.D, 50);
        // 50 frames, one second, move the player 4 units, and 25 frames the other way move it back
        // 2, so about 4 units a second; the last argument is the precision in decimal places.
        Assert.Equal(4, player.position.x, 3);
        Assert.Equal("Walk", Get<Animator>("Player").state);
        Hold(KeyCode.LeftArrow, 25);
        Assert.Equal(2, player.position.x, 3);
        Assert.True(Get<SpriteRenderer>("Player").flipX);
        Buttons.RotateRight();
        Wait(25);
        Buttons.RightOrUp_UpBtn();
        Buttons.RotateLeft();
        Wait(50);
        Buttons.RightOrUp_UpBtn();
        Wait(5);
        Assert.Equal(0, player.position.x, 3);

        // A jump is tried in the air, then while GroundCheck touches Ground, then a frame after
        // the two part; the stub applies no gravity, so the final y velocity still holds what
        // these jumps left.
        Buttons.Jump();
        Engine.Touch(Find("GroundCheck"), Find("Ground"));
        Buttons.Jump();
        Engine.Part(Find("GroundCheck"), Find("Ground"));
        Wait(1);
        Buttons.Jump();
        Assert.Equal(8, Get<Rigidbody2D>("Player").velocity.y, 3);
    }

    [Fact]
    public void KillableKillsAndRetryRestartsTime()
    {
        Load(7);
        Engine.Touch(Find("Player"), Find("Rock"));
        Assert.NotNull(Find("DeathPanel"));
        Assert.False(Get<Player>("Player").enabled);
        Assert.Equal(0, Time.timeScale);
        Buttons.RetryButton();
        Engine.Frame();
        // Retry leads to the level menu, scene 2, and loading level 4 from there brings timeScale
        // back to 1.
        Assert.Equal(2, Scene);
        Buttons.LoadLevelScene(4);
        Wait(2);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Mel7itTrapsAppearAsThePlayerPasses()
    {
        Load(3);
        // Each x passes the point where one trap appears; the rocks are clones of the inactive
        // prefab, and FindAll lists them in creation order.
        foreach (float x in new[] { -7.9f, -5.9f, -3.9f, -0.9f, 0.6f })
            Move(x);
        var rocks = Engine.objects.FindAll(o => o.name == "Rock(Clone)");
        Assert.NotNull(Find("Spikes(Clone)"));
        Move(2.5f);
        Assert.NotNull(Find("Obstacle"));

        Transform camera = Find("Main Camera").transform;
        Engine.Touch(rocks[1], Find("Ground2"));
        // A falling rock landing on Ground2 removes it and moves the camera, which is back at 0
        // ten frames later.
        Assert.Null(Find("Ground2"));
        Assert.NotEqual(0, camera.localPosition.x);
        Wait(10);
        Assert.Equal(0, camera.localPosition.x);

        Rigidbody2D fourth = rocks[3].GetComponent<Rigidbody2D>();
        Assert.Equal(0.05f, fourth.gravityScale);
        Engine.Touch(rocks[3], Find("Player"));
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY, fourth.constraints);

        // Placed far below the level, a rock is removed on the next frame.
        rocks[0].transform.position = new Vector3(-7, -10.5f, 0);
        Engine.Frame();
        Assert.DoesNotContain(rocks[0], Engine.objects);
        Move(8.6f);
        Wait(1);
        Assert.Null(Find("Rock(Clone)"));
        Assert.False(Get<BoxCollider2D>("LeftWall").enabled);
    }

    [Fact]
    public void Mel7itWinsFallsAndSkips()
    {
        Load(3);
        Move(-9.45f);
        Assert.NotNull(Find("WinPanel"));
        Assert.Equal(0, Time.timeScale);
        Move(-5.5f, -7);
        Assert.Equal(4, Scene);
        Load(3);
        Move(-8, -7);
        Assert.NotNull(Find("DeathPanel"));
        Load(3);
        Move(-9.6f);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void HofraRocksFallAheadOfThePlayer()
    {
        Load(4);
        // Each rock is inactive, so Find misses it, until the player stands one unit before that
        // rock's x.
        float[] rockXs = { 9, 11.5f, 12.5f, 13.5f, 15.3f };
        for (int i = 1; i <= 5; i++)
        {
            Assert.Null(Find("Rock" + i));
            Move(rockXs[i - 1]);
            Assert.NotNull(Find("Rock" + i));
        }
        Move(5, -11.5f);
        Assert.NotNull(Find("DeathPanel"));
        Move(17);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void TadweenCountsHiddenRocksAndSpikedRockFollows()
    {
        Load(5);
        for (int i = 1; i <= 3; i++)
        {
            Assert.Null(Find("CounterText"));
            // Gives -3, -5 and -7 for i from 1 to 3, the x of each hidden rock.
            Move(-1 - 2 * i);
            Engine.Touch(Find("Player"), Find("Rock" + i));
            Assert.True(Get<SpriteRenderer>("Rock" + i).enabled);
        }
        Engine.Frame();
        Text counter = Get<Text>("CounterText");
        Assert.Equal("20", counter.text);
        // 1050 frames are 21 seconds at timeScale 1.
        Wait(1050);
        Assert.Equal("Thanks for waisting your time", counter.text);

        Move(-8.1f);
        Transform spikedRock = Find("SpikedRock").transform;
        Move(-8.1f, 0.5f);
        Assert.True(spikedRock.position.x > -12);
        Move(-17.1f);
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void Level3TurnsTheLevelOver()
    {
        Load(6);
        Move(-16.1f);
        Assert.Null(Find("InputPanel"));
        Hold(KeyCode.D, 100);
        // Holding D for 100 frames leaves the player where it is.
        Assert.Equal(-16.1f, Find("Player").transform.position.x);
        Wait(100);
        Assert.Equal(180, Find("WholeLevel").transform.eulerAngles.z);
        Assert.True(Get<Player>("Player").enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("Player").constraints);
        Assert.Equal(-19, Find("HiddenWalls").transform.position.x);
        Move(0.9f);
        Assert.Equal(7, Scene);
    }

    [Fact]
    public void Level4RockChasesAndFallingEndsTheGame()
    {
        Load(7);
        Transform rock = Find("Rock").transform;
        float before = Vector2.Distance(rock.position, Vector3.zero);
        Wait(50);
        // In 50 frames, one second, the rock gets 4 units nearer the origin.
        Assert.Equal(before - 4, Vector2.Distance(rock.position, Vector3.zero), 3);
        Move(0, -3);
        Assert.NotNull(Find("MoreLevelsPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SpikesMakeTheirRockKillableWhileTouched()
    {
        Load(5);
        Move(-8.1f);
        Engine.Frame();
        GameObject spikedRock = Find("SpikedRock");
        // Find returns the SpikedRock's child, which it can see only once SpikedRock is active.
        Engine.Touch(Find("Player"), Find("Spikes"));
        Assert.Equal("Killable", spikedRock.tag);
        Engine.Part(Find("Player"), Find("Spikes"));
        Assert.Equal("Untagged", spikedRock.tag);
    }
}
