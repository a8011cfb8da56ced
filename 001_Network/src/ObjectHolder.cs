/*
 * Keeps a most-recently-used list of Unity objects keyed by up to three integer ids. GetObject
 * searches from the front and moves a hit to the front. AddObject puts new entries at the front
 * and, when a nonzero cap is full, reuses the last node, dropping the entry used least recently.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectHolder
{
    private struct Holder
    {
        public Object m_object;
        public int m_id0;
        public int m_id1;
        public int m_id2;

        public Holder(Object obj, int id0, int id1, int id2)
        {
            m_object = obj;
            m_id0 = id0;
            m_id1 = id1;
            m_id2 = id2;
        }

        public bool EqualHolder(int id0, int id1, int id2)
        {
            return m_id0 == id0 && m_id1 == id1 && m_id2 == id2;
        }

        public override string ToString()
        {
            return string.Format("[{0},{1},{2},{3}]", m_object == null ? "null" : m_object.name, m_id0, m_id1, m_id2);
        }
    }

    private LinkedList<Holder> m_holders;
    /// <summary>
    /// Zero means no cap.
    /// </summary>
    private int m_maxCount;

    public ObjectHolder(int maxCount = 0)
    {
        m_maxCount = maxCount;
        m_holders = new LinkedList<Holder>();
    }

    public void Clear()
    {
        m_holders.Clear();
    }

    /// <summary>
    /// Linear search from the front, so with duplicate keys the most recently used entry wins.
    /// Returns null on a miss.
    /// </summary>
    public Object GetObject(int id0, int id1 = 0, int id2 = 0)
    {
        Object obj = null;

        for (LinkedListNode<Holder> node = m_holders.First; node != null; node = node.Next)
        {
            if (node.Value.EqualHolder(id0, id1, id2))
            {
                m_holders.Remove(node);
                m_holders.AddFirst(node);

                obj = node.Value.m_object;
                break;
            }
        }

        return obj;
    }

    /// <summary>
    /// Ids aren't checked for duplicates. Example with cap 2: adding A then B gives B,A;
    /// GetObject(A) gives A,B; adding C evicts B, leaving C,A.
    /// </summary>
    public void AddObject(Object obj, int id0, int id1 = 0, int id2 = 0)
    {
        Holder holder = new Holder(obj, id0, id1, id2);
        LinkedListNode<Holder> node = null;

        if (m_maxCount == 0 || m_holders.Count < m_maxCount)
        {
            node = new LinkedListNode<Holder>(holder);
        }
        else
        {
            node = m_holders.Last;
            m_holders.RemoveLast();

            node.Value = holder;
        }

        m_holders.AddFirst(node);
    }
}
