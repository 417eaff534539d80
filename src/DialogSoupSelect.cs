/*
 * Action menu for a SoupCell: each choice hides this dialog and opens the next one, either coin
 * completion or disposal, for the same cell.
 */
using UnityEngine;

public class DialogSoupSelect : BasicItemUtils
{
	public SoupCell cell;

	public override void Init() {
		base.Init();
	}

	public void CompleteClicked()
	{
		Hide(true);
		V2Tutorial.Act ("action_click_soupselect_payment");
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogSoupSelectCoin");

		DialogSoupSelectCoin dialogSoupSelectCoin = dialog.GetComponent<DialogSoupSelectCoin>();
		dialogSoupSelectCoin.cell = cell;
		dialogSoupSelectCoin.Init();

		DialogManager.Instance.Show(null, dialog);
	}

	public void DumpClicked()
	{
		Hide(true);
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogSoupDisposal");

		DialogSoupDisposal dialogSoupDisposal = dialog.GetComponent<DialogSoupDisposal>();
		// The cell must be set before Init, which reads cell.Soup.
		dialogSoupDisposal.cell = cell;
		dialogSoupDisposal.Init();

		DialogManager.Instance.Show(null, dialog);
	}

	public void CloseClicked()
	{
		Hide(true);
	}
}
