namespace CatManager.ValidationForm.ValidationFormData
{
    /// <summary>
    /// Shared state for one validation run. The singleton is created on first access and never
    /// discarded, so Clear is how a new run starts from empty state.
    /// </summary>
    public class ValidationFormData
    {
         //the singleton instance variable 
        static ValidationFormData instance = null;

        /// <summary>
        /// constructor to do initialisation 
        /// </summary>
        private ValidationFormData()
        {
            Status = false;
            Cancel = false;
            LastFileTimeStamp = string.Empty;

            valData = new ValidationData.ValidationData();
            calData = new CalibrationData.CalibrationData();
            ErrorMessage = "";
        }

        //property to return the singleton instance
        public static ValidationFormData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ValidationFormData();
                }
                return instance;
            }
        }

        /// <summary>
        /// a public method to clear the singleton instance
        /// </summary>
        public void Clear()
        {
            // valData and calData are cleared in place, so references already taken from the
            // ValidationData and CalibrationData properties see the cleared state. An object
            // assigned through those setters is the one that gets cleared.
            Status = false;
            Cancel = false;
            LastFileTimeStamp = string.Empty;
            ErrorMessage = "";
            valData.Clear();
            calData.Clear();
        }

        private bool validStatus ;                              //tells us whether the validation process was sucessful or not
        private bool cancelStatus;                              //tells us whether the user cancelled the validation
        private string lastFileTimeStamp;                       //we retrieve this value when we do a last validation. It holds the file timestamp from the file read so 
                                                                //we can check that the file has been updated since we last checked it.
        private CalibrationData.CalibrationData calData;        //holds all the calibration data
        private ValidationData.ValidationData valData;          //holds all the validation data
        private string errorMessage;         //holds the general error message


        //property to tell us the outcome of the validation
        public bool Status
        {
            get { return validStatus; }
            set { validStatus = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        //property to tell us whether validation was cancelled 
        public bool Cancel
        {
            get { return cancelStatus; }
            set { cancelStatus = value; }
        }

        //property to hold the timestamp of the last file read
        public string LastFileTimeStamp
        {
            get { return lastFileTimeStamp; }
            set { lastFileTimeStamp = value; }
        }

        //retrieve validation data
        public ValidationData.ValidationData ValidationData
        {
            get { return valData; }
            set { valData = value; }
        }

        //retrieve calibration data
        public CalibrationData.CalibrationData CalibrationData
        {
            get { return calData; }
            set { calData = value; }
        }

    }
}
