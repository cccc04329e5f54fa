using System.Collections.Generic;

namespace network {
    /// <summary>
    /// FIFO queue shared by the socket thread (Enqueue) and the main thread (Count, then Dequeue).
    /// Unlike BlockingQueue, Dequeue never waits: the caller checks Count first.
    /// </summary>
    public class ConcurrentQueue<T> {
        private readonly Queue<T> _queue = new Queue<T>();

        public int Count {
            get {
                lock (_queue) {
                    return _queue.Count;
                }
            }
        }

        public void Enqueue( T item ) {
            lock (_queue) {
                _queue.Enqueue( item );
            }
        }

        public T Dequeue() {
            lock (_queue) {
                return _queue.Dequeue();
            }
        }
    }
}
