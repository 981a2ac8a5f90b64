using UnityEngine;

public class CameraFollowB : MonoBehaviour
{
}
