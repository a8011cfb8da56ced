/*
 * Colours an 18-cell pitch map by a field player's aptitude, using the colour set for their
 * position category, and marks the cell that gives a position bonus. For a goalkeeper, it colours
 * the keeper cell instead and sets every field cell to the default colour. In both cases it then
 * paints a colour-scale legend from the same colour list.
 */
using UnityEngine;
using UnityEngine.UI;

using P = PlayerParameter;
using PDefine = PlayerParameterDefine;

public class HeatMapViewer : MonoBehaviour {

	/// <summary>
	/// 境界線 
	/// </summary>
	private static int BOADER_LINE = 0;

	public Image eKeeperImg;
	public Image eKeeperFlashImg;
	public Image[] ePosImg = new Image[18];
	public Image[] eFlashImg = new Image[18];

	public Image[] eColorScale;

	public Color[] eFwColorSetting = new Color[5];
	public Color[] eMfColorSetting = new Color[5];
	public Color[] eDfColorSetting = new Color[5];
	public Color[] eGkColorSetting = new Color[5];

	/// <summary>
	/// Falls back to black only when the forward colour array is null.
	/// </summary>
	private Color getDefaultColor(){
		if (eFwColorSetting != null) {
			return eFwColorSetting[0];
		}
		return Color.black;
	}

	/// <summary>
	/// Maps categories 1 to 4 to the forward, midfield, defence and keeper sets; any other value
	/// returns null, and then the grid and legend are not painted.
	/// </summary>
	private Color[] getColorList(int _category){
		switch (_category) {
		case 1:
			return eFwColorSetting;
		case 2:
			return eMfColorSetting;
		case 3:
			return eDfColorSetting;
		case 4:
			return eGkColorSetting;
		}
		return null;
	}
	public void SetPlayer(Player _player){
		if (_player == null) {
			return;
		}

		FieldPlayer fplayer = _player.gameObject.GetComponent<FieldPlayer>();

		Color[] color_list = null;

		if (fplayer != null) {
			int colorno = fplayer.mPositionCategory;

			eKeeperImg.color = getDefaultColor();
			eKeeperFlashImg.gameObject.SetActive(false);

			color_list = getColorList(colorno);
			if (color_list != null) {
				for (int i = 0; i < 18; i++) {
					// Turns aptitude into a bucket from 0 to 4. Example: 35 gives 34/10 = 3, 1 to
					// 10 give 0, 0 or below are held at 0, and 51 or above are capped at 4.
					int color_no = fplayer.mAptitude[i]-1;
					if(color_no < 0){
						color_no = 0;
					}

					color_no /= 10;
					if(color_no > 4){
						color_no = 4;
					}

					ePosImg[i].color = color_list[color_no];

					// The bonus cell flashes only in the formation scene, and only when the
					// player's position ID is below 10.
					if(SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION 
						&&fplayer.mPositionID < 10 
						&&fplayer.GetPositionBonusID(fplayer.mPositionID) == i){
						eFlashImg[i].gameObject.SetActive(true);
					}else{
						eFlashImg[i].gameObject.SetActive(false);
					}
				}
			}
		} else {
			// Takes the last keeper colour; the keeper flash shows only in the formation scene
			// when the keeper's position ID is 0.
			eKeeperImg.color = eGkColorSetting[4];
			
			GoalKeeper keeper = _player.gameObject.GetComponent<GoalKeeper>();
			if(SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION 
				&& keeper != null && keeper.mPositionID == 0){
				eKeeperFlashImg.gameObject.SetActive(true);
			}else{
				eKeeperFlashImg.gameObject.SetActive(false);
			}
			
			int colorno = 4;
			color_list = getColorList(colorno);

			for (int i = 0; i < 18; i++) {
				ePosImg[i].color = getDefaultColor();
				eFlashImg[i].gameObject.SetActive(false);
			}
		}

		if (eColorScale != null && color_list != null) {

			int color_no = 0; 

			// Gives legend entry i colour i, reuses the last colour for any extra entries, and
			// forces full opacity so that faded grid colours still show clearly in the key.
			for(int i =0;i < eColorScale.Length;i++){

				if(color_no >= color_list.Length){
					color_no = color_list.Length - 1;
				}

				Color color = color_list[color_no];

				if(color.a < 1.0f){
					color.a = 1.0f;
				}

				eColorScale[i].color = color;

				color_no++;
			}
		}
	}
}
