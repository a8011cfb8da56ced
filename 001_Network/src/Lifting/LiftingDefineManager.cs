/*
 * Holds two data records for lifting animations. AnimData names an animator state and carries a
 * reverse id plus two marks. CrossFadeInfo stores the crossfade values time, start, fade, offset
 * and hit, built from scaled ints, floats, doubles or another instance.
 */
using UnityEngine;

namespace Lifting{
	//アニメーションデータ
	public class AnimData {
		public string mStateName;
		public int mReverseID;
		public Mark mMark;
		public Mark mNextMark;

		public AnimData(string _name, int _reverse, Mark _mark = Mark.Invalid, Mark _next = Mark.Invalid){
			mStateName = _name;
			mReverseID = _reverse;
			mMark = _mark;
			mNextMark = _next;
		}

		/// <summary>
		/// A reverse exists only when mReverseID is zero or more, so any negative id such as -1
		/// means none.
		/// </summary>
		public bool HasReverse(){
			if(mReverseID >= 0){
				return true;
			}
			return false;
		}
	}

	//移行データ
	[System.Serializable]
	public class CrossFadeInfo {
		public float mTime;
		public float mStart;
		public float mFadeTime;
		public float mOffset;
		public float mHit;

		/// <summary>
		/// Integer input is scaled: time is divided by 60, so 30 becomes 0.5, and the other four
		/// are divided by 100, so 25 becomes 0.25.
		/// </summary>
		public CrossFadeInfo(int time, int start, int fade, int offset, int hit){
			mTime = time / 60f;
			mFadeTime = fade / 100f;
			mOffset = offset / 100f;
			mStart = start / 100f;
			mHit = hit / 100f;
		}

		public CrossFadeInfo(float time, float start, float fade, float offset, float hit){
			mTime = time;
			mFadeTime = fade;
			mOffset = offset;
			mStart = start;
			mHit = hit;
		}

		public CrossFadeInfo(double time, double start, double fade, double offset, double hit){
			mTime = (float)time;
			mFadeTime = (float)fade;
			mOffset = (float)offset;
			mStart = (float)start;
			mHit = (float)hit;
		}

		/// <summary>
		/// Copies all five fields. A null source leaves every field at zero.
		/// </summary>
		public CrossFadeInfo(CrossFadeInfo _info){
			if(_info != null){
				mTime = _info.mTime;
				mFadeTime = _info.mFadeTime;
				mOffset = _info.mOffset;
				mStart = _info.mStart;
				mHit = _info.mHit;
			}
		}
	}
}
