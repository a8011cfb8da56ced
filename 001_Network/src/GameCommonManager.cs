/*
 * Static helpers shared across the game's UI. They turn numbers into display text: capped
 * counters, ordinal rank suffixes, item counts and localized date and time format strings with
 * built-in fallbacks. They also put textures onto UI objects, loading them from master data,
 * Resources or an asset bundle and passing each one to ChangeImage, which swaps the sprite or
 * texture and can unload the one it replaces. The rest checks trade eligibility against game
 * constants, maps the OS language to a table row, sets per-scene frame rates, joins messages with
 * a page code, trims club and chat names, and resolves substitute item or footballer IDs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using DataBase;
using Ionic.Zip;

/// <summary>
/// ゲームで共通の処理を扱うクラス
/// </summary>
public class GameCommonManager : MonoBehaviour
{
	/// <summary>
	/// One row of the counter cap table: the largest value shown, and whether an over-limit suffix
	/// is appended when the real value is larger.
	/// </summary>
	private struct CounterStopData
	{
		/// <summary>
		/// Largest count displayed; any larger value is shown as this number.
		/// </summary>
		public int mMax;
		/// <summary>
		/// When true, GetCounterString appends the MSG_COMMON_T_NUMMAX text after the capped
		/// number.
		/// </summary>
		public bool mOverMark;

		public CounterStopData(int max, bool over_mark)
		{
			this.mMax = max;
			this.mOverMark = over_mark;
		}
	}

	/// <summary>
	/// カウンター種別
	/// </summary>
	public enum CounterType
	{
		/// <summary>
		/// The numeric values index mCounterStopDataTable directly, so the order here must match
		/// the table's row order.
		/// </summary>
		MONEY = 0,
		GAME_POINT,
		MEDAL,
		GUILD_POINT,
		RAID,

		/// <summary>
		/// NUM sizes the cap table, and C# rejects an initializer whose element count differs from
		/// that size, so each new type needs a table row before NUM.
		/// </summary>
		NUM,
	}

	// カウンター上限値テーブル
	private static GameCommonManager.CounterStopData[] mCounterStopDataTable = new GameCommonManager.CounterStopData[(int)GameCommonManager.CounterType.NUM]
	{
		new GameCommonManager.CounterStopData(9999999, true),	// お金
		new GameCommonManager.CounterStopData(9999999, false),	// ゲームポイント
		new GameCommonManager.CounterStopData(9999999, false),	// メダル
		new GameCommonManager.CounterStopData(999, false),		// ギルドポイント
		new GameCommonManager.CounterStopData(999999, true),	// レイド
	};

	/// <summary>
	/// ポジションテクスチャファイル名
	/// </summary>
	public static string[] mPositionTextureName = new string[]
	{
		"",										// なし
		"Common/Window/Position00",				// 不明
		"Common/Window/Position01",				// フォワード
		"Common/Window/Position02",				// ミッドフィールダー
		"Common/Window/Position03",				// ディフェンダー
	};

	/// <summary>
	/// 星テクスチャファイル名
	/// </summary>
	public static string[] mRareStarTextureName = new string[]
	{
		"",										// なし
		"Common/GUI/Icon/IconRare/IconRare_1",	// ☆
		"Common/GUI/Icon/IconRare/IconRare_2",	// ☆☆
		"Common/GUI/Icon/IconRare/IconRare_3",	// ☆☆☆
		"Common/GUI/Icon/IconRare/IconRare_4",	// ☆☆☆☆
		"Common/GUI/Icon/IconRare/IconRare_5",	// ☆☆☆☆☆
		"Common/GUI/Icon/IconRare/IconRare_6",	// ☆☆☆☆☆☆
		"Common/GUI/Icon/IconRare/IconRare_7",	// ☆☆☆☆☆☆☆
	};

	/// <summary>
	/// ランキングアイコン
	/// </summary>
	public static readonly string[] mRankIconTextureName = new string[]
	{
		"Common/Window/RankingIcon00",			// 1位
		"Common/Window/RankingIcon01",			// 2位
		"Common/Window/RankingIcon02",			// 3位
		"Common/Window/RankingIconBase",		// それ以外
	};

#region 言語処理
	/// <summary>
	/// OSの言語と位置付けパラメータ
	/// </summary>
	public struct SystemLanguageParam
	{
		/// <summary>
		/// Compared with Application.systemLanguage by GetOsLanguageParam.
		/// </summary>
		public SystemLanguage	m_language;		// OSの言語
		public Language			m_saveLanguage;	// セーブデータ
		/// <summary>
		/// Short code stored with the language, such as "ja" or "en".
		/// </summary>
		public string			m_languageCode;	// アセットバンドルで使用するキー

		public SystemLanguageParam( SystemLanguage _language, Language _saveLanguage, string _languageCode )
		{
			m_language		= _language;
			m_saveLanguage	= _saveLanguage;
			m_languageCode	= _languageCode;
		}
	}

	// OSの言語一覧
	private static readonly GameCommonManager.SystemLanguageParam[] m_systemLanguageList = new GameCommonManager.SystemLanguageParam[]
	{
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Japanese,	Language.JA,	"ja" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Chinese,	Language.ZH_HK,	"zh_hk" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.English,	Language.EN,	"en" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.French,	Language.FR,	"fr" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.German,	Language.DE,	"de" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Italian,	Language.IT,	"it" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Spanish,	Language.ES,	"es" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Portuguese,Language.PT,	"pt" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Thai,		Language.TH,	"th" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Turkish,	Language.TR,	"tr" ),
		new GameCommonManager.SystemLanguageParam( SystemLanguage.Polish,	Language.PL,	"pl" ),
	};

	// 英語指定
	public static readonly int OTHER_LANGUAGE = 2;
#endregion

#region 練習場関係
	// モンスター名表示処理に使うテキストの色
	public static readonly Color TRAINING_TEXT_COLOR_WHITE	= new Color( 1f, 1f, 1f, 1f );
	public static readonly Color TRAINING_TEXT_COLOR_RED	= new Color( 1f, 0f, 0f, 1f );
	public static readonly Color TRAINING_TEXT_COLOR_YELLOW	= new Color( 1f, 0.94509803921568627450980392156863f, 0f, 1f );
#endregion

#region スキル関係
	// スキル名表示処理に使うテキストの色
	public static readonly Color SKILL_TEXT_COLOR_CYAN = new Color( 0f, 1f, 1f, 1f );
#endregion

#region 共通定数
	/// <summary>
	/// Keys of game constants read by IsCanTrade; they are lookup names, not values.
	/// </summary>
	public static readonly string LIMIT_SPECIALTY_SP	= "LIMIT_SPECIALTY_SP";
	public static readonly string LIMIT_TRADE_RARLITY	= "LIMIT_TRADE_RARLITY";
	public static readonly string SPECIALTIEY_ID_NONE	= "SPECIALTIEY_ID_NONE";
	public static readonly string SPECIALTIEY_ID_SP		= "SPECIALTIEY_ID_SP";
#endregion

	// スプライト生成時のデフォルトのPixelsPerUnit
	private static float DEFAULT_PIXELS_PER_UNIT = 100f;

	// ランキングアイコンを個別表示する順位の境界
	public static int RANKING_ICON_BASE_BORDER = 3;

	/// <summary>
	/// Appends the localized suffix to the number, e.g. 22 becomes "22" followed by the
	/// MSG_COMMON_T_RANK02_UNIT text.
	/// </summary>
	public static string GetRankString( int rank )
	{
		return rank + GetRankEndString( rank );
	}

	public static string GetRankEndString( int rank )
	{
		string ret = string.Empty;
		// The last two digits decide the 11–13 case first, so 111 or 212 gets the RANK04 suffix
		// like 11 or 12, while 121 falls through to the last-digit test and gets RANK01.
		int rank_2 = rank % 100;
		if ( rank_2 >= 11 && rank_2 <= 13 )
		{
			ret = TextDataManager.Change( "MSG_COMMON_T_RANK04_UNIT" );
		}
		else
		{
			// Negative ranks give a negative remainder here, so they never match 1, 2 or 3 and
			// always take the RANK04 suffix.
			int one_place = rank % 10;
			if ( one_place == 1 )
			{
				ret = TextDataManager.Change( "MSG_COMMON_T_RANK01_UNIT" );
			}
			else if ( one_place == 2 )
			{
				ret = TextDataManager.Change( "MSG_COMMON_T_RANK02_UNIT" );
			}
			else if ( one_place == 3 )
			{
				ret = TextDataManager.Change( "MSG_COMMON_T_RANK03_UNIT" );
			}
			else
			{
				ret = TextDataManager.Change( "MSG_COMMON_T_RANK04_UNIT" );
			}
		}
		return ret;
	}

	/// <summary>
	/// type must be below NUM, because it indexes the cap table without a range check.
	/// </summary>
	public static string GetCounterString( CounterType type, int count )
	{
		string ret = count.ToString();

		// 上限値を超えた場合
		GameCommonManager.CounterStopData stop_data = mCounterStopDataTable[ (int)type ];
		// Only values strictly above the cap are replaced: MONEY 9999999 prints as is, and MONEY
		// 10000000 prints "9999999" plus the over-limit text.
		if ( stop_data.mMax < count )
		{
			ret = stop_data.mMax.ToString();

			// 上限超えのマークをつけて表現する
			if ( stop_data.mOverMark == true )
			{
				ret += TextDataManager.Change( "MSG_COMMON_T_NUMMAX" );
			}
		}
		return ret;
	}

	/// <summary>
	/// 対象のオブジェクトに指定のテクスチャをセットする
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="tex">指定のテクスチャ</param>
	/// <param name="is_delete">true:切り替え前のtextureを削除する</param>
	public static bool ChangeImage( GameObject obj, Texture tex, bool is_delete )
	{
		// Stays false when obj or tex is null, or when obj has neither an Image nor a RawImage.
		bool result = false;

		if( obj != null && tex != null )
		{
			// 指定されたオブジェクトにある画像に指定の画像を割り当てる
			RectTransform rect = obj.GetComponent<RectTransform>();
			// Both component types are checked on the same object, so an object carrying both gets
			// the texture on each.
			Image image = obj.GetComponent<Image>();
			if( image )
			{
				// A new sprite takes the pixelsPerUnit of the sprite it replaces, so its displayed
				// scale matches; 100 is used only when no sprite was set before.
				float pixel = GameCommonManager.DEFAULT_PIXELS_PER_UNIT;

				if( image.sprite != null )
				{
                    pixel = image.sprite.pixelsPerUnit;

					// 切り替える前のtextureをテクスチャキャッシュから削除する
					if( is_delete == true )
					{
						// Unloads the previous sprite's texture from memory before the new sprite
						// is built; callers pass is_delete only when that texture is not still
						// needed elsewhere.
						Resources.UnloadAsset( image.sprite.texture );
						// Only sprites this method created, recognised by the name set below, are
						// destroyed; sprites assigned in the editor or elsewhere are left alone.
						if(	String.Compare( image.sprite.name, "ChangeImageObject" ) == 0 )
						{
							UnityEngine.Object.Destroy( image.sprite );
						}
					}
				}

				// tex must be a Texture2D when the object has an Image, otherwise tex2d is null
				// and reading its width throws.
				Texture2D tex2d = tex as Texture2D;
				// The sprite covers the whole texture and uses the RectTransform's pivot, so the
				// object needs a RectTransform as well.
				image.sprite = UnityEngine.Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), rect.pivot, pixel); 
				// This name is what the destroy check above looks for when the image is changed
				// again.
				image.sprite.name = "ChangeImageObject";

				result = true;
			}

			RawImage raw_image = obj.GetComponent<RawImage>();
			if( raw_image )
			{
				// The old texture is unloaded only on request, and the reference is cleared before
				// the new one is assigned.
				if(	( raw_image.texture != null ) && ( is_delete == true ) )
				{
                    Resources.UnloadAsset( raw_image.texture );
					raw_image.texture = null;
				}

				raw_image.texture = tex;

				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// ロードしたテクスチャをキャッシュから削除する
	/// </summary>
	public static void ImageDestroy( GameObject obj )
	{
		if( obj != null )
		{
			// Unloads the current textures without assigning replacements; the Image keeps its
			// sprite reference afterwards.
			Image image = obj.GetComponent<Image>();

			if( image && ( image.sprite != null ) )
			{
				Resources.UnloadAsset( image.sprite.texture );
			}

			RawImage raw_image = obj.GetComponent<RawImage>();
			if( raw_image )
			{
                Resources.UnloadAsset( raw_image.texture );
				raw_image.texture = null;
			}
		}
	}

	/// <summary>
	/// エンブレム用のアイテムのテクスチャを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">アイテムデータID</param>
	/// <returns>true成功</returns>
	public static bool SetEmblemItemImage( GameObject obj, int id )
	{
		bool result = false;
		// Unknown IDs skip loading, so result stays false.
		ItemData data = ItemDataManager.Get( id );

		if( data != null )
		{
			// アセットバンドルの状態を戻して画像取得
			AssetBundleLoader loader = AssetBundleLoader.mInstance;
			if( loader != null )
			{
				// The loader's bundle is unloaded before LoadIcon is called; the same step appears
				// in the nationality and item variants.
				loader.UnLoadAssetBundle();
			}

			Texture tex = data.LoadIcon();
			// Passing true unloads the previously displayed icon texture.
			result = GameCommonManager.ChangeImage( obj, tex, true );
		}

		// Unlike SetItemImage, this variant also hides the Image and RawImage on failure and shows
		// them again on success.
		if( obj != null )
		{
			Image image_obj = obj.GetComponent<Image>();
			if( image_obj != null )
			{
				image_obj.enabled = result;
			}

			RawImage rawimage_obj = obj.GetComponent<RawImage>();
			if( rawimage_obj != null )
			{
				rawimage_obj.enabled = result;
			}
		}

		return result;
	}

	/// <summary>
	/// 国旗用のアイテムのテクスチャを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">国マスターデータID</param>
	/// <returns>true成功</returns>
	public static bool SetNationalityImage( GameObject obj, int id )
	{
		bool result = false;
		// Same flow as SetItemImage, but the icon comes from nationality master data; visibility
		// is left unchanged on failure.
		NationalityData data = NationalityDataManager.Get( id );

		if( data != null )
		{
			// アセットバンドルの状態を戻して画像取得
			AssetBundleLoader loader = AssetBundleLoader.mInstance;
			if( loader != null )
			{
				loader.UnLoadAssetBundle();
			}

			Texture tex = data.LoadIcon();
			result = GameCommonManager.ChangeImage( obj, tex, true );
		}

		return result;
	}

	/// <summary>
	/// アイテムのテクスチャを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">アイテムデータID</param>
	/// <returns>true成功</returns>
	public static bool SetItemImage( GameObject obj, int id )
	{
		bool result = false;
		// Same as SetEmblemItemImage without toggling the components' enabled state.
		ItemData data = ItemDataManager.Get( id );

		if( data != null )
		{
			// アセットバンドルの状態を戻して画像取得
			AssetBundleLoader loader = AssetBundleLoader.mInstance;
			if( loader != null )
			{
				loader.UnLoadAssetBundle();
			}

			Texture tex = data.LoadIcon();
			result = GameCommonManager.ChangeImage( obj, tex, true );
		}

		return result;
	}

	/// <summary>
	/// アイテム名称取得
	/// </summary>
	/// <param name="id">アイテムデータID</param>
	/// <returns></returns>
	public static string GetItemName( int id )
	{
		// Returns null when the ID is not in item master data, which SetItemName uses as its
		// failure signal.
		string preset = null;
		ItemData data = ItemDataManager.Get( id );

		if( data != null )
		{
			preset = data.name;
		}

		return preset;
	}

	/// <summary>
	/// アイテム名称設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">アイテムデータID</param>
	/// <returns></returns>
	public static bool SetItemName( GameObject obj, int id )
	{
		bool result = false;
		// No Text is changed and false is returned when the name lookup gives null or obj has no
		// Text component.
		string name = GetItemName( id );

		if( name != null )
		{
			Text obj_text = obj.GetComponent<Text>();
			if( obj_text != null )
			{
				obj_text.text = name;
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// アイテムの個数文を設定する (Text)
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="cnt">アイテム所持数</param>
	/// <returns></returns>
	public static bool SetItemNumText( GameObject obj, int cnt )
	{
		bool result = false;
		if( obj != null )
		{
			Text obj_text = obj.GetComponent<Text>();
			if( obj_text != null )
			{
				// The localized MSG_COMMON_T_ITEMNUM text is used as a format string, with cnt
				// filling placeholder {0}.
				obj_text.text = String.Format( TextDataManager.Change( "MSG_COMMON_T_ITEMNUM" ), cnt );
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// レアリティ短縮版テクスチャを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">PC専用選手特性マスターデータのID( レアリティID )</param>
	/// <returns>true成功</returns>
	public static bool SetRarityShortImage( GameObject obj, int id )
	{
		bool result = false;
		// A missing record or icon deactivates the whole GameObject, and success does not
		// reactivate it, so a caller reusing a hidden object must call SetActive(true) itself.
		PcFootballerSpecialtiesData data = PcFootballerSpecialtiesDataManager.Get( id );

		if( data != null )
		{
			Texture tex = data.LoadShortIcon();

			if( tex != null )
			{
				// false keeps the previous texture loaded, since master-data icons are not
				// unloaded here.
				result = GameCommonManager.ChangeImage( obj, tex, false );
			}
			else
			{
				// 画像がないので非表示
				obj.SetActive( false );
			}
		}
		else
		{
			// データがないので非表示
			obj.SetActive( false );
		}
		return result;
	}

	/// <summary>
	/// レアリティ完全版テクスチャを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">PC専用選手特性マスターデータのID( レアリティID )</param>
	/// <returns>true成功</returns>
	public static bool SetRarityFullImage( GameObject obj, int id )
	{
		bool result = false;
		// Same as SetRarityShortImage but uses the full-size icon; on failure the whole GameObject
		// is deactivated, not just its image.
		PcFootballerSpecialtiesData data = PcFootballerSpecialtiesDataManager.Get( id );

		if( data != null )
		{
			Texture tex = data.LoadFullIcon();

			if( tex != null )
			{
				result = GameCommonManager.ChangeImage( obj, tex, false );
			}
			else
			{
				// 画像がないので非表示
				obj.SetActive( false );
			}
		}
		else
		{
			// データがないので非表示
			obj.SetActive( false );
		}
		
		return result;
	}

	/// <summary>
	/// プレイヤーのポジションを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">FORMATION区別</param>
	/// <returns>true成功</returns>
	public static bool SetPositionImage( GameObject obj, Player.category id )
	{
		bool result = false;

		// The category value indexes a five-entry table, so values outside 0–4 throw
		// IndexOutOfRangeException.
		Texture tex = Resources.Load( GameCommonManager.mPositionTextureName[ (int)id ] ) as Texture;
		if( tex != null )
		{
			result = GameCommonManager.ChangeImage( obj, tex, false );
		}

		return result;
	}

	/// <summary>
	/// プレイヤーのレア度を対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">PcFootballerDataId</param>
	/// <returns>true成功</returns>
	public static bool SetRareStarImage( GameObject obj, int id )
	{
		bool result = false;

		// Only 1 to 7 are accepted, so the table's empty entry 0 is never loaded and anything out
		// of range returns false.
		if( ( ( id > 0 ) && ( id < 8 ) ) )
		{
			Texture tex = Resources.Load( GameCommonManager.mRareStarTextureName[ (int)id ] ) as Texture;
			if( tex != null )
			{
				result = GameCommonManager.ChangeImage( obj, tex, false );
			}
		}

		return result;
	}

	/// <summary>
	/// ランキング用のアイコン画像を対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="ranking">順位</param>
	/// <returns>true成功</returns>
	public static bool SetRankingIconImage( GameObject obj, int ranking )
	{
		bool result = false;
		// With a border of 3, ranks 1–3 map to indexes 0–2 and any other rank, including 0 or
		// negatives, maps to index 3; the table has border+1 entries, so the border cannot rise
		// without adding icons.
		int base_rank = ( ( ranking >= 1 && ranking <= GameCommonManager.RANKING_ICON_BASE_BORDER ) ? ranking - 1 : GameCommonManager.RANKING_ICON_BASE_BORDER );

		Texture tex = Resources.Load( GameCommonManager.mRankIconTextureName[ base_rank ] ) as Texture;
		if( tex != null )
		{
			result = GameCommonManager.ChangeImage( obj, tex, false );
		}

		return result;
	}

	/// <summary>
	/// ディビジョンを対象オブジェクトに設定
	/// </summary>
	/// <param name="obj">対象のオブジェクト</param>
	/// <param name="id">ディビジョンID</param>
	/// <returns>true成功</returns>
	private static readonly string DIVITION_BUNDLE_NAME			= "divisions";		// ディビジョン画像バンドル
	/// <summary>
	/// DIVISION_PATH is the folder prefix used only for the Resources fallback.
	/// </summary>
	private static string DIVISION_PATH							= "Common/Window/";	// ディビジョン画像ディレクトリ
	/// <summary>
	/// Formats the ID as two digits, e.g. id 5 gives "divbase05".
	/// </summary>
	private static string DIVISION_FILE_NAME					= "divbase{0:D2}";	// ディビジョン画像ファイル名
	public static bool SetDivisionImage( GameObject obj, int id )
	{
		bool result = false;
		Texture tex = null;

		// アセットバンドルから読み出し
		bool b_assetbundle = false;
		AssetBundle android_bundle = null;
		// AssetBundleLoader.mInstance is used here without a null check, so the loader must exist
		// before this is called.
		android_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( GameCommonManager.DIVITION_BUNDLE_NAME );
		if( android_bundle != null )
		{
			tex = android_bundle.LoadAsset( String.Format( DIVISION_FILE_NAME, id ), typeof( Texture ) ) as Texture;
			// Marks the texture as bundle-loaded, which later decides whether the image it
			// replaces is unloaded.
			b_assetbundle = true;
		}

		// 読めれなかったらリソースから取得
		if( tex == null )
		{
			tex = Resources.Load( DIVISION_PATH + String.Format( DIVISION_FILE_NAME, id ) ) as Texture;
			// Reset so that a Resources fallback never unloads the previous texture.
			b_assetbundle = false;
		}

		if( tex != null )
		{
			// b_assetbundle becomes ChangeImage's is_delete, so the old texture is unloaded only
			// when the new one came from the bundle.
			result = GameCommonManager.ChangeImage( obj, tex, b_assetbundle );
		}
		else
		{
		}

		// obj must have a child named "Text"; the label is updated with the division number even
		// when no texture was found.
		Text division = obj.transform.Find( "Text" ).GetComponent<Text>();
		if( division != null )
		{
			division.text = String.Format( TextDataManager.Change( "MSG_COMMON_T_DIVISION" ), id );
		}

		return result;
	}

	/// <summary>
	/// トレードできるか
	/// </summary>
	/// <param name="player">所持選手データ</param>
	/// <returns></returns>
	public static bool IsCanTrade( OwnedFootballerData player )
	{
		// Both the owned record's flag and the master record's flag must be non-zero for the flag
		// passed on to be 1.
		if( (player != null) && (player.commonData != null) )
		{
			// commonData is expected to be a PcFootballerData; any other type makes data null.
			PcFootballerData data = player.commonData as PcFootballerData;
			int flag = ((player.other_can_trade != 0) && (data.other_can_trade != 0)) ? 1 : 0;
			return IsCanTrade( flag, data.rarity_id, data.other_pc_footballers_specialty_id );
		}
		return false;
	}
	/// <summary>
	/// トレードできるか
	/// </summary>
	/// <param name="can_trade">トレード可能フラグ(0:不可 , 1:可)</param>
	/// <param name="rarity_id">レアリティID</param>
	/// <param name="speciality_id">選手特性ID</param>
	/// <returns></returns>
	public static bool IsCanTrade( int can_trade, int rarity_id, int speciality_id )
	{
		// Checks run in order: trade flag, then banned specialty, then rarity cap; any failure
		// returns false.
		if( can_trade != 0 )
		{
			// A missing LIMIT_SPECIALTY_SP constant counts as 0, which switches the specialty
			// check on; a non-zero value skips it.
			int sp_limit = 0;
			string key = LIMIT_SPECIALTY_SP;
			if( GameConstantDataManager.ContainsId( key ) == true )
			{
				sp_limit = GameConstantDataManager.Get(key).intValue;
			}

			// 選手特性
			if( sp_limit == 0 )
			{
				// トレード不可能な選手特性
				key = SPECIALTIEY_ID_SP;
				if( GameConstantDataManager.ContainsId( key ) == true )
				{
					int limit_sp_id = GameConstantDataManager.Get( key ).intValue;
					PcFootballerSpecialtiesData sp_data = PcFootballerSpecialtiesDataManager.Get( speciality_id );
					PcFootballerSpecialtiesData limit_sp_data = PcFootballerSpecialtiesDataManager.Get( limit_sp_id );
					if( (sp_data != null) && (limit_sp_data != null) )
					{
						// Specialties are matched by seq rather than by ID, so any specialty
						// sharing the banned one's seq is also blocked.
						if( sp_data.seq == limit_sp_data.seq )
						{
							return false;
						}
					}
				}
			}

			// A missing or non-positive LIMIT_TRADE_RARLITY disables the rarity check; with a
			// limit of 4, rarity 5 is refused and rarity 4 allowed.
			int can_trade_rarity_max = 0;
			key = LIMIT_TRADE_RARLITY;
			if( GameConstantDataManager.ContainsId( key ) == true )
			{
				can_trade_rarity_max = GameConstantDataManager.Get( key ).intValue;
			}

			// レアリティ
			if( (can_trade_rarity_max > 0 ) && (rarity_id > can_trade_rarity_max) )
			{
				return false;
			}

			return true;
		}
		return false;
	}

#region 日付・時間フォーマット取得関係
	/// <summary>
	/// 日付のフォーマットを返す
	/// </summary>
	public enum YMDType
	{
		/// <summary>
		/// Chooses which localized format GetYMD returns.
		/// </summary>
		NORMAL = 0,						// 年月日指定
		NOT_YEAR,						// 年を含まない
		ADD_DAY_OF_WEEK,			// 曜日を含める
		/// <summary>
		/// NUM has no case of its own and is handled by default as NORMAL.
		/// </summary>
		NUM,
	}

	public static string GetYMD( YMDType type = YMDType.NORMAL )
	{
		string format = string.Empty;
		switch( type )
		{
		// Any value without its own case, including NUM, gets the NORMAL format.
		default:
		case YMDType.NORMAL:
			format = TextDataManager.Change( "MSG_COMMON_DAYS_01" );
			// An empty localized string falls back to the built-in .NET-style format pattern.
			if( format.Length == 0 )
			{
				format = "yyyy/MM/dd";
			}
			break;
		case YMDType.NOT_YEAR:
			format = TextDataManager.Change( "MSG_COMMON_DAYS_02" );
			if( format.Length == 0 )
			{
				format = "MM/dd";
			}
			break;
		case YMDType.ADD_DAY_OF_WEEK:
			format = TextDataManager.Change( "MSG_COMMON_DAYS_03" );
			if( format.Length == 0 )
			{
				format = "yyyy/MM/dd (ddd)";
			}
			break;
		}
		return format;
	}

	/// <summary>
	/// 時間のフォーマットを返す（12時間表記）
	/// </summary>
	/// <param name="notSecond">秒を含めない場合はtrue</param>
	public static string GetHMS( bool notSecond = false )
	{
		string format = string.Empty;
		if( notSecond )
		{
			format = TextDataManager.Change( "MSG_COMMON_TIME_02" );
			if( format.Length == 0 )
			{
				format = "hh:mm tt";
			}
		}
		else
		{
			format = TextDataManager.Change( "MSG_COMMON_TIME_01" );
			if( format.Length == 0)
			{
				format = "hh:mm:ss tt";
			}
		}
		return format;
	}

	/// <summary>
	/// 時間のフォーマットを返す（AM表記とPM表記のみ）
	/// </summary>
	public static string GetAmPm()
	{
		string format = string.Empty;
		format = TextDataManager.Change( "MSG_COMMON_TIME_02" );
		// Also falls back when the lookup returns the key text itself, a case the other format
		// getters do not check.
		if( format.Length == 0 ||  format.Equals( "MSG_COMMON_TIME_02" ) )
		{
			format = "hh:mm tt";
		}
		return format;
	}

	/// <summary>
	/// 年月日と時間で表記
	/// </summary>
	public static string GetYMDHMS()
	{
		// Joins the two formats with a space, giving "yyyy/MM/dd hh:mm:ss tt" when both use their
		// fallbacks.
		string format = GetYMD() + " " + GetHMS();
		return format;
	}

	/// <summary>
	/// 年月日、時間、AM-PM表示で表記
	/// </summary>
	public static string GetYMDHMAmPm()
	{
		// With fallbacks this gives "yyyy/MM/dd hh:mm tt", with no seconds.
		string format = GetYMD() + " " + GetAmPm();
		return format;
	}

	/// <summary>
	/// 経過時間の時分秒フォーマットを返す
	/// </summary>
	public static string GetElapsedHMS()
	{
		string format = TextDataManager.Change( "MSG_CUPMENU_T_07" );
		if( format.Length == 0 )
		{
			// H is an unpadded 24-hour value, so one hour five minutes shows as 1:05:00.
			format = "H:mm:ss";
		}
		return format;
	}

	/// <summary>
	/// 時刻表記の「24」時刻のフォーマットを返す
	/// </summary>
	public static string Get24HMS()
	{
		string format = TextDataManager.Change( "MSG_COMMON_TIME_03" );
		if( format.Length == 0)
		{
			// HH is a zero-padded 24-hour value, unlike the 12-hour formats above.
			format = "HH:mm:ss";
		}
		return format;
	}
	#endregion

    /// <summary>
    /// OSから取得した言語のパラメータを取得する
    /// </summary>
    /// <returns></returns>
    public static SystemLanguageParam GetOsLanguageParam()
    {
        // The default value is replaced either by a match or by the fallback below, so callers
        // never receive an empty struct.
        GameCommonManager.SystemLanguageParam param = new GameCommonManager.SystemLanguageParam();
        bool is_succeed = false;

        // Linear search; the first row whose SystemLanguage equals the OS language wins.
        foreach( GameCommonManager.SystemLanguageParam param_cell in GameCommonManager.m_systemLanguageList )
        {
            bool is_corresponding = ( Application.systemLanguage == param_cell.m_language );
            if( is_corresponding == true )
            {
                param = param_cell;
                is_succeed = true;
                break;
            }
        }

        // サポートしていない言語の場合、英語とする
        if( is_succeed == false )
        {
            // OTHER_LANGUAGE indexes the list, and row 2 is the English row.
            param = GameCommonManager.m_systemLanguageList[ GameCommonManager.OTHER_LANGUAGE ];
        }

        return param;
    }

	#region 端末毎の設定
	/// <summary>
	/// アップデートURLを開く
	/// </summary>
	public static void OpenUpdateURL()
	{
		// Opens the update location held by GameStateManager in the system browser or store.
		Application.OpenURL( GameStateManager.UpdateLocation );
	}

    /// <summary>
    /// フレームレートを設定する
    /// </summary>
    /// <param name="rate"></param>
    public static void SetFrameRate( int rate )
    {
        // VSyncを無効にする
        QualitySettings.vSyncCount = 0;

        // vSync is turned off first because Unity ignores targetFrameRate while vSyncCount is
        // non-zero.
        Application.targetFrameRate = rate;
    }

    /// <summary>
    /// シーン別にフレームレートを設定する
    /// </summary>
    /// <param name="name"></param>
    public static void SetFrameRateScene( SceneChanger.SceneName name )
    {
        // In the scene table, -1 means the scene has no fixed rate and the player's saved frame
        // rate is used.
        int rate = -1;

        if( SceneDefine.m_SafeFrameRateList[ (int)name ] != -1 )
        {
            rate = SceneDefine.m_SafeFrameRateList[ (int)name ];
        }
        else
        {
            rate = SaveDataManager.Data.m_FrameRate;
        }

        GameCommonManager.SetFrameRate( rate );
    }

    #endregion

    #region 秘書のメッセージ処理
    /// <summary>
    /// 秘書用メッセージを改ページコードで結合して返す
    /// </summary>
    /// <param name="id_list">秘書用メッセージIDの文字列配列</param>
    /// <returns></returns>
    public static string SecretaryMessageConcat( string[] id_list )
    {
        // A null or empty list gives an empty string instead of calling StringPageConcat.
        if( id_list == null )
        {
            return string.Empty;
        }

        if( id_list.Length == 0 )
        {
            return string.Empty;
        }

        string[] message_list = new string[ id_list.Length ];
        for( int i = 0; i < id_list.Length; i++ )
        {
            // Each ID is replaced by its assistant message text, keeping the input order.
            message_list[ i ] = GameStateManager.GetAssistantMessage( id_list[ i ] );
        }

        return GameCommonManager.StringPageConcat( message_list );
    }

    /// <summary>
    /// 文字列配列を改ページコードで結合して返す
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static string StringPageConcat( string[] list )
    {
        if( list == null )
        {
            return string.Empty;
        }

        if( list.Length == 0 )
        {
            return string.Empty;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for( int i = 0; i < list.Length; i++ )
        {
            // The page code goes only between items: {"a","b","c"} gives a, code, b, code, c, and
            // a single item is returned unchanged.
            if( i != 0 )
            {
                builder.Append( SecretaryManager.CODE_NEW_PAGE );
            }
            builder.Append( list[ i ] );
        }

        return builder.ToString();
    }
    #endregion

    #region 文字列チェック
    private static string CREATE_OBJECT_NAME = "GameCommonManager";
    /// <summary>
    /// Maximum number of characters ConvertChatNameString keeps.
    /// </summary>
    private const int CHAT_NAME_LENGTH = 3;
    public static bool IsStringWordCheck( string str )
    {
        bool isAble = true;

        // Pairs hold a half-width symbol followed by its full-width form, so the loop below steps
        // by two.
        string[] strCheckList = new string[]{
            " ","　",
            "_","＿",
            ",","，",
            ".","．",
        };

        for ( int i = 0; i < strCheckList.Length; i += 2 )
        {
            bool isCheck = true;

            // An empty string never clears isCheck, so "" returns false; a null str throws on
            // Length.
            for ( int j = 0; j < str.Length; j++ )
            {
                if ( ( str.Substring( j, 1 ) != strCheckList[ i ] ) && ( str.Substring( j, 1 ) != strCheckList[ i+1 ] ) )
                {
                    isCheck = false;
                    break;
                }
            }

            if ( isCheck == true )
            {
                isAble = false;
            }
        }

        return isAble;
    }

    #endregion

    #region クラブ名の文字列を調整
    /// <summary>
    /// クラブ名の文字列を調整する
    /// "＼n"等を削除しDBのyobiからクラブ名の文字数制限を取得し短縮処理する
    /// </summary>
    /// <param name="name">クラブ名</param>
    /// <returns></returns>
    public static string ConvertClubNameString( string name )
    {
        // Passes the name through Return4byteStringDelete first, then strips line breaks so the
        // club name stays on one line.
        string result = LanguageDataManager.Return4byteStringDelete( name );

        // 改行を削除
        result = result.Replace( "\n", "" );
        result = result.Replace( System.Environment.NewLine, "" );//こっちも改行できるので念の為

        // 文字数を調整
        int length = GameConstantDataManager.Get( "LENGTH_CLUB_NAME" ).intValue * 2;
        while( true )
        {
            // 半角2文字分として数える
            int cnt = StringModify.GetStringLength( result );

            // Characters are cut from the end one at a time until the measured length fits the
            // limit.
            if( cnt > length )
            {
                // 1文字取り除く
                result = result.Substring( 0, result.Length - 1 );
            }
            else
            {
                break;
            }
        }

        return result;
    }
    #endregion

    #region チャット名の文字列を調整
    /// <summary>
    /// チャット名の文字列を調整
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string ConvertChatNameString( string name )
    {
        // 4バイト文字列取り除きと大文字に変換
        string result = LanguageDataManager.Return4byteStringDelete( name.ToUpper() );

        // 英数字以外を取り除く。
        string cell = string.Empty;
        // Uppercasing happens first, so "ab-c9" keeps A, B and C and stops there.
        for( int i = 0; i < result.Length; i++ )
        {
            string str = result.Substring( i, 1 );
            if( System.Text.RegularExpressions.Regex.IsMatch( str, "^[A-Za-z0-9]+$" ) )
            {
                cell += str;
                // The loop stops once three characters are collected; shorter input gives a
                // shorter result, possibly empty.
                if( cell.Length == GameCommonManager.CHAT_NAME_LENGTH )
                {
                    break;
                }

            }
        }

        return cell;
    }
    #endregion

    #region TicketAndItemの置換え
    /// <summary>
    /// AwardItemの置換え
    /// </summary>
    /// <param name="award_item"></param>
    /// <returns></returns>
    public static AwardItem GetSubsutituteAwardItem( AwardItem award_item )
    {
        // 引数チェック
        if( award_item == null )
        {
            // null input returns null so callers can pass it straight through.
            return null;
        }

        // Only this new AwardItem's target_value is changed; the argument object is not written
        // to.
        AwardItem inAwardItem = new AwardItem( award_item );

        inAwardItem.target_value = GetSubsutituteID( inAwardItem.target_type, inAwardItem.target_value );

        return inAwardItem;
    }

    public static int GetSubsutituteID( int target_type, int target_value )
    {
        // Defaults to the given value, so an unknown target type or a substitute missing from
        // master data leaves the ID unchanged.
        int id = target_value;

        // The target type constants are read from GameConstantDataManager on every call.
        if ( target_type == GameConstantDataManager.Get( "TARGET_TYPE_ITEM" ).intValue )
        {
            // A substitute is accepted only if ItemDataManager has a record for it.
            int _id = SubstituteItemDataManager.Substitute( target_value, true );

            ItemData item = ItemDataManager.Get( _id );
            if ( item != null )
            {
                id = _id;
            }

        }
        else if ( target_type == GameConstantDataManager.Get( "TARGET_TYPE_PC_FOOTBALLER" ).intValue )
        {
            int _id = SubstituteFootballerDataManager.Substitute( target_value, true );

            CommonFootballerData player = PcFootballerDataManager.Get( _id );
            if ( player != null )
            {
                id = _id;
            }
        }
        else if ( target_type == GameConstantDataManager.Get( "TARGET_TYPE_MAX_FOOTBALLER" ).intValue )
        {
            // masterdataが読めていない状態の場合読み込む
            if ( MaxFootballerDataManager.Count == 0 )
            {
                // Loads MaxFootballer master data on demand when its manager is empty, so the
                // lookup below can succeed.
                MaxFootballerDataManager.Instance.Load( -1 );
            }

            MaxFootballerData max_player = MaxFootballerDataManager.Get( target_value );
            if ( max_player != null )
            {
                // For this type the result becomes a PC footballer ID taken from the max record,
                // while target_type is left as is; if no valid substitute exists, the original max
                // ID is returned.
                int _id = SubstituteFootballerDataManager.Substitute( max_player.pc_footballer_id, true );

                CommonFootballerData player = PcFootballerDataManager.Get( _id );
                if ( player != null )
                {
                    id = _id;
                }
            }
        }

        return id;
    }
    #endregion
}
