/*
 * Shows a team's base, bonus and total parameters and a cost figure on uGUI Text labels, and
 * animates changes to the player team's values. SetParam picks a path by team type: only the
 * player path compares against the values stored on the last call and, when they differ, runs
 * NumberAnimation. NumberAnimation spawns a floating difference text from a prefab and then starts
 * FlashText, which in turn starts paramScaleChangeEffect on the real label. Every spawned clone is
 * tracked in m_textObjectList so that OnDisable can destroy any still alive and restore label
 * scales. iTween drives the tweens, and TextUpdater receives its colour callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TeamStatus : MonoBehaviour
{
    /// <summary>
    /// Message keys that are resolved through TextDataManager.Change into format strings taking the
    /// value as argument 0.
    /// </summary>
    static string MSG_FORMAT_TOTAL                   = "MSG_FORMATION_T_HEADER_SUM_TEAMPARAM_01";
    static string MSG_FORMAT_BASE                    = "MSG_FORMATION_T_HEADER_SUM_TEAMPARAM_01_SUBTOTAL_01";
    static string MSG_FORMAT_BONUS                   = "MSG_FORMATION_T_HEADER_SUM_TEAMPARAM_01_SUBTOTAL_02";
    /// <summary>
    /// Prefab names that are appended to "Common/MenuCommon/" and loaded with Resources.Load.
    /// </summary>
    static string FORMAT_TOTAL_PREFAB_NAME           = "TotalText";
    static string FORMAT_BASE_PREFAB_NAME            = "BaseText";
    static string FORMAT_BONUS_PREFAB_NAME           = "BonusText";
    /// <summary>
    /// Duration of each half of the label pop, so a pop lasts about 0.3 s from growing until it is
    /// back to normal size.
    /// </summary>
    static float PARAM_SCALE_CHANGE_EFFECT_TIME      = 0.15f;
    private static readonly Vector3 PARAM_ORIGINAL_SCALE                    = new Vector3(1, 1, 1);
    /// <summary>
    /// Used as a ScaleBy multiplier rather than a target, so a label at scale 1 reaches 1.15.
    /// ScaleTo PARAM_ORIGINAL_SCALE then returns it to exactly (1, 1, 1).
    /// </summary>
    private static readonly Vector3 PARAM_SCALE_CHANGE_EFFECT_SCALE         = new Vector3(1.15F, 1.15F, 1);
    private static readonly iTween.EaseType PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE = iTween.EaseType.linear;

    #region 編集パラメータ
    /// <summary>
    /// Channels are written on a 0–255 scale and divided by 255, so 100.0f/255 is about 0.39.
    /// </summary>
    public Color e_AddFontColor        = new Color(0, 100.0f/255, 255.0f/255, 255.0f/255);  //増加時フォント色
    public Color e_AddFontOutlineColor = new Color(165.0f/255, 200.0f/255, 255.0f/255, 255.0f/255);    //増加時フォント縁取り色
    public Color e_SubFontColor        = new Color(255.0f/255, 50.0f/255, 0, 255.0f/255);               //減少時フォント色
    public Color e_SubFontOutlineColor = new Color(255.0f/255, 200.0f/255, 186.0f/255, 255.0f/255); //減少時フォント縁取り色

    /// <summary>
    /// Labels that are rewritten on every update. The RectTransform fields are only read by
    /// OnDisable to reset the scale.
    /// </summary>
    public UnityEngine.UI.Text eTotalParam;
    public RectTransform e_TotalParamRectTrans;
    public UnityEngine.UI.Text eBaseParam;
    public RectTransform e_BaseParamRectTrans;
    public UnityEngine.UI.Text eBonusParam;
    public RectTransform e_BonusParamRectTrans;
    public UnityEngine.UI.Text eCost;

    /// <summary>
    /// Increase popup: the wait time is the fade-in before movement starts, and the anim time
    /// covers the shrink and the move onto the label.
    /// </summary>
    public float      eUpTextWaitTime  = 0.3f;
    public float      eUpTextAnimTime  = 0.5f;
    public Vector3    eUpTextPos       = new Vector3(30.0f, 17.0f, 0.0f);
    public Vector3    eUpTextAnimScale = new Vector3(4.0f, 4.0f, 1.0f);
    public iTween.EaseType eUpTextScaleEase;
    public iTween.EaseType eUpTextAlphaEase;
    public iTween.EaseType eUpTextMoveEase = iTween.EaseType.linear;

    /// <summary>
    /// Decrease popup: the anim time covers the grow and the move away, and the wait time covers
    /// the final fade-out.
    /// </summary>
    public float      eDownTextWaitTime  = 0.3f;
    public float      eDownTextAnimTime  = 0.5f;
    public Vector3    eDownTextPos       = new Vector3(40.0f, 25.0f, 0.0f);
    public Vector3    eDownTextAnimScale = new Vector3(1.5f, 1.5f, 1.0f);
    public iTween.EaseType eDownTextScaleEase = iTween.EaseType.linear;
    public iTween.EaseType eDownTextAlphaEase;
    public iTween.EaseType eDownTextMoveEase  = iTween.EaseType.linear;
    #endregion

    /// <summary>
    /// Clones that are still alive. Each coroutine removes its own clone before destroying it, and
    /// OnDisable destroys whatever is left.
    /// </summary>
    private List<GameObject> m_textObjectList = new List<GameObject>();

    /// <summary>
    /// Pause after iTween.Stop and before the clone is destroyed.
    /// </summary>
    readonly float DESTORY_WAIT = 0.1f;

    /// <summary>
    /// Zeroing the previous values makes the first SetPlayerParam after enabling display the values
    /// directly, with no animation.
    /// </summary>
    private void OnEnable()
    {
        m_prevTotal = 0;
		
        m_prevBonus = 0;
        m_prevBase = 0;
    }

    #region パラメータの変化処理
    private int m_prevTotal;
    private int m_prevBonus;
    private int m_prevBase;

    /// <summary>
    /// Only PLAYER gets change animations. OTHER and any unlisted value fall through to the plain
    /// one-argument SetParam overload.
    /// </summary>
    public void SetParam(Team _data, ItemIconUtil.TeamType _type)
    {
        switch(_type)
        {
        case ItemIconUtil.TeamType.PLAYER:
            SetPlayerParam(_data);
            break;

        case ItemIconUtil.TeamType.OPPOSITE:
            SetOpposeParam(_data);
            break;

        case ItemIconUtil.TeamType.OTHER:
        default:
            SetParam(_data);
            break;
        }
    }

    public void SetPlayerParam(Team _data)
    {
        Team team = _data;
        if(team == null)
        {
            return;
        }

        int bonusParam = team.mTotalBonus;          // パーティチームのボーナス値
        int totalParam = team.mTotalParameter;   // パーティチームの合計値
        // Base is derived rather than stored, so a total of 1200 with a bonus of 200 gives a base
        // of 1000.
        int baseParam  = totalParam - bonusParam;             // 基礎パラメータ

        // If any previous value is zero, the values are shown without effects. This happens right
        // after OnEnable, and also on every call while a real value stays at 0.
        if (m_prevBase == 0 || m_prevBonus == 0 || m_prevTotal == 0)
        {
            SetParam(_data);
        }
        else
        {
            // パラメータが変化した場合は演出を入れて表示する.
            if (m_prevBase != baseParam)
            {
                // Each changed field gets its own coroutine. That coroutine writes the new label
                // text itself, either after the popup arrives or at the start for decreases.
                GameObject prefab = (GameObject)Resources.Load( "Common/MenuCommon/" + FORMAT_BASE_PREFAB_NAME );

                if ( prefab != null )
                {
                    StartCoroutine( NumberAnimation( eBaseParam, prefab, m_prevBase, baseParam, MSG_FORMAT_BASE ) );
                }
            }
            else
            {
                // An unchanged field is just rewritten with no effect.
                eBaseParam.text = getChangeSingleFormat(MSG_FORMAT_BASE, baseParam.ToString(), true);
            }

            if (m_prevBonus != bonusParam)
            {
                GameObject prefab = (GameObject)Resources.Load("Common/MenuCommon/" + FORMAT_BONUS_PREFAB_NAME);

                if (prefab != null)
                {
                    StartCoroutine(NumberAnimation(eBonusParam, prefab, m_prevBonus, bonusParam, MSG_FORMAT_BONUS));
                }
            }
            else
            {
                eBonusParam.text = getChangeSingleFormat(MSG_FORMAT_BONUS, bonusParam.ToString(), true);
                // The bonus colour is reset here and in the other plain paths.
                eBonusParam.color = ItemIconUtil.TEAMPARAM_NORMAL_COLOR;
            }

            if (m_prevTotal != totalParam)
            {
                GameObject prefab = (GameObject)Resources.Load("Common/MenuCommon/" + FORMAT_TOTAL_PREFAB_NAME);

                if (prefab != null)
                {
                    StartCoroutine(NumberAnimation(eTotalParam, prefab, m_prevTotal, totalParam, MSG_FORMAT_TOTAL));
                }
            }
            else
            {
                eTotalParam.text = getChangeSingleFormat(MSG_FORMAT_TOTAL, totalParam.ToString(), true);
            }
        }

        // Stored after the comparisons, so the next call animates against these values. For
        // example, a base going from 1000 to 1100 shows a popup of 100.
        m_prevBase = baseParam;
        m_prevBonus = bonusParam;
        m_prevTotal = totalParam;
    }

    private void SetOpposeParam(Team _data)
    {
        // A constant of 0 masks the opponent's numbers. Any other value shows them normally.
        int isVisible = GameConstantDataManager.GetConstantData(
            "DRAW_OPPPSING_STATUS").intValue;

        if (isVisible == 0)
        {
            // In guild mode only the base is revealed, and bonus and total still show the masked
            // text.
            string strQuestion = TextDataManager.Change("MSG_PLAYERSTATUS_T_QUESTION_03");
            string strBase = strQuestion;

            if (GameStateManager.mGameMode == GameStateManager.GameMode.Guild)
            {
                int bonusParam = _data.mTotalBonus;          // パーティチームのボーナス値
                int totalParam = _data.mTotalParameter;   // パーティチームの合計値
                int baseParam  = totalParam - bonusParam;             // 基礎パラメータ
                strBase  = baseParam.ToString();
            }

            eBaseParam.text = getChangeSingleFormat(MSG_FORMAT_BASE, strBase, true);
            eBonusParam.text = getChangeSingleFormat(MSG_FORMAT_BONUS, strQuestion, true);
            eBonusParam.color = ItemIconUtil.TEAMPARAM_NORMAL_COLOR;
            eTotalParam.text = getChangeSingleFormat(MSG_FORMAT_TOTAL, strQuestion, true);
        }
        else
        {
            this.SetParam(_data);
        }

    }

    /// <summary>
    /// Writes all three labels immediately with no animation and no stored values, so it does not
    /// affect later player comparisons.
    /// </summary>
    private void SetParam(Team _data)
    {
        Team team = _data;
        int bonusParam = team.mTotalBonus;          // パーティチームのボーナス値
        int totalParam = team.mTotalParameter;   // パーティチームの合計値
        int baseParam  = totalParam - bonusParam;             // 基礎パラメータ
        eBaseParam.text = getChangeSingleFormat(MSG_FORMAT_BASE, baseParam.ToString(), true);
        eBonusParam.text = getChangeSingleFormat(MSG_FORMAT_BONUS, bonusParam.ToString(), true);
        eBonusParam.color = ItemIconUtil.TEAMPARAM_NORMAL_COLOR;
        eTotalParam.text = getChangeSingleFormat(MSG_FORMAT_TOTAL, totalParam.ToString(), true);
    }
    #endregion
    #region  // コスト表示の設定 //
    /// <summary>
    /// A maxCost of 0 blanks the label. Otherwise the fetched format receives nowCost and maxCost
    /// as arguments 0 and 1.
    /// </summary>
    public void SetupCostLabel(int nowCost, int maxCost)
    {
        if (maxCost == 0)
        {
            eCost.text = string.Empty;
        }
        else
        {
            string coFormat = TextDataManager.Change("MSG_FORMATION_T_HEADER_SUM_TEAMRARE_01_TOTAL");

            eCost.text = string.Format(coFormat, nowCost, maxCost);

            // Red only when the limit is exceeded: 52 of 50 is red, while 50 of 50 stays white.
            if (nowCost > maxCost)
            {
                eCost.color = Color.red;
            }
            else
            {
                eCost.color = Color.white;
            }
        }
    }
    #endregion

    #region ポップアップ生成処理
    /// <summary>
    /// Spawns a floating clone that shows the signed difference. An equal value produces no text
    /// and leaves the clone in the list until OnDisable.
    /// </summary>
    private IEnumerator NumberAnimation(UnityEngine.UI.Text original, GameObject prefab, int preValue, int newValue, string format_id)
    {
        Vector3 endPos = Vector3.zero;
        RectTransform rect = original.gameObject.GetComponent<RectTransform>();
        GameObject cloneObj = getCloneObj(original.gameObject, prefab);
        UnityEngine.UI.Text cloneText = cloneObj.GetComponent<UnityEngine.UI.Text>();
        Outline outline = cloneObj.GetComponent<Outline>();

        cloneText.text = string.Empty;

        // Increase: the clone fades in below and to the left of the label, then shrinks and slides
        // onto it before the label changes.
        if (newValue - preValue > 0)
        {
            cloneText.text = (newValue - preValue).ToString();

        endPos = rect.localPosition;
        var col = e_AddFontColor;
        col.a = 0;
        cloneText.color = col;

        var beginOutlineCol = e_AddFontColor;
        outline.effectColor = e_AddFontOutlineColor;

        var scale = cloneText.gameObject.transform.localScale;
        // Per-axis ratio that undoes the enlarged start scale. An original scale of 1 with
        // eUpTextAnimScale 4 gives a rate of 0.25, so ScaleBy brings 4 back to 1.
        var rate = new Vector3(scale.x / eUpTextAnimScale.x,
                               scale.y / eUpTextAnimScale.y,
                               scale.z / eUpTextAnimScale.z);

        cloneText.gameObject.transform.localScale = eUpTextAnimScale;
        // With the default offset (30, 17, 0), the clone starts 30 left and 17 below the label.
        cloneText.gameObject.transform.localPosition = rect.localPosition - eUpTextPos;

        // iTween calls ColorHandler on the clone each update with the interpolated Color, taking
        // alpha from 0 up to e_AddFontColor.
        iTween.ValueTo(cloneText.gameObject, iTween.Hash("from", cloneText.color, "to", beginOutlineCol, "time", eUpTextWaitTime, "onupdate", "ColorHandler", "onupdatetarget", cloneText.gameObject, "easetype", eUpTextAlphaEase));
        yield return new WaitForSeconds(eUpTextWaitTime);

        iTween.ScaleBy(cloneText.gameObject, iTween.Hash("amount", rate, "time", eUpTextAnimTime, "easetype", eUpTextScaleEase));
        iTween.MoveTo(cloneText.gameObject, iTween.Hash("position", endPos, "time", eUpTextAnimTime, "islocal", true, "easetype", eUpTextMoveEase));
        yield return new WaitForSeconds(eUpTextAnimTime);

        // The real label changes only when the popup lands on it, after roughly eUpTextWaitTime +
        // eUpTextAnimTime seconds.
        original.text = getChangeSingleFormat(format_id, newValue.ToString(), true);

        StartCoroutine(FlashText(original, prefab));

        iTween.Stop(cloneText.gameObject);
        yield return new WaitForSeconds(DESTORY_WAIT);

        m_textObjectList.Remove(cloneObj);
        GameObject.Destroy(cloneObj);
        }
        else if (newValue - preValue < 0)
        {
            // Decrease: after a short delay the label changes at once, and the red negative clone
            // then drifts away and fades.
            yield return new WaitForSeconds(0.15f);

            // Local position minus an offset, in the same space as the local move at line 296.
            endPos = rect.localPosition - eDownTextPos;
            cloneText.text = (newValue - preValue).ToString();
            cloneText.color = e_SubFontColor;
            outline.effectColor = e_SubFontOutlineColor;

            var col = cloneText.color;
            var beginOutlineCol = new Color(col.r, col.g, col.b, 0);

            // Unlike the increase path, the label shows the new value before the popup moves.
            original.text = getChangeSingleFormat(format_id, newValue.ToString(), true);

            StartCoroutine(FlashText(original, prefab));

            Transform parentTransform = rect.parent;
            // Detaching and re-attaching under the same parent with worldPositionStays false keeps
            // the local values and moves the clone to the end of the sibling order.
            cloneText.gameObject.transform.SetParent(null, false);
            cloneText.gameObject.transform.SetParent(parentTransform, false);

            float waitTime = eDownTextAnimTime;

            // ScaleBy multiplies, so the default (1.5, 1.5, 1) grows a scale of 1 to 1.5 while the
            // clone moves toward the offset endPos.
            iTween.ScaleBy(cloneText.gameObject, iTween.Hash("amount", eDownTextAnimScale, "time", waitTime, "easetype", eDownTextScaleEase));
            iTween.MoveTo(cloneText.gameObject, iTween.Hash("position", endPos, "time", waitTime, "islocal", true, "easetype", eDownTextMoveEase));
            yield return new WaitForSeconds(waitTime);

            // Fades from the sub colour to the same colour at zero alpha.
            iTween.ValueTo(cloneText.gameObject, iTween.Hash("from", cloneText.color, "to", beginOutlineCol, "time", eDownTextWaitTime, "onupdate", "ColorHandler", "onupdatetarget", cloneText.gameObject, "easetype", eDownTextScaleEase));
            yield return new WaitForSeconds(eDownTextWaitTime);

            iTween.Stop(cloneText.gameObject);
            yield return new WaitForSeconds(DESTORY_WAIT);

            m_textObjectList.Remove(cloneObj);
            GameObject.Destroy(cloneObj);
        }

        yield return true;
    }


    /// <summary>
    /// Returns null for a null source and otherwise always returns a registered clone. The parent
    /// is set before the local scale and position are copied, so they are taken in the original's
    /// space.
    /// </summary>
    GameObject getCloneObj(GameObject obj, GameObject prefab)
    {
        if (obj == null)
        {
            return null;
        }

        RectTransform rect = obj.gameObject.GetComponent<RectTransform>();

        GameObject cloneObj = Instantiate(prefab, rect.localPosition, rect.localRotation) as GameObject;
        m_textObjectList.Add(cloneObj);

        // Gives the clone the ColorHandler receiver that the iTween ValueTo callbacks target.
        cloneObj.AddComponent<TextUpdater>();

        RectTransform cloneRect = cloneObj.GetComponent<RectTransform>();
        cloneRect.SetParent(obj.gameObject.transform.parent);
        cloneRect.localScale    = rect.localScale;
        cloneRect.localPosition = rect.localPosition;

        return cloneObj;
    }
    /// <summary>
    /// Overlays a translucent copy on the label that doubles in size and fades to clear over 0.5 s,
    /// while the label itself pops.
    /// </summary>
    IEnumerator FlashText(UnityEngine.UI.Text original, GameObject prefab)
    {
        float wait = 0.5f; // 元の num を揺らす時間

        Vector3 endPos = Vector3.zero;
        RectTransform rect = original.gameObject.GetComponent<RectTransform>();

        GameObject cloneObj = Instantiate(prefab, rect.position, rect.localRotation) as GameObject;
        m_textObjectList.Add(cloneObj);

        cloneObj.AddComponent<TextUpdater>();

        RectTransform cloneRect = cloneObj.GetComponent<RectTransform>();
        cloneRect.SetParent(rect.parent);
        cloneRect.localScale    = rect.localScale;
        cloneRect.localPosition = rect.localPosition;

        UnityEngine.UI.Text cloneText = cloneObj.GetComponent<UnityEngine.UI.Text>();

        StartCoroutine(paramScaleChangeEffect(original.gameObject));

        var orgCol = cloneText.color;
        // The copy starts at 55% of full alpha and ends at zero alpha.
        cloneText.color = new Color(orgCol.r, orgCol.g, orgCol.b, 0.55f);

        var endColor = new Color(orgCol.r, orgCol.g, orgCol.b, 0f);

        iTween.ScaleBy(cloneText.gameObject, iTween.Hash("amount", new Vector3(2.0f, 2.0f, 1.0f), "time", wait, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(cloneText.gameObject, iTween.Hash("from", cloneText.color, "to", endColor, "time", wait, "onupdate", "ColorHandler", "onupdatetarget", cloneText.gameObject, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(wait);

		iTween.Stop(cloneObj);
		yield return new WaitForSeconds(DESTORY_WAIT);

        m_textObjectList.Remove(cloneObj);
        GameObject.Destroy(cloneObj);

        yield return true;
    }
    #endregion

    /// <summary>
    /// Pops the object to 1.15 times its current scale, then tweens it to (1, 1, 1). A label whose
    /// scale was not 1 therefore ends at 1.
    /// </summary>
    IEnumerator paramScaleChangeEffect(GameObject obj)
    {
        iTween.ScaleBy(obj, iTween.Hash("amount", PARAM_SCALE_CHANGE_EFFECT_SCALE, "time", PARAM_SCALE_CHANGE_EFFECT_TIME, "easetype", PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE));
        yield return new WaitForSeconds(PARAM_SCALE_CHANGE_EFFECT_TIME);
        iTween.ScaleTo(obj, iTween.Hash("scale", PARAM_ORIGINAL_SCALE, "time", PARAM_SCALE_CHANGE_EFFECT_TIME, "easetype", PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE));
        yield return true;
    }

    /// <summary>
    /// With _is_format_id true, _format is a message key. Its resolved text is used as the format,
    /// with val as argument 0.
    /// </summary>
    private string getChangeSingleFormat(string _format, string val, bool _is_format_id = false)
    {
        string format = _format;
        if (_is_format_id)
        {
            format = TextDataManager.Change(_format);
        }
        return string.Format(format, val);
    }

    #region 後始末処理
    /// <summary>
    /// Destroys leftover clones and resets the three labels to scale 1, in case a pop or popup was
    /// still running.
    /// </summary>
    void OnDisable()
    {
        foreach(GameObject _tmp in this.m_textObjectList)
        {
            GameObject.Destroy(_tmp);
        }
        m_textObjectList.Clear();

        e_TotalParamRectTrans.localScale = PARAM_ORIGINAL_SCALE;
        e_BaseParamRectTrans.localScale  = PARAM_ORIGINAL_SCALE;
        e_BonusParamRectTrans.localScale = PARAM_ORIGINAL_SCALE;
    }

    #endregion
}
