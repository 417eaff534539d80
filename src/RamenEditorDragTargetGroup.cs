using UnityEngine;

/// <summary>
/// The drop places of the bowl (its RamenEditorDragTargetStar children).
/// </summary>
public class RamenEditorDragTargetGroup : MonoBehaviour
{
	public RamenEditorDragTargetStar getRandomStar()
	{
		RamenEditorDragTargetStar[] stars = GetComponentsInChildren<RamenEditorDragTargetStar>();
		return stars[Random.Range(0, stars.Length)];
	}
}
