/*
 * Shows the final reward of one special login bonus entry. Init reads the first last-item of
 * login_specials[index] from LoginBonusScene's shared data and either shows an item icon or builds
 * a player avatar. For players, createTexture dresses an avatar in the user's current uniform and
 * asks RenderPlayer for an icon render. The resulting texture comes back through setFaceImage,
 * which shows it and destroys the avatar. Update keeps the player image enabled only while it
 * holds a texture, so Clear, which drops both textures, also hides it.
 */
using UnityEngine;
using PlayerAvatar;

namespace Login
{
	public class SpecialLastItem : MonoBehaviour
	{
		//**************************************************
		// 定数
		//**************************************************
		
		
		//**************************************************
		// エディタ設定
		//**************************************************
		public LoginBonusScene eLoginBonusScene;
		public LoginBonusWindow eLoginBonusWindow;
		
		public UnityEngine.UI.Image 	ePlayerWindow	= null;
		public UnityEngine.UI.RawImage 	ePlayerImage	= null;
		public UnityEngine.UI.Image 	eItemWindow		= null;
		public UnityEngine.UI.RawImage 	eItemImage		= null;
		
		public UnityEngine.UI.Text		eLastText	= null;
		
		//**************************************************
		// メンバ変数
		//**************************************************
		private AvatarController					m_avatar			= null;
		
		//**************************************************
		// 関数
		//**************************************************
		void Awake()
		{
			// The player image starts disabled because its texture arrives later, from the render
			// callback.
			if ( ePlayerImage != null )
			{
				ePlayerImage.enabled = false;
			}
		}
		
		void OnApplicationQuit()
		{
			// Removes only this component, not its GameObject.
			Destroy(this);
		}
		
		void Update()
		{
			// Runs every frame so the player image follows its texture: it turns on once
			// setFaceImage assigns one and turns off again after Clear sets it to null.
			if ( ePlayerImage != null )
			{
				if ( ePlayerImage.texture != null )
				{
					ePlayerImage.enabled = true;
				}
				else
				{
					ePlayerImage.enabled = false;
				}
			}
		}
		
		/**
		 * ● 初期化
		 */
		public void Init(int index)
		{
			// Every link from the shared login bonus data down to the last-items list must exist,
			// and index must be below the entry count; otherwise nothing is changed, the text
			// included.
			if (	( LoginBonusScene.mLoginBonusAll != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials != null )
				&&	(index < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials.Count )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index] != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_last_items != null ) )
			{
				// 選手情報の更新
				if ( 0 < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_last_items.Count )
				{
					// Only the first last-item is displayed; any further entries are ignored.
					LoginItem	loginItem	= LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_last_items[0];
					if(loginItem != null)
					{
							 
						// 選手
						if(	(loginItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
							||	(loginItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue))
						{
							// Player rewards show the player frame and image and hide the item
							// frame and icon before any texture exists; the image itself stays
							// disabled until Update sees a texture.
							if ( ePlayerWindow != null )
							{
								ePlayerWindow.gameObject.SetActive(true);
							}
							if ( ePlayerImage != null )
							{
								ePlayerImage.gameObject.SetActive(true);
							}
							
							if ( eItemWindow != null )
							{
								eItemWindow.gameObject.SetActive(false);
							}
							if ( eItemImage != null )
							{
								eItemImage.gameObject.SetActive(false);
							}
							
							
							// 選手データ生成
							OwnedFootballerData	playerData	= null;
							
							// PC選手
							if(loginItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
							{
								// A PC footballer is built directly from target_value as its id,
								// and cnt is passed to SetupMyTeam.
								playerData	= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, loginItem.target_value);
								playerData.SetupMyTeam(loginItem.cnt);
							}
							// MAX選手
							else if(loginItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
							{
								// For the MAX type, target_value keys a MaxFootballerData lookup
								// whose pc_footballer_id builds the player. If the lookup fails,
								// no render is requested and the player frame stays shown without
								// a texture.
								MaxFootballerData	max_footballer_data	= MaxFootballerDataManager.Get(loginItem.target_value);
								if(max_footballer_data != null)
								{
									playerData	= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, max_footballer_data.pc_footballer_id);
									playerData.SetupMaxFootballer(max_footballer_data);
								}
							}
							
							if(playerData != null)
							{
								createTexture(playerData);
							}
						}
						// ゲーム内アイテム
						else if(loginItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
						{
							// The player frame and image are hidden even if the item lookup fails;
							// in that case the item frame and icon keep whatever state they had.
							ItemData	item_data	= ItemDataManager.Get(loginItem.target_value);
							if ( ePlayerWindow != null )
							{
								ePlayerWindow.gameObject.SetActive(false);
							}
							if ( ePlayerImage != null )
							{
								ePlayerImage.gameObject.SetActive(false);
							}
							
							if(item_data != null)
							{
								if ( eItemWindow != null )
								{
									eItemWindow.gameObject.SetActive(true);
								}
								if ( eItemImage != null )
								{
									eItemImage.gameObject.SetActive(true);
									eItemImage.texture		= item_data.LoadIcon();
									// The icon is enabled only when LoadIcon returned a texture.
									eItemImage.enabled		= (eItemImage.texture != null);
								}
							}
						}
					}
				}
				
				// The text is set whenever the guard passed, even when the last-items list is
				// empty or holds a target type not handled above.
				if ( eLastText != null )
				{
					eLastText.text		= string.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_LASTDAY"), 
															LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day.ToString(),
															LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day.ToString());
				}
			}
		}
		
		public void Clear()
		{
			if ( ePlayerImage != null )
			{
				// Dropping the textures makes Update disable the player image on the next frame.
				ePlayerImage.texture	= null;
			}
			if ( eItemImage != null )
			{
				eItemImage.texture		= null;
			}
		}
		
		void createTexture(OwnedFootballerData playerData)
		{
			if ( playerData == null )
			{
				return;
			}

			// Body appearance comes from the footballer's common data, and the uniform is then
			// layered on top from the user's saved uniform items.
			AvatarInfomation 		avatarInfomation = new AvatarInfomation();
			avatarInfomation.SetInfomation(playerData.commonData.GetPersonAvatarInfomation());
			
			UniformAvatarInfomation uniformAvatarInfoamtion = new UniformAvatarInfomation();
			// position_id 1 to 3 take the field uniform, the field body texture and number 10. Id
			// 4 takes the keeper uniform, the keeper body texture and number 1. Any other value
			// leaves the avatar without uniform settings.
			switch ( (int)playerData.commonData.position_id )
			{
				case 1:
				case 2:
				case 3:
					uniformAvatarInfoamtion.shirt_id		= GameStateManager.mUserData.mValue.field_uniform_items.shirt_item_id;
					uniformAvatarInfoamtion.pants_id		= GameStateManager.mUserData.mValue.field_uniform_items.pants_item_id;
					uniformAvatarInfoamtion.socks_id		= GameStateManager.mUserData.mValue.field_uniform_items.socks_item_id;
					uniformAvatarInfoamtion.shoes_id		= GameStateManager.mUserData.mValue.field_uniform_items.shoes_item_id;
					uniformAvatarInfoamtion.gloves_id		= GameStateManager.mUserData.mValue.field_uniform_items.gloves_item_id;
					avatarInfomation.SetInfomation(uniformAvatarInfoamtion, GameStateManager.Instance.GetFeildPlayerBodyTexture(false));
					avatarInfomation.uniformNumber = 10;
					break;
				case 4:
					uniformAvatarInfoamtion.shirt_id		= GameStateManager.mUserData.mValue.keeper_uniform_items.shirt_item_id;
					uniformAvatarInfoamtion.pants_id		= GameStateManager.mUserData.mValue.keeper_uniform_items.pants_item_id;
					uniformAvatarInfoamtion.socks_id		= GameStateManager.mUserData.mValue.keeper_uniform_items.socks_item_id;
					uniformAvatarInfoamtion.shoes_id		= GameStateManager.mUserData.mValue.keeper_uniform_items.shoes_item_id;
					uniformAvatarInfoamtion.gloves_id		= GameStateManager.mUserData.mValue.keeper_uniform_items.gloves_item_id;
					avatarInfomation.SetInfomation(uniformAvatarInfoamtion, GameStateManager.Instance.GetGoalKeeperBodyTexture(false));
					avatarInfomation.uniformNumber = 1;
					break;
			}

		    // The created avatar is parented under this object and kept in m_avatar until
		    // setFaceImage destroys it.
		    m_avatar = AvatarController.Create(avatarInfomation, true, false);
			m_avatar.transform.SetParent(transform, false);

			m_avatar.PlayAnimation( AnimationId.F_Halfspeed, PlayMode.StopSameLayer);
            m_avatar.gameObject.name = playerData.commonData.name;
            
			m_avatar.SetVisible(false);
			
			// カメラが移動するのでモデルは見えない位置に置く
			Transform m_trans = m_avatar.GetComponent<Transform>();
			m_trans.localPosition = new Vector3(0, -1000.0f, 0);
			
			// レンダー
			RenderPlayer.RenderSetting	setting	= new RenderPlayer.RenderSetting();
			setting.mMotion					= "StatusStandA";
			setting.mMotionNormalizedTime	= 0.0f;
			setting.mCameraType				= RenderPlayer.CameraType.ICON;
			setting.mSize					= RenderPlayer.ResolutionSize.SIZE_256;
			// Requests a SIZE_256 icon render of the StatusStandA motion at its first frame, at
			// LAST priority; the rendered texture is handed to setFaceImage.
			RenderPlayer.mInstance.RenderRequest(m_avatar, setting, new RenderPlayer.SetImageCallBack(setFaceImage), false, RenderPlayer.Priority.LAST);
		}

		void setFaceImage(Texture2D _texture)
		{
			// 選手
			if ( ePlayerWindow != null )
			{
				// Reapplies the player layout when the texture arrives and activates this object
				// so the image can be seen.
				ePlayerWindow.gameObject.SetActive(true);
			}
			
			if ( eItemWindow != null )
			{
				eItemWindow.gameObject.SetActive(false);
			}
			
			if ( ePlayerImage != null )
			{
				ePlayerImage.texture = _texture;
			}
			
			gameObject.SetActive(true);
			
			// The avatar was needed only to produce the texture, so it is cleaned and destroyed
			// here. m_avatar is nulled so a later call skips this step.
			if ( m_avatar != null )
			{
				m_avatar.CleanAvatar(AvatarController.AccessFlag.Normal);
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
		}
    }
}
