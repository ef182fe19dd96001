/*
 * Plain data holder with a single settable store string.
 */
using UnityEngine;
public class GameConfigReq
{
	public GameConfigReq ()
	{
	}

	public string store{get;set;}
}
