using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EldeRex.Infrastructure.Networking;

/// <summary>
/// Reads the server's dates as ISO 8601 text, keeping their kind, and writes them back the same
/// way.
/// </summary>
public class DateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => DateTime.Parse(reader.GetString()!, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.ToString("O", CultureInfo.InvariantCulture));
}
