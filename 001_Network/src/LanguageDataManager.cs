/*
 * Holds language rows from the languages table and decodes each row's JSON publisher list after
 * setup. MakeList keeps the languages published under publisher 1. Get and IsManualLineBreak look
 * a language up by id. The string helpers detect, strip or reject characters that take more UTF-16
 * code units than text elements, with the strip helper calling the detect helper for a final
 * check.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;

[System.Serializable]
public class LanguageData : DataBase.DataBasis
{

    public readonly int         id;
    public readonly string      name;
    public readonly string      language_code;
    public readonly int         seq;
    /// <summary>
    /// Holds the raw JSON array of publisher ids until AfterSetup parses it into m_publisherList
    /// and sets this field to null.
    /// </summary>
    public string               publishers;
	public readonly string		asset_language_group;
	public readonly string 		web_language_group;
    public readonly string      manual_line_break;

    [System.NonSerialized]
    public List<int>            m_publisherList;

	public LanguageData() {
	}

	protected LanguageData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}

    /// <summary>
    /// True only when manual_line_break is exactly the string 1.
    /// </summary>
    public bool m_IsManualLineBreak
    {
        get
        {
            return this.manual_line_break == "1";
        }
    }
    /// <summary>
    /// If publishers is null, m_publisherList stays null. Each array element is unboxed as long,
    /// the type MiniJSON gives integers, then narrowed to int; JSON that is not an array leaves the
    /// list empty.
    /// </summary>
    public override void AfterSetup()
    {
         if (publishers != null)
         {
             m_publisherList = new List<int>();

            var obiList = MiniJSON.Json.Deserialize(this.publishers) as System.Collections.IList;
            if (obiList != null)
            {
                foreach (long s in obiList)
                {
                    m_publisherList.Add((int)s);
                }
            }
        }
        // Cleared even when parsing found nothing, so a later AfterSetup keeps the list built the
        // first time.
        publishers = null;
    }
}

public class LanguageDataManager : DataBase.ManagerBase<LanguageDataManager, LanguageData>
{
    public LanguageDataManager() : base("languages", 1, false, false, false)
    {
    }

    /// <summary>作成したリストを返却</summary>
    public static List<LanguageData> MakeList()
    {
        // Keeps each language whose publisher list contains publisher 1, in AllData order, and
        // returns null rather than an empty list when none qualify.
        var retList = new List<LanguageData>();

        int publisher = 0;
            publisher = 1;

        foreach (LanguageData data in LanguageDataManager.AllData)
        {
            bool _Ins = false;
            for (int i = 0; data.m_publisherList != null && i < data.m_publisherList.Count; i++)
            {
                if (data.m_publisherList[i] == publisher)
                {
                    _Ins = true;
                    break;
                }
            }

            if (_Ins == true)
            {
                retList.Add(data);
            }
        }

        if (retList.Count > 0)
        {
            return retList;
        }
        return null;
    }

    // ---------------------------------------------------
    // Name			:Get
    // Summary		: サーバから来たIDを使用して言語情報を取得する
    // Arguments	: id - サーバから来たID
    // Return		: 見つかればIDが同じ言語情報、存在確認がとれなければnull
    // ---------------------------------------------------
    public static LanguageData Get(int id)
    {
        foreach (LanguageData data in LanguageDataManager.AllData)
        {
            if (data.id == id)
            {
                return data;
            }
        }
        
        return null;
    }

    public static bool IsManualLineBreak()
    {
        // Returns false when there is no save data or when the saved language id has no row.
        LanguageData data = (SaveDataManager.Data != null) ? Get((int)SaveDataManager.Data.m_LanguageID) : null;
        return data != null && data.m_IsManualLineBreak;
    }

	// 制御文字を含む
	public static bool Is4byteString(string _str)
	{
		if (String.IsNullOrEmpty(_str))
		{
			return false;
		}

		// Grows a prefix one text element at a time. The first time the prefix has more UTF-16
		// code units than text elements, for example after a surrogate pair (2 units, 1 element),
		// the result is true.
		TextElementEnumerator textEnum = StringInfo.GetTextElementEnumerator(_str);

		string init = string.Empty;
		StringInfo stringInfo = null;

		while (textEnum.MoveNext())
		{
			init += textEnum.Current.ToString();

			// StringInfo・LengthInTextElements で 4byte文字を文字数換算した文字数を取れる
			// 文字列の文字数と比較して、もし4byte文字が含まれていたらLengthの数値が大きくなる
			stringInfo = new StringInfo(init);
			if (init.Length != stringInfo.LengthInTextElements)
			{
				return true;
			}
		}

		return false;
	}

	// 4Byte文字列を取り除いた文字列を返す
	public static string Return4byteStringDelete(string _str)
	{
		if(_str == null || _str.Length == 0)
		{
			return _str;
		}

		// Rebuilds the string element by element. A clean element extends returnText, while an
		// element that breaks the count rolls init back to the last clean prefix, so a, then a
		// surrogate pair, then b yields ab.
		TextElementEnumerator textEnum = StringInfo.GetTextElementEnumerator(_str);
		string returnText = string.Empty;
		string init = string.Empty;

		StringInfo stringInfo = null;

		// 1文字ずつ入力されたものに対して4byte文字の有無を確認する
		while (textEnum.MoveNext())
		{
			init += textEnum.Current.ToString();

			// StringInfo・LengthInTextElements で 4byte文字を文字数換算した文字数を取れる
			// 文字列の文字数と比較して、もし4byte文字が含まれていたらLengthの数値が大きくなる
			stringInfo = new StringInfo(init);
			if (init.Length != stringInfo.LengthInTextElements)
			{
				init = returnText;
			}
			else
			{
				returnText = init;
			}
		}

		// 最終チェック・最後の文字だけ4byte文字だった場合、取り除かれず返ってくるのでここで除去する
		if(Is4byteString(returnText))
		{
			// When the kept text still reports a mismatch, the whole result becomes empty rather
			// than trimmed.
			returnText = String.Empty;
		}

		return returnText;
	}

    // テキストへの入力チェック
    public static char Trim4ByteValidateInput(string input,int charIndex, char charToValidate)
    {
        // 入力文字列の一部が無効な場合
        if (Char.IsSurrogate(charToValidate))
        {
            // Either half of a surrogate pair is replaced by the null character; every other
            // character is returned unchanged.
            charToValidate = '\0';
        }

        return charToValidate;
    }
}
