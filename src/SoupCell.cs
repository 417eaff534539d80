using UnityEngine;

/// <summary>
/// Soup slot cell: an empty slot, a soup cooking with its time left, or a finished soup. A tap on
/// a cooking soup offers to finish it for coins or to throw it away; a tap on a finished soup
/// takes it in (the server's soups and slots are read again) and shows it.
/// </summary>
public class SoupCell : BaseCell, APIBase.IAPIBaseEventHandler
{
	public UILabel nameLabel;
	public UILabel timeLabel;
	public GameObject empty;
	public GameObject cooking;
	public GameObject completed;
	public GameObject icon;

	private SlotItemSoup soup_;
	private bool isCompleted_;

	public SlotItemSoup Soup
	{
		get { return soup_; }
		set
		{
			soup_ = value;
			isCompleted_ = false;
			if (!IsEmpty)
			{
				if (nameLabel != null)
				{
					nameLabel.text = soup_.ItemName;
				}
				if (icon != null && soup_.SoupRecipe != null)
				{
					TextureLoader.LoadTexture(icon.transform, soup_.SoupRecipe.IconURL);
				}
			}
			UpdateState();
		}
	}

	private bool IsEmpty
	{
		get { return soup_ == null || soup_.IsEmpty; }
	}

	private void Update()
	{
		if (IsEmpty || isCompleted_)
		{
			return;
		}
		UpdateState();
		if (!isCompleted_ && timeLabel != null)
		{
			long remainTime = soup_.CompTime - APIBase.GetEpochMillsAdjustServer();
			System.TimeSpan timeSpan = new System.TimeSpan(remainTime * 10000);
			timeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
	}

	private void UpdateState()
	{
		isCompleted_ = !IsEmpty && (soup_.IsCompleted || APIBase.GetEpochMillsAdjustServer() >= soup_.CompTime);
		if (empty != null)
		{
			empty.SetActive(IsEmpty);
		}
		if (cooking != null)
		{
			cooking.SetActive(!IsEmpty && !isCompleted_);
		}
		if (completed != null)
		{
			completed.SetActive(isCompleted_);
		}
	}

	/// <summary>
	/// The soup was finished at once (paid with coins).
	/// </summary>
	public void StatusComplete()
	{
		if (!IsEmpty)
		{
			soup_.IsCompleted = true;
		}
		UpdateState();
	}

	protected override bool DidPress()
	{
		UISoupSlot manager = manager_ as UISoupSlot;
		if (manager != null)
		{
			manager.OnSelected(this);
		}
		if (IsEmpty)
		{
			return true;
		}
		if (isCompleted_)
		{
			Disabler.Show(true, true);
			APISoupUserSoupCompWe.Exec(this, StatusAccessor.Status.MyStatus.ShopID, 0, 0);
		}
		else
		{
			GameObject dialog = DialogManager.Instance.CreateDialog("DialogSoupSelect");
			DialogSoupSelect dialogSoupSelect = dialog.GetComponent<DialogSoupSelect>();
			dialogSoupSelect.cell = this;
			dialogSoupSelect.Init();
			DialogManager.Instance.Show(null, dialog);
		}
		return true;
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (!iSuccess)
		{
			Disabler.Hide();
			return;
		}
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		if (iSender is APISoupUserSoupCompWe)
		{
			foreach (APISoupUserSoupCompWe.UserSoupItem item in APISoupUserSoupCompWe.UserSoupItems)
			{
				myStatus.GotItem(ItemType.TYPE_ID__SOUP, item.SubCategoryId, item.ItemId, item.HasCount);
			}
			APISoupUserSoup.Exec(this, myStatus.ShopID);
		}
		else if (iSender is APISoupUserSoup)
		{
			Disabler.Hide();
			ItemSoupRecipe recipe = soup_.SoupRecipe;
			myStatus.SoupSlot.SetUpItems();
			SlotItemSoup soup = myStatus.SoupSlot.GetSoup(SlotNo);
			Soup = (soup != null) ? soup : new SlotItemSoup(SlotNo);
			if (recipe != null)
			{
				Mission.Instance.CookedSoup(recipe.ItemId);
				DialogSoupCompleted.Show(recipe);
			}
		}
	}
}
