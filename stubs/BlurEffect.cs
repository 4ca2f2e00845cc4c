// Stand-in for the blur image effect on a camera, a renderer effect: switched on and off, it draws nothing.
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class BlurEffect : MonoBehaviour
{
}
