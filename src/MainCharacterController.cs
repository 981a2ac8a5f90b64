using UnityEngine;

public enum PlayerSize
{
    SMALL,
    BIG
}

public enum PlayerStatus
{
    LIVE,
    DEAD,
    WIN
}

/// <summary>
/// The player's ball: pushed right while it lives, jumps on a tap and is pushed harder while held.
/// </summary>
public class MainCharacterController : MonoBehaviour
{
    public Rigidbody2D myBody;
    public float MoveRightForce;
    public float MoveRightForceAdd;
    public float JumpForce = 6f;
    public float JumpPowerForce = 12f;
    public PlayerSize playerSize = PlayerSize.SMALL;
    public PlayerStatus playerStatus = PlayerStatus.LIVE;
    private ConstantForce2D myForce;

    private void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();
        myForce = GetComponent<ConstantForce2D>();
    }

    private void FixedUpdate()
    {
        if (playerStatus == PlayerStatus.LIVE)
        {
            myBody.AddForce(new Vector2(MoveRightForce, 0f));
        }
    }

    public void setSize(PlayerSize size)
    {
        playerSize = size;
        LoadSize();
    }

    public void LoadSize()
    {
        transform.localScale = playerSize == PlayerSize.BIG ? new Vector3(2f, 2f, 1f) : Vector3.one;
    }

    public void setConstantForce(Vector2 force)
    {
        myForce.force = force;
    }

    public void setGravityScale(float scale)
    {
        myBody.gravityScale = scale;
    }

    public void setV(Vector2 velocity)
    {
        myBody.velocity = velocity;
    }

    public void setAV(float angularVelocity)
    {
        myBody.angularVelocity = angularVelocity;
    }

    public void setStatus(PlayerStatus status)
    {
        playerStatus = status;
    }

    public void Kill()
    {
        setV(Vector2.zero);
        setAV(0f);
    }

    /// <summary>
    /// Jumps; under the jump-power buff a constant force lifts the ball until the buff ends.
    /// </summary>
    public void MainActionStart()
    {
        myBody.AddForce(new Vector2(0f, JumpForce), ForceMode2D.Impulse);
        if (GamePlayManager.Instance.onJumpPower)
        {
            setConstantForce(new Vector2(0f, JumpPowerForce));
        }
    }

    public void MainActionOngoing()
    {
        myBody.AddForce(new Vector2(MoveRightForceAdd, 0f));
    }

    public void MainActionEnd()
    {
        setConstantForce(Vector2.zero);
    }
}
