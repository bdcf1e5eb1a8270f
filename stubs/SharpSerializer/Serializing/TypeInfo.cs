// Stand-in for Polenter.Serialization.Serializing.TypeInfo (SharpSerializer): what the serializer knows of one type,
// kept in the TypeInfoCollection of src/Polenter/Serialization/Serializing/TypeInfoCollection.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Polenter.Serialization.Serializing
{
	public sealed class TypeInfo
	{
		public TypeInfo(Type type)
		{
			Type = type;
			Properties = new List<PropertyInfo>();
			// Only public instance properties with a public getter and setter and no index are written, in declaration order.
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null && property.GetSetMethod() != null)
				{
					Properties.Add(property);
				}
			}
		}

		public Type Type { get; set; }

		public List<PropertyInfo> Properties { get; set; }
	}
}
