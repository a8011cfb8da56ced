/// <summary>
/// Adds a nationality short name, foot icons and a level viewer to the base profile info. The base
/// SetPlayerParams stores m_player and runs the overridden SetNationality, then the foot icons are
/// set, then the stored player passes to eLv with the display type.
/// </summary>
public class ProfileHeader : ProfileInfo
{
	public UnityEngine.UI.Text eNationaliShortNameText;
	public UnityEngine.GameObject[] eFoot;
	public LvViewer eLv;

	public ProfileHeader()
	{
	}

	public virtual void SetPlayerParams(Player _player, ProfileWindow.DispType _type)
	{
		SetPlayerParams(_player);
		SetFootIcon();
		eLv.SetPlayerParams(m_player, _type);
	}

	protected override void SetNationality()
	{
		base.SetNationality();
		int nationalityId = m_player.mNationalityID;
		if (eNationaliShortNameText == null)
		{
			return;
		}
		NationalityData data = NationalityDataManager.Get(nationalityId);
		if (data != null)
		{
			eNationaliShortNameText.text = data.short_name;
		}
	}

	protected virtual void SetFootIcon()
	{
		if (eFoot == null || eFoot.Length != 3)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			// mFoot selects one of the three icons; a value outside 0–2 hides them all.
			eFoot[i].SetActive(i == m_player.mFoot);
		}
	}
}
