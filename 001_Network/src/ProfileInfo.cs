/// <summary>
/// Base view that fills a player's name, rarity, position and nationality elements. SetPlayerParams
/// stores m_player first, because every setter reads it, and then runs the setters in a fixed
/// order. Each setter is virtual so that subclasses can extend it, and each one skips its element
/// when that field is null. OnDestroy drops the element references.
/// </summary>
public class ProfileInfo : UnityEngine.MonoBehaviour
{
	protected Player m_player;
	public UnityEngine.UI.RawImage ePosition;
	public UnityEngine.UI.RawImage eSpeciality;
	public UnityEngine.UI.Text eNameText;
	public UnityEngine.UI.RawImage eRareIcon;
	public UnityEngine.UI.RawImage eNationalityFlag;

	public ProfileInfo()
	{
	}

	protected virtual void OnDestroy()
	{
		ePosition = null;
		eSpeciality = null;
		eNameText = null;
		eRareIcon = null;
		eNationalityFlag = null;
	}

	public virtual void SetPlayerParams(Player _player)
	{
		m_player = _player;
		SetRare();
		SetPosition();
		SetName();
		SetRarityType();
		SetNationality();
	}

	protected virtual void SetRare()
	{
		if (eRareIcon != null)
		{
			GameCommonManager.SetRareStarImage(eRareIcon.gameObject, m_player.mRarityCount);
		}
	}

	protected virtual void SetPosition()
	{
		if (ePosition != null)
		{
			// The numeric category is cast to Player.category for the position image.
			GameCommonManager.SetPositionImage(ePosition.gameObject, (Player.category)m_player.mPositionCategory);
		}
	}

	protected virtual void SetName()
	{
		if (eNameText == null)
		{
			return;
		}
		string format = TextDataManager.Change("MSG_COMMON_T_PLAYERNAME");
		// The localized format receives the name and the playing year as its two arguments.
		eNameText.text = StringUtility.Format(format, new object[] { m_player.mName, m_player.mPlayingYear });
	}

	protected virtual void SetRarityType()
	{
		if (eSpeciality == null)
		{
			return;
		}
		bool visible = GameCommonManager.SetRarityShortImage(eSpeciality.gameObject, m_player.mRarityType);
		// The setter's bool result decides visibility, so the element is hidden when no image
		// applies.
		eSpeciality.gameObject.SetActive(visible);
	}

	protected virtual void SetNationality()
	{
		if (eNationalityFlag == null)
		{
			return;
		}
		int nationalityId = m_player.mNationalityID;
		GameCommonManager.SetNationalityImage(eNationalityFlag.gameObject, nationalityId);
	}
}
