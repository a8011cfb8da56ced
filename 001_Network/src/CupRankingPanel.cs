/*
 * Fills one ranking row of the UI with a club's rank, name, win/draw/loss counts, goal difference,
 * points, emblem and nationality. There are two entry points: one reads a CupRanking record, and
 * the other takes a UserData plus loose numbers where -1 means "no value". Each call looks up the
 * child objects by name under this transform, so the prefab must contain every named child. Labels
 * are built from TextDataManager message keys through StringUtility.Format, and images are set
 * through GameCommonManager. A null input leaves the panel as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupRankingPanel : MonoBehaviour {

	public void OnApplicationQuit() {
		// Removes only this component on quit, not its GameObject.
		Object.Destroy(this);
	}

	//指定されたランキング情報を使ってパネルを初期化する
	public void Generate(CupRanking info) {
		//指定された情報がnullの場合、ランキングデータが存在しなかった
		if(info != null) {
			//順位表示
			GameObject rankingIcon = transform.Find("RankingIcon").gameObject;
			GameObject rankingText = transform.Find("Text_Rank").gameObject;
			// Only ranks 1 to 3 get an icon; any other value, including 0 or a negative number, is
			// shown as plain text.
			if(info.ranking >= 1 && info.ranking <= 3) {
				rankingIcon.SetActive(true);
				rankingText.SetActive(false);
				GameCommonManager.SetRankingIconImage(rankingIcon, info.ranking);
			}
			else {
				rankingIcon.SetActive(false);
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = "" + info.ranking;
			}

			//クラブ名
			transform.Find("Text_UserName").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_07"), info.other_user.club_name);
			//試合結果（○勝●敗△分）
			transform.Find("Text_Win").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_14"), info.other_result.win_count);
			transform.Find("Text_Draw").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_15"), info.other_result.draw_count);
			transform.Find("Text_Lose").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_16"), info.other_result.lose_count);
			//総得失点
			if(info.other_result.score_diff == 0) {
				// A zero difference is written as a literal "0" rather than through a message
				// format.
				transform.Find("Text_Score").GetComponent<Text>().text = "0";
			}
			else if(info.other_result.score_diff > 0) {
				transform.Find("Text_Score").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_17"), info.other_result.score_diff);
			}
			else {
				// A negative difference is negated before formatting with the D_18 format, so -3
				// is passed as 3.
				transform.Find("Text_Score").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_18"), -(info.other_result.score_diff));
			}
			//勝ち点数
			transform.Find("Text_Pts").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_19"), info.other_result.GetPoints());

			//エンブレム
			GameObject emblem = transform.Find("Emblem").gameObject;
			GameCommonManager.SetEmblemItemImage(emblem, info.other_user.emblem_item_id);
			//国籍
			GameObject nationality = transform.Find("Nationality").gameObject;
			GameCommonManager.SetNationalityImage(nationality, info.other_user.nationality_id);
		}
	}

	/// <summary>
	/// Every number defaults to -1, which the code below treats as "not available" and shows as
	/// blank.
	/// </summary>
	public void Generate(UserData user_data, int rank = -1, int win = -1, int draw = -1, int lose = -1, int score = -1, int points = -1)
	{

		//指定された情報がnullの場合、ランキングデータが存在しなかった
		if( user_data != null )
		{

			//----ここから----
			//APIから0が必ず返ってくるようになってしまったため、ここで無理やり表示を初期化
			if( rank == 0 && win == 0 && draw == 0 && lose == 0 && score == 0 && points == 0 )
			{
				// Resetting to -1 makes an all-zero row show no rank and blank results instead of
				// zeros.
				rank = win = draw = lose = score = points = -1;
			}
			//----ここまで----

			//順位表示
			GameObject rankingIcon = transform.Find("RankingIcon").gameObject;
			GameObject rankingText = transform.Find("Text_Rank").gameObject;
			// Both rank widgets are hidden first so that a rank of -1 leaves neither visible.
			rankingIcon.SetActive(false);
			rankingText.SetActive(false);
			
			if( rank >= 1 && rank <= 3 )
			{
				rankingIcon.SetActive(true);
				rankingText.SetActive(false);
				GameCommonManager.SetRankingIconImage(rankingIcon, rank);
			}
			else if( rank != -1 )
			{
				rankingIcon.SetActive(false);
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = "" + rank;
			}


			//クラブ名
			transform.Find("Text_UserName").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_07"), user_data.club_name);
			//試合結果（○勝●敗△分）
			if(points == -1){
				// Only points is checked here, so a -1 points value blanks all five result texts
				// even when win, draw or lose were given.
				transform.Find("Text_Win").GetComponent<Text>().text  = "";
				transform.Find("Text_Draw").GetComponent<Text>().text = "";
				transform.Find("Text_Lose").GetComponent<Text>().text = "";
				transform.Find("Text_Score").GetComponent<Text>().text= "";
				transform.Find("Text_Pts").GetComponent<Text>().text  = "";
			}
			else{
				// The points argument acts only as a flag; the shown points are recomputed below
				// as win*3 + draw, e.g. 4 wins and 2 draws give 14.
				transform.Find("Text_Win").GetComponent<Text>().text  = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_14"), win);
				transform.Find("Text_Draw").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_15"), draw);
				transform.Find("Text_Lose").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_16"), lose);
				//総得失点
				if(score == 0) {
					// Unlike the CupRanking overload, zero goes through the D_17 format instead of
					// a literal "0".
					transform.Find("Text_Score").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_17"), 0);
				}
				else if(score > 0) {
					transform.Find("Text_Score").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_17"), score);
				}
				else {
					transform.Find("Text_Score").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_18"), -score);
				}
				//勝ち点数
				transform.Find("Text_Pts").GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRANKING_D_19"), win*3 + draw*1);
			}
			

			//エンブレム
			GameObject emblem = transform.Find("Emblem").gameObject;
			// The ids are cast to int here, whereas the CupRanking overload passes its fields
			// without a cast.
			GameCommonManager.SetEmblemItemImage(emblem, (int)user_data.emblem_item_id);
			//国籍
			GameObject nationality = transform.Find("Nationality").gameObject;
			GameCommonManager.SetNationalityImage(nationality, (int)user_data.nationality_id);
		}
	}

}
