/*
 * Shows the tower floor reached. Show loads the prefab and writes the level into the label. When
 * the component exists, it also replaces the background with the fixed tower background image and
 * the tower picture with the texture at url, then registers the dialog.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogTowerLevelUp : MonoBehaviour
{
	public UILabel label;
	public GameObject background;
	public GameObject tower;

	public static GameObject Show(long level = 1, string url = "")
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogTowerLevelUp")) as GameObject;
		
		if (dialog != null) {
			DialogTowerLevelUp dialogTowerLevelUp = dialog.GetComponent<DialogTowerLevelUp>();
			
			if (dialogTowerLevelUp != null) {
				dialogTowerLevelUp.label.text = "現在 " + level.ToString() + " 階";
				SGUtils.DestoroyChildrenAndLoadTexture (dialogTowerLevelUp.background, 
					URLs.ResURL + "imagedata/ramentower/bg/bg.png", null, true, false);
				SGUtils.DestoroyChildrenAndLoadTexture (dialogTowerLevelUp.tower, 
					url, null, true, false);
			}
			
			DialogManager.Instance.Show(null, dialog);
		}
		
		return dialog;
	}
	
	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
	}
}
