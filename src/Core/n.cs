namespace Service.Core;

/// <summary>
/// A single value sent as a JSON object, e.g. {"value":"Unauthorized"}.
/// </summary>
public class n<T>
{
    public T Value { get; set; }

    public n(T value)
    {
        Value = value;
    }
}
