using System.Collections.Generic;

namespace RenteTo.SDK.NetFx.Collections.Generic
{
    /// <summary>
    /// Links the values in their order; the last node's Next is Head, so walking Next wraps around.
    /// </summary>
    public sealed class CircularLinkedList<T>
    {
        public Node<T> Head { get; private set; }

        public CircularLinkedList(IEnumerable<T> values)
        {
            Node<T> last = null;
            foreach (var value in values)
            {
                var node = new Node<T>(value);
                if (Head == null) Head = node;
                else
                {
                    last.Next = node;
                    node.Previous = last;
                }
                last = node;
            }

            if (last == null) return;
            last.Next = Head;
            Head.Previous = last;
        }
    }
}
