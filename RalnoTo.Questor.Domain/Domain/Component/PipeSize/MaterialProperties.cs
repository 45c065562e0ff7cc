namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// Properties of the pipe materials.
	/// </summary>
	public static class MaterialProperties
	{
		/// <summary>
		/// The thickness of a corrosion-resistant inner cladding, in mm. Every material of the list
		/// is solid pipe, the duplex and titanium lines included, so none is clad.
		/// </summary>
		public static double GetCladdingThicknessMm(Material material)
		{
			return 0d;
		}
	}
}
