/*
 * Destroys this object at start when the result's LevelOfSuccess equals successToDie. With
 * ReverseTheFlag set the test flips, so only a matching level survives.
 */
using UnityEngine;

public class GameObjectSuicide_bySuccess : MonoBehaviour
{
	public FinishPattern.Result successToDie;	// successの値（この値が一致していたら死ぬ）
	public bool ReverseTheFlag;					// 説明が難しい・・・

	void Start()
	{
		CutScene cutScene = FindObjectOfType(typeof(CutScene)) as CutScene;
		
		if(!ReverseTheFlag)
		{
			if(successToDie == cutScene.theResult.LevelOfSuccess)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if(successToDie != cutScene.theResult.LevelOfSuccess)
			{
				Destroy(gameObject);
			}
		}	
	}
}
