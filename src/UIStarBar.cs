/*
 * Colors each star image white below the given count and black from there on, then grows every
 * star in from zero scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIStarBar : MonoBehaviour
{
    public Image[] Stars;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowStar(int numStar)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            if (i >= numStar)
            {
                Stars[i].color = Color.black;
            }
            else
            {
                Stars[i].color = Color.white;
            }
            // From() makes the tween start at zero scale and end at the star's current scale over
            // one second.
            Stars[i].transform.DOScale(Vector3.zero, 1f).From();
        }
    }
}
