using UnityEngine;

public class CameraScale : MonoBehaviour
{
    public float aspect = 1.777777778f;
    // Use this for initialization
    private void Start()
    {
        // Forces the main camera to this width-to-height ratio; the default 1.777777778 is 16:9.
        Camera.main.aspect = aspect;
    }
    // Update is called once per frame
    private void Update()
    {
    }
}
