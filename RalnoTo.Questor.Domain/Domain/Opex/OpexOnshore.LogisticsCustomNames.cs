using System;
using FarPoint.Win.Spread;
namespace RalnoTo.Questor.Domain.Opex
{
	/// <summary>
	/// Implements the specifics of an onshore operating expenditure calculation.
	/// </summary>
	public sealed partial class OpexOnshore : OpexBase
	{
		/// <summary>
		/// Gets the name of the property that specifies how a given personnel type is transported.
		/// </summary>
		/// <param name="personnelType">Type of the personnel.</param>
		/// <returns>Name of the personnel transport method property.</returns>
		private string PersonnelTransportMethodCustomName(PersonnelType personnelType)
		{
			switch (personnelType)
			{
				case PersonnelType.Expat:
					// The returned strings are lookup keys for stored settings, so they must match
					// the stored names exactly, including the "Mngt" and "Other" abbreviations.
					return "Expat_Method";
				case PersonnelType.Management:
					return "Mngt_Method";
				case PersonnelType.OtherLabour:
					return "Other_Method";
				default:
					// Any enum value outside the three listed categories, including a newly added
					// member or a cast integer, fails here instead of yielding a setting name;
					// each of the four personnel lookups must be extended together.
					throw new ArgumentOutOfRangeException("personnelType", personnelType, "Unexpected personnel type.");
			}
		}
		/// <summary>
		/// Gets the name of the property that specifies the number of men for a given personnel type.
		/// </summary>
		/// <param name="personnelType">Type of the personnel.</param>
		/// <returns>Name of the number of men property.</returns>
		private string PersonnelNumberOfMenCustomName(PersonnelType personnelType)
		{
			switch (personnelType)
			{
				case PersonnelType.Expat:
					return "Expat_Number_of_Men";
				case PersonnelType.Management:
					return "Mngt_Number_of_Men";
				case PersonnelType.OtherLabour:
					return "Other_Number_of_Men";
				default:
					throw new ArgumentOutOfRangeException("personnelType", personnelType, "Unexpected personnel type.");
			}
		}
		/// <summary>
		/// Gets the name of the property that specifies the rotation frequency for a given personnel type.
		/// </summary>
		/// <param name="personnelType">Type of the personnel.</param>
		/// <returns>Name of the personnel type rotation frequency property.</returns>
		private string PersonnelTypeRotationFrequencyCustomName(PersonnelType personnelType)
		{
			// The frequency and distance names share the prefix used by the method and headcount
			// names, so renaming a prefix means changing all four personnel lookups.
			switch (personnelType)
			{
				case PersonnelType.Expat:
					return "Expat_Freq";
				case PersonnelType.Management:
					return "Mngt_Freq";
				case PersonnelType.OtherLabour:
					return "Other_Freq";
				default:
					throw new ArgumentOutOfRangeException("personnelType", personnelType, "Unexpected personnel type.");
			}
		}
		/// <summary>
		/// Gets the name of the property that specifies the rotation distance for a given personnel type.
		/// </summary>
		/// <param name="personnelType">Type of the personnel.</param>
		/// <returns>Name of the personnel type rotation distance property.</returns>
		private string PersonnelTypeRotationDistanceCustomName(PersonnelType personnelType)
		{
			switch (personnelType)
			{
				case PersonnelType.Expat:
					return "Expat_Dist";
				case PersonnelType.Management:
					return "Mngt_Dist";
				case PersonnelType.OtherLabour:
					return "Other_Dist";
				default:
					throw new ArgumentOutOfRangeException("personnelType", personnelType, "Unexpected personnel type.");
			}
		}
		/// <summary>
		/// Gets the name of the property that specifies the number of vehicles for a given vehicle type.
		/// </summary>
		/// <param name="vehicleType">Type of the vehicle.</param>
		/// <returns>Name of the number of vehicles property.</returns>
		private string NumberOfVehiclesCustomName(VehicleType vehicleType)
		{
			switch (vehicleType)
			{
				case VehicleType.Car:
					// The vehicle names follow a different pattern from the personnel names: a
					// "NumberOf" prefix with a plural type suffix.
					return "NumberOfCars";
				case VehicleType.Pickup4WD:
					return "NumberOfPickup4WDs";
				case VehicleType.Truck:
					return "NumberOfTrucks";
				default:
					// Vehicle types outside Car, Pickup4WD and Truck throw rather than returning a
					// name.
					throw new ArgumentOutOfRangeException("vehicleType", vehicleType, "Unexpected vehicle type.");
			}
		}
	}
}
