using System;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// Lets an enum value give its EDP command text as value.FromMember().
	/// </summary>
	public static class EdpEnumExtensions
	{
		public static string FromMember(this Enum value)
		{
			return EdpEnumAttribute.FromMember(value);
		}
	}
}
