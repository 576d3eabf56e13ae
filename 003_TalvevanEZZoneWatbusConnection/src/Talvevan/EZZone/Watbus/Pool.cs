using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus
{
    /// <summary>
    /// Pool generic
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Pool<T> where T : new()
    {
        /// <summary>
        /// counter
        /// </summary>
        private long counter;
        /// <summary>
        /// Stacks
        /// </summary>            
        private Stack<T> items = new Stack<T>();

        /// <summary>
        /// To keep thread safety
        /// </summary>
        private object sync = new object();

        /// <summary>
        /// Gets the specified T.
        /// </summary>
        public T Get()
        {
            lock (sync)
            {
                // Counts items handed out but not yet freed; it is never read here.
                counter++;

                // Creates a new item when the pool is empty, so the pool has no upper bound.
                if (items.Count == 0)
                    return new T();
                else
                    return items.Pop();
            }
        }

        /// <summary>
        /// Frees the specified T.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Free(T item)
        {
            lock (sync)
            {
                counter--;
                // Freed items are reused as they are; callers must reset any state before or after
                // reuse.
                items.Push(item);
            }
        }

        /// <summary>
        /// Empties this instance.
        /// </summary>
        public void Empty()
        {
            lock (sync)
            {
                // Drops only idle items; items currently handed out are unaffected and may still
                // be returned to the pool later.
                items.Clear();
            }
        }
    }
}
