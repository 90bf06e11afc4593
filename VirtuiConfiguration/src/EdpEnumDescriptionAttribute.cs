/*
 * Tags enum fields with a description and maps between values and descriptions. FindEnumValue
 * parses each name of the enum type and returns the first value whose description, read through
 * FromMember, matches case-insensitively, or null when none does.
 */
using System;

namespace EVTADOR.VIRTUi
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EdpEnumDescriptionAttribute : Attribute
	{
		private string m_description = "";

		public EdpEnumDescriptionAttribute(string description)
		{
			m_description = description;
		}

		public static object FindEnumValue(string newValue, Type enumType)
		{
			object enumValue = null;
			foreach (string itemName in Enum.GetNames(enumType))
			{
				object item = Enum.Parse(enumType, itemName, true);
				if (string.Compare(EdpEnumDescriptionAttribute.FromMember(item), newValue, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					enumValue = item;
					break;
				}
			}
			return enumValue;
		}

		public static string FromMember(object o)
		{
			try
			{
				// Any failure in this reflection chain, such as a field without the attribute or a
				// value whose text names no field, yields an empty string instead of an exception.
				return ((EdpEnumDescriptionAttribute)(o.GetType().GetMember(o.ToString())[0].GetCustomAttributes(typeof(EdpEnumDescriptionAttribute), false)[0])).Description;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public static string FromType(object o)
		{
			try
			{
				// Reads the attribute from the object's type itself rather than from one of its
				// fields.
				return ((EdpEnumDescriptionAttribute)(o.GetType().GetCustomAttributes(typeof(EdpEnumDescriptionAttribute), false)[0])).Description;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}
	}
}
