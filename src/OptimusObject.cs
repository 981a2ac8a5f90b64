using UnityEngine;

public class OptimusObject : MonoBehaviour
{
    private SpriteRenderer sr;
    private Collider2D col;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Disables the collider while no camera renders the sprite; re-enabled on becoming visible.
    /// </summary>
    private void OnBecameInvisible()
    {
        // Objects without a Collider2D only get the log line.
        if (col != null)
        {
            col.enabled = false;
        }
    }

    private void OnBecameVisible()
    {
        
        Debug.Log(gameObject.name + " vision");
        if (col != null)
        {
            col.enabled = true;
        }
    }

}
