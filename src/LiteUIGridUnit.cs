/*
 * Tags a grid view with the adapter index it currently shows.
 */
using UnityEngine;

public class LiteUIGridUnit : MonoBehaviour
{
	public int unitId;
}
