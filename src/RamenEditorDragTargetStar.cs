using UnityEngine;

/// <summary>
/// A place on the bowl that a topping can be dropped on; its collider is what the drop hits.
/// </summary>
public class RamenEditorDragTargetStar : MonoBehaviour
{
	public int placeNumber;
}
