/*
 * Registers, removes and looks up a Windows Task Scheduler job that periodically launches an
 * application, using the Microsoft.Win32.TaskScheduler library. All three methods derive the same
 * task name from the app name (for example "Pos" becomes "Pos_Monitor") and look it up in the root
 * task folder. Each call opens and disposes its own TaskService, so no scheduler state is kept
 * between calls. Failures are logged and reported as false rather than thrown.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32.TaskScheduler;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EldeRex.Infrastructure.Api.TaskScheduler
{
    internal class TaskSchedulerApi : ITaskSchedulerApi
    {
        private readonly ILogger<TaskSchedulerApi> _logger;

        public TaskSchedulerApi(ILogger<TaskSchedulerApi> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns true both when a new task is registered and when one with the derived name
        /// already exists; false only when an exception is caught.
        /// </summary>
        public bool CreateMonitorTask(string appName, string appPath, int interval)
        {
            try
            {
                var taskName = $"{appName}_Monitor";

                using (TaskService taskService = new TaskService())
                {
                    // التحقق من وجود المهمة مسبقًا
                    var existingTask = taskService.GetTask(taskName);
                    // An existing task is left untouched, so a changed appPath or interval has no
                    // effect until the task is deleted and created again.
                    if (existingTask != null)
                    {
                        _logger.LogInformation("Monitor task already exists.");
                        return true;
                    }

                    // إنشاء المهمة
                    TaskDefinition taskDefinition = taskService.NewTask();
                    taskDefinition.RegistrationInfo.Description = $"Monitors and restarts {appName} if it stops running.";

                    // تعريف التكرار كل interval دقائق
                    TimeTrigger trigger = new TimeTrigger
                    {
                        StartBoundary = DateTime.Now.AddMinutes(1),
                        Repetition = new RepetitionPattern(TimeSpan.FromMinutes(interval), TimeSpan.FromDays(7320), false)
                    };
                    // With interval 5, the first run is one minute after registration and then
                    // every 5 minutes, for a repetition duration of 7320 days.
                    taskDefinition.Triggers.Add(trigger);

                    // تعريف الإجراء
                    taskDefinition.Actions.Add(new ExecAction(appPath, null, Path.GetDirectoryName(appPath)));

                    // إعدادات إضافية
                    taskDefinition.Settings.MultipleInstances = TaskInstancesPolicy.Parallel;
                    // These two settings let the task start and keep running when the machine is
                    // on battery power.
                    taskDefinition.Settings.DisallowStartIfOnBatteries = false;
                    taskDefinition.Settings.StopIfGoingOnBatteries = false;
                    // StartWhenAvailable lets the scheduler run a missed start as soon as it can,
                    // for example after the machine was off.
                    taskDefinition.Settings.StartWhenAvailable = true;
                    taskDefinition.Settings.AllowHardTerminate = false;

                    // تسجيل المهمة
                    taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);

                    return true;
                }
            }
            catch (Exception exp)
            {
                _logger.LogError(exp, $"Error while creating monitor task: {exp.Message}");
                return false;
            }
        }



        /// <summary>
        /// Returns true only if the task was found and deleted; a missing task is logged as an
        /// error and returns false.
        /// </summary>
        public bool DeleteMonitorTask(string appName)
        {
            try
            {
                var taskName = $"{appName}_Monitor";

                using (TaskService taskService = new TaskService())
                {
                    var task = taskService.GetTask(taskName);
                    if (task != null)
                    {
                        taskService.RootFolder.DeleteTask(taskName, true);
                        return true;
                    }
                    else
                    {
                        _logger.LogError("Monitor task not found.");
                     
                        
                    }
                    
                }
                return false;
            }
            catch (Exception exp)
            {
                _logger.LogError(exp,$"Error removing task: {exp.Message}");
                // Unlike the other methods, a failure here also shows a modal error dialog, which
                // blocks the calling thread until it is dismissed.
                MessageBox.Show($"Error removing task: {exp.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// A lookup failure is logged and returns false, so callers cannot tell an error apart from
        /// a missing task.
        /// </summary>
        public bool CheckExistsMonitorTask(string appName)
        {
            try
            {
                string taskName = $"{appName}_Monitor";

                using (TaskService taskService = new TaskService())
                {
                    var task = taskService.GetTask(taskName);
                    if (task != null)
                    {
                        return true;
                    }   
                }
                return false;
            }
            catch (Exception exp)
            {
                _logger.LogError(exp, $"Error while Checking Exists Monitor Task : { exp.Message}");

                return false;
                
            }
        }
    }
}
