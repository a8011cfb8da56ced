/*
 * Makes a delayed, translucent copy of the sibling PlayerAvatar that replays the avatar's motion a
 * fixed number of frames late. Start finds the CutScene and the avatar, then runs one of two
 * updaters, depending on whether the avatar's Animator has a controller or the avatar uses legacy
 * Animation. Each updater clones the avatar under the cut scene, hidden, and buffers the avatar's
 * pose and animation state each frame for e_WaitTime seconds. It then shows the clone with the
 * tint material and, every frame, replays the next buffered entry while appending the current one.
 * The clone lives until eEmitter's duration is zero or less, or until this component is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

public class AfterimageEmitter : MonoBehaviour
{
    /// 残像のインスタンスを保持するフィールド
    GameObject m_afterimage;

    /// <summary>
    /// 残像マテリアル(インスペクター上から指定)
    /// </summary>
    public Material e_AfterimageMaterial;

    /// <summary>
    /// 残像の表示期間を管理するエミッター(インスペクター上から指定)
    /// </summary>
    public EffectEmitter eEmitter;

    /// <summary>
    /// 残像を生成するための待機時間(デフォルトは0.001f,インスペクター上から指定)
    /// </summary>
    public float e_WaitTime=0.001f;

    /// <summary>
    /// 残像の透明度(インスペクター上から指定)
    /// </summary>
    public int e_Alpha=30;

    /// <summary>
    /// Start yields on the chosen updater, so it finishes only when that updater stops.
    /// </summary>
    public IEnumerator Start()
    {
        Transform afterimage_trans=null;
        GameObject target_player=null;
        Transform cut_scene_trans=null;

        CutScene cut_scene=GameObject.FindObjectOfType<CutScene>();

        // The emitter must sit under an object with a direct child named PlayerAvatar, since
        // FindChild looks only at direct children.
        Transform d_dummy_ball_root_trans=gameObject.transform.parent;

        if(d_dummy_ball_root_trans!=null)
        {
            target_player=d_dummy_ball_root_trans.FindChild("PlayerAvatar").gameObject;
        }

        // With no avatar, or no CutScene in the scene, there is nothing to copy, so the emitter
        // removes itself.
        if(target_player==null||cut_scene==null)
        {
            Destroy(gameObject);
            yield break;
        }

        cut_scene_trans=cut_scene.transform;
        afterimage_trans=target_player.transform;

        Animator target_anim=target_player.GetComponentInChildren<Animator>();

        // An Animator with no controller assigned is handled as a legacy Animation avatar.
        if(target_anim.runtimeAnimatorController!=null)
        {
            yield return StartCoroutine(AfterimageAnimatorUpdater(cut_scene_trans,afterimage_trans,target_anim));
        }
        else
        {
            Animation target_animation=target_player.GetComponentInChildren<Animation>();

            yield return StartCoroutine(AfterimageAnimationUpdater(cut_scene_trans,afterimage_trans,target_animation));
        }
        

        yield return null;
    }

    /// <summary>
    /// The clone is parented to the cut scene, not to this object, so it has to be removed here
    /// when the emitter goes away mid-playback.
    /// </summary>
    void OnDestroy()
    {
        if(m_afterimage!=null)
        {
            Destroy(m_afterimage);
        }
    }

    IEnumerator AfterimageAnimatorUpdater(Transform cut_scene_trans,Transform target_trans,Animator target_anim)
    {
        
        // The clone starts as a copy of the avatar in its current state, and it stays inactive
        // until the delay buffer is filled.
        m_afterimage=Instantiate(target_trans.gameObject) as GameObject;
        
        m_afterimage.transform.SetParent(cut_scene_trans);
        m_afterimage.SetActive(false);

        List<Vector3> posList=new List<Vector3>();
        List<Quaternion> rotList=new List<Quaternion>();
        
        
        

        // Every parameter name is recorded, and each one is read and replayed with GetBool.
        string[] param_name_list=target_anim.parameters.Select(data=>data.name).ToArray();
        List<AnimatorStateInfo> state_info=new List<AnimatorStateInfo>();

        
        
        


        // There is one history list per parameter, indexed in step with posList and rotList.
        List<bool>[] param_list=new List<bool>[param_name_list.Length];

        for(int i=0;i<param_name_list.Length;++i)
        {
            param_list[i]=new List<bool>();
        }

        int param_index=0;
        float wait_time=e_WaitTime;

        
            // During warm-up, one entry is recorded per frame until e_WaitTime runs out. At
            // deltaTime 0.02, a wait of 0.05 records three frames (0.05, 0.03 and 0.01 left before
            // each), and that count becomes the clone's lag. The default 0.001 records one frame.
            // The wait must be positive, because playback reads index 0.
            while(wait_time>0.0f)
            {
                

                posList.Add(target_trans.position);
                rotList.Add(target_trans.rotation);

                state_info.Add(target_anim.GetCurrentAnimatorStateInfo(0));

                for(int i=0;i<param_name_list.Length;++i)
                {
                    param_list[i].Add(target_anim.GetBool(param_name_list[i]));
                }

                param_index++;

                yield return null;

                wait_time-=Time.deltaTime;
            }
        
        

        


        // Playback starts from the first buffered frame.
        param_index=0;

        m_afterimage.SetActive(true);

        yield return null;

        // When TheGame is present, the first SkinnedMeshRenderer gets three slots, all holding the
        // afterimage material. Otherwise, the first material of each of the first three
        // SkinnedMeshRenderers takes its shader and loses its texture, so that layout needs at
        // least three renderers.
        if(GameObject.FindObjectOfType<TheGame>() != null)
        {
            Material[] materials=new Material[]{e_AfterimageMaterial,e_AfterimageMaterial,e_AfterimageMaterial};

            // Reading materials after this assignment returns this renderer's own instances, so
            // the tints set below leave e_AfterimageMaterial itself unchanged.
            m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials=materials;

            // The material's tint RGB is kept and its alpha is replaced with e_Alpha/255; the
            // default of 30 gives about 0.118.
            Color afterimage_color=e_AfterimageMaterial.GetColor("_TintColor");

            m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_TintColor",
                                                                            new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

            m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_TintColor",
                                                                            new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

            m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[2].SetColor("_TintColor",
                                                                            new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));
        }
        else
        {

            for(int i=0;i<3;++i)
            {
                Material afterimage_mat=m_afterimage.GetComponentsInChildren<SkinnedMeshRenderer>()[i].materials[0];

                afterimage_mat.shader=e_AfterimageMaterial.shader;

                Color afterimage_color=e_AfterimageMaterial.GetColor("_TintColor");

                afterimage_mat.SetColor("_TintColor",new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

                afterimage_mat.SetTexture("_MainTex",null);
            }
        }

        Animator afterimage_anim=m_afterimage.GetComponentInChildren<Animator>();
        // Only the first recorded Animator state is applied, at its recorded normalized time.
        // After that, the clone's own Animator advances, steered by the replayed bools.
        afterimage_anim.Play(state_info[0].fullPathHash,0,state_info[0].normalizedTime);

        while(true)
        {
            // This is polled each frame, and the clone is removed once the emitter's duration is
            // zero or less.
            if(eEmitter.duration<=0.0f)
            {
                Destroy(m_afterimage);

                yield return null;
                yield break;
            }

            // Each frame reads one entry and appends one, so the read position stays behind the
            // newest entry by the warm-up frame count.
            m_afterimage.transform.position=posList[param_index];
            m_afterimage.transform.rotation=rotList[param_index];

            for(int i=0;i<param_name_list.Length;++i)
            {
                afterimage_anim.SetBool(param_name_list[i],param_list[i][param_index]);
            }

            posList.Add(target_trans.position);
            rotList.Add(target_trans.rotation);

            param_index++;

            for(int i=0;i<param_name_list.Length;++i)
            {
                param_list[i].Add(target_anim.GetBool(param_name_list[i]));
            }

            yield return null;
            
            
        }

        

    }

    IEnumerator AfterimageAnimationUpdater(Transform cut_scene_trans,Transform target_trans,Animation target_anim)
    {
        m_afterimage=Instantiate(target_trans.gameObject) as GameObject;
        
        m_afterimage.transform.SetParent(cut_scene_trans);
        m_afterimage.SetActive(false);

        List<Vector3> posList=new List<Vector3>();
        List<Quaternion> rotList=new List<Quaternion>();

        // For each frame, these hold the name of the strongest enabled clip and its time, filled
        // in by AddAnimState.
        List<string> state_info=new List<string>();
        List<float> state_time=new List<float>();

        float wait_time=e_WaitTime;

        while(wait_time>0.0f)
        {
            

                posList.Add(target_trans.position);
                rotList.Add(target_trans.rotation);
                

                AddAnimState(ref state_info,ref state_time,target_anim);

                yield return null;

                wait_time-=Time.deltaTime;
        }

            m_afterimage.SetActive(true);

            yield return null;

            if(GameObject.FindObjectOfType<TheGame>() != null)
            {
                Material[] materials=new Material[]{e_AfterimageMaterial,e_AfterimageMaterial,e_AfterimageMaterial};

                m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials=materials;

                Color afterimage_color=e_AfterimageMaterial.GetColor("_TintColor");

                m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_TintColor",
                                                                                new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

                m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_TintColor",
                                                                                new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

                m_afterimage.GetComponentInChildren<SkinnedMeshRenderer>().materials[2].SetColor("_TintColor",
                                                                                new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));
            }
            else
            {
                for(int i=0;i<3;++i)
                {
                    Material afterimage_mat=m_afterimage.GetComponentsInChildren<SkinnedMeshRenderer>()[i].materials[0];

                    afterimage_mat.shader=e_AfterimageMaterial.shader;

                    Color afterimage_color=e_AfterimageMaterial.GetColor("_TintColor");

                    afterimage_mat.SetColor("_TintColor",new Color(afterimage_color.r,afterimage_color.g,afterimage_color.b,e_Alpha/255.0f));

                    afterimage_mat.SetTexture("_MainTex",null);
                }
            }

            // Setting the first recorded clip's time before cross-fading into it starts the clone
            // where the avatar was when warm-up began.
            m_afterimage.GetComponent<Animation>()[state_info[0]].time=state_time[0];
            m_afterimage.GetComponent<Animation>().CrossFade(state_info[0]);

        
        int list_index=0;
        while(true)
        {
            if(eEmitter.duration<=0.0f)
            {
                Destroy(m_afterimage);

                yield return null;
                yield break;
            }

            // Playback stops if the clone was destroyed elsewhere, for example in OnDestroy.
            if(m_afterimage==null)
            {
                yield break;
            }

            m_afterimage.transform.position=posList[list_index];
            m_afterimage.transform.rotation=rotList[list_index];

            // A cross-fade happens only when the recorded clip name differs from the previous
            // entry and is not empty (an empty name means no clip was enabled), so the clone keeps
            // its clip through such gaps. Clip times are replayed only for the first entry.
            if(list_index>0&&state_info[list_index-1]!=state_info[list_index]&&state_info[list_index]!=string.Empty)
            {
                m_afterimage.GetComponent<Animation>().CrossFade(state_info[list_index]);
            }

            posList.Add(target_trans.position);
            rotList.Add(target_trans.rotation);
            
            AddAnimState(ref state_info,ref state_time,target_anim);

            list_index++;
            
            yield return null;
        }
    }

    /// <summary>
    /// This picks the enabled state with the highest weight. Because weight starts at -1, any
    /// enabled state qualifies, and ties keep the first state in iteration order. If no state is
    /// enabled, it records an empty name and a time of 0.
    /// </summary>
    void AddAnimState(ref List<string> name_list,ref List<float> time_list,Animation target_anim)
    {
        string state_name=string.Empty;
        float weight=-1.0f;
        float time=0;
        foreach(AnimationState state in target_anim)
        {
            if(state.enabled)
            {
                if(state.weight>weight)
                {
                    state_name=state.name;
                    weight=state.weight;
                    time=state.time;
                }

            }
        }
        name_list.Add(state_name);
        time_list.Add(time);
    }
}
