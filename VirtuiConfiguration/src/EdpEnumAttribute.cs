/*
 * Tags enum fields with a command text and maps between enum values and those texts by reflection.
 * FromMember reads the text on a value's field, and FindEnumValue tries every member of an enum
 * type through FromMember until one matches.
 */
using System;

namespace EVTADOR.VIRTUi
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EdpEnumAttribute : Attribute
	{
		private string m_edpCommandText = "";

		public EdpEnumAttribute(string edpCommandText)
		{
			m_edpCommandText = edpCommandText;
		}

		public string EdpCommandText
		{
			get
			{
				return m_edpCommandText;
			}
			set
			{
				m_edpCommandText = value;
			}
		}

		/// <summary>
		/// Finds the field whose name equals the value's ToString; a null value, a field without
		/// this attribute, or text that names no field makes the chain throw, and the catch turns
		/// that into an empty string.
		/// </summary>
		public static string FromMember(object o)
		{
			try
			{
				// Element 0 is enough because an enum field cannot carry multiple instances of this attribute.
				return ((EdpEnumAttribute)(o.GetType().GetMember(o.ToString())[0].GetCustomAttributes(typeof(EdpEnumAttribute), false)[0])).EdpCommandText;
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
				return ((EdpEnumAttribute)(o.GetType().GetCustomAttributes(typeof(EdpEnumAttribute), false)[0])).EdpCommandText;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public static object FindEnumValue(string newValue, Type enumType)
		{
			object enumValue = null;
			foreach (string itemName in Enum.GetNames(enumType))
			{
				object item = Enum.Parse(enumType, itemName, true);
				// The comparison ignores case under the invariant culture, so "abc" finds a member
				// tagged "ABC"; the first match in Enum.GetNames order wins, and null is returned
				// when nothing matches.
				if (string.Compare(EdpEnumAttribute.FromMember(item), newValue, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					enumValue = item;
					break;
				}
			}
        return enumValue;
		}
	}
}
