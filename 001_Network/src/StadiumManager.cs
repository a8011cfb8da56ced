/*
 * Loads, reuses and destroys one shared stadium model held in static fields, choosing the asset
 * bundle by stadium id. InstantiateStadium normalises the id and reuses the existing object when
 * the id matches. Otherwise it destroys that object and loads the "stadiummodel" asset from the
 * bundle for the id, or from the tutorial bundle before sign-up. DestroyStadium and SetActive act
 * on the same static object, and GetRandomStadiumId picks ids for callers, optionally only among
 * stadiums flagged as having an audience.
 */
using UnityEngine;
using System;

public class StadiumManager : MonoBehaviour
{
    /// <summary>
    /// Number of entries in ASSET_BUNDLE_NAMES. Valid ids are 0 to 17, and random picks use 1 to 17
    /// because Random.Range excludes its int maximum.
    /// </summary>
    public static int STADIUM_ID_MAX = 18;

    /// <summary>
    /// 0 while no stadium is loaded; DestroyStadium sets it back to 0.
    /// </summary>
    private static int s_stadiumID                              = 0;
    private static GameObject s_stadiumObj                      = null;
    //(AssetBundleLoader.cs参照) なるべく都市名の小文字
    //アセットバンドル名 添字0は使わず 添字1が1に対応
    private static readonly string[] ASSET_BUNDLE_NAMES         = new[] {  "stadium1",
                                                                            "stadium1", //東京
                                                                            "stadium2", //サンパウロ
                                                                            "stadium3",  //梅田
                                                                            "stadium4",  //マドリード
                                                                            "stadium5",  //ブリュデュ	
                                                                            "stadium6",  //ムンバイ
                                                                            "stadium7",  //メルボルン
                                                                            "stadium8",  //蔚
                                                                            "stadium9",  //クアラルンプール
                                                                            "stadium10",  //桐JnL
                                                                            "stadium11",  //倫敦	
                                                                            "stadium12",  //メキシコ
                                                                            "stadium13",  //礌]    
                                                                            "stadium14",  //パリ                    
                                                                            "stadium15",  //ロサンゼルス
                                                                            "stadium16",  //チュixーク
                                                                            "stadium17"}; //シンガポール
    //観客のいるスタジアムか 添字はASSET_BUNDLE_NAMESに対応
    private static readonly bool[] IS_AUDIENCE_STADIUM          = new[] { false,   
                                                                            false,  
                                                                            true,
                                                                            true,
                                                                            true, 
                                                                            true,
                                                                            true,
                                                                            true,
                                                                            true,
                                                                            true,
                                                                            true, 
                                                                            true,  
                                                                            false,
                                                                            true, 
                                                                            true,                    
                                                                            true,                     
                                                                            true,  
                                                                            true    }; 

    /// <summary>
    /// id is passed by ref so the caller gets the id actually used. An out-of-range value becomes
    /// the DEFAULT_STADIUM_ID constant, and 0, including a constant of 0, becomes a random id from
    /// 1 to 17. For example, 25 is replaced by the constant; if that is 0, the caller ends with,
    /// say, 6.
    /// </summary>
    public static void InstantiateStadium(ref int id)
    {
        //スタジアムIDが範囲外であれば、デフォルトのスタジアムIDとする
        if (id < 0 || id >= STADIUM_ID_MAX)
        {
            id = GameConstantDataManager.Get("DEFAULT_STADIUM_ID").intValue;
        }

        if (id == 0)
        {
            // ランダムでスタジアムを決めます
            id = UnityEngine.Random.Range(1, STADIUM_ID_MAX);
        }
        
        // Same id and the object still exists: the model is moved back to the origin, its rotation
        // reset and it is re-enabled instead of being reloaded.
        if (s_stadiumID == id && s_stadiumObj != null)
        {   // IDが同じだったらもう作っている
            s_stadiumObj.transform.position = Vector3.zero;
            s_stadiumObj.transform.rotation = Quaternion.identity;
            SetActive(true);
        }
        else
        {
            if (s_stadiumObj != null)
            {
                DestroyStadium();
            }
            s_stadiumID = id;
            // s_stadiumID is stored before loading, so a load that returns null leaves the id set
            // with no object, and the next call with that id loads again.
            s_stadiumObj = instansiateStudium(ASSET_BUNDLE_NAMES[id]);
        }
    }

    /// <summary>
    /// Before the TUTORIAL_STATUS_SIGN_UP event flag is set, the tutorial bundle is loaded instead
    /// of bundle_name. The model is instantiated at the origin, then the current bundle is unloaded
    /// and unused assets are freed. A bundle that fails to load gives null.
    /// </summary>
    private static GameObject instansiateStudium(string bundle_name)
    {
        GameObject stadium_obj = null;

        AssetBundle asset_bundle = null;

        bool is_tutorial = !(SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP")) && (true);

        if (is_tutorial)
        {
            //サインアップしてない場合チュートリアルバンドルのスタジアムを読み込む
            asset_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2);
        }
        else
        {
            asset_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(bundle_name);
        }

        if (asset_bundle != null)
        {
            stadium_obj = (GameObject.Instantiate(asset_bundle.LoadAsset("stadiummodel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity)) as GameObject;            

            AssetBundleLoader.UnLoadCurrentAssetBundle();
            asset_bundle = null;
            Resources.UnloadUnusedAssets();
        }
        return stadium_obj;
    }

    /// <summary>
    /// With need_audience false, any id from 1 to 17 is returned. Otherwise it redraws until
    /// IS_AUDIENCE_STADIUM allows the id, so ids 1 and 12 never come back.
    /// </summary>
    public static int GetRandomStadiumId(bool need_audience = true)
    {
        int stadium_id = UnityEngine.Random.Range(1, STADIUM_ID_MAX);
        if (need_audience && !IS_AUDIENCE_STADIUM[stadium_id])
        {
            while (true)
            {
                stadium_id = UnityEngine.Random.Range(1, STADIUM_ID_MAX);
                if (IS_AUDIENCE_STADIUM[stadium_id])
                {
                    break;
                }
            }
        }
        return stadium_id;
    }

    public static GameObject GetStadiumObj()
    {
        return s_stadiumObj;
    }
    /// <summary>
    /// Resetting s_stadiumID to 0 makes the next InstantiateStadium load the model afresh.
    /// </summary>
    public static void DestroyStadium()
    {
        if (s_stadiumObj != null)
        {
            s_stadiumID = 0;
            GameObject.Destroy(s_stadiumObj);
            s_stadiumObj = null;
        }
    }

    public static void SetActive(bool active)
    {
        if (s_stadiumObj != null)
        {
            s_stadiumObj.SetActive(active);
        }
    }
}
