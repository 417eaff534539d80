// Stand-in for the NGUI plug-in (2.x): UIDraggableCamera, a camera that the player drags around.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UIDraggableCamera : MonoBehaviour
{
}
