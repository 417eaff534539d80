/// <summary>
/// The delivery editor: one bowl that the chosen staff member takes out on the chosen delivery.
/// The delivery's ordered items are marked.
/// </summary>
public class RamenEditorDemaeRoot : RamenEditorRootBase
{
	public static RamenEditorDemaeRoot instance;

	void Awake()
	{
		instance = this;
	}

	protected override string sceneName { get { return Loader.SceneRamenEditorDemae; } }

	protected override void prepare(SlotItemRamen data)
	{
		base.prepare(data);
		pdataset.prepareForDemae();
	}

	protected override bool isSpecialItem(string itemID)
	{
		return pdataset.isDemaeItem(itemID);
	}

	protected override void sendRamen()
	{
		DeliveryManager delivery = DeliveryManager.Instance;
		APIDeliveryDeliveryStart.Exec(this, delivery.SelectedDeliveryItem.DeliveryId, delivery.SelectedLaborInstanceId,
			pdataset.SoupSozaiData.ItemId, pdataset.NoodleSozaiData.ItemId, pdataset.makeToppingStringForDemae());
	}

	/// <summary>
	/// The bowl leaves the stock and the delivery list is fetched again, so that the chosen delivery
	/// holds the staff member who is out on it; then the start dialog tells when they are back, and
	/// closing it goes on to the delivery screen.
	/// </summary>
	protected override void onSent(APIBase iSender, bool iSuccess)
	{
		if (!iSuccess) {
			return;
		}
		DeliveryManager delivery = DeliveryManager.Instance;
		if (iSender is APIDeliveryDeliveryStart) {
			consume(1);
			isNowOpenDialog = true;
			APIDeliveryDeliveryList.Exec(this);
		} else if (iSender is APIDeliveryDeliveryList) {
			delivery.SelectedDeliveryItem = APIDeliveryDeliveryList.GetDeliveryItemById(delivery.SelectedDeliveryItem.DeliveryId);
			DialogDeliveryStart.Show();
		}
	}
}
