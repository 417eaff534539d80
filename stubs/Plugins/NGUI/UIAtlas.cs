// Stand-in for the NGUI plug-in (2.x): UIAtlas, the sprite sheet that sprites name their art in.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
