// Stand-in for Polenter.Serialization.SharpSerializerSettings<T> and the Advanced settings classes (SharpSerializer):
// the bases that src/Polenter/Serialization/SharpSerializer_New.cs derives from.
namespace Polenter.Serialization
{
	public abstract class SharpSerializerSettings<T> where T : new()
	{
		protected SharpSerializerSettings()
		{
			AdvancedSettings = new T();
		}

		public T AdvancedSettings { get; set; }
	}

	public sealed class AdvancedSharpSerializerBinarySettings
	{
	}

	public sealed class AdvancedSharpSerializerXmlSettings
	{
	}
}
