/*
 * Holds the score board's child objects. Only SetDeckCost does anything, showing or hiding the
 * deck cost board.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
	//Members
	public GameObject mScoreBoardBack;
	public GameObject mBriefingBoard;
	public GameObject mDeckCostBoard;
	public GameObject mHelpButton;

	void Awake()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void SetDeckCost(bool enable)
	{
		mDeckCostBoard.SetActive( enable );
	}
}
