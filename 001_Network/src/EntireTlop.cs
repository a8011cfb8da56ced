/*
 * Holds a telop's base Image and RawImage; Release clears their sprite and texture and drops both
 * fields, so a second call finds nulls and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class EntireTlop : MonoBehaviour
{

    public Image    e_TelopBaseImage;
    public RawImage    e_TelopExpImage;


   public void Release()
   {
       // Destroy されるなら必要ないけれど
       // プールに戻されるプレハブとかはスプライト参照のため破棄
       // 各スプライトはパックファイルマネージャー側でキャッシュ管理してる
       if( e_TelopBaseImage != null ){
           e_TelopBaseImage.sprite = null ;
           e_TelopBaseImage = null ;
       }
       if( e_TelopExpImage != null ){
           e_TelopExpImage.texture = null ;
           e_TelopExpImage = null  ;
       }
   }

}
