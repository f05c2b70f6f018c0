// Stand-in for Volo.Abp.Data (not served here): the connection string name attribute and the
// common table prefix.
using System;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class)]
public class ConnectionStringNameAttribute : Attribute
{
    public string Name { get; }

    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }
}

public static class AbpCommonDbProperties
{
    public static string DbTablePrefix { get; set; } = "Abp";
}
