/*
 * Attribute for classes that holds one string, set only by its constructor and read through Label.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
sealed class LabelAttribute : Attribute
{
	string value;

	public LabelAttribute(string value)
	{
		Label = value;
	}

	public string Label
	{
		get
		{
			return value;
		}
		private set
		{
			this.value = value;
		}
	}
}
