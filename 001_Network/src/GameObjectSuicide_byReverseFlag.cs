/*
 * Destroys this object at start unless the cut scene result's reverseFlag equals
 * ReverseFlagBeToLive.
 */
using UnityEngine;

public class GameObjectSuicide_byReverseFlag : MonoBehaviour
{
	public bool ReverseFlagBeToLive;		// reverseFlagの値（この値が一致していたら存続する）

	void Start()
	{
		CutScene cutScene = FindObjectOfType(typeof(CutScene)) as CutScene;
		
		if(ReverseFlagBeToLive == cutScene.theResult.reverseFlag)
		{ 
			return;
		}
		Destroy(gameObject);
	}
}
