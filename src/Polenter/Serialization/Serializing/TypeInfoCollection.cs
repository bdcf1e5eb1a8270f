using System;
using System.Collections.ObjectModel;

namespace Polenter.Serialization.Serializing
{
    /// <summary>
    /// Represents a collection of <see cref="TypeInfo"/> items.
    /// </summary>
    public sealed class TypeInfoCollection : KeyedCollection<Type,TypeInfo>
    {
        /// <summary>
        /// Gets the type information or null if not present in the collection.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The instance of TypeInfo or null if not present in the collection.</returns>
        public TypeInfo TryGetTypeInfo(Type type)
        {
            // A missing type returns null instead of reaching the indexer, which would throw
            // KeyNotFoundException.
            if (Contains(type)==false)
            {
                return null;
            }
            return this[type];
        }

        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        protected override Type  GetKeyForItem(TypeInfo item)
        {
            // Items are keyed by their Type, so adding a second TypeInfo for the same Type throws
            // ArgumentException.
            return item.Type;
        }

    }
}
