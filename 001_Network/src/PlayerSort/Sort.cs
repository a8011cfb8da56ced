/*
 * Sorts and optionally filters a team's players for the sort window, driven by a SettingData. The
 * GameObject overload extracts Player components and hands them to the List<Player> overload. That
 * overload records the direction and main sort type in static fields, filters a copy when
 * filtering is on, and sorts with ComparePlayer. ComparePlayer picks a comparison delegate from
 * CompareList by sort type and direction, and each comparer breaks ties through SubComparePlayer,
 * which walks backwards through the main type's row of Define.TypeSet using the shared static
 * Index and Type. Define holds the label keys, enums and that priority table; SettingData holds
 * the user's choices plus helpers that turn them into message values.
 */
using UnityEngine;
using System.Collections.Generic;


namespace PlayerSort
{
	//ソートのロジック　外から使うのはGet()のみ  第二引数にはゲーム上の設定　戻り値はソートの結果
	public class Sort
	{
		//比較関数を使用する際に単なる比較を行うのか
		//別途ソート条件を使うのか判定するために使用する変数群
		private static int Role = 0;
		/// <summary>
		/// Main sort type taken from the settings; it selects the row of Define.TypeSet that
		/// ComparePlayer and SubComparePlayer read. Role, declared beside it, is the CompareList
		/// column: 0 for SortRole.Up, 1 for anything else.
		/// </summary>
		private static Define.SortType MainType;
		/// <summary>
		/// Position inside the current TypeSet row. ComparePlayer resets it to the last entry on
		/// every comparison, and each SubComparePlayer call moves it one step toward 0, so one
		/// comparison's tie-break chain uses each earlier key once.
		/// </summary>
		private static int Index = 0;
		/// <summary>
		/// Sort key currently being compared. CompareField and CompareKeeper switch on this field
		/// rather than on a parameter, so it must already hold the key that chose them from
		/// CompareList.
		/// </summary>
		private static Define.SortType Type;

		//ソートの基準理大別(上下の二種)を分類の種類から入れ物に格納する
		private static CompareMethod[,] CompareList = 
		{
			{	//ポジションの比較方法
				new CompareMethod(ComparePositionUp),
				new CompareMethod(ComparePositionDown)
			},
			{	//時間(入団数)の比較方法
				new CompareMethod(CompareTimeUp),
				new CompareMethod(CompareTimeDown)
			},
			{	//レアリティの比較方法
				new CompareMethod(CompareRareUp),
				new CompareMethod(CompareRareDown)
			},
			{	//レベルの比較方法
				new CompareMethod(CompareLevelUp),
				new CompareMethod(CompareLevelDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//フィールド系比較方法　関数内で細分する
				new CompareMethod(CompareFieldUp),
				new CompareMethod(CompareFieldDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			},
			{	//キーパー系比較方法　関数内で細分する
				new CompareMethod(CompareKeeperUp),
				new CompareMethod(CompareKeeperDown)
			}
		};
		//比較方法を呼び出すためのデリゲート宣言
		public delegate int CompareMethod(Player _a,Player _b);


		//ゲーム上の選手群から必要な物をとって、ソート後競技のオブジェクト群を使って返す
		//GUIはオブジェクトを使っていることが多いので、ちょっとした変更でここら辺はやりやすい
		public static List<GameObject> Get(List<GameObject> _list, SettingData _data)
		{
			// Both inputs are required; a null list or null settings yields null, not an empty
			// list.
			if(_list == null || _data == null)return null;

			//ゲームオブジェクト群をプレイヤーのリストに入れ替え
			List<Player> first_list = new List<Player>();
			foreach (var g in _list) {
				Player p = g.GetComponent<Player>();
				// Objects without a Player component are dropped and never appear in the result.
				if (p)first_list.Add(p);
			}

			//out_listをダミーにいれて、プレイヤーを返す　再度ゲームオブジェクトに変換して、返却
			List<Player> out_list = new List<Player>();
			// Only the sorted, filtered list is converted back; players removed by the filter come
			// back in out_list and are discarded here, so the caller receives just the players
			// that passed.
			List<Player> sort_list = Get(first_list, _data, out out_list);
			List<GameObject> temp = new List<GameObject> ();
			if (sort_list != null)
			{
				foreach (Player p in sort_list )
				{
					temp.Add (p.gameObject);
				}
			}
			
			// An empty list, not null, is returned if the inner call gives null.
			return temp;
		}

		//ソートの本体　選手リストとゲーム上の設定からソートした選手を返し、参照渡しでの引数にフィルタされて残った選手を返す
		public static List<Player> Get (List<Player> _list, SettingData _data, out List<Player> _out_list)
		{
			// Null input gives null for both the result and the out list.
			if (_list == null || _data == null)
			{
				_out_list = null;
				return null;
			}
			//ソートの条件のグループ(上下)を設定
			if (_data.mRole == Define.SortRole.Up)Role = 0;
			else Role = 1;
			// Role and MainType are stored statically before any Sort call because the comparers
			// read them instead of receiving them as arguments.
			MainType = _data.mType;

			//フィルタ設定ありかどうか
			if (_data.IsFiltering())
			{
				// With filtering on, the caller's list is copied so it stays unsorted and
				// unfiltered; the filters then remove entries from the copy in place.
				List<Player> list = new List<Player>(_list);

				//フィルタした選手と選手が重複したら参照エラーを起こすので新たに生成しなおす
				list = GetFiltering(list, _data);

				// Players removed by the filters, in their original order, are handed back through
				// the out parameter so the caller can use them separately.
				_out_list = GetOutOfFilter(_list,list);
				//先にID順に並べてから、フィルタしたリストとフィルタ外のリストをソートする
				list.Sort(CompareIDUp);
				_out_list.Sort(CompareIDUp);
				list.Sort(ComparePlayer);
				_out_list.Sort(ComparePlayer);
				return list;
			}
			else
			{
				//フィルタを使用しない場合は先に昇順に並び変えておく
				_list.Sort(CompareIDUp);
				// Without filtering there is no leftover list; the caller's own list is sorted in
				// place and returned, so this call reorders it.
				_out_list = null;
				//次にソートする
				_list.Sort(ComparePlayer);
				return _list;
			}
		}

		//フィルタリングする
		private static List<Player> GetFiltering(List<Player> _list, SettingData _data)
		{
			// Works on a copy that each filter below narrows in turn, so a player must pass every
			// active filter to stay. Example: foot filter 1 plus a rarity filter keeps only
			// players with mFoot 1 that also meet the rarity bound.
			List<Player> list = new List<Player> (_list);
			//上から順に基準から外れている選手を外して行く


			//利き足のフィルタ
			if(_data.mFootType != -1)list = FilterFoot(list, _data.mFootType);


			//使用ポジションのフィルタ
			if(_data.IsPositionFilter())list = FilterPosition(list, _data);


			//参照フィルタ
			if (_data.mFilterType != -1)
			{
				//フィルタする情報はクラスに基準が　その基準内で条件が
				switch (_data.mUniqueFilter)
				{
					//レアリティ
					case Define.UniqueFilter.Rare :
						// For rarity, mFilterType is passed straight to FilterRare as a
						// SortRarelity.Code.
						list = FilterRare(list, _data.mFilterType);
						break;

					//スキル
					case Define.UniqueFilter.Skill:
						//スキル一覧にないスキルIDをはじくため
						SortSkills skills = SortSkills.mInstance;
						// For skills and nationalities, mFilterType is an index into the
						// singleton's ID array; an index at or past mCount skips this filter,
						// leaving the list as the earlier filters left it.
						if(_data.mFilterType < skills.mCount)
							list = FilterSkill(list, skills.mSkillID[_data.mFilterType]);
						break;

					//国籍
					case Define.UniqueFilter.Country :
						//国籍一覧にないIDをはじくため
						SortNationalities nationalities = SortNationalities.mInstance;
						if(_data.mFilterType < nationalities.mCount)
							list = FilterCountry(list, nationalities.mNationalityID[_data.mFilterType]);
						break;
				}
			}
			// The list may come back empty when no player passes; it is not replaced by null.
			return list;
		}
		//フィルタしなかったものを参照渡しのために返す処理を行う
		private static List<Player> GetOutOfFilter(List<Player> _list, List<Player> _filter)
		{
			// Collects every entry of the unfiltered list that does not appear in the filtered
			// one, comparing with ==; the nested scan costs list size times filtered size
			// comparisons.
			List<Player> out_list = new List<Player>();
			foreach (Player p in _list)
			{
				bool isMatch = false;
				foreach (Player f in _filter)
				{
					if (p == f)
					{
						isMatch = true;
						break;
					}
				}
				//フィルタを使用していればフィルター後のリストに一致しない場合を格納して返す
				if(!isMatch)out_list.Add(p);
			}
			return out_list;
		}

		//利き足でフィルタ
		private static List<Player> FilterFoot(List<Player> _list, int _foot)
		{
			// Each filter walks the list from the end so that removing the current entry does not
			// shift the ones still to visit.
			for( int i = _list.Count - 1; i >= 0; i--)
			{
				Player player = _list[i];
				if(player.mFoot != _foot)_list.Remove(player);
			}
			return _list;
		}

		//ポジションでフィルタ　選択したポジションのどれにも適性がない選手は、このフィルタリングから外れる
		private static List<Player> FilterPosition(List<Player> _list, SettingData _data)
		{
			// A player is removed unless a check below clears this flag.
			for( int i = _list.Count - 1; i >= 0; i--)
			{
				bool remove = true;
				Player player = _list[i];

				//GKとFPでフィルタする項目が違うので分けて比較
				if(player.gameObject.tag == "Goal Keeper")
				{
					// Goal keepers, recognised by the "Goal Keeper" tag, stay only when mKeeper is
					// set; the field-position choices do not affect them.
					if(_data.mKeeper)remove = false;
				}
				else
				{
					// Any other tag is cast to FieldPlayer, so every non-keeper in the list must
					// be a FieldPlayer.
					FieldPlayer f_player = (FieldPlayer)player;
					for(int index = 0;index < _data.mPosition.Length;index++)
					{
						// A field player stays if at least one selected position (nonzero
						// mPosition entry) has an aptitude above 0 at the same index; mAptitude
						// needs at least mPosition.Length (18) entries.
						if(_data.mPosition[index] != 0 && f_player.mAptitude[index] > 0)remove = false;
					}
				}
				if(remove)_list.Remove(player);
			}
			return _list;
		}

		//レアリティでフィルタ
		private static List<Player> FilterRare(List<Player> _list, int _rarity)
		{
			//以上か以下かの判定と基準のレアリティを取得する
			bool flag = SortRarelity.IsOver((SortRarelity.Code)_rarity);
			// IsOver chooses the direction of the bound and GetBaseRarelity gives the rarity count
			// it is measured against.
			int rarelity = SortRarelity.GetBaseRarelity((SortRarelity.Code)_rarity);

			for( int i = _list.Count - 1; i >= 0; i--)
			{
				Player player = _list[i];
				//～以下の場合はフィルタの数値から外れた内容
				if(flag)
				{
					// When IsOver is true, players below the base are removed, keeping the base
					// and above; for example base 3 keeps counts 3, 4 and 5 and drops 2.
					if(player.mRarityCount < rarelity) _list.Remove(player);
				}
				//～以上の場合はフィルタの数値から外れた内容
				else
				{
					// Otherwise players above the base are removed, so base 3 keeps counts 1 to 3.
					if(player.mRarityCount > rarelity) _list.Remove(player);
				}
			}
			return _list;
		}

		//国籍でフィルタ
		private static List<Player> FilterCountry(List<Player> _list, int _country)
		{
			//使用する国籍以外の選手をリストから外していく。
			for( int i = _list.Count - 1; i >= 0; i--)
			{
				Player player = _list[i];
				// Keeps only players whose mNationalityID equals the ID looked up from
				// SortNationalities.
				if(player.mNationalityID != _country) _list.Remove(player);
			}
			return _list;
		}

		//スキルでフィルタ
		private static List<Player> FilterSkill(List<Player> _list, int _skill_id)
		{
			//特殊スキルなら特殊のスロットだけチェックする
			if (_skill_id == SortSkills.mInstance.GetEspecialSkillID())
			{
				// For the special skill ID, a player stays only if one of the four slots resolves,
				// through SkillDataManager.Get on columns 0 and 1, to a SkillData whose skill_id
				// differs from skill_logic_id.
				for( int i = _list.Count - 1; i >= 0; i--)
				{
					bool escape = false;
					Player player = _list[i];
					//選手のスキルスロット4つを調べて、スキルIDとロジックIDが異なる特殊スキルが
					//一つもなければフィルタから外す
					for ( int j = 0; j < 4; j++)
					{
						SkillData skill = SkillDataManager.Get(player.mOwnedSkill[j,0], player.mOwnedSkill[j,1]);
						if (skill != null)
						{
							if (skill.skill_id != skill.skill_logic_id)
							{
								escape = true;
								break;
							}
						}
					}
					// Players with no such slot, including those whose slots all resolve to null,
					// are removed.
					if (!escape)_list.Remove(player);
				}
			}
			//特殊スキル以外のスキル判定調べ
			else
			{
				//選手のスキルスロットのcell_num列目はスキルのIDを示している
				//ので、cell_numと検索したスキルのIDが一致する物だけ残す
				int cell_num = 2;
				// For any other skill, a player stays if column 2 of any of the four mOwnedSkill
				// slots equals the requested ID; mOwnedSkill needs at least 4 rows and 3 columns.
				for( int i = _list.Count - 1; i >= 0; i--)
				{
					Player player = _list[i];
					bool escape = false;
					//ここで本当にIDのチェック
					for ( int j = 0; j < 4; j++)
					{
						if (player.mOwnedSkill[j,cell_num] == _skill_id)
						{
							escape = true;
							break;
						}
					}
					//そこでみつかなかったやつは抜く
					if (!escape)_list.Remove(player);
				}
			}
			return _list;
		}

		//プレイヤーの比較
		static private int ComparePlayer(Player _a, Player _b)
		{
			//ソートすべきタイプのOder内容を抜き取る
			Index = Define.TypeSet[(int)MainType].Length - 1;
			// The last entry of the main type's TypeSet row is the primary key. Example: MainType
			// Position uses row {Time, Lv, Rare, Position}, so Position is compared first, then
			// Rare, Lv and Time through SubComparePlayer. CompareList rows follow SortType values
			// (0 Position, 1 Time, 2 Rare, 3 Lv, 4 to 15 field stats, 16 to 21 keeper stats), and
			// Role picks the column.
			Type = Define.TypeSet [(int)MainType][Index];

			//CompareList[配列番号,ソートの比較方法]
			return CompareList [(int)Type, Role] (_a, _b);
		}

		//二個目以降のソート基準を使用して比較
		static private int SubComparePlayer(Player _a, Player _b)
		{
			//Indexを一個減らし、次の配列番号内容(二個目のソート事項)をとってくる。
			//内容がなくなったらそこで終了(一個目のソートマイナス一個が最小)
			Index--;
			// When the row is used up the players count as equal; for MainType Time, whose row has
			// one entry, any tie ends here with 0.
			if (Index < 0)return 0;
			// Type is overwritten, so comparers called later in the chain see the secondary key,
			// not the main one.
			Type = Define.TypeSet[(int)MainType][Index];

			//デフォルトはソートの方向を使用
			int n_role = Role;
			//役職をベースにしていて、選手の個人情報が書いていない場合はすべて昇順に並べている
			//数値をベースなら適性で
			switch (Type)
			{
				case Define.SortType.Position :
					// Secondary keys ignore the chosen direction for these types: Position always
					// ascends, and Time, Rare and Lv always descend; any other type keeps Role.
					n_role = (int)Define.SortRole.Up;
					break;
				case Define.SortType.Time :
				case Define.SortType.Rare :
				case Define.SortType.Lv :
					n_role = (int)Define.SortRole.Down;
					break;
					

			}
			// The selected comparer may call back into this method on a tie, which steps Index
			// again until a key differs or the row runs out.
			return CompareList[(int)Type, n_role] (_a, _b);
		}

		//各比較関数
		static private int CompareIDUp(Player _a, Player _b)
		{
			// Used by Get only to pre-order by ID; it neither touches the shared state nor falls
			// through to SubComparePlayer.
			return _a.mID.CompareTo(_b.mID);
		}
		static private int CompareIDDown(Player _a, Player _b)
		{
			return _b.mID.CompareTo(_a.mID);
		}
		static private int CompareTimeUp(Player _a, Player _b)
		{
			//助っ人扱いのやつは計算して作成したのでファン登録は0としている
			int a = _a.IsHelper ? 0 : (int)_a.mNumberInTheClub;
			// Helper players are compared as if their mNumberInTheClub were 0.
			int b = _b.IsHelper ? 0 : (int)_b.mNumberInTheClub;

			int result = a.CompareTo (b);

			if (result != 0)return result;
			// On equal values the next key of the TypeSet row decides.
			return SubComparePlayer (_a, _b);
		}
		static private int CompareTimeDown(Player _a, Player _b)
		{
			int a = _a.IsHelper ? 0 : (int)_a.mNumberInTheClub;
			int b = _b.IsHelper ? 0 : (int)_b.mNumberInTheClub;
			int result = b.CompareTo(a);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}

		static private int CompareRareUp(Player _a, Player _b)
		{
			int result = _a.mRarityCount.CompareTo(_b.mRarityCount);
			if (result != 0)return result;

			// Equal rarity counts are next ordered by
			// PcFootballerSpecialtiesDataManager.ComparePriority on mRarityType before falling
			// back to the next key.
			result = PcFootballerSpecialtiesDataManager.ComparePriority(_a.mRarityType, _b.mRarityType);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		static private int CompareRareDown(Player _a, Player _b)
		{
			//下降方法
			int result = _b.mRarityCount.CompareTo(_a.mRarityCount);
			if (result != 0)return result;

			// Descending swaps the arguments of both comparisons rather than negating the results.
			result = PcFootballerSpecialtiesDataManager.ComparePriority(_b.mRarityType, _a.mRarityType);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		static private int CompareLevelUp(Player _a, Player _b)
		{
			int result = _a.mCurrentLevel.CompareTo(_b.mCurrentLevel);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		static private int CompareLevelDown(Player _a, Player _b)
		{
			int result = _b.mCurrentLevel.CompareTo(_a.mCurrentLevel);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		static private int ComparePositionUp(Player _a, Player _b)
		{
			// mPositionCategory order decides; ties fall through to the next key.
			int result = _a.mPositionCategory.CompareTo(_b.mPositionCategory);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		static private int ComparePositionDown(Player _a, Player _b)
		{
			//下降方法
			int result = _b.mPositionCategory.CompareTo(_a.mPositionCategory);
			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}
		//ゴールキーパーをフィールドプレイヤーのステ比較方法比較させるのか(比較は相手によって異なる)bool で切り替えている
		static private bool EqualFieldTag(ref int _result, Player _a, Player _b)
		{
			// Players with different tags are not compared by stat: the one passed first gets 1 if
			// it is tagged "Field Player", else -1. CompareFieldUp passes (a, b), so keepers come
			// before field players ascending; CompareFieldDown passes (b, a), which puts field
			// players first descending.
			if(_a.gameObject.tag != _b.gameObject.tag)
			{
				if(_a.gameObject.tag == "Field Player")_result = 1;
				else _result = -1;
				
				return false;
			}
			//GKだったら虚無のデータだから並んでも問題ないと判断
			if(_a.gameObject.tag == "Goal Keeper")
			{
				// Two keepers have no field stats to compare, so they tie with 0 and no secondary
				// key is tried.
				_result = 0;
				return false;
			}
			// true means both carry the same tag and it is not "Goal Keeper", so the stat
			// comparison may run.
			return true;
		}
		//フィールドプレイヤーをゴールキーパーのステ比較方法比較させるのか(比較は相手によって異なる)bool で切り替えている
		static private bool EqualKeeperTag(ref int _result, Player _a, Player _b)
		{
			// Mirror of EqualFieldTag: a mixed pair places the "Goal Keeper" after the other when
			// passed first, so field players lead in an ascending keeper sort and keepers lead
			// descending.
			if(_a.gameObject.tag != _b.gameObject.tag)
			{
				if(_a.gameObject.tag == "Goal Keeper")_result = 1;
				else _result = -1;
				
				return false;
			}
			//FPだったら虚無のデータだから並んでも問題ないと判断
			if(_a.gameObject.tag == "Field Player")
			{
				// Two field players tie with 0 without reaching any secondary key.
				_result = 0;
				return false;
			}
			return true;
		}
		 
		//昇順か降順かによって基準とする選手を入れ替えて比較する
		//比較方法はデータを応じてAとBから呼び出している
		static private int CompareField(Player _a, Player _b, bool _up)
		{
			//昇順降順順で _a _bを割り振っているのに、降順なのに_bが基準として扱われると値が反転するので反転させる
			Player bast = _up ? _a : _b;
			// Swapping which player is the base flips the order: ascending compares a to b,
			// descending compares b to a. Example: a has 50 and b has 70; ascending gives a
			// negative result so a goes first, descending gives a positive one so b goes first.
			Player comp = _up ? _b : _a;

			//FieldPlayerに変換しないと、_a _bにFPのデータが参照できないので切り替え
			FieldPlayer f_a = bast.gameObject.GetComponent<FieldPlayer>();
			// Both objects must carry a FieldPlayer component whenever a field stat is the current
			// key.
			FieldPlayer f_b = comp.gameObject.GetComponent<FieldPlayer>();

			int result = 0;

			//ソートしている項目によってフィールドプレイヤー内のステの比較
			//フィールドプレイヤーの項目以外は比較しない
			switch (Type)
			{
				case Define.SortType.Position :		return 0;
				case Define.SortType.Time :			return 0;
				case Define.SortType.Rare :			return 0;
				case Define.SortType.Lv :			return 0;

				// Only the field-stat keys compare values, chosen by the static Type; Finish is
				// compared through mAgility. Every other key, including all keeper keys, returns 0
				// at once without a secondary key.
				case Define.SortType.Finish :		result = f_a.mAgility.CompareTo(f_b.mAgility);		break;
				case Define.SortType.Heading :		result = f_a.mHeader.CompareTo(f_b.mHeader);		break;
				case Define.SortType.Control :		result = f_a.mControl.CompareTo(f_b.mControl);		break;
				case Define.SortType.Assist :		result = f_a.mAssist.CompareTo(f_b.mAssist);		break;
				case Define.SortType.Vision :		result = f_a.mVision.CompareTo(f_b.mVision);		break;
				case Define.SortType.Deffensive :	result = f_a.mDefense.CompareTo(f_b.mDefense);		break;
				case Define.SortType.Tackle :		result = f_a.mTackle.CompareTo(f_b.mTackle);		break;
				case Define.SortType.KickPower :	result = f_a.mShotPower.CompareTo(f_b.mShotPower);	break;
				case Define.SortType.KickAccuracy :	result = f_a.mShotAccuracy.CompareTo(f_b.mShotAccuracy);	break;
				case Define.SortType.Speed :		result = f_a.mSpeed.CompareTo(f_b.mSpeed);			break;
				case Define.SortType.Toughness :	result = f_a.mToughness.CompareTo(f_b.mToughness);	break;
				case Define.SortType.Stamina :		result = f_a.mStamina.CompareTo(f_b.mStamina);		break;

				case Define.SortType.Saving :return 0;
				case Define.SortType.Jump :return 0;
				case Define.SortType.Positioning :return 0;
				case Define.SortType.Reaction :return 0;
				case Define.SortType.Coarching :return 0;
				case Define.SortType.Mental :return 0;
				default :							return 0;
			}

			if (result != 0)return result;
			// Ties pass the original (a, b) order on, since the next key applies its own
			// direction.
			return SubComparePlayer (_a, _b);
		}

		//フィールドプレイヤーどうしかフィールドプレイヤーとゴールキーパーこの比較か分ける
		static private int CompareFieldUp(Player _a, Player _b)
		{
			int result = 0;
			//フィールドプレイヤーどうしなら次の話　フィールドプレイヤーとゴールキーパーなら基準と誤差がでるから返す
			if (!EqualFieldTag (ref result, _a, _b))return result;
			//_a _b を昇順の基準として扱う
			return CompareField (_a, _b, true);
		}
		//降順
		static private int CompareFieldDown(Player _a, Player _b)
		{
			//_a _b の格納している値が反転しているのを廻りくどい処理になってしまうのかもしれないけど
			//このような物も集合に含まれるのかもしれないから、降順による折り返しの値の反転をあらかじめ処理している。
			int result = 0;
			// The arguments are swapped for the tag check so a mixed pair is placed by the
			// descending rule.
			if (!EqualFieldTag (ref result, _b, _a))return result;
			//_a _b を降順の基準として扱う
			return CompareField (_a, _b, false);
		}




		//上昇順降順順で _a _bを割り振っているのに、降順なのに_bが基準として扱われると値が反転するので反転させる
		//比較方法はデータを応じてAとBから呼び出している
		static private int CompareKeeper(Player _a, Player _b, bool _up)
		{
			// Same base and comparison swap as CompareField, applied to keeper stats.
			Player bast = _up ? _a : _b;
			Player comp = _up ? _b : _a;

			GoalKeeper g_a = bast.gameObject.GetComponent<GoalKeeper>();
			GoalKeeper g_b = comp.gameObject.GetComponent<GoalKeeper>();

			int result = 0;
			switch (Type)
			{
				case Define.SortType.Position :		return 0;
				case Define.SortType.Time :			return 0;
				case Define.SortType.Rare :			return 0;
				case Define.SortType.Lv :			return 0;

				case Define.SortType.Finish :		return 0;
				case Define.SortType.Heading :		return 0;
				case Define.SortType.Control :		return 0;
				case Define.SortType.Assist :		return 0;
				case Define.SortType.Vision :		return 0;
				case Define.SortType.Deffensive :	return 0;
				case Define.SortType.Tackle :		return 0;
				case Define.SortType.KickPower :	return 0;
				case Define.SortType.KickAccuracy :	return 0;
				case Define.SortType.Speed :		return 0;
				case Define.SortType.Toughness :	return 0;
				case Define.SortType.Stamina :		return 0;

				// Only Saving, Jump, Positioning, Reaction and Coarching compare values; Mental
				// and every field key return 0 without a secondary key.
				case Define.SortType.Saving :		result = g_a.mSaving.CompareTo(g_b.mSaving);			break;
				case Define.SortType.Jump : 		result = g_a.mJump.CompareTo(g_b.mJump);				break;
				case Define.SortType.Positioning :	result = g_a.mPositioning.CompareTo(g_b.mPositioning);	break;
				case Define.SortType.Reaction :		result = g_a.mReaction.CompareTo(g_b.mReaction);		break;
				case Define.SortType.Coarching :	result = g_a.mCoarching.CompareTo(g_b.mCoarching);		break;
				case Define.SortType.Mental :		return 0;
				default :							return 0;
			}

			if (result != 0)return result;
			return SubComparePlayer (_a, _b);
		}

		//基準に同じキーパーが来たときは基準をもとに比較
		static private int CompareKeeperUp(Player _a, Player _b)
		{
			int result = 0;
			// Up passes (a, b) to the tag check and Down passes (b, a), matching CompareFieldUp
			// and CompareFieldDown.
			if (!EqualKeeperTag (ref result, _a, _b))return result;
			return CompareKeeper (_a, _b, true);
		}

		//降順
		static private int CompareKeeperDown(Player _a, Player _b)
		{
			int result = 0;
			if (!EqualKeeperTag (ref result, _b, _a))return result;
			return CompareKeeper (_a, _b, false);
		}
	}

	/// <summary>
	/// Static tables and enums shared by the sorter and the sort window. The arrays are ordered to
	/// match enum values: UniqueTypeLabel and its siblings follow UniqueFilter, while SortLabel and
	/// TypeSet follow SortType, so adding a SortType needs a label, a TypeSet row and a CompareList
	/// row at the same index. Each TypeSet row lists keys from last resort to primary and is read
	/// backwards by ComparePlayer.
	/// </summary>
	public class Define
	{
		//フィルタの種類数
		public static readonly int UniqueTypeAll = 3;
		/// <summary>
		/// Indexes 0, 1 and 2 match UniqueFilter Rare, Skill and Country; UniqueTypeAll gives their
		/// count.
		/// </summary>
		public static readonly string[] UniqueTypeLabel = 
		{
			"MSG_SORTWINDOW_B_SORT_HEADLINE_01",	//レアリティ
			"MSG_SORTWINDOW_B_SORT_HEADLINE_02",	//スキル
			"MSG_SORTWINDOW_B_SORT_HEADLINE_03"		//国籍(国名)
		};

		//フィルタが未指定だった場合のラベル
		public static readonly string[] UniqueNoTargetLabel = 
		{
			"MSG_SORTWINDOW_B_SORT_RARITY_01",		//レアリティ
			"MSG_SORTWINDOW_B_SORT_SKILL_01",		//スキル
			"MSG_SORTWINDOW_B_SORT_NATIONALITY_01"	//国籍(国名)
		};

		//フィルタが指定されていた場合のラベルの書式
		public static readonly string[] UniqueLabelFormat = 
		{
			string.Empty,
			"MSG_SORTWINDOW_B_SORT_SKILL_02",		//スキル
			"MSG_SORTWINDOW_B_SORT_NATIONALITY_02"	//国籍(国名)
		};
	
		//ソートできる項目の個数
		public static readonly int SortTypeAll = 22;
		//ソートできる項目のラベルと言語ファイルに記述している対応テキストのキー
		public static readonly string[] SortLabel = 
		{
			"MSG_SORTWINDOW_B_SORT_CONTENTS_01",	//ポジション
			"MSG_SORTWINDOW_B_SORT_CONTENTS_02",	//ファン登録
			"MSG_SORTWINDOW_B_SORT_CONTENTS_03",	//レアリティ
			"MSG_SORTWINDOW_B_SORT_CONTENTS_04",	//選手レベル
			"MSG_SORTWINDOW_B_SORT_CONTENTS_05",	//決定力
			"MSG_SORTWINDOW_B_SORT_CONTENTS_06",	//ヘディング
			"MSG_SORTWINDOW_B_SORT_CONTENTS_07",	//ボールキープ
			"MSG_SORTWINDOW_B_SORT_CONTENTS_08",	//アシスト力
			"MSG_SORTWINDOW_B_SORT_CONTENTS_09",	//判断力
			"MSG_SORTWINDOW_B_SORT_CONTENTS_10",	//守備力
			"MSG_SORTWINDOW_B_SORT_CONTENTS_11",	//タックル
			"MSG_SORTWINDOW_B_SORT_CONTENTS_12",	//シュートパワー
			"MSG_SORTWINDOW_B_SORT_CONTENTS_13",	//精度
			"MSG_SORTWINDOW_B_SORT_CONTENTS_14",	//スピード
			"MSG_SORTWINDOW_B_SORT_CONTENTS_15",	//タフネス
			"MSG_SORTWINDOW_B_SORT_CONTENTS_16",	//スタミナ
			"MSG_SORTWINDOW_B_SORT_CONTENTS_17",	//セービング
			"MSG_SORTWINDOW_B_SORT_CONTENTS_18",	//反応
			"MSG_SORTWINDOW_B_SORT_CONTENTS_19",	//ポジショニング
			"MSG_SORTWINDOW_B_SORT_CONTENTS_20",	//キック
			"MSG_SORTWINDOW_B_SORT_CONTENTS_21",	//コーチング
			"MSG_SORTWINDOW_B_SORT_CONTENTS_22",	//メンタル
		};

		//ソートの優先順を作るための表
		public static readonly SortType[][] TypeSet =
		{
			new SortType[]		//0	ポジション
			{	SortType.Time,
				SortType.Lv,
				SortType.Rare,
				SortType.Position,
			},
			new SortType[]		//1	時間
			{	
				SortType.Time,
			},
			new SortType[]		//2	レアリティ
			{
				SortType.Position,
				SortType.Rare,
			},
			new SortType[]		//3 レベル
			{	
				SortType.Position,
				SortType.Lv,
			},
			new SortType[]		//4 決定力
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Finish,
			},
			new SortType[]		//5 ヘディング
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Heading,
			},
			new SortType[]		//6 ボールキープ
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Control,
			},
			new SortType[]		//7 アシスト
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Assist,
			},
			new SortType[]		//8 判断力
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Vision,
			},
			new SortType[]		//9 守備力
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Deffensive,
			},
			new SortType[]		//10 タックル
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Tackle,
			},
			new SortType[]		//11 シュートパワー
			{
				SortType.Rare,
				SortType.Position,
				SortType.KickPower,
			},
			new SortType[]		//12 精度
			{	
				SortType.Rare,
				SortType.Position,
				SortType.KickAccuracy,
			},
			new SortType[]		//13 スピード
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Speed,
			},
			new SortType[]		//14 タフネス
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Toughness,
			},
			new SortType[]		//15 スタミナ
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Stamina,
			},
			new SortType[]		//16 セービング
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Saving,
			},
			new SortType[]		//17 反応
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Jump,
			},
			new SortType[]		//18 ポジショニング
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Positioning,
			},
			new SortType[]		//19 キック
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Reaction,
			},
			new SortType[]		//20 コーチング
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Coarching,
			},
			new SortType[]		//21 メンタル
			{	
				SortType.Rare,
				SortType.Position,
				SortType.Mental,
			},
		};

		//何ページ目かを調べる
		public enum Scene
		{
			Formation,		//フォーメーション
			ClubHouse,		//クラブハウス
			UserFootBaller,	//ユーザー選手
			Sell,			//売り場
			IndividualTraining,	//個別練習画面
			Rental,				//レンタル市場
			Trade,				//トレード市場

			/// <summary>
			/// All takes the value 7, the number of scenes listed before it.
			/// </summary>
			All
		}

		//ベースとなる基準の分類
		public enum SortRole
		{
			/// <summary>
			/// Up is 0 and Down is 1, matching the CompareList columns that Role selects.
			/// </summary>
			Up,
			Down
		}

		//ソートができる項目がほかと被る場合に使用するようのインデックスの確保
		public enum SortType
		{
			//ポジション
			Position = 0,

			//ファン登録
			Time,
			
			//レアリティ
			Rare,
			
			//選手レベル
			Lv,
			
			//決定力
			Finish,
			
			//ヘディング
			Heading,
			
			//ボールキープ
			Control,
			
			//アシスト力
			Assist,
			
			//判断力
			Vision,
			
			//守備力
			Deffensive,
			
			//タックル
			Tackle,
			
			//シュートパワー
			KickPower,
			
			//精度
			KickAccuracy,
			
			//スピード
			Speed,
			
			//タフネス
			Toughness,
			
			//スタミナ
			Stamina,
			
			//セービング
			Saving,
			
			//反応
			Jump,
			
			//ポジショニング
			Positioning,
			
			//キック
			Reaction,
			
			//コーチング
			Coarching,
			
			//メンタル
			Mental,
		}

		//フィルタの対象分類
		public enum Filter
		{
			Position = 0,
			Foot,
		}

		//フィルタする分類
		public enum UniqueFilter
		{
			/// <summary>
			/// Invalid is -1, so the remaining members 0 to 2 can index the label arrays;
			/// GetFilterTypeForMessage turns them into 1 to 3.
			/// </summary>
			Invalid = -1,
			Rare,
			Skill,
			Country,
		}
	}

	/// <summary>
	/// Serializable sort window settings; the constructor's ResetAll sets every field except
	/// mFootType, which only its initializer sets.
	/// </summary>
	[System.Serializable]
	public class SettingData
	{
		//各ポジション成熟度
		public int[] mPosition = new int[18];
		public bool mKeeper = false;					//keeperを使用するか
		/// <summary>
		/// -1 means no foot filter; any other value must equal a player's mFoot to pass FilterFoot.
		/// </summary>
		public int mFootType = -1;								//フィルタする利き足の設定
		/// <summary>
		/// -1 means no rarity, skill or nationality filter; otherwise it is a rarity code or an
		/// index into the skill or nationality ID arrays, depending on mUniqueFilter.
		/// </summary>
		public int mFilterType = -1;							//フィルタを行う際のカテゴリ
		public Define.UniqueFilter mUniqueFilter = Define.UniqueFilter.Rare;	//フィルタする方法の選択(レアリティ、国籍、スキル)
		
		public Define.SortRole mRole = Define.SortRole.Up;		//ソートの上下(番号指定も可能だけど文字列で確認するとき用)
		public Define.SortType mType = Define.SortType.Position;		//ソートするタイプの確認

		/// <summary>
		/// While true, IsFiltering reports false whatever the other fields hold, so Get sorts
		/// without filtering.
		/// </summary>
		public bool mDefault = true;					//初期設定のままかどうか(初期設定ならフィルタなし)


		public SettingData()
		{
			// The initializer's array is replaced with a fresh 18-entry one before ResetAll clears
			// it.
			mPosition = new int[18];
			ResetAll ();
		}

		//コピー処理
		public void Copy(out SettingData data)
		{
			SettingData temp = new SettingData();
			// Copies into a fresh instance, so the out value shares no array with this one.
			for(int i = 0; i < mPosition.Length; i++)
			{
				temp.mPosition[i] = mPosition[i];
			}
			
			temp.mKeeper = mKeeper;
			temp.mFootType = mFootType;
			temp.mUniqueFilter = mUniqueFilter;
			temp.mFilterType = mFilterType;
			temp.mRole = mRole;
			temp.mType = mType;
			temp.mDefault = mDefault;
			
			data = temp;
		}

		//ゲームでグローバルに作成されているこの設定データをして割り当てる
		public void CopyFrom(SettingData data)
		{
			if(data == null)return;

			// Copies into the existing array over this array's length, so data.mPosition must be
			// at least that long; a null argument leaves everything unchanged.
			for(int i = 0; i < mPosition.Length; i++)
			{
				mPosition[i] = data.mPosition[i];
			}
			
			mKeeper = data.mKeeper;
			mFootType = data.mFootType;
			mUniqueFilter = data.mUniqueFilter;
			mFilterType = data.mFilterType;
			mRole = data.mRole;
			mType = data.mType;
			mDefault = data.mDefault;
		}

		//フィルタがかかっているかどうか
		public bool IsFiltering()
		{
			//未設定ならフィルタなし
			if (mDefault)return false;

			//利き足ポジションレアスキル国籍の行項目だけ確認
			if (mFootType >= 0 || mFilterType >= 0 || IsPositionFilter())return true;

			return false;
		}
		//ポジションのフィルタがかかっているか
		public bool IsPositionFilter()
		{
			foreach (int n in mPosition)
			{
				if (n > 0) return true;
			}
			// Any positive position entry or the keeper flag counts as a position filter; zero and
			// negative entries do not.
			return mKeeper;
		}


		//フィールドプレイヤーのポジションすべてとキーパーをまとめて設定する
		public void PositionAllSet(bool _flag_on)
		{
			// Turning everything on sets every entry to 1 and includes keepers; turning it off
			// clears both.
			for (int i = 0; i < mPosition.Length; i++)mPosition[i] = _flag_on ? 1 : 0;
			mKeeper = _flag_on;
		}

		//全体関係設定リセット
		public void ResetAll()
		{
			// Restores the default sort (ascending by Position) and clears the position and unique
			// filters; mFootType is left unchanged.
			PositionAllSet (false);
			ResetUniqueFilter ();
			
			mRole = Define.SortRole.Up;
			mType = Define.SortType.Position;
			
			mDefault = true;
		}

		//フィルタ関係リセット
		public void ResetUniqueFilter()
		{
			mUniqueFilter = Define.UniqueFilter.Rare;
			mFilterType = -1;
		}

		public int? GetFilterTypeForMessage() {
			if (mUniqueFilter == Define.UniqueFilter.Invalid)
				return null;
			if (mFilterType == -1)
				return null;

			// Shifts UniqueFilter 0 to 2 into 1 to 3; null is returned when there is no filter
			// value.
			return (int)mUniqueFilter + 1;
		}

		public int? GetPositionFilterForMessage(Formation.PositionBonus _position)
		{
			int position = (int)_position;

			// The PositionBonus value is used directly as an index into mPosition, so it must be
			// below 18; a zero entry gives null, otherwise the stored value.
			if (mPosition[position] == 0)
				return null;

			return mPosition[position];
		}

		public int? GetKeeperFilterForMessage() {
			if (!mKeeper)
				return null;

			return 1;
		}

		public int? GetFilterValueForMessage()
		{
			if (mFilterType == -1)
				return null;

			switch (mUniqueFilter) {
			case Define.UniqueFilter.Rare:
				// Converts the stored index into an ID: the rarity ID, the skill sequence ID or
				// the nationality ID at that index.
				return SortRarelity.mInstance.mRarelityID[mFilterType];
			case Define.UniqueFilter.Skill:
				return SortSkills.mInstance.GetSkillSeqID(mFilterType);
			case Define.UniqueFilter.Country:
				return SortNationalities.mInstance.mNationalityID[mFilterType];
			default:
				return null;
			}
		}
		
		public int GetSortTypeForMessage()
		{
			// 0-based -> 1-based
			return (int)mType + 1;
		}
		
		public int GetSortRoleForMessage()
		{
			// 0-based -> 1-based
			return (int)mRole + 1;
		}
	}
}
