/*
 * Wraps one generated player avatar model and gives animation, visibility and uniform access to
 * it. The model can be shared by several users, tracked as AccessFlag bits, and is destroyed only
 * after every user has released it. A set of static methods also loads legacy motion clips from a
 * local asset bundle and copies them into the Animation of each player on both teams in the
 * current TheGame. CopyAvatar clones a controller after forcing its model to build.
 */
using UnityEngine;
using System;

namespace PlayerAvatar
{
	/// <summary>
	/// << AvatarControllerクラス >>
	/// </summary>
	public class AvatarController : MonoBehaviour
	{
		/// <summary>
		/// The bits record which users have requested the model. Normal and RenderPlayer can be
		/// combined.
		/// </summary>
		[Flags]
		public enum AccessFlag
		{
			None	   = 0,
			Normal       = 1,
			RenderPlayer = 1 << 1,
		}

		public static readonly string NAME_AVATAR = "PlayerAvatar";

		public static readonly string LEGACY_ASSETBUNDLE = "motion_legacy";
		public static readonly string LEGACY_MODEL_MOTION = "ModelMotion";

		/// <summary>
		/// アバター情報
		/// </summary>
		protected AvatarInfomation m_infomation = new AvatarInfomation();
		public AvatarInfomation mInfomation { get { return m_infomation; } 
												 // The setter copies into the existing info object
												 // instead of replacing the reference.
												 set { m_infomation.CopyFrom(value); } }

		/// <summary>
		/// OR of every AccessFlag that has called Generate and not yet called CleanAvatar.
		/// </summary>
		private AvatarController.AccessFlag m_GenerateFlag = AccessFlag.None;
		/// <summary>
		/// The Animation component of the motion prefab instance made by LoadMotion2, released by
		/// DestroyMotion.
		/// </summary>
		private static Animation m_animetionData = null;
		public void Awake()
		{
		}

		// レガシーMotion取得(NextTeam,OpposingTeamにセットされていないと取得失敗の可能性あり)
		private static GameObject getMatchMotionData()
		{
			// アニメーションBundle取得
			AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(LEGACY_ASSETBUNDLE);
			if(bundle != null){
				// アニメーションBundle内の総合アニメーションプレファブを取得
				GameObject animationPref = bundle.LoadAsset<GameObject>( LEGACY_MODEL_MOTION);

				// Returns null when the bundle is not in local storage, and LoadMotion2 then
				// returns without changes.
				return animationPref;
			}

			return null;
			
		}
		// アニメーションデータの受け渡し
		public static void LoadMotion2()
		{
			// アニメーションプレファブを取る
			GameObject animationPref = getMatchMotionData();

			if(animationPref == null){
				return ;
			}

			// アニメーションプレファブからモーションを取る
			GameObject animationObject = UnityEngine.Object.Instantiate(animationPref);
			m_animetionData = animationObject.GetComponent<Animation>();
			
			// モーションデータのアクセス変え
			Animation from = m_animetionData;
			Animation to = null;
		
			Player p = null;
			// Finds the match object in the scene to reach both teams' players.
			TheGame tg = (TheGame)GameObject.FindObjectOfType(typeof(TheGame));
			int i = 0;

			// 選手側
			if( tg.playerTeam != null ){
				// フィールドプレイヤー
				for(i = 0; i < tg.playerTeam.mFieldPlayers.Length; i++ ){
					p = tg.playerTeam.mFieldPlayers[i].GetComponent<Player>();
					to = p.GetAnimation();
					setUpMotion(from,to);
				}

				// Substitute slots may be empty and are skipped. Field players and keepers are not
				// null-checked.
				for(i = 0; i < tg.playerTeam.mSubPlayers.Length; i++ ){
					if(tg.playerTeam.mSubPlayers[i] == null){
						continue;
					}
					
					p = tg.playerTeam.mSubPlayers[i].GetComponent<Player>();
					to = p.GetAnimation();
					setUpMotion(from,to);
				}


				// キーパー
				p = tg.playerTeam.mGoalKeeper.GetComponent<Player>();
				to = p.GetAnimation();
				setUpMotion(from,to);
			}

			// 相手側
			if( tg.opposingTeam != null ){
				for(i = 0; i < tg.opposingTeam.mFieldPlayers.Length; i++ ){
					p = tg.opposingTeam.mFieldPlayers[i].GetComponent<Player>();
					to = p.GetAnimation();
					setUpMotion(from,to);
				}
				// キーパー
				p = tg.opposingTeam.mGoalKeeper.GetComponent<Player>();
				to = p.GetAnimation();
				setUpMotion(from,to);
			}

			// モーションデータを取るために入れたオブジェクトを消す
			UnityEngine.Object.Destroy(animationObject);
		}

		// Animationの受け渡しの実作業
		private static void setUpMotion(Animation fromAnime,Animation distAnime)
		{
			if( fromAnime == null || distAnime == null )
			{
				return;
			}
			// Walks every AnimationId from F_Stand up to but not including Kind, copying only the
			// labels the source has, under the same label.
			for( AnimationId aId = AnimationId.F_Stand; aId < AnimationId.Kind ; aId++ ){
				
				string label = aId.GetLabel();
				AnimationState state = fromAnime[label];
				if(state == null){
					continue;
				}
				
				// PlayerのAnimationに登録(fromに登録しているAnimation名を使用する)
				distAnime.AddClip(fromAnime.GetClip(label), label);
			}

		}

		// Motionの破棄
		public static void DestroyMotion()
		{
			// モーションデータのmotion
			if(m_animetionData != null){
				UnityEngine.Object.Destroy(m_animetionData.gameObject);
				m_animetionData = null;
			}
			// Runs after the motion object is destroyed so its now unreferenced clips can be
			// unloaded.
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// AvatarControllerを生成し、このクラスのインスタンスを返します.
		/// </summary>
		/// <returns>
		/// 生成したAvatarController
		/// </returns>
		public static AvatarController Create(AvatarInfomation info, bool isGenerate, bool isAsync = false)
		{
			GameObject go = new GameObject();
			AvatarController c = go.AddComponent<AvatarController>();
			// The info is copied, so later changes to the caller's object do not affect this
			// controller.
			c.m_infomation.CopyFrom(info);
			if(isGenerate)
				c.Generate(isAsync,AccessFlag.Normal);

			return c;
		}

		public static AvatarController CreateDummy(UniformAvatarInfomation uniform = null, Color32[] uniformImage = null)
		{
			GameObject go = new GameObject();
			AvatarController c = go.AddComponent<AvatarController>();
			AvatarInfomation info = new AvatarInfomation();
			info.SetInfomationDummy();
			info.SetInfomation(uniform, uniformImage);
			c.m_infomation.CopyFrom(info);
			c.Generate(false, AccessFlag.Normal);

			return c;
		}

		public bool IsBuiltModel
		{
			get
			{
				return m_avatar != null && m_avatar.IsBuilt;
			}
		}

		// アバター作成
		AvatarObject m_avatar = null;
		public void CleanAvatar(AccessFlag access = AccessFlag.Normal)
		{
			// Example: after Generate(Normal) and Generate(RenderPlayer) the flag is 3.
			// CleanAvatar(Normal) leaves 2 and keeps the model, and CleanAvatar(RenderPlayer) then
			// leaves 0 and destroys it.
			m_GenerateFlag &= ~access;
			if (m_GenerateFlag == AccessFlag.None)
			{
				cleanAvatar();
			}
		}

		private void cleanAvatar()
		{
			if (m_avatar != null)
			{
				GameObject.Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
		}

		public bool IsClean(AccessFlag access = AccessFlag.Normal)
		{
			// For a caller whose bit is not set, the model counts as clean no matter who else
			// holds it.
			if ((m_GenerateFlag & access) != AccessFlag.None)
			{
				return m_avatar == null;
			}
			else
			{
				return true;
			}
		}

		public void Generate(bool isAsync = false, AccessFlag access = AccessFlag.Normal)
		{
			bool isInit = true;
			// Normal always rebuilds the model. RenderPlayer rebuilds only when no user holds it
			// yet, so otherwise it shares the existing one.
			switch (access)
			{
			case AccessFlag.Normal:
				break;
			case AccessFlag.RenderPlayer:
				if(m_GenerateFlag != AccessFlag.None)
				{
					isInit = false;
				}

				break;
			}

			if (isInit)
			{
				cleanAvatar();

				m_avatar = AvatarGenerator.Instance.Generate(m_infomation, isAsync);

				if (m_avatar != null)
				{
					m_avatar.name = NAME_AVATAR;
					m_avatar.transform.SetParent(transform, false);
					
					float scale;
					// mBodySize is read as ModelSize: Small scales by 0.95, Large by 1.05, and
					// Medium or any other value stays at 1.
					switch ((AvatarDefine.ModelSize)m_infomation.mBodySize)
					{
					case AvatarDefine.ModelSize.Small:
						scale = AvatarDefine.SMALL_PLAYER_SIZE;
						break;
					case AvatarDefine.ModelSize.Large:
						scale = AvatarDefine.LARGE_PLAYER_SIZE;
						break;
					default:
						scale = 1;
						break;
					}
					m_avatar.transform.localScale = new Vector3(scale, scale, scale);

					// The model takes this object's layer, and is made inactive if this object is
					// inactive.
					m_avatar.gameObject.SetLayer(gameObject.layer);
					if(gameObject.activeSelf != true)
					{
						m_avatar.gameObject.SetActive(gameObject.activeSelf);
					}
				}
			}

			// The bit is set even when the generator returned no model.
			m_GenerateFlag |= access;
		}

		/// <summary>
		/// 表示されているか.
		/// </summary>
		public bool IsVisible()
		{
			if (m_avatar != null)
			{
				return m_avatar.Visible;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 表示状態の設定
		/// </summary>
		/// <param name="visible">AvatarObject Visible</param>
		public void SetVisible(bool visible)
		{
			if(m_avatar != null)
			{
				m_avatar.Visible = visible;
			}
		}

		public Animation GetAnimation()
		{
			if (m_avatar == null)
			{
				return null;
			}
			return m_avatar.Animation;
		}

		public AnimationState GetAnimationState(AnimationId a)
		{
			Animation anim = GetAnimation();
			if (anim == null)
			{
				return null;
			}

			string label = a.GetLabel();

			return anim[label];
		}

		/// <summary>
		/// With no id, this reports whether any clip is playing. It returns false when there is no
		/// model.
		/// </summary>
		public bool IsPlayingAnimation(AnimationId? a = null)
		{
			Animation anim = GetAnimation();
			if (anim == null)
			{
				return false;
			}

			if (!a.HasValue)
			{
				return anim.isPlaying;
			}
			else
			{
				string label = a.Value.GetLabel();
				return anim.IsPlaying(label);
			}
		}

		public void PlayAnimation(AnimationId? a = null, PlayMode mode = PlayMode.StopSameLayer)
		{
			Animation anim = GetAnimation();
			if (anim == null)
			{
				return;
			}

			if (!a.HasValue)
			{
				anim.Play(mode);
			}
			else
			{
				string label = a.Value.GetLabel();
				anim.Play(label, mode);
			}
		}

		public void CrossFadeAnimation(AnimationId a, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Animation anim = GetAnimation();
			if (anim == null)
			{
				return;
			}

			string label = a.GetLabel();

			anim.CrossFade(label, fadeLength, mode);
		}

		public void StopAnimation(AnimationId? a = null)
		{
			Animation anim = GetAnimation();
			if (anim == null)
			{
				return;
			}
			if (!a.HasValue)
			{
				anim.Stop();
			}
			else
			{
				string label = a.Value.GetLabel();
				anim.Stop(label);
			}
		}

		/// <summary>
		/// ユニフォームの情報を更新する
		/// </summary>
		/// <param name="UniformInfo"></param>
		public void UpdateUniform(UniformAvatarInfomation uniformInfo, Color32[] uniformImage)
		{
			// アバター情報の更新
			m_infomation.SetInfomation(uniformInfo, uniformImage);
			// アバター情報が存在しない
			if (m_avatar == null)
			{
				return;
			}

			m_avatar.UpdateUniform();
		}

		public void UpdateUniformNumber(int number)
		{
			m_infomation.uniformNumber = number;

			// アバター情報が存在しない
			if (m_avatar == null)
			{
				return;
			}

			m_avatar.UpdateUniformNumber();
		}

		public void ForceBuiltModel()
		{
			if (m_avatar == null)
			{
				return;
			}
			else
			{
				m_avatar.BuildModel();
			}
		}

		public static GameObject CopyAvatar(GameObject srcobj)
		{
			GameObject go = null;
			if (srcobj != null)
			{
				AvatarController src = srcobj.GetComponent<AvatarController>();
				// The source model is built first so the cloned hierarchy contains a finished
				// model.
				if (src != null && !src.IsBuiltModel)
				{
					src.ForceBuiltModel();
				}

				go = UnityEngine.Object.Instantiate(srcobj);

				AvatarController dst = go.GetComponent<AvatarController>();
				if (src != null && dst != null)
				{
					// Instantiate does not carry over the private m_avatar link, so the clone
					// finds its AvatarObject child and copies model data from the source.
					AvatarObject ao = dst.GetComponentInChildren<AvatarObject>(true);
					if (ao != null)
					{
						dst.m_avatar = ao;
						dst.m_avatar.CopyAvatarData(src.m_avatar, dst.m_infomation);
					}
				}
			}
			return go;
		}
	}
}
