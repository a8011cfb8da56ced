/*
 * Plays a timed scout presentation that shows either footballer avatars or mob players. Their
 * materials start dark, are brightened at one moment and darkened again later, optionally with an
 * effect animator and a shoe sound. Init is a coroutine that builds the first model, copies it to
 * the other slots, then hides every model; enabling the object runs initialize, which resets the
 * timers and shows the matching group again. Update then steps a state machine from INIT to MAIN
 * to TERM to IDLE, driven by accumulated time, and IsEnd reports true once TERM has run.
 * SetActive(false) after SuicidePermit stops coroutines and removes the scene from SceneChanger.
 */
using UnityEngine;
using System.Collections;

public class ScoutDirectorPartAScene : SceneBaseInMenuCommon
{
    public Scout.Footballer[]	eFootballer = null;
	public	Scout.MobPlayer[]	eMobPlayer = null;

	public Animator[] eAnimator = null;

    /// <summary>
    /// Multiplier applied at eColorFullTiming; its reciprocal darkens. With 15, a red channel of
    /// 0.6 becomes 0.04 in procInit, 0.6 at full timing and 0.04 again at half timing.
    /// </summary>
    public float eAvatarFallColorRatio = 15.0f;

	/// <summary>
	/// All three times are seconds of m_time since the last enable; the defaults put the full step
	/// (2.08) before the half step (3.32) and the end at 5.5.
	/// </summary>
	public float eTotalTime = 5.50f;
    public float eColorFullTiming = 2.08f;
    public float eColorHalfTiming = 3.32f;

	public	GameObject	eTestData = null;

	/// <summary>
	/// The values double as indexes into eAnimator: NORMAL selects element 0, SPECIAL element 1,
	/// and NON selects none.
	/// </summary>
	public enum Effect : int {
		NON = -1,
		NORMAL = 0,
		SPECIAL = 1,
	}

	private enum State : int {
		IDLE = 0,
		INIT,
		MAIN,
		TERM
	}

	/// <summary>
	/// Set by Init and read by SetActive, initialize and procMain to choose which of the two groups
	/// is shown and tinted.
	/// </summary>
	private int 	m_targetType;
	private int 	m_targetValue = 1;
	private float	m_time = 0.0f;
	
	private State 	m_state = State.IDLE;
	private bool	m_destroy = false;
	private bool	m_term = false;

	/// <summary>
	/// Each flag lets its tint step run once per run, because procMain is called every frame.
	/// </summary>
	private bool	m_colorFullFlag = false;
	private bool	m_colorHalfFlag = false;
	private int		m_effectNo = -1;
	private bool	m_effectFlag = false;

	private readonly Sound.SE SE_SHOES = Sound.SE.ID_004;

	/// <summary>
	/// The caller should run this to completion before enabling the scene, because it ends by
	/// deactivating every footballer and mob player; the following OnEnable reactivates only the
	/// group that matches target_type.
	/// </summary>
	public IEnumerator Init(int target_type, int target_value, Effect effect = Effect.NON) {			
		m_targetType = target_type;
		m_targetValue = target_value;
		m_effectNo = -1;
		if (effect != Effect.NON) {
			m_effectNo = (int)effect;
		}

		// Without the constant data manager no model is built; the objects are only hidden below.
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (ScoutScene.IsCategoryFootballer (m_targetType)) {
				if (eFootballer != null) {
					if (0 < eFootballer.Length && eFootballer[0] != null) {
                        Scout.Footballer.SHOES_TEX	shoes = ScoutDirectorController.SelectScoutEffectShoesTex(effect);
						eFootballer[ 0 ].Init( m_targetValue, true, 0, null, shoes, true);
					}
					// Waits until the first avatar reports a built model, so that the copies taken
					// below are complete.
					yield return new WaitUntil(()=> eFootballer[0].GetAvatar().IsBuiltModel);
					for (int i = 1; i < eFootballer.Length; ++i) {
						if (eFootballer[i] != null) {
							eFootballer[ i ].CopyAvatar(eFootballer[0].GetAvatar());
						}
					}
				}

            } else if (ScoutScene.IsCategoryItem (m_targetType)) {
				if (eMobPlayer != null) {
					if (0 < eMobPlayer.Length && eMobPlayer[0] != null) {
						// NON falls through to the NORMAL shoes texture, so mob players get a
						// texture even when there is no effect.
						Scout.MobPlayer.SHOES_TEX	shoes = ((effect == Effect.SPECIAL)? Scout.MobPlayer.SHOES_TEX.SPECIAL:((effect == Effect.NORMAL)? Scout.MobPlayer.SHOES_TEX.NORMAL:Scout.MobPlayer.SHOES_TEX.NORMAL));
						eMobPlayer[ 0 ].Init( true, shoes, true );
					}
					// Yields for one frame before the first mob model is copied to the other
					// slots.
					yield return false;
					for (int i = 1; i < eMobPlayer.Length; ++i) {
						if (eMobPlayer[i] != null) {
							eMobPlayer[ i ].CopyModel(eMobPlayer[0].GetModel());
						}
					}
				}
			}
		}

		// Runs for both groups whatever the category, so nothing is visible after Init until
		// OnEnable.
		if (eFootballer != null) {
			for (int i = 0; i < eFootballer.Length; ++i) {
				if (eFootballer[i] != null) {
					eFootballer[i].gameObject.SetActive(false);
				}
			}
		}
		if (eMobPlayer != null) {
			for (int i = 0; i < eMobPlayer.Length; ++i) {
				if (eMobPlayer[i] != null) {
					eMobPlayer[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public	bool	IsEnd() {
		return m_term;
	}

	//------------------------------------
	// MonoBehaviour
	//------------------------------------
	void Awake() {
		// Registers under SCOUT_DIRECTOR_A, the same name that SetActive later uses to delete the
		// scene.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.SCOUT_DIRECTOR_A, this);
		ActivateScene(false, false);
		if (eTestData != null) {
			eTestData.SetActive(false);
		}
		if (eMobPlayer != null) {
			for (int i = 0; i < eMobPlayer.Length; ++i) {
				if (eMobPlayer[i] != null) {
					eMobPlayer[i].SetActive(false);
				}
			}
		}
	}

	void Start () {

	}

    void OnEnable()
    {
        // Every enable restarts the run, so reactivating the scene replays the presentation from
        // time zero.
        initialize();
    }

	/// <summary>
	/// Activating the GameObject first triggers OnEnable and initialize, and then the group flags
	/// below apply. Footballers are tested with IsCategoryFootballer, but mob players need
	/// m_targetType equal to TargetTypeItem, so for any other type both groups end inactive.
	/// </summary>
	public override void SetActive(bool active)
	{
		gameObject.SetActive(active);

		// Footballer
		bool	footballer_active = false;
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (ScoutScene.IsCategoryFootballer (m_targetType)) {
				footballer_active = active;
			}
		}
		if (eFootballer != null) {
			for (int i = 0; i < eFootballer.Length; ++i) {
				if (eFootballer [i] != null) {
					eFootballer [i].gameObject.SetActive (footballer_active);
				}
			}
		}
		// MobPlayer
		bool	mob_active = false;
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (m_targetType == ScoutScene.TargetTypeItem) {
				mob_active = active;
			}
		}
		if (eMobPlayer != null) {
			for (int i = 0; i < eMobPlayer.Length; ++i) {
				if (eMobPlayer [i] != null) {
					eMobPlayer [i].gameObject.SetActive (mob_active);
				}
			}
		}

        // 解散処理
        if ( !active && m_destroy )
        {
            // Runs only when deactivating with m_destroy set: coroutines such as Init are stopped,
            // the flag is cleared, and the scene is removed from SceneChanger.
            base.StopAllCoroutines();
            m_destroy = false;

            SceneChanger.Instance.DeleteScene(SceneChanger.SceneName.SCOUT_DIRECTOR_A);
        }
    }
	/// <summary>
	/// Arms the deletion done by the next SetActive(false).
	/// </summary>
	public void SuicidePermit() {
		m_destroy = true;
	}

	// Update is called once per frame
	void Update ()
	{
		// m_time grows in every state, IDLE included; only initialize resets it.
		m_time += Time.deltaTime;

		m_destroy = true;
        // INIT lasts one frame, MAIN lasts until eTotalTime, TERM lasts one frame, then IDLE holds
        // until the next enable.
        switch (m_state)
        {
        case State.IDLE: break;
        case State.INIT: procInit(); break;
        case State.MAIN: procMain(); break;
        case State.TERM: procTerm(); break;
        }
	}

    //------------------------------------
    // 初期化処理
    //------------------------------------
    void initialize ()
    {
        m_time = 0.0f;
        m_state = State.INIT;
        m_term = false;

		m_colorFullFlag = false;
		m_colorHalfFlag = false;

		m_effectFlag = false;

		// Footballers are also reset to scale 1.0 here, while mob players are only reactivated.
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (ScoutScene.IsCategoryFootballer (m_targetType)) {
				if (eFootballer != null) {
					for (int i = 0; i < eFootballer.Length; ++i) {
						if (eFootballer [i] != null) {
							eFootballer [i].gameObject.SetActive (true);
							eFootballer [i].ChangeScale (1.0f);
						}
					}
				}
			} else if (m_targetType == ScoutScene.TargetTypeItem) {
				if (eMobPlayer != null) {
					for (int i = 0; i < eMobPlayer.Length; ++i) {
						if (eMobPlayer [i] != null) {
							eMobPlayer [i].gameObject.SetActive (true);
						}
					}
				}
			}
		}
    }

    //------------------------------------
    // 初期化
    //------------------------------------
    void procInit ()
    {
        GameObject obj = null;
		// Every effect animator is hidden, then at most the one indexed by m_effectNo is shown;
		// m_effectFlag records this, so the shoe sound in procMain plays only with a visible
		// effect.
		if (eAnimator != null) {
			for (int i = 0; i < eAnimator.Length; ++i) {
				if (eAnimator [i] != null) {
					eAnimator [i].gameObject.SetActive (false);
				}
			}
		}
		if (m_effectNo != -1 && eAnimator!=null && m_effectNo < eAnimator.Length && m_effectNo < eAnimator.Length) {
			if (eAnimator [m_effectNo] != null) {
				eAnimator [m_effectNo].gameObject.SetActive(true);
				m_effectFlag = true;
			}
		}

		// Starting tint: every material color is multiplied by 1/eAvatarFallColorRatio, which is
		// 1/15 with the default.
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (ScoutScene.IsCategoryFootballer (m_targetType)) {
				if (eFootballer != null) {
					for (int i = 0; i < eFootballer.Length; ++i) {
						if (eFootballer [i] != null) {
							obj = eFootballer [i].gameObject;
							setAvatarColor (ref obj, AvatarHalfColorRatio);
						}
					}
				}
			} else if (m_targetType == ScoutScene.TargetTypeItem) {
				if (eMobPlayer != null) {
					for (int i = 0; i < eMobPlayer.Length; ++i) {
						if (eMobPlayer [i] != null) {
							obj = eMobPlayer [i].gameObject;
							setAvatarColor (ref obj, AvatarHalfColorRatio);
						}
					}
				}
			}
		}
        
        m_state = State.MAIN;
    }

    //------------------------------------
    // メイン
    //------------------------------------
    void procMain ()
    {
		// After time runs out the tint checks below still run in this same frame, so a large
		// deltaTime can apply both tints and finish in one call.
		if (m_time >= eTotalTime) {
			allPause();
			m_state = State.TERM;
		}

		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance) {
			if (ScoutScene.IsCategoryFootballer (m_targetType)) {
				if (eFootballer != null) {
					// Multiplying by eAvatarFallColorRatio undoes the reciprocal from procInit and
					// restores the original colors.
					if (m_time >= eColorFullTiming && m_colorFullFlag == false) {
						for (int i = 0; i < eFootballer.Length; ++i) {
							if (eFootballer [i] != null) {
								GameObject obj = eFootballer [i].gameObject;
								setAvatarColor (ref obj, eAvatarFallColorRatio);
							}
						}
						m_colorFullFlag = true;
					
						if (m_effectFlag)
							Sound.Play (SE_SHOES);
					}
					// Tints multiply the current color, so the result depends on order: if
					// eColorHalfTiming were earlier, colors would drop to 1/225 and then rise back
					// to only 1/15.
					if (m_time >= eColorHalfTiming && m_colorHalfFlag == false) {
						for (int i = 0; i < eFootballer.Length; ++i) {
							if (eFootballer [i] != null) {
								GameObject obj = eFootballer [i].gameObject;
								setAvatarColor (ref obj, AvatarHalfColorRatio);
							}
						}
						m_colorHalfFlag = true;
					}
				}
			} else if (m_targetType == ScoutScene.TargetTypeItem) {
				// Mob players follow the same schedule and sound rule as the footballers.
				if (eMobPlayer != null) {
					if (m_time >= eColorFullTiming && m_colorFullFlag == false) {
						for (int i = 0; i < eMobPlayer.Length; ++i) {
							if (eMobPlayer [i] != null) {
								GameObject obj = eMobPlayer [i].gameObject;
								setAvatarColor (ref obj, eAvatarFallColorRatio);
							}
						}
						m_colorFullFlag = true;
					
						if (m_effectFlag)
							Sound.Play (SE_SHOES);
					}
					if (m_time >= eColorHalfTiming && m_colorHalfFlag == false) {
						for (int i = 0; i < eMobPlayer.Length; ++i) {
							if (eMobPlayer [i] != null) {
								GameObject obj = eMobPlayer [i].gameObject;
								setAvatarColor (ref obj, AvatarHalfColorRatio);
							}
						}
						m_colorHalfFlag = true;
					}
				}
			}
		}
    }
    //------------------------------------
    // 終了
    //------------------------------------
    void procTerm ()
    {
        // From here on IsEnd returns true; moving to IDLE makes this step run only once.
        m_term = true;
        m_state = State.IDLE;
    }

	void	allPause() {
		// Pauses the iTween animations found under this object, freezing the scene at its final
		// pose.
		iTween [] tweens = this.gameObject.GetComponentsInChildren<iTween>();
		if (tweens != null) {
			for (int i = 0; i < tweens.Length; ++i) {
				if (tweens[i] != null) {
					iTween.Pause(tweens[i].gameObject);
				}
			}
		}
	}

    /// <summary>
    /// If eAvatarFallColorRatio is 0, the float division yields positive infinity.
    /// </summary>
    float AvatarHalfColorRatio { get { return 1.0f / eAvatarFallColorRatio; } }
    /// <summary>
    /// Scales the RGB of each material on each skinned mesh under obj by ratio and keeps alpha;
    /// repeated calls compound by multiplication.
    /// </summary>
    void setAvatarColor(ref GameObject obj, float ratio)
    {
        SkinnedMeshRenderer[] skin_meshes = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (skin_meshes != null)
        {
            for (int i = 0; i < skin_meshes.Length; ++i)
            {
                if (skin_meshes[i] != null)
                {
                    Material[] mats = skin_meshes[i].materials;
                    for (int j = 0; j < mats.Length; ++j)
                    {
                        if (mats[j] != null)
                        {
                            float   r = mats[j].color.r * ratio;
							float	g = mats[j].color.g * ratio;
							float	b = mats[j].color.b * ratio;
							float	a = mats[j].color.a;
                            mats[j].color = new Color(r, g, b, a);

                            // Materials using the hair shader also have _EmissionColor scaled by
                            // the same ratio, so the hair glow dims and recovers with the base
                            // color.
                            if (mats[j].shader.name == PlayerAvatar.AvatarDefine.HAIR_SHADER_NAME)
                            {
								Color	em_color = mats[j].GetColor( "_EmissionColor" );

								r = em_color.r * ratio;
								g = em_color.g * ratio;
								b = em_color.b * ratio;
								a = em_color.a;
								mats[j].SetColor("_EmissionColor", new Color(r, g, b, a));
                            }
                        }
                    }
                }
            }
        }
    }
}
