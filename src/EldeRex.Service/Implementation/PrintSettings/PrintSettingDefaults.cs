/*
 * Holds the default values for receipt layout, logging and health checks, and builds a
 * PrintSetting from them. The logo files sit in one machine-wide data folder. A stored receipt
 * logo is chosen over the default logo whenever its file exists, and that check runs each time a
 * setting is created. EnsureLogoDirectory creates the folder that both logo paths point into.
 */
using System;
using EldeRex.Domain.Entities;

namespace EldeRex.Service.Implementation.PrintSettings
{
    public static class PrintSettingDefaults
    {
        /// <summary>
        /// Resolves to an EldeRex folder under the machine-wide application data directory, and
        /// both logo paths below are files in it.
        /// </summary>
        private static readonly string DataDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "EldeRex"
        );

        public static readonly string DEFAULT_LOGO_PATH = Path.Combine(DataDirectory, "DefaultLogo.png");
        public static readonly string LOGO_STORAGE_PATH = Path.Combine(DataDirectory, "ReceiptLogo.png");
        public const int DEFAULT_IMAGE_WIDTH = 200;
        public const int DEFAULT_IMAGE_HEIGHT = 150;
        public const string DEFAULT_NORMAL_FONT = "Arial";
        public const float DEFAULT_NORMAL_FONT_SIZE = 10.8f;
        public const string DEFAULT_BOLD_FONT = "Arial";
        public const float DEFAULT_BOLD_FONT_SIZE = 8.8f;
        public const int DEFAULT_RECEIPT_WIDTH = 283;
        public const int DEFAULT_RECEIPT_HEIGHT = 1122;
        public const int DEFAULT_SECTION_SPACING = 8;
        public const int DEFAULT_MONEY_DECIMALS = 3;
        public const string DEFAULT_CURRENCY_EN = "KWD";
        public const string DEFAULT_CURRENCY_AR = "د.ك";
        public const bool DEFAULT_AUTO_START = false;
        public const bool DEFAULT_ENABLE_PRINTERS_HEALTH_CHECK = true;
        public const int DEFAULT_HEALTH_CHECK_INTERVAL = 30000;
        public const int DEFAULT_PRINTER_HEALTH_CHECK_INTERVAL = 120000;
        public const int DEFAULT_TOAST_DURATION_MS = 6000;
        public const int DEFAULT_MONITORING_INTERVAL = 3;
        public const string DEFAULT_LOG_PATH = @"C:/LanleriaPrintAgent/logs/";
        public const int DEFAULT_LOG_LEVEL = 2; // Information

        /// <summary>
        /// Only the logo path, log path and log level can be overridden, and a null argument falls
        /// back to its default. A null logoPath therefore runs the file check in GetCurrentLogoPath
        /// when the setting is built.
        /// </summary>
        public static PrintSetting Create(string? logoPath = null, string? logPath = null, int? logLevel = null)
        {
            return new PrintSetting
            {
                LogoPath = logoPath ?? GetCurrentLogoPath(),
                ImageWidth = DEFAULT_IMAGE_WIDTH,
                ImageHeight = DEFAULT_IMAGE_HEIGHT,
                NormalFontName = DEFAULT_NORMAL_FONT,
                NormalFontSize = DEFAULT_NORMAL_FONT_SIZE,
                BoldFontName = DEFAULT_BOLD_FONT,
                BoldFontSize = DEFAULT_BOLD_FONT_SIZE,
                ReceiptWidth = DEFAULT_RECEIPT_WIDTH,
                ReceiptHeight = DEFAULT_RECEIPT_HEIGHT,
                SectionSpacingY = DEFAULT_SECTION_SPACING,
                MoneyDecimals = DEFAULT_MONEY_DECIMALS,
                CurrencyEn = DEFAULT_CURRENCY_EN,
                CurrencyAr = DEFAULT_CURRENCY_AR,
                AutoStartWithWindows = DEFAULT_AUTO_START,
                EnablePrintersHealthCheck = DEFAULT_ENABLE_PRINTERS_HEALTH_CHECK,
                HealthCheckInterval = DEFAULT_HEALTH_CHECK_INTERVAL,
                PrinterHealthCheckInterval = DEFAULT_PRINTER_HEALTH_CHECK_INTERVAL,
                LogPath = logPath ?? DEFAULT_LOG_PATH,
                MinimumLogLevel = logLevel ?? DEFAULT_LOG_LEVEL,
                MonitoringInterval = DEFAULT_MONITORING_INTERVAL
            };
        }

        // A simple helper to decide which path to give the UI
        public static string GetCurrentLogoPath()
        {
            // Only the stored logo's file is checked; the default path is returned even when that
            // file is missing too.
            return File.Exists(LOGO_STORAGE_PATH) ? LOGO_STORAGE_PATH : DEFAULT_LOGO_PATH;
        }
        public static void EnsureLogoDirectory()
        {
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(DataDirectory))
                Directory.CreateDirectory(DataDirectory);
        }
    }
}
