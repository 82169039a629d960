/*
 * Holds a magnitude and a phase for each of six channels as plain get/set properties over private
 * fields, with no validation or conversion. Magnitudes are float and phases are uint, so a phase
 * can never be negative. GetMagnitude maps a 1-based channel number to the matching magnitude
 * field and returns 0.0f for any other number.
 */
namespace CatManager.ValidationMessage
{
    public class LocateVector
    {
        /// <summary>
        /// All twelve fields keep their default values of 0.0f and 0 until a setter assigns them,
        /// because the constructor sets nothing.
        /// </summary>
        private float ch1Magnitude;
        private uint ch1Phase;
        private float ch2Magnitude;
        private uint ch2Phase;
        private float ch3Magnitude;
        private uint ch3Phase;
        private float ch4Magnitude;
        private uint ch4Phase;
        private float ch5Magnitude;
        private uint ch5Phase;
        private float ch6Magnitude;
        private uint ch6Phase;

        public LocateVector()
        {

        }

        /// <summary>
        /// Setters store the value exactly as given. Any float, including negative values or NaN,
        /// is kept unchecked.
        /// </summary>
        public float CH1Magnitude
        {
            get
            {
                return this.ch1Magnitude;
            }

            set
            {
                this.ch1Magnitude = value;
            }
        }

        /// <summary>
        /// The full uint range is accepted, and no upper bound is applied to the phase.
        /// </summary>
        public uint CH1Phase
        {
            get
            {
                return this.ch1Phase;
            }

            set
            {
                this.ch1Phase = value;
            }
        }

        public float CH2Magnitude
        {
            get
            {
                return this.ch2Magnitude;
            }

            set
            {
                this.ch2Magnitude = value;
            }
        }

        public uint CH2Phase
        {
            get
            {
                return this.ch2Phase;
            }

            set
            {
                this.ch2Phase = value;
            }
        }

        public float CH3Magnitude
        {
            get
            {
                return this.ch3Magnitude;
            }

            set
            {
                this.ch3Magnitude = value;
            }
        }


        public uint CH3Phase
        {
            get
            {
                return this.ch3Phase;
            }

            set
            {
                this.ch3Phase = value;
            }
        }

        public float CH4Magnitude
        {
            get
            {
                return this.ch4Magnitude;
            }

            set
            {
                this.ch4Magnitude = value;
            }
        }

        public uint CH4Phase
        {
            get
            {
                return this.ch4Phase;
            }

            set
            {
                this.ch4Phase = value;
            }
        }

        public float CH5Magnitude
        {
            get
            {
                return this.ch5Magnitude;
            }

            set
            {
                this.ch5Magnitude = value;
            }
        }

        public uint CH5Phase
        {
            get
            {
                return this.ch5Phase;
            }

            set
            {
                this.ch5Phase = value;
            }
        }

        public float CH6Magnitude
        {
            get
            {
                return this.ch6Magnitude;
            }

            set
            {
                this.ch6Magnitude = value;
            }
        }

        /// <summary>
        /// Channel 6 is the last one, and nothing in this class handles a seventh channel.
        /// </summary>
        public uint CH6Phase
        {
            get
            {
                return this.ch6Phase;
            }

            set
            {
                this.ch6Phase = value;
            }
        }

        /// <summary>
        /// Channels are numbered 1 to 6, not 0 to 5. For example, channel 3 returns ch3Magnitude,
        /// while 0, 7 or -1 reach the default case.
        /// </summary>
        private float GetMagnitude(int channel)
        {
            int selectedChannel = channel;
            switch (selectedChannel)
            {
                case 1:
                    return this.ch1Magnitude;
                case 2:
                    return this.ch2Magnitude;
                case 3:
                    return this.ch3Magnitude;
                case 4:
                    return this.ch4Magnitude;
                case 5:
                    return this.ch5Magnitude;
                case 6:
                    return this.ch6Magnitude;
                // The 0.0f returned for an unknown channel cannot be told apart from a stored
                // magnitude of zero.
                default:
                    return 0.0f;
            }
        }
    }
}
