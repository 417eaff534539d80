/*
 * Keeps present box skeletons in arrayNormal, which is registered as the single inner list of
 * allArrayArray. destroyPresentBoxItem calls destroy on each skeleton, empties each list and
 * allArrayArray, and resets isGetNormal.
 */
using System.Collections.Generic;

public class RamenPresentBoxItemDataHolder
{
	public bool isGetNormal;

	public List<RamenPresentBoxPresentBoxItemSkelton> arrayNormal;

	public List<List<RamenPresentBoxPresentBoxItemSkelton>> allArrayArray;

	public RamenPresentBoxItemDataHolder()
	{
		this.allArrayArray = new List<List<RamenPresentBoxPresentBoxItemSkelton>>();
		this.arrayNormal = new List<RamenPresentBoxPresentBoxItemSkelton>();
		this.allArrayArray.Add(this.arrayNormal);
	}

	public void destroyPresentBoxItem()
	{
		foreach (List<RamenPresentBoxPresentBoxItemSkelton> presentList in this.allArrayArray)
		{
			foreach (RamenPresentBoxPresentBoxItemSkelton skelton in presentList)
			{
				skelton.destroy();
			}
			presentList.Clear();
		}
		// arrayNormal stays referenced by its field but is no longer in allArrayArray, and nothing
		// here adds it back.
		this.allArrayArray.Clear();
		this.isGetNormal = false;
	}
}
