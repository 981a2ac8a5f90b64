/*
 * Blocks the player with a solid collider until the all-rings message arrives. It then shrinks its
 * sprite step by step, and once fully open turns its collider into a trigger of half the width;
 * entering that trigger wins the level.
 */
using UnityEngine;
using System.Collections;

public class ItemMapGate : ItemMapInterface
{
    public SpriteRenderer gateRender;
    private Texture2D gateTexture;
    private BoxCollider2D myColl;

    public float OpenGateStepTime = 0.1f;

    private float gatePercent = 1f;

    private bool soundPlayed = false;
    // Use this for initialization
    private void Start()
    {
        gateTexture = gateRender.sprite.texture;
        myColl = GetComponent<BoxCollider2D>();
        myColl.isTrigger = false;
        GameUtils.AddHandler<GameEvent.OnPlayerPassAllRingEvent>(OpenGate);
    }

    private void OnDestroy()
    {
        GameUtils.RemoveHandler<GameEvent.OnPlayerPassAllRingEvent>(OpenGate);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OpenGate(GameEvent.OnPlayerPassAllRingEvent mess)
    {
        StartCoroutine(DoOpenGate());
    }

    private IEnumerator DoOpenGate()
    {
        // 100 steps of 0.01; at the default 0.1-second step the gate takes about ten seconds to
        // open.
        while (gatePercent > 0f)
        {
            yield return Yielders.Get(OpenGateStepTime);
            gatePercent -= 0.01f;
            gateRender.sprite = SpriteFiller.GetSprite(gateTexture,gatePercent);
        }
        myColl.isTrigger = true;
        myColl.size = new Vector2(myColl.size.x / 2, myColl.size.y);
    }

    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        if (myColl.isTrigger)
        {
            // WinGame runs on every entry; only the sound is limited to the first.
            if (!soundPlayed)
            {
                PlayMySound();
                soundPlayed = true;
            }
            GamePlayManager.Instance.WinGame();
        }
    }

    public override void OnPlayerStayEvent(GameObject player)
    {
        base.OnPlayerStayEvent(player);
    }
}
