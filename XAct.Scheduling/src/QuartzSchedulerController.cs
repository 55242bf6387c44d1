using System;
using System.Collections.Generic;
using System.Linq;
using Quartz;
using Quartz.Impl;
using Quartz.Util;
using XAct.Diagnostics;
using XAct.Environment;
using XAct.Scheduling.Entities;
using XAct.Services;

namespace XAct.Scheduling
{
// ReSharper disable CheckNamespace



    [DefaultBindingImplementation(typeof(ISchedulerController), BindingLifetimeType.SingletonPerWebRequestScope, Priority.Low)]
    [DefaultBindingImplementation(typeof(IQuartzSchedulerController), BindingLifetimeType.SingletonPerWebRequestScope, Priority.Normal)]

    // ReSharper restore CheckNamespace

    public class QuartzSchedulerController : IQuartzSchedulerController
    {
        readonly IDateTimeService _dateTimeService;
        readonly IEnvironmentService _environmentService;

        /// <summary>
        /// Tasks are keyed here by Id, while Quartz knows the same job by Name and GroupName; both
        /// have to be kept in step when a task is added or removed.
        /// </summary>
        private readonly Dictionary<Guid, ScheduledTask> _registeredScheduledTask = new Dictionary<Guid, ScheduledTask>();
        IScheduler _quartzScheduler;

        /// <summary>
        /// Gets the inner item.
        /// </summary>
        /// <typeparam name="TItem">The type of the inner item.</typeparam>
        /// <returns></returns>
        public TItem GetInnerItem<TItem>() {
            return this._quartzScheduler.ConvertTo<TItem>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuartzSchedulerController"/> class.
        /// </summary>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="environmentService">The environment service.</param>
        public QuartzSchedulerController(
            IDateTimeService dateTimeService, 
            IEnvironmentService environmentService) {
            _dateTimeService = dateTimeService;
            _environmentService = environmentService;

            // Starting here builds a new scheduler and replays every task in the registry, which
            // is empty at this point.
            this.Start();
        }

        /// <summary>
        /// Registers a a sequence of ScheduledTasks 
        /// </summary>
        /// <param name="scheduledTasks"></param>
        public void RegisterTask(params ScheduledTask[] scheduledTasks) {
            foreach (ScheduledTask scheduledTask in scheduledTasks) {
                // An existing Quartz job with the same name and group is deleted and rebuilt, so
                // registering the task again replaces its trigger and its data.
                ScheduleJobAndStartIt(scheduledTask);
                //An 'Upsert', only once Quartz has accepted the task.
                this._registeredScheduledTask[scheduledTask.Id] = scheduledTask;
            }
        }

        /// <summary>
        /// Pause a scheduled task
        /// </summary>
        /// <param name="scheduledTask"></param>
        public void PauseTask(ScheduledTask scheduledTask) {
            _quartzScheduler.PauseJob(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Resumes the specified scheduled task.
        /// </summary>
        /// <param name="scheduledTask">The scheduled task.</param>
        public void ResumeTask(ScheduledTask scheduledTask) {
            _quartzScheduler.ResumeJob(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Removes the job.
        /// </summary>
        /// <param name="scheduledTask">The scheduled task.</param>
        public void RemoveTask(ScheduledTask scheduledTask) {
            _quartzScheduler.DeleteJob(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
            // The registry entry is removed even if no Quartz job matched the key.
            this._registeredScheduledTask.Remove(scheduledTask.Id);
        }

        /// <summary>
        /// Removes the job.
        /// </summary>
        /// <param name="scheduledTaskId">The scheduled task id.</param>
        public void RemoveTask(Guid scheduledTaskId) {
            ScheduledTask scheduledTask;
            if (this._registeredScheduledTask.TryGetValue(scheduledTaskId, out scheduledTask)) {
                _quartzScheduler.DeleteJob(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
                this._registeredScheduledTask.Remove(scheduledTaskId);
            }
        }

        /// <summary>
        /// Removes the task.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        public void RemoveTask(string name, string group= null) {
            // A group defaults to null, so a task with a group is matched only when that same
            // group is passed.
            ScheduledTask scheduledTask =
                this._registeredScheduledTask.Values.FirstOrDefault(x => (x.Name == name) && (x.GroupName == group));
            if (scheduledTask != null) {
                _quartzScheduler.DeleteJob(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
                this._registeredScheduledTask.Remove(scheduledTask.Id);
            }

        }

        /// <summary>
        /// Checks if exists.
        /// </summary>
        /// <param name="scheduledTask">The scheduled task.</param>
        public bool CheckExists(ScheduledTask scheduledTask) {
            return _quartzScheduler.CheckExists(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets job details.
        /// </summary>
        /// <param name="scheduledTask">The scheduled task.</param>
        /// <returns>The details, or null when Quartz has no such job.</returns>
        public Dictionary<string, object> GetJobDetails(ScheduledTask scheduledTask) {
            IJobDetail iJobDetail =
                _quartzScheduler.GetJobDetail(new JobKey(scheduledTask.Name, scheduledTask.GroupName)).GetAwaiter().GetResult();
            if (iJobDetail == null) {
                return null;
            }
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // A shallow copy of the stored map, which holds the invocation counter, the last-run
            // time, the last exception and the invocation info.
            foreach (var kvp in iJobDetail.JobDataMap) {
                dictionary[kvp.Key] = kvp.Value;
            }
            return dictionary;
        }

        /// <summary>
        /// Gets the job details.
        /// </summary>
        /// <param name="scheduledTaskId">The scheduled task id.</param>
        /// <returns></returns>
        public Dictionary<string, object> GetJobDetails(Guid scheduledTaskId) {

            ScheduledTask scheduledTask;
            if (this._registeredScheduledTask.TryGetValue(scheduledTaskId, out scheduledTask)) {
                return GetJobDetails(scheduledTask);
            }
            return null;
        }

        /// <summary>
        /// Gets the job details.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        public Dictionary<string, object> GetJobDetails(string name, string group = null) {

            ScheduledTask scheduledTask = this._registeredScheduledTask.Values.FirstOrDefault(x => (x.Name == name) && (x.GroupName == group));
            
            if (scheduledTask != null) {
                return GetJobDetails(scheduledTask);
            }
            return null;
        }


        /// <summary>
        /// Starts this scheduler. <para>Wraps <c>Quartz.Scheduler</c></para>
        /// </summary>
        public void Start() {
            var schedulerFactory = new StdSchedulerFactory();
            // A new scheduler is fetched only when none exists or the current one has shut down,
            // and then every registered task is scheduled on it again; this is how tasks come back
            // after Stop.
            if ((_quartzScheduler == null) || (this._quartzScheduler.IsShutdown)) {
                _quartzScheduler = schedulerFactory.GetScheduler().GetAwaiter().GetResult();
                InitializeScheduler();
            }

            // Resuming from Standby takes this branch without rebuilding anything.
            if ((this._quartzScheduler.IsStarted == false) || this._quartzScheduler.InStandbyMode) {
                _quartzScheduler.Start().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Standbies this scheduler.
        /// <para>Wraps <c>Quartz.Scheduler</c></para>
        /// </summary>
        public void Standby() {
            _quartzScheduler.Standby().GetAwaiter().GetResult();
        }
        /// <summary>
        /// Stop the scheduler.
        /// <para>Wraps <c>Quartz.Scheduler</c></para>
        /// </summary>
        /// <param name="waitForJobsToComplete">if set to <c>true</c> [wait for jobs to complete].</param>
        public void Stop(bool waitForJobsToComplete=false ) {
            _quartzScheduler.Shutdown(waitForJobsToComplete).GetAwaiter().GetResult();
        }





        void ScheduleJobAndStartIt(ScheduledTask scheduledTask) {

            var jobDetail = CreateJobDetailFromScheduledTask(scheduledTask);
            
            
            //Create the cron triggers to start with:
            var triggers = CreateTriggersFromScheduledTask(scheduledTask,jobDetail);

            //Check if there already is one set, if so delete it:
            var key = new JobKey(scheduledTask.Name, scheduledTask.GroupName);
            // Deleting the old job first matters because ScheduleJob refuses a job key that
            // already exists.
            if (_quartzScheduler.CheckExists(key).GetAwaiter().GetResult()) {
                _quartzScheduler.DeleteJob(key).GetAwaiter().GetResult();
            }

            //Now schedule it:
            _quartzScheduler.ScheduleJob(jobDetail,triggers,true).GetAwaiter().GetResult();

        }


        void InitializeScheduler() {
            //Go thru all ScheduledTasks and create the jobs/triggers:
            foreach (var scheduledTask in this._registeredScheduledTask.Values) {
                //create the tasks if this has been run before:
                ScheduleJobAndStartIt(scheduledTask);
            }
        }




        IJobDetail CreateJobDetailFromScheduledTask(ScheduledTask scheduledTask) {

            //Create the task and recreate it:
            IJobDetail
                jobDetail = JobBuilder.Create<AbstractQuartzJob>()
                    .WithIdentity(scheduledTask.Name, scheduledTask.GroupName).Build();



            AbstractQuarzJobInvocationInforation
                abstractQuarzJobInvocationInforation = new AbstractQuarzJobInvocationInforation();


            // This call adds the info object to the data map, so the arguments that are set on it
            // next also end up there.
            EmbedInTheDataMapTheTypeInstance(jobDetail, scheduledTask, abstractQuarzJobInvocationInforation);

            EmbedInTheDataMapTheMethodArguments(jobDetail, scheduledTask, abstractQuarzJobInvocationInforation);

            return jobDetail;
        }


        void EmbedInTheDataMapTheTypeInstance(IJobDetail jobDetail, ScheduledTask scheduledTask,
                                              AbstractQuarzJobInvocationInforation
                                                  abstractQuarzJobInvocationInforation) {
            Type targetType =
                AppDomain.CurrentDomain.GetTypeFromTypeFullName(
                    scheduledTask);
            // The false argument makes a failed lookup return null instead of throwing.
            object targetInstance = DependencyResolver.Current.GetInstance(targetType, false);

            //We add it before checking for null, so that if job is missing from dependencies this task
            //will now be zombified and not prevent a server from starting.
            jobDetail.JobDataMap[AbstractQuartzJob.C_DATAMAP_INVOCATION_INFO_KEY] = abstractQuarzJobInvocationInforation;
            // With no instance, Instance stays null, and every run of this job fails and records
            // the error.
            if (targetInstance != null) {
                //we got the object in the DependencyInjector:
                
                abstractQuarzJobInvocationInforation.Instance = targetInstance;
                try {
                    // GetMethod throws AmbiguousMatchException for overloads and returns null for
                    // an unknown name; in both cases MethodInfo is left null, so the job casts the
                    // target to IHasExecutableAction instead.
                    System.Reflection.MethodInfo targetMethodInfo = targetType.GetMethod(
                                            scheduledTask.MethodName);

                    abstractQuarzJobInvocationInforation.MethodInfo = targetMethodInfo;
                } catch {
                    //There is a chance that there is no such method, or
                    //that there are overloaded methods, which makes this
                    //not just simple.
                    //We've given up trying to find the method to execute, and 
                    //sniff that we have defined an XAct.IHasExecutableAction
                    //as the type to handle. And simply run that.
                }


            }
        }



        void EmbedInTheDataMapTheMethodArguments(IJobDetail jobDetail, ScheduledTask scheduledTask,
                                                         AbstractQuarzJobInvocationInforation
                                                             abstractQuarzJobInvocationInforation) {
            //Now, they could be instance methodinfo'ish arguments, that could need 
            //deserialization and then actual values to be put in an object[].
            List<object> methodArgumentsList = new List<object>();

            // Only enabled argument entries are used, in ascending Order, so the Order values set
            // the position of each parameter.
            foreach(ScheduledTaskMetadata scheduledTaskMetadata in scheduledTask.Metadata.Where(x=>x.Enabled && x.IsAMethodArgument).OrderBy(x=>x.Order)) {
                methodArgumentsList.Add(scheduledTaskMetadata.DeserializeValue());
            }
            // With no arguments the property stays null, which the job treats as a call without
            // parameters.
            if (methodArgumentsList.Count > 0) {
                abstractQuarzJobInvocationInforation.MethodsArguments =
                    methodArgumentsList.ToArray();
            }
        }


        HashSet<ITrigger> CreateTriggersFromScheduledTask(ScheduledTask scheduledTask,IJobDetail jobDetail) {

            HashSet<ITrigger> result = new HashSet<ITrigger>();
            
            // Each run gets a single cron trigger starting now, so it never fires for times before
            // it was scheduled; a bad cron expression throws here, before the old job is deleted.
            ITrigger cronTrigger =
                TriggerBuilder.Create()
                              .WithCronSchedule(scheduledTask.ChronSchedule)
                              .StartAt(_dateTimeService.NowUTC)
                              .Build();
            result.Add(cronTrigger);
            
            return result;




        }

    }
}
