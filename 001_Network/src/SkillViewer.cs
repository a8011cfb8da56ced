/*
 * Fills four skill-name labels from a Player and tints the one in the player's skill slot cyan.
 * SetPlayerParams reads the slot from helper data or from the owned-footballer table keyed by club
 * number, then has SetSkill write each label from 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スキルバー表示UI
/// </summary>

public class SkillViewer : MonoBehaviour {
  public Text[] eSkillText;   // 技名テキスト

  void Awake() {
    if (eSkillText == null || eSkillText.Length != 4) {
      return;
    }
  }

  /// <summary>
  /// プレイヤーパラメータセット（使用スキルのカラー変更のため）
  /// </summary>
  /// <param name="_player"></param>
  public virtual void SetPlayerParams(Player _player)
  {
    if (_player != null )
    {
      // Stays -1 for NPC players and unknown club numbers, so after the shift no label index
      // matches and all four stay white.
      int skill_ball = -1;
      // ヘルパーの場合はサーバーから直接もらう
      if ( _player.IsHelper )
      {
        skill_ball = _player.mHelperData.user_footballer.skill_slot_number;
      }
      // OwnedFootballerData保持選手
      else if(_player.mNpcID == 0)
      {
        OwnedFootballerData o_data = null;
        long number = _player.mNumberInTheClub;
        if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(number))
        {
            o_data = GameStateManager.mOwnedFootballerData.mValue[number];
            skill_ball = o_data.skill_slot_number;
        }
      }

      for (int i = 0; i < 4; ++i)
      {
        // Slots are counted from 1 and labels from 0, so slot 2 becomes 1 and tints the second
        // label.
        SetSkill(i, skill_ball - 1, _player);
      }
    }
  }

  /// <summary>
  /// スキル名のセット
  /// </summary>
  private void SetSkill(int _id, int _skill_ball, Player _player)
  {
    if(_player != null)
    {
      // スキル名取得
      string skill_name = string.Empty;
      if( _id >= 0 && _id < 4 )
      {
        skill_name = _player.GetSkillNameByIndex( _id );
      }

      eSkillText[_id].text = skill_name;

      if (_id == _skill_ball)
      {
        eSkillText[_id].color = GameCommonManager.SKILL_TEXT_COLOR_CYAN;
      }
      else
      {
        // The same labels are reused across players, so an unmatched label must be set back from
        // cyan.
        eSkillText[_id].color = Color.white;
      }
    }
  }
}
