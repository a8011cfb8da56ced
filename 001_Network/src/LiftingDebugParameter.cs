/*
 * Lets the inspector edit crossfade values between pairs of player animations and step through a
 * list of motions. OnValidate runs only before Start. It copies each setting's base info from
 * LiftingDefineManager.FadeList. InitMotion writes the inspector values back into FadeList and
 * then resets the motion cursor, which SetNextMotionDebug advances. Both map a (pre, next) pair to
 * the FadeList index pre * 33 + next.
 */
using UnityEngine;
using Lifting;

public class LiftingDebugParameter : MonoBehaviour {

	[Range(0.0f, 5.0f)]
	public float eTimeScale;

	//使用モーション
	public PlayerAnim[] eMotionList;
	/// <summary>
	/// Index in eMotionList of the motion currently loaded as the next one.
	/// </summary>
	private int m_id;

	//設定データ
	public MotionSetting[] eMotionSetting;
	/// <summary>
	/// Set in Start, so OnValidate stops refreshing base info once the component is running.
	/// </summary>
	private bool m_isRunning;

	private PlayerAnim m_anim = PlayerAnim.Invalid;
	public PlayerAnim mAnim{
		get{ return m_anim; }
	}
	private PlayerAnim m_nextAnim = PlayerAnim.Invalid;
	public PlayerAnim mNextAnim{
		get{ return m_nextAnim; }
	}

	void Start(){
		m_isRunning = true;
	}

	void OnValidate(){
		if(!m_isRunning && eMotionSetting != null){
			int totalMotion = LiftingDefineManager.FadeList.Length;
			foreach (MotionSetting setting in eMotionSetting) {
				if(setting.preAnim == PlayerAnim.Invalid || setting.nextAnim == PlayerAnim.Invalid){
					continue;
				}
				int preVal = (int)setting.preAnim;
				//対応づいたモーションにデータアニメーションが必要
				if(preVal >= 33){
					AnimData preData =  LiftingDefineManager.MotionList[preVal];
					preVal = preData.mReverseID;
				}

				int nextVal = (int)setting.nextAnim;
				//対応づいたモーションにデータアニメーションが必要
				if(nextVal >= 33){
					AnimData nextData =  LiftingDefineManager.MotionList[nextVal];
					nextVal = nextData.mReverseID;
				}

				int val = preVal * 33 + nextVal;
				// A negative reverse id gives a negative index, and too large a pair overruns
				// FadeList. Both are skipped.
				if(val < 0 || val >= totalMotion) continue;
				setting.SetBaseInfo(
					LiftingDefineManager.FadeList[val]
				);
			}
		}
	}

	/// <summary>
	/// CrossFade初期化
	/// <para>リストから排除された場合には、自動値を代入します。</para>
	/// </summary>
	private void SetCrossFadeSetting(){
		if(eMotionSetting != null){
			int totalMotion = LiftingDefineManager.FadeList.Length;
			foreach (MotionSetting setting in eMotionSetting) {
				bool framechange = false;
				// An inactive setting with base info puts that base info back into FadeList. An
				// inactive one without it is skipped. An active one overwrites the entry with its
				// inspector values.
				if(!setting.active && setting.GetBaseInfo() != null){
					framechange = true;
				}else if(!setting.active || setting.preAnim == PlayerAnim.Invalid || setting.nextAnim == PlayerAnim.Invalid){
					continue;
				}
		
				int preVal = (int)setting.preAnim;
				//対応づいたモーションにデータアニメーションが必要
				if(preVal >= 33){
					AnimData preData =  LiftingDefineManager.MotionList[preVal];
					preVal = preData.mReverseID;
				}

				int nextVal = (int)setting.nextAnim;
				//対応づいたモーションにデータアニメーションが必要
				if(nextVal >= 33){
					AnimData nextData =  LiftingDefineManager.MotionList[nextVal];
					nextVal = nextData.mReverseID;
				}

				int val = preVal * 33 + nextVal;
				if(val < 0 || val >= totalMotion) continue;


				if(framechange){
					LiftingDefineManager.FadeList[val] = setting.GetBaseInfo();
				}else{
					//変化を毎度描いてたら発狂するので、とりあえず旧値で代用
					CrossFadeInfo info = LiftingDefineManager.FadeList[val];
					float time = info.mTime;	

					// Inspector values are percents, so a start of 50 becomes 0.5. The time stays
					// at the entry's existing mTime.
					float start = (float)setting.start/100;
					float fade = (float)setting.fade/100;
					float offset = (float)setting.offset/100;
					float hit = (float)setting.hit/100;

					// Argument order is time, start, fade, offset, hit, matching the constructor.
					CrossFadeInfo _info = new CrossFadeInfo(time,start,fade,offset,hit);
					LiftingDefineManager.FadeList[val] = _info;
				}
			}
		}
	}

	/// <summary>
	/// モーションリストを最初から
	/// </summary>
	public void InitMotion(){
		m_id = 0;
		m_anim = PlayerAnim.Invalid;
		m_nextAnim = PlayerAnim.Invalid;
		// FadeList is updated before the cursor is reset, so the first transition already uses the
		// edited values.
		SetCrossFadeSetting();
		//[TEST]
		if(eMotionList != null && eMotionList.Length > 0){
			m_anim = eMotionList[m_id];
			// With a single-element list, m_nextAnim stays Invalid.
			if(m_id+1<eMotionList.Length){
				m_id++;
				m_nextAnim = eMotionList[m_id];
			}
		}
	}

	/// <summary>
	/// 次のモーション指定
	/// </summary>
	/// <returns><c>false</c>次データが限界,<c>true</c> 次データの指定継続</returns>
	public bool SetNextMotionDebug(){
		// The pending next motion becomes the current one before the cursor moves.
		m_anim = m_nextAnim;
		//[TEST]
		m_id++;
		// With three motions, InitMotion loads 0 and 1. The first call loads 2 and returns true.
		// The second call returns false and leaves m_nextAnim at 2.
		if(m_id < eMotionList.Length){//終端 + 1 までなのだ
			m_nextAnim = eMotionList[m_id];
			return true;
		}
		return false;
	}
}
