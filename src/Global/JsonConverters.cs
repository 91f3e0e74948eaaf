/*
 * These converters let string properties accept JSON booleans, numbers or date texts. Each one
 * normalizes the value into a string on read and writes it back as a typed JSON value. All of them
 * derive from JsonConverter<string>, so they only apply to string-typed properties. Bool and int
 * handling goes through the ValidBool, ValidInt and TrueFalse extension methods.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Globalization;
using BlazorCore.Extensions;

namespace galteVio.Shared.Global
{
    public class BoolStringConverter : JsonConverter<string>
    {
        /// <summary>
        /// A true or false token is turned into text with TrueFalse. A string token is returned
        /// unchanged, and a null token yields "false". A number token makes GetString throw.
        /// </summary>
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // True/False in string umwandeln
            if (reader.TokenType == JsonTokenType.True)
                return true.TrueFalse();

            if (reader.TokenType == JsonTokenType.False)
                return false.TrueFalse();

            //ansonsten normal behandeln
            return reader.GetString() ?? "false";
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            // The stored text is parsed with falseOnInvalid set and written as a JSON boolean, not
            // a string.
            var parsed = value.ValidBool(falseOnInvalid: true);
            writer.WriteBooleanValue(parsed);
        }
    }

    public class BoolConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // True/False in string umwandeln
            if (reader.TokenType == JsonTokenType.True)
                return "true";

            if (reader.TokenType == JsonTokenType.False)
                return "false";

            //ansonsten normal behandeln
            var value = reader.GetString() ?? "false";
            // String input is parsed and rendered with bool.ToString, giving "True" or "False"
            // with a capital letter. Token input returns lowercase text.
            return value.ValidBool().ToString();
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            var parsed = value.ValidBool();
            writer.WriteBooleanValue(parsed);
        }
    }

    public class IntConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Zahl zu String machen
            if (reader.TokenType == JsonTokenType.Number)
            {
                // Whole numbers within long range come back as written, for example 42 becomes
                // "42". Fractions or larger values fall through to the double path.
                if (reader.TryGetInt64(out var l))
                    return l.ToString();

                // The cast truncates toward zero, so 3.9 becomes "3" and -3.9 becomes "-3".
                if (reader.TryGetDouble(out var d))
                    return ((long)d).ToString();
            }
            var value = reader.GetString() ?? "0";
            return value.ValidInt().ToString();
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            var parsed = value.ValidInt();
            writer.WriteNumberValue(parsed);
        }
    }

    public class DateTimeConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Wenn Datum numeric (2026-03-17)
            if (reader.TokenType == JsonTokenType.Number)
            {
                // A numeric date is returned as invariant number text, for example 45000 stays
                // "45000". It is not turned into a date.
                if (reader.TryGetDouble(out var d))
                    return d.ToString(CultureInfo.InvariantCulture);
            }

            // A null token becomes empty text. No parse accepts empty text, so the fallback
            // returns it unchanged.
            var text = reader.GetString() ?? "";

            // 1. ISO-Format ("yyyy-MM-dd") schnell prüfen
            if (DateTime.TryParse(text,CultureInfo.InvariantCulture, out var dt))
            {
                // The cultures are tried in order and the first one that accepts the text wins.
                // Every success is normalized to yyyy-MM-dd.
                return dt.ToString("yyyy-MM-dd");
            }

            // 2. US-Format ("MM/dd/yyyy") schnell prüfen
            if (DateTime.TryParse(text, CultureInfo.GetCultureInfo("en-US"), out dt))
            {
                return dt.ToString("yyyy-MM-dd");
            }

            // 3. DE-Format ("dd.MM.yyyy") schnell prüfen
            if (DateTime.TryParse(text, CultureInfo.GetCultureInfo("de-DE"), out dt))
            {
                return dt.ToString("yyyy-MM-dd");
            }

            // 4. Fallback: gespeicherten Text unverändert zurückzugeben
            
            return text.Trim() ?? new DateTime(1970,1,1).ToString("yyyy-MM-dd");
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            // The date text is written as it is, so Read gets it back as "yyyy-MM-dd".
            writer.WriteStringValue(value);
        }
    }
}
