/*
 * Logs an HTTP call in two steps. BeginHttpCallAsync returns a Guid that must be passed to
 * EndHttpCallAsync along with the response body. Either body may be null.
 */
namespace Service.CoreCustomization.Logging
{
    public interface IHttpCallLogger
    {
        Task<Guid> BeginHttpCallAsync(
            string httpMethod,
            string requestUrl,
            string? requestBody,
            string controllerName,
            string actionName,
            CancellationToken cancellationToken = default);

        Task EndHttpCallAsync(
            Guid logId,
            string? responseBody,
            CancellationToken cancellationToken = default);
    }
}
