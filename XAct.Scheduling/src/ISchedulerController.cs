using System;
using System.Collections.Generic;
using XAct.Scheduling.Entities;

namespace XAct.Scheduling
{
    /// <summary>
    /// Contract for a controller that runs registered <see cref="ScheduledTask"/>s on their schedules.
    /// </summary>
    public interface ISchedulerController
    {
        /// <summary>
        /// Registers (or replaces) the tasks, and schedules them.
        /// </summary>
        void RegisterTask(params ScheduledTask[] scheduledTasks);

        /// <summary>
        /// Pauses the task.
        /// </summary>
        void PauseTask(ScheduledTask scheduledTask);

        /// <summary>
        /// Resumes the task.
        /// </summary>
        void ResumeTask(ScheduledTask scheduledTask);

        /// <summary>
        /// Removes the task.
        /// </summary>
        void RemoveTask(ScheduledTask scheduledTask);

        /// <summary>
        /// Removes the task with the id.
        /// </summary>
        void RemoveTask(Guid scheduledTaskId);

        /// <summary>
        /// Removes the task with the name and group.
        /// </summary>
        void RemoveTask(string name, string group = null);

        /// <summary>
        /// Determines whether the task is scheduled.
        /// </summary>
        bool CheckExists(ScheduledTask scheduledTask);

        /// <summary>
        /// Gets the job details of the task, or null.
        /// </summary>
        Dictionary<string, object> GetJobDetails(ScheduledTask scheduledTask);

        /// <summary>
        /// Gets the job details of the task with the id, or null.
        /// </summary>
        Dictionary<string, object> GetJobDetails(Guid scheduledTaskId);

        /// <summary>
        /// Gets the job details of the task with the name and group, or null.
        /// </summary>
        Dictionary<string, object> GetJobDetails(string name, string group = null);

        /// <summary>
        /// Starts the scheduler.
        /// </summary>
        void Start();

        /// <summary>
        /// Puts the scheduler in standby.
        /// </summary>
        void Standby();

        /// <summary>
        /// Stops the scheduler.
        /// </summary>
        void Stop(bool waitForJobsToComplete = false);
    }
}
