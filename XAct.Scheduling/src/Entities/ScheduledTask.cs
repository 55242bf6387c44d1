using System;
using System.Collections.Generic;

namespace XAct.Scheduling.Entities {

    /// <summary>
    /// A task to run on a cron schedule: the method <see cref="MethodName"/> of the type
    /// <see cref="TypeFullName"/> (or its <see cref="IHasExecutableAction.Execute"/>),
    /// with the enabled method arguments of <see cref="Metadata"/>, in their Order.
    /// </summary>
    public class ScheduledTask : IHasAssemblyAndTypeNames
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduledTask"/> class, with a new Id.
        /// </summary>
        public ScheduledTask() {
            this.Id = Guid.NewGuid();
            this.Metadata = new List<ScheduledTaskMetadata>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name (the name of the Quartz job).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the group (the group of the Quartz job).
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets the cron schedule (e.g. "0/1 * * * * ?", every second).
        /// </summary>
        public string ChronSchedule { get; set; }

        /// <summary>
        /// Gets or sets the name of the method to invoke.
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Gets or sets the name of the assembly of the target type.
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the full name of the target type.
        /// </summary>
        public string TypeFullName { get; set; }

        /// <summary>
        /// Gets the metadata, among them the method's arguments.
        /// </summary>
        public List<ScheduledTaskMetadata> Metadata { get; private set; }
    }
}
