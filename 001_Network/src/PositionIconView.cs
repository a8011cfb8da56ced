/// <summary>
/// Activates only the icon whose index plus one equals the player's position category; with a null
/// player the icons stay unchanged.
/// </summary>
public class PositionIconView : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] ePostionIcon;

	public PositionIconView()
	{
	}

	public void SetPostion(Player _player)
	{
		if (_player == null)
		{
			return;
		}
		for (int i = 0; i < ePostionIcon.Length; i++)
		{
			ePostionIcon[i].SetActive(_player.mPositionCategory == i + 1);
		}
	}
}
