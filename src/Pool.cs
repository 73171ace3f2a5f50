/*
 * Reuses objects of T through a queue: Spawn returns a queued object or builds a new one, and
 * Recylet queues one for reuse.
 */
using System.Collections.Generic;

public class Pool<T> where T : new() {
    Queue<T> curQueueList;

    public Pool() {
        this.curQueueList = new Queue<T>();
    }

    public T Spawn() {
        if (curQueueList.Count > 0) {
            return curQueueList.Dequeue();
        }

        return new T();
    }

    public void Recylet(T t) {
        curQueueList.Enqueue(t);
    }

    public void Destroy() {
        curQueueList.Clear();
    }
}
