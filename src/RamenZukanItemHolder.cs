using System.Collections.Generic;

/// <summary>
/// The collection book's lists: soup recipes (1), noodles (2), toppings (4) and special toppings
/// (SP), each with the flag that its list has been loaded.
/// </summary>
public class RamenZukanItemHolder
{
	public bool isGet1;
	public bool isGet2;
	public bool isGet4;
	public bool isGetSP;

	public List<RamenZukanZukanItemSkelton> array1;
	public List<RamenZukanZukanItemSkelton> array2;
	public List<RamenZukanZukanItemSkelton> array4;
	public List<RamenZukanZukanItemSkelton> arraySP;

	public RamenZukanItemHolder()
	{
		array1 = new List<RamenZukanZukanItemSkelton>();
		array2 = new List<RamenZukanZukanItemSkelton>();
		array4 = new List<RamenZukanZukanItemSkelton>();
		arraySP = new List<RamenZukanZukanItemSkelton>();
	}

	/// <summary>
	/// Empties every list and clears the flags, so nothing is shown from it afterwards.
	/// </summary>
	public void destroyZukanItem()
	{
		foreach (List<RamenZukanZukanItemSkelton> tarray in new List<RamenZukanZukanItemSkelton>[] { array1, array2, array4, arraySP })
		{
			foreach (RamenZukanZukanItemSkelton skelton in tarray)
			{
				skelton.destroy();
			}
			tarray.Clear();
		}

		isGet1 = false;
		isGet2 = false;
		isGet4 = false;
		isGetSP = false;
	}
}
