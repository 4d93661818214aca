/*
 * Rewrites the OpenAPI schema of every byte[] as an array of 32-bit integers, matching
 * ByteArrayConverter, which writes each byte as its own JSON number rather than one string.
 */
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Service.Utils.Converters
{
    /// <summary>
    /// Конвертер, связывающий ByteArrayConverter со Swagger
    /// </summary>
    public class ByteArraySchemaFilter : ISchemaFilter
    {
        public void Apply(OpenApiSchema schema, SchemaFilterContext context)
        {
            // Only exact byte[] is changed; every other type passes through untouched.
            if (context.Type == typeof(byte[]))
            {
                schema.Type = "array";
                schema.Items = new OpenApiSchema
                {
                    Type = "integer",
                    Format = "int32"
                };
                // Clear the format (e.g. "binary")
                schema.Format = null;
            }
        }
    }
}
