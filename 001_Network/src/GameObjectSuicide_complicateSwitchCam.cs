/*
 * Destroys this object at start using the same half, reverse-flag and team test as
 * GameObjectSuicide_2ndAndNonRev, but with the flag's sense inverted. Without isRevrese,
 * opposing-team scenes keep the object only when is2ndHalf differs from reverseFlag.
 */
using UnityEngine;

public class GameObjectSuicide_complicateSwitchCam : MonoBehaviour
{
	public bool isRevrese;

	void Start()
	{
		CutScene cutScene = FindObjectOfType(typeof(CutScene)) as CutScene;

		if (!isRevrese)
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
				// The negation applies to is2ndHalf before the comparison, so this destroys the
				// object when is2ndHalf differs from reverseFlag.
				if (!cutScene.is2ndHalf == cutScene.theResult.reverseFlag)
				{
					Destroy(gameObject);
				}
			}
		}
		else if (cutScene.team == cutScene.opposingTeam)
		{
			if (!cutScene.is2ndHalf == cutScene.theResult.reverseFlag)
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
