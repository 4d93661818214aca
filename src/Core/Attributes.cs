using System;

namespace Service.Core;

/// <summary>
/// Объекты данного типа будут определены в БД как First Class Citizen с заменой Id на ObjectId
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Enum)]
public class DbEnum : Attribute
{
}

/// <summary>
/// Enum для включения в результат rest метода
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Enum)]
public class JsEnum : Attribute
{
}

/// <summary>
/// Field for include in output of rest service method
/// </summary>
[AttributeUsage(AttributeTargets.Field)]    
public class JsStatic : Attribute
{
}

/// <summary>
/// Flat parameters of rest service method
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class JsFlatParameters : Attribute
{
}

/// <summary>
/// Marks classes or methods to leave out of the rest output.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class JsIgnore : Attribute
{
}

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class JsComment : Attribute
{
    /// <summary>
    /// The comment text is not stored by the attribute.
    /// </summary>
    public JsComment(string comment)
    {


    }
}
