using System;
using UnityEngine;

/// <summary>
/// Debug switchboard. In this build every setter discards its value and every getter returns false
/// or 0, so callers always see the defaults.
/// </summary>
public class DebugMenu: MonoBehaviour
{
    // IDは、選手育成状態で強制スタートするスタジアムID
    // 1:ニューヨーク　2:ロンドン　3:パリ　4:東京　5:シドニー
    public static int       carrer_stadium_id = 4;
    public static int       cup_trophy_ranking;

    public static float     shadow_strength = 1.0f;
    public static float     shadow_bias = 0f;
    public static float     shadow_normal_bias;
    public static float     shadow_distance = 15.0f;

    // デバッグ用フラグ項目列挙（配列インデックスとして使用していたので追加・変更時は注意　TimeMeasurement以下に配置しています）
    public enum ParamName
    {
        Performance = 0 , // バトル演出スキップ機能
        Revision,   // クライアントリビジョン番号表示
        Asset,  // アセットリビジョン番号表示
        Account,    // アカウント情報
        Timer,      // タイマー表示
        ApiList,    // APIリスト表示
        ApiError,   // API認証ダイアログ表示
        ReservePlayerAdd,   // リザーブプレイヤー追加ボタン
        UUID,   // UUID入力機能
        RegulationCheck,    // 規約同意チェック
        ZipDlUseDebug,      // Zip Debug用
        ZipDlUseThread,     // Debug Zip/Unzip on Thread
        SaveDataReset,      // リセット機能
        LanguageDataReset,  // Language のリセット機能
        DailyTrainingGame,  // デイリートレーニングに遷移するボタン
        CompulsoryNoticesTelopTest,  // 強制通知テロップのテストボタン
        RevisionRD,   // クライアントリビジョン番号表示（リリースバージョン用）
        SceneName, // デバッグ情報としてシーン名を表示
        DebugStringEnable, // FOLDER_NAME.USE_DEBUG_STRINGを切り替える
        DeviceNationality, // デバイスの国籍で言語を切り替える
        DisableOpenButton, // オープニングボタンの無効化(デバッグ該当のボタン無効)
        OutputDebugLog, // ログ出力機能
        FinishPattern0, // 必殺技発動時のフェイク演出を発生させないモード
        FinishPattern1, // 通常のPK戦の動作をさせるモード
        FinishPattern2,
        FinishPattern3,
        FinishPattern4,
        IsSimulation,
        EntireTrainingAtari, // 強制的にアタリを発生させるモード
        DebugStadiumID, // キャリア自動遷移のスタジアムＩＤを設定
        ConfirmationClubLevelUp,    // クラブレベルアップ確認UI常時表示
        CupChampionship,    // カップの優勝演出
        SkipOpeningDemo,    // オープニングデモを強制的にスキップする機能
        FraudToolFlag,      // 不正ツールのフラグを強制的に立てる機能
        RootedFlag,    // Rootedフラグを出す
        GachaFootballer,    // 選手Sガチャ専用テナント
        GachaItem,          // アイテムガチャ専用テナント
        UseShadowParam,     // 影の入射角テスト
        ShadowStrength,     // シャドウ強度
        ShadowBias,         // Shader.Bias
        ShadowNormalBias,   // Shader.NormalBias
        ShadowDistance,     // 影が落ちる距離
        ActiveFolder,       // アクティブなフォルダ名 表示
        ChatError,          // チャットのエラーコードを消すモード
        ReadWriteTimeOut,   // MasterDataManager でReadTimeOut,WriteTimeOutを3秒にする
                            // OpenStreamTimeOutと併用しないこと
        OpenStreamTimeOut,  // MasterDataManager でOpenStreamのタイムアウトを1秒にする
                            // ReadWriteTimeOutと併用しないこと。バリアブルパス通るとき今はダウンロード後に走る処理で解決済み。
        TutorialEvent, // チュートリアルイベントモード
        TutorialEventP1, // チュートリアルイベントPOP
        TutorialEventP8, // チュートリアルイベントPOP
        TutorialFirst, // 初回専用モード
        BlackListTest, // ブラックリストテスト表示
        ApiUrlInfo,     // API情報表示機能(URL)
        WebViewUrlInfo, // WebView情報表示機能(URL)
        MinigameGrade, // ピッチ上キック力固定モード
        LiftingChanceBall, // チュートリアルリフトチャレンジ対応モード
        ApiTimeoutNotice,       // APIサーバーからのタイムオーバー通知
        ApiTimeout,             // APIのタイムオーバー時間設定
        ContinuousScoutTest, // 連続スカウトをテスト用に加工
        UnTradeableReason,  // 選手の移籍一覧機能にフィルター機能の追加
        AdvertiseOff, // 広告を表示しないモード

        KeepSceneOff, // ステートマネージャのクリア・リセット・破棄を行わない
        PrintMemory,  // メモリ使用量を表示する
        ResetMemory,  // メモリの開放
        FadeTime, // フェードアウトの時間を調整する
        TitleErrorRetry,  // リトライ有か無し

        ReturnToTitle,
        AutoPlay,

        BatteryCheck, // バッテリーチェック
        ScenePreLoadOff, // シーンの前読みをオフにする
        MemoryDisp, // メモリダンプのOn/Off
        PlayerScaleCut,    // 選手サイズが倍にならないようにする機能
        UseDummyAvatar, // ダミーアバター機能
        UseIrregularBody, // 体格を特殊な値にする機能
        OutputDebugLogFile, // 通信ログをファイルで出力する機能
        CommunicationDisconnect, // 通信切断状態
        CommunicationError,     // 通信エラー
        CommunicationErrorCode, // 通信エラー コード
        AssetDlSplitSaveSize,
        AssetDlPauseTest, // DLテスト　ポーズを10個出す
        AssetDlPauseUnload,     // ポーズ中のアンロード常時
        AssetDlSplitSaveTest,
        AsyncAssetDlInfo, // DL中のアセット情報の表示
        AssetDownLoadFailReason,
        OpeningDemoAllDL, // ダミーアセット機能
        FirstMasterPacks, // ゲーム開始前にデータ量を削減

        LINEPostMessage,        // LINEのメッセージのスキップフラグ
        TwitterPostMessage,     // Twitterのメッセージのスキップフラグ
        FacebookPostMessage,    // Facebookのメッセージのスキップフラグ

        Division,
        RematchTicket,	// 再シミュレーション回数チケットの調整

        Invite,
        Union,

        OptionOthers,   // DebugMenu - Other Option

        YoungProtect,
        ShowSaveData,   // Show SaveData

        ReveiewPrompt,

        NameMax
    }

    // シーンの切り替えに要した時間。
    public static double SceneChangeTime
    {
        get { return 0; }
        set { }
    }

    static int m_paramNameMax;

    //　各デバッグメニューのONかOFFか(OFFならfalse、ONならtrue)
    public static void SetDebugEnable( string paramName ,  bool enable )
    {
    }

    // メニューの指定したパラメータがONか判定する
    public static bool  IsDebugEnable( string paramName )
    {
        return    false ;
    }

    // メニューの指定したパラメータがONか判定する( Enum 版 )
    public static bool  IsDebugEnable( ParamName paramNo )
    {
        return    false ;
    }

    // 時間計測のリセット。
	public static void TimeMeasurementReset()
	{
	}

	public static void TimeMeasurement()
	{
	}

    public static void SetDebugNationNo(int param)
    {
    }

    /// <summary>
    /// Always 0 here, so any value passed to SetDebugNationNo is not read back.
    /// </summary>
    public static int GetDebugNationNo()
    {
        return 0;
    }

    public static void SetDebugLangNo(int param)
    {
    }

    public static int GetDebugLangNo()
    {
        return 0;
    }

    // IDは、デイリートレーニングスタートにするスタジアムID
    // 1:ニューヨーク　2:ロンドン　3:パリ　4:東京　5:シドニー
    public static void SetDebugPlayDailyTraining(int param)
    {
    }

    public static int GetDebugPlayDailyTraining()
    {

        return 0;
    }
}
