namespace CatManager.SoftwareForm.SoftwareFormData
{
    // Handle common process data.
    public class SoftwareFormData
    {
        // Static instance.
        static SoftwareFormData mInstance;

        // Status.
        private bool mStatus;

        // Constructor.
        private SoftwareFormData()
        {
            // Status.
            mStatus = false;
        }

        // Status.
        public bool Status
        {
            get
            {
                return mStatus;
            }
            set
            {
                mStatus = value;
            }
        }

        // Clear.
        public  void Clear()
        {
            // Resets the flag to false, the same value the constructor sets.
            mStatus = false;
        }

        // Access singleton.
        public static SoftwareFormData Instance
        {
            // Created on first access and kept for the life of the process, so every caller shares
            // the one status flag.
            get
            {
                // Check for existing class.
                if (mInstance == null)
                {
                    // Create new class.
                    mInstance = new SoftwareFormData();
                }

                // Return the instance.
                return mInstance;
            }
        }
    }
}
