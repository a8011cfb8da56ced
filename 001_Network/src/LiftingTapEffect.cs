/*
 * Spawns a one-shot tap effect over a target. The hidden template is first moved to the target's
 * on-screen spot and then cloned beside itself. The clone plays until its animation controller
 * sets its finish flag, and is then destroyed. Each StartTapEffect call runs its own coroutine, so
 * several clones can play at once.
 */
using UnityEngine;
using System.Collections;
public class LiftingTapEffect : MonoBehaviour {

    public GameObject eTargetObj;				// ターゲット
	public Camera eTargetCamera;				// カメラ
	public GameObject eTapEffect;

    // Use this for initialization
	void Start () {
        if(eTapEffect!=null){
            eTapEffect.SetActive(false);
        }
    }

    public void StartTapEffect()
    {
        // Moving the template first lets the clone copy the current target position in the lines
        // below.
        LookTo();
        GameObject _obj = Instantiate(eTapEffect) as GameObject;

        if(_obj==null){
            return;
        }
        
        Transform _parent = eTapEffect.transform;
        Transform _obj_transform = _obj.transform;

        // The copy goes under the template's parent with worldPositionStays false, then takes the
        // template's local position, rotation and scale in the same space.
        _obj_transform.SetParent( _parent.parent, false );
        _obj_transform.localPosition = _parent.localPosition;
        _obj_transform.localRotation = _parent.localRotation;
        _obj_transform.localScale = _parent.localScale;
        
        StartCoroutine( UpdateEffect( _obj ) );
    }

    IEnumerator UpdateEffect( GameObject obj )
    {
        if (obj != null)
        {
            AnimationControler _anim = obj.GetComponent<AnimationControler>();
            if (_anim != null)
            {
                _anim.m_IsFinish = false;
                obj.SetActive( true );

                while( _anim.m_IsFinish == false )
                {
                    yield return false;
                }
            }

            // A clone without an AnimationControler reaches this line at once; it was cloned from
            // the hidden template, so it is destroyed without ever being shown.
            Destroy(obj);

            yield return false;
        }
    }

    /**
    目標への偏差更新
    */
    private void LookTo()
    {
        if (eTargetCamera != null && eTargetObj != null && eTapEffect != null)
        {
            //アイコンのスクリーンポジション
            Vector3 screenPos = eTargetCamera.WorldToViewportPoint(eTargetObj.transform.position);
            // Viewport coordinates run 0 to 1, so subtracting 0.5 centres them. A target at
            // viewport (0.75, 0.5) lands a quarter screen width right of centre.
            Vector3 _thisPos = new Vector3((screenPos.x - 0.5f) * CommonParam.GAME_SCREEN_WIDTH,
                                           (screenPos.y - 0.5f) * CommonParam.GAME_SCREEN_HEIGHT, 1);
            eTapEffect.transform.localPosition = _thisPos;
        }
    }
}
