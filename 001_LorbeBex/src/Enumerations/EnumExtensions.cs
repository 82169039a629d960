using System;
using System.ComponentModel;
using System.Reflection;




namespace LorbeBex.Enumerations
{
    #region Documentation Tags
    /// <summary>
    /// Provides custom methods to work with enumeration types.
    /// </summary>
    #endregion
    public static class EnumExtensions
    {
        #region Documentation Tags
        /// <summary>
        /// Returns the description of this enum, if given, else null.
        /// </summary>
        /// <returns>
        /// The description of this <paramref name="value"/>, or null if no 
        /// <see cref="DescriptionAttribute"/> is defined for this <paramref name="value"/>.
        /// </returns>
        #endregion
        public static string GetDescription(this Enum value)
        {
            var enumType = value.GetType();
            // Enum.GetName returns null when the value matches no defined member, such as an
            // undefined cast or a combined flags value; those fall through to null.
            string name = Enum.GetName(enumType, value);

            if (name != null)
            {
                var fieldInfo = enumType.GetField(name);

                // A field without a DescriptionAttribute yields null rather than the member name.
                if (fieldInfo != null && Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    return attribute.Description;
                }
            }

            return null;
        }
    }
}
