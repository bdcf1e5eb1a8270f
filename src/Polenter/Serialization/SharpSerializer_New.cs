using Polenter.Serialization.Core;
using Polenter.Serialization.Serializing;
using System.Text;
using System.Globalization;


namespace Polenter.Serialization
{
    /// <summary>
    /// Represents the settings for binary format of <see cref="SharpSerializer"/>.
    /// </summary>
    public sealed class SharpSerializerBinarySettings : SharpSerializerSettings<AdvancedSharpSerializerBinarySettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SharpSerializerBinarySettings"/> class.
        /// </summary>
        public SharpSerializerBinarySettings()
        {
            // UTF-8 is the default string encoding, and Mode keeps its enum default.
            Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharpSerializerBinarySettings"/> class.
        /// </summary>
        /// <param name="mode">Mode of BinarySerializer Format</param>
        public SharpSerializerBinarySettings(BinarySerializationMode mode)
        {
            // This uses the same UTF-8 default as the parameterless constructor, and only the mode
            // is chosen by the caller.
            Encoding = Encoding.UTF8;
            Mode = mode;
        }
        
        /// <summary>
        /// Gets or sets the encoding that will be used while serializing and deserializing of string type.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// Gets or sets the mode of BinarySerializer Format.
        /// </summary>
        /// <value>The mode.</value>
        public BinarySerializationMode Mode { get; set; }
    }

    /// <summary>
    /// Represents the settings for XML format of <see cref="SharpSerializer"/>.
    /// </summary>
    public sealed class SharpSerializerXmlSettings : SharpSerializerSettings<AdvancedSharpSerializerXmlSettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SharpSerializerXmlSettings"/> class.
        /// </summary>
        public SharpSerializerXmlSettings()
        {
            // The invariant culture writes numbers and dates the same way on every machine, so
            // output does not depend on regional settings. Without it, a decimal comma from one
            // locale could fail to parse in another.
            Culture = CultureInfo.InvariantCulture;
            Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// Gets or sets the information about the culture that will be used while converting values into strings during serialization.
        /// </summary>
        /// <value>The culture.</value>
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the encoding that will be used while serializing and deserializing.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding { get; set; }
    }

}
