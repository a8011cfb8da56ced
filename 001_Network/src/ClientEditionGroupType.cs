// 同じ発売元のクライアントエディションのグループ（client_edition_groups.client_edition_group）
public enum ClientEditionGroupType
{
	/// <summary>
	/// IsSamePublisher takes its publisher from the first row with this group.
	/// </summary>
	TENCENT = 1,
}
