/*
 * Locks or unlocks a cup icon depending on whether the edit team's original data matches one of
 * the deck types that eType selects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FormationMenu
{
    public class CupIcon : MonoBehaviour
    {
        public enum Type
        {
            Invalid = -1,

            Main,
            Cup,

            All,
        }

        public LockImage eCupIcon;
        public Type eType = Type.Invalid;
        private List<int> m_checkList = new List<int>();

        /// <summary>
        /// Main checks one deck-type constant and Cup checks both the cup and the regulation-cup
        /// constants; Invalid and All leave the list empty.
        /// </summary>
        private void Start()
        {
            switch (eType)
            {
                case Type.Main:
                    m_checkList.Add(GameConstantDataManager.Get("DECK_TYPE_MAIN").intValue);
                    break;
                case Type.Cup:
                    m_checkList.Add(GameConstantDataManager.Get("DECK_TYPE_CUP").intValue);
                    m_checkList.Add(GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when no icon is set or the list is empty, which includes calls before
        /// Start. Otherwise the icon starts locked and is unlocked by the first matching deck type;
        /// it stays locked when the origin team is null.
        /// </summary>
        public void SetIcon()
        {
            if(eCupIcon != null && m_checkList.Count != 0)
            {
                eCupIcon.mLocked = true;

                var _edit_team = TeamManager.mInstance.mEditTeam.m_OriginTeamData;
                if (_edit_team != null)
                {
                    foreach (var type in m_checkList)
                    {
                        if (_edit_team.CheckDeckType(type))
                        {
                            eCupIcon.mLocked = false;
                            break;
                        }
                    }
                }
            }
        }
    }
}
