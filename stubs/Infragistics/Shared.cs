// Stand-in for Infragistics.Shared (not served): the enumerator base, string resources and keyed-object interface the 003 fragment uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    /// <summary>
    /// Enumerates a snapshot of a collection, so the collection may change while it is enumerated.
    /// </summary>
    public abstract class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
    {
        private object[] items;
        private int index = -1;

        protected DisposableObjectEnumeratorBase(ICollection collection)
        {
            this.items = new object[collection.Count];
            collection.CopyTo(this.items, 0);
        }

        object IEnumerator.Current
        {
            get
            {
                if (this.items == null || this.index < 0 || this.index >= this.items.Length)
                    throw new InvalidOperationException();
                return this.items[this.index];
            }
        }

        public bool MoveNext()
        {
            if (this.items == null)
                throw new ObjectDisposedException(this.GetType().Name);
            if (this.index < this.items.Length)
                this.index++;
            return this.index < this.items.Length;
        }

        public void Reset()
        {
            this.index = -1;
        }

        public void Dispose()
        {
            this.items = null;
        }
    }

    /// <summary>
    /// A keyed object that also gives its key lowercased and interned, so keys can be compared by reference.
    /// </summary>
    public interface IKeyedSubObjectEx
    {
        string KeyLowercaseInterned { get; }
    }

    /// <summary>
    /// The library's exception texts, by resource name.
    /// </summary>
    internal static class SR
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
        {
            { "LE_V2_Exception_85", "The toolbar must belong to an UltraToolbarsManager before tools can be added to it by key." },
            { "LE_V2_Exception_86", "The popup menu must belong to an UltraToolbarsManager before tools can be added to it by key." },
            { "LE_V2_Exception_87", "The tools collection must belong to an UltraToolbarsManager before tools can be added to it by key." },
            { "LER_Exception_10", "There is no tool with the key '{0}' in the manager's tools." },
        };

        public static string GetString(string name)
        {
            string text;
            return strings.TryGetValue(name, out text) ? text : name;
        }

        public static string GetString(string name, params object[] args)
        {
            return string.Format(GetString(name), args);
        }
    }
}
