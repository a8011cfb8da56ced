/*
 * Rewrites text by replacing each well-formed <utc>…</utc> span with a formatted time and copying
 * every other character unchanged. TagAnalyze walks the string one character at a time. At each
 * '<' it asks tagCheck which tag starts there, and for the utc tag it hands the rest of the text
 * to analyzeUTC. That call returns the replacement and how many characters it used, so the walk
 * can skip them.
 */
using System;

public class StringTagAnalyzer
{
	enum TAGS
	{
		NONE	= -1,
		UTC,
		NUM,
	};
	
	static readonly char TAG_START = '<';
		
	static readonly string[] TAG_START_STRINGS =
	{
		"<utc>",
	};
	
	static readonly string[] TAG_END_STRINGS =
	{
		"</utc>",
	};
	
	/// <summary>
	/// タグを解析して置き換える
	/// </summary>
	/// <returns>
	/// The analyze.
	/// </returns>
	/// <param name='str'>
	/// String.
	/// </param>
	public static string TagAnalyze( string str )
	{
		string analyze_str = str;
		
		// 何もない場合はそのまま
		if( string.IsNullOrEmpty( analyze_str ) )
		{
			return str;
		}
		
		string analyze_after_string = string.Empty;
		
		for( int i = 0; i < analyze_str.Length; i++ )
		{
			bool is_check = false;
			if( analyze_str[i] == TAG_START )
			{
				is_check = true;
			}
			else
			{
				analyze_after_string += analyze_str[i];
			}
			
			if( is_check )
			{
				// Passes the rest of the text, from this '<' onward, to the tag checks.
				string check_string = analyze_str.Substring( i );
				
				TAGS tag = tagCheck( check_string );
				
				string return_string = string.Empty;
				int analyze_string_num = 0;
				
				switch( tag )
				{
				case TAGS.UTC:
					if( analyzeUTC( check_string, ref return_string, ref analyze_string_num ) )
					{
						analyze_after_string += return_string;
						// Skips the whole tag; the -1 offsets the loop's own i++, so the walk
						// resumes just past '</utc>'.
						i += analyze_string_num - 1;
					}
					else
					{
						// An unclosed or unparsable tag keeps its '<', and the rest of the tag is
						// then copied as ordinary text.
						analyze_after_string += analyze_str[i];
					}
					break;
					
				default:
					analyze_after_string += analyze_str[i];
					break;
				}
			}
		}
		
		return analyze_after_string;
	}
	
	#region private member
	/// <summary>
	/// Compares the start of the text with each start string; text shorter than a tag makes
	/// Substring throw, and that counts as no tag.
	/// </summary>
	static TAGS tagCheck(string check_str)
	{
		int max = (int)TAGS.NUM;
		for( int iLoop = 0; iLoop < max; iLoop++ )
		{
			string check = null;
			try
			{
				check = check_str.Substring( 0, TAG_START_STRINGS[iLoop].Length );
			}
			catch( System.ArgumentOutOfRangeException )
			{
				return TAGS.NONE;
			}
			if( check == TAG_START_STRINGS[iLoop] )
			{
				return (TAGS)iLoop;
			}
		}
		
		return TAGS.NONE;
	}
	
	static bool analyzeUTC( string str, ref string analyze_str, ref int analyze_string_num )
	{
		TAGS tag = TAGS.UTC;
		
		string analyze_string = str;

		analyze_string = analyze_string.Remove( 0, TAG_START_STRINGS[(int)tag].Length );
		
		// The first '</utc>' after the start tag ends the span, and a second '<utc>' inside it is
		// not treated as nesting.
		int analyze_num = analyze_string.IndexOf( TAG_END_STRINGS[(int)tag], 0 );
		
		if( analyze_num == -1 )
		{
			// タグが終了していない
			return false;
		}
		
		string analyze_xstring = null;
		try
		{
			analyze_xstring = analyze_string.Substring( 0, analyze_num );
		}
		catch( System.ArgumentOutOfRangeException )
		{
			return false;
		}
		
		if( analyze_xstring == null )
		{
			return false;
		}
		
		// 空文字の場合
		if( analyze_xstring.Length == 0 )
		{
			return false;
		}
		
		// The first character inside the tag is the format for ToString under the current culture;
		// the rest is the time text, which DateTime.Parse reads by current-culture rules.
		string dt_format = analyze_xstring[0].ToString();
		System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
		analyze_xstring = analyze_xstring.Remove( 0, 1 );
		System.DateTime dt;
		try
		{
			dt = System.DateTime.Parse( analyze_xstring );
		}
		catch( ArgumentNullException )
		{
			return false;
		}
        catch (FormatException )
		{
			return false;
		}
		// The parsed value goes through GameStateManager.ConvertTimeToUTCZero with 0 and then
		// through LocalTimeZone.ConvertToLocalTime before it is formatted.
		System.DateTime utc = GameStateManager.ConvertTimeToUTCZero( 0, dt );
		var localDt = LocalTimeZone.ConvertToLocalTime(utc);
		
		try
		{
			analyze_str = localDt.ToString( dt_format, ci );
		}
		catch( FormatException )
		{
            return false;
		}

		// Counts the characters consumed from '<': the start tag is 5, then the inner text, then
		// the end tag is 6, so inner text 'dXYZ' gives 5 + 4 + 6 = 15.
		analyze_string_num = TAG_START_STRINGS[(int)tag].Length + analyze_num + TAG_END_STRINGS[(int)tag].Length;
		
		return true;
	}
	#endregion
}
