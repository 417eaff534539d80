/*
 * Instantiates prefabs by Resources path, caching each loaded asset in a lazily created static
 * dictionary; a failed load is not cached, so it is retried and Create returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Instantiater
{
	private static Dictionary<string,UnityEngine.Object> pool;

	public static GameObject Create( string iName ) {
		if ( pool == null ) {
			pool = new Dictionary<string, UnityEngine.Object>();
		}
		
		UnityEngine.Object pre = null;
		if ( !pool.TryGetValue( iName, out pre ) ) {
			pre = Resources.Load( iName );
			if ( pre != null ) {
				pool.Add( iName, pre );
			}
		}

		if ( pre == null ) {
			return null;
		}
		return GameObject.Instantiate( pre ) as GameObject;
	}
}
