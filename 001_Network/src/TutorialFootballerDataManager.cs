//チュートリアル用 選手データ


using DataBase;
using RestAPI;
using PacketSerializeParameterClass;
using System.Text.RegularExpressions;

public class TutorialFootballerDataManager : ManagerBase<TutorialFootballerDataManager, TutorialFootballerData> {
	// 全然違うDataTableが、同じ名称にならないように一応名称いれておく
	public TutorialFootballerDataManager():base("tutorial_footballers", 1, false, false, true) {
	}
	public override void AfterSetup() {
	}

	/**
	*  半角文字を１文字として計算し、全角文字を２文字として計算した文字数を取得する
	*  半角カナ：１文字
	*  半角英数記号：１文字
	*  全角：２文字
	*/
	public static int GetNameLength(string name) {
		// Returns 0 for null or empty input. Each UTF-16 char is tested alone: ASCII letters,
		// digits and symbols and half-width katakana count 1, anything else counts 2, so "Aｱあ"
		// gives 1 + 1 + 2 = 4.
		int count = 0;
		if(name != null) {
			for(int i = 0;i < name.Length;i++ ) {
				string c = name.Substring(i,1);
				//半角英数記号
				bool eisu = Regex.Match(c, "^[a-zA-Z0-9!-/:-@[-`{-~]+$").Success;
				//半角カナ
				bool kana = Regex.Match(c, "^[ｦ-ﾟ]+$").Success;
				if(eisu) {
					count+=1;//半角英数記号
				}
				else if(kana) {
					count+=1;//半角カナ
				}
				else {
					count+=2;//全角
				}
			}
		}
		return count;
	}

	/**
	 * チュートリアル開始のためのTutorialデータ
	 */
	public static TutorialFootballerData GetTutorialFootBaller(int footballer_id) {
		// Linear scan in AllData order; the first row whose id matches wins, and null means no
		// tutorial footballer has that id.
		foreach (TutorialFootballerData data in AllData) {
			if (data.id == footballer_id) {
				return data;
			}
		}
		return null;
	}
}
