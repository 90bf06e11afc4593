using System;
using System.Globalization;
using System.Reflection;

namespace EVTADOR.VIRTUi
{
    /// <summary>
    /// Goes on enum fields to map each member to its EDP command text.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class EdpEnumAttribute : System.Attribute
    {
        /// <summary>
        /// Instantiate with the specified edp text.
        /// </summary>
        /// <param name="edpCommandText">The edp command text.</param>
        public EdpEnumAttribute(string edpCommandText)
        {
            m_edpCommandText = edpCommandText;
        }

        private string m_edpCommandText = "";

        /// <summary>
        /// Returns or sets the edp command text
        /// </summary>
        public string EdpCommandText
        {
            get { return m_edpCommandText; }
            set { m_edpCommandText = value; }
        }

        /// <summary>
        /// Static method to get an Edp attribute text associated with a given enumeration member
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string FromMember(object o)
        {
            try
            {
                // This reads the attribute on the member named by ToString; a missing attribute,
                // an unnamed value or a null argument all give an empty string instead of an
                // exception.
                return ((EdpEnumAttribute)o.GetType().GetMember(o.ToString())[0].GetCustomAttributes(typeof(EdpEnumAttribute), false)[0]).EdpCommandText;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Static method to get an Edp attribute text associated with a given enumeration type
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string FromType(object o)
        {
            try
            {
                // This reads the attribute on the argument's own type, not on a member of it; if
                // there is none, the result is an empty string.
                return ((EdpEnumAttribute)o.GetType().GetCustomAttributes(typeof(EdpEnumAttribute), false)[0]).EdpCommandText;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds the enum value.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="enumType">Type of the enum.</param>
        /// <returns></returns>
        public static object FindEnumValue(string newValue, Type enumType)
        {
            object retVal = null;
            // The first member whose command text matches, ignoring case, wins; with no match the
            // result is null, so callers must check for it.
            foreach (String item in Enum.GetNames(enumType))
            {
                object o = Enum.Parse(enumType, item, true);
                if (String.Compare(EdpEnumAttribute.FromMember(o), newValue, true, CultureInfo.InvariantCulture) == 0)
                {
                    retVal = o;
                    break;
                }
            }
            return retVal;
        }
    }
}
