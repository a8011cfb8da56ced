/*
 * Builds a scout-screen footballer from a footballer id. The main Init makes a level-1 PC
 * OwnedFootballerData and picks the user's keeper or field kit by position. It builds an
 * AvatarController child with uniform textures, then adds and fills a GoalKeeper or FieldPlayer
 * component on it. When the footballer data or user data is missing, a dummy avatar is made
 * instead. setPlayerCommon runs after every build or copy: it resets the avatar's local transform,
 * loads an animator controller from a local asset bundle and rebinds the Animator. m_avatar and
 * m_player are the shared state; Init, CopyAvatar and SetActive(false) each destroy the previous
 * avatar before going on.
 */
using System.IO;
using UnityEngine;
using DataType;
using DataTable;
using PlayerAvatar;


namespace Scout
{
	[RequireComponent(typeof(Animator))]
	public class Footballer : ScoutBase 
	{
		public string eAnimationName;
		public Animator eAnimator;
		public string eAssetName;

		// シューズ
		public enum SHOES_TEX
		{
			NORMAL = 0,
			RARE,				//希少
			SPECIAL,			//特別
			NUM
		}
		/// <summary>
		/// Indexed by SHOES_TEX: NORMAL gives 131, RARE gives 132 and SPECIAL gives 133. NUM only
		/// sizes the array.
		/// </summary>
		private static readonly int[] UNIFORM_SHOES_ITEM_ID = new int[(int)SHOES_TEX.NUM]
		{
			131, 132, 133
		};
		//仮で背番号を作る
		private static readonly int[] UNIFORM_NUMBER = new int[]{1,10, 10,10,10};

		// フットボーラーIndex
		private int m_footballer_id = 0;


		// サッカーのプレイヤー
		private AvatarController m_avatar = null;
		// プレイヤー
		private Player m_player = null;


		// 選手を設定する
		public void Init(int index = -1, bool rarity_shoes = false, int _number = 0, UniformItemSet uniform_set = null, SHOES_TEX shoes = 0, bool isAsync = false)
		{
			// Holds the uniform pixels of whichever avatar gets built, either the named one or the
			// dummy.
			Color32[] bodyTextures = null;


			// 指定された選手のID
			if (index != -1)
			{
				// With the default index of -1, the id from the previous Init is kept, so a call
				// with no index rebuilds the same footballer.
				m_footballer_id = index;
			}

			// 仮作成してるものは消去
			if (m_avatar != null)
			{
				// The old avatar is cleaned and destroyed first, so at most one avatar child hangs
				// under this object.
				m_avatar.CleanAvatar();
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
			// プレイヤーは消去する
			m_player = null;

			//----------------------------------------------					
			// フットボーラー
			var footballer = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, m_footballer_id);
			// The footballer is set up at LEVEL_1 before its commonData is read below.
			if (footballer != null)
			{
				footballer.SetupMyTeam(OwnedFootballerData.LEVEL_1);
			}

			// 選手のアバター取得

			// バトルの情報が取れないので、
			// ユーザーのユニフォーム情報を取得

			UserData user = GameStateManager.mUserData.mValue;
			// Starts empty and is filled from the user's kit below. When the data check fails, it
			// only receives uniform_set, if one was given, for the dummy.
			var uni = new UniformAvatarInfomation();

			// フィールドプレイヤーか
			bool is_field_player = true;

			// All three are needed to build a named avatar; otherwise the dummy path below is
			// taken.
			if (footballer != null && footballer.commonData != null && user != null)
			{
				UniformAvatarInfomation avatar = null;
				UniformItemSet set = null;

				// キーパーは要照会
				if (footballer.commonData.position_id == Player.category.GK)
				{
					// Keepers read the keeper kit and everyone else reads the field kit, for both
					// the avatar info and the item set.
					avatar = user.keeper_uniform;
					set = user.keeper_uniform_items;
				}
				else
				{
					avatar = user.field_uniform;
					set = user.field_uniform_items;
				}

				// コピー
				uni.CopyFrom(avatar);
				// A caller's item set replaces only the items; the rest of the avatar info still
				// comes from the user's kit copied above.
				if (uniform_set != null)
				{
					// 設定してあるのを使用
					uni.SetItem(uniform_set);
				}
				else
				{
					uni.SetItem(set);
				}

				// レア度が高い
				if (rarity_shoes)
				{
					// The enum value is used as an array index, so only NORMAL, RARE or SPECIAL
					// are valid here. For example, RARE puts shoe item 132 on the kit.
					int idx = (int)shoes;
					uni.shoes_id = UNIFORM_SHOES_ITEM_ID[idx];
				}

				//仮背番号----------------
				int num = UNIFORM_NUMBER[(int)footballer.commonData.position_id];
				// For example, _number 7 gives shirt number 7, while 0 or 12 keep the default from
				// the table.
				if(_number > 0 && _number <= 11)
				{
					//1 ~ 11の入力があれば背番号を指定している
					num = _number;
				}
				//------------------------

				// GK
				if (footballer.commonData.position_id == Player.category.GK)
				{
					// This flag decides the dummy's texture kind, the tag and which Player
					// component gets added below.
					is_field_player = false;

					// テクスチャ取得
					bodyTextures = TeamManager.FastCreateUserUniformTexture(uni.ToItemSet(), false);
					// The avatar is created with isGenerate false; setPlayerCommon later calls
					// Generate when the avatar reports IsClean.
					m_avatar = createAvatarCommon(num, footballer.commonData.GetPersonAvatarInfomation(), ref uni, ref bodyTextures, transform, false, isAsync);

					if (m_avatar != null)
					{
						m_avatar.name = footballer.commonData.name;
					}
				}
				else
				{
					is_field_player = true;

					// テクスチャ取得
					bodyTextures = TeamManager.FastCreateUserUniformTexture(uni.ToItemSet(), true);
					m_avatar = createAvatarCommon(num, footballer.commonData.GetPersonAvatarInfomation(), ref uni, ref bodyTextures, transform, false, isAsync);

					if (m_avatar != null)
					{
						m_avatar.name = footballer.commonData.name;
					}
				}
			}
			else
			{
				if (uniform_set != null)
				{
					// 設定してあるのを使用
					uni.SetItem(uniform_set);
				}
			}

			// ここで生成してなかったらダミーを生成する
			if (m_avatar == null)
			{
				// テクスチャ取得
				bodyTextures = TeamManager.FastCreateUserUniformTexture(uni.ToItemSet(), is_field_player);
				
				// Reached when the data check above failed, so no named avatar exists yet.
				m_avatar = AvatarController.CreateDummy(uni, bodyTextures);
				// worldPositionStays false keeps the dummy's local pose relative to this object.
				m_avatar.transform.SetParent(transform, false);
				m_avatar.name = "DummyPlayer";
			}

			// フィールドプレイヤーか
			if (!is_field_player)
			{
				// ゴールキーパーの設定
				m_avatar.gameObject.tag = "Goal Keeper";
				// An existing component is reused rather than adding a second one.
				GoalKeeper gk = m_avatar.gameObject.GetComponent<GoalKeeper>();
				if (gk == null)
				{
					gk = m_avatar.gameObject.AddComponent<GoalKeeper>();
				}
				// Copies the keeper stats, skills and rarity from the footballer data into the
				// component.
				setGoalKeeperParameter(ref gk, ref footballer);

				// m_player is what GetPlayer returns and what SetPlayerParameter reads later.
				m_player = gk;
			}
			else
			{
				// フィールドプレイヤーの設定
				m_avatar.gameObject.tag = "Field Player";
				FieldPlayer player = m_avatar.gameObject.GetComponent<FieldPlayer>();
				if (player == null)
				{
					player = m_avatar.gameObject.AddComponent<FieldPlayer>();
				}
				setFieldPlayerParameter(ref player, ref footballer);

				m_player = player;
			}


			//----------------------------------------------
			// 共通処理
			setPlayerCommon();


			//-------------------------------------------
			// 消去作業
			if (bodyTextures != null)
			{
				bodyTextures = null;
			}

			//バトル側のデータから作るかユーザーデータから作るかの処理を見えなくする
			if(user != null)
				user = null;

			uni = null;

			// The footballer's data references are dropped only after their values have been
			// assigned to the Player component above.
			if (footballer != null)
			{
				footballer.pcData = null;
				footballer.commonData = null;
				footballer.dynamicData = null;
				footballer.levelData = null;
				footballer = null;
			}
		}

		/// <summary>
		/// ウェアのプレビュー用に選手を設定する
		/// The footballer wears the given field kit, or the keeper kit when is_field_player is
		/// false; a missing kit leaves the user's own.
		/// </summary>
		public void Init(FieldUniformItems field_uniform, KeeperUniformItems keeper_uniform, int footballer_id, bool is_field_player)
		{
			// set stays null when the kit for the chosen role is missing. The main Init then uses
			// the user's own item set.
			UniformItemSet set = null;
			if (is_field_player && field_uniform != null)
			{
				set = new UniformItemSet() { shirt_item_id = field_uniform.shirt_item_id, pants_item_id = field_uniform.pants_item_id, socks_item_id = field_uniform.socks_item_id, shoes_item_id = field_uniform.shoes_item_id, gloves_item_id = field_uniform.gloves_item_id };
			}
			else if (!is_field_player && keeper_uniform != null)
			{
				set = new UniformItemSet() { shirt_item_id = keeper_uniform.shirt_item_id, pants_item_id = keeper_uniform.pants_item_id, socks_item_id = keeper_uniform.socks_item_id, shoes_item_id = keeper_uniform.shoes_item_id, gloves_item_id = keeper_uniform.gloves_item_id };
			}
			// No rare shoes and number 0, so the default number from the table is used.
			Init(footballer_id, false, 0, set);
		}

		/// <summary>
		/// ギルドのユニフォームで選手を設定する
		/// The footballer is built with the user's kit, then the guild kit is laid over it
		/// (GameStateManager.GenerateGuildUniform), the field kit or the keeper kit by
		/// is_field_player. A number outside 1 to 11 keeps the default.
		/// </summary>
		public void Init(FieldGuildUniformItems field_guild_uniform, KeeperGuildUniformItems keeper_guild_uniform, int footballer_id, bool is_field_player, int _number, bool isAsync)
		{
			// The footballer is first built with the user's kit. The guild kit is applied
			// afterwards only if an avatar exists and user data is present.
			Init(footballer_id, false, _number, null, SHOES_TEX.NORMAL, isAsync);

			UserData user = GameStateManager.mUserData.mValue;
			if (m_avatar == null || user == null)
			{
				return;
			}
			Color32[] bodyTextures;
			UniformAvatarInfomation uni;
			if (is_field_player)
			{
				// Produces body pixels from the user's field items and the guild field kit. The
				// field uniform info below goes with them.
				bodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(user.field_uniform_items, field_guild_uniform);
				uni = user.field_uniform;
			}
			else
			{
				bodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(user.keeper_uniform_items, keeper_guild_uniform);
				uni = user.keeper_uniform;
			}
			// Replaces the uniform on the avatar already built, instead of rebuilding it.
			m_avatar.UpdateUniform(uni, bodyTextures);
		}

		/// <summary>
		/// アクティブの有無　選手はバトルで取得した時点で消されるため同じIndexで選手を作る。
		/// </summary>
		public override void SetActive(bool active)
		{
			// When the footballer is deactivated, the player, the avatar and the animator
			// controller are released. A later Init rebuilds from the stored m_footballer_id.
			base.SetActive(active);

			if (!active)
			{
				if(m_player != null)
				{
					m_player = null;
				}
				if (m_avatar != null)
				{
					m_avatar.CleanAvatar();
					Destroy(m_avatar.gameObject);
					m_avatar = null;
				}
				if (this.eAnimator != null)
				{
					// Clearing the controller means setPlayerCommon loads it again on the next
					// build.
					this.eAnimator.runtimeAnimatorController = null;
				}
			}
		}


		/// <summary>
		/// プレイヤー取得
		/// </summary>
		public Player GetPlayer()
		{
			return m_player;
		}

		/// <summary>
		/// Wraps the number, person info, uniform and pixels into an AvatarInfomation and creates
		/// the avatar from it. The caller then names it and adds the Player component.
		/// </summary>
		AvatarController createAvatarCommon(int index, PersonAvatarInfomation person, ref UniformAvatarInfomation uData, ref Color32[] _bodyTextures, Transform parent, bool isGenerate = true, bool isAsync = false)
		{
			// アバター情報
			PlayerAvatarInfomation infoAvatar = null;

			// 作る
			infoAvatar = new PlayerAvatarInfomation();
			// 設定
			infoAvatar.number = index;
			infoAvatar.person = person;
			infoAvatar.uniform = uData;


			// 元になる情報
			AvatarInfomation info = null;

			// 作る
			info = new AvatarInfomation();
			// 設定
			info.SetInfomation(infoAvatar, _bodyTextures);


			// 作ったインスタンス
			AvatarController instance = null;

			// 作る
			instance = AvatarController.Create(info, isGenerate, isAsync);
			// Without worldPositionStays false the world pose is kept here; setPlayerCommon later
			// resets the local position, rotation and scale.
			instance.transform.SetParent(parent );

			infoAvatar = null;

			return instance;
		}
		
		/// <summary>
		/// フィールドプレイヤーのパラメータ設定
		/// </summary>
		void setFieldPlayerParameter(ref FieldPlayer player, ref OwnedFootballerData data)
		{
			if (player == null || data == null || data.commonData == null)
			{
				return;
			}

			player.mName					= data.commonData.name;
			player.mPlayingYear 			= data.commonData.playing_year;
			player.mPositionCategory 		= (int)data.commonData.position_id;

			player.mShotPower 				= data.dynamicData.kick_power;
			player.mShotAccuracy 			= data.dynamicData.kick_accuracy;
			player.mHeader 					= data.dynamicData.heading;
			player.mAgility                 = data.dynamicData.finish;
			player.mAssist 					= data.dynamicData.assist;
			player.mControl 				= data.dynamicData.control;
			player.mDefense 				= data.dynamicData.defense;
			player.mSpeed 					= data.dynamicData.speed;
			player.mToughness 				= data.dynamicData.toughness;
			player.mStamina 				= data.dynamicData.stamina;
			player.mVision 					= data.dynamicData.vision;
			player.mTackle 					= data.dynamicData.tackle;

			// Copies position bonuses 0 to 17, so mAptitude needs at least 18 entries.
			for (int idx = 0; idx < 18; idx++)
			{
				player.mAptitude[idx]	= data.commonData.GetPositionBonus(idx);
			}

			// スキルの挿入
			setSkill(player, data.commonData.skill_id1, data.commonData.skill_id2, data.commonData.skill_id3, data.commonData.setplay_skill_id);


			RarityData rarity = RarityDataManager.Get(data.commonData.rarity_id);
			if (rarity != null)
			{
				// mRarityCount receives the rarity row's id. It stays unchanged when no row exists
				// for rarity_id.
				player.mRarityCount			= rarity.id;
				rarity = null;
			}
			player.mRarityType				= data.commonData.other_pc_footballers_specialty_id;
			player.mNationalityID 			= data.commonData.nationality_id;
			player.mFootballerType			= OwnedFootballerType.Pc;
			player.mID 						= m_footballer_id;
			
			// The level is always set to 1, whatever data was passed in, including from
			// SetPlayerParameter.
			player.mCurrentLevel			= 1;
		}

		/// <summary>
		/// ゴールキーパーのパラメータ設定
		/// </summary>
		void setGoalKeeperParameter(ref GoalKeeper player, ref OwnedFootballerData data)
		{
			if (player == null || data == null)
			{
				return;
			}

			player.mName					= data.commonData.name;
			player.mPlayingYear 			= data.commonData.playing_year;
			player.mPositionCategory 		= (int)data.commonData.position_id;
			
			player.mJump 					= data.dynamicData.jump;
			player.mSaving 					= data.dynamicData.saving;
			player.mToughness 				= data.dynamicData.toughness;
			player.mPositioning 			= data.dynamicData.positioning;
			player.mReaction 				= data.dynamicData.reaction;
			player.mCoarching 				= data.dynamicData.coarching;

			// スキルの挿入
			setSkill(player, data.commonData.skill_id1, data.commonData.skill_id2, data.commonData.skill_id3, data.commonData.setplay_skill_id);


			RarityData rarity = RarityDataManager.Get(data.commonData.rarity_id);
			if (rarity != null)
			{
				player.mRarityCount			= rarity.id;
				rarity = null;
			}
			player.mRarityType				= data.commonData.other_pc_footballers_specialty_id;
			player.mNationalityID 			= data.commonData.nationality_id;
			player.mFootballerType			= OwnedFootballerType.Pc;
			player.mID 						= m_footballer_id;
			
			player.mCurrentLevel			= 1;
		}

		/// <summary>
		/// スキルの挿入
		/// </summary>
		void setSkill(Player player, int skill_id1, int skill_id2, int skill_id3, int setplay_skill)
		{
			// The skill slots are filled from the ids: slots 0 to 2 take the three regular skills
			// and slot 3 the set-play skill. An id of 0 or less leaves its slot as it was.
			if (player == null)
			{
				return;
			}

			// スキル挿入
			if (skill_id1 > 0)
			{
				copySkillData(0, ref player, skill_id1);
			}
			if (skill_id2 > 0)
			{
				copySkillData(1, ref player, skill_id2);
			}
			if (skill_id3 > 0)
			{
				copySkillData(2, ref player, skill_id3);
			}
			if(setplay_skill > 0)
			{
				copySkillData(3, ref player, setplay_skill);
			}

		}

		/// <summary>
		/// スキルを挿入
		/// </summary>
		void copySkillData(int index, ref Player player, int skillID)
		{
			// スキルデータ取得
			SkillData skill = SkillDataManager.Get(skillID);
			// An id with no skill row also leaves the slot untouched.
			if (skill == null)
			{
				return;
			}

			// プレイヤーにスキル情報追加
			if (player != null)
			{
				// Each slot row stores the skill id, level and logic id in the columns named by
				// OwnedSkillType.
				player.mOwnedSkill[index, (int)Player.OwnedSkillType.SKILL_ID] 	= skill.skill_id;
				player.mOwnedSkill[index, (int)Player.OwnedSkillType.LEVEL] = skill.level;
				player.mOwnedSkill[index, (int)Player.OwnedSkillType.SKILL_LOGIC_ID] = skill.skill_logic_id;
				skill = null;
			}
		}
		
		/// <summary>
		/// 共通処理
		/// </summary>
		void setPlayerCommon(bool generate = true)
		{
			// 生成
			if (m_avatar != null)
			{
				// generate is false from CopyAvatar, so a copied avatar is never generated here.
				if (m_avatar.IsClean() && generate)
				{
					m_avatar.Generate(false);
				}
			}


			if (m_avatar != null)
			{
				Transform transform = m_avatar.gameObject.transform;
				// Resetting the local transform puts the avatar at this object's origin, undoing
				// the world pose kept by createAvatarCommon's SetParent.
				transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localRotation = Quaternion.identity;
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				if (!string.IsNullOrEmpty(this.eAnimationName))
				{
					string asset_name = AssetBundleData.GetScoutAssetFileName(AssetBundleData.SCOUT.ANIMATOR);
					AssetBundle ab = null;
					// eAssetName is used when it is set and present locally. Otherwise the scout
					// ANIMATOR bundle is used; for example, an empty eAssetName loads from
					// asset_name.
					if (string.IsNullOrEmpty(this.eAssetName) || !AssetBundleLoader.mInstance.IsExistFile(this.eAssetName))
					{
						if (!string.IsNullOrEmpty(asset_name))
						{
							ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);
						}
					}
					else
					{
						ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(this.eAssetName);
					}
					if (ab != null)
					{
						// The controller is looked up by eAnimationName and only assigned when
						// both it and eAnimator exist.
						RuntimeAnimatorController anim_ctrl = ab.LoadAsset(this.eAnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
						if (anim_ctrl != null && this.eAnimator != null)
						{
							this.eAnimator.runtimeAnimatorController = anim_ctrl;
							this.eAnimator.Rebind();
						}
						anim_ctrl = null;
					}
					ab = null;
				}

				// アニメーションを追加する
				{
					// Rebinds this object's Animator, which RequireComponent keeps present, after
					// the avatar hierarchy changed, even when no controller was loaded.
					Animator animator = base.gameObject.GetComponent<Animator>();
					animator.Rebind();
				}
			}
		}


		public AvatarController GetAvatar()
		{
			return m_avatar;
		}

		/// <summary>
		/// Replaces the current avatar with a clone of the given one instead of building it from
		/// data.
		/// </summary>
		public void CopyAvatar(AvatarController avatar)
		{
			// プレイヤー消去
			if (m_player != null)
			{
				m_player = null;
			}
			// 仮作成してるものは消去
			if (m_avatar != null)
			{
				m_avatar.CleanAvatar();
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}

			// The clone is parented with worldPositionStays false, then its pose is reset by
			// setPlayerCommon.
			m_avatar = Instantiate(avatar);
			m_avatar.transform.SetParent(transform, false);

			// Picks up a GoalKeeper or FieldPlayer on the clone, since both are assignable to
			// Player. It is null when the clone has neither.
			m_player = m_avatar.gameObject.GetComponent<Player>();


			setPlayerCommon(false);
		}
		/// <summary>
		/// パラメータを再設定
		/// </summary>
		public void SetPlayerParameter(ref OwnedFootballerData owend)
		{
			// m_player is read below, so it must also be set, by Init or by a CopyAvatar whose
			// clone carries a Player component.
			if (m_avatar == null)
			{
				return;
			}


			// GKか
			if (m_player.mPositionID == (int)Player.category.GK)
			{
				// ゴールキーパーの設定
				GoalKeeper gk = m_avatar.gameObject.GetComponent<GoalKeeper>();
				if (gk == null)
				{
					gk = m_avatar.gameObject.AddComponent<GoalKeeper>();
				}
				setGoalKeeperParameter(ref gk, ref owend);
				m_player = gk;

				gk = null;
			}
			// GkじゃなかったらFP
			else if (m_player.mPositionID != (int)Player.category.NONE)
			{
				// フィールドプレイヤーの設定
				FieldPlayer player = m_avatar.gameObject.GetComponent<FieldPlayer>();
				if (player == null)
				{
					player = m_avatar.gameObject.AddComponent<FieldPlayer>();
				}
				setFieldPlayerParameter(ref player, ref owend);
				m_player = player;

				player = null;
			}
		}

		/// <summary>
		/// 選手の大きさを変える
		/// </summary>
		public void ChangeScale(float scale = 1.0f)
		{
			if (this.m_avatar != null)
			{
				// Only the child named NAME_AVATAR is scaled, so the avatar root keeps the scale
				// of 1 set by setPlayerCommon.
				Transform trans = this.m_avatar.transform.FindChild(AvatarController.NAME_AVATAR);
				if (trans != null)
				{
					trans.localScale = new Vector3(scale, scale, scale);
				}
			}
		}
	}
}
