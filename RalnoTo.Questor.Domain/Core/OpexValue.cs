using System.Globalization;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One value the user entered on an OPEX sheet: its Key (the path of its sheet value, such as
	/// "Offshore/Personnel/Rate"), its Value and, for a yearly value, its Year. The value is held as
	/// a flag, a number or a text, by what the given text reads as.
	/// </summary>
	public class OpexValue : IUserComment
	{
		public OpexValue(string key, string value)
		{
			Properties = new QProperties();
			Properties.CreateProperty("Key", QValueType.Text).Parse(key);
			bool flag;
			double number;
			if (bool.TryParse(value, out flag))
			{
				Properties.CreateProperty("Value", QValueType.Boolean).Parse(flag);
			}
			else if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				Properties.CreateProperty("Value", QValueType.Double).Parse(number);
			}
			else
			{
				Properties.CreateProperty("Value", QValueType.Text).Parse(value);
			}
		}

		/// <summary>
		/// Key, Value and, where set, Year.
		/// </summary>
		public QProperties Properties { get; private set; }

		public string Key
		{
			get { return Properties["Key"].ToString(); }
		}

		public UserComment UserComment { get; set; }

		/// <summary>
		/// A copy that can be changed without changing this value.
		/// </summary>
		public OpexValue Clone()
		{
			OpexValue clone = (OpexValue)MemberwiseClone();
			clone.Properties = (QProperties)Properties.Clone();
			clone.UserComment = (UserComment)UserComment?.Clone();
			return clone;
		}
	}
}
