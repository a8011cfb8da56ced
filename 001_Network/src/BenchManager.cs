/*
 * Manages a bench of five player slots. Awake must run before the other methods, because it takes
 * each slot's PlayerPanel from ePlayer and saves the frame's starting sprite. SetPlayer fills one
 * slot. SetDisp shows or hides the slots and swaps the frame between eOffSprite and the saved
 * sprite. GetBenchNum counts the slots that are currently active.
 */
using UnityEngine;
using UnityEngine.UI;

public class BenchManager : MonoBehaviour
{
	public GameObject eBenchObject;

	public Image eFrameImage;

	public Sprite eOffSprite;

	public GameObject[] ePlayer = new GameObject[5];

	private PlayerPanel[] m_bench = new PlayerPanel[5];

	private Sprite m_baseImage;

	private void Awake()
	{
		for (int i = 0; i < 5; i++)
		{
			this.m_bench[i] = this.ePlayer[i].GetComponent<PlayerPanel>();
		}
		if (this.eFrameImage != null)
		{
			this.m_baseImage = this.eFrameImage.sprite;
		}
	}

	private void OnEnable()
	{
		this.eBenchObject.SetActive(true);
	}

	public void SetInactive()
	{
		this.eBenchObject.SetActive(false);
	}

	public void SetPlayer(Player _player, int _index = -1)
	{
		// Any index outside 0..4 is ignored silently. For example, the default -1 means the call
		// does nothing.
		if (_index < 0 || 5 <= _index)
		{
			return;
		}
		this.m_bench[_index].ResetImage();
		this.m_bench[_index].SetPlayer(_player, PlayerPanelBase.Category.Invalid, true);
		this.m_bench[_index].UpdateParam();
	}

	public void SetDisp(bool _on)
	{
		foreach (PlayerPanel playerPanel in this.m_bench)
		{
			if (playerPanel != null)
			{
				playerPanel.gameObject.SetActive(_on);
			}
		}
		if (this.eFrameImage != null)
		{
			// Hiding shows eOffSprite. Showing puts back the sprite that Awake captured, not
			// whatever the frame held before.
			this.eFrameImage.sprite = ((!_on) ? this.eOffSprite : this.m_baseImage);
		}
	}

	public void SetDisp(int _index, bool _enable)
	{
		if (_index < 0 || 5 <= _index)
		{
			return;
		}
		this.m_bench[_index].gameObject.SetActive(_enable);
	}

	public int GetBenchNum()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			if (this.m_bench[i].gameObject.activeSelf)
			{
				num++;
			}
		}
		return num;
	}

	public void ResetPanel()
	{
		for (int i = 0; i < this.m_bench.Length; i++)
		{
			this.m_bench[i].Reset();
		}
	}
}
