namespace gdml.Attributes
{
	/// <summary>
	/// Defines if the attribute has to be set (required), can optionally or can't be set (such as: a grandparent spindle MnTDrive attribute is prohibited)
	/// </summary>
	public enum Use
	{
		Optional,
		Prohibited,
		Required
	}
}
