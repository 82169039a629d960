/*
 * Carries the settings of a text search in an event: case and whole-word matching, direction, a
 * column and the search text. The one-argument constructor turns both matching options off,
 * searches forwards and takes the column from the decoded string table.
 */
using System;

namespace CatLanguage.LanguageEvent {
    public class FindEventArgs : EventArgs {
        public bool mbMatchCase;
        public bool mbMatchWholeWord;
        public bool mbForwards;
        public string mszText;
        public string mszColumn;

        public FindEventArgs(string szText) {
            mbMatchCase = false;
            mbMatchWholeWord = false;
            mbForwards = true;
            mszColumn = EmbeddedResources.StringDecoder.DecodeString( 1 );
            mszText = szText;
        } // FindEventArgs(...)

        public FindEventArgs(bool bMatchCase, bool bMatchWholeWord, bool bForwards, string szColumn, string szText) {
            mbMatchCase = bMatchCase;
            mbMatchWholeWord = bMatchWholeWord;
            mbForwards = bForwards;
            mszColumn = szColumn;
            mszText = szText;
        } // FindEventArgs(...)
    } // public class FindEventArgs

} // namespace CatLanguage.LanguageEvent
