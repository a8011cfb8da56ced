using System.Collections.Generic;

/// <summary>
/// リトライ必須ガチャの途中状態 (retry_gacha_status)
/// </summary>
[JsonSerializable]
public class RetryGachaStatus
{
	public int gacha_schedule_id;			//ガチャスケジュールID
	public string transaction_key;			//抽選のトランザクションキー
	public int retry_num;					//リトライした回数
	public string retry_end_time;			//リトライの期限
	public List<GachaResult> gacha_results;	//保留中の結果

	public RetryGachaStatus()
	{

	}
}
