using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace XAct.Collections
{
    /// <summary>
    /// An implementation of <see cref="IPriorityQueue{TItem}"/>
    /// <para>
    /// Note that <see cref="SimpleMessageBus"/> no longer uses it,
    /// as it caused weird bugs, even in Dispose of the bus itself.
    /// </para>
    /// </summary>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    public partial class PriorityQueue<TItem> : IEnumerable<TItem>, ICollection where TItem : new()
    {
        public class Resources
        {
            public const string ArgumentCannotBeNull = "Argument {0} cannot be null";
        }

// ReSharper disable StaticFieldInGenericType
        public class Enumerator<TTItem> : IEnumerator where TTItem : new()
        {
            /// <summary>
            /// Holds the last item returned by MoveNext; it is default(TTItem) before the first
            /// call and keeps the last item after the end.
            /// </summary>
            private TTItem _current;

            private int _index;
            private readonly TTItem[] _items;

            /// <summary>
            /// Initializes a new instance of the <see cref="Enumerator{TTItem}"/> class.
            /// </summary>
            public Enumerator()
            {

            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Enumerator{TTItem}"/> class.
            /// </summary>
            /// <param name="priorityQueue">The priority queue.</param>
            public Enumerator(PriorityQueue<TTItem> priorityQueue)
            {
                // The enumerator works on a snapshot, so the queue can change during enumeration
                // without affecting it or throwing.
                _items = priorityQueue.ToArray();

                // Starts before the first element, so the first MoveNext moves to index 0.
                this.Reset();
            }

            #region Implementation of IEnumerator

            /// <summary>
            /// Advances the enumerator to the next element of the collection.
            /// </summary>
            /// <returns>
            /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
            /// </returns>
            /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created.
            ///                 </exception>
            public virtual bool MoveNext()
            {
                // Index keeps rising past the end on repeated calls; Length is the only bound
                // checked.
                this._index++;

                // For an empty snapshot the first call already returns false.
                if (!(this._index < this._items.Length))
                {
                    return false;
                }
                else
                {
                    this._current = this._items[this._index];
                    return true;
                }
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created.
            ///                 </exception>
            public virtual void Reset()
            {
                this._index = -1;
                this._current = default(TTItem);
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            /// <returns>
            /// The current element in the collection.
            /// </returns>
            /// <exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first element of the collection or after the last element.
            ///                 </exception>
            public object Current
            {
                // No position check here: before the first MoveNext or after the end this returns
                // the default or the last item rather than throwing.
                get { return this._current; }
            }

            #endregion

        }

        /// <summary>
        /// Non-generic shorthand that fixes the enumerator's item type to this queue's TItem.
        /// </summary>
        public class Enumerator : PriorityQueue<TItem>.Enumerator<TItem>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Enumerator"/> class.
            /// </summary>
            /// <param name="priorityQueue">The priority queue.</param>
            public Enumerator(PriorityQueue<TItem> priorityQueue) : base(priorityQueue)
            {
            }
        }
        // ReSharper restore StaticFieldInGenericType
        private readonly SortedDictionary<int, Queue<TItem>> _innerDictionaryOfQueuesByPriority;

        /// <summary>
        /// Gets the number of elements contained in the 
        /// <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the 
        /// <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </returns>
        public int Count { get { return this._innerDictionaryOfQueuesByPriority.Values.Sum(queue => queue.Count); } }


        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            // Empty per-priority queues are always removed on dequeue, so no keys means no items.
            get { return this._innerDictionaryOfQueuesByPriority.Count == 0; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityQueue{TItem}"/> class.
        /// </summary>
        public PriorityQueue()
        {
            // SortedDictionary keeps priorities in ascending key order, so the first entry is the
            // lowest numeric priority; for keys 1, 5, 9 the front is 1.
            this._innerDictionaryOfQueuesByPriority = new SortedDictionary<int, Queue<TItem>>();
        }

        /// <summary>
        /// Removes all objects from the <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </summary>
        public void Clear()
        {
            // Drops every priority bucket at once; Count and IsEmpty reflect this immediately.
            this._innerDictionaryOfQueuesByPriority.Clear();
        }

        /// <summary>
        /// Determines whether an element is in the <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> is found in the 
        /// <see cref="T:System.Collections.Generic.Queue`1"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the 
        ///     <see cref="T:System.Collections.Generic.Queue`1"/>. The value can be 
        ///     null for reference types.</param>
        public bool Contains(TItem item)
        {
            IEnumerator enumerator;
            TItem itemInQueue;

            // Scans every bucket in ascending priority order; cost is linear in the total item
            // count.
            foreach (var queue in this._innerDictionaryOfQueuesByPriority.Values)
            {
                enumerator = queue.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    itemInQueue = (TItem)enumerator.Current;
                    // object.Equals handles a null item and a null stored value without throwing.
                    if (object.Equals(itemInQueue, item))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Dequeues from the highest priority queue.
        /// <para>
        /// To get from a specific priority queue (or until that priority has been reached), use 
        /// the overload <see cref="Dequeue(int)"/>.
        /// </para>
        /// </summary>
        /// <returns>
        /// Dequeues an item from the highest priority queue.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">
        /// The <see cref="T:System.Collections.Generic.Queue`1"/> is empty.
        /// </exception>
        public TItem Dequeue()
        {
            // Emptiness must be checked first because MoveNext on an empty dictionary leaves
            // Current undefined.
            if (this._innerDictionaryOfQueuesByPriority.Count == 0)
            {
                throw new InvalidOperationException();
            }

            SortedDictionary<int, Queue<TItem>>.Enumerator enumerator = this._innerDictionaryOfQueuesByPriority.GetEnumerator();

            // Moves to the smallest key, which is the bucket this method treats as highest
            // priority.
            enumerator.MoveNext();

            KeyValuePair<int, Queue<TItem>> iter = enumerator.Current;

            Queue<TItem> queue = iter.Value;

            TItem item = queue.Dequeue();

            // Removing the empty bucket keeps IsEmpty correct and keeps Peek from meeting an empty
            // queue.
            if (queue.Count == 0)
            {
                this._innerDictionaryOfQueuesByPriority.Remove(iter.Key);
            }

            return item;
        }

        /// <summary>
        /// Dequeues the specified queue.
        /// <para>
        /// By default the internal algorithm starts queueing from the highest priority,
        /// but may end at the priority specified (if need be and available).
        /// </para>
        /// </summary>
        /// <param name="priority"></param>
        /// <returns></returns>
        public TItem Dequeue(int priority)
        {
            // Never returned, since every path returns from the loop or throws.
            TItem item = default(TItem);

            if (this._innerDictionaryOfQueuesByPriority.Count == 0)
            {
                throw new InvalidOperationException();
            }

            // Keys ascend, so this takes from the first bucket whose key is at least priority; for
            // keys 1, 5, 9 and priority 4 it dequeues from 5.
            foreach (KeyValuePair<int, Queue<TItem>> iter in this._innerDictionaryOfQueuesByPriority)
            {
                if (iter.Key >= priority)
                {
                    Queue<TItem> queue = iter.Value;
                    item = queue.Dequeue();
                    if (queue.Count == 0)
                    {
                        // The dictionary is changed inside the foreach, which is allowed only
                        // because the next line returns before the iterator advances.
                        this._innerDictionaryOfQueuesByPriority.Remove(iter.Key);
                    }
                    return item;
                }
            }
            // Reached when every key is below priority; with keys 1 and 5 and priority 6 nothing
            // qualifies.
            throw new Exception();
        }

        /// <summary>
        /// Adds an object to the end of the <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </summary>
        /// <param name="value">The object to add to the 
        ///     <see cref="T:System.Collections.Generic.Queue`1"/>. The value can be 
        ///     null for reference types.</param>
        /// <param name="priority"></param>
        public void Enqueue(TItem value, int priority)
        {
            Queue<TItem> queue;
            // A bucket is created on first use of a priority, so equal priorities keep FIFO order
            // within one bucket.
            if (!this._innerDictionaryOfQueuesByPriority.TryGetValue(priority, out queue))
            {
                queue = new Queue<TItem>();
                this._innerDictionaryOfQueuesByPriority.Add(priority, queue);
            }

            queue.Enqueue(value);
        }

        /// <summary>
        /// Queries for the next item without dequeueing it.
        /// <para>
        /// Note that this may be bad if some producer is putting something higher priority in between
        /// calls.
        /// </para>
        /// </summary>
        /// <returns></returns>
        public TItem Peek()
        {
            // Must match Dequeue() ordering, so both read the first bucket in sorted key order.
            if (this._innerDictionaryOfQueuesByPriority.Count == 0)
            {
                throw new InvalidOperationException();
            }

            SortedDictionary<int, Queue<TItem>>.Enumerator enumerator = this._innerDictionaryOfQueuesByPriority.GetEnumerator();

            enumerator.MoveNext();

            // Buckets are never left empty, so this Peek does not throw on an empty queue.
            return enumerator.Current.Value.Peek();
        }





        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator()
        {
            // Enumerates a snapshot in ascending priority order, FIFO within each priority.
            return ((IEnumerable<TItem>)this.ToArray()).GetEnumerator();
        }

        #endregion



        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Uses the snapshotting enumerator, so non-generic and generic enumeration yield the
            // same order.
            return new Enumerator<TItem>(this);
        }

        #endregion

        /// <summary>
        /// Copies the <see cref="T:System.Collections.Generic.Queue`1"/> elements to a new array.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.Queue`1"/> containing copies of the elements of the 
        /// <see cref="T:System.Collections.Generic.Queue`1"/>.
        /// </returns>
        public TItem[] ToArray()
        {
            // Items are gathered bucket by bucket, giving ascending key order and FIFO within a
            // key.
            List<TItem> items = new List<TItem>();

            foreach (KeyValuePair<int, Queue<TItem>> i in this._innerDictionaryOfQueuesByPriority)
            {
                IEnumerator enumerator = i.Value.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    items.Add((TItem)enumerator.Current);
                }
            }

            return items.ToArray();
        }

        #region Implementation of ICollection

        /// <summary>
        /// Any caller that reads IsSynchronized through ICollection gets NotImplementedException.
        /// </summary>
        bool ICollection.IsSynchronized { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Code locking on SyncRoot through ICollection throws NotImplementedException.
        /// </summary>
        object ICollection.SyncRoot { get { throw new NotImplementedException(); } }

        #endregion
    }
}
