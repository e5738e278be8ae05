/*
 * Converts between Serilog LogEventLevel values, the integer codes 0 to 5 and human-readable
 * labels.
 */
using Serilog.Events;
using System.Collections.Generic;

namespace EldeRex.Infrastructure.Logging
{
    public static class LogLevelHelper
    {
        /// <summary>
        /// Codes 0 to 5 map to Verbose through Fatal; any other number, such as -1 or 6, falls back
        /// to Information.
        /// </summary>
        public static LogEventLevel FromInt(int level)
        {
            return level switch
            {
                0 => LogEventLevel.Verbose,
                1 => LogEventLevel.Debug,
                2 => LogEventLevel.Information,
                3 => LogEventLevel.Warning,
                4 => LogEventLevel.Error,
                5 => LogEventLevel.Fatal,
                _ => LogEventLevel.Information
            };
        }

        public static int ToInt(LogEventLevel level)
        {
            // Serilog numbers its levels from Verbose 0 to Fatal 5, so this matches FromInt and a
            // defined level survives a round trip through both.
            return (int)level;
        }

        public static string GetDisplayName(LogEventLevel level)
        {
            // An undefined enum value gets the bare "Information" label rather than "Information
            // (Normal)".
            return level switch
            {
                LogEventLevel.Verbose => "Verbose (Most detailed)",
                LogEventLevel.Debug => "Debug (Detailed)",
                LogEventLevel.Information => "Information (Normal)",
                LogEventLevel.Warning => "Warning (Important)",
                LogEventLevel.Error => "Error (Critical only)",
                LogEventLevel.Fatal => "Fatal (Minimal)",
                _ => "Information"
            };
        }

        public static Dictionary<int, string> GetAllLevels()
        {
            // Builds a new dictionary on every call, keyed by the same codes ToInt returns and
            // using the same labels as GetDisplayName.
            return new Dictionary<int, string>
            {
                { (int)LogEventLevel.Verbose, "Verbose (Most detailed)" },
                { (int)LogEventLevel.Debug, "Debug (Detailed)" },
                { (int)LogEventLevel.Information, "Information (Normal)" },
                { (int)LogEventLevel.Warning, "Warning (Important)" },
                { (int)LogEventLevel.Error, "Error (Critical only)" },
                { (int)LogEventLevel.Fatal, "Fatal (Minimal)" }
            };
        }
    }
}
