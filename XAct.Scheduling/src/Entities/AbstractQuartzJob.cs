using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Quartz;
using XAct.Environment;
using XAct.Services;

namespace XAct.Scheduling.Entities {



    /// <summary>
    /// Quartz writes this job's JobDataMap back to the store after each run, which is what lets the
    /// counter, last-run time and error written below survive from one firing to the next.
    /// </summary>
    [PersistJobDataAfterExecution]
    public class AbstractQuartzJob : IJob
    {
        public const string C_DATAMAP_INVOCATIONCOUNTER_KEY = "InvocationCounter";
        public const string C_DATAMAP_INVOCATIONLASTDATETIMEUTCINVOKED_KEY = "InvocationLastDateTime";
        /// <summary>
        /// The Key referencing the <see cref="AbstractQuarzJobInvocationInforation"/>
        /// </summary>
        public const string C_DATAMAP_INVOCATION_INFO_KEY = "InvocationInfo";
        /// <summary>
        /// Holds the exception from the last failed run, or null after a run that has started; the
        /// value is replaced on every run.
        /// </summary>
        public const string C_DATAMAP_LASTEXCEPTION_KEY = "Exception";




        /// <summary>
        /// These fields are reloaded from the data map on every run, so nothing from an earlier run
        /// carries over through them.
        /// </summary>
        private object _targetInstance;
        private System.Reflection.MethodInfo _targetMethodInfo;
        private object[] _targetMethodArguments;


        /// <summary>
        /// Called by the <see cref="IScheduler" /> when a
        /// <see cref="ITrigger" /> fires that is associated with
        /// the <see cref="IJob" />.
        /// </summary>
        /// <remarks>
        /// The implementation may wish to set a  result object on the
        /// JobExecutionContext before this method exits.  The result itself
        /// is meaningless to Quartz, but may be informative to
        /// <see cref="IJobListener" />s or
        /// <see cref="ITriggerListener" />s that are watching the job's
        /// execution.
        /// </remarks>
        /// <param name="context">The execution context.</param>
        public Task Execute (IJobExecutionContext context) {

            // Values are read from the merged map but written to the JobDetail's own map, because
            // only the job's map is saved between runs.
            JobDataMap mergedJobDataMap = context.MergedJobDataMap;
            
            
            // A missing key reads as 0, so the first run stores 1.
            int invocationCount = !mergedJobDataMap.ContainsKey(C_DATAMAP_INVOCATIONCOUNTER_KEY) ? 0 :
                mergedJobDataMap.GetIntValue(C_DATAMAP_INVOCATIONCOUNTER_KEY);
            context.JobDetail.JobDataMap.Put(C_DATAMAP_INVOCATIONCOUNTER_KEY, invocationCount+1);

            context.JobDetail.JobDataMap.Put(C_DATAMAP_INVOCATIONLASTDATETIMEUTCINVOKED_KEY, DateTime.UtcNow);

            
            
            // If the info entry is missing or of another type this is null, and the next line
            // throws before the try below, so nothing gets recorded as the last exception.
            var invocationInformation =
                mergedJobDataMap[C_DATAMAP_INVOCATION_INFO_KEY] as AbstractQuarzJobInvocationInforation;

            _targetInstance = invocationInformation.Instance;
            _targetMethodInfo = invocationInformation.MethodInfo;
            _targetMethodArguments = invocationInformation.MethodsArguments;

            try {

                // Cleared before the call so a success after a failure does not leave the old
                // exception in place.
                context.JobDetail.JobDataMap.Put(C_DATAMAP_LASTEXCEPTION_KEY, (string) null);
                //We have to do dynamically, as we haven't defined
                //the job itself - jus the ITask interface.
                //It's just more elegant not to have to work on inheriting from this
                //class, and chaining in new job types.

                //We're after a cheap way to get the timer up and going.
                //So:
                if (_targetMethodInfo == null) {
                    ((IHasExecutableAction)_targetInstance).Execute();
                } else {

                    // An empty array is passed as null, which reflection accepts for a method with
                    // no parameters.
                    if ((_targetMethodArguments != null) && (_targetMethodArguments.Length > 0)) {
                        _targetMethodInfo.Invoke(_targetInstance, _targetMethodArguments);
                    } else {
                        _targetMethodInfo.Invoke(_targetInstance, null);
                    }


                }
            } catch (Exception e) {
                // Errors from the target are caught and stored here rather than rethrown, so
                // Quartz sees every run as successful and keeps the triggers firing.
                context.JobDetail.JobDataMap.Put(C_DATAMAP_LASTEXCEPTION_KEY, e);
            }
            return Task.CompletedTask;
        }
    }



    /// <summary>
    /// Helper class to help store method invocation , and to get it out
    /// of the dic.
    /// <para>
    /// Note: it is future compatible with integration with Persist: cloning etc.
    /// </para>
    /// </summary>
    [DataContract]
    public class AbstractQuarzJobInvocationInforation {

        /// <summary>
        /// Gets or sets the type of the instance.
        /// </summary>
        /// <value>
        /// The type of the instance.
        /// </value>
        [DataMember]
        public Type InstanceType { get; set; }

        /// <summary>
        /// The actual instance (using the above type)
        /// </summary>
        [DataMember]
        public object Instance { get; set; }

        /// <summary>
        /// Gets or sets the method info.
        /// </summary>
        /// <value>
        /// The method information.
        /// </value>
        [DataMember]
        public System.Reflection.MethodInfo MethodInfo { get; set; }


        /// <summary>
        /// A collections of arguments that are then
        /// expected to be passed to the <see cref="MethodInfo"/>.
        /// </summary>
        [DataMember]
        public object[] MethodsArguments { get; set; }
    }

}
