using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using XAct.Diagnostics;

namespace XAct.Collections
{
    /// <summary>
    /// A DataContracted (Serializable) class wrapped around the C# List, which causes it to 
    /// err on Deserialization.
    /// </summary>
    /// <remarks>http://www.pcreview.co.uk/forums/poco-list-s-can-t-serializable-t1333124.html</remarks>
    /// <typeparam name="TItem"></typeparam>
    [Serializable]
    [CollectionDataContract()]
    public class WrappedList<TItem> : IList, IHasInnerItemReadOnly, global::IHasIsReadOnly
    {
        /// <summary>
        /// The inner list always holds List&lt;TItem&gt;, so writes of the wrong item type fail at
        /// the casts below first.
        /// </summary>
        readonly IList _innerList;

        /// <summary>
        /// Serializer paths that skip this constructor leave the field null, which Count and
        /// GetEnumerator guard against.
        /// </summary>
        public WrappedList()
        {
            // The field is readonly and unset here, so this check is always true in this
            // constructor.
            if (this._innerList== null)
            {
                this._innerList = new List<TItem>();
            }
        }



        #region Implementation of IEnumerable

        /// <summary>
        /// Forwards to the protected enumerator, which can return null when the inner list is null.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion


        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the element to get or set.
        /// </param>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the 
        /// <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> 
        /// is read-only.
        /// </exception>
        public TItem this[int index]
        {
            get
            {
                // The cast unboxes or casts the stored object; List<TItem> only holds TItem, so it
                // succeeds.
                return (TItem)this._innerList[index];
            }
            set
            {
                // List<TItem> via IList throws ArgumentException when value is not assignable to
                // TItem.
                this._innerList[index] = value;
            }
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from the inner list.
            this._innerList.RemoveAt(index);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this._innerList.Clear();
        }

        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        public int Count
        {
            // Count alone tolerates a null inner list; the other members would throw
            // NullReferenceException.
            get { return this._innerList != null ? this._innerList.Count : 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        /// <exception cref="System.NotImplementedException"></exception>
        public bool IsReadOnly
        {
            // List<TItem> reports false, so this wrapper is writable.
            get { return this._innerList.IsReadOnly; }
            // Read-only state is fixed by the inner list, so setting it throws.
            set { throw new NotImplementedException(); }
        }

        #region Implementation of IList

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to add to the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The position into which the new element was inserted, or -1 to indicate that the item was not inserted into the collection,
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.IList"/> is read-only.
        /// -or-
        /// The <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </exception>
        public int Add(object value)
        {
            return this._innerList.Add((TItem)value);
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.IList"/> contains a specific value.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Object"/> is found in the <see cref="T:System.Collections.IList"/>; otherwise, false.
        /// </returns>
        public bool Contains(object value)
        {
            // Casting first means a value of the wrong type throws InvalidCastException rather
            // than returning false; null throws when TItem is a value type.
            return this._innerList.Contains((TItem)value);
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The index of <paramref name="value"/> if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(object value)
        {
            // Same cast rule as Contains: a wrong type throws rather than returning -1.
            return this._innerList.IndexOf((TItem)value);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.IList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="value"/> should be inserted.</param>
        /// <param name="value">The object to insert into the <see cref="T:System.Collections.IList"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.IList"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.IList"/> is read-only.
        /// -or-
        /// The <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </exception>
        /// <exception cref="T:System.NullReferenceException">
        /// <paramref name="value"/> is null reference in the <see cref="T:System.Collections.IList"/>.
        /// </exception>
        public void Insert(int index, object value)
        {
            // Inserting at Count appends; beyond Count throws ArgumentOutOfRangeException.
            this._innerList.Insert(index, (TItem)value);
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </summary>
        /// <returns>
        /// <value>
        /// <c>true</c>if the <see cref="T:System.Collections.IList"/> has a fixed size; otherwise, <c>false</c>.
        /// </value>
        /// </returns>
        public bool IsFixedSize
        {
            // Always false because the inner list can grow and shrink.
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">
        /// The object to remove from the <see cref="T:System.Collections.IList"/>.
        /// </param>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.IList"/> is read-only.
        /// -or-
        /// The <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </exception>
        public void Remove(object value)
        {
            this._innerList.Remove((TItem)value);
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <value></value>
        /// <param name="index">
        /// The zero-based index of the element to get or set.
        /// </param>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// 	<paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.IList"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The property is set and the <see cref="T:System.Collections.IList"/> is read-only.
        /// </exception>
        object IList.this[int index]
        {
            get
            {
                // Returns the stored item as object; value types come back boxed.
                return this._innerList[index];
            }
            set
            {
                // The cast rejects values of another type with InvalidCastException before they
                // reach the list.
                this._innerList[index] = (TItem)value;
            }
        }

        /// <summary>
        /// Copies the items into the array, starting at the index, as the typed overload below does.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            this._innerList.CopyTo(array, index);
        }

        /// <summary>
        /// Always false: nothing here serializes access, so concurrent writers need their own lock.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the wrapper itself, so external locks on it do not cover direct use of the inner
        /// list.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a read only reference to the inner object.
        /// <para>
        /// Include an Interface, as the inner object
        /// </para>
        /// </summary>
        /// <returns></returns>
        T IHasInnerItemReadOnly.GetInnerItem<T>()
        {
            // The conversion result depends on ConvertTo and the requested T; the inner list is
            // passed without copying.
            return this._innerList.ConvertTo<T>();
        }


        #endregion

        #region Implementation of IList<TItem>

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire <see cref="T:System.Collections.Generic.List`1"/>.
        /// </summary>
        /// <returns>
        /// The zero-based index of the first occurrence of <paramref name="item"/> within the entire <see cref="T:System.Collections.Generic.List`1"/>, if found; otherwise, –1.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.List`1"/>. The value can be null for reference types.</param>
        public int IndexOf(TItem item)
        {
            // Value-type items are boxed for the non-generic IList lookup, which uses Equals.
            return this._innerList.IndexOf(item);
        }

        /// <summary>
        /// Inserts an element into the <see cref="T:System.Collections.Generic.List`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> is less than 0.
        /// -or-
        /// <paramref name="index"/> is greater than <see cref="P:System.Collections.Generic.List`1.Count"/>.
        /// </exception>
        public void Insert(int index, TItem item)
        {
            // Goes through the non-generic IList, so value types are boxed on insert.
            this._innerList.Insert(index, item);
        }





        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </exception>
        public void Add(TItem item)
        {
            // The IList.Add return index is dropped; the item always appends at the end.
            this._innerList.Add(item);
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public bool Contains(TItem item)
        {
            // Uses Equals on each element; null is accepted for reference types.
            return this._innerList.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"/> to an <see cref="T:System.Array"/>, starting at a particular <see cref="T:System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"/>. The <see cref="T:System.Array"/> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> is less than 0.
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        /// <paramref name="array"/> is multidimensional.
        /// -or-
        /// <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.
        /// -or-
        /// The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.
        /// -or-
        /// Type <paramref name="TItem"/> cannot be cast automatically to the type of the destination <paramref name="array"/>.
        /// </exception>
        public void CopyTo(TItem[] array, int arrayIndex)
        {
            // Goes through ICollection.CopyTo, so an array too short from arrayIndex throws
            // ArgumentException.
            this._innerList.CopyTo(array, arrayIndex);
        }



        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </exception>
        public bool Remove(TItem item)
        {
            // The lookup is done first only to report whether a removal happened; Remove itself
            // returns nothing.
            var index = this._innerList.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            else
            {
                // Removes only the first equal element, so with duplicates the others stay.
                this._innerList.Remove(item);
                return true;
            }
        }


        #endregion



        /// <returns></returns>
        protected IEnumerator GetEnumerator()
        {
            // Null is returned when the inner list is missing, so foreach on this wrapper would
            // then throw NullReferenceException.
            if (this._innerList != null)
            {
                return this._innerList.GetEnumerator();
            }
            return null;
        }
    }
}
