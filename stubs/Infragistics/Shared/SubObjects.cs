// Stand-in for Infragistics (Infragistics.Shared): the base types of the explorer bar's groups
// and their collection, as the plug-in reaches them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    /// <summary>
    /// An object of a collection, found by its key.
    /// </summary>
    public abstract partial class KeyedSubObjectBase
    {
        public string Key { get; set; }
    }

    public abstract partial class DisposableObjectCollectionBase : IEnumerable
    {
        protected readonly List<object> List = new List<object>();

        public int Count
        {
            get { return List.Count; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    /// <summary>
    /// Walks a snapshot of a collection, so the collection may change while it is walked.
    /// </summary>
    public abstract partial class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
    {
        private readonly object[] items;
        private int position = -1;

        protected DisposableObjectEnumeratorBase(IEnumerable<object> source)
        {
            items = new List<object>(source).ToArray();
        }

        public bool MoveNext()
        {
            position++;
            return position < items.Length;
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get { return items[position]; }
        }

        protected object CurrentItem
        {
            get { return items[position]; }
        }

        public void Dispose()
        {
        }
    }
}
