/*
 * Builds the clickable cup panels in the cup scene's horizontal scroll list and fills in their
 * prize, badge, grey-out and remaining-time displays. Each Make method loads the panel prefab,
 * places it at (offset - 1) * PANEL_WIDTH and names it from the offset. It wires clicks to the
 * zero-based index, sets a texture from a local asset bundle and fills text from master data. It
 * then hands prize display to SetPanelAwardInfo and status display to a badge method. The badge
 * methods find the panel again by name under the top scroll content, so they must run after the
 * panel is named and parented. m_posCupInfo supplies the player's entries, and m_registPanelId
 * carries the registered regulation panel from creation to badge logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カップシーン管理
/// </summary>
public partial class CupScene : SceneBaseInMenuCommon
{
    #region private 関数
    /// <summary>
    /// パネルに賞金情報をセット
    /// </summary>
    void SetPanelAwardInfo(GameObject panel_obj, string cup_award_items)
    {
        // A null prize string means there is nothing to show. Otherwise the string is parsed into
        // an ITEM_PARAM (constructor flag true) and the ITEM_PARAM overload does all the display
        // work.
        if (cup_award_items != null)
        {
            AwardImage.ITEM_PARAM temp = new AwardImage.ITEM_PARAM(cup_award_items, true);
            SetPanelAwardInfo(panel_obj, temp);
        }
        else
        {
            // Hides the player, item and info parts of the prize area. If the object has no
            // CupTopPanel component, nothing is changed.
            CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
            if (panel != null)
            {
                panel.e_AwardPlayer.SetActive(false);
                panel.e_AwardItem.SetActive(false);
                panel.e_AwardInfoBase.SetActive(false);
            }
        }
    }

    /// <summary>
    /// パネルに賞金情報をセット
    /// </summary>
    void SetPanelAwardInfo(GameObject panel_obj, AwardImage.ITEM_PARAM param)
    {
        CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
        if (panel_obj != null && panel != null)
        {
            GameObject panel_player = panel.e_AwardPlayer;
            // Child objects are looked up by fixed names ("PlayerImage", "ItemImage",
            // "SpecialityIcon", "AwardText", "AwardNameText", "AwardNameText_Long", "StarImage"),
            // so the prefab must contain each of them; Find returning null would throw on
            // .gameObject.
            GameObject obj_player_image = panel.e_AwardPlayer.transform.Find("PlayerImage").gameObject;
            GameObject panel_item = panel.e_AwardItem;
            GameObject obj_item_image = panel.e_AwardItem.transform.Find("ItemImage").gameObject;
            GameObject panel_info = panel.e_AwardInfoBase;
            GameObject obj_specialty_icon = panel.e_AwardInfoBase.transform.Find("SpecialityIcon").gameObject;
            GameObject obj_text = panel.e_AwardInfoBase.transform.Find("AwardText").gameObject;
            GameObject obj_name = panel.e_AwardInfoBase.transform.Find("AwardNameText").gameObject;
            GameObject obj_name_long = panel.e_AwardInfoBase.transform.Find("AwardNameText_Long").gameObject;
            GameObject obj_star = panel.e_AwardInfoBase.transform.Find("StarImage").gameObject;
            // The star image is hidden in every case, whether or not there is a prize.
            obj_star.SetActive(false);
            if (param != null)
            {
                panel_info.SetActive(true);
                // The heading text is set only when there is a prize. The null-param branch below
                // clears it to an empty string.
                obj_text.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENU_T_08");

                // The footballer and item branches each show their own image container and hide
                // the other one, so only one kind of prize image is visible at a time.
                if (AwardImage.IsFootballer(param))
                {
                    panel_player.SetActive(true); ;
                    panel_item.SetActive(false);

                    // The substitute id is written back into param, so the caller's object is
                    // changed and SetAwardImage below renders the substituted id, not the original
                    // one.
                    param.target_value = SubstituteFootballerDataManager.Substitute(param.target_value);
                    CommonFootballerData data;
                    data = PcFootballerDataManager.Get(param.target_value);
                    // For an unknown footballer id, the image and both name texts are hidden, but
                    // the info base and heading stay visible.
                    if (data == null)
                    {
                        obj_player_image.SetActive(false);
                        obj_specialty_icon.SetActive(false);
                        obj_name.SetActive(false);
                        obj_name_long.SetActive(false);
                    }
                    else
                    {
                        SetAwardImage(obj_player_image, param, RenderPlayer.CameraType.ICON, "StatusStandA", RenderPlayer.ResolutionSize.SIZE_256);
                        obj_player_image.SetActive(true);
                        // Players with a real specialty get the rarity icon plus the short name
                        // text. Players whose specialty equals the configured "none" constant get
                        // the long name text with no icon. Both texts use the same template with
                        // name and playing_year.
                        if (data.other_pc_footballers_specialty_id != GameConstantDataManager.Get(GameCommonManager.SPECIALTIEY_ID_NONE).intValue)
                        {
                            GameCommonManager.SetRarityShortImage(obj_specialty_icon, data.other_pc_footballers_specialty_id);
                            obj_specialty_icon.SetActive(true);
                            obj_name.SetActive(true);
                            obj_name.GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), data.name, data.playing_year);
                            obj_name_long.SetActive(false);
                        }
                        else
                        {
                            obj_specialty_icon.SetActive(false);
                            obj_name.SetActive(false);
                            obj_name_long.SetActive(true);
                            obj_name_long.GetComponent<Text>().text = string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), data.name, data.playing_year);
                        }
                    }
                }
                else
                {
                    panel_item.SetActive(true);
                    panel_player.SetActive(false);
                    // Item prizes go through the same substitute-then-lookup step as footballers,
                    // and the substituted id is again written back into param.
                    param.target_value = SubstituteItemDataManager.Substitute(param.target_value);
                    ItemData data = ItemDataManager.Get(param.target_value);
                    if (data == null)
                    {
                        obj_item_image.SetActive(false);
                        obj_specialty_icon.SetActive(false);
                        obj_name.SetActive(false);
                        obj_name_long.SetActive(false);
                    }
                    else
                    {
                        // Item prizes never show the specialty icon and always use the long name
                        // text with the plain item name.
                        SetAwardImage(obj_item_image, param, RenderPlayer.CameraType.ICON, "StatusStandC", RenderPlayer.ResolutionSize.SIZE_256);
                        obj_item_image.SetActive(true);
                        obj_specialty_icon.SetActive(false);
                        obj_name.SetActive(false);
                        obj_name_long.SetActive(true);
                        obj_name_long.GetComponent<Text>().text = data.name;
                    }
                }
            }
            else
            {
                // With no prize, the info, player and item parts are all hidden and the heading is
                // blanked.
                panel_info.SetActive(false);
                panel_player.SetActive(false);
                panel_item.SetActive(false);
                obj_text.GetComponent<Text>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// パネルを作って渡す(通常大会)
    /// </summary>
    bool MakeCupSelectPanelRegulationCup(GameObject parent_obj, RegulationCupScheduleData schedule_data, int offset)
    {
        // With a null schedule, no panel is created and false is returned so the caller can skip
        // this slot.
        if (schedule_data != null)
        {
            // 登録したパネルのIDを保持
            if (m_posCupInfo.IsEntry())
            {
                // If any regulation entry targets this schedule, m_registPanelId becomes this
                // panel's zero-based index (offset 3 gives 2). It is not reset when nothing
                // matches, so an earlier value stays.
                foreach (CurrentCup entry_cup in m_posCupInfo.current_cups)
                {
                    if (entry_cup.cup_type == (int)CupType.REGULATION && entry_cup.target_schedule_value == schedule_data.id)
                    {
                        m_registPanelId = offset - 1;
                    }
                }
            }

            // num is the zero-based slot. The object name uses num + 1 (equal to offset), and x is
            // num * PANEL_WIDTH, so offset 1 sits at x 0 and offset 3 at 2 * PANEL_WIDTH.
            int num = offset - 1;

            //プレハブからパネルを作る
            GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
            // The name set next is what the badge methods later search for, so it has to match
            // "CupTopPanel" + offset.
            obj.transform.SetParent(parent_obj.transform);
            obj.name = "CupTopPanel" + (num + 1);

            //onClickを登録
            obj.GetComponent<Button>().onClick.AddListener(() => { ClickCupSelectButton(num); });

            //ポジションを指定
            CupTopPanel panel = obj.GetComponent<CupTopPanel>();
            panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
            // SetParent keeps the world transform by default, which can leave a non-1 local scale,
            // so the scale is reset after parenting.
            rect.localScale = new Vector3(1, 1, 1);


            // Regulation panels use bundle index 1. If the bundle fails to load, the prefab's own
            // texture is kept.
            string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME , 1);
            AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

            //パネルの画像
            if (cup_top_panel != null)
            {
                obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset("PanelCupRegulation", typeof(Texture2D)) as Texture2D;
            }
            //インフォメーションボタンの設定
            GameObject info_ButtonObj = panel.e_Button_Info;
            info_ButtonObj.GetComponent<Button>().onClick.AddListener(() => { ClickInfoButton(num); });
            info_ButtonObj.SetActive(true);

            //パネルの文章
            panel.e_Text_Title.GetComponent<Text>().text = schedule_data.name;
            panel.e_Text_Main_Info.GetComponent<Text>().text = schedule_data.description;
            RegulationData regulation_data = RegulationDataManager.Get(schedule_data.regulation_id);
            string regulation;
            // The regulation name is shown only when the regulation exists and its id is non-zero;
            // otherwise the info text is empty. Either way it is drawn in the yellow training
            // colour.
            if (regulation_data != null && regulation_data.id != 0)
            {
                regulation = regulation_data.name;
            }
            else
            {
                regulation = string.Empty;
            }

            string text = regulation;
            GameObject obj_text = panel.e_AwardInfoBase.transform.Find("InfoText").gameObject;
            obj_text.GetComponent<Text>().text = text;
            obj_text.GetComponent<Text>().color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;

            // Only the group's main prize is shown. With no main prize, all three prize parts are
            // hidden.
            RegulationCupAwardData award_data = RegulationCupAwardDataManager.GetMainAward(schedule_data.regulation_cup_award_group);
            //賞金項目
            if (award_data != null)
            {
                SetPanelAwardInfo(obj, award_data.cup_award_items);
            }
            else
            {
                panel.e_AwardPlayer.SetActive(false);
                panel.e_AwardItem.SetActive(false);
                panel.e_AwardInfoBase.SetActive(false);
            }

            //時間
            GameObject obj_base_time = panel.e_TimeBase;
            // The time area starts hidden. It appears only when the player has an entry for this
            // schedule and the entry's target phase is open now, counting down to that phase's
            // end.
            obj_base_time.SetActive(false);

            // エントリー可能な大会だったら残り日数を表示
            CurrentCup current_cup = m_posCupInfo.GetEntryCup((int)CupType.REGULATION, schedule_data.id);
            if (current_cup != null)
            {
                int date_numer = (int)current_cup.target_phase_id;
                RegulationCupPhaseData phase = RegulationCupPhaseDataManager.Get(date_numer);
                if (phase != null && GameStateManager.IsWithinTheTime(phase.time_zone_type, phase.start_at, phase.end_at))
                {
                    GameObject obj_info = panel.e_TimeBase.transform.Find("Text_Date").gameObject;
                    SetRemainTime(obj_info, phase.time_zone_type, phase.end_at);
                    obj_base_time.SetActive(true);
                }
            }

            //お知らせバッジ
            SetBadgeSelectRegulationCup(schedule_data.id, offset);

            return true;
        }
        return false;
    }


    /// <summary>
    /// お知らせバッジの設定（通常大会用）
    /// </summary>
    private void SetBadgeSelectRegulationCup(int schedule_id, int panel_offset)
    {
        // The schedule is fetched again by id, and the panel is found by the same "CupTopPanel" +
        // offset name that the Make methods assign.
        RegulationCupScheduleData schedule_data = RegulationCupScheduleDataManager.Get(schedule_id);
        GameObject panel_content = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
        GameObject panel_obj = panel_content.transform.Find("CupTopPanel" + panel_offset).gameObject;
        CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
        if (schedule_data != null && panel_obj != null && panel != null)
        {
            // Phase ONE gives the time zone and the result-period start, and the last phase
            // (GetPhaseMax) gives the result-period end. If either phase is missing, the badge is
            // hidden and grey-out is left unchanged.
            int regist_max = schedule_data.GetPhaseMax();
            RegulationCupPhaseData entryStartPhase = RegulationCupPhaseDataManager.GetData(schedule_data.id, (int)BestRecord.PhaseNum.ONE);
            RegulationCupPhaseData MatchEndPhase = RegulationCupPhaseDataManager.GetData(schedule_data.id, regist_max);
            if (entryStartPhase != null && MatchEndPhase != null)
            {
                // These four times form consecutive windows: entry (entry start to entry end),
                // waiting (entry end to phase-one start) and matches (phase-one start to
                // last-phase end). Every check uses phase ONE's time zone type.
                string start_at = schedule_data.entry_start_at;
                string end_at = schedule_data.entry_end_at;
                string res_start_at = entryStartPhase.start_at;
                string res_end_at = MatchEndPhase.end_at;

                //通知の状態判定
                NOTICE_STATE state = NOTICE_STATE.RECEIVE;
                if (GameStateManager.IsWithinTheTime(entryStartPhase.time_zone_type, start_at, end_at))
                {
                    // REGIST is chosen only when this panel's zero-based index equals the index
                    // stored during creation; -1 means no regulation entry was found.
                    if (m_registPanelId == -1 || m_registPanelId != panel_offset - 1)
                    {
                        state = NOTICE_STATE.RECEIVE;
                    }
                    else
                    {
                        state = NOTICE_STATE.REGIST;
                    }
                    //エントリー期間中は登録済みにかかわらずグレーアウトなし
                    panel.e_Black.SetActive(false);
                }
                else if (GameStateManager.IsWithinTheTime(entryStartPhase.time_zone_type, end_at, res_start_at))
                {
                    // Between entry close and the first match the state is REGIST_AFTER for every
                    // panel, whether or not the player entered.
                    state = NOTICE_STATE.REGIST_AFTER;
                    //エントリー締切後も登録済みにかかわらずグレーアウトなし
                    panel.e_Black.SetActive(false);
                }
                else if (GameStateManager.IsWithinTheTime(entryStartPhase.time_zone_type, res_start_at, res_end_at))
                {
                    // While matches run, a panel stays active only if the player entered this
                    // schedule and the save flag m_IsLostEntryCup is false. Any other case is
                    // greyed out.
                    state = NOTICE_STATE.OPEN;

                    //開催中の大会で挑戦中でない場合はグレーアウト
                    CurrentCup current_cup = m_posCupInfo.GetEntryCup((int)CupType.REGULATION, schedule_id);
                    if (current_cup != null)
                    {
                        //現在挑戦中のカップかな
                        if (SaveDataManager.Data.m_IsLostEntryCup)
                        {
                            //挑戦中だけど、敗北済みの時はグレーアウト
                            panel.e_Black.SetActive(true);
                        }
                        else
                        {
                            //挑戦中の大会は、グレーアウトなし
                            panel.e_Black.SetActive(false);
                        }
                    }
                    else
                    {
                        //挑戦中じゃなかったら、グレーアウトかけるよ
                        panel.e_Black.SetActive(true);
                    }

                }
                else
                {
                    // Any time outside the three windows, including before entry opens, counts as
                    // END and greys the panel out.
                    state = NOTICE_STATE.END;
                    //終了済みはグレーアウト
                    panel.e_Black.SetActive(true);

                }
                // The badge is shown and its text set from the chosen state whenever both boundary
                // phases exist.
                panel.e_Badge_Notice.SetActive(true);
                GameObject obj = panel.e_Badge_Notice.transform.Find("Text").gameObject;
                SetBadgeStr(obj, state);
            }
            else
            {
                panel.e_Badge_Notice.SetActive(false);
            }

        }
    }


    /// <summary>
    /// パネルを作って渡す(挑戦者大会)
    /// </summary>
    bool MakeCupSelectPanelChallenge(GameObject parent_obj, int offset)
    {
        //大会マスタを整理
        if (m_posCupInfo.challenge_cup_schedule_id != null)
        {
            // No panel is built when the player has no challenge schedule id or the id is not in
            // master data; both cases return false.
            ChallengeCupScheduleData schedule_data = ChallengeCupScheduleDataManager.Get(m_posCupInfo.challenge_cup_schedule_id.Value);
            if (schedule_data == null)
            {
                return false;
            }

            // Same zero-based slot, naming and placement rule as the regulation panel, so the
            // challenge badge method can find it by offset.
            int num = offset - 1;

            //プレハブからパネルを作る
            GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
            obj.transform.SetParent(parent_obj.transform);
            obj.name = "CupTopPanel" + (num + 1);

            //onClickを登録
            obj.GetComponent<Button>().onClick.AddListener(() => { ClickCupSelectButton(num); });

            //ポジションを指定
            CupTopPanel panel = obj.GetComponent<CupTopPanel>();
            panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
            rect.localScale = new Vector3(1, 1, 1);

            // Challenge panels use bundle index 2 and the "PanelCupChallenge" texture.
            string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, 2);
            AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

            //パネルの画像
            if (cup_top_panel != null)
            {
                obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset("PanelCupChallenge", typeof(Texture2D)) as Texture2D;
            }

            //インフォメーションボタンの設定
            GameObject info_ButtonObj = panel.e_Button_Info;
            info_ButtonObj.GetComponent<Button>().onClick.AddListener(() => { ClickInfoButton(num); });
            info_ButtonObj.SetActive(true);

            //パネルの文章
            panel.e_Text_Title.GetComponent<Text>().text = schedule_data.name;
            panel.e_Text_Main_Info.GetComponent<Text>().text = schedule_data.description;

            //賞金
            ChallengeCupAwardsData award_data = ChallengeCupAwardsDataManager.GetMainAward(schedule_data.challenge_cup_award_group);
            // The main prize from the challenge award group goes through the same string-based
            // prize display, with all prize parts hidden when there is none.
            if (award_data != null)
            {
                SetPanelAwardInfo(obj, award_data.cup_award_items);
            }
            else
            {
                panel.e_AwardPlayer.SetActive(false);
                panel.e_AwardItem.SetActive(false);
                panel.e_AwardInfoBase.SetActive(false);
            }
            //時間
            GameObject obj_base_time = panel.e_TimeBase.gameObject;

            //お知らせバッジ
            SetBadgeSelectChallengeCup(schedule_data.id, offset);

            //時間は開催期間だけなので、別に処理
            if (GameStateManager.IsWithinTheTime(schedule_data.time_zone_type, schedule_data.start_at, schedule_data.end_at))
            {
                // Remaining time is shown only inside the schedule's open window and counts down
                // to end_at; outside it the time area is hidden.
                GameObject obj_text = panel.e_TimeBase.transform.Find("Text_Date").gameObject;
                SetRemainTime(obj_text, schedule_data.time_zone_type, schedule_data.end_at);
                obj_base_time.SetActive(true);
            }
            else
            {
                obj_base_time.SetActive(false);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// お知らせバッジの設定（挑戦者大会用）
    /// </summary>
    private void SetBadgeSelectChallengeCup(int schedule_id, int panel_offset)
    {
        // Same name-based lookup as the regulation badge, using the offset passed from
        // MakeCupSelectPanelChallenge.
        ChallengeCupScheduleData schedule_data = ChallengeCupScheduleDataManager.Get(schedule_id);
        GameObject panel_content = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
        GameObject panel_obj = panel_content.transform.Find("CupTopPanel" + panel_offset).gameObject;
        CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
        if (schedule_data != null && panel_obj != null && panel != null)
        {
            GameObject obj = panel.e_Badge_Notice.transform.Find("Text").gameObject;

            //開催期間に含まれているとき
            if (GameStateManager.IsWithinTheTime(schedule_data.time_zone_type, schedule_data.start_at, schedule_data.end_at))
            {
                // Inside the open window the badge reads OPEN. The panel is greyed unless the
                // player has any challenge entry, and that entry is not matched against this
                // schedule id.
                SetBadgeStr(obj, NOTICE_STATE.OPEN);

                // エントリーしたかな？
                if (m_posCupInfo.GetEntryCup((int)CupType.CHALLENGE) != null)
                {
                    panel.e_Black.SetActive(false);
                }
                else
                {
                    panel.e_Black.SetActive(true);
                }

            }
            //開催期間に含まれていないとき
            else
            {
                // Outside the window, including before it starts, the badge reads END and the
                // panel is greyed.
                SetBadgeStr(obj, NOTICE_STATE.END);
                panel.e_Black.SetActive(true);
            }
            // The badge is made visible only when the schedule and panel were both found.
            panel.e_Badge_Notice.SetActive(true);
        }
    }


    /// <summary>
    /// パネルを作って渡す(過去の栄光枠)
    /// </summary>
    void MakeCupSelectPanelOldRank(GameObject parent_obj, int offset)
    {
        // This panel needs no master data and returns nothing. It has no info button, prize, badge
        // or time display, and it uses the big-title pattern with its own title and fourth info
        // text field.
        int num = offset - 1;

        //プレハブからパネルを作る
        GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
        obj.transform.SetParent(parent_obj.transform);
        obj.name = "CupTopPanel" + (num + 1);

        //onClickを登録
        obj.GetComponent<Button>().onClick.AddListener(() => { ClickCupSelectButton(num); });

        //ポジションを指定
        CupTopPanel panel = obj.GetComponent<CupTopPanel>();
        panel.SetPattern(CupTopPanel.PATTERN.TITLE_BIG);
        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
        rect.localScale = new Vector3(1, 1, 1);

        // Uses bundle index 1 with the "PanelCupRecord" texture; the prefab texture stays if the
        // bundle is missing.
        string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, 1);
        AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

        //パネルの画像
        if (cup_top_panel != null)
        {
            obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset("PanelCupRecord", typeof(Texture2D)) as Texture2D;
        }

        //パネルの文章
        panel.e_Text_Title_Big.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPRECORD_T_01");
        panel.e_Text_Main_Info_4.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENU_T_11");
    }


    /// <summary>
    /// パネルを作る(マスターデータが存在しないパネル)
    /// </summary>
    bool MakeCupSelectPanelTutorial(GameObject parent_obj, int offset)
    {
        // This panel is always built and always returns true. Its text comes from fixed text keys,
        // not from schedule data.
        int num = offset - 1;

        //プレハブからパネルを作る
        GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
        obj.transform.SetParent(parent_obj.transform);
        obj.name = "CupTopPanel" + (num + 1);

        //onClickを登録
        obj.GetComponent<Button>().onClick.AddListener(() => { ClickCupSelectButton(num); });

        //ポジションを指定
        CupTopPanel panel = obj.GetComponent<CupTopPanel>();
        panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);
        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
        rect.localScale = new Vector3(1, 1, 1);


        // Uses bundle index 2 with the "PanelCupTutorial" texture, the same one the beginner panel
        // uses.
        string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, 2);
        AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

        //パネルの画像
        if (cup_top_panel != null)
        {
            obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset("PanelCupTutorial", typeof(Texture2D)) as Texture2D;
        }

        //パネルの文章
        panel.e_Text_Title.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENU_T_TITLE");
        panel.e_Text_Main_Info.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENU_T_46_INFO");

        // If the tutorial record is missing, the prize parts are left as the prefab set them. If
        // the record exists with no prizes, all three are hidden.
        TutorialsData tutorialsData = TutorialsDataManager.Get(TUTORIAL_STATUS_BEGINNER_CUP);
        if (tutorialsData != null)
        {
            List<TutorialAwardItem> awardList = tutorialsData.GetAwardList();
            if (awardList != null && awardList.Count > 0)
            {
                // Only the first prize in the list is shown. Its type, value and count are copied
                // into a fresh ITEM_PARAM and passed straight to the param-based overload,
                // skipping string parsing.
                AwardImage.ITEM_PARAM temp = new AwardImage.ITEM_PARAM();

                temp.target_type = awardList[0].target_type;
                temp.target_value = awardList[0].target_value;
                temp.cnt = awardList[0].cnt;

                SetPanelAwardInfo(obj, temp);
            }
            else
            {
                panel.e_AwardPlayer.SetActive(false);
                panel.e_AwardItem.SetActive(false);
                panel.e_AwardInfoBase.SetActive(false);
            }
        }

        // The badge always reads OPEN here; no grey-out or remaining time is set for this panel.
        panel.e_Badge_Notice.SetActive(true);
        GameObject obj_text = panel.e_Badge_Notice.transform.Find("Text").gameObject;
        SetBadgeStr(obj_text, NOTICE_STATE.OPEN);

        return true;
    }


    /// <summary>
    /// パネルを作って渡す（新人戦)
    /// </summary>
    bool MakeCupSelectPanelBeginner(GameObject parent_obj, int offset)
    {
        // beginner_cup_schedule_id is read with .Value and no HasValue check, so it must be set
        // before this method runs. A missing schedule record returns false with no panel built.
        BeginnerCupScheduleData schedule_data = BeginnerCupScheduleDataManager.Get(m_posCupInfo.beginner_cup_schedule_id.Value);
        if (schedule_data == null)
        {
            return false;
        }

        // Same slot, naming and placement rule as the other cup panels.
        int num = offset - 1;

        //プレハブからパネルを作る
        GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
        obj.transform.SetParent(parent_obj.transform);
        obj.name = "CupTopPanel" + (num + 1);

        //onClickを登録
        obj.GetComponent<Button>().onClick.AddListener(() => { ClickCupSelectButton(num); });

        //ポジションを指定
        CupTopPanel panel = obj.GetComponent<CupTopPanel>();
        panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);
        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
        rect.localScale = new Vector3(1, 1, 1);

        string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, 2);
        AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

        //パネルの画像
        if (cup_top_panel != null)
        {
            // Uses bundle index 2 and the tutorial panel texture.
            obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset("PanelCupTutorial", typeof(Texture2D)) as Texture2D;
        }
        //情報ボタンのイベント登録
        GameObject button_info = panel.e_Button_Info.gameObject;
        button_info.GetComponent<Button>().onClick.AddListener(() => { ClickInfoButton(num); });
        button_info.SetActive(true);

        //パネルの文章
        panel.e_Text_Title.GetComponent<Text>().text = schedule_data.name;
        panel.e_Text_Main_Info.GetComponent<Text>().text = schedule_data.description;

        //賞金
        BeginnerCupAwardData award_data = BeginnerCupAwardDataManager.GetMainAward(schedule_data.beginner_cup_award_group);
        // The beginner award group's main prize is shown through the string overload, with all
        // prize parts hidden when there is none.
        if (award_data != null)
        {
            SetPanelAwardInfo(obj, award_data.cup_award_items);
        }
        else
        {
            panel.e_AwardPlayer.SetActive(false);
            panel.e_AwardItem.SetActive(false);
            panel.e_AwardInfoBase.SetActive(false);
        }
        // お知らせバッジと残り時間
        SetBadgeTimeSelectBeginnerCup();

        return true;
    }

    /// <summary>
    /// お知らせバッジと残り時間（新人戦用)
    /// </summary>
    void SetBadgeTimeSelectBeginnerCup()
    {
        // Does nothing unless m_selectPanelNum is greater than zero.
        if (m_selectPanelNum > 0)
        {
            BeginnerCupPhaseData phase = null;
            //新人戦に挑戦中か
            CurrentCup entry_cup = m_posCupInfo.GetEntryCup((int)CupType.BEGINNER);
            // With an entry, the phase comes from its target phase id; if that id is null, phase
            // stays null and nothing is updated. With no entry, the current phase number ONE is
            // used.
            if (entry_cup != null)
            {
                if (entry_cup.target_phase_id != null)
                {
                    phase = BeginnerCupPhaseDataManager.Get((int)entry_cup.target_phase_id);
                }
            }
            else
            {
                //現在開催されてる新人戦
                phase = BeginnerCupPhaseDataManager.GetDataFromPhaseNumber((int)BestRecord.PhaseNum.ONE);
            }

            GameObject panel_content = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
            // The panel is looked up by the fixed name of slot 1, not by a passed offset.
            GameObject panel_obj = panel_content.transform.Find("CupTopPanel1").gameObject;
            CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
            if (phase != null && panel_obj != null && panel != null)
            {
                panel.e_Badge_Notice.SetActive(true);
                GameObject obj = panel.e_Badge_Notice.transform.Find("Text").gameObject;
                string start_at;
                string end_at;
                // 全体の開始日、終了日を取得
                phase.GetBeginnerCupStartEndTime(out start_at, out end_at);

                // 残り時間を表示
                GameObject obj_base_time = panel.e_TimeBase.gameObject;
                // Inside the overall window the badge reads OPEN and the countdown runs to the
                // overall end. The panel stays active only when the player's beginner entry has
                // status READY.
                if (GameStateManager.IsWithinTheTime(phase.time_zone_type, start_at, end_at))
                {
                    SetBadgeStr(obj, NOTICE_STATE.OPEN);

                    // 残り時間
                    GameObject obj_text = panel.e_TimeBase.transform.Find("Text_Date").gameObject;
                    SetRemainTime(obj_text, phase.time_zone_type, end_at);
                    obj_base_time.SetActive(true);

                    // エントリー可能か
                    if (entry_cup != null && (CurrentCup.STATUS)entry_cup.status == CurrentCup.STATUS.READY)
                    {
                        // 挑戦中の大会は、グレーアウトなし
                        panel.e_Black.SetActive(false);
                    }
                    else
                    {
                        //挑戦中じゃなかったら、グレーアウトかけるよ
                        panel.e_Black.SetActive(true);

                    }
                }
                else
                {
                    // Outside the overall window the badge reads END, the time area is hidden and
                    // the panel is greyed.
                    SetBadgeStr(obj, NOTICE_STATE.END);
                    obj_base_time.SetActive(false);
                    //終了済みはグレーアウト
                    panel.e_Black.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// パネルを作って渡す(順位表／対戦大会一覧)
    /// </summary>
    bool MakePanelRankCupSelectCup(GameObject parent_obj, int offset, CupScheduleData schedule_data)
    {
        // A null schedule returns false. Otherwise this builds a rank or history panel named
        // "RankSelectCupPanel" + offset, so the CupTopPanel badge lookups never find it.
        if (schedule_data != null)
        {

            int num = offset - 1;

            //プレハブからパネルを作る
            GameObject obj = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
            obj.transform.SetParent(parent_obj.transform);
            obj.name = "RankSelectCupPanel" + (num + 1);

            //onClickを登録
            obj.GetComponent<Button>().onClick.AddListener(() => { ClickOldRankCupButton(num); });

            //ポジションを指定
            CupTopPanel panel = obj.GetComponent<CupTopPanel>();
            panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.anchoredPosition3D = new Vector3(num * PANEL_WIDTH, 0, 0);
            rect.localScale = new Vector3(1, 1, 1);

            //パネルの文字
            panel.e_Text_Title.GetComponent<Text>().text = string.Format(TextDataManager.Change("MSG_CUPRECORDMENU_T_01"), schedule_data.name);

            // world_cup_type minus IN_COUNTRY indexes both arrays. A difference of 0 picks bundle
            // 1 and "PanelCupNational", 1 picks bundle 1 and "PanelCupContinent", and 2 picks
            // bundle 2 and "PanelCupWorld". Any other difference throws IndexOutOfRangeException.
            int[] asset_name_cup_type = { 1, 1, 2 };
            string asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, asset_name_cup_type[schedule_data.world_cup_type - (int)CupScheduleData.WorldCupType.IN_COUNTRY]);
            AssetBundle cup_top_panel = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);

            //パネルの画像
            if (cup_top_panel != null)
            {
                string[] texture_name = { "PanelCupNational", "PanelCupContinent", "PanelCupWorld" };
                obj.GetComponent<RawImage>().texture = cup_top_panel.LoadAsset(texture_name[schedule_data.world_cup_type - (int)CupScheduleData.WorldCupType.IN_COUNTRY], typeof(Texture2D)) as Texture2D;
            }

            //対戦期間
            CupPhaseData data = CupPhaseDataManager.GetData(schedule_data.id, (int)BestRecord.PhaseNum.ONE);
            if (data != null)
            {
                // Phase ONE's start string is parsed with DateTime.Parse and shifted to the user's
                // time zone by its time zone type. Date and time are then formatted into the
                // record template with two empty extra arguments and joined under the heading text
                // by the newline merge template.
                DateTime tempDate = DateTime.Parse(data.start_at);
                DateTime dt = getTimeUserTimeZone(data.time_zone_type, tempDate);
                String yyyymmdd = dt.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
                String hhmmss = dt.ToString(GameCommonManager.GetHMS(true));
                String start_time = string.Format(TextDataManager.Change("MSG_CUPRECORDMENU_T_02"), yyyymmdd,hhmmss,string.Empty,string.Empty);
                string text = string.Format(TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"), TextDataManager.Change("MSG_CUPRECORDMENU_T_03"), start_time );
                panel.e_Text_Info_Center.SetActive(true);
                panel.e_Text_Info_Center.GetComponent<Text>().text = text;
            }

            // The main info text is hidden for every rank panel, whether or not the phase-one
            // period was shown.
            panel.e_Text_Main_Info.SetActive(false);
            return true;
        }
        return false;
    }
    #endregion

}
