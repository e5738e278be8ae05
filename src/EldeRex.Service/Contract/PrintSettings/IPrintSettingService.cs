using EldeRex.Domain.Entities;

namespace EldeRex.Service.Contract.PrintSettings
{
    /// <summary>
    /// Interface for print setting service providing business logic for data manipulation.
    /// </summary>
    public interface IPrintSettingService
    {
        /// <summary>
        /// Retrieves print settings or create defeault one if they are not existing.
        /// </summary>
        /// <param name="customLogPath">Defeault value of log path.</param>
        /// <returns>The active print settings.</returns>
        Task<PrintSetting> GetOrCreateDefaultSettingsAsync(string customLogPath = null);
        /// <summary>
        /// Creates a new print setting or updates an existing one.
        /// </summary>
        /// <param name="printSetting">The print setting configuration to create or update.</param>
        /// <returns>The updated print setting instance with generated identifier.</returns>
        Task<PrintSetting> CreateUpdatePrintSettingsAsync(PrintSetting printSetting);
        /// <summary>
        /// Retrieves the current print settings.
        /// </summary>
        /// <returns>The active print settings.</returns>
        Task<PrintSetting> GetPrintSettingsAsync();
    }
}
