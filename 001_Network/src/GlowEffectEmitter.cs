/*
 * Makes the parent's skinned meshes glow by setting their _Color to white, and sets them back to a
 * gray of eDefaultColor when destroyed. Start waits until the object has a parent, and OnDestroy
 * does anything only if Start got that far.
 */
using UnityEngine;
using System.Collections;

public class GlowEffectEmitter : MonoBehaviour
{
    /// ターゲットとなるオブジェクトを保持するフィールド
    GameObject m_targetObj;

    /// <summary>
    /// 発光物のデフォルトカラー(インスペクター上から指定)
    /// ※ 0の場合、黒
    /// </summary>
    public float eDefaultColor=128.0f;
    
    IEnumerator Start()
    {
        while(gameObject.transform.parent==null)
        {
            yield return null;
        }
        
        m_targetObj=gameObject.transform.parent.gameObject;

        // When TheGame is present, the glow goes on the first three materials of the first
        // SkinnedMeshRenderer. Otherwise, it goes on the first material of each of the first three
        // renderers, matching the two layouts AfterimageEmitter uses.
        if(GameObject.FindObjectOfType<TheGame>() != null)
        {

            for(int i = 0; i < 3; ++i)
            {
                m_targetObj.GetComponentInChildren<SkinnedMeshRenderer>().materials[i].SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }
        }
        else
        {
            SkinnedMeshRenderer[] smr = m_targetObj.GetComponentsInChildren<SkinnedMeshRenderer>();

            for(int i = 0; i < 3; ++i)
            {
                smr[i].materials[0].SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }
        }

        yield return null;
    }

    void OnDestroy()
    {
        if(m_targetObj!=null)
        {
            if(GameObject.FindObjectOfType<TheGame>() != null)
            {
                for(int i = 0; i < 3; ++i)
                {
                    // eDefaultColor is on a 0-255 scale, so the default of 128 gives about 0.502
                    // per channel.
                    m_targetObj.GetComponentInChildren<SkinnedMeshRenderer>().materials[i].SetColor("_Color", new Color(eDefaultColor/255.0f,eDefaultColor/255.0f,eDefaultColor/255.0f, 1.0f));
                }
            }
            else
            {
                SkinnedMeshRenderer[] smr = m_targetObj.GetComponentsInChildren<SkinnedMeshRenderer>();

                for(int i = 0; i < 3; ++i)
                {
                    smr[i].materials[0].SetColor("_Color", new Color(eDefaultColor/255.0f,eDefaultColor/255.0f,eDefaultColor/255.0f, 1.0f));
                }
            }
        }
    }
}
