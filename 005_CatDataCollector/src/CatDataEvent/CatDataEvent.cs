using System;

namespace CatDataCollector.CatDataEvent
{
    public class CatDataEvent
    {
        /// <summary>
        /// Raised by the data filter dialog after it has saved the selection.
        /// </summary>
        public delegate void DisplayEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised by the reference panel with the three texts entered.
        /// </summary>
        public delegate void ReferenceEventHandler(object sender, ReferenceEventArgs e);

        public class ReferenceEventArgs : EventArgs
        {
            public string mszLogReference;
            public string mszPlantNumber;
            public string mszFreeText;

            public ReferenceEventArgs(string logReference, string plantNumber, string freeText)
            {
                mszLogReference = logReference;
                mszPlantNumber = plantNumber;
                mszFreeText = freeText;
            }
        }
    }
}
