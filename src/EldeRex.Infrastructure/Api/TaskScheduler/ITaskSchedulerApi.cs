/*
 * Creates, deletes or checks a monitor task keyed by app name, each returning a bool.
 */
namespace EldeRex.Infrastructure.Api.TaskScheduler;

public interface ITaskSchedulerApi
{
	//#region Methods

	bool CreateMonitorTask(string appName, string appPath, int interval);
	bool DeleteMonitorTask(string appName);
	bool CheckExistsMonitorTask(string appName);

	//#endregion
}
