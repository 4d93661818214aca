using Newtonsoft.Json;
using System;

namespace Service.Utils.Converters
{
    /// <summary>
    /// Конвертер, преобразующий byte[] в массив целых чисел(byte[] -> int[])
    /// Реализован для кода доступа (ConfigCorrect) конфигурационного файла etCFG
    /// </summary>
    public class ByteArrayConverter : JsonConverter<byte[]>
    {
        /// <summary>
        /// Write-only: reading is left to the default byte[] handling.
        /// </summary>
        public override bool CanRead => false;

        /// <summary>
        /// Never called while CanRead is false.
        /// </summary>
        public override byte[]? ReadJson(JsonReader reader, Type objectType, byte[]? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        /// <summary>
        /// Writes bytes as a JSON number array, for example [1,2,255], instead of the default
        /// base64 string.
        /// </summary>
        public override void WriteJson(JsonWriter writer, byte[]? value, JsonSerializer serializer)
        {
            // Null and empty both become [], so null is not kept as JSON null.
            if (value == null || value.Length == 0)
            {
                // Handle null or empty byte array
                writer.WriteStartArray();
                writer.WriteEndArray();
            }
            else
            {
                writer.WriteStartArray();
                foreach (byte item in value)
                {
                    // Each byte is written as a number from 0 to 255.
                    writer.WriteValue(item);
                }
                writer.WriteEndArray();
            }
        }
    }
}
