/*
 * xUnit tests check how PriorityQueue<int> and WrappedList<string> behave. They cover the order in
 * which items leave the queue, its error cases, the list's IList and ICollection members, and its
 * round trip through DataContractSerializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;
using XAct.Collections;

namespace XAct.Tests
{
    public class CollectionsTests
    {
        [Fact]
        public void PriorityQueue_DequeuesLowestKeyFirst_FifoWithinAKey()
        {
            var queue = new PriorityQueue<int>();
            // Two items share key 5, so the test can check that they leave in insertion order, 51
            // before 52.
            queue.Enqueue(51, 5);
            queue.Enqueue(10, 1);
            queue.Enqueue(52, 5);
            queue.Enqueue(90, 9);

            Assert.Equal(4, queue.Count);
            Assert.True(queue.Contains(52));
            Assert.False(queue.Contains(7));
            // Enumeration and ToArray follow dequeue order, not insertion order.
            Assert.Equal(new[] { 10, 51, 52, 90 }, queue.ToArray());
            Assert.Equal(new[] { 10, 51, 52, 90 }, queue.ToList());
            Assert.Equal(new object[] { 10, 51, 52, 90 }, ((IEnumerable)queue).Cast<object>().ToArray());

            var copy = new int[5];
            ((ICollection)queue).CopyTo(copy, 1);
            Assert.Equal(new[] { 0, 10, 51, 52, 90 }, copy);

            Assert.Equal(10, queue.Peek());
            Assert.Equal(10, queue.Dequeue());
            // After 10 is dequeued, the keys left are 5, 5 and 9. Dequeue(6) takes an item whose
            // key is at least 6, which is key 9, giving 90.
            Assert.Equal(90, queue.Dequeue(6));
            Assert.Equal(51, queue.Dequeue());
            Assert.Equal(52, queue.Dequeue());
            Assert.True(queue.IsEmpty);
        }

        [Fact]
        public void PriorityQueue_ErrorPaths()
        {
            var queue = new PriorityQueue<int>();
            Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
            Assert.Throws<InvalidOperationException>(() => queue.Peek());
            Assert.Throws<InvalidOperationException>(() => queue.Dequeue(1));

            // Assert.Throws matches the exact exception type, so the call below must throw a plain
            // Exception, not InvalidOperationException.
            queue.Enqueue(10, 1);
            // No key at or above the priority asked for.
            Assert.Throws<Exception>(() => queue.Dequeue(2));
            // The failed call must leave the single item in the queue.
            Assert.Single(queue);

            queue.Clear();
            Assert.True(queue.IsEmpty);
            Assert.Empty(queue);
        }

        [Fact]
        public void WrappedList_WorksAsAnIList()
        {
            var list = new WrappedList<string>();
            IList iList = list;

            // Through IList, Add returns the index of the new item.
            Assert.Equal(0, iList.Add("a"));
            Assert.Equal(1, iList.Add("c"));
            iList.Insert(1, "b");
            list.Add("d");

            Assert.Equal(4, list.Count);
            Assert.Equal("b", list[1]);
            Assert.Equal(2, iList.IndexOf("c"));
            Assert.True(iList.Contains("d"));
            Assert.True(list.Remove("d"));
            Assert.False(list.Remove("d"));
            // Removing index 0 drops "a", leaving "b" and "c".
            iList.RemoveAt(0);

            var copy = new string[2];
            list.CopyTo(copy, 0);
            Assert.Equal(new[] { "b", "c" }, copy);
            // Copying through ICollection at offset 1 leaves untyped[0] null.
            var untyped = new object[3];
            ((ICollection)list).CopyTo(untyped, 1);
            Assert.Equal(new object[] { null, "b", "c" }, untyped);
            Assert.Equal(new[] { "b", "c" }, ((IHasInnerItemReadOnly)list).GetInnerItem<IList<string>>());
            // The untyped Add rejects a value that is not a string.
            Assert.Throws<InvalidCastException>(() => iList.Add(1));
        }

        [Fact]
        public void WrappedList_RoundTripsThroughDataContractSerializer()
        {
            var list = new WrappedList<string> { "x", "y" };
            var serializer = new DataContractSerializer(typeof(WrappedList<string>));

            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, list);
                // The stream is rewound because ReadObject would otherwise start reading at the
                // end of the written data.
                stream.Position = 0;
                var result = (WrappedList<string>)serializer.ReadObject(stream);

                Assert.Equal(new[] { "x", "y" }, result.Cast<string>());
            }
        }
    }
}
