/*
 * Dims the cut scene's light to eIntensity and sets a gray ambient light, then restores the
 * lighting when the last instance is destroyed.
 */
using UnityEngine;
using System.Collections;

public class AfterimageLightChanger : MonoBehaviour
{
    /// objを保持するフィールド
    Light m_light;

    /// 光の強さを保持するフィールド(インスペクター上から指定)
    public float eIntensity=0.2f;
    
    /// デフォルトの光の強さを保持するフィールド(インスペクター上から指定)
    public float eDefaultIntensity=2;

    IEnumerator Start()
    {
        // The light lookup waits until this object has been given a parent.
        while(gameObject.transform.parent==null)
        {
            yield return null;
        }

        CutScene cut_scene=GameObject.FindObjectOfType<CutScene>();

        m_light=cut_scene.transform.parent.gameObject.GetComponentInChildren<Light>();
        m_light.intensity=eIntensity;

        RenderSettings.ambientLight=new Color(75.0f/255.0f,75.0f/255.0f,75.0f/255.0f,1.0f);

        yield return null;
    }

    void OnDestroy()
    {   
        AfterimageLightChanger[] afterimg_cs_list=GameObject.FindObjectsOfType<AfterimageLightChanger>();

        // Lighting is restored only when no other instance remains. Accepting both an empty result
        // and one holding only this instance means overlapping afterimages keep the scene dim
        // until the last one goes.
        if(afterimg_cs_list.Length==0 || (afterimg_cs_list.Length==1 && afterimg_cs_list[0]==this))
        {
            if(m_light!=null)
            {
                //デフォルトの光の強さに戻す
                m_light.intensity=2.0f;
                
            }

            RenderSettings.ambientLight=new Color(150.0f/255.0f,200.0f/255.0f,1.0f,1.0f);
        }

        
    }
}
