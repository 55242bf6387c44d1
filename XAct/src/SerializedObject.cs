using System;
using System.Runtime.Serialization;

namespace XAct
{
    /// <summary>
    /// The contract namespace and member names are part of the wire format; changing them breaks
    /// existing serialized payloads.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example/contracts/v0.1/core")]
    public class SerializedObject : IHasId<string>, IHasIdReadOnly<string>, IHasSerializedTypeValueAndMethod
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember(Name = "Id", EmitDefaultValue = false, IsRequired = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value serialization method.
        /// </summary>
        /// <value>
        /// The type of the value serialization.
        /// </value>
        [DataMember(Name = "SerializationMethod", EmitDefaultValue = true, IsRequired = true)]
        public SerializationMethod SerializationMethod { get; set; }


        /// <summary>
        /// Gets or sets the fully qualifed type of the serialized value.
        /// <para>
        /// Value is a string, not a Type (no Msgpack support, can't reconstruct a Type anyway).
        /// </para>
        /// <para>
        /// to use Value, the Type must have the [DataContract attribute...]
        /// </para>
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        [DataMember(Name = "Type", EmitDefaultValue = false, IsRequired = true)]
        public string SerializedValueType { get; set; }


        /// <summary>
        /// Gets or sets the serialized value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember(Name = "Value", EmitDefaultValue = true, IsRequired = true)]
        public string SerializedValue { get; set; }


        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="SerializedObject"/> class.
        /// <para>
        /// Required by the Serializers.
        /// </para>
        /// </summary>
        public SerializedObject()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializedObject"/> class.
        /// </summary>
        /// <param name="serializationMethod">The serialization method.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="value">The value.</param>
        public SerializedObject(SerializationMethod serializationMethod, Type valueType, object value)
        {
            // None is rejected because the envelope must record a concrete method for the value to
            // be read back.
            if (serializationMethod == SerializationMethod.None) {
                throw new ArgumentException("serializationMethod");
            }
            // The method is passed by ref and may be changed by Serialize, so it is stored only
            // after this call to record what was actually used.
            this.SerializedValue = valueType.Serialize(value,ref serializationMethod);
            // FullName is stored instead of the Type because the string alone must survive
            // serialization; a null valueType fails at the line above first.
            this.SerializedValueType = valueType.FullName;
            this.SerializationMethod = serializationMethod;
        }
    }
}
