/*
 * Runs one level of play: it counts the scene's rings, tracks lives, score and stars, applies
 * timed power-ups to the character, and drives death, respawn, failure and victory. Other objects
 * reach it through the static Instance and through event messages that Awake subscribes and
 * OnDestroy unsubscribes. Start counts rings and then calls Ini, which prepares the HUD, the
 * character and the first checkpoint. Death, failure and winning each run a short coroutine before
 * the respawn or the next panel.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager Instance;

    [Header("Config")]
    public CameraFollowB cam;
    public MainCharacterController mainChar;
    public GameObject mainCharDeadEffect;
    public LayerMask ground_layers;
    public LayerMask water_layers;
    public Image SpeedProcessBar;
    public Text[] Text_LevelNames;
    public Text Text_FPS_Debug;
    public Text Text_Life;
    public Text Text_Score;
    public Text Text_Score_onWinDialog;
    public UIStarBar UI_StarBarLevel;
    public Image Image_LoadingScene;

    [Header("Global Value")]
    public Vector3 currentCheckPoint;

    public PlayerSize currentCheckPointSize;

    /// <summary>
    /// Rings still to pass; Start sets it to the number of ItemMapRing objects in the scene and
    /// each passed ring lowers it by one.
    /// </summary>
    public int RingNumber = 0;
    public bool gameStarted = false;

    public GameObject GateObject;

    /// <summary>
    /// Base force values copied to the character in Ini and restored by StopBuffPlayer and at the
    /// end of each timed effect.
    /// </summary>
    [Header("Physic Config")]
    public float MoveRightForceAdd = 5f;

    public float MoveRightForce = 3f;

    public float waterForce = 15f;

    public float waterForceDown = 10f;

    public int LifeNum = 3;

    public bool onJumpPower = false;

    public int Score = 0;

    /// <summary>
    /// Stars awarded on winning: one is lost per lost life but never below one, so one death leaves
    /// 2 and two or more leave 1.
    /// </summary>
    public int StarNum = 3;


    public PlayerSize playerStartSize = PlayerSize.SMALL;

    [Header("Manager")]
    public UIGameHeader uiGameHeader;

    public UIMainGameMenu uiMainGameMenu;

    /// <summary>
    /// Handle to the running timed-effect coroutine, kept so StopBuffPlayer can stop it; all three
    /// effect starters share it.
    /// </summary>
    private IEnumerator IEEffect;

    /// <summary>
    /// Remaining fraction of the timer bar, counted down from 1 toward 0 and written to
    /// SpeedProcessBar.fillAmount.
    /// </summary>
    private float speedProcessValue;

    /// <summary>
    /// Score shown on the win dialog; DoWinGame tweens it from 0 up to Score and Update copies it
    /// to the text each frame.
    /// </summary>
    private float myScoreRun;

    private void Awake()
    {
        Instance = this;
        RingNumber = 0;
        onJumpPower = false;
        SpeedProcessBar.gameObject.SetActive(false);
        Image_LoadingScene.gameObject.SetActive(true);
        Image_LoadingScene.raycastTarget = true;
        UIHome.onLevelSelect = true;
        GameUtils.EventHandlerIni();
        GameUtils.AddHandler<GameEvent.OnPlayerPassRingEvent>(OnPlayerPassRing);
        GameUtils.AddHandler<GameEvent.OnPlayerStatusChange>(OnPlayerStatusChangeEvent);
    }

    private void OnDestroy()
    {
        GameUtils.RemoveHandler<GameEvent.OnPlayerPassRingEvent>(OnPlayerPassRing);
        GameUtils.RemoveHandler<GameEvent.OnPlayerStatusChange>(OnPlayerStatusChangeEvent);
    }

    private void OnPlayerPassRing(GameEvent.OnPlayerPassRingEvent msg)
    {
        // When the count reaches zero or below, the all-rings message is raised; ItemMapGate
        // listens for it to open the gate.
        RingNumber--;
        uiGameHeader.ShowPanelCount(RingNumber);
        if (RingNumber <= 0)
        {
            GameUtils.RaiseMessage(SingletonClass<GameEvent.OnPlayerPassAllRingEvent>.Instance);
        }
    }

    private void OnPlayerStatusChangeEvent(GameEvent.OnPlayerStatusChange msg)
    {
        LifeNum += msg.LifeAdd;
        Score += msg.ScoreAdd;
        if (msg.LifeAdd < 0)
        {
            if (StarNum > 1)
                StarNum = StarNum - 1;
        }
        Text_Life.text = "X" + LifeNum;
        // Score is shown as seven zero-padded digits, so 1000 becomes 0001000.
        Text_Score.text = Score.ToString("0000000");
    }

    public void Ini()
    {
        Debug.Log("ini with ringnum= " + RingNumber);
        gameStarted = true;

        // On start the previous level number is reported to the level leaderboard; WinGame reports
        // the current one.
        PostLevel(SingletonClass<GameData>.Instance.currentLevel-1);
        uiGameHeader.ShowPanelCount(RingNumber);
        Text_Life.text = "X" + LifeNum;
        Text_Score.text = Score.ToString("0000000");
        mainChar.MoveRightForce = MoveRightForce;
        mainChar.MoveRightForceAdd = MoveRightForceAdd;
        foreach(var i in Text_LevelNames)
        {
            i.text = "Level " + SingletonClass<GameData>.Instance.currentLevel;
        }
        // The loading image, shown and blocking clicks since Awake, fades over one second but
        // stops blocking input at once.
        Image_LoadingScene.DOFade(0f, 1f);
        Image_LoadingScene.raycastTarget = false;
        ChangePlayerSize(playerStartSize);
        mainChar.LoadSize();
        // The first checkpoint is taken after the start size is applied, so an early respawn
        // restores this position and size.
        currentCheckPoint = mainChar.transform.position;
        currentCheckPointSize = mainChar.playerSize;
    }

    private void Start()
    {
        // Counted in Start, after the Awake of every object in the scene, then Ini shows it in the
        // header.
        RingNumber = FindObjectsOfType<ItemMapRing>().Length;
        Ini();
    }

    private void updateFPS()
    {
        Text_FPS_Debug.text = (int)(1.0f / Time.deltaTime) + string.Empty;
    }

    // Update is called once per frame
    private void Update()
    {
        if (mainChar.playerStatus == PlayerStatus.WIN)
        {
            Text_Score_onWinDialog.text = myScoreRun.ToString("0000000");
        }
    }

    public void ChangePlayerSize(PlayerSize sizeType)
    {
        mainChar.setSize(sizeType);
    }

    public void JumpPowerPlayer()
    {
        if (IEEffect != null)
        {
            StopBuffPlayer();
        }
        IEEffect = DoJumpPowerPlayer();
        StartCoroutine(IEEffect);
    }

    /// <summary>
    /// Only one timed effect runs at a time; starting one stops the previous coroutine and undoes
    /// its effect.
    /// </summary>
    public void SpeedUpPlayer()
    {
        if (IEEffect != null)
        {
            StopBuffPlayer();
        }
        IEEffect = DoSpeedUpPlayer();
        StartCoroutine(IEEffect);
    }

    public void BuffPlayer(ItemMapPlayerBuff.BuffType buffType, float buffTime, Color BarColor)
    {
        if (IEEffect != null)
        {
            StopBuffPlayer();
        }
        IEEffect = DoBuffPlayer(buffType, buffTime, BarColor);
        StartCoroutine(IEEffect);
    }

    /// <summary>
    /// Resets every buff side effect whichever buff was running: constant force, both move forces,
    /// gravity scale and the timer bar; KillPlayer and RebornPlayer call it so a respawned
    /// character starts without buffs.
    /// </summary>
    public void StopBuffPlayer()
    {
        if (IEEffect != null)
        {
            StopCoroutine(IEEffect);
        }
        onJumpPower = false;
        mainChar.setConstantForce(Vector2.zero);
        mainChar.MoveRightForce = MoveRightForce;
        mainChar.MoveRightForceAdd = MoveRightForceAdd;
        mainChar.setGravityScale(1f);
        SpeedProcessBar.gameObject.SetActive(false);
    }

    private IEnumerator DoBuffPlayer(ItemMapPlayerBuff.BuffType buffType, float buffTime, Color BarColor)
    {
        SpeedProcessBar.color = BarColor;
        SpeedProcessBar.gameObject.SetActive(true);
        switch (buffType)
        {
            case ItemMapPlayerBuff.BuffType.JumpPower:
                {
                    onJumpPower = true;
                    break;
                }
            case ItemMapPlayerBuff.BuffType.SpeedUp:
                {
                    // Speed-up multiplies both base forces by 1.5, for example 3 to 4.5 and 5 to
                    // 7.5.
                    mainChar.MoveRightForce = MoveRightForce * 1.5f;
                    mainChar.MoveRightForceAdd = MoveRightForceAdd * 1.5f;
                    break;
                }
            case ItemMapPlayerBuff.BuffType.GravityPower:
                {
                    // Sets a gravity scale of -1; the end of the timer or StopBuffPlayer sets it
                    // back to 1.
                    mainChar.setGravityScale(-1f);
                    break;
                }
        }
        speedProcessValue = 1.0f;
        // The bar drops by 0.1 / buffTime every 0.1 seconds; with buffTime 3 that is 30 steps of
        // about 0.033, so it empties after roughly three seconds.
        for (int i = 0; i < buffTime / 0.1f; i++)
        {
            speedProcessValue -= (0.1f / buffTime);
            SpeedProcessBar.fillAmount = speedProcessValue;
            yield return Yielders.Get(0.1f);
        }
        // Undoes only the effect applied above; when stopped early, StopBuffPlayer undoes it.
        switch (buffType)
        {
            case ItemMapPlayerBuff.BuffType.JumpPower:
                {
                    onJumpPower = false;
                    mainChar.setConstantForce(Vector2.zero);
                    break;
                }
            case ItemMapPlayerBuff.BuffType.SpeedUp:
                {
                    mainChar.MoveRightForce = MoveRightForce;
                    mainChar.MoveRightForceAdd = MoveRightForceAdd;
                    break;
                }
            case ItemMapPlayerBuff.BuffType.GravityPower:
                {
                    mainChar.setGravityScale(1f);
                    break;
                }
        }
        SpeedProcessBar.gameObject.SetActive(false);
    }

    private IEnumerator DoSpeedUpPlayer()
    {
        SpeedProcessBar.gameObject.SetActive(true);
        mainChar.MoveRightForce = MoveRightForce * 2f;
        speedProcessValue = 1.0f;
        // Each 0.1-second step takes 0.02 off the bar, so it empties after about 50 steps, roughly
        // five seconds, while the force stays doubled, for example 3 to 6.
        while (speedProcessValue > 0f)
        {
            speedProcessValue -= 0.02f;
            SpeedProcessBar.fillAmount = speedProcessValue;
            yield return Yielders.Get(0.1f);
        }
        mainChar.MoveRightForce = MoveRightForce;
        SpeedProcessBar.gameObject.SetActive(false);
    }

    private IEnumerator DoJumpPowerPlayer()
    {
        SpeedProcessBar.gameObject.SetActive(true);
        mainChar.MoveRightForce = MoveRightForce * 2f;
        speedProcessValue = 1.0f;
        while (speedProcessValue > 0f)
        {
            speedProcessValue -= 0.02f;
            SpeedProcessBar.fillAmount = speedProcessValue;
            yield return Yielders.Get(0.1f);
        }
        mainChar.MoveRightForce = MoveRightForce;
        SpeedProcessBar.gameObject.SetActive(false);
    }

    public void RebornPlayer()
    {
        // Revival sets exactly one life, then respawns at the last checkpoint as after an ordinary
        // death.
        LifeNum = 1;
        Text_Life.text = "X" + LifeNum;
        StopBuffPlayer();
        StartCoroutine(DoKillPlayer());

        Time.timeScale = 1f;
        uiMainGameMenu.HideFailPanel();
    }

    public void KillPlayer()
    {
        // In DevMode deaths cost no life.
        if(GameConfig.DevMode)
        {
            SingletonClass<GameEvent.OnPlayerStatusChange>.Instance.LifeAdd = 0;
        }else
        {
            SingletonClass<GameEvent.OnPlayerStatusChange>.Instance.LifeAdd = -1;
        }

        // The shared message object is reused, so both fields are set before every raise;
        // otherwise a ScoreAdd of 1000 left by a life pickup would be added again.
        SingletonClass<GameEvent.OnPlayerStatusChange>.Instance.ScoreAdd = 0;
        GameUtils.RaiseMessage(SingletonClass<GameEvent.OnPlayerStatusChange>.Instance);
        
        StopBuffPlayer();
        // This check sees the lowered LifeNum only if RaiseMessage delivers to
        // OnPlayerStatusChangeEvent before returning; with no lives left the character is stopped
        // and the level fails.
        if (LifeNum > 0)
        {
            StartCoroutine(DoKillPlayer());
        }
        else
        {
            mainChar.setV(Vector2.zero);
            mainChar.setAV(0f);
            StartCoroutine(DoFailGame());
        }
    }

    private IEnumerator DoFailGame()
    {
        mainChar.setStatus(PlayerStatus.DEAD);
        mainChar.Kill();
        mainChar.gameObject.SetActive(false);
        // The death effect is spawned at the character's position and removed after one second,
        // then the fail panel opens.
        var temp = Instantiate(mainCharDeadEffect, mainChar.transform.position, Quaternion.identity);
        yield return Yielders.Get(1f);
        Destroy(temp);
        mainChar.playerStatus = PlayerStatus.WIN;
        uiMainGameMenu.ShowFailPanel();
    }

    private IEnumerator DoKillPlayer()
    {
        // The coroutine runs on this manager, so it keeps going while the character object is
        // inactive.
        mainChar.setStatus(PlayerStatus.DEAD);
        mainChar.Kill();
        mainChar.gameObject.SetActive(false);
        var temp = Instantiate(mainCharDeadEffect, mainChar.transform.position, Quaternion.identity);
        yield return Yielders.Get(1f);
        mainChar.setStatus(PlayerStatus.LIVE);
        Destroy(temp);
        // Velocity, spin and constant force are cleared before reactivation so no momentum from
        // the death carries to the checkpoint.
        mainChar.myBody.velocity = Vector2.zero;
        mainChar.setAV(0f);
        mainChar.setConstantForce(Vector2.zero);
        mainChar.gameObject.SetActive(true);
        mainChar.transform.position = currentCheckPoint;
        mainChar.setSize(currentCheckPointSize);
    }

    public void WinGame()
    {
        // Reports the level, unlocks the next one, stores stars and score for this level and
        // reports the total score before freezing the character.
        PostLevel(SingletonClass<GameData>.Instance.currentLevel);
        SingletonClass<GameData>.Instance.UpdateLevelUnlock(SingletonClass<GameData>.Instance.currentLevel + 1);
        
        UI_StarBarLevel.ShowStar(StarNum);
        SingletonClass<GameData>.Instance.SetLevelStar(SingletonClass<GameData>.Instance.currentLevel, StarNum);
        SingletonClass<GameData>.Instance.SetLevelScore(SingletonClass<GameData>.Instance.currentLevel, Score);
        PostScore(SingletonClass<GameData>.Instance.GetTotalScore());
        mainChar.playerStatus = PlayerStatus.WIN;
        mainChar.setV(Vector2.zero);
        mainChar.setAV(0f);
        StartCoroutine(DoWinGame());
    }

    public void PlayNextLevel()
    {
        // Past the last level it returns home; with 20 levels, finishing level 20 loads Home while
        // finishing level 19 moves to 20 and reloads Play.
        if(SingletonClass<GameData>.Instance.currentLevel >= LevelDataAssetManager.Instance.numLevel())
        {
            uiMainGameMenu.showAds();
            Context.LoadLevelAsync("Home", true);
        }else
        {
            SingletonClass<GameData>.Instance.currentLevel++;
            uiMainGameMenu.showAds();
            Context.LoadLevelAsync("Play", true);
        }
    }
    IEnumerator DoWinGame()
    {
        yield return Yielders.Get(1f);
        uiMainGameMenu.ShowWinPanel();
        myScoreRun = 0;
        Debug.Log("Run Score");
        // Tweens myScoreRun from 0 to Score over two seconds; the second wait covers that tween
        // before logging.
        DOTween.To(() => myScoreRun, x => myScoreRun = x, Score, 2);
        yield return Yielders.Get(2f);
        Debug.Log("Run Score done " + myScoreRun);
    }


    public void PostLevel(int level){
        // Leaderboard posts are skipped in DevMode; the report callback ignores whether it
        // succeeded.
        if(GameConfig.DevMode)
        {
            return;
        }
        Debug.Log("Post Level="+level);
        Social.ReportScore(level, "LEADERBOARD_LEVEL_ID",
            (bool success) => {
            });
    }

    public void PostScore(int value)
    {
        if(GameConfig.DevMode)
        {
            return;
        }
        Social.ReportScore(value, "LEADERBOARD_SCORE_ID",
            (bool success) => {
            });
    }
}
