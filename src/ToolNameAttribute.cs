/*
 * Marks a class with a name string that GetToolName returns.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
sealed class ToolNameAttribute : Attribute
{
    string name;
    public ToolNameAttribute(string value)
    {
        SetName(value);
    }
    public string GetToolName() { return name; }
    void SetName(string value) { name = value; }
}
