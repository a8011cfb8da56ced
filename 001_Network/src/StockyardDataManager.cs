/*
 * Process-wide cache of owned-player data keyed by id, created on first access of mInstance.
 * Adding the same id again replaces the earlier entry. Null entries are ignored. Get returns null
 * for unknown ids. Release clears the cache and drops the instance, so the next access starts with
 * an empty one.
 */
using System.Collections.Generic;

public class StockyardDataManager
{
	public enum StockyardType
	{
		DEFAULT,
		FORMATION_EDIT,
		PLAYER_SELL
	};
	public static StockyardType mType;
#region define
	private Dictionary<long, OwnedFootballerData> m_ownedList = new Dictionary<long, OwnedFootballerData>();

	private static StockyardDataManager m_instance = null;
	public static StockyardDataManager mInstance
	{
		get {
			if(m_instance == null)
			{
				m_instance = new StockyardDataManager();
			}
			return m_instance;
		}
	}

	public static void Release()
	{
		if(m_instance != null)
		{
			m_instance.Exit();
			m_instance = null;
		}
	}
#endregion
	public StockyardDataManager()
	{
		Init();
	}

	private void Init()
	{
		this.m_ownedList = new Dictionary<long, OwnedFootballerData>();
	}

	private void Exit()
	{
		if(this.m_ownedList != null)
		{
			this.m_ownedList.Clear();
			this.m_ownedList = null;
		}
	}

	public void Add(OwnedFootballerData _data)
	{
		if(_data != null)
		{
			this.m_ownedList[_data.id] = _data;
		}
	}

	public void AddList(List<OwnedFootballerData> _list)
	{
		if(_list == null)
		{
			return;
		}

		foreach(OwnedFootballerData data in _list)
		{
			this.Add(data);
		}
	}

	public void Remove(OwnedFootballerData _data)
	{
		if(_data != null)
		{
			this.m_ownedList.Remove(_data.id);
		}
	}

	public void RemoveList(List<OwnedFootballerData> _list)
	{
		if(_list == null)
		{
			return;
		}
		
		foreach(OwnedFootballerData data in _list)
		{
			this.Remove(data);
		}
	}

	public OwnedFootballerData Get(long id)
	{
		if(this.m_ownedList.ContainsKey(id))
		{
			return this.m_ownedList[id];
		}
		return null;
	}
}
