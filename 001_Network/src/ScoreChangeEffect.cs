/*
 * Animates a change in a number shown on a UI Text. EffectStart picks an EffectSetting by index,
 * stores the values and runs either the add coroutine or the subtract coroutine on this behaviour.
 * Each coroutine clones the target Text through getCloneObj, shows the difference on the clone
 * with iTween color, scale and move tweens, and writes the new value into the original through a
 * TextDataManager format. It then starts FlashText, which adds a fading, enlarged copy of the
 * original and pulses the original's scale through paramScaleChangeEffect. Clones are tracked in
 * m_textObjectList so OnDisable can destroy any still alive, and IsEffectEnd reports the inverse
 * of m_isPlayEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数値減算エフェクト処理.
/// </summary>
public class ScoreChangeEffect : MonoBehaviour
{
    /// <summary>エフェクトの設定情報.</summary>
    [System.Serializable]
    public class EffectSetting
    {
        /// <summary>エフェクトの種類.</summary>
        public enum Type
        {
            /// <summary>足し算.</summary>
            ADD = 0,

            /// <summary>引き算.</summary>
            SUB,

            /// <summary>
            /// EffectStart has no case for this value, so a setting of this type makes it return
            /// false.
            /// </summary>
            NUM,
        }
        /// <summary>
        /// Chooses which coroutine EffectStart runs: ADD fades the difference in and shrinks it
        /// onto the target, and SUB grows it and moves it away before fading it out.
        /// </summary>
        public Type e_EffetType;

        /// <summary>エフェクト時の文字色.</summary>
        public Color e_EffectFontColor =
                new Color(0.0f, 100.0f / 255.0f, 1.0f, 1.0f);

        /// <summary>エフェクト時の文字枠色.</summary>
        public Color e_EffectFontOutlineColor =
                new Color(165.0f / 255.0f, 200.0f / 255.0f, 1.0f, 1.0f);

        /// <summary>エフェクトが始まるまでの待機秒数.</summary>
        public float e_TextWaitTime = 0.3f;

        /// <summary>エフェクトの秒数.</summary>
        public float e_TextAnimTime = 0.5f;

        /// <summary>オリジナルテキストからの変化テキストの位置.</summary>
        public Vector3 e_TextPos = new Vector3( 30.0f, 17.0f, 0.0f );

        /// <summary>変化テキストの拡大率.</summary>
        public Vector3 e_TextAnimScale = new Vector3( 4.0f, 4.0f, 1.0f );

        /// <summary>エフェクトの拡大Easeタイプ.</summary>
        public iTween.EaseType e_TextScaleEase;

        /// <summary>エフェクトの移動Easeタイプ.</summary>
        public iTween.EaseType e_TextMoveEase = iTween.EaseType.linear;

        /// <summary>エフェクトのアルファEaseタイプ.</summary>
        public iTween.EaseType e_TextAlphaEase;
    }

    /// <summary>通常サイズ.</summary>
    private static readonly Vector3 PARAM_ORIGINAL_SCALE =
            new Vector3( 1.00f,  1.00f,  1.00f );

    /// <summary>通常の文字拡大サイズ.</summary>
    private static readonly Vector3 PARAM_SCALE_CHANGE_EFFECT_SCALE =
            new Vector3( 1.15f,  1.15f,  1.00f );
    /// <summary>通常の文字拡大のEaseType.</summary>
    private static readonly iTween.EaseType PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE =
            iTween.EaseType.linear;

    /// <summary>通常の文字拡大の時間.</summary>
    private const float PARAM_SCALE_CHANGE_EFFECT_TIME = 0.15f;

    /// <summary>獲得ポイント.</summary>
    private int m_point;

    /// <summary>獲得前ポイント .</summary>
    private int m_prev_point;

    /// <summary>エフェクト設定Id.</summary>
    private int m_effectId;

    /// <summary>エフェクトの再生中.</summary>
    private bool m_isPlayEffect;

    /// <summary>エフェクト設定一覧  .</summary>
    public EffectSetting[] e_EffectSettings;

    /// <summary>表示対象の.</summary>
    public Text e_Target;

    /// <summary>総パラメータのRectTransform.</summary>
    public RectTransform e_TotalParamRectTrans;

    /// <summary>テキストの初期化.</summary>
    /// <remarks>
    /// 空文字だとFormatが変わらないため、複製後の文字を変えるために使う.
    /// </remarks>
    public string e_TextFormat;

    /// <summary>複製したオブジェクト一覧.</summary>
    private List<GameObject> m_textObjectList = new List<GameObject>();

    /// <summary>現在のエフェクト設定.</summary>
    private EffectSetting m_curretnEffectSettings;

    /// <summary>ゲームシーンの破棄時間.</summary>
    private readonly float DESTORY_WAIT = 0.10f;

    /// <summary>
    /// 破棄する（シーン遷移）.
    /// </summary>
    private void OnDisable()
    {
        // Coroutines stop when the GameObject is deactivated, so clones they would have removed
        // and destroyed are destroyed here instead.
        foreach ( GameObject obj in m_textObjectList ) {
            Destroy( obj );
        }
        // Emptying the list keeps destroyed references out of it, so the next effect starts with
        // only its own clones listed.
        m_textObjectList.Clear();
    }

    /// <summary>
    /// エフェクトが終了しているか取得.
    /// </summary>
    public bool IsEffectEnd()
    {
        // Also true before any effect has been started, because the flag starts out false.
        return !m_isPlayEffect;
    }

    /// <summary>
    /// エフェクト処理の開始.
    /// </summary>
    /// <param name="point">獲得ポイント</param>
    /// <param name="prev_point">前ポイント</param>
    /// <param name="effect_id">エフェクトの位置(ポイント,コンボ)</param>
    public bool EffectStart( int point, int prev_point,
            int effect_id )
    {
        // The values are stored before validation, so a rejected call still overwrites them.
        m_point = point;
        m_prev_point = prev_point;
        m_effectId = effect_id;

        // A null array, an index outside 0 to Length - 1 or an empty slot rejects the call without
        // touching m_isPlayEffect.
        if ( e_EffectSettings == null ||
                m_effectId < 0 || m_effectId >= e_EffectSettings.Length ||
                e_EffectSettings[m_effectId] == null ) {
            return false;
        }

        // Set before the switch, and the ADD and SUB cases clear it again when there is nothing to
        // show.
        m_isPlayEffect = true;

        m_curretnEffectSettings = e_EffectSettings[m_effectId];
        switch ( m_curretnEffectSettings.e_EffetType ) {
            case EffectSetting.Type.ADD:
                // Equal points mean a difference of zero, for example 10 and 10, so no clone is
                // made and the call reports false.
                if ( m_point == m_prev_point ) {
                    m_isPlayEffect = false;
                    return false;
                }

                // The coroutine runs across frames and the method returns true at once; callers
                // poll IsEffectEnd to learn when it has finished.
                StartCoroutine( addAnimation(
                        original: e_Target,
                        point: m_point,
                        prev_point: m_prev_point,
                        format_id: e_TextFormat ) );
                break;

            case EffectSetting.Type.SUB:
                if ( m_point == m_prev_point ) {
                    m_isPlayEffect = false;
                    return false;
                }

                StartCoroutine( subAnimation(
                        original: e_Target,
                        point: m_point,
                        prev_point: m_prev_point,
                        format_id: e_TextFormat ) );
                break;
            default:
                // Type.NUM, or any other value outside ADD and SUB, reports false here.
                return false;
        }

        return true;
    }

    /// <summary>
    /// エフェクトアニメーション.
    /// </summary>
    /// <param name="original">元となるテキスト</param>
    /// <param name="point">獲得ポイント</param>
    /// <param name="prev_point">前ポイント</param>
    /// <param name="format_id">フォーマットテキストのID</param>
    private IEnumerator addAnimation(
            Text original,
            int point,
            int prev_point,
            string format_id )
    {
        // Filled below with the target's localPosition, which becomes the end point of the move.
        var original_pos = Vector3.zero;

        // 返位対象の座標変換用.
        var original_transform = original.gameObject.GetComponent<RectTransform>();
        // 複製したゲームオブジェクト.
        var clone_obj = getCloneObj( original.gameObject );
        // The clone copies the target, so the target must carry both a Text and an Outline for
        // these lookups to return components.
        var clone_text = clone_obj.GetComponent<Text>();
        var clone_outline = clone_obj.GetComponent<Outline>();
        // Clears the copied value so it does not show before the difference is written.
        clone_text.text = string.Empty;
        // 元になるオブジェクトの座標を取得.
        original_pos = original_transform.localPosition;

        // The clone starts with the effect color's RGB at alpha 0 and fades in to the full effect
        // color.
        var start_color = m_curretnEffectSettings.e_EffectFontColor;
        start_color.a = 0.0f;
        clone_text.color = start_color;

        var end_color = m_curretnEffectSettings.e_EffectFontColor;

        clone_outline.effectColor = m_curretnEffectSettings.e_EffectFontOutlineColor;

        // For example, point 150 and prev_point 120 display "30"; a point below prev_point
        // displays a negative number.
        int num = point - prev_point;
        clone_text.text = num.ToString();

        // The clone's localScale was copied from the target in getCloneObj. For a localScale of 1
        // and an effect scale of 4, the clone is set to 4 and ScaleBy multiplies it by 0.25, so it
        // ends at 1. Each e_TextAnimScale component must be non-zero for this division.
        var localScale = clone_text.gameObject.transform.localScale;
        Vector3 effectScale = m_curretnEffectSettings.e_TextAnimScale;
        Vector3 inverseEffectScale = new Vector3(
                localScale.x / effectScale.x,
                localScale.y / effectScale.y,
                localScale.z / effectScale.z );
        clone_text.gameObject.transform.localScale = effectScale;
        // The clone starts offset by e_TextPos from the target and is later moved back onto the
        // target's local position.
        clone_text.gameObject.transform.localPosition =
                original_transform.localPosition + m_curretnEffectSettings.e_TextPos;

        // iTween sends each interpolated Color to a ColorHandler method on the clone's GameObject.
        iTween.ValueTo(
            clone_text.gameObject, iTween.Hash
            (
                "from",         clone_text.color,
                "to",           end_color,
                "time",         m_curretnEffectSettings.e_TextWaitTime,
                "onupdate",     "ColorHandler",
                "onupdatetarget",   clone_text.gameObject,
                "easetype",     m_curretnEffectSettings.e_TextAlphaEase
            ) );

        // Waits for the whole fade-in, so the shrink and move start only once the clone is fully
        // visible.
        yield return new WaitForSeconds( m_curretnEffectSettings.e_TextWaitTime );

        // The shrink and the move below run at the same time over e_TextAnimTime.
        iTween.ScaleBy(
            clone_text.gameObject, iTween.Hash(
                "amount",       inverseEffectScale,
                "time",         m_curretnEffectSettings.e_TextAnimTime,
                "easetype",     m_curretnEffectSettings.e_TextScaleEase
            )
        );

        iTween.MoveTo(
            clone_text.gameObject, iTween.Hash(
                "position",     original_pos,
                "time",         m_curretnEffectSettings.e_TextAnimTime,
                "islocal",      true,
                "easetype",     m_curretnEffectSettings.e_TextMoveEase
            ) );

        yield return new WaitForSeconds( m_curretnEffectSettings.e_TextAnimTime );

        // フォーマットのセット.
        original.text = getChangeSingleFormat(
                _format: format_id,
                val: point.ToString(),
                _is_format_id: true );
        // The target gets its new value only after the clone arrives. FlashText copies the target
        // after this assignment, so its flash shows the new value.
        StartCoroutine( FlashText( original ) );

        // Stops any tween still on the clone so nothing acts on it during the short wait before
        // destruction.
        iTween.Stop( clone_text.gameObject );

        yield return new WaitForSeconds( DESTORY_WAIT );

        // The clone is taken out of the list before it is destroyed, so OnDisable does not destroy
        // it a second time.
        m_textObjectList.Remove( clone_obj );
        Destroy( clone_obj );
        // Cleared last, so IsEffectEnd turns true only after the clone is gone.
        m_isPlayEffect = false;

        // Unity treats a value that is not a yield instruction as a one-frame wait before the
        // coroutine ends.
        yield return true;
    }

    /// <summary>
    /// エフェクトアニメーション.
    /// </summary>
    /// <param name="original">元となるテキスト</param>
    /// <param name="point">獲得ポイント</param>
    /// <param name="prev_point">前ポイント</param>
    /// <param name="format_id">フォーマットテキストのID</param>
    private IEnumerator subAnimation(
            Text original,
            int point,
            int prev_point,
            string format_id )
    {
        var original_pos = Vector3.zero;

        // 返位対象の座標変換用.
        var original_transform = original.gameObject.GetComponent<RectTransform>();
        // 複製したゲームオブジェクト.
        var clone_obj = getCloneObj( original.gameObject );
        var clone_text = clone_obj.GetComponent<Text>();
        var clone_outline = clone_obj.GetComponent<Outline>();
        clone_text.text = string.Empty;
        // 差分テキストの表示数値.
        var num = prev_point - point;

        // The clone exists but shows empty text during this pause.
        yield return new WaitForSeconds( 0.15f );

        // Uses local position plus the offset, matching the move below, which runs with islocal true.
        original_pos =
                original_transform.localPosition + m_curretnEffectSettings.e_TextPos;

        // Unlike the add case, the clone is fully opaque from the start and fades out at the end.
        clone_text.text = num.ToString();
        clone_text.color = m_curretnEffectSettings.e_EffectFontColor;
        clone_outline.effectColor = m_curretnEffectSettings.e_EffectFontOutlineColor;

        // Same RGB as the effect color at alpha 0, used as the end of the closing fade.
        var original_color = clone_text.color;
        var start_color = new Color(
                original_color.r,
                original_color.g,
                original_color.b,
                0.0f );

        // フォーマットのセット.
        original.text = getChangeSingleFormat(
                _format: format_id,
                val: point.ToString(),
                _is_format_id: true );
        // Here the target shows its new value before the clone moves, not after as in the add
        // case.
        StartCoroutine( FlashText( original ) );

        // 親のオブジェクトを一旦削除して文字が見えてしまう不具合の回避
        var cloneParent = original_transform.parent;
        // StartCoroutine runs FlashText up to its first yield, so its flash copy already exists.
        // Setting the parent again places this clone last among its siblings, so it draws above
        // that copy. Passing false keeps the clone's local position and scale values.
        clone_text.gameObject.transform.SetParent( null, false );
        clone_text.gameObject.transform.SetParent( cloneParent, false );

        var waitTime = m_curretnEffectSettings.e_TextAnimTime;

        // Multiplies the clone's scale by e_TextAnimScale, for example from 1 to 4, while it moves
        // from the target to the offset position.
        iTween.ScaleBy(
            clone_text.gameObject, iTween.Hash(
                "amount",       m_curretnEffectSettings.e_TextAnimScale,
                "time",         waitTime,
                "easetype",     m_curretnEffectSettings.e_TextScaleEase
            )
        );
        iTween.MoveTo(
            clone_text.gameObject, iTween.Hash(
                "position",     original_pos,
                "time",         waitTime,
                "islocal",      true,
                "easetype",     m_curretnEffectSettings.e_TextMoveEase
            )
        );

        yield return new WaitForSeconds( waitTime );

        // Fades from the current color to alpha 0 over e_TextWaitTime.
        iTween.ValueTo(
            clone_text.gameObject, iTween.Hash(
                "from",         clone_text.color,
                "to",           start_color,
                "time",         m_curretnEffectSettings.e_TextWaitTime,
                "onupdate",     "ColorHandler",
                "onupdatetarget",   clone_text.gameObject,
                "easetype",     m_curretnEffectSettings.e_TextScaleEase
            )
        );

        yield return new WaitForSeconds( m_curretnEffectSettings.e_TextWaitTime );

        iTween.Stop( clone_text.gameObject );

        // As in the add case, the clone is removed from the list before it is destroyed, and the
        // flag is cleared after that.
        yield return new WaitForSeconds( DESTORY_WAIT );

        m_textObjectList.Remove( clone_obj );
        Destroy( clone_obj );
        m_isPlayEffect = false;
    }

    /// <summary>
    /// エフェクトアニメーション.
    /// </summary>
    /// <param name="original">元となるテキスト</param>
    private IEnumerator FlashText( Text original )
    {
        // This effect uses fixed values and ignores the current EffectSetting.
        float waitTime = 0.5f;
        var original_pos = Vector3.zero;
        // 返位対象の座標変換用.
        var original_transform = original.gameObject.GetComponent<RectTransform>();

        // 複製したゲームオブジェクト.
        var clone_obj = Instantiate(
                original.gameObject,
                original_transform.position,
                original_transform.localRotation ) as GameObject;

        // Tracked so OnDisable destroys the copy if this coroutine is cut short.
        m_textObjectList.Add( clone_obj );

        // Adds the same component that getCloneObj adds, because the ColorHandler messages below
        // are sent to this object.
        clone_obj.AddComponent<TextUpdater>();

        var clone_transform = clone_obj.GetComponent<RectTransform>();
        // SetParent keeps world position here, so the local scale and position are then set again
        // to lay the copy exactly over the target.
        clone_transform.SetParent( original_transform.parent );
        clone_transform.localScale = original_transform.localScale;
        clone_transform.localPosition = original_transform.localPosition;

        var clone_text = clone_obj.GetComponent<Text>();

        // Pulses the target itself while its copy expands and fades.
        StartCoroutine(paramScaleChangeEffect( original.gameObject ));

        var originalColor = clone_text.color;

        // The copy starts at 55% opacity and fades to 0 while its scale doubles over 0.5 s, for
        // example from 1 to 2.
        clone_text.color =
                new Color( originalColor.r, originalColor.g, originalColor.b, 0.55f );

        var startColor =
                new Color( originalColor.r, originalColor.g, originalColor.b, 0.00f );

        iTween.ScaleBy(
            clone_text.gameObject, iTween.Hash(
                "amount",       new Vector3( 2.0f, 2.0f, 1.0f ),
                "time",         waitTime,
                "easetype",     iTween.EaseType.linear
            )
        );

        iTween.ValueTo(
            clone_text.gameObject, iTween.Hash(
                "from",         clone_text.color,
                "to",           startColor,
                "time",         waitTime,
                "onupdate",     "ColorHandler",
                "onupdatetarget",   clone_text.gameObject,
                "easetype",     iTween.EaseType.linear
            )
        );

        yield return new WaitForSeconds( waitTime );

        // Like the main coroutines, stops tweens on the copy, waits DESTORY_WAIT and then removes
        // the copy from the list before destroying it.
        iTween.Stop( clone_obj );

        yield return new WaitForSeconds( DESTORY_WAIT );

        m_textObjectList.Remove( clone_obj );
        Destroy( clone_obj );

        yield return true;
    }

    /// <summary>
    /// パラメータ通常の文字拡大エフェクト.
    /// </summary>
    /// <param name="obj">(入れのテキストGameObject).</param>
    private IEnumerator paramScaleChangeEffect( GameObject obj )
    {
        // Multiplies the scale by 1.15 over 0.15 s, then tweens to the fixed (1, 1, 1). The end
        // scale does not depend on the start, so an object at 2 grows to 2.3 and then shrinks to
        // 1.
        iTween.ScaleBy(
            obj, iTween.Hash(
                "amount",       PARAM_SCALE_CHANGE_EFFECT_SCALE,
                "time",         PARAM_SCALE_CHANGE_EFFECT_TIME,
                "easetype",     PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE
            )
        );

        yield return new WaitForSeconds( PARAM_SCALE_CHANGE_EFFECT_TIME );

        iTween.ScaleTo(
            obj, iTween.Hash(
                "scale",        PARAM_ORIGINAL_SCALE,
                "time",         PARAM_SCALE_CHANGE_EFFECT_TIME,
                "easetype",     PARAM_SCALE_CHANGE_EFFECT_EASE_TYPE
            )
        );

        yield return true;
    }

    /// <summary>
    /// エフェクト用オブジェクトの生成.
    /// </summary>
    /// <param name="obj">元となるオブジェクト</param>
    private GameObject getCloneObj( GameObject obj )
    {
        // With no source object there is nothing to copy, and the caller receives null.
        if ( obj == null ) {
            return null;
        }

        // 元のコピー用.
        var objTransform = obj.gameObject.GetComponent<RectTransform>();

        // The position passed here is replaced after the clone gets its parent below.
        var cloneObj = Instantiate(
                obj,
                objTransform.localPosition,
                objTransform.localRotation ) as GameObject;

        // Every clone is listed so that its coroutine or OnDisable can destroy it.
        m_textObjectList.Add( cloneObj );

        cloneObj.AddComponent<TextUpdater>();

        var cloneTransform = cloneObj.GetComponent<RectTransform>();
        // The clone gets the source's parent, and its local scale and position are set again so it
        // sits exactly on the source.
        cloneTransform.SetParent( obj.gameObject.transform.parent );
        cloneTransform.localScale = objTransform.localScale;
        cloneTransform.localPosition = objTransform.localPosition;

        return cloneObj;
    }

    /// <summary>
    /// 単独フォーマット用.
    /// </summary>
    /// <param name="_format">フォーマットID.</param>
    /// <param name="val">値.</param>
    private string getChangeSingleFormat(
            string _format,
            string val,
            bool _is_format_id = false )
    {
        var format = _format;

        // With the flag set, _format is a key that TextDataManager.Change resolves into the
        // pattern actually used.
        if ( _is_format_id )
            format = TextDataManager.Change( _format );

        // val is the only format argument, so it fills {0}, for example a pattern "{0} pt" with
        // "150" gives "150 pt"; string.Format throws FormatException if the pattern uses a higher
        // index.
        var args = new object[] { val };

        return string.Format( format, args );
    }
}
