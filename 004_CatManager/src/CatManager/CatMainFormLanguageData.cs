/*
 * Holds the main window's language tag names as constants, so code refers to a tag through a
 * checked member rather than a string literal. Each constant's value is exactly its own name.
 */
namespace CatManager
{
    /// <summary>
    /// The language tags of the main window.
    /// </summary>
    public static class CatMainFormLanguageData
    {
        /// <summary>
        /// Covers the sign-in and sign-out buttons and their tips, the signed-in and refresh texts,
        /// and the window title. It also covers the SetDateTime, Languages, Manual and About
        /// submenus, the data import button, and the tips for connection, user name, device and no
        /// device.
        /// </summary>
        public static class Tag
        {
            /// <summary>
            /// Changing a constant's value changes which tag is asked for. Renaming only the
            /// constant leaves the requested tag the same.
            /// </summary>
            public const string eMainFormSignOutButton10366 = "eMainFormSignOutButton10366";
            public const string eMainFormSignOutTip10367 = "eMainFormSignOutTip10367";
            public const string eCatFormSignedIn10368 = "eCatFormSignedIn10368";
            public const string eMainFormSignInButton10114 = "eMainFormSignInButton10114";
            public const string eMainFormSignInTip10391 = "eMainFormSignInTip10391";
            public const string eCatFormSignInRefresh10369 = "eCatFormSignInRefresh10369";
            public const string eCatFormTitle10370 = "eCatFormTitle10370";
            public const string eMainFormSetDateTimeSubMenu10111 = "eMainFormSetDateTimeSubMenu10111";
            public const string eMainFormConnectionTips10388 = "eMainFormConnectionTips10388";
            public const string eMainFormLanguagesSubMenu10112 = "eMainFormLanguagesSubMenu10112";
            public const string eMainFormManualSubMenu10374 = "eMainFormManualSubMenu10374";
            public const string eMainFormManualTips10375 = "eMainFormManualTips10375";
            public const string eMainFormAboutSubMenu10110 = "eMainFormAboutSubMenu10110";
            public const string eMainFormUserNameTips10376 = "eMainFormUserNameTips10376";
            public const string eMainFormDataImportSoftwareButton10386 = "eMainFormDataImportSoftwareButton10386";
            public const string eCatFormDeviceTips10378 = "eCatFormDeviceTips10378";
            public const string eCatFormNoDeviceTips10379 = "eCatFormNoDeviceTips10379";
        }
    }
}
