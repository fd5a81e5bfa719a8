/*
 * Keeps a list of candidate items and one selected element, and keeps the selected element
 * pointing into the list. SetSelection replaces the list and raises SelectionChanged. It then
 * keeps the current element if the new list still contains it, picks one with GetDefaultSelection
 * if not, or clears to default(T) when the list is empty. SelectElement moves per-element hooks
 * from the old element to the new one and raises SelectedElementChanged. When LogTitle is set,
 * both changes are traced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Torlafen.Common.Logging;
using JetBrains.Annotations;
using System.Diagnostics;

namespace Torlafen.Common.Collections
{
    public class SelectionManager<T>
    {
        [CanBeNull]
        public Func<T, String> AlternateToString { get; set; } = null;
        /// <summary>
        /// SetSelection only calls this with a non-empty list, so First does not throw there.
        /// </summary>
        public Func<IEnumerable<T>, T> GetDefaultSelection { get; set; } = DefaultToFirst;

        [CanBeNull]
        public String LogTitle { get; set; } = null;
        public IEnumerable<T> Selection { get; private set; } = Enumerable.Empty<T>();

        [CanBeNull]
        public T SelectedElement { get; private set; } = default(T);

        private ITrace Trace => TracerST.Instance;

        [ContractAnnotation("null->halt")]
        public static T DefaultToFirst(IEnumerable<T> selection) => selection.First();

        public void SelectElement(T element)
        {
            // Reselecting an equal element does nothing, so it raises no event and does not detach
            // and reattach hooks.
            if (Equals(SelectedElement, element)) return;

            if (LogTitle != null)
            {
                Trace.Info($"{LogTitle} selected element changing. [New: {element}] [Old: {SelectedElement}]");
            }

            // Hooks come off the old element before the field changes, and go on the new one
            // after, so a non-null element never holds hooks twice. A null element skips both
            // steps.
            if (SelectedElement != null)
            {
                RemoveEventHandlers(SelectedElement);
            }

            SelectedElement = element;

            if (SelectedElement != null)
            {
                AddEventHandlers(SelectedElement);
            }

            // Raised after the field is updated, so handlers read the new SelectedElement.
            SelectedElementChanged?.Invoke(this, SelectedElement);
        }

        public void SetSelection(IEnumerable<T> newSelection)
        {
            // A null argument clears the selection, the same as passing an empty sequence.
            if (newSelection == null) newSelection = Enumerable.Empty<T>();

            // The comparison is in order, so a reordered list still counts as a change.
            if (Selection.SequenceEqual(newSelection)) return;

            if (LogTitle != null)
            {
                String newString = AlternateToString != null
                     ? newSelection.Select(v => AlternateToString(v)).DataString()
                     : newSelection.DataString();

                String oldString = AlternateToString != null
                     ? Selection.Select(v => AlternateToString(v)).DataString()
                     : Selection.DataString();

                Trace.Info(LogTitle + " selection changing. [New: " + newString + "] [Old: " + oldString + "]");
            }

            // ToList takes a snapshot, so later changes to the caller's sequence or lazy query do
            // not change Selection.
            Selection = newSelection.ToList();

            // Raised before SelectedElement is adjusted, so handlers may still see an element that
            // is no longer in the list.
            SelectionChanged?.Invoke(this, Selection);

            // Example: the selection is [a,b] with b selected. SetSelection([c,d]) drops b, so c
            // is chosen through the default picker. SetSelection([b]) keeps b and raises no
            // element event.
            if (Selection.Any(t => Equals(t, SelectedElement)))
            {
            }
            else if (Selection.Any())
            {
                SelectElement(GetDefaultSelection(Selection));
            }
            else
            {
                SelectElement(default(T));
            }
        }

        public override string ToString()
        {
            return $"{LogTitle}; Selected: {SelectedElement}, Count: {Selection.Count()}";
        }

        public event EventHandler<T> SelectedElementChanged;

        public event EventHandler<IEnumerable<T>> SelectionChanged;

        protected virtual void AddEventHandlers(T element)
        {
        }

        protected virtual void RemoveEventHandlers(T element)
        {
        }
    }
}
