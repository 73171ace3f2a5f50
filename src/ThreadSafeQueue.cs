using System.Collections.Generic;

/// <summary>
/// A queue whose every operation holds one lock, so threads may share it.
/// </summary>
public class ThreadSafeQueue<T>
{
    private readonly Queue<T> m_Queue = new Queue<T>();

    public int Count
    {
        get { lock (m_Queue) { return m_Queue.Count; } }
    }

    public void Enqueue(T item)
    {
        lock (m_Queue)
        {
            m_Queue.Enqueue(item);
        }
    }

    /// <summary>
    /// False, with item left default, when the queue is empty.
    /// </summary>
    public bool Dequeue(out T item)
    {
        lock (m_Queue)
        {
            return m_Queue.TryDequeue(out item);
        }
    }

    public void Clear()
    {
        lock (m_Queue)
        {
            m_Queue.Clear();
        }
    }
}
