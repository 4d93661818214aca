namespace Service.Core;

/// <summary>
/// A single value sent as a JSON object, e.g. {"value":"Unauthorized"}.
/// </summary>
public class ValuePack<T>
{
    public T Value { get; set; }

    public ValuePack(T value)
    {
        Value = value;
    }
}
