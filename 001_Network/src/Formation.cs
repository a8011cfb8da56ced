/*
 * Singleton MonoBehaviour that holds every formation's field-player slot positions plus
 * per-formation names, position bonuses, offense priorities and defense adjustments. GetInstance
 * creates a GameObject under TeamManager's object, and Awake on that new component registers the
 * singleton, builds the slot coordinates and then loads the rest of each formation's data from
 * FormationDataManager. The static helpers map a position-bonus index to a 1-based id and a
 * formation index to the size of its back line. OnDestroy clears the singleton only when the
 * registered instance is the one going away, so a later GetInstance builds a fresh one.
 */
using System;
using UnityEngine;

public class Formation : MonoBehaviour
{
    /// <summary>
    /// The enum value is the index into mFormations, mPositionBonus, mNames and the priority
    /// tables; getFormationData reads the database record at value + 1. All (32) is the count and
    /// sizes the arrays.
    /// </summary>
    public enum FormationType
    {
        _4_4_2F,// 0
        _4_4_2D,// 1
        _4_2_2_2,        // 2
        _4_3_1_2,      // 3
        _4_1_3_2,      // 4
        _4_3_3F,       // 5
        _4_2_1_3, // 6
        _4_1_2_3, // 7
        _4_4_1_1,        // 8
        _4_2_3_1,      // 9
        _4_3_2_1,      // 10
        _3_4_1_2,// 11
        _3_3_2_2,        // 12
        _3_2_3_2,      // 13
        _3_4_3F,       // 14
        _3_4_3D,       // 15
        _3_2_2_3, // 16
        _3_3_1_3, // 17
        _3_4_2_1,        // 18
        _3_2_4_1,      // 19
        _3_2_5_0,      // 20
        _4_2_4_0, // 21
        _3_3_4_0, // 22
        _4_1_5_0,        // 23
        _5_1_3_1,      // 24
        _5_2_2_1,      // 25
        _5_3_1_1,      // 26
        _5_4_1D,       // 27
        _5_4_1F,       // 28
        _5_1_2_2, // 29
        _5_2_1_2, // 30
        _5_3_2F,        // 31

        All = 32,
    };

    /// <summary>
    /// GetPositionBonusID turns these 0-based values into ids 1 to 18; All (18) marks the end of
    /// the valid range.
    /// </summary>
    public enum PositionBonus
    {
        CenterBack,		             // センターバック	  　　　                   CB      	    
        LeftSideBack,	             // 左サイドバック 　　                        SB	            
        RightSideBack,	             // 右サイドバック　　                       SB
        DeffensiveHalf,	             // ディフェンシブハーフ                     DMF
        CenterHalf,		             // センターハーフ                           CMF
        LeftMidFielder,	             // 左ミッドフィールダー                     MF
        RightMidFielder,             // 右ミッドフィールダー                     MF
        LeftSideHalf,	             // 左サイドハーフ                           SH
        RightSideHalf,	             // 右サイドハーフ                           SH
        LeftSideAttacker,            // 左サイドアタッカー                       FW
        RightSideAttacker,           // 右サイドアタッカー                       FW
        OffensiveHalf,	             // オフェンシブハーフ                       OMF
        ShadowStriker,	             // シャドーストライカー                     FW
        Forward,		             // フォワード                               FW
        LeftWing,		             // 左ウイング                               WG
        RightWing,	                 // 右ウイング                               WG
        CenterForward,               // センターフォワード                       CF
        Striker,		             // ストライカー                             FW
        All = 18,
    };

    /// <summary>
    /// Squad sizes and the position id ranges of a team: field players hold 0 to 9, the bench
    /// BENCH_PLAYER_OFFSET onward and the reserves RESERVE_PLAYER onward.
    /// </summary>
    public enum SpecialNum
    {
        FIELD_PLAYER = 10,
        BENCH_PLAYER = 5,
        BENCH_PLAYER_OFFSET = 10,
        RESERVE_PLAYER = 15,
    };

    public static Formation mInstance {
        get { return GetInstance (); }
    }

    /// <summary>
    /// Each row holds ten slot positions, one per FIELD_PLAYER, indexed by FormationType.
    /// </summary>
    public Vector2[][] mFormations = new Vector2[(int)FormationType.All][];
    public int[][] mPositionBonus = new int[(int)FormationType.All][];
    private static Formation m_instance = null;
    public static String[] mNames = new String[(int)FormationType.All];
    /// <summary>
    /// Sized 203, while getFormationData fills only the first 32 entries; the rest stay null.
    /// </summary>
    public static int[][] mOffensePriority = new int[203][];
    public static int[][] mDefenseAdjustment = new int[203][];
    /// <summary>
    /// AddComponent runs Awake on the new component at once, and Awake sets m_instance, so the
    /// value returned here is already set. TeamManager.mInstance must be available, since the new
    /// object is parented under its GameObject.
    /// </summary>
    public static Formation GetInstance()
    {
        if (m_instance == null)
        {
            GameObject obj = new GameObject();
            obj.AddComponent<Formation>();
            obj.name = "Formation";
            obj.transform.SetParent(TeamManager.mInstance.gameObject.transform);
        }
		return m_instance;
	}
	
	/// <summary>
	/// Destroys the whole GameObject and clears the static at once, so the next GetInstance builds
	/// a new instance; with no instance it does nothing.
	/// </summary>
	public static void DestroyManager()
	{
		if (m_instance == null)
		{
			return;
		}
		UnityEngine.Object.Destroy(m_instance.gameObject);
		m_instance = null;
	}

    /// <summary>
    /// Shifts a valid index up by one and returns 0 for anything out of range: 0 gives 1, 17 gives
    /// 18, while -1 or 18 gives 0.
    /// </summary>
    public static int GetPositionBonusID(int _id)
    {
        if( _id < 0 || (int)PositionBonus.All<=_id) return 0;
        return _id + 1;
    }

	private void Awake()
	{
		// A second instance destroys its own GameObject and returns before any data is built, so
		// the first one stays the singleton.
		if (m_instance != null)
		{
            UnityEngine.Object.Destroy(this.gameObject);
			return;
		}
		m_instance = this;

		// Shared slot coordinates. The first component runs from 5 to 26, and the second is
		// mirrored around 0 for left and right pairs, for example lsb (6,-8) and rsb (6,8).
		Vector2 gk  = new Vector2( 5f,  0);
		Vector2 lb  = new Vector2( 5f, -6f);
		Vector2 rb  = new Vector2( 5f,  6f);
		Vector2 lcb = new Vector2( 5f, -2.5f);
		Vector2 rcb = new Vector2( 5f,  2.5f);

		Vector2 lw  = new Vector2( 5f, -4);
		Vector2 rw  = new Vector2( 5f,  4);
		Vector2 lsb = new Vector2( 6,  -8);
		Vector2 rsb = new Vector2( 6,   8);

		Vector2 lmf1 = new Vector2(12, -2.5f);
		Vector2 rmf1 = new Vector2(12,  2.5f);

		Vector2 lmf2 = new Vector2(16, -2.5f);
		Vector2 rmf2 = new Vector2(16,  2.5f);

		Vector2 lmf3 = new Vector2(14, -6);
		Vector2 rmf3 = new Vector2(14,  6);

		Vector2 cmf  = new Vector2(12,  0);
		Vector2 lsmf = new Vector2(16, -8);
		Vector2 rsmf = new Vector2(16,  8);

		Vector2 cof  = new Vector2(19.5f, 0f);
		Vector2 lsof = new Vector2(19.5f, -6f);
		Vector2 rsof = new Vector2(19.5f,  6f);

		Vector2 lomf = new Vector2(26, -2.5f);
		Vector2 romf = new Vector2(26,  2.5f);

		Vector2 ocf  = new Vector2(26,  0);
		Vector2 lssf = new Vector2(24, -6);
		Vector2 rssf = new Vector2(24,  6);

        /* 4 */
        mFormations[(int)FormationType._4_4_2F] = new Vector2[]{lcb,rcb,lsb,rsb			  ,lmf2,rmf2,lsmf,rsmf,lomf,romf};
        mFormations[(int)FormationType._4_4_2D] = new Vector2[]{lcb,rcb,lsb,rsb,cmf       ,lsmf,rsmf,cof                         ,lomf,romf};		    
        mFormations[(int)FormationType._4_2_2_2] = new Vector2[]{lcb,rcb,lsb,rsb,lmf1+new Vector2(1,-1),rmf1+new Vector2(1,1),lsmf+new Vector2(3,0),rsmf+new Vector2(3,0),lomf,romf};
        mFormations[(int)FormationType._4_3_1_2] = new Vector2[]{lcb,rcb,lsb,rsb,lmf3,cmf       ,rmf3       ,cof                         ,lomf,romf};			
        mFormations[(int)FormationType._4_1_3_2] = new Vector2[]{lcb,rcb,lsb,rsb,cmf       ,lsof+new Vector2(-1,0),cof+new Vector2(-1,0),rsof+new Vector2(-1,0),lomf,romf}; 
        mFormations[(int)FormationType._4_3_3F] = new Vector2[]{lcb,rcb,lsb,rsb,lmf3+new Vector2(1,0),cmf+new Vector2(3,0),rmf3+new Vector2(1,0),lssf,rssf,ocf};
        mFormations[(int)FormationType._4_2_1_3] = new Vector2[]{lcb,rcb,lsb,rsb,lmf1,rmf1,cof                         ,lssf,rssf,ocf};
        mFormations[(int)FormationType._4_1_2_3] = new Vector2[]{lcb,rcb,lsb,rsb,cmf+new Vector2(-1,0),lsof+new Vector2(-2,2),rsof+new Vector2(-2,-2),lssf,rssf,ocf};
        mFormations[(int)FormationType._4_4_1_1] = new Vector2[]{lcb,rcb,lsb,rsb,lmf1,rmf1               ,lsmf,rsmf,cof                         ,ocf};
        mFormations[(int)FormationType._4_2_3_1] = new Vector2[]{lcb,rcb,lsb,rsb,lmf1,rmf1               ,lsof,cof,rsof                         ,ocf};
        mFormations[(int)FormationType._4_3_2_1] = new Vector2[]{lcb,rcb,lsb,rsb,lmf3,cmf,rmf3               ,lsof+new Vector2(0,2),rsof+new Vector2(0,-2),ocf};

        /* 3 */
        mFormations[(int)FormationType._3_4_1_2] = new Vector2[]{lb,gk,rb,lmf1,rmf1				  ,lsmf,rsmf,cof                          ,lomf,romf};
        mFormations[(int)FormationType._3_3_2_2] = new Vector2[]{lb,gk,rb,cmf             ,lsmf+new Vector2(-1,0),rsmf+new Vector2(-1,0),lsof+new Vector2(0,2),rsof+new Vector2(0,-2),lomf,romf};
        mFormations[(int)FormationType._3_2_3_2] = new Vector2[]{lb,gk,rb,lmf1,rmf1,lsof     ,cof       ,rsof         ,lomf,romf};
        mFormations[(int)FormationType._3_4_3F] = new Vector2[]{lb,gk,rb,lmf2+new Vector2(-1,0),rmf2+new Vector2(-1,0),lsmf+new Vector2(-1,0),rsmf+new Vector2(-1,0),lssf,rssf,ocf};
        mFormations[(int)FormationType._3_4_3D] = new Vector2[]{lb,gk,rb,cmf            ,lsmf,rsmf,cof                         ,lssf,rssf,ocf};
        mFormations[(int)FormationType._3_2_2_3] = new Vector2[]{lb,gk,rb,lmf1+new Vector2(1,-1),rmf1+new Vector2(1,1),lsof+new Vector2(0,2)         ,rsof+new Vector2(0,-2),lssf,rssf,ocf};
        mFormations[(int)FormationType._3_3_1_3] = new Vector2[]{lb,gk,rb,lmf3,cmf                ,rmf3              ,cof                         ,lssf,rssf,ocf};
        mFormations[(int)FormationType._3_4_2_1] = new Vector2[]{lb,gk,rb,lmf1,rmf1             ,lsmf+new Vector2(-1,0),rsmf+new Vector2(-1,0),lsof+new Vector2(0,2),rsof+new Vector2(0,-2),ocf};
        mFormations[(int)FormationType._3_2_4_1] = new Vector2[]{lb,gk,rb,lmf1,rmf1             ,lsmf+new Vector2(2,0),rsmf+new Vector2(2,0),lsof+new Vector2(0,2),rsof+new Vector2(0,-2),ocf};
        mFormations[(int)FormationType._3_2_5_0] = new Vector2[]{lb,gk,rb,lmf1,rmf1,lsof+new Vector2(-2,0),rsof+new Vector2(-2,0),cof+new Vector2(2,0),lssf,rssf};
        mFormations[(int)FormationType._4_2_4_0] = new Vector2[]{lcb,rcb,lsb,rsb,lmf1,rmf1,lsof+new Vector2(0,2), rsof+new Vector2(0,-2), lssf, rssf};
        mFormations[(int)FormationType._3_3_4_0] = new Vector2[]{lb,gk,rb,cmf,lsmf+new Vector2(-2,0), rsmf+new Vector2(-2,0), lsof+new Vector2(0,2), rsof+new Vector2(0,-2), lssf, rssf};
        mFormations[(int)FormationType._4_1_5_0] = new Vector2[]{lcb,rcb,lsb,rsb,cmf,lsof+new Vector2(-2,0), rsof+new Vector2(-2,0), cof, lssf, rssf};

        /* 5 */
        mFormations[(int)FormationType._5_1_3_1] = new Vector2[]{lw,gk,rw,lsb,rsb,cmf            ,lsof                         ,cof,rsof,ocf};
        mFormations[(int)FormationType._5_2_2_1] = new Vector2[]{lw,gk,rw,lsb,rsb,lmf1,rmf1                   ,lsof+new Vector2(0,2),rsof+new Vector2(0,-2),ocf};
        mFormations[(int)FormationType._5_3_1_1] = new Vector2[]{lw,gk,rw,lsb,rsb,lmf3,cmf                  ,rmf3                ,cof,ocf};
        mFormations[(int)FormationType._5_4_1D] = new Vector2[]{lw,gk,rw,lsb,rsb,cmf      ,lsmf,rsmf,cof                         ,ocf};		
        mFormations[(int)FormationType._5_4_1F] = new Vector2[]{lw,gk,rw,lsb,rsb,lmf2,rmf2      ,lsmf,rsmf                         ,ocf};		
        mFormations[(int)FormationType._5_1_2_2] = new Vector2[]{lw,gk,rw,lsb,rsb,cmf      ,lsof                                   ,rsof,lomf,romf};
        mFormations[(int)FormationType._5_2_1_2] = new Vector2[]{lw,gk,rw,lsb,rsb,lmf1,rmf1         ,cof    ,lomf, romf};
        mFormations[(int)FormationType._5_3_2F] = new Vector2[]{lw,gk,rw,lsb,rsb,lmf3+new Vector2(1,0),cmf+new Vector2(3,0)                  ,rmf3+new Vector2(1,0)                ,lomf,romf};
		
        // Runs after the slot arrays are filled and needs FormationDataManager to already have the
        // formation records loaded.
        getFormationData();
    }
	
	public void OnApplicationQuit()
	{
		// Quitting uses the same teardown as destruction.
		OnDestroy();
	}

	public void OnDestroy()
	{
		// The check stops a duplicate destroyed in Awake from clearing the real singleton. Destroy
		// here removes only this component, not its GameObject, unlike DestroyManager.
		if( m_instance == this )
		{
			Destroy(m_instance);
			m_instance = null;
		}
	}

    private void getFormationData()
    {
        for (int i = 0; i < (int)Formation.FormationType.All; ++i)
        {
            // Formation type i reads database record i + 1, so type 0 (_4_4_2F) uses record 1.
            FormationData fomation_data = DataBase.ManagerBase<FormationDataManager, FormationData>.Get(i + 1);
            mNames[i] = fomation_data.name;
            mPositionBonus[i] = fomation_data.position_bonus;
            mOffensePriority[i] = fomation_data.offense_priority;
            mDefenseAdjustment[i] = fomation_data.defense_adjustment;
        }
    }

	/// <summary>
	/// Returns the back-line size given by each formation's first number: 5, 4 or 3. For example
	/// _4_2_4_0 (21) returns 4 and _3_2_5_0 (20) returns 3. Any other id, including All (32) or a
	/// negative value, throws.
	/// </summary>
	public static int GetLastLineNum( int _formation_id )
	{
		int rc = 0;

		switch( _formation_id )
		{
		case (int)FormationType._5_1_3_1:
		case (int)FormationType._5_2_2_1:
		case (int)FormationType._5_3_1_1:
		case (int)FormationType._5_4_1D:
		case (int)FormationType._5_4_1F:
		case (int)FormationType._5_1_2_2:
		case (int)FormationType._5_2_1_2:
		case (int)FormationType._5_3_2F:
			{
				rc = 5;
				break;
			}
		case (int)FormationType._4_4_2F:
		case (int)FormationType._4_4_2D:
		case (int)FormationType._4_2_2_2:
		case (int)FormationType._4_3_1_2:
		case (int)FormationType._4_1_3_2:
		case (int)FormationType._4_3_3F:
		case (int)FormationType._4_2_1_3:
		case (int)FormationType._4_1_2_3:
		case (int)FormationType._4_4_1_1:
		case (int)FormationType._4_2_3_1:
		case (int)FormationType._4_3_2_1:
		// These two sit among the back-three values in the enum but are grouped here with the
		// back-four formations.
		case (int)FormationType._4_1_5_0:
		case (int)FormationType._4_2_4_0:
			{
				rc = 4;
				break;
			}
		case (int)FormationType._3_4_1_2:
		case (int)FormationType._3_3_2_2:
		case (int)FormationType._3_2_3_2:
		case (int)FormationType._3_4_3F:
		case (int)FormationType._3_4_3D:
		case (int)FormationType._3_2_2_3:
		case (int)FormationType._3_3_1_3:
		case (int)FormationType._3_4_2_1:
		case (int)FormationType._3_2_4_1:
		case (int)FormationType._3_2_5_0:
		case (int)FormationType._3_3_4_0:
			{
				rc = 3;
				break;
			}
		default:
			throw new Exception("wrong _formation_id="+_formation_id);
		}

		return rc;
	}
}
