/*
 * Shows one bonus reward item, picks one of two title layouts by the completion count, and hides
 * itself through DialogManager when either close button is clicked.
 */
using UnityEngine;

public class DialogGotConcentrationBonus : BaseDialog
{

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void initialize(string iCategoryID, string iItemID, int iCount, int iCompCount = -1)
    {
        ItemGetPanel lPanel = SGUtils.FindRecursive(gameObject, "ItemGetPanel").GetComponent<ItemGetPanel>();
        lPanel.SetItemEx(iCategoryID, iItemID, iCount);

        // -1 selects the Type1 layout with no number; any other value shows Type0 with the count
        // as its title number.
        gameObject.transform.FindChild("Type0").gameObject.SetActive(iCompCount != -1);
        gameObject.transform.FindChild("Type1").gameObject.SetActive(iCompCount == -1);
        if (iCompCount != -1)
        {
            gameObject.transform.FindChild("Type0/TitleNum").GetComponent<UILabel>().text = iCompCount.ToString();
        }

        // Both buttons send their message to this dialog, so OnClickCloseButton receives the
        // click.
        gameObject.transform.FindChild("CloseButton").GetComponent<UIButtonMessage>().target = gameObject;
        gameObject.transform.FindChild("btn_close").GetComponent<UIButtonMessage>().target = gameObject;
		
        SoundManager.PlaySE("se23");
    }

    void OnClickCloseButton()
    {
        DialogManager.Instance.Hide(this);
    }
}
