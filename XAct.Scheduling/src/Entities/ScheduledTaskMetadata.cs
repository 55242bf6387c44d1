namespace XAct.Scheduling.Entities {

    /// <summary>
    /// A serialized value attached to a <see cref="ScheduledTask"/>,
    /// such as an argument of its method (set it with SerializeValue).
    /// </summary>
    public class ScheduledTaskMetadata : IHasSerializedTypeValueAndMethod
    {
        /// <summary>
        /// Gets or sets a value indicating whether this entry is used.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this entry is an argument of the task's method.
        /// </summary>
        public bool IsAMethodArgument { get; set; }

        /// <summary>
        /// Gets or sets the order (the argument's position, ascending).
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the serialization method.
        /// </summary>
        public SerializationMethod SerializationMethod { get; set; }

        /// <summary>
        /// Gets or sets the full name of the type of the serialized value.
        /// </summary>
        public string SerializedValueType { get; set; }

        /// <summary>
        /// Gets or sets the serialized value.
        /// </summary>
        public string SerializedValue { get; set; }
    }
}
