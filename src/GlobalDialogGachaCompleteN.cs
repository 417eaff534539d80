/*
 * Lays out several gacha results in a two-column grid once both Start has run and initialize has
 * supplied the items, whichever of the two happens second, then plays a sound effect.
 */
using UnityEngine;


public class GlobalDialogGachaCompleteN : MonoBehaviour {
	private bool isInitialized;
	private bool isStarted;

	private APIGacha2DrawGacha.GachaItem[] gotGachaItems;

	void Start () {
		this.isStarted = true;
		if (this.isInitialized) {
			this.initializeView();
		}
	}

	void Update () {

	}

	/// <summary>
	/// Calling this again after Start rebuilds the grid with the new items.
	/// </summary>
	public void initialize(APIGacha2DrawGacha.GachaItem[] iGotGachaItems) {
		this.isInitialized = true;
		this.gotGachaItems = iGotGachaItems;
		if (this.isStarted) {
			this.initializeView();
		}
	}

	private void initializeView()
	{
		var holder = SGUtils.FindRecursive(gameObject, "Attach_Gacha");

		// Clears the earlier entries under Attach_Gacha so that a rebuild does not stack cards on
		// top of old ones.
		SGUtils.DestroyChildren(holder);
		for (int idx = 0; idx < this.gotGachaItems.Length; idx++) {
			var gachaItem = this.gotGachaItems[idx];

			// Even indexes go to x -150 and odd ones to x 150, and each pair of items sits 240
			// lower than the pair before. For example, index 3 lands at (150, -240).
			float offsetX = (idx % 2 != 0) ? 150 : -150;
			float offsetY = (idx / 2) * -240;

			ViewItemGachaItemN.Show(holder, offsetX, offsetY, gachaItem.TypeId, gachaItem.ItemId, gachaItem.Num, gachaItem.IsFirst);
		}
		SoundManager.PlaySE("se23");
	}
	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this, null);
	}

}
