/*
 * Fills one reward cell: by target_type, SetData shows an item icon, a formation icon or, for any
 * other type, a rendered player portrait, and writes the count text. For a player it builds a
 * temporary avatar and asks RenderPlayer to draw it to a texture. setFaceImage shows that texture
 * and then destroys the avatar. Each branch runs as a coroutine that ends after one yield.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// CeItem
/// X[AinACeCXgp
/// </summary>
public class LeagueItemFrame : MonoBehaviour
{
	//LeagueResultScene нLeagueDropItem.cs̃f[^ݒ肵Ăݍŗpӏ
	// ݍgĂRenderPlayer̃vpeB
	private static RenderPlayer.CameraType CAMERA_TYPE;
	private static string MOTION_NAME;
	private static float MOTION_NORMALIZED_TIME;
	private static int DEFAULT_UNIFORM_NUMBER;
	/// <summary>
	/// Local position the temporary avatar is moved to in createAvatarImage before the render
	/// request.
	/// </summary>
	private static readonly Vector3 AVATAR_SETTING_POS = new Vector3(0.0f, -1000.0f, 0.0f);

	public RawImage eItemImage;		// CeItemT摜\pChRawImage
	public Text		eItemNumText;	// CeItemT摜\pChRawImage

	/// <summary>
	/// Temporary avatar for the current portrait request; setFaceImage destroys it and sets this
	/// back to null.
	/// </summary>
	private PlayerAvatar.AvatarController m_avatar;		// AGAl̃NX

	/// <summary>
	/// Cef[^̃Zbg
	/// </summary>
	/// <param name="target_type">^ĈقɐHĊm.</param>
	/// <param name="target_id">id</param>
	/// <param name="cnt">Cnt.</param>
	public void SetData(int target_type, int target_id, int cnt)
	{
		if (target_type == (int)ResultCareerAward.AwardType.item)
		{
			StartCoroutine(setItem(target_id, cnt));
		}
		else if (target_type == (int)ResultCareerAward.AwardType.Formation)
		{
			StartCoroutine(setFormations(target_id, cnt));
		}
		else	// TYPE_PERSON
		{
			StartCoroutine(createAvatarImage(target_id, cnt));
		}
	}

	/// <summary>
	/// Aeϐݒ
	/// GameScene̔\avbvl^[ƂĂ܂V[֍s͂͏ĂׂȂIIIC44:01:16:02!!!
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="target_id">Target identifier.</param>
	IEnumerator setItem(int target_id, int cnt)
	{
		bool res = GameCommonManager.SetItemImage(eItemImage.gameObject, target_id);
		// The image is shown only when SetItemImage reports success.
		eItemImage.enabled = res;
		GameCommonManager.SetItemNumText(eItemNumText.gameObject, cnt);
		yield return true;
	}

	IEnumerator setFormations(int target_id, int cnt)
	{
		FormationData data = DataBase.ManagerBase<FormationDataManager, FormationData>.Get(target_id);
		// The image changes only when both the formation and its icon are found; otherwise it
		// keeps whatever it had before.
		if(data != null)
		{
			Texture tex = data.LoadIcon();
			if(tex != null)
			{
				eItemImage.texture = tex;
				eItemImage.enabled = true;
			}
		}
		GameCommonManager.SetItemNumText (eItemNumText.gameObject, cnt);
		yield return true;
	}


	/// <summary>
	/// l̈߂̏CodޗǂȂI
	/// </summary>
	/// <returns>The avatar image.</returns>
	/// <param name="player_id">Player identifier.</param>
	IEnumerator createAvatarImage(int player_id, int cnt)
	{

		CommonFootballerData data = PcFootballerDataManager.Get(player_id);
		if (data == null)
		{
			// An unknown player id falls back to the player data with id 1.
			data = PcFootballerDataManager.Get(1);		//k̃f[^݂̂f[^Ȃꍇ 1 ɂȂ
		}

		PlayerAvatar.AvatarInfomation ava = new PlayerAvatar.AvatarInfomation();
		ava.SetInfomation(data.GetPersonAvatarInfomation());

		UniformAvatarInfomation uni = new UniformAvatarInfomation();
		ava.SetInfomation(uni, data.position_id);

		//L[ppXԍ̕ύX
		switch (data.position_id) {
		case Player.category.FW:
		case Player.category.MF: 
		case Player.category.DF:
			// Every listed position category gets uniform number 1.
			ava.uniformNumber = 1;
			break;
		case Player.category.GK:
			ava.uniformNumber = 1;
			break;
		}

		//AGACXX
		m_avatar = PlayerAvatar.AvatarController.Create(ava, true, false);
		//e̐ݒ
		m_avatar.transform.SetParent(transform, false);
		m_avatar.PlayAnimation(PlayerAvatar.AnimationId.F_Halfspeed, PlayMode.StopSameLayer);  //CanvasɊ̔s΂Ȃ

		m_avatar.name = data.name;		//vȂvpΕHڂlibOpɓovI
		m_avatar.SetVisible(false);		//clr0ɂ

		Transform tm = m_avatar.GetComponent<Transform>();
		tm.localPosition = AVATAR_SETTING_POS;
		RenderPlayer.RenderSetting renderSetting = new RenderPlayer.RenderSetting();

		renderSetting.mMotion = "StatusStandA";
		renderSetting.mMotionNormalizedTime = 0.5f;
		renderSetting.mCameraType = RenderPlayer.CameraType.ICON;
		renderSetting.mSize = RenderPlayer.ResolutionSize.SIZE_128;
		// setFaceImage receives the rendered texture later, so the count text below is set before
		// the portrait appears.
		RenderPlayer.mInstance.RenderRequest(m_avatar, renderSetting, setFaceImage);

		GameCommonManager.SetItemNumText (eItemNumText.gameObject, cnt);

		yield return true;
	}

	/// <summary>
	/// RenderPlayerCLXŗpTexture2D\
	/// </summary>
	/// <param name="texture">Texture.</param>
	private void setFaceImage(Texture2D texture)
	{
		eItemImage.texture = texture;
		eItemImage.enabled = true;

		if (m_avatar != null)
		{
			// The avatar is cleaned and destroyed once its texture has been received, so each
			// portrait request leaves no avatar behind.
			m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
			Destroy(m_avatar.gameObject);
			m_avatar = null;
		}
	}

}
