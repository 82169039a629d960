using System;
using LorbeBex.CommonData;

namespace CatManager.CatEvent
{
	// ãƒ¦ãƒ¼ã‚¶ç·¨é›†æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// <summary>
    /// ãƒ¦ãƒ¼ã‚¶ç·¨é›†æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// </summary>
	public class UserEventArgs : EventArgs
	{
        /// <summary>
        /// ãƒ¦ãƒ¼ã‚¶ç·¨é›†æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
        /// </summary>
        public User mUser;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="user">ãƒ¦ãƒ¼ã‚¶ç·¨é›†æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ</param>
		public UserEventArgs( User user )
		{
			// The user is stored as passed, without a null check.
			mUser = user;
		}
	}

	// ã‚µã‚¤ã‚ºå¤‰æ›´ã‚¤ãƒ™ãƒ³ãƒˆ
    /// <summary>
    /// ã‚µã‚¤ã‚ºå¤‰æ›´ã‚¤ãƒ™ãƒ³ãƒˆ
    /// </summary>
	public class SizeEventArgs : EventArgs
	{
        /// <summary>
        /// ã‚µã‚¤ã‚º
        /// </summary>
        public float mfSize;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="fSize">ã‚µã‚¤ã‚º</param>
        public SizeEventArgs(float fSize)
		{
			// Any float is accepted; no range is enforced here.
			mfSize = fSize;
		}
	}

	// ãƒ•ã‚£ãƒ«ã‚¿å¤‰æ›´æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// <summary>
    /// ãƒ•ã‚£ãƒ«ã‚¿å¤‰æ›´æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// </summary>
	public class FilterEventArgs : EventArgs
	{
        /// <summary>
        /// ãƒ•ã‚£ãƒ«ã‚¿æ–‡å­—åˆ—
        /// </summary>
        public string mszText;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="szText">ãƒ•ã‚£ãƒ«ã‚¿æ–‡å­—åˆ—</param>
		public FilterEventArgs( string szText )
		{
			// The filter text is not checked; null or empty reaches handlers unchanged.
			mszText = szText;
		}
	}

	// æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿å¤‰æ›´æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// <summary>
    /// æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿å¤‰æ›´æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// </summary>
	public class DateRangeEventArgs : EventArgs
	{
        /// <summary>
        /// æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿ã®æœ€å°å€¤
        /// </summary>
        public DateTime mFrom;
        /// <summary>
        /// æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿ã®æœ€å¤§å€¤
        /// </summary>
        public DateTime To;
        /// <summary>
        /// ãƒ•ã‚£ãƒ«ã‚¿æœ‰åŠ¹æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
        /// </summary>
        public bool mbRange;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="from">æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿ã®æœ€å°å€¤</param>
        /// <param name="to">æ—¥æ™‚ãƒ•ã‚£ãƒ«ã‚¿ã®æœ€å¤§å€¤</param>
        /// <param name="bRange">ãƒ•ã‚£ãƒ«ã‚¿æœ‰åŠ¹æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ</param>
		public DateRangeEventArgs( DateTime from, DateTime to, bool bRange )
		{
			// The constructor does not check that from precedes to. The end field is To, without
			// the m prefix the other fields use.
			mFrom = from;
			To = to;
			// mbRange is stored apart from the dates; nothing here ties the flag to their values.
			mbRange = bRange;
		}
	}

    /// <summary>
    /// ãƒ¡ãƒƒã‚»ãƒ¼ã‚¸è¡¨ç¤ºä¸­ã®ã‚¤ãƒ™ãƒ³ãƒˆ
    /// </summary>
	public class MessageTextEventArgs : EventArgs
	{
        /// <summary>
        /// ãƒ¡ãƒƒã‚»ãƒ¼ã‚¸æ–‡å­—åˆ—
        /// </summary>
        public string mszText;
        /// <summary>
        /// ãƒ¡ãƒƒã‚»ãƒ¼ã‚¸æ–‡å­—è‰²
        /// </summary>
        public System.Drawing.Color mColor;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="szText">ãƒ¡ãƒƒã‚»ãƒ¼ã‚¸æ–‡å­—åˆ—</param>
        /// <param name="color">ãƒ¡ãƒƒã‚»ãƒ¼ã‚¸æ–‡å­—è‰²</param>
		public MessageTextEventArgs( string szText, System.Drawing.Color color )
		{
            // Neither the text nor the colour is validated before handlers get them.
            mszText = szText;
            mColor = color;
		}
	}

	/// <summary>
	/// æ—¥æ™‚ãƒ•ã‚©ãƒ¼ãƒ‘ãƒƒãƒˆå¤‰æ›´æ™‚ã®ã‚¤ãƒ™ãƒ³ãƒˆ
	/// </summary>
	public class DateTimeEventArgs : EventArgs
	{
		/// <summary>
		/// å¤‰æ›´å‰æ—¥æ™‚ãƒ•ã‚©ãƒ¼ãƒ‘ãƒƒãƒˆ
		/// </summary>
		public DateFormat mOldFormat;
		/// <summary>
		/// å¤‰æ›´å¾Œæ—¥æ™‚ãƒ•ã‚©ãƒ¼ãƒ‘ãƒƒãƒˆ
		/// </summary>
		public DateFormat mNewFormat;

		/// <summary>
		/// ã‚¿ã‚¤ãƒ ã‚¾ãƒ¼ãƒ³å¤‰æ›´å‰æ—¥æ™‚
		/// </summary>
		public string mOldTimeZone;
		/// <summary>
		/// ã‚¿ã‚¤ãƒ ã‚¾ãƒ¼ãƒ³å¤‰æ›´å¾Œæ—¥æ™‚
		/// </summary>
		public string mNewTimeZone;

        /// <summary>
        /// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
        /// </summary>
        /// <param name="oldFormat">å¤‰æ›´å‰æ—¥æ™‚ãƒ•ã‚©ãƒ¼ãƒ‘ãƒƒãƒˆ</param>
        /// <param name="newFormat">å¤‰æ›´å¾Œæ—¥æ™‚ãƒ•ã‚©ãƒ¼ãƒ‘ãƒƒãƒˆ</param>
        /// <param name="szOldTimeZone">ã‚¿ã‚¤ãƒ ã‚¾ãƒ¼ãƒ³å¤‰æ›´å‰æ—¥æ™‚</param>
        /// <param name="szNewTimeZone">ã‚¿ã‚¤ãƒ ã‚¾ãƒ¼ãƒ³å¤‰æ›´å¾Œæ—¥æ™‚</param>
        public DateTimeEventArgs( DateFormat oldFormat, DateFormat newFormat, string szOldTimeZone, string szNewTimeZone )
		{
			// Old and new values travel together so a handler can compare them. Nothing requires
			// them to differ, and the time zones are unvalidated strings.
			mOldFormat = oldFormat;
			mNewFormat = newFormat;
			mOldTimeZone = szOldTimeZone;
			mNewTimeZone = szNewTimeZone;
		}
	}
}
