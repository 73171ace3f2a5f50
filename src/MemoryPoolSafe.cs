/*
 * 描述：可线程安全的内存对象
 */
public class MemoryPoolSafe<T> where T : class
{
    //内存池
    private ThreadSafeQueue<T> m_Objs = new ThreadSafeQueue<T>();
    //内存块容量
    private int m_MaxSize = 10;

    //初始化
    public MemoryPoolSafe(int maxSize = 10) {
        m_MaxSize = maxSize;
    }

    //////////////////////////////////////////////////////////////////////////////////
    /////—=========线程安全函数

    //分配对象
    public T Alloc() {
        // Never constructs objects, so it returns null when the queue is empty.
        var t = default(T);
        if (m_Objs.Dequeue(out t)) {
            return t;
        }

        return null;
    }

    public void Free(T t) {
        // Objects beyond m_MaxSize are not kept, so the pool never grows past that size.
        // The lock makes the size check and the enqueue one step across threads.
        lock (m_Objs) {
            if (m_Objs.Count < m_MaxSize) {
                m_Objs.Enqueue(t);
            }
        }
    }

    public void Dispose() {
        m_Objs.Clear();
    }


    ////属性
    public int Count {
        get { return m_Objs.Count; }
    }
}
