using System;
using System.Globalization;
using System.Reflection;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Description attached to an EDP enumeration member
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EdpEnumDescriptionAttribute : Attribute
	{
		/// <summary>
		/// Instantiate with the specified description.
		/// </summary>
		/// <param name="description"></param>
		public EdpEnumDescriptionAttribute(string description)
		{
			m_description = description;
		}

		private string m_description = "";

		/// <summary>
		/// Returns or sets the description
		/// </summary>
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Finds the enum value whose description matches the given text.
		/// </summary>
		/// <param name="newValue"></param>
		/// <param name="enumType"></param>
		/// <returns></returns>
		public static object FindEnumValue(string newValue, Type enumType)
		{
			object retVal = null;
			foreach (String item in Enum.GetNames(enumType))
			{
				object o = Enum.Parse(enumType, item, true);
				// The match ignores case with the invariant culture; members without a description
				// yield an empty string, so they match only an empty newValue.
				if (String.Compare(EdpEnumDescriptionAttribute.FromMember(o), newValue, true, CultureInfo.InvariantCulture) == 0)
				{
					retVal = o;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Static method to get an Edp attribute description.
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public static string FromMember(object o)
		{
			try
			{
				// A missing attribute, a value with no named member, or a null argument all give
				// an empty string.
				return ((EdpEnumDescriptionAttribute)o.GetType().GetMember(o.ToString())[0].GetCustomAttributes(typeof(EdpEnumDescriptionAttribute), false)[0]).Description;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Static method to get an Edp attribute description associated w/ given enumeration type
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public static string FromType(object o)
		{
			try
			{
				return ((EdpEnumDescriptionAttribute)o.GetType().GetCustomAttributes(typeof(EdpEnumDescriptionAttribute), false)[0]).Description;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
