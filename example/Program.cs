// The start: does the engine's part. It builds the loading and play scenes in code, wired as the
// scenes wire the game's scripts, then delivers one thing a word (a contact, a tap, a button, a
// wait), runs about 2 s of frames and prints a status line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static GamePlayManager game;
    public static GameObject ball, gate, giant, line, optimus, replay;
    public static GameObject[] rings;
    public static Dictionary<string, GameObject> items;
    private static int ringsTouched;

    public static void Main(string[] args)
    {
        Start();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "wait" && i + 1 < args.Length)
            {
                Engine.Run(float.Parse(args[++i]));
            }
            else if (!Deliver(args[i]))
            {
                Console.WriteLine("Unknown word: " + args[i]);
            }
            else
            {
                Engine.Run(2f);
            }
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Registers the play scene under the names it is loaded by, then runs the loading scene.
    /// </summary>
    public static void Start()
    {
        SceneManager.builders["main"] = SceneManager.builders["Play"] = BuildPlay;
        Engine.Clear();
        new GameObject("LoadingScene").AddComponent<LoadingScene>();
        Engine.Run(2f);
        Console.WriteLine(Status());
    }

    public static void BuildPlay()
    {
        ringsTouched = 0;
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScale>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        ball = new GameObject("Ball") { tag = GameConfig.TagManager.Player };
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<ConstantForce2D>();
        ball.AddComponent<Collider2D>();
        var menu = Make<UIMainGameMenu>("Menu");
        menu.FailPanel = new GameObject("FailPanel");
        menu.WinPanel = new GameObject("WinPanel");
        menu.FailPanel.SetActive(false);
        menu.WinPanel.SetActive(false);
        var header = Make<UIGameHeader>("Header");
        header.Text_RingCount = Make<Text>("RingCount");
        var starBar = Make<UIStarBar>("StarBar");
        starBar.Stars = new[] { Make<Image>("Star1"), Make<Image>("Star2"), Make<Image>("Star3") };
        var manager = new GameObject("GamePlayManager");
        manager.SetActive(false);
        game = manager.AddComponent<GamePlayManager>();
        game.cam = camera.AddComponent<CameraFollowB>();
        game.mainChar = ball.AddComponent<MainCharacterController>();
        game.mainCharDeadEffect = new GameObject("DeadEffect");
        game.mainCharDeadEffect.SetActive(false);
        game.SpeedProcessBar = Make<Image>("SpeedBar");
        game.Text_LevelNames = new[] { Make<Text>("LevelName") };
        game.Text_FPS_Debug = Make<Text>("FPS");
        game.Text_Life = Make<Text>("Life");
        game.Text_Score = Make<Text>("Score");
        game.Text_Score_onWinDialog = Make<Text>("WinScore");
        game.UI_StarBarLevel = starBar;
        game.Image_LoadingScene = Make<Image>("LoadingOverlay");
        game.uiGameHeader = header;
        game.uiMainGameMenu = menu;
        manager.AddComponent<InputHandler>();
        var levels = manager.AddComponent<LevelDataAssetManager>();
        levels.LevelAssets = new[] { Resources.Load<TextAsset>("Levels/level1"), Resources.Load<TextAsset>("Levels/level2") };
        levels.EncryptKey = "example-key";
        manager.AddComponent<ResourcesManager>();
        manager.SetActive(true);

        rings = new[] { Make<ItemMapRing>("Ring1").gameObject, Make<ItemMapRing>("Ring2").gameObject };
        var renderer = Make<SpriteRenderer>("Gate");
        var texture = new Texture2D(32, 128);
        renderer.sprite = Sprite.Create(texture, new Rect(0, 0, 32, 128), new Vector2(0.5f, 0f));
        renderer.gameObject.AddComponent<BoxCollider2D>();
        renderer.gameObject.AddComponent<ItemMapGate>().gateRender = renderer;
        gate = game.GateObject = renderer.gameObject;
        giant = Make<GiantTransform>("Giant").gameObject;
        giant.AddComponent<Collider2D>().isTrigger = true;
        line = Make<RecycleLine>("RecycleLine").gameObject;
        optimus = Make<SpriteRenderer>("Optimus").gameObject;
        optimus.AddComponent<Collider2D>();
        optimus.AddComponent<OptimusObject>();
        replay = Make<DOTweenAnimation>("Replay").gameObject;
        replay.GetComponent<DOTweenAnimation>().endValue = new Vector3(2f, 2f, 1f);
        replay.AddComponent<ReplayTweenWhenVision>();
        items = new Dictionary<string, GameObject>
        {
            ["life"] = Make<ItemMapLife>("Life").gameObject,
            ["thorn"] = Make<ItemMapThorn>("Thorn").gameObject,
            ["speed"] = Make<ItemMapSpeedUp>("SpeedUp").gameObject,
            ["jump"] = Buff(ItemMapPlayerBuff.BuffType.JumpPower, new Color(0f, 0.5f, 1f)),
            ["fast"] = Buff(ItemMapPlayerBuff.BuffType.SpeedUp, new Color(1f, 0.8f, 0f)),
            ["gravity"] = Buff(ItemMapPlayerBuff.BuffType.GravityPower, new Color(0.3f, 1f, 0.3f)),
            ["giant"] = giant,
        };
    }

    private static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static GameObject Buff(ItemMapPlayerBuff.BuffType type, Color color)
    {
        var buff = Make<ItemMapPlayerBuff>(type + "Buff");
        buff.buffType = type;
        buff.barColor = color;
        return buff.gameObject;
    }

    /// <summary>
    /// What the engine or the player delivers for a word; false for an unknown word.
    /// </summary>
    public static bool Deliver(string word)
    {
        var player = ball.GetComponent<Collider2D>();
        switch (word)
        {
            case "ring":
                rings[ringsTouched++ % rings.Length].SendMessage("OnTriggerEnter2D", player);
                break;
            case "gate":
                if (gate.GetComponent<BoxCollider2D>().isTrigger)
                {
                    gate.SendMessage("OnTriggerEnter2D", player);
                }
                else
                {
                    gate.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
                }
                break;
            case "recycle":
                line.SendMessage("OnTriggerEnter2D", giant.GetComponent<Collider2D>());
                break;
            case "hide":
            case "show":
                var message = word == "hide" ? "OnBecameInvisible" : "OnBecameVisible";
                optimus.SendMessage(message);
                replay.SendMessage(message);
                break;
            case "tap":
            case "uitap":
                Tap(word == "uitap");
                break;
            case "hold":
                Input.mouseDown = Input.mouseHeld = true;
                Engine.Frame();
                Input.mouseDown = false;
                Engine.Run(1f);
                Input.mouseHeld = false;
                break;
            case "power":
                game.JumpPowerPlayer();
                break;
            case "continue":
                game.RebornPlayer();
                break;
            case "next":
                game.PlayNextLevel();
                break;
            case "encrypt":
                // The editor machine's cache folder; on this machine a folder below the working one.
                Directory.CreateDirectory("C://cache");
                LevelDataAssetManager.Instance.EncryptMaps();
                break;
            default:
                if (!items.TryGetValue(word, out var item))
                {
                    return false;
                }
                item.SendMessage("OnTriggerEnter2D", player);
                break;
        }
        return true;
    }

    public static void Tap(bool overUI)
    {
        EventSystem.current.pointerOverUI = overUI;
        Input.mouseDown = Input.mouseHeld = true;
        Engine.Frame();
        Input.mouseDown = Input.mouseHeld = false;
        EventSystem.current.pointerOverUI = false;
    }

    public static string Status()
    {
        var menu = game.uiMainGameMenu;
        var panels = new[] { menu.FailPanel, menu.WinPanel }.Where(p => p.activeSelf).Select(p => p.name);
        return "level " + SingletonClass<GameData>.Instance.currentLevel + " | rings " + game.uiGameHeader.Text_RingCount.text
            + " | life " + game.Text_Life.text + " | score " + game.Text_Score.text + " | stars " + game.StarNum
            + " | player " + game.mainChar.playerStatus + " | force " + game.mainChar.MoveRightForce
            + " | velocity " + game.mainChar.myBody.velocity + " | panels [" + string.Join(", ", panels) + "]";
    }
}
