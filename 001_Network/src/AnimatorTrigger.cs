/*
 * Drives the target's Animator once the base trigger's wait ends. It assigns a controller, either
 * the serialized eAnimator or one named e_AnimatorName loaded from an asset bundle picked by the
 * current scene. It then sets a bool parameter, using the reverse name on reversed cut scenes, and
 * copies this object's iTweenEvent components onto the target to play there. Start stops the local
 * iTweenEvents and resolves the bundle name before any trigger can fire.
 */
using UnityEngine;
using System.Collections;

public class AnimatorTrigger : PlayerTriggerBase
{
	public		string		e_AnimatorName     = string.Empty	;
	private		string		m_AssetBundleStr   = string.Empty	;
	public		RuntimeAnimatorController eAnimator;
	public		bool		useReverseAnimation;	// 反転時に使用するか
	public		string		eParameterName		;
	public		string		eRevParameterName	;
	
	/// <summary>
	/// Bundle names by position: index i pairs with m_SceneName[i] in AssetBundleStrSet, so both
	/// must keep the same order and length. The five performance scenes share one bundle.
	/// </summary>
	static readonly string[] ASSET_BUNDLE_NAME = new string[]
	{
		"animator_r_shortcorner",
		"animator_l_indirectfreekick",
		"animator_ltol_onetwothree",
		"animator_ltoc_volley",
		"animator_ltoc_groundercross",
		"animator_ltor_farsidevolley",
		"animator_ltoc_decoy",
		"animator_goalperformance",
		"animator_goalperformance",
		"animator_goalperformance",
		"animator_goalperformance",
		"animator_goalperformance",
		"animator_result_draw",
		"animator_result_lose",
		"animator_result_win",
	};
	
	/// <summary>
	/// Sized from ASSET_BUNDLE_NAME so that every bundle name has a matching scene slot.
	/// AssetBundleStrSet fills the slots.
	/// </summary>
	SceneChanger.SceneName[] m_SceneName = new SceneChanger.SceneName[ASSET_BUNDLE_NAME.Length];

	public void AssetBundleStrSet()
	{
		m_SceneName[0] = SceneChanger.SceneName.R_SHORTCORNER;
		m_SceneName[1] = SceneChanger.SceneName.L_INDIRECT_FREEKICK;
		m_SceneName[2] = SceneChanger.SceneName.LTOL_ONETWOTHREE;
		m_SceneName[3] = SceneChanger.SceneName.LTOC_VOLLEY;
		m_SceneName[4] = SceneChanger.SceneName.LTOC_GROUNDER_CROSS;
		m_SceneName[5] = SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY;
		m_SceneName[6] = SceneChanger.SceneName.LTOC_DECOY;
		m_SceneName[7] = SceneChanger.SceneName.PERFORMANCE_COLLECTBALL;
		m_SceneName[8] = SceneChanger.SceneName.PERFORMANCE_HEAD_SLIDING;
		m_SceneName[9] = SceneChanger.SceneName.PERFORMANCE_KNEE_SLIDING;
		m_SceneName[10] = SceneChanger.SceneName.PERFORMANCE_OVERLAP;
		m_SceneName[11] = SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE;
		m_SceneName[12] = SceneChanger.SceneName.RESULT_DRAW;
		m_SceneName[13] = SceneChanger.SceneName.RESULT_LOSE;
		m_SceneName[14] = SceneChanger.SceneName.RESULT_WIN;

		// With no animator name the lookup is skipped and m_AssetBundleStr stays empty, which
		// turns off bundle loading in afterWaiting.
		if (e_AnimatorName.Length != 0)
		{
			SceneChanger.SceneName l_SceneName = SceneChanger.Instance.GetNowScene();
			for (int i = 0; i < m_SceneName.Length; i++)
			{
				// The first match wins, and a scene missing from the table leaves m_AssetBundleStr
				// empty. Example: RESULT_WIN matches index 14, giving animator_result_win.
				if (l_SceneName == m_SceneName[i])
				{
					m_AssetBundleStr = ASSET_BUNDLE_NAME[i];
					break;
				}
			}
		}
	}

	void Start()
	{
		base.Start();
		// 実況視点のままでAnimationを差し込んでいると、iTweenEventの実行に遅れがあるため
		// Animationのクロスフェード時にiTweenも実行されてしまう
		// 解決方法が見付からないため、コンポーネント単位でiTweenEventをすべて止める
		iTweenEvent[] iTweenEventList = gameObject.GetComponents<iTweenEvent>();
		for (int i = 0; i < iTweenEventList.Length; i++) iTweenEventList[i].Stop();
		// The bundle name is resolved here so that afterWaiting can load it without another scene
		// lookup.
		AssetBundleStrSet();
	}

	// とりあえず丸々コピー・・・
	public override IEnumerator OnTriggerEnter(Collider target)
	{
		// かなりだめな実装
		if (m_isEnter)yield break;
		m_isEnter = true;

		// The base coroutine is started but not awaited, so this coroutine returns right away.
		StartCoroutine(base.OnTriggerEnter(target));

		yield return true;
	}


	protected override void afterWaiting()
	{
		base.afterWaiting();

		// 反転時はパラメータを変更する
		string parameterName = eParameterName;
		if (cutScene.reverseFlag && useReverseAnimation)
		{
			parameterName = eRevParameterName;
		}

		Animator l_Animator = m_targetObj.gameObject.GetComponentInChildren<Animator>();

		// A serialized eAnimator takes precedence. The asset bundle path is tried only when
		// eAnimator is null and an animator name is set.
		if (eAnimator != null)
		{
			if (l_Animator != null)
			{
				l_Animator.runtimeAnimatorController = eAnimator;
				l_Animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
			}
		} else if (e_AnimatorName.Length != 0) {
			// Loading is skipped when the Animator already holds a controller with the requested
			// name, so repeat triggers do not reload the bundle.
			if (l_Animator.runtimeAnimatorController == null || l_Animator.runtimeAnimatorController.name != e_AnimatorName)
			{
				if (m_AssetBundleStr.Length != 0)
				{
					AssetBundle l_AssetBundle = null;
					l_AssetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(m_AssetBundleStr);

					if (l_AssetBundle != null)
					{
						// If the bundle has no asset of that name and type, the as cast gives null
						// and the Animator ends up with no controller.
						l_Animator.runtimeAnimatorController = l_AssetBundle.LoadAsset(
									e_AnimatorName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
						l_Animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
					}
				}
			}
		}

		// 差込指定パラメーターがあれば差し込む
		if (parameterName.Length != 0)
		{
			// SetBool runs whichever controller branch was taken, using the reverse parameter name
			// when it was chosen above.
			l_Animator.SetBool(parameterName, true);
		}

		// 反転を考慮してiTweenを差し込む
		iTweenEvent[] iTweenOrigin = gameObject.GetComponents<iTweenEvent>();
		foreach (iTweenEvent origin in iTweenOrigin)
		{
			// 反転時はtransformManageクラスでは回転方向の反転ができていないので、ここで適用する
			if (cutScene.reverseFlag && origin.type == iTweenEvent.TweenType.RotateAdd)
			{
				// On reversed cut scenes, RotateAdd amounts flip sign on x and y while z keeps its
				// sign; for example (10, 90, 0) becomes (-10, -90, 0).
				Vector3 amount = (Vector3)origin.Values["amount"];
				origin.Values["amount"] = new Vector3(-amount.x, -amount.y, amount.z);
			}
			iTweenEvent iTween = m_targetObj.gameObject.AddComponent<iTweenEvent>();
			// キー指定でなくAddComponentしてるので、値をそれぞれ入れてあげます。
			iTween.type = origin.type;
			iTween.Values = origin.Values;
			iTween.Play();
		}

		// テキストの差し込みが設定されている場合、表示コルチンを実行する
		StartCoroutine(ShowCommentary());
		StartCoroutine(ShowParameter(m_targetObj.gameObject));
	}
}
