/*
 * Holds one value of a doubly linked list; its neighbour links can be set only inside this
 * assembly.
 */
namespace RenteTo.SDK.NetFx.Collections.Generic
{
    public sealed class Node<T>
    {
        public T Value { get; private set; }
        public Node<T> Next { get; internal set; }
        public Node<T> Previous { get; internal set; }

        internal Node(T item)
        {
            Value = item;
        }
    }
}
