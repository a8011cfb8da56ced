/*
 * Finds an SNSPostTriggerAnchor under a root object and returns the post trigger beneath it. A
 * trigger is created from the assigned prefab, or from the Resources path, only when the anchor
 * has no children.
 */
using UnityEngine;

/// <summary>
/// 投稿トリガー管理アンカー.
/// </summary>
public class SNSPostTriggerAnchor : MonoBehaviour
{
	public GameObject eSNSPostTriggerPrefab;

	/// <summary>
	/// 投稿トリガーインスタンスを生成して返す. 指定箇所にアタッチする.
	/// </summary>
	/// <returns></returns>
	public static SNSPostTrigger AttachPostTrigger(GameObject root_obj)
	{
		SNSPostTrigger result = null;
		
		// Inactive objects are searched too. With no anchor found, null is returned.
		SNSPostTriggerAnchor post_trigger = root_obj.GetComponentInChildren<SNSPostTriggerAnchor>(true);
		if (post_trigger != null)
		{
			result = post_trigger.createPostTrigger();
		}
		
		return (result);
	}
	
	private SNSPostTrigger createPostTrigger()
	{
		// Any existing child, even one without a trigger, skips creation, so repeated calls reuse
		// the first instance.
		if (this.transform.childCount == 0)
		{
			GameObject prefab = null;
			
			if (eSNSPostTriggerPrefab != null)
			{
				prefab = eSNSPostTriggerPrefab;
			}
			else
			{
				prefab = Resources.Load(SNSPostTrigger.SNS_POST_TRIGGER_RESOURCES_PATH) as GameObject;
			}
			
			GameObject instance = Instantiate(prefab);
			Util.GameObjectUtil.AttachChild(gameObject, instance);
		}

		return GetComponentInChildren<SNSPostTrigger>(true);
	}
}
