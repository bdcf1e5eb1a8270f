using Polenter.Serialization.Core;
using System;

namespace Polenter.Serialization.Serializing
{
    /// <summary>
    /// Represents basic information about a property.
    /// </summary>
    public sealed class PropertyTypeInfo<TProperty> where TProperty : Property
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyTypeInfo&lt;TProperty&gt;" /> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="valueType">Type of the value.</param>
        public PropertyTypeInfo(TProperty property,Type valueType)
        {
            // The passed type becomes the expected type, and the value type is read from the
            // property itself.
            Property = property;
            ExpectedPropertyType = valueType;
            // The property must not be null, because both ValueType and Name are read from it.
            ValueType = property.Type;
            Name = property.Name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyTypeInfo&lt;TProperty&gt;"/> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="expectedPropertyType">Expected type of the property.</param>
        /// <param name="valueType">Type of the value.</param>
        public PropertyTypeInfo(TProperty property, Type expectedPropertyType, Type valueType)
        {
            // Unlike the other constructor, both types are given explicitly, and only Name comes
            // from the property.
            Property = property;
            ExpectedPropertyType = expectedPropertyType;
            ValueType = valueType;
            Name = property.Name;
        }

        /// <summary>
        /// Gets or sets the type of the expected property.
        /// </summary>
        /// <value>The type of the expected property.</value>
        public Type ExpectedPropertyType { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        public Type ValueType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        public TProperty Property { get; set; }
    }
}
