using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// Runs a component's QValueCalculation methods, in the order they are declared, each on the
	/// property of its first name in the component's current property set.
	/// </summary>
	public class TechnicalCalculationManager
	{
		private class Calculation
		{
			public MethodInfo Method;
			public string[] Names;
		}

		private readonly object _component;
		private readonly Func<QProperties> _properties;
		private readonly Func<QValue, object> _createArgs;
		private readonly List<Calculation> _calculations;

		internal TechnicalCalculationManager(object component, Func<QProperties> properties, Func<QValue, object> createArgs)
		{
			_component = component;
			_properties = properties;
			_createArgs = createArgs;
			_calculations = component.GetType()
				.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.IsDefined(typeof(QValueCalculationAttribute)))
				.OrderBy(m => m.MetadataToken)
				.Select(m => new Calculation { Method = m, Names = m.GetCustomAttribute<QValueCalculationAttribute>().Names })
				.ToList();
		}

		/// <summary>
		/// Runs every calculation.
		/// </summary>
		public void Calculate()
		{
			foreach (Calculation calculation in _calculations)
			{
				Run(calculation);
			}
		}

		/// <summary>
		/// Runs the calculation of the named property and those that depend on it, and returns
		/// the values they calculated.
		/// </summary>
		public QValueList Calculate(string name)
		{
			QValueList result = new QValueList();
			foreach (Calculation calculation in _calculations.Where(c => c.Names.Contains(name)))
			{
				result.Add(Run(calculation));
			}
			return result;
		}

		private QValue Run(Calculation calculation)
		{
			QValue result = _properties()[calculation.Names[0]];
			calculation.Method.Invoke(_component, new object[] { _createArgs(result) });
			return result;
		}
	}
}
