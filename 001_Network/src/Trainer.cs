using UnityEngine;

/// <summary>
/// スカウト演出のメンタルトレーナー
/// Shows the model of a mental trainer item (its mental_trainer_model_name) from the item's asset bundle, animated with the scout
/// animator named eAnimationName, as Scout.MobPlayer does for the mob players.
/// </summary>
[RequireComponent (typeof(Animator))]
public class Trainer : Scout.ScoutBase
{
	public string eAnimationName;
	public Animator eAnimator;

	private GameObject m_model;

	public override void SetActive(bool active)
	{
		base.SetActive(active);

		// 消去
		if (!active)
		{
			Clear();
		}
	}

	public void Clear()
	{
		if (m_model != null)
		{
			GameObject.Destroy(m_model);
			m_model = null;
		}
	}

	/// <summary>
	/// 初期化
	/// An unknown item, or a bundle or model that is missing, leaves no model.
	/// </summary>
	public void Init(int item_id)
	{
		Clear();

		ItemData item = ItemDataManager.Get(item_id);
		if (item == null || string.IsNullOrEmpty(item.mental_trainer_model_name))
		{
			return;
		}
		string file_name = string.Format(ItemData.ITEM_MENTAL_BUNDLE_NAME, item.mental_trainer_assetbundle_no);
		if (AssetBundleLoader.mInstance.IsExistFile(file_name))
		{
			AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(file_name);
			if (assetBundle != null)
			{
				Object modelObject = assetBundle.LoadAsset(item.mental_trainer_model_name, typeof(Object));
				if (modelObject != null)
				{
					m_model = Instantiate(modelObject) as GameObject;
				}
			}
		}
		if (m_model != null)
		{
			m_model.transform.SetParent(transform, false);
		}
		setAnimator();
	}

	public GameObject GetModel()
	{
		return m_model;
	}

	/// <summary>
	/// The given model is cloned as it is; only the animator is reloaded.
	/// </summary>
	public void CopyModel(GameObject model)
	{
		Clear();
		if (model == null)
		{
			return;
		}
		m_model = Instantiate(model);
		m_model.transform.SetParent(transform, false);
		setAnimator();
	}

	private void setAnimator()
	{
		string asset_name = AssetBundleData.GetScoutAssetFileName(AssetBundleData.SCOUT.ANIMATOR);
		if (string.IsNullOrEmpty(asset_name) || string.IsNullOrEmpty(this.eAnimationName))
		{
			return;
		}
		if (AssetBundleLoader.mInstance.IsExistFile(asset_name))
		{
			AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);
			if (ab != null)
			{
				RuntimeAnimatorController anim_ctrl = ab.LoadAsset(this.eAnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				if (anim_ctrl != null && this.eAnimator != null)
				{
					this.eAnimator.runtimeAnimatorController = anim_ctrl;
					this.eAnimator.Rebind();
				}
			}
		}
	}
}
