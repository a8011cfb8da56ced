using System;
using UnityEngine;
using Lifting;

/// <summary>
/// リフティング (個人練) の定義。モーションの一覧、モーション間のクロスフェード、レベル、スコア、
/// ゲージ、チャンスボールの値を持つ。
/// The motions are the Lifting.PlayerAnim values; a motion "A_B" moves the ball from mark A to
/// mark B (RF = right foot, LS = left shoulder, …) and the left-side motions (33 and up) are the
/// mirrors of the right-side ones. The cross fades form a 33 by 33 table of the right-side
/// motions (previous * 33 + next), which a left-side motion reads through its mirror.
/// </summary>
public class LiftingDefineManager
{
	/// <summary>
	/// リフティングのアニメーションのアセットバンドル
	/// </summary>
	public static readonly string ASSET_BUNDLE_PATH = "animator_lifting";

	/// <summary>
	/// 右側のモーションの数 (左側は mReverseID で右側を引く)
	/// </summary>
	private const int RIGHT_MOTION_NUM = (int)PlayerAnim.RightMax;

	// モーション名の部位の略号 (Mark 順)
	private static readonly string[] MARK_NAMES = { "Head", "RS", "LS", "RK", "LK", "RF", "LF" };

	public static AnimData[] MotionList = CreateMotionList();
	public static CrossFadeInfo[] FadeList = CreateFadeList();

	private static LiftingDefineManager s_instance;

	public static LiftingDefineManager mInstance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new LiftingDefineManager();
				s_instance.InitData();
			}
			return s_instance;
		}
	}

	// レベル : このコンボ数以上でそのレベル (LEVEL_COMBO_TBL[0] がレベル0)
	public int[] LEVEL_COMBO_TBL = { 0, 10, 20, 35, 50 };
	// レベルごとの再生速度 (最初のレベルはリセット後の速さ 0.8)
	public float[] LEVEL_SPEED_TBL = { 0.8f, 1.1f, 1.2f, 1.35f, 1.5f };
	// 評価 (ca.ce の値) ごとのスコア : 通常/トリック
	public int[] SCORE_TBL = { 0, 10, 30, 50 };
	public int[] TRICK_SCORE_TBL = { 0, 20, 60, 100 };
	// コンボ 10 回ごとのボーナス : 通常/トリック
	public int COMBO_SCORE_STEP = 10;
	public int COMBO_SCORE = 10;
	public int TRICK_COMBO_SCORE = 20;
	// チャンスボールの出る確率 (%)
	public int CHANCE_BALL_PROBABILITY = 10;

	// トリックゲージの最大と評価ごとの加算
	public int mGuageMax;
	public int[] mGuageAdd;
	// チャンスボールの倍率 [0]:通常 [1]:チャンスボール
	public float[] mChanceBallRate;

	/// <summary>
	/// 個別トレの値を初期値に戻す
	/// </summary>
	public void InitData()
	{
		mGuageMax = 100;
		mGuageAdd = new int[] { 0, 5, 10, 15 };
		mChanceBallRate = new float[] { 1f, 2f };
	}

	/// <summary>
	/// 評価ごとのスコア
	/// </summary>
	public int GetScore(A.ca.ce grade, bool is_trick)
	{
		int[] tbl = is_trick ? TRICK_SCORE_TBL : SCORE_TBL;
		int index = (int)grade;
		if (index < 0 || index >= tbl.Length)
		{
			return 0;
		}
		return tbl[index];
	}

	/// <summary>
	/// コンボのボーナス (COMBO_SCORE_STEP 回ごと)
	/// </summary>
	public int GetComboScore(int combo, bool is_trick)
	{
		if (combo <= 0 || COMBO_SCORE_STEP <= 0 || combo % COMBO_SCORE_STEP != 0)
		{
			return 0;
		}
		return is_trick ? TRICK_COMBO_SCORE : COMBO_SCORE;
	}

	/// <summary>
	/// コンボ数からレベル
	/// </summary>
	public int GetLevel(int combo)
	{
		int level = 0;
		for (int i = 0; i < LEVEL_COMBO_TBL.Length; ++i)
		{
			if (combo >= LEVEL_COMBO_TBL[i])
			{
				level = i;
			}
		}
		return level;
	}

	/// <summary>
	/// レベルの再生速度
	/// </summary>
	public float GetSpeed(int level)
	{
		if (level < 0)
		{
			level = 0;
		}
		if (level >= LEVEL_SPEED_TBL.Length)
		{
			level = LEVEL_SPEED_TBL.Length - 1;
		}
		return LEVEL_SPEED_TBL[level];
	}

	/// <summary>
	/// 次のボールをチャンスボールにするか (抽選)
	/// </summary>
	public bool IsChanceBall()
	{
		return UnityEngine.Random.Range(0, 100) < CHANCE_BALL_PROBABILITY;
	}

	/// <summary>
	/// ボールを from から to へ運ぶモーション。無ければ Invalid。
	/// </summary>
	public static PlayerAnim GetPlayAnim(Mark from, Mark to)
	{
		for (int i = 0; i < MotionList.Length; ++i)
		{
			if (MotionList[i].mMark == from && MotionList[i].mNextMark == to)
			{
				return (PlayerAnim)i;
			}
		}
		return PlayerAnim.Invalid;
	}

	/// <summary>
	/// モーション間のクロスフェード (左側は右側の反転を引く)
	/// </summary>
	public static CrossFadeInfo GetFadeInfo(PlayerAnim pre, PlayerAnim next)
	{
		int preVal = ToRightMotion(pre);
		int nextVal = ToRightMotion(next);
		int val = preVal * RIGHT_MOTION_NUM + nextVal;
		if (preVal < 0 || nextVal < 0 || val >= FadeList.Length)
		{
			return new CrossFadeInfo(FadeList[0]);
		}
		return FadeList[val];
	}

	private static int ToRightMotion(PlayerAnim anim)
	{
		int val = (int)anim;
		if (val >= RIGHT_MOTION_NUM && val < MotionList.Length)
		{
			val = MotionList[val].mReverseID;
		}
		return val;
	}

	/// <summary>
	/// PlayerAnim の名前からモーション一覧を作る。"A_B" は A から B へ、KickUp は右足/左足へ蹴り上げる。
	/// </summary>
	private static AnimData[] CreateMotionList()
	{
		AnimData[] list = new AnimData[(int)PlayerAnim.Max];
		for (int i = 0; i < list.Length; ++i)
		{
			string name = Enum.GetName(typeof(PlayerAnim), (PlayerAnim)i);
			if (i == (int)PlayerAnim.KickUpLeft)
			{
				name = PlayerAnim.KickUpLeft.ToString();
			}

			Mark mark = Mark.Invalid;
			Mark next = Mark.Invalid;
			string[] parts = name.Split('_');
			if (parts.Length == 2)
			{
				mark = ToMark(parts[0]);
				next = ToMark(parts[1]);
			}
			else if (name == "KickUpRight")
			{
				next = Mark.RightFoot;
			}
			else if (name == "KickUpLeft")
			{
				next = Mark.LeftFoot;
			}
			else if (name.StartsWith("Trick"))
			{
				// トリックは蹴った足に戻る
				mark = name.EndsWith("Right") ? Mark.RightFoot : Mark.LeftFoot;
				next = mark;
			}

			list[i] = new AnimData(name, ReverseID(name, i), mark, next);
		}
		return list;
	}

	/// <summary>
	/// 左右を入れ替えたモーションの番号 (無ければ -1)
	/// </summary>
	private static int ReverseID(string name, int self)
	{
		string reverse;
		if (name.EndsWith("Right"))
		{
			reverse = name.Substring(0, name.Length - 5) + "Left";
		}
		else if (name.EndsWith("Left"))
		{
			reverse = name.Substring(0, name.Length - 4) + "Right";
		}
		else
		{
			string[] parts = name.Split('_');
			if (parts.Length != 2)
			{
				return -1;
			}
			reverse = Mirror(parts[0]) + "_" + Mirror(parts[1]);
		}

		if (Enum.IsDefined(typeof(PlayerAnim), reverse))
		{
			int id = (int)(PlayerAnim)Enum.Parse(typeof(PlayerAnim), reverse);
			return (id == (int)PlayerAnim.RightMax && reverse != "KickUpLeft") ? -1 : id;
		}
		return -1;
	}

	private static string Mirror(string mark)
	{
		if (mark.StartsWith("R")) return "L" + mark.Substring(1);
		if (mark.StartsWith("L")) return "R" + mark.Substring(1);
		return mark;
	}

	private static Mark ToMark(string name)
	{
		int index = Array.IndexOf(MARK_NAMES, name);
		return (index < 0) ? Mark.Invalid : (Mark)index;
	}

	/// <summary>
	/// 右側モーション同士のクロスフェード。すべて自動値 (0.5秒、80%で次へ、20%のフェード、ヒット50%)。
	/// </summary>
	private static CrossFadeInfo[] CreateFadeList()
	{
		CrossFadeInfo[] list = new CrossFadeInfo[RIGHT_MOTION_NUM * RIGHT_MOTION_NUM];
		for (int i = 0; i < list.Length; ++i)
		{
			list[i] = new CrossFadeInfo(30, 80, 20, 0, 50);
		}
		return list;
	}
}
