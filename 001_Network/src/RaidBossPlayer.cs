/*
 * Sets up the avatar that stands for a raid boss. Init looks up the boss footballer and chooses
 * the keeper or field uniform by its position. It passes these to the AdvertisePlayerSetting on
 * the same object, resets the avatar node's scale, and moves this object and all its descendants
 * onto the "Field Player" layer. Exit releases the avatar through that same component and stops
 * any iTween on this object.
 */
using UnityEngine;

/// <summary>
/// RaidBossのキャラ
/// </summary>
public class RaidBossPlayer : MonoBehaviour
{
	/// <summary>
	/// キャラセット
	/// </summary>
	/// <param name="raids_data">レイドデータ</param>
	public void Init(CareerRaidsData raids_data)
	{
		// A null argument leaves the object unchanged.
		if (raids_data == null) return;

		AdvertisePlayerSetting player = this.gameObject.GetComponent<AdvertisePlayerSetting>();
		CommonFootballerData data = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(raids_data.pc_footballer_id);
		bool is_keeper = false;

		if (data.position_id == Player.category.GK)
		{
			is_keeper = true;
		}

		UniformAvatarInfomation information = new UniformAvatarInfomation();
		// The field uniform is copied first; for a keeper the keeper uniform is then copied over
		// it.
		information.CopyFrom(raids_data.field_uniform);

		if (is_keeper == true)
		{
			information.CopyFrom(raids_data.keeper_uniform);
		}

		// The last argument is true only for field players.
		player.SetPlayer(raids_data.pc_footballer_id, information, !is_keeper);

		if (player.m_Player != null)
		{
			Transform trans_anim = player.m_Player.transform.FindChild(PlayerAvatar.AvatarController.NAME_AVATAR).transform;
			if (trans_anim != null)
			{
				// Resets the avatar node to unit scale.
				trans_anim.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
		}

		//文字をフィールドプレイヤーにしてライトを当てられるようにする
		setLayerNameChildren(this.gameObject, "Field Player");
	}

	/// <summary>
	/// 子にあるオブジェクトのレイヤー名を変更する
	/// </summary>
	/// <param name="g"></param>
	private static void setLayerNameChildren(GameObject g, string layer_name)
	{
		// Recurses depth-first, so this object and every descendant end up on the named layer.
		g.layer = LayerMask.NameToLayer(layer_name);

		foreach (Transform n in g.transform)
		{
			setLayerNameChildren(n.gameObject, layer_name);
		}
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Exit()
	{
		//描画を解除する
		AdvertisePlayerSetting player = this.gameObject.GetComponent<AdvertisePlayerSetting>();
		player.ReleasePlayer();

		iTween itw = this.gameObject.GetComponent<iTween>();
		// Stops tweens only when an iTween component is present.
		if(itw)
		{
			iTween.Stop(this.gameObject);
		}
	}
}
