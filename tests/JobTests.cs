/*
 * Drives the game through a scripted harness, one behaviour per test, and checks the result in UI
 * text, PlayerPrefs, component state and captured console output. Each test delivers words to
 * Program through Play, which stands in for in-game events, and uses Engine.Run to advance
 * simulated time so delayed effects can be checked at set points. The constructor resets shared
 * static state and starts a fresh level before every test. Parallel runs are turned off because
 * the tests share Program.game, PlayerPrefs, Time.timeScale and the redirected Console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the example's own scene and words.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything the game writes to Console for this test, so assertions can search it
    /// for messages such as leaderboard reports or scene loads.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Program.game is read again on every access, so after Program.Start or BuildPlay this
    /// property returns the manager that now exists.
    /// </summary>
    private static GamePlayManager Game => Program.game;

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every Fact. Prefs, time
    /// scale, dev mode and level are reset before Program.Start, so each level begins from level 1
    /// with defaults. Console is redirected before Start so that start-up output is captured too.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        GameConfig.DevMode = false;
        SingletonClass<GameData>.Instance.currentLevel = 1;
        Console.SetOut(log);
        Program.Start();
    }

    /// <summary>
    /// Each word must be accepted by Program.Deliver. A refused word fails the test at that point,
    /// and the words after it are not delivered.
    /// </summary>
    private static void Play(params string[] words)
    {
        foreach (var word in words)
        {
            Assert.True(Program.Deliver(word));
        }
    }

    /// <summary>
    /// Collects both rings and waits 10.5 s so the gate finishes opening, which takes between 9.5
    /// and 10.5 s. It then wins through the gate and waits 3.1 s, past the delay before the win
    /// panel appears.
    /// </summary>
    private void WinLevel()
    {
        Play("ring", "ring");
        Engine.Run(10.5f);
        Play("gate");
        Engine.Run(3.1f);
    }

    [Fact]
    public void LevelStartsWithHeaderAndCheckpoint()
    {
        Assert.Contains("ini with ringnum= 2", log.ToString());
        Assert.Equal("2", Game.uiGameHeader.Text_RingCount.text);
        Assert.Equal("X3", Game.Text_Life.text);
        Assert.Equal("0000000", Game.Text_Score.text);
        Assert.Equal("Level 1", Game.Text_LevelNames[0].text);
        Assert.Equal(0f, Game.Image_LoadingScene.color.a);
        Assert.False(Game.Image_LoadingScene.raycastTarget);
        Assert.Equal(PlayerSize.SMALL, Game.currentCheckPointSize);
    }

    [Fact]
    public void LastRingOpensGateOverTenSeconds()
    {
        // The collider is fetched once, so each later check reads the same gate component.
        var collider = Program.gate.GetComponent<BoxCollider2D>();
        Play("ring");
        Assert.Equal("1", Game.uiGameHeader.Text_RingCount.text);
        Play("ring");
        // At 9.5 s the gate is still solid. One more second makes it a trigger 0.5 wide with an
        // empty sprite, which places the opening time between 9.5 and 10.5 s.
        Engine.Run(9.5f);
        Assert.False(collider.isTrigger);
        Assert.InRange(Program.gate.GetComponent<SpriteRenderer>().sprite.rect.height, 1f, 20f);
        Engine.Run(1f);
        Assert.True(collider.isTrigger);
        Assert.Equal(0.5f, collider.size.x);
        Assert.Equal(0f, Program.gate.GetComponent<SpriteRenderer>().sprite.rect.height);
        // A third ring takes the count from 0 to -1, so the count does not stop at zero.
        Play("ring");
        Assert.Equal("-1", Game.uiGameHeader.Text_RingCount.text);
    }

    [Fact]
    public void OpenGateWinsAndClosedGateDoesNothing()
    {
        // The gate is touched before any ring, so the player stays LIVE. The life pickup gives the
        // 1000 points that are saved and reported later.
        Play("life", "gate");
        Engine.Run(2f);
        Assert.Equal(PlayerStatus.LIVE, Game.mainChar.playerStatus);
        Play("ring", "ring");
        Engine.Run(10.5f);
        Play("gate");
        Assert.Equal(PlayerStatus.WIN, Game.mainChar.playerStatus);
        // The win stores 3 stars and score 1000 for level 1, and unlocks level 2.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStar1"));
        Assert.Equal(1000, PlayerPrefs.GetInt("LevelScore1"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlock"));
        Assert.Contains("ReportScore 1000 to LEADERBOARD_SCORE_ID", log.ToString());
        // The win panel is hidden at first and shown after 1.1 s. Two seconds later the dialog
        // shows the score padded to seven digits.
        Assert.False(Game.uiMainGameMenu.WinPanel.activeSelf);
        Engine.Run(1.1f);
        Assert.True(Game.uiMainGameMenu.WinPanel.activeSelf);
        Engine.Run(2f);
        Assert.Equal("0001000", Game.Text_Score_onWinDialog.text);
    }

    [Fact]
    public void LifePickupAddsLifeAndScoreAndGoes()
    {
        var life = Program.items["life"];
        Play("life");
        Assert.Equal("X4", Game.Text_Life.text);
        Assert.Equal("0001000", Game.Text_Score.text);
        // Picking up the life removes its object from the engine's object list.
        Assert.DoesNotContain(life, Engine.objects);
    }

    [Fact]
    public void ThornRespawnsAtCheckpointThenFails()
    {
        // The ball is moved to x 5 and made BIG, so a respawn at the x 0 checkpoint is visible
        // both in its position and in its scale going back to one.
        Program.ball.transform.position = new Vector3(5f, 0f, 0f);
        Game.mainChar.setSize(PlayerSize.BIG);
        Play("thorn");
        Assert.Equal("X2", Game.Text_Life.text);
        // Each death lowers StarNum: one thorn gives 2 and three thorns give 1. With no lives
        // left, the fail panel appears after 1.1 s and time stops.
        Assert.Equal(2, Game.StarNum);
        Assert.False(Program.ball.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(PlayerStatus.LIVE, Game.mainChar.playerStatus);
        Assert.Equal(0f, Program.ball.transform.position.x);
        Assert.Equal(Vector3.one, Program.ball.transform.localScale);
        Play("thorn", "thorn");
        Assert.Equal(1, Game.StarNum);
        Engine.Run(1.1f);
        Assert.True(Game.uiMainGameMenu.FailPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ContinueAfterFailRespawnsWithOneLife()
    {
        // The jump buff is picked up before the last death, so the test can check that continuing
        // clears onJumpPower.
        Play("thorn", "thorn", "jump", "thorn");
        Engine.Run(1.1f);
        Play("continue");
        Assert.Equal("X1", Game.Text_Life.text);
        Assert.False(Game.onJumpPower);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.uiMainGameMenu.FailPanel.activeSelf);
        Engine.Run(1.1f);
        Assert.True(Program.ball.activeSelf);
        Assert.Equal(PlayerStatus.LIVE, Game.mainChar.playerStatus);
    }

    [Fact]
    public void SpeedUpDoublesForceForFiveSeconds()
    {
        Play("speed");
        // Speed doubles the base force from 3 to 6 for five seconds. After 4.5 s, about a tenth of
        // the bar is left.
        Assert.Equal(6f, Game.mainChar.MoveRightForce);
        Engine.Run(4.5f);
        Assert.InRange(Game.SpeedProcessBar.fillAmount, 0.01f, 0.2f);
        Engine.Run(1f);
        Assert.Equal(3f, Game.mainChar.MoveRightForce);
        Assert.False(Game.SpeedProcessBar.gameObject.activeSelf);
    }

    [Fact]
    public void BuffsRunForTheirTimeAndStopOnDeath()
    {
        // The jump buff colours the bar with the item's barColor. Releasing a tap sets the upward
        // force to 12, and both effects end after 5.1 s.
        var constantForce = Program.ball.GetComponent<ConstantForce2D>();
        Play("jump");
        Assert.Equal(Program.items["jump"].GetComponent<ItemMapPlayerBuff>().barColor, Game.SpeedProcessBar.color);
        Program.Tap(false);
        Assert.Equal(12f, constantForce.force.y);
        Engine.Run(5.1f);
        Assert.False(Game.onJumpPower);
        Assert.Equal(0f, constantForce.force.y);
        Play("fast");
        // The fast buff multiplies the base force by 1.5, so 3 becomes 4.5.
        Assert.Equal(4.5f, Game.mainChar.MoveRightForce);
        Engine.Run(5.1f);
        Assert.Equal(3f, Game.mainChar.MoveRightForce);
        // Once gravity has run out, the scale is back to 1. A new gravity pickup flips it to -1,
        // and a death brings back 1 and hides the bar.
        Play("gravity", "fast");
        Engine.Run(5.1f);
        Assert.Equal(1f, Game.mainChar.myBody.gravityScale);
        Play("gravity");
        Assert.Equal(-1f, Game.mainChar.myBody.gravityScale);
        Play("thorn");
        Assert.Equal(1f, Game.mainChar.myBody.gravityScale);
        Assert.False(Game.SpeedProcessBar.gameObject.activeSelf);
    }

    [Fact]
    public void JumpPowerPlayerRunsItsTimedEffect()
    {
        // The power pickup also sets the force to 6 and returns it to 3 after its time runs out.
        Play("power");
        Assert.Equal(6f, Game.mainChar.MoveRightForce);
        Engine.Run(5.5f);
        Assert.Equal(3f, Game.mainChar.MoveRightForce);
    }

    [Fact]
    public void NextLevelAfterWinAndHomeAfterLast()
    {
        // Moving on after the first win shows an ad and loads level 2 after 1 s. There are two
        // maps, so moving on after level 2 loads Home and currentLevel stays at 2.
        WinLevel();
        Play("next");
        Assert.Contains("Ad shows", log.ToString());
        Engine.Run(1f);
        Assert.Equal("Level 2", Game.Text_LevelNames[0].text);
        WinLevel();
        Play("next");
        Assert.Contains("Load scene Home", log.ToString());
        Assert.Equal(2, SingletonClass<GameData>.Instance.currentLevel);
    }

    [Fact]
    public void LeaderboardPostsExceptInDevMode()
    {
        // Outside dev mode, start-up reports 0 to the level board. The log is then cleared so only
        // output from dev mode is checked, where a thorn costs no life.
        Assert.Contains("ReportScore 0 to LEADERBOARD_LEVEL_ID", log.ToString());
        GameConfig.DevMode = true;
        log.GetStringBuilder().Clear();
        Play("thorn");
        Assert.Equal("X3", Game.Text_Life.text);
        WinLevel();
        Assert.DoesNotContain("ReportScore", log.ToString());
    }

    [Fact]
    public void TapJumpsHoldPushesUiAndUnstartedTapsDoNothing()
    {
        var body = Game.mainChar.myBody;
        // Pressing a tap leaves vertical speed at 0, and releasing it sets it to 6. The hold
        // pushes the ball right by between 8 and 8.5.
        Program.Tap(true);
        Assert.Equal(0f, body.velocity.y);
        Program.Tap(false);
        Assert.Equal(6f, body.velocity.y);
        float x = body.velocity.x;
        Play("hold");
        Assert.InRange(body.velocity.x - x, 8f, 8.5f);
        // The rebuilt scene is never started, so a mouse press during Update must not make the new
        // body jump. The input flags are cleared afterwards so later frames do not see a pressed
        // mouse.
        Engine.Clear();
        Program.BuildPlay();
        Input.mouseDown = Input.mouseHeld = true;
        Game.gameObject.SendMessage("Update");
        Input.mouseDown = Input.mouseHeld = false;
        Assert.Equal(0f, Game.mainChar.myBody.velocity.y);
    }

    [Fact]
    public void LoadingSceneLoadsMainAndIgnoresPauseAndEscape()
    {
        // A single frame is enough for the loading scene to load the main scene, even after a
        // pause message and Escape.
        Engine.Clear();
        var loading = new GameObject("LoadingScene");
        loading.AddComponent<LoadingScene>();
        loading.SendMessage("OnApplicationPause", true);
        Input.escapeDown = true;
        Engine.Frame();
        Input.escapeDown = false;
        Assert.Contains("Load scene main", log.ToString());
        Assert.Contains(Game.gameObject, Engine.objects);
    }

    [Fact]
    public void CameraIsHeldToItsAspect()
    {
        // 1.777777778 is 16 divided by 9.
        Assert.Equal(1.777777778f, Camera.main.aspect);
    }

    [Fact]
    public void AnimatorParameterNeedsNameAndType()
    {
        var animator = new GameObject("Animated").AddComponent<Animator>();
        // A parameter is found only when both its name and its type match.
        animator.parameters = new[] { new AnimatorControllerParameter { name = "Jump", type = AnimatorControllerParameterType.Trigger } };
        Assert.True(animator.HasParameterOfType("Jump", AnimatorControllerParameterType.Trigger));
        Assert.False(animator.HasParameterOfType("Jump", AnimatorControllerParameterType.Bool));
        Assert.False(animator.HasParameterOfType("Run", AnimatorControllerParameterType.Trigger));
    }

    [Fact]
    public void GiantObstacleHidesOnContact()
    {
        Play("giant");
        Assert.False(Program.giant.activeSelf);
    }

    [Fact]
    public void RecycleLinePoolsObstaclesOnly()
    {
        // The ball entering the line stays active. Only the obstacle sent with recycle is hidden.
        Program.line.SendMessage("OnTriggerEnter2D", Program.ball.GetComponent<Collider2D>());
        Assert.True(Program.ball.activeSelf);
        Play("recycle");
        Assert.False(Program.giant.activeSelf);
    }

    [Fact]
    public void MapsCountAndAreWrittenEncrypted()
    {
        Assert.Equal(2, LevelDataAssetManager.Instance.numLevel());
        // The written map must not contain the plain word map, and it must decode from Base64 to
        // more than 32 bytes.
        Play("encrypt");
        var text = File.ReadAllText("C://cache/templevel2.txt");
        Assert.DoesNotContain("map", text);
        Assert.True(Convert.FromBase64String(text).Length > 32);
    }

    [Fact]
    public void ColliderIsOffWhileUnseen()
    {
        // The collider is turned off while the object is hidden and turned on again when it is
        // shown.
        var collider = Program.optimus.GetComponent<Collider2D>();
        Play("hide");
        Assert.False(collider.enabled);
        Play("show");
        Assert.True(collider.enabled);
    }

    [Fact]
    public void TweenReplaysInViewAndComponentWithoutTweenGoes()
    {
        // The scale starts at 2 and is reset to 1 when the object comes into view. After 0.5 s it
        // is about halfway to 2.
        Assert.Equal(2f, Program.replay.transform.localScale.x);
        Play("show");
        Assert.Equal(1f, Program.replay.transform.localScale.x);
        Engine.Run(0.5f);
        Assert.InRange(Program.replay.transform.localScale.x, 1.4f, 1.6f);
        // A replay component on an object with no tween removes itself after one frame.
        var bare = new GameObject("Bare");
        bare.AddComponent<ReplayTweenWhenVision>();
        Engine.Frame();
        Assert.Null(bare.GetComponent<ReplayTweenWhenVision>());
    }

    [Fact]
    public void SkinsLoadOnceAcrossScenes()
    {
        // After a scene change the skin lists hold exactly two ball names and four sprites, so
        // loading them again added no copies.
        Play("next");
        Assert.Equal(new[] { "Red", "Blue" }, ResourcesManager.ballDic);
        Assert.Equal(4, ResourcesManager.spriteDict.Count);
        Assert.Equal(32, ResourcesManager.spriteDict["Blue_2"].texture.width);
    }

    [Fact]
    public void StarBarLightsFirstStarsAndGrowsThem()
    {
        // ShowStar(2) lights the first two stars and leaves the third black. Each star grows from
        // scale 0 to full size within one second.
        var stars = Game.UI_StarBarLevel.Stars;
        Game.UI_StarBarLevel.ShowStar(2);
        Assert.Equal(new[] { Color.white, Color.white, Color.black }, stars.Select(s => s.color));
        Assert.Equal(0f, stars[0].transform.localScale.x);
        Engine.Run(1f);
        Assert.Equal(Vector3.one, stars[2].transform.localScale);
    }
}
