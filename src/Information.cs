/*
 * Sorts a fetched array of information items into two lists by title: items with a non-empty title
 * become notifications, and items with a null or empty title become shop events. Update counts
 * both groups first so each array is allocated at its exact size. It then copies the items in
 * their input order. The constructor starts both lists empty so the properties never return null,
 * and the properties hand out the stored arrays themselves.
 */
using UnityEngine;
using System;

public class Information
{
	private APIInformationInformationShow.InformationItem[] notifications_;

	private APIInformationInformationShow.InformationItem[] shopEvents_;

	public APIInformationInformationShow.InformationItem[] Notifications
	{
		get { return notifications_; }
	}

	public APIInformationInformationShow.InformationItem[] ShopEvents
	{
		get { return shopEvents_; }
	}

	public Information()
	{
		notifications_ = new APIInformationInformationShow.InformationItem[0];
		shopEvents_ = new APIInformationInformationShow.InformationItem[0];
	}

	/// <summary>
	/// Items must not be null, since items.Length is read without a check.
	/// </summary>
	public void Update(APIInformationInformationShow.InformationItem[] items)
	{
		APIInformationInformationShow.InformationItem k;
		Int32 i = 0;
		Int32 j = 0;

		// This first pass only counts. For example, items [titled, untitled, titled] give i = 2
		// and j = 1.
		for (Int32 l = 0, e = items.Length; l < e; l++)
		{
			k = items[l];

			if (!String.IsNullOrEmpty(k.Title))
			{
				i++;
			}
			else
			{
				j++;
			}
		}

		Int32 m;

		// A reply with no titled items keeps the previous notices (the type 2 fetch brings only
		// shop events); one with no untitled items empties the shop events.
		if (i > 0)
		{
			notifications_ = new APIInformationInformationShow.InformationItem[i];
			m = 0;

			// The second pass keeps input order, and m ends equal to i.
			for (Int32 l = 0, e = items.Length; l < e; l++)
			{
				k = items[l];

				if (!String.IsNullOrEmpty(k.Title))
				{
					notifications_[m++] = k;
				}
			}
		}

		if (j > 0)
		{
			shopEvents_ = new APIInformationInformationShow.InformationItem[j];
			m = 0;

			for (Int32 l = 0, e = items.Length; l < e; l++)
			{
				k = items[l];

				if (String.IsNullOrEmpty(k.Title))
				{
					shopEvents_[m++] = k;
				}
			}
		}
		else
		{
			// This clears any earlier shop events.
			shopEvents_ = new APIInformationInformationShow.InformationItem[0];
		}
	}
}
