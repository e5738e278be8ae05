/*
 * Decides whether a named Windows printer is offline by running three probes in a fixed order: a
 * WMI Win32_Printer query, the winspool PRINTER_INFO_6 status bits, and a ping of the IP taken
 * from the port name. Each probe sits in its own try/catch, so a failure in one still lets the
 * next run. All three add to the shared isOffline flag, the offlineReasons list and the sources
 * list. WMI must run first because it supplies the port name the ping step needs. The result text
 * is "Offline" or "Ready", with any reasons appended, and SourceDetail joins every probe's
 * diagnostic with " | ".
 */
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using EldeRex.Infrastructure.ViewModel;

namespace EldeRex.Infrastructure.Health
{
    public class PrinterStatusReader : IPrinterStatusReader
    {
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool GetPrinter(IntPtr hPrinter, int level, IntPtr pPrinter, int cbBuf, out int pcbNeeded);

        /// <summary>
        /// Level 6 asks GetPrinter for a PRINTER_INFO_6 structure, which carries only the status
        /// word.
        /// </summary>
        private const int LEVEL6 = 6;

        /// <summary>
        /// These are bit masks tested against PRINTER_INFO_6.dwStatus. Several of them can be set
        /// at once.
        /// </summary>
        private const uint PRINTER_STATUS_PAUSED = 0x0000_0001;
        private const uint PRINTER_STATUS_ERROR = 0x0000_0002;
        private const uint PRINTER_STATUS_PAPER_JAM = 0x0000_0008;
        private const uint PRINTER_STATUS_PAPER_OUT = 0x0000_0010;
        private const uint PRINTER_STATUS_MANUAL_FEED = 0x0000_0020;
        private const uint PRINTER_STATUS_OFFLINE = 0x0000_0080;
        private const uint PRINTER_STATUS_BUSY = 0x0000_0200;
        private const uint PRINTER_STATUS_DOOR_OPEN = 0x0040_0000;

        /// <summary>
        /// Returns true when any bit of flag is set in s.
        /// </summary>
        private static bool Has(uint s, uint flag) => (s & flag) != 0;

        /// <summary>
        /// The ping timeout defaults to 500 ms and only matters when the port name yields an IP.
        /// </summary>
        public PrinterStatusInfoModel GetStatus(string printerName, int pingTimeoutMs = 500)
        {
            var sources = new List<string>();
            var offlineReasons = new List<string>();
            bool isOffline = false;
            string? portName = null;

            // ---------- 1) WMI (Win32_Printer) ----------
            try
            {
                // Backslashes and single quotes are escaped for the WQL string literal, so a
                // shared printer name such as \\srv\P1 becomes \\\\srv\\P1 inside the query.
                var wmiName = printerName.Replace("\\", "\\\\").Replace("'", "\\'");
                var scope = @"\\.\root\cimv2";
                var query = $"SELECT Name, WorkOffline, PrinterStatus, DetectedErrorState, ExtendedDetectedErrorState, PortName FROM Win32_Printer WHERE Name = '{wmiName}'";

                using var searcher = new ManagementObjectSearcher(scope, query);
                using var coll = searcher.Get();
                // Only the first matching printer is used. No match leaves portName null, so the
                // ping step is skipped.
                var mo = coll.Cast<ManagementObject>().FirstOrDefault();

                if (mo != null)
                {
                    portName = mo["PortName"] as string;

                    // Each missing property defaults to false or 0 before conversion. A missing
                    // error state therefore reads as 0, which is labelled "Unknown".
                    bool workOffline = (bool)(mo["WorkOffline"] ?? false);
                    ushort printerStatus = Convert.ToUInt16(mo["PrinterStatus"] ?? (ushort)0);
                    ushort detErr = Convert.ToUInt16(mo["DetectedErrorState"] ?? (ushort)0);
                    ushort extErr = Convert.ToUInt16(mo["ExtendedDetectedErrorState"] ?? (ushort)0);

                    if (workOffline) { isOffline = true; offlineReasons.Add("WMI:WorkOffline"); }
                    // Both status 7 ("Offline") and status 2 ("Unknown" in MapWmiPrinterStatus)
                    // count as offline.
                    if (printerStatus == 7 || printerStatus == 2) { isOffline = true; offlineReasons.Add("WMI:Status=Offline"); }

                    var detail = $"WMI: WorkOffline={workOffline}, Status={printerStatus}({MapWmiPrinterStatus(printerStatus)}), DetErr={detErr}({MapDetectedError(detErr)}), ExtErr={extErr}, Port={portName}";
                    sources.Add(detail);
                }
                else
                {
                    sources.Add("WMI:printer not found");
                }
            }
            catch (Exception ex)
            {
                sources.Add("WMI:ex:" + ex.GetType().Name);
            }

            // ---------- 2) WinSpool PRINTER_INFO_6 ----------
            try
            {
                // If the spooler cannot open the printer, it is marked offline without reading any
                // status bits.
                if (!OpenPrinter(printerName, out var hPrinter, IntPtr.Zero))
                {
                    isOffline = true;
                    offlineReasons.Add("WinSpool:OpenPrinterFailed");
                }
                else
                {
                    try
                    {
                        // This first call passes no buffer and a size of 0 only to learn the
                        // required size in cbNeeded, so its return value is ignored.
                        GetPrinter(hPrinter, LEVEL6, IntPtr.Zero, 0, out var cbNeeded);
                        var buffer = Marshal.AllocHGlobal(cbNeeded);
                        try
                        {
                            // The second call fills the buffer allocated at that size. The buffer
                            // is freed and the handle closed in the finally blocks, whatever the
                            // outcome.
                            if (GetPrinter(hPrinter, LEVEL6, buffer, cbNeeded, out _))
                            {
                                var info = Marshal.PtrToStructure<PRINTER_INFO_6>(buffer);
                                uint s = info.dwStatus;

                                // Only the OFFLINE bit sets isOffline, and the other bits just add
                                // reasons in this fixed order. For example, 0x00000090 gives
                                // offline with "WinSpool:Offline, WinSpool:PaperOut", while
                                // 0x00000010 alone gives "Ready (WinSpool:PaperOut)".
                                if (Has(s, PRINTER_STATUS_OFFLINE)) { isOffline = true; offlineReasons.Add("WinSpool:Offline"); }
                                if (Has(s, PRINTER_STATUS_ERROR)) { offlineReasons.Add("WinSpool:Error"); }
                                if (Has(s, PRINTER_STATUS_PAPER_OUT)) { offlineReasons.Add("WinSpool:PaperOut"); }
                                if (Has(s, PRINTER_STATUS_PAPER_JAM)) { offlineReasons.Add("WinSpool:PaperJam"); }
                                if (Has(s, PRINTER_STATUS_DOOR_OPEN)) { offlineReasons.Add("WinSpool:DoorOpen"); }
                                if (Has(s, PRINTER_STATUS_PAUSED)) { offlineReasons.Add("WinSpool:Paused"); }
                                if (Has(s, PRINTER_STATUS_BUSY)) { offlineReasons.Add("WinSpool:Busy"); }
                                if (Has(s, PRINTER_STATUS_MANUAL_FEED)) { offlineReasons.Add("WinSpool:ManualFeed"); }

                                sources.Add($"WinSpool:0x{s:X8}");
                            }
                            else
                            {
                                // A failed read adds a reason but leaves isOffline unchanged.
                                offlineReasons.Add("WinSpool:GetPrinterFailed");
                                sources.Add("WinSpool:GetPrinterFailed");
                            }
                        }
                        finally { Marshal.FreeHGlobal(buffer); }
                    }
                    finally { ClosePrinter(hPrinter); }
                }
            }
            catch (Exception ex)
            {
                // An exception here also adds a reason without setting isOffline, so the text
                // reads "Ready (WinSpool:Exception)" unless another probe marked the printer
                // offline.
                offlineReasons.Add("WinSpool:Exception");
                sources.Add("WinSpool:ex:" + ex.GetType().Name);
            }

            // ---------- 3) Ping IP (اختياري) ----------
            try
            {
                // The ping only runs for ports named with the IP_ prefix. USB or other local
                // ports, and a null port name, skip this step.
                var ip = TryExtractIpFromPort(portName);
                if (ip != null)
                {
                    using var ping = new Ping();
                    // Ping.Send blocks the caller for up to pingTimeoutMs. Any status other than
                    // Success marks the printer offline.
                    var reply = ping.Send(ip, pingTimeoutMs);
                    if (reply == null || reply.Status != IPStatus.Success)
                    {
                        isOffline = true;
                        offlineReasons.Add($"Ping:{ip}=Unreachable");
                    }
                    sources.Add($"Ping:{ip}={reply?.Status.ToString() ?? "null"}");
                }
            }
            catch (Exception ex)
            {
                sources.Add("Ping:ex:" + ex.GetType().Name);
            }

            // ---------- التجميع ----------
            string statusText;
            // The offline text always lists its reasons. A ready printer shows reasons only when
            // some non-offline condition was found, as in "Ready (WinSpool:Busy)".
            if (isOffline)
            {
                statusText = "Offline";
                if (offlineReasons.Count > 0) statusText += $" ({string.Join(", ", offlineReasons)})";
            }
            else
            {
                statusText = offlineReasons.Count == 0 ? "Ready" : $"Ready ({string.Join(", ", offlineReasons)})";
            }

            return new PrinterStatusInfoModel
            {
                PrinterName = printerName,
                IsOffline = isOffline,
                Text = statusText,
                PortName = portName,
                SourceDetail = string.Join(" | ", sources)
            };
        }

        /// <summary>
        /// Takes a port name of the form IP_ followed by an address, drops the prefix
        /// case-insensitively and cuts everything from the first '#'. So a port ending in "#1"
        /// yields just the address, and any other port name yields null.
        /// </summary>
        private static string? TryExtractIpFromPort(string? portName)
        {
            if (string.IsNullOrWhiteSpace(portName)) return null;
            if (portName.StartsWith("IP_", StringComparison.OrdinalIgnoreCase))
            {
                var rest = portName.Substring(3);
                var hash = rest.IndexOf('#');
                if (hash >= 0) rest = rest.Substring(0, hash);
                return rest;
            }
            return null;
        }

        /// <summary>
        /// Maps Win32_Printer PrinterStatus codes to labels used only in the diagnostic detail.
        /// Codes outside 1 to 7 show as "Unspecified".
        /// </summary>
        private static string MapWmiPrinterStatus(ushort status) => status switch
        {
            1 => "Other",
            2 => "Unknown",
            3 => "Idle",
            4 => "Printing",
            5 => "Warmup",
            6 => "StoppedPrinting",
            7 => "Offline",
            _ => "Unspecified"
        };

        /// <summary>
        /// Maps DetectedErrorState codes to labels for the detail text only. These labels never
        /// affect isOffline, not even 9 ("Offline").
        /// </summary>
        private static string MapDetectedError(ushort err) => err switch
        {
            0 => "Unknown",
            1 => "Other",
            2 => "NoError",
            3 => "LowPaper",
            4 => "NoPaper",
            5 => "LowToner",
            6 => "NoToner",
            7 => "DoorOpen",
            8 => "Jammed",
            9 => "Offline",
            10 => "ServiceRequested",
            11 => "OutputBinFull",
            _ => "Unspecified"
        };

        /// <summary>
        /// Mirrors PRINTER_INFO_6, whose only member is the 32-bit status word read after
        /// GetPrinter at level 6.
        /// </summary>
        private struct PRINTER_INFO_6
        {
            public uint dwStatus;
        }
    }
}
