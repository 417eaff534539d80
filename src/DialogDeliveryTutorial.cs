/*
 * Paged delivery tutorial whose state is held in static fields, so it supports one open instance
 * at a time. Show builds one page per configured count, each loading a remote image. An input
 * blocker stays up and the arrow buttons stay hidden until every load callback has arrived. At
 * that point the tutorial is recorded as seen in client data. The arrows slide the page container
 * with iTween and refresh the button states and the page label.
 */
using UnityEngine;

[RequireComponent (typeof (BaseDialog))]
public class DialogDeliveryTutorial : MonoBehaviour {
	/// <summary>
	/// Static references are set in Show so that the static load callback and the page refresh can
	/// reach them.
	/// </summary>
	static private GameObject LButton = null;
	static private GameObject RButton = null;
	/// <summary>
	/// Counts down in OnLoaded, and reaching zero ends the loading phase.
	/// </summary>
	static int WaitLoadCount = 0;
	static GameObject AttachPages = null;

	[System.NonSerialized]
	static bool IsMove = false;

	[System.NonSerialized]
	static int PageId = 0;

	[System.NonSerialized]
	static int PageCount = 0;

	[System.NonSerialized]
	static UILabel LabelPage = null;


	public static GameObject Show()
	{
		GameObject iInstance = GameObject.Instantiate(Resources.Load("Dialogs/DialogDeliveryTutorial")) as GameObject;
		Disabler.Show(true);

		IsMove = false;
		PageId = 0;
		if(iInstance != null)
		{
			DialogDeliveryTutorial iDialog = iInstance.GetComponent<DialogDeliveryTutorial>();

			// ボタンのセット
			LButton = iDialog.transform.FindChild("LButton").gameObject;
			RButton = iDialog.transform.FindChild("RButton").gameObject;

			LabelPage = iInstance.FindRecursive("Label_Page").GetComponent<UILabel>();

			LButton.GetComponent<SGButton>().SetColScale(5.0f);
			RButton.GetComponent<SGButton>().SetColScale(5.0f);

			LButton.SetActive(false);
			RButton.SetActive(false);

			AttachPages = iInstance.FindRecursive("Attach_Pages");

			// The page count comes from server status and defaults to 1.
			PageCount = StatusAccessor.Status.ServerStatus.GetInt("delivery_tutorial_pages", 1);

			// ページ分ループして、テクスチャを張っていく
			for(int i=0; i<PageCount; ++i)
			{
				GameObject iPage = new GameObject();
				iPage.transform.parent = AttachPages.transform;
				// Page i sits at x = 660*i, so the third page is at 1320. MovePage shifts the
				// container by the same step.
				iPage.transform.localPosition = new Vector3(660*i, 0, -100);

				// Image names are numbered from 0: deliveryTutorial0.jpg, deliveryTutorial1.jpg
				// and so on.
				string iURL = URLs.DeliveryURL+"tutorial/" + "deliveryTutorial" + i + ".jpg" ;
				TextureLoader.LoadTexture(iPage, iURL, OnLoaded);
			}

			DialogManager.Instance.Show(null, iInstance, null);
			WaitLoadCount = PageCount;

			InitializeButtonAndPageNumber();
		}

		return iInstance;
	}

	// ボタンの設定とページ番号を初期化する
	static void InitializeButtonAndPageNumber()
	{
		// Left is enabled after the first page and right before the last. The label is 1-based, so
		// PageId 0 of 3 shows 1/3.
		LButton.GetComponent<SGButton>().isEnabled = (PageId > 0);
		RButton.GetComponent<SGButton>().isEnabled = (PageId < PageCount-1);

		LabelPage.text = (PageId+1).ToString() + "/" + PageCount;
	}

	public static void OnLoaded(bool success, Object obj)
	{
		WaitLoadCount--;
		if(WaitLoadCount == 0)
		{
			// Runs once, when the last callback arrives, whatever each load's success flag was.
			Disabler.Hide();
			LButton.SetActive(true);
			RButton.SetActive(true);

			// Local書き込み
			StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.DeliveryTutorial, true);
			StatusAccessor.Status.MyStatus.ClientData.Save();
		}
	}

	public void OnPressCloseButton(object value)
	{
		DialogManager.Instance.Hide(this);
	}

	public void OnPressLButton()
	{
		// The left button passes +1, which MovePage subtracts, so it goes back one page. The right
		// button does the opposite.
		MovePage(1);
		InitializeButtonAndPageNumber();
	}

	public void OnPressRButton()
	{
		MovePage(-1);
		InitializeButtonAndPageNumber();
	}

	public void MovePage(int iOffset)
	{
		if(!IsMove)
		{
			// A negative offset moves forward only before the last page, and a positive one moves
			// back only after the first.
			if((iOffset < 0 && PageId < PageCount-1) || (iOffset > 0 && PageId > 0))
			{
				// PageId changes at once, so the button refresh after MovePage already shows the
				// target page while the slide runs.
				PageId -= iOffset;

				// スライドする処理
				Vector3 iPos = new Vector3(660, 0, 0) * (-PageId);

				// The container moves to -660*PageId (page 2 goes to x=-1320) over 0.6 seconds,
				// then OnMovedPages is called on this object.
				iTween.MoveTo(AttachPages,
				              iTween.Hash("position",iPos,
				                          "time", 0.6f,
				                          "easetype", iTween.EaseType.easeOutCubic,
				                          "islocal", true,
				                          "oncomplete", "OnMovedPages",
				                          "oncompletetarget", gameObject)
				              );
			}
		}
	}

	/// <summary>
	/// Completion callback named in the iTween hash, and it clears the move flag.
	/// </summary>
	public void OnMovedPages()
	{
		IsMove = false;
	}

}
