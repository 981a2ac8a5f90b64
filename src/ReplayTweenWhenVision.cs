using UnityEngine;
using DG.Tweening;

public class ReplayTweenWhenVision : MonoBehaviour
{
    DOTweenAnimation ani;
    // Start is called before the first frame update
    void Start()
    {
        ani = GetComponent<DOTweenAnimation>();

        // Without an animation there is nothing to replay, so this component removes itself.
        if (ani == null)
        {
            Destroy(this);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnBecameVisible()
    {
        // Pausing before restarting makes the tween replay from its start each time the object
        // comes into view.
        ani.DOPause();
        ani.DORestart();
    }
}
