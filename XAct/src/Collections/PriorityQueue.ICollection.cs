using System;
using System.Collections;

namespace XAct.Collections
{
    public partial class PriorityQueue<TItem>
    {
        /// <summary>
        /// Copies the items, in the order of <see cref="PriorityQueue{TItem}.ToArray"/>,
        /// to the array, starting at the index.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index in the array at which copying begins.</param>
        void ICollection.CopyTo(Array array, int index)
        {
            this.ToArray().CopyTo(array, index);
        }
    }
}
