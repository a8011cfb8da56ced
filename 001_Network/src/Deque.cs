using System;

/// <summary>
/// Double-ended queue on a ring buffer: adds and removes at both ends, and reads by position from
/// the front (Get(0) is the front, Get(Count - 1) the back).
/// </summary>
public class Deque<T>
{
	private const int DEFAULT_CAPACITY = 8;

	private T[] m_items = new T[DEFAULT_CAPACITY];
	private int m_head = 0;		// 先頭要素の位置
	private int m_count = 0;

	public int Count
	{
		get { return m_count; }
	}

	public void Clear()
	{
		Array.Clear(m_items, 0, m_items.Length);
		m_head = 0;
		m_count = 0;
	}

	public void AddFront(T item)
	{
		Grow();
		m_head = (m_head - 1 + m_items.Length) % m_items.Length;
		m_items[m_head] = item;
		m_count++;
	}

	public void AddBack(T item)
	{
		Grow();
		m_items[(m_head + m_count) % m_items.Length] = item;
		m_count++;
	}

	/// <summary>
	/// Takes the front element away. Throws when empty.
	/// </summary>
	public T RemoveFront()
	{
		if (m_count == 0)
		{
			throw new InvalidOperationException("Deque is empty");
		}
		T item = m_items[m_head];
		m_items[m_head] = default(T);
		m_head = (m_head + 1) % m_items.Length;
		m_count--;
		return item;
	}

	/// <summary>
	/// Takes the back element away. Throws when empty.
	/// </summary>
	public T RemoveBack()
	{
		if (m_count == 0)
		{
			throw new InvalidOperationException("Deque is empty");
		}
		int index = (m_head + m_count - 1) % m_items.Length;
		T item = m_items[index];
		m_items[index] = default(T);
		m_count--;
		return item;
	}

	/// <summary>
	/// The element at that position from the front. Throws outside 0 to Count - 1.
	/// </summary>
	public T Get(int index)
	{
		if (index < 0 || index >= m_count)
		{
			throw new ArgumentOutOfRangeException("index");
		}
		return m_items[(m_head + index) % m_items.Length];
	}

	// 満杯なら倍の大きさに詰め直す
	private void Grow()
	{
		if (m_count < m_items.Length)
		{
			return;
		}
		T[] items = new T[m_items.Length * 2];
		for (int i = 0; i < m_count; i++)
		{
			items[i] = m_items[(m_head + i) % m_items.Length];
		}
		m_items = items;
		m_head = 0;
	}
}
