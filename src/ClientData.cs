/*
 * Keeps the client's settings and flags as string pairs in one dictionary, stored as a single
 * PlayerPrefs string under a key that starts with the server prefix, so each server has its own
 * set. SetUpData replaces the dictionary with what was stored. The typed getters and setters use
 * the enum member names as keys and keep values as text. Save writes the whole dictionary back and
 * flushes PlayerPrefs, so any change made through a setter lives only in memory until Save is
 * called.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Settings and progress flags that the client keeps for the player (sound, push notices, sort
/// orders, tutorials, ...). SetUpData reads them from PlayerPrefs, the setters change them in
/// memory and Save writes them back.
/// </summary>
public class ClientData
{
	/// <summary>
	/// The member names are the stored keys (through ToString), so renaming one loses its stored
	/// value.
	/// </summary>
	public enum ClientDataTypes
	{
		Bgm,
		Se,
		Soup,
		SoldOut,
		Stamina,
		NotPush,
		DeliveryPush,
		TowerRamenSoldOutPush,
		Tutorial,
		V2Tutorial,
		DeliveryTutorial,
		TowerTutorial1,
		TowerTutorial2,
		AgeLimit,
		InfomationTime,
		RaidBossLv,
		TrainingId,
		EventCount,
		NamimoriClearCount,
		OomoriClearCount,
		LaborInfoSort,
		LaborSortIndex,
		LaborEditSort,
		LaborEvolveSort,
		LaborTrainingSort,
	}

	private const string PREFS_KEY = "ClientData";

	private Dictionary<string, string> data_ = new Dictionary<string, string>();

	/// <summary>
	/// Prefixed per server, so switching servers reads a separate set of values.
	/// </summary>
	private static string PrefsKey
	{
		get { return URLs.GetServerPrefix() + PREFS_KEY; }
	}

	/// <summary>
	/// Reads the stored values; one "key\tvalue" line each.
	/// </summary>
	public void SetUpData()
	{
		data_.Clear();
		string stored = PlayerPrefs.GetString(PrefsKey, string.Empty);
		// Lines with no tab, or with the tab first, are skipped; this drops the empty piece after
		// the last '\n' that Save writes.
		foreach (string line in stored.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			if (tab > 0)
			{
				// Only the first tab splits, so a value may hold tabs; a repeated key keeps the
				// later line.
				data_[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}
	}

	public void Save()
	{
		StringBuilder stored = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in data_)
		{
			stored.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
		}
		PlayerPrefs.SetString(PrefsKey, stored.ToString());
		// Flushes PlayerPrefs so the write is not left pending.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Takes raw keys, so an enum setting is checked as ClientDataTypes.Bgm.ToString().
	/// </summary>
	public bool ContainsKey(string iKey)
	{
		return data_.ContainsKey(iKey);
	}

	public string GetString(string iKey, string iDefault)
	{
		string value;
		return data_.TryGetValue(iKey, out value) ? value : iDefault;
	}

	public void SetString(string iKey, string iValue)
	{
		data_[iKey] = iValue;
	}

	public bool GetBool(ClientDataTypes iType, bool iDefault)
	{
		bool value;
		// A missing key gives null, which TryParse rejects, so iDefault comes back; SetBool's
		// "true" and "false" parse back as written.
		return bool.TryParse(GetString(iType.ToString(), null), out value) ? value : iDefault;
	}

	public void SetBool(ClientDataTypes iType, bool iValue)
	{
		SetString(iType.ToString(), iValue ? "true" : "false");
	}

	public int GetInt(ClientDataTypes iType, int iDefault)
	{
		int value;
		// A stored value that isn't a number, such as "abc", or is beyond the int range also falls
		// back to iDefault.
		return int.TryParse(GetString(iType.ToString(), null), out value) ? value : iDefault;
	}

	public void SetInt(ClientDataTypes iType, int iValue)
	{
		SetString(iType.ToString(), iValue.ToString());
	}

	public long GetLong(ClientDataTypes iType, long iDefault)
	{
		long value;
		return long.TryParse(GetString(iType.ToString(), null), out value) ? value : iDefault;
	}

	public void SetLong(ClientDataTypes iType, long iValue)
	{
		SetString(iType.ToString(), iValue.ToString());
	}
}
