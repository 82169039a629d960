using System;
using System.Text;




namespace LorbeBex.Exceptions
{
	#region Documentation Tags
	/// <summary>
	/// The exception that is thrown when an enum encounters an unexpected value.
	/// </summary>
	#endregion
	public class EnumValueNotSupportedException : NotSupportedException
	{
		public EnumValueNotSupportedException(IComparable clrEnum, string memberName, string message, Exception innerException)
			: base(message ?? GetMessage(clrEnum, memberName), innerException)
		{
		}

		#region Documentation Tags
		/// <summary>
		/// Constructs a message to use for this exception.
		/// </summary>
		/// <param name="clrEnum">The enum value that is the context of this message.</param>
		/// <param name="memberName">[OPTIONAL] Name of the member that is Not Supported; omitted from the message when null.</param>
		/// <returns>string</returns>
		#endregion
        private static string GetMessage(IComparable clrEnum, string memberName)
		{
            // The format puts the value at {1} and the type name at {0}, so the text reads value
            // first, e.g. "Unexpected or Not Supported enum value 'Red' for enum of type Color".
            StringBuilder messageBuilder = new StringBuilder()
                .AppendFormat("Unexpected or Not Supported enum value '{1}' for enum of type {0}"
                , clrEnum.GetType().Name, clrEnum);

			// A null member name adds nothing; an empty string still adds the member clause.
			if (memberName != null)
            { messageBuilder.AppendFormat("; member name: '{0}'", memberName); }

            // The period is always appended last, after the optional member clause.
            return messageBuilder.Append('.').ToString();
		}
	}
}
