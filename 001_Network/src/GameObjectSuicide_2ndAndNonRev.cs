/*
 * Destroys this object at start unless the half, the result's reverse flag and the team match keep
 * it. Without isReverse, opposing-team scenes keep it when is2ndHalf equals reverseFlag, and other
 * scenes keep it when they differ. isReverse inverts both cases.
 */
using UnityEngine;

public class GameObjectSuicide_2ndAndNonRev : MonoBehaviour
{
	public bool isReverse;

	void Start()
	{
		CutScene cutScene = FindObjectOfType(typeof(CutScene)) as CutScene;

		if (isReverse)
		{
			if (cutScene.team == cutScene.opposingTeam)
			{
				if (cutScene.is2ndHalf == cutScene.theResult.reverseFlag)
				{
					Destroy(gameObject);
				}
			}
			else
			{
				if (cutScene.is2ndHalf != cutScene.theResult.reverseFlag)
				{
					Destroy(gameObject);
				}
			}
		}
		else if (cutScene.team == cutScene.opposingTeam)
		{
			if (cutScene.is2ndHalf != cutScene.theResult.reverseFlag)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if (cutScene.is2ndHalf == cutScene.theResult.reverseFlag)
			{
				Destroy(gameObject);
			}
		}
	}
}
