using System.Collections.Generic;

/// <summary>
/// 起動フロー管理
/// The flows (the scenes to head to) that a boot takes after the title, first one first, and the
/// one to head to with priority. The title calls Initialize when its logo starts (a new boot: no
/// flows, no priority flow) and MovePriorityFlowToTop once the master tables or the user are set
/// up. Nothing in this build queues a flow or marks one as priority, so the boot goes on through
/// the title's own steps.
/// </summary>
public static class BootFlowManager
{
	// 起動後に向かうflow（先頭から順に向かう）
	private static List<SceneChanger.SceneName> s_flows = new List<SceneChanger.SceneName>();
	// 優先して向かうflow（なければ null）
	private static SceneChanger.SceneName? s_priorityFlow = null;

	/// <summary>
	/// 起動フローを初期化する
	/// </summary>
	public static void Initialize()
	{
		s_flows.Clear();
		s_priorityFlow = null;
	}

	/// <summary>
	/// 優先して向かうflowを先頭に移動する
	/// </summary>
	public static void MovePriorityFlowToTop()
	{
		if (s_priorityFlow == null)
		{
			return;
		}
		s_flows.Remove(s_priorityFlow.Value);
		s_flows.Insert(0, s_priorityFlow.Value);
	}
}
