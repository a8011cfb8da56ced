/*
 * Runs the headline board at the front of the formation screens and, for the score mode, a score
 * panel with both teams' points and emblems. ShowScore records a mode, sets the headline text and
 * decides whether scores are shown. SetBoard then applies that state to the scene objects. Start
 * calls SetBoard once, so a ShowScore call made after Start takes effect only when SetBoard is
 * called again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FormationMenu
{
    public partial class FrontBoardManager : MonoBehaviour
    {
        /// <summary>
        /// Text keys indexed directly by the integer value of Type in ShowScore, so the order of
        /// entries must match the enum's numbering. Three modes share the _02 headline.
        /// </summary>
        private static readonly string[] LABEL_LIST = new string[]
	    {
		    "MSG_FORMATION_T_FORMATION_HEADLINE",
		    "MSG_FORMATION_T_FORMATION_HEADLINE_02",
		    "MSG_FORMATION_T_FORMATION_HEADLINE_02",
		    "MSG_FORMATION_T_FORMATION_HEADLINE_02",
		    "MSG_FORMATION_T_FORMATION_HEADLINE_03",
		    "MSG_FORMATION_T_HEADER_STATE_05",
		    "MSG_FORMATION_T_HEADLINE_01"
	    };

        public GameObject eRootBoard;

        public GameObject eScoreBoard;

        public Text eLabelText;

        public RawImage eOwnEmblem;

        public RawImage eOppEmblem;

        public Text ePlayerScore;

        public Text eOpposeScore;

        private bool m_showScore;

        /// <summary>
        /// Type.All falls into the default branch of ShowScore, so in that mode the headline and
        /// score flag stay as they were.
        /// </summary>
        private Type m_type = Type.All;

        /// <summary>
        /// The mode is stored before the switch, so even All and Survey change what SetBoard does.
        /// Survey turns the score off but leaves the headline text as it is, and SetBoard then
        /// hides the whole board for it.
        /// </summary>
        public void ShowScore(Type _type)
        {
            this.m_type = _type;
            switch (this.m_type)
            {
                case Type.Edit:
                case Type.Select:
                case Type.Rematch:
                case Type.Briefing:
                case Type.Entry:
                    this.m_showScore = false;
                    this.eLabelText.text = TextDataManager.Change(FrontBoardManager.LABEL_LIST[(int)_type]);
                    return;
                case Type.Score:
                    this.m_showScore = true;
                    this.eLabelText.text = TextDataManager.Change(FrontBoardManager.LABEL_LIST[(int)_type]);
                    return;
                case Type.Survey:
                    this.m_showScore = false;
                    break;
                default:
                    return;
            }
        }

        public void Start()
        {
            this.SetBoard();
        }

        /// <summary>
        /// Survey hides the root board. Every other mode shows it and shows or hides the score
        /// panel according to m_showScore. Only the score-on branch fills in the numbers, so the
        /// score text is not refreshed while it is hidden.
        /// </summary>
        public void SetBoard()
        {
            if (this.m_type == Type.Survey)
            {
                if (this.eRootBoard != null)
                {
                    this.eRootBoard.SetActive(false);
                }
            }
            else
            {
                if (this.eRootBoard != null)
                {
                    this.eRootBoard.SetActive(true);
                }
                if (this.m_showScore)
                {
                    this.eScoreBoard.SetActive(true);
                    this.SetScore();
                }
                else
                {
                    this.eScoreBoard.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each side is filled only when its score Text is assigned, and that side's emblem is set
        /// in the same step. The localized format receives the score as a string, for example a
        /// format taking one argument with PlayerScore 3 gives its text with "3" in that slot.
        /// </summary>
        private void SetScore()
        {
            if (this.ePlayerScore != null)
            {
                string playerFormat = TextDataManager.Change("MSG_FORMATION_T_POINT_01");
                this.ePlayerScore.text = StringUtility.Format(playerFormat, new object[]
				{
					MatchData.PlayerScore.ToString()
				});
                this.SetEmblem(this.eOwnEmblem, true);
            }
            if (this.eOpposeScore != null)
            {
                string opposeFormat = TextDataManager.Change("MSG_FORMATION_T_POINT_03");
                this.eOpposeScore.text = StringUtility.Format(opposeFormat, new object[]
				{
					MatchData.OpponentScore.ToString()
				});
                this.SetEmblem(this.eOppEmblem, false);
            }
        }

        /// <summary>
        /// Looks up the live TheGame on every call. If there is none, or the chosen side's team is
        /// not set, the emblem image is left untouched.
        /// </summary>
        private void SetEmblem(RawImage _emblem, bool _own)
        {
            TheGame theGame = UnityEngine.Object.FindObjectOfType(typeof(TheGame)) as TheGame;
            if (theGame != null)
            {
                if (_own && theGame.playerTeam != null)
                {
                    GameCommonManager.SetEmblemItemImage(_emblem.gameObject, theGame.playerTeam.mEmblermID);
                }
                else if (!_own && theGame.opposingTeam != null)
                {
                    GameCommonManager.SetEmblemItemImage(_emblem.gameObject, theGame.opposingTeam.mEmblermID);
                }
            }
        }
    }
}
