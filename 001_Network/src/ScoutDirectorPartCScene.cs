/*
 * Plays the 3D reveal stage of a scout result sequence. Init() starts an empty result list, and
 * each Init(type, value) coroutine spawns a copy of the model template dressed as a footballer,
 * coach, trainer or mob player. Enabling the object then walks that list one result at a time.
 * Update drives a small state machine: INIT shows the current result and sets up the 2D director,
 * MAIN waits on the m_time clock, and TERM raises the flag that IsEnd reports. SetActive(false)
 * destroys the spawned models and unregisters the scene once m_destroy is set.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DataBase;
using Network;
using Scout;

public class ScoutDirectorPartCScene : SceneBaseInMenuCommon
{
	/// <summary>
	/// Also indexes PART_C_TABLE, so NORMAL maps to the first scene name and RARE to the second;
	/// procInit picks RARE to turn on eEffect.
	/// </summary>
	public enum PartC
	{
		NORMAL = 0,
		RARE,

		NUM
	}

	private enum State
	{
		IDLE = 0,
		INIT,
		MAIN,
		TERM
	}

	[System.Serializable]
	private class ResultData
	{
		public int targetType;
		public int targetValue;
		public Footballer footballer;
		public MobPlayer mobPlayer;
		public Coach coach;
		public Trainer trainer;
		public RawImage imageItem;

		public ResultData(int type, int value)
		{
			targetType = type;
			targetValue = value;
			footballer = null;
			mobPlayer = null;
			coach = null;
			trainer = null;
			imageItem = null;
		}
	}

	public PartC ePartC;
	public ScoutModel eModel;
	public Canvas eCanvas;
	public GameObject eEffect;
	public RawImage eImageItem;
	public GameObject eTestData;
	/// <summary>
	/// Seconds handed to the 2D director's SetTime each time a result starts.
	/// </summary>
	public float e2dSetTime = 1.25f;
	/// <summary>
	/// Seconds each non-final result stays on screen before procMain advances, plus
	/// mLoopExtendedTime.
	/// </summary>
	public float eLoopTime = 2.25f;
	/// <summary>
	/// Seconds the last result stays up, counted from its own start because initialize resets
	/// m_time. With the defaults and three results that is 2.25 + 2.25 + 4.5 = 9 seconds in all.
	/// </summary>
	public float eTotalTime = 4.5f;

	private ScoutDirector2DScene m_ScoutDirector2D;
	private float m_time;
	/// <summary>
	/// Index of the result now shown; only Init() sets it back to 0.
	/// </summary>
	private int m_loopCount;
	private State m_state = State.IDLE;
	/// <summary>
	/// Set true by every Update and by SuicidePermit; SetActive(false) clears and deletes the scene
	/// only while it is true.
	/// </summary>
	private bool m_destroy;
	private bool m_term;
	private List<ResultData> m_resultDatas;

	private readonly SceneChanger.SceneName[] PART_C_TABLE = new SceneChanger.SceneName[]
	{
		SceneChanger.SceneName.SCOUT_DIRECTOR_C_01_01,
		SceneChanger.SceneName.SCOUT_DIRECTOR_C_02_01
	};

	/// <summary>
	/// While true, Update stops advancing m_time, and procMain won't switch to the next result.
	/// </summary>
	public bool IsPause
	{
		get;
		set;
	}

	/// <summary>
	/// Extra seconds added to eLoopTime at every switch; only SetLoopExtendedTime changes it, so it
	/// stays in force across results.
	/// </summary>
	private float mLoopExtendedTime;

	/// <summary>
	/// 追加する時間を設定.
	/// </summary>
	public void SetLoopExtendedTime(float extend_time, bool to_end = false)
	{
		mLoopExtendedTime = extend_time;

		// With to_end the clock jumps to eLoopTime, so with no extension the next frame advances,
		// and an extension of 1.0 leaves one more second. On the last result it leaves eTotalTime
		// minus eLoopTime, which is 2.25 s with the defaults.
		if (to_end)
		{
			m_time = eLoopTime;
		}
	}

	/// <summary>
	/// Must run before the Init(type, value) calls: it destroys earlier models and creates the list
	/// they append to, and without it spawned results are never recorded.
	/// </summary>
	public void Init()
	{
		clear();
		m_loopCount = 0;
		m_resultDatas = new List<ResultData>();
	}

	/// <summary>
	/// Run as a coroutine once per result. The entry is appended only after its model is ready, so
	/// if clear stops coroutines midway, that entry is left out. eModelInfo slots are 0 for
	/// footballers, 1 for mob players, 2 for coaches and 3 for trainers.
	/// </summary>
	public IEnumerator Init(int target_type, int target_value)
	{
		if (eModel != null)
		{
			var result_data = new ResultData(target_type, target_value);
			if (result_data != null)
			{
				// The copy takes the template's active state; footballer, coach and trainer copies
				// are then hidden until procInit shows them.
				var model = GameObject.Instantiate<GameObject>(eModel.gameObject);
				if (model != null)
				{
					if (ScoutScene.IsCategoryFootballer(result_data.targetType) != false)
					{
						result_data.footballer = model.AddComponent<Footballer>();
						if (result_data.footballer != null)
						{
							result_data.footballer.transform.SetParent(transform);
							result_data.footballer.eAnimator = model.GetComponent<Animator>();
							result_data.footballer.transform.position = eModel.eModelInfo[0].position;
							result_data.footballer.transform.eulerAngles = eModel.eModelInfo[0].rotation;
							result_data.footballer.eAnimationName = eModel.eModelInfo[0].animationName;
							result_data.footballer.eAssetName = eModel.eModelInfo[0].assetName;
							result_data.footballer.Init(result_data.targetValue
															, false
															, 0
															, null
															, Scout.Footballer.SHOES_TEX.NORMAL
															, true);
							result_data.footballer.gameObject.SetActive(false);

							// Blocks until the footballer avatar is built, so procInit never shows
							// a half-built model.
							yield return new WaitUntil(() => result_data.footballer.GetAvatar().IsBuiltModel);
						}
					}
					else if (ScoutScene.IsCategoryItem(result_data.targetType) != false)
					{
						ItemData data = ItemDataManager.Get(result_data.targetValue);
						if (data != null)
						{
							if (ScoutScene.IsCategoryCoach(ref data) != false)
							{
								result_data.coach = model.AddComponent<Coach>();
								if (result_data.coach != null)
								{
									result_data.coach.transform.SetParent(transform);
									result_data.coach.eAnimator = model.GetComponent<Animator>();
									result_data.coach.transform.position = eModel.eModelInfo[2].position;
									result_data.coach.transform.eulerAngles = eModel.eModelInfo[2].rotation;
									result_data.coach.eAnimationName = eModel.eModelInfo[2].animationName;
									result_data.coach.Init(result_data.targetValue);
									result_data.coach.gameObject.SetActive(false);

									yield return false;
								}
							}
							else if (ScoutScene.IsCategoryTrainer(ref data) != false)
							{
								result_data.trainer = model.AddComponent<Trainer>();
								if (result_data.trainer != null)
								{
									result_data.trainer.transform.SetParent(transform);
									result_data.trainer.eAnimator = model.GetComponent<Animator>();
									result_data.trainer.transform.position = eModel.eModelInfo[3].position;
									result_data.trainer.transform.eulerAngles = eModel.eModelInfo[3].rotation;
									result_data.trainer.eAnimationName = eModel.eModelInfo[3].animationName;
									result_data.trainer.Init(result_data.targetValue);
									result_data.trainer.gameObject.SetActive(false);

									yield return false;
								}
							}
							else
							{
								// Items that are neither coach nor trainer are shown through a mob
								// player, with the item icon placed on eCanvas.
								result_data.mobPlayer = model.AddComponent<MobPlayer>();
								if (result_data.mobPlayer != null)
								{
									result_data.mobPlayer.transform.SetParent(transform);
									result_data.mobPlayer.eAnimator = model.GetComponent<Animator>();
									result_data.mobPlayer.transform.position = eModel.eModelInfo[1].position;
									result_data.mobPlayer.transform.eulerAngles = eModel.eModelInfo[1].rotation;
									result_data.mobPlayer.eAnimationName = eModel.eModelInfo[1].animationName;
									result_data.mobPlayer.Init(false, MobPlayer.SHOES_TEX.NORMAL, false);
									result_data.mobPlayer.gameObject.SetActive(true);

									yield return false;

									if (eImageItem != null && eCanvas != null)
									{
										result_data.imageItem = GameObject.Instantiate<RawImage>(eImageItem);
										if (result_data.imageItem != null)
										{
											result_data.imageItem.transform.SetParent(eCanvas.transform);
											result_data.imageItem.texture = data.LoadIcon();
											// The image stays disabled when the icon fails to
											// load.
											result_data.imageItem.enabled = (result_data.imageItem.texture != null);
											result_data.imageItem.transform.localPosition = eImageItem.transform.localPosition;
											result_data.imageItem.gameObject.SetActive(false);
										}
									}

									yield return false;
								}
							}
						}
					}
				}
			}

			if (m_resultDatas != null)
			{
				// Entries are appended in call order, which is the order procInit shows them.
				m_resultDatas.Add(result_data);
			}
		}
	}

	/// <summary>
	/// True from procTerm until the next initialize; callers poll it to learn the sequence has
	/// finished.
	/// </summary>
	public bool IsEnd()
	{
		return m_term;
	}

	void Awake()
	{
		// Registers under the scene name picked by ePartC, the same name SetActive(false) later
		// deletes.
		SceneChanger.Instance.SetSceneObject(PART_C_TABLE[(int)ePartC], this);
		ActivateScene(false);

		if (eTestData != null)
		{
			eTestData.SetActive(false);
		}

		if (eModel != null)
		{
			eModel.gameObject.SetActive(true);
		}

		if (eImageItem != null)
		{
			eImageItem.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	void OnEnable()
	{
		if (eTestData != null)
		{
			eTestData.SetActive(false);
		}

		if (eModel != null)
		{
			// Hides the template so only spawned copies appear; mob players are hidden too, since
			// their Init branch leaves them active.
			eModel.gameObject.SetActive(false);
		}

		if (eImageItem != null)
		{
			eImageItem.gameObject.SetActive(false);
		}

		if (m_resultDatas != null)
		{
			for (int i = 0; i < m_resultDatas.Count; i++)
			{
				if (m_resultDatas[i] != null)
				{
					if (m_resultDatas[i].mobPlayer != null)
					{
						m_resultDatas[i].mobPlayer.gameObject.SetActive(false);
					}
				}
			}
		}

		// Each enable restarts at INIT with the clock at zero but leaves m_loopCount as it is.
		initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsPause != true)
		{
			m_time += Time.deltaTime;
		}

		// Any frame of Update arms m_destroy, so a later SetActive(false) will tear the scene
		// down.
		m_destroy = true;

		switch (m_state)
		{
			case State.IDLE: break;
			case State.INIT: procInit(); break;
			case State.MAIN: procMain(); break;
			case State.TERM: procTerm(); break;
		}
	}

	public override void SetActive(bool active)
	{
		// Clearing happens after deactivation and only when armed; DeleteScene then drops the
		// registration made in Awake.
		gameObject.SetActive(active);

		if (active == false)
		{
			if (m_destroy != false)
			{
				clear();
				m_destroy = false;
				SceneChanger.Instance.DeleteScene(PART_C_TABLE[(int)ePartC]);
			}
		}
	}

	public void SuicidePermit()
	{
		// Arms teardown for a scene that may not have run Update yet.
		m_destroy = true;
	}

	private void initialize()
	{
		// Starts one result: it resets the clock and end flag, finds the 2D director once through
		// SceneChanger and clears it, and hides the rare effect so procInit decides it anew.
		m_time = 0;
		m_state = State.INIT;
		m_term = false;

		if (m_ScoutDirector2D == null)
		{
			GameObject scene;
			scene = SceneChanger.Instance.GetScene(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);
			if (scene != null)
			{
				m_ScoutDirector2D = scene.GetComponent<ScoutDirector2DScene>();
			}
		}

		if (m_ScoutDirector2D != null)
		{
			m_ScoutDirector2D.Clear();
		}

		if (eEffect != null)
		{
			eEffect.SetActive(false);
		}
	}

	//###############################################################################
	//!	状態.
	//###############################################################################
	private void procInit()
	{
		// Shows only the current result's objects. An empty or null list goes straight to the
		// jingle and MAIN, where the clock runs to eTotalTime.
		if (m_resultDatas != null)
		{
			if (m_loopCount < m_resultDatas.Count)
			{
				if (m_resultDatas[m_loopCount] != null)
				{
					if (m_resultDatas[m_loopCount].footballer != null)
					{
						m_resultDatas[m_loopCount].footballer.gameObject.SetActive(true);
						m_resultDatas[m_loopCount].footballer.ChangeScale(1.0f);
					}

					if (m_resultDatas[m_loopCount].mobPlayer != null)
					{
						m_resultDatas[m_loopCount].mobPlayer.gameObject.SetActive(true);
					}

					if (m_resultDatas[m_loopCount].coach != null)
					{
						m_resultDatas[m_loopCount].coach.gameObject.SetActive(true);
					}

					if (m_resultDatas[m_loopCount].trainer != null)
					{
						m_resultDatas[m_loopCount].trainer.gameObject.SetActive(true);
					}

					if (m_resultDatas[m_loopCount].imageItem != null)
					{
						m_resultDatas[m_loopCount].imageItem.gameObject.SetActive(true);
					}

					if (m_ScoutDirector2D != null)
					{
						// Stays NORMAL for non-footballers and for footballer types other than PC
						// and max, which leaves eEffect hidden.
						var part_c = PartC.NORMAL;

						if (ScoutScene.IsCategoryFootballer(m_resultDatas[m_loopCount].targetType) != false)
						{
							OwnedFootballerData footballerData = null;

							// PC footballers use targetValue as the id at level 1; max footballers
							// are looked up and built from their pc_footballer_id.
							if (m_resultDatas[m_loopCount].targetType == ScoutScene.TargetTypePcFootballer)
							{
								footballerData = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, m_resultDatas[m_loopCount].targetValue);
								if (footballerData != null)
								{
									footballerData.SetupMyTeam(OwnedFootballerData.LEVEL_1);
								}
							}
							else if (m_resultDatas[m_loopCount].targetType == ScoutScene.TargetTypeMaxFootballer)
							{
								var footballer = MaxFootballerDataManager.Get(m_resultDatas[m_loopCount].targetValue);
								if (footballer != null)
								{
									footballerData = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, footballer.pc_footballer_id);
									if (footballerData != null)
									{
										footballerData.SetupMaxFootballer(footballer);
									}

									footballer = null;
								}
							}

							if (footballerData != null)
							{
								// The chosen tier decides whether the rare effect shows, and it is
								// passed as an int to the 2D director.
								part_c = ScoutDirectorController.SelectScoutEffectBgForPartC(footballerData);

								footballerData.pcData = null;
								footballerData.commonData = null;
								footballerData.dynamicData = null;
								footballerData.levelData = null;
								footballerData = null;

								if (eEffect != null)
								{
									eEffect.SetActive((part_c == PartC.RARE));
								}
							}
						}

						m_ScoutDirector2D.Init(m_resultDatas[m_loopCount].targetType, m_resultDatas[m_loopCount].targetValue, (int)part_c);
						m_ScoutDirector2D.SetTime(e2dSetTime);
					}
				}
			}
		}

		// Plays once per result, each time INIT runs.
		Sound.Play(Sound.JINGLE.ID_005);

		m_state = State.MAIN;
	}

	private void procMain()
	{
		// Results before the last one switch after eLoopTime plus the extension, and the last one
		// waits for eTotalTime instead. For example, with two results, index 0 advances at 2.25 s
		// and index 1 then runs for 4.5 s.
		if (m_resultDatas != null && (m_loopCount + 1) < m_resultDatas.Count)
		{
			if (IsPause != true && (m_time >= (eLoopTime + mLoopExtendedTime)))
			{
				// retryも考えてiTweenだけは初期化（※パーティクルの都合上） 
				reset(); 

				// Order matters: reset hides the old index's objects before the increment, and
				// initialize then restarts the clock for the new index.
				m_loopCount++;

				initialize();

				m_state = State.INIT;
			}
		}
		else if (m_time >= eTotalTime)
		{
			// Freezes the tweens so the final pose holds while the caller reacts to IsEnd.
			allPause();

			m_state = State.TERM;
		}
	}

	private void procTerm()
	{
		m_term = true;

		// m_term stays true, and IDLE does nothing until the next enable.
		m_state = State.IDLE;
	}

	private void allPause()
	{
		// Only active children are found, as GetComponentsInChildren skips inactive ones by
		// default.
		var al = gameObject.GetComponentsInChildren<iTweenEvent>();
		if (al != null)
		{
			for (int i = 0; i < al.Length; i++)
			{
				if (al[i] != null)
				{
					iTween.Pause(al[i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Replays iTweenEvents and rewinds particle systems on active children, then hides the current
	/// result's objects; it must run before m_loopCount moves on.
	/// </summary>
	private void reset()
	{
		// iTween使ってるものだけ再生
		var alist = gameObject.GetComponentsInChildren<iTweenEvent>();
		if (alist != null)
		{
			for (int i = 0; i < alist.Length; i++)
			{
				if (alist[i] != null)
				{
					alist[i].Play();
				}
			}
		}

		// 設定によっていろいろ変わるオブジェは時間を0に
		var plist = gameObject.GetComponentsInChildren<ParticleSystem>();
		if (plist != null)
		{
			for (int i = 0; i < plist.Length; i++)
			{
				if (plist[i] != null)
				{
					plist[i].time = 0;
				}
			}
		}

		if (m_resultDatas != null && m_loopCount < m_resultDatas.Count)
		{
			if (m_resultDatas[m_loopCount] != null)
			{
				if (m_resultDatas[m_loopCount].footballer != null)
				{
					m_resultDatas[m_loopCount].footballer.gameObject.SetActive(false);
				}

				if (m_resultDatas[m_loopCount].mobPlayer != null)
				{
					m_resultDatas[m_loopCount].mobPlayer.gameObject.SetActive(false);
				}

				if (m_resultDatas[m_loopCount].coach != null)
				{
					m_resultDatas[m_loopCount].coach.gameObject.SetActive(false);
				}

				if (m_resultDatas[m_loopCount].trainer != null)
				{
					m_resultDatas[m_loopCount].trainer.gameObject.SetActive(false);
				}

				if (m_resultDatas[m_loopCount].imageItem != null)
				{
					m_resultDatas[m_loopCount].imageItem.gameObject.SetActive(false);
				}
			}
		}
	}

	private void clear()
	{
		// Stops pending Init coroutines first, so none of them appends after the list is dropped.
		StopAllCoroutines();

		if (m_resultDatas != null)
		{
			for (int i = 0; i < m_resultDatas.Count; i++)
			{
				if (m_resultDatas[i] != null)
				{
					if (m_resultDatas[i].footballer != null)
					{
						// Each model is reactivated and then destroyed, while item images only
						// lose their texture.
						m_resultDatas[i].footballer.gameObject.SetActive(true);
						Destroy(m_resultDatas[i].footballer.gameObject);
					}

					if (m_resultDatas[i].mobPlayer != null)
					{
						m_resultDatas[i].mobPlayer.gameObject.SetActive(true);
						Destroy(m_resultDatas[i].mobPlayer.gameObject);
					}

					if (m_resultDatas[i].coach != null)
					{
						m_resultDatas[i].coach.gameObject.SetActive(true);
						Destroy(m_resultDatas[i].coach.gameObject);
					}

					if (m_resultDatas[i].trainer != null)
					{
						m_resultDatas[i].trainer.gameObject.SetActive(true);
						Destroy(m_resultDatas[i].trainer.gameObject);
					}

					if (m_resultDatas[i].imageItem != null)
					{
						m_resultDatas[i].imageItem.texture = null;
					}
				}

				m_resultDatas[i] = null;
			}

			// Leaves the list null, so Init() must run again before new results can be added.
			m_resultDatas = null;
		}
	}
}
