/*
 * Wraps an ObservableCollection behind IList so callers get change notifications, and can reshape
 * its contents to mirror another sequence. CopyChanges first removes entries whose converted key
 * is missing from the target, optionally disposing them, then walks the target in order, inserting
 * converted new items or moving existing ones so positions line up. Every conversion goes through
 * TryConvert, which skips items whose exception type was registered beforehand with
 * HandleExceptionType and wraps any other exception. The IList members forward straight to the
 * backing collection, so edits through them raise CollectionChanged as well.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Torlafen.Common.Collections;

namespace Torlafen.Common.Collections {
    public class SynchronizedList<T> : INotifyCollectionChanged, IList<T> {
        public SynchronizedList() : this(false) {
        }

        public SynchronizedList(bool disposeRemovedEntries)
            : this(Enumerable.Empty<T>(), disposeRemovedEntries) {
        }


        public SynchronizedList(IEnumerable<T> copy) : this(copy, false) {
        }

        /// <summary>
        /// All other constructors chain here, so the sequence passed in (empty by default) becomes
        /// the initial contents.
        /// </summary>
        public SynchronizedList(IEnumerable<T> copy, bool disposeRemovedEntries) {
            this._backingList = new ObservableCollection<T>(copy);
            this.DisposeRemovedEntries = disposeRemovedEntries;
        }

        readonly ObservableCollection<T> _backingList = new ObservableCollection<T>();
        /// <summary>
        /// Gets a bool value indicating whether this list should call Dispose on any of its contained objects that are removed from the collection.
        /// </summary>
        public bool DisposeRemovedEntries { get; }

        /// <summary>
        /// Handlers attach to the backing collection itself, so the sender they receive is that
        /// collection, not this wrapper.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged {
            add {
                this._backingList.CollectionChanged += value;
            }

            remove {
                this._backingList.CollectionChanged -= value;
            }
        }

        /// <summary>
        /// Exception types that TryConvert turns into a skipped item; matched by exact type, so
        /// subclasses of a registered type are not covered.
        /// </summary>
        IList<Type> _handledExceptions = new List<Type>();
        /// <summary>
        /// Only converts; nothing is added to this list. Inputs whose conversion throws a
        /// registered exception are left out, so the result can be shorter than the input.
        /// </summary>
        public IEnumerable<T> ConvertList<TMatch>(IEnumerable<TMatch> toMatch, Func<TMatch, T> convertToAdd) {
            var created = new List<T>();
            foreach (var match in toMatch) {
                if(TryConvert(convertToAdd, match, out var tConverted)) {
                    created.Add(tConverted);
                }
            }
            return created;
        }

        /// <summary>
        /// Identity conversions on both sides, so items are matched by the element type's own
        /// equality.
        /// </summary>
        public bool CopyChanges(IEnumerable<T> toMatch) {
            return CopyChanges(toMatch, PassThrough, PassThrough);
        }

        /// <summary>
        /// Synchronize this list with the given collection.
        /// </summary>
        /// <param name="toMatch">List to synchronize with.</param>
        /// <returns>Whether or not there were any changes during the call.</returns>
        public bool CopyChanges<TMatch>(IEnumerable<TMatch> toMatch, Func<TMatch, T> convertToAdd, Func<T, TMatch> convertToCheck) {
            // Index the next target item should end up at; it advances only for items that are
            // placed or already in place.
            var pos = 0;
            var madeChanges = false;

            //Get list of current objects that do not exist in matching list.
            var toRemove = new List<T>();
            foreach (var t in _backingList) {
                var tMatched = convertToCheck(t);
                // Default equality on the converted key; an unmaterialized target sequence is
                // enumerated again for each item.
                if (!toMatch.Contains(tMatched)) {
                    toRemove.Add(t);
                }
            }
            //Remove variance.
            foreach (var item in toRemove) {
                // Removal runs after the scan because changing the collection while enumerating it
                // would throw.
                _backingList.Remove(item);
                madeChanges = true;
                // Disposal happens only here; Remove, RemoveAt and Clear on the proxy never
                // dispose anything.
                if (DisposeRemovedEntries) {
                    if(item is IDisposable disposable)
                        disposable.Dispose();
                }
            }

            //Add new items.
            foreach (var match in toMatch) {
                // The list is projected again on each pass so indices reflect earlier inserts and
                // moves. Example: list [A,B,C], target [C,B]: A is removed giving [B,C], C is
                // found at 1 ≠ pos 0 and moved to give [C,B], then B is at 1 = pos, so it is left
                // alone.
                var index = _backingList.Select(c=>convertToCheck(c)).ToList().IndexOf(match);
                if (index == -1) {
                    //Add item at index.
                    if (!TryConvert(convertToAdd, match, out var tConverted))
                        continue;
                    // A failed conversion has already hit continue and so does not advance pos,
                    // leaving that slot for the next target item.
                    _backingList.Insert(pos, tConverted);
                    madeChanges = true;
                } else if (index != pos) {
                    //Move item to local index.
                    var existing = _backingList.ElementAt(index);
                    // Moving is done as remove then insert, so subscribers see two notifications
                    // rather than a single Move.
                    _backingList.RemoveAt(index);
                    _backingList.Insert(pos, existing);
                    madeChanges = true;
                }
                pos++;
            }
            // True if anything was removed, inserted or moved; skipped conversions alone do not
            // count.
            return madeChanges;
        }

        /// <summary>
        /// Registering the same type again has no effect.
        /// </summary>
        public void HandleExceptionType<TException>() where TException:Exception {
            var t = typeof(TException);
            if (!_handledExceptions.Contains(t)) {
                _handledExceptions.Add(t);
            }
        }

        /// <summary>
        /// A registered exception type yields false and a default value; any other exception is
        /// rethrown as CollectionException with the original passed along.
        /// </summary>
        bool TryConvert<TMatch>(Func<TMatch, T> convertToAdd, TMatch t, out T tConverted) {
            try {
                tConverted = convertToAdd(t);
                return true;
            } catch (Exception e) {
                if (!_handledExceptions.Contains(e.GetType())) {
                    throw new CollectionException("Unhandled exception occurred while synchronizing list.",e);
                }
                tConverted = default(T);
                return false;
            }
        }

        /// <summary>
        /// Identity used for both conversions when the target already holds T.
        /// </summary>
        static T PassThrough(T param1) {
            return param1;
        }

        #region Proxy IList
        public int Count => _backingList.Count;

        /// <summary>
        /// Cast needed because the collection implements IsReadOnly only through the interface.
        /// </summary>
        public bool IsReadOnly => ((IList<T>)_backingList).IsReadOnly;

        public T this[int index] { get => _backingList[index]; set => _backingList[index] = value; }

        public void Add(T item) {
            _backingList.Add(item);
        }

        public void Clear() {
            _backingList.Clear();
        }

        public bool Contains(T item) {
            return _backingList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex) {
            _backingList.CopyTo(array, arrayIndex);
        }

        public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
            return _backingList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return ((System.Collections.IEnumerable)_backingList).GetEnumerator();
        }

        public int IndexOf(T item) {
            return _backingList.IndexOf(item);
        }

        public void Insert(int index, T item) {
            _backingList.Insert(index, item);
        }

        public bool Remove(T item) {
            return _backingList.Remove(item);
        }

        public void RemoveAt(int index) {
            _backingList.RemoveAt(index);
        }
        #endregion
    }

}
