/*
 * Keeps an ordered, growable list of attributed objects and finds them by asking each one whether
 * it matches a given attribute value.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Optional;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Print.Registration.DeviceFactory
{
    public class AttributionRegistry<T>
    {
        public AttributionRegistry(params IAttributedObject<T>[] objects)
        {
            // Copies the params array, so later changes to the caller's array do not reach the
            // registry.
            this.SourceList = objects.ToList();
        }

        /// <summary>
        /// Exposes the same list, so objects added later are visible to anyone holding this
        /// reference.
        /// </summary>
        public IReadOnlyList<IAttributedObject<T>> Objects => this.SourceList;

        private List<IAttributedObject<T>> SourceList { get; }

        public void AddObject(IAttributedObject<T> newObject)
        {
            this.SourceList.Add(newObject);
        }

        public void AddObjects(params IAttributedObject<T>[] newObject)
        {
            this.SourceList.AddRange(newObject);
        }

        public bool AnyWithAttribute<T2>(T2 attributeValue)
        {
            return this.Objects
                        .Where(o => o.MatchesAttribute<T2>(attributeValue))
                        .Any();
        }

        public Option<T> SingleWithAttribute<T2>(T2 attributeValue)
        {
            var matchedObjects = this.Objects.Where(o => o.MatchesAttribute<T2>(attributeValue)).ToList();
            // Zero matches give None and one gives its value; two or more throw, naming every
            // matched value, because the attribute is treated as unique.
            return matchedObjects.Count switch
            {
                0 => Option.None<T>(),
                1 => matchedObjects.Single().Value.Some(),
                _ => throw new InvalidOperationException("Multiple registered objects shared a unique attribute. " +
                                                        $"Objects are: [{string.Join(",", matchedObjects.Select(v => v.Value))}]")
            };
        }
    }
}
