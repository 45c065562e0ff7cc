namespace RalnoTo.Questor.Lng.MarineInfrastructure
{
	/// <summary>
	/// How LNG tankers berth at an LNG plant's marine facilities; kept on the plant as its
	/// MarineInfrastructureBerthType number, which picks the plant's picture on the schematic.
	/// </summary>
	public enum LngMarineInfrastructureBerthType
	{
		Default = 0,
		Jetty = 1,
		SubmergedLine = 2
	}
}
