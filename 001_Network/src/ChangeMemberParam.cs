/*
 * Fills a player detail panel. SetPlayerParams stores the player and an optional comparison
 * player, switches the labels and backgrounds between the field-player and keeper layouts, then
 * writes the name, rarity, icons and per-stat labels. Label slots are numbered by m_id: stat
 * labels take the first slots and skill labels continue after them. Awake must run first so that
 * the StatusSet lists are available.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(StatusSet))]
public class ChangeMemberParam : MonoBehaviour
{
	/// <summary>
	///  データの型を受け取るコンポーネント
	/// </summary>
	private StatusSet m_statusSet = null;

	public LabelSet eLabel = null;

	public ParameterLabel eParamLabel = null;
	
	/// <summary>
	/// Index 0 is shown for field players and index 1 for keepers.
	/// </summary>
	public GameObject[] eBG = new GameObject[2];

	/// <summary>
	/// ラベルが初期化されているか
	/// </summary>
	public bool StartEnd
	{
			get
			{
				return (eParamLabel != null && eParamLabel.StartEnd);
			}
	}
	
	protected Player m_player;
	public Player mPlayer
	{
		get
		{
			return m_player;
		}
	}
	protected Player m_compare_player;
	public Text mName = null;
	public Text mRare = null;
	public RawImage ePosition = null;
	public RawImage eSpeciality = null;
	private int m_id=0;
	// Use this for initialization
	public virtual void Awake()
	{
		m_statusSet = gameObject.GetComponent<StatusSet>();
	}

	void  OnDestroy()
	{
		if (ePosition != null && ePosition.texture != null)
		{
			// Releases the position icon texture along with the panel.
			Resources.UnloadAsset(ePosition.texture);
		}
	}

	public virtual void SetPlayerParams(Player _player, Player _compare_player = null)
	{
		m_player = _player;
		m_compare_player = _compare_player;

		PlayerParameter.GetPlayerParameters(m_player, false);

		FieldPlayer field = m_player.GetComponent<FieldPlayer>();
		// Resets the numbering so that each call fills slots starting at 0.
		m_id = 0;
		//フィールドPLAYERの場合
		if (field)
		{
			if( eLabel ){
				eLabel.SetView( false );
			}
			if (eBG[0] != null)
			{
				eBG[0].SetActive(true);
			}
			if (eBG[1] != null)
			{
				eBG[1].SetActive(false);
			}
			eParamLabel.eParam.SetView(false);
			this.setupFieldPlayer(field);
		}
		else /// キーパーの場合
		{
			if( eLabel ){
				eLabel.SetView( true );
			}
			if (eBG[0] != null)
			{
				eBG[0].SetActive(false);
			}
			if (eBG[1] != null)
			{
				eBG[1].SetActive(true);
			}
			eParamLabel.eParam.SetView(true);
			setupGoalKeeper();
		}
		Player obj = m_player.GetComponent<Player>();
		if (obj)
		{
			string txt = TextDataManager.Change("MSG_COMMON_T_PLAYERNAME");

			mName.text = string.Format(txt,obj.mName, obj.mPlayingYear);

			txt = TextDataManager.Change("MSG_FORMATION_T_PARAM_33");
			mRare.text = string.Format(txt, obj.mRarityCount.ToString());
			
			if (eSpeciality != null)
			{
				bool res = GameCommonManager.SetRarityShortImage(eSpeciality.gameObject, obj.mRarityType);
				eSpeciality.gameObject.SetActive(res);
			}
			
			if (ePosition != null)
			{
				int pos_category = obj.mPositionCategory;
				// Categories outside 1 to 4 return here, which also skips the skill labels below.
				if (pos_category <= 0 || pos_category >= 5)
				{
					return;
				}
				else
				{
					GameCommonManager.SetPositionImage(ePosition.gameObject, (Player.category)pos_category );
				}
			}
			
			// Skill labels take the slots after the stat labels. For example, three field stats
			// fill slots 0 to 2, so skills start at 3.
			foreach (PlayerInformationText.StatusLabel view in m_statusSet.mSkillList)
			{
				// No comparison player is passed for skill labels.
				eParamLabel.SetUp(m_id, obj, view, null);
				m_id++;
			}
		}
	}

	protected void setupFieldPlayer(FieldPlayer _player)
	{
		foreach (PlayerParameterDefine.View view in m_statusSet.mFiledList)
		{
			// Each configured view is mapped to its label type, and the comparison player is
			// passed along.
			eParamLabel.SetUp(m_id, _player, PlayerParameterDefine.GetLabelType(view), m_compare_player);
			m_id++;
		}
	}

	protected void setupGoalKeeper()
	{
		GoalKeeper player = m_player.GetComponent<GoalKeeper>();
		// Without a GoalKeeper component, no keeper stats are filled and m_id stays 0.
		if (player)
		{
			foreach (PlayerParameterDefine.View view in m_statusSet.mKeeperList)
			{
				eParamLabel.SetUp(m_id, player, PlayerParameterDefine.GetLabelType(view), m_compare_player);
				m_id++;
			}
		}
	}
}
