/*
 * Shows a player's parameter labels. SetPlayerParams picks the keeper or field-player layout by
 * checking whether the player has a FieldPlayer component. It then fills one label slot for each
 * entry in the StatusSet's matching list, numbering the slots from zero.
 */
using UnityEngine;

[RequireComponent(typeof(StatusSet))]
public class StatusViewer : MonoBehaviour {
	protected Player m_player;
	protected StatusSet m_statusSet;


	public LabelSet eLabel;
	public ParameterLabel eParamLabel;
		
	private int m_id					= 0;

	void Awake()
	{
		m_statusSet = gameObject.GetComponent<StatusSet>();
	}

	public virtual void SetPlayerParams( Player _player )
	{
		// Reset so that each call numbers the slots from 0 again.
		m_id = 0;
		m_player = _player;
		FieldPlayer player = m_player.GetComponent<FieldPlayer>();
		// A player without FieldPlayer counts as a keeper. If it also lacks GoalKeeper,
		// setupGoalKeeper sets up no labels.
		bool isKeeper = ( player == null ) ? true : false;
		eLabel.SetView( isKeeper );						// フィールドのベース表示
		
		// ラベル表示
		eParamLabel.eParam.SetView( isKeeper );			// フィールドのベース表示

		if( isKeeper )	setupGoalKeeper();
		else			setupFieldPlayer(player);

	}

	protected void setupFieldPlayer( FieldPlayer _player )
	{
		foreach( var value in m_statusSet.mFiledList )
		{
			eParamLabel.SetUp( m_id, _player, PlayerParameterDefine.GetLabelType(value), null );
			++m_id;
		}
	}

	protected void setupGoalKeeper()
	{
		GoalKeeper player = m_player.GetComponent<GoalKeeper>();
		if( player )
		{
			foreach( var value in m_statusSet.mKeeperList )
			{
				eParamLabel.SetUp( m_id, player, PlayerParameterDefine.GetLabelType(value), null );
				++m_id;
			}
		}
	}
}
