// Stand-in for Polenter.Serialization.Core.Property (SharpSerializer): the name and type that
// src/Polenter/Serialization/Serializing/PropertyTypeInfo.cs reads from it.
using System;

namespace Polenter.Serialization.Core
{
	public abstract class Property
	{
		protected Property(string name, Type type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; set; }

		public Type Type { get; set; }
	}
}
