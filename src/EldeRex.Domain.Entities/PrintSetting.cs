/*
 * Gathers printing and runtime settings: logo image size, normal and bold fonts, receipt size,
 * section spacing, money decimals, currency texts, startup, health checks, monitoring and logging.
 * Every property is required, so each object initializer must set all of them.
 */
using EldeRex.Domain.Entities.Common;

namespace EldeRex.Domain.Entities
{
    public sealed class PrintSetting : BaseEntity
    {
        public required string LogoPath { get; set; }
        public required int ImageWidth { get; set; }
        public required int ImageHeight { get; set; }

        public required string NormalFontName { get; set; }
        /// <summary>
        /// Font sizes are float, while the image and receipt sizes are int.
        /// </summary>
        public required float NormalFontSize { get; set; }

        public required string BoldFontName { get; set; }
        public required float BoldFontSize { get; set; }

        public required int ReceiptWidth { get; set; }
        public required int ReceiptHeight { get; set; }

        public required int SectionSpacingY { get; set; }
        public required int MoneyDecimals { get; set; }

        public required string CurrencyEn { get; set; }
        public required string CurrencyAr { get; set; }

        public required bool AutoStartWithWindows { get; set; }
        public required bool EnablePrintersHealthCheck { get; set; }
        public required int HealthCheckInterval { get; set; }

        public required int PrinterHealthCheckInterval { get; set; }
        public required int MonitoringInterval { get; set; }
        public required string LogPath { get; set; }
        /// <summary>
        /// Stored as a plain int and not as an enum type.
        /// </summary>
        public required int MinimumLogLevel { get; set; }
    }
}
