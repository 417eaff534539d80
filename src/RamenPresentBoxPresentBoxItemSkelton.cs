/*
 * Holds one present list entry: the API's normal present item, a flag and a response code. Its
 * destroy method has an empty body.
 */
using UnityEngine;

public class RamenPresentBoxPresentBoxItemSkelton
{
	public bool hasNormalPresentRef;

	public int respCode;

	public APIPresentGetUserPresentList.PresentItem NormalPresentRef;
	
	public RamenPresentBoxPresentBoxItemSkelton()
	{
	}
	
	public void destroy()
	{
	}
}
