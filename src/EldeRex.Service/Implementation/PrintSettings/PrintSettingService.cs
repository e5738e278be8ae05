/*
 * Keeps print settings as a single-row table. Reads return the first row untracked. A save inserts
 * the given object when the table is empty, or copies its fields onto the first row otherwise.
 * GetOrCreateDefaultSettingsAsync chains the two and seeds the table from PrintSettingDefaults on
 * first use.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.PrintSettings;
using Microsoft.EntityFrameworkCore;

namespace EldeRex.Service.Implementation.PrintSettings
{
    public class PrintSettingService : IPrintSettingService
    {
        private readonly ILanleriaPrintAgentDbContext _context;

        public PrintSettingService(ILanleriaPrintAgentDbContext context)
        {
            _context = context;
        }

        public async Task<PrintSetting?> GetPrintSettingsAsync()
        {
            // AsNoTracking returns a detached object, so edits to it are stored only by passing it
            // back to CreateUpdatePrintSettingsAsync.
            return await _context.PrintSettings.AsNoTracking().FirstOrDefaultAsync();
        }
        public async Task<PrintSetting> CreateUpdatePrintSettingsAsync(PrintSetting printSetting)
        {
            // This untracked existence check decides between insert and a field-by-field update;
            // the row itself is loaded tracked below.
            bool hasAnyPrintSettings = await _context.PrintSettings.AsNoTracking().AnyAsync();
            if (!hasAnyPrintSettings)
            {
                _context.PrintSettings.Add(printSetting);
            }
            else
            {
                // Every property is copied by hand. A property added to PrintSetting is stored on
                // insert but stays unchanged on update unless it is added to this list too.
                var existingPrintSetting = await _context.PrintSettings.FirstAsync();
                existingPrintSetting.LogoPath = printSetting.LogoPath;
                existingPrintSetting.ImageWidth = printSetting.ImageWidth;
                existingPrintSetting.ImageHeight = printSetting.ImageHeight;
                existingPrintSetting.NormalFontName = printSetting.NormalFontName;
                existingPrintSetting.NormalFontSize = printSetting.NormalFontSize;
                existingPrintSetting.BoldFontName = printSetting.BoldFontName;
                existingPrintSetting.BoldFontSize = printSetting.BoldFontSize;
                existingPrintSetting.ReceiptWidth = printSetting.ReceiptWidth;
                existingPrintSetting.ReceiptHeight = printSetting.ReceiptHeight;
                existingPrintSetting.SectionSpacingY = printSetting.SectionSpacingY;
                existingPrintSetting.MoneyDecimals = printSetting.MoneyDecimals;
                existingPrintSetting.CurrencyEn = printSetting.CurrencyEn;
                existingPrintSetting.CurrencyAr = printSetting.CurrencyAr;
                existingPrintSetting.AutoStartWithWindows = printSetting.AutoStartWithWindows;
                existingPrintSetting.EnablePrintersHealthCheck = printSetting.EnablePrintersHealthCheck;
                existingPrintSetting.HealthCheckInterval = printSetting.HealthCheckInterval;
                existingPrintSetting.PrinterHealthCheckInterval = printSetting.PrinterHealthCheckInterval;
                existingPrintSetting.LogPath = printSetting.LogPath;
                existingPrintSetting.MinimumLogLevel = printSetting.MinimumLogLevel;
                existingPrintSetting.MonitoringInterval = printSetting.MonitoringInterval;
                _context.PrintSettings.Update(existingPrintSetting);
            }

            await _context.SaveChangesAsync();
            // Both branches return the argument, not the stored row. On update that is the
            // caller's object, so any key it carries does not come from the existing row.
            return printSetting;
        }

        public async Task<PrintSetting> GetOrCreateDefaultSettingsAsync(string? customLogPath = null)
        {
            // When a row exists it is returned as is, and customLogPath is ignored.
            var settings = await GetPrintSettingsAsync();
            if (settings != null) return settings;

            // Pass logoPath as null so it uses PrintSettingDefaults.GetCurrentLogoPath()
            var defaults = PrintSettingDefaults.Create(logoPath: null, logPath: customLogPath);

            await CreateUpdatePrintSettingsAsync(defaults);

            // Returns the object just saved, which on this insert path is the entity that was
            // added.
            return defaults;
        }
    }
}
