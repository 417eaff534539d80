/*
 * Lays out a seven-row rarity table and fills each row's probability range and total from the
 * gacha content response. It then places a bottom marker below the last row.
 */
using UnityEngine;

public class RamenGachaContentRarityList : MonoBehaviour
{
	public GameObject[] itemShutugenLabelObjects;
	public GameObject[] rareShutugenLabelObjects;
	public GameObject[] starObjects;
	public GameObject[] lineObjects;
	public GameObject bottomtarget;
	public float vSpacing = 55.0f;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void disp()
	{
		// Row i is shifted vSpacing*i below row 0 and shows rare rank 7-i; with spacing 55, row 3
		// sits 165 below and shows rank 4. Each array needs at least seven entries.
		for(int i = 0; i < 7; i++)
		{
			itemShutugenLabelObjects[i].transform.localPosition = itemShutugenLabelObjects[0].transform.localPosition + new Vector3(0.0f,-vSpacing * i,0.0f) ;
			rareShutugenLabelObjects[i].transform.localPosition = rareShutugenLabelObjects[0].transform.localPosition + new Vector3(0.0f,-vSpacing * i,0.0f) ;
			starObjects[i].transform.localPosition = starObjects[0].transform.localPosition + new Vector3(0.0f,-vSpacing * i,0.0f) ;
			lineObjects[i].transform.localPosition = lineObjects[0].transform.localPosition + new Vector3(0.0f,-vSpacing * i,0.0f) ;
			
			itemShutugenLabelObjects[i].GetComponent<UILabel>().text = "----";
			rareShutugenLabelObjects[i].GetComponent<UILabel>().text = "--";
			// Rows with no matching rank keep the dash placeholders; if several entries share a
			// rank, the last one wins.
			for(int j = 0; j < APIGacha2GetGachaContent.RarityProbabilityNum ; j++)
			{
				APIGacha2GetGachaContent.GachaRarityProbability item = APIGacha2GetGachaContent.RarityProbabilities[j];
				if(item.RareRank == 7 - i)
				{
					itemShutugenLabelObjects[i].GetComponent<UILabel>().text = item.ProbabilityMin+"% ～ "+item.ProbabilityMax+"%";
					rareShutugenLabelObjects[i].GetComponent<UILabel>().text = item.ProbabilityTotal+"%";
				}
			}
		}
		bottomtarget.transform.localPosition = lineObjects[6].transform.localPosition + new Vector3(0.0f,-160.0f,0.0f) ;
	}
	
}
