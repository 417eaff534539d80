/// <summary>
/// synth/get_synth_list 合成の種類(金・銀・銅の順)と必要な肉かいの数
/// </summary>
public class APISynthGetSynthList : APIBase
{
	public struct SynthItem
	{
		public string SynthId;
		public int Price;
	}

	public static SynthItem[] SynthItems { get; private set; }

	public static APISynthGetSynthList Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APISynthGetSynthList>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/synth/get_synth_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The leading count sizes the array, and each element is then filled in place; this works
		// because indexing a struct array writes into the stored element itself.
		SynthItem[] lItems = new SynthItem[GetIntParam()];
		for (int i = 0; i < lItems.Length; i++)
		{
			lItems[i].SynthId = GetStrParam();
			lItems[i].Price = GetIntParam();
		}
		// Assigned only once the whole list is read, so SynthItems keeps the previous list until
		// the new one is complete.
		SynthItems = lItems;
	}
}
