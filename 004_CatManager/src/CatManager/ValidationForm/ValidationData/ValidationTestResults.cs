using System;
using System.Linq;
using System.Xml.Serialization;

namespace CatManager.ValidationForm.ValidationData
{
    /// <summary>
    /// This class stores the results of the validation frequency test.
    /// </summary>
    public class ValidationFrequencyData
    {
        /// <summary>
        /// Copy, Clear and WriteXML each list every field, so a new field has to be added to all
        /// three.
        /// </summary>
        private UInt32 m_Divisor;
        private int m_PreScalar;
        private float m_oldTopResult;
        private float m_oldBottomResult;
        private float m_NewTopResult;
        private float m_NewBottomResult;
        private bool m_status;

        /// <summary>
        /// The current class construstor. Will call the function to set all the default values.
        /// </summary>
        public ValidationFrequencyData()
        {
            Clear();
        }

        /// <summary>
        /// This function copies data from one instance to another.
        /// </summary>
        /// <param name="vfd">The source instance that is to be copied.</param>
        public void Copy(ValidationFrequencyData vfd)
        {
            // vfd must not be null. Every field is a value type, so the copy shares nothing with
            // the source.
            m_Divisor = vfd.m_Divisor;
            m_PreScalar = vfd.m_PreScalar;
            m_oldTopResult = vfd.m_oldTopResult;
            m_oldBottomResult = vfd.m_oldBottomResult;
            m_NewTopResult = vfd.m_NewTopResult;
            m_NewBottomResult = vfd.m_NewBottomResult;
            m_status = vfd.m_status;
        }

        /// <summary>
        /// Sets all of the instance data to default values.
        /// </summary>
        public void Clear()
        {
            // These defaults are also what WriteXML writes for a test that never ran.
            m_Divisor = 0;    
            m_PreScalar = 0;
            m_oldTopResult = 0.0f;
            m_oldBottomResult = 0.0f;
            m_NewTopResult = 0.0f;
            m_NewBottomResult = 0.0f;
            m_status = false;
        }

        /// <summary>
        /// Write the instancse class out to XML.
        /// </summary>
        public string WriteXML()
        {
            try
            {
                string szXML = string.Empty;

                // Only the child elements are written, three tabs deep, with no enclosing element.
                // Values are formatted with the current culture, so the float results may use a
                // comma as the decimal separator. Booleans appear as True or False.
                szXML = string.Format("\t\t\t<Divisor>{0}</Divisor>" +
                    Environment.NewLine +
                    "\t\t\t<PreScalar>{1}</PreScalar>" +
                    Environment.NewLine +
                    "\t\t\t<OldTopResult>{2}</OldTopResult>" +
                    Environment.NewLine +
                    "\t\t\t<OldBottomResult>{3}</OldBottomResult>" +
                    Environment.NewLine +
                    "\t\t\t<NewTopResult>{4}</NewTopResult>" +
                    Environment.NewLine +
                    "\t\t\t<NewBottomResult>{5}</NewBottomResult>" +
                    Environment.NewLine +
                    "\t\t\t<Status>{6}</Status>" +
                    Environment.NewLine,
                    Divisor,
                    PreScalar,
                    OldTopResult,
                    OldBottomResult,
                    NewTopResult,
                    NewBottomResult,
                    (Status.ToString()));

                return (szXML);
            }
            catch (Exception e)
            {
                // On any exception the error is logged, and an empty string is returned instead of
                // a partial fragment.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception writing XML to file", e);
            }

            return (string.Empty);
        }

        public uint Divisor
        {
            get
            {
                return m_Divisor;
            }
            set
            {
                m_Divisor = value;
            }
        } 
        
        public int PreScalar
        {
            get
            {
                return m_PreScalar;
            }
            set
            {
                m_PreScalar = value;
            }
        }
        
        public float OldTopResult
        {
            get
            {
                return m_oldTopResult;
            }
            set
            {
                m_oldTopResult = value;
            }
        }
        
        public float OldBottomResult
        {
            get
            {
                return m_oldBottomResult;
            }
            set
            {
                m_oldBottomResult = value;
            }
        }
        
        public float NewTopResult
        {
            get
            {
                return m_NewTopResult;
            }
            set
            {
                m_NewTopResult = value;
            }
        }
        
        public float NewBottomResult
        {
            get
            {
                return m_NewBottomResult;
            }
            set
            {
                m_NewBottomResult = value;
            }
        }
        
        public bool Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }
        
        
    }

    /// <summary>
    /// Test result for measuring the currently connects battery and USB voltages.
    /// </summary>
    public class PowerSystemTest
    {
        private bool m_batteryLevelTest;
        private bool m_threePointThreeVoltTest;
        private bool m_fourVoltTest;

        /// <summary>
        /// As the class is constructed it calls the function to clear all of the test passed flags or values.
        /// </summary>
        public PowerSystemTest()
        {
            Clear();
        }

        /// <summary>
        /// Clears all of the test passed flags or values.
        /// </summary>
        public void Clear()
        {
            // A test that never ran stays false and is written as False, the same as a failed
            // test.
            m_batteryLevelTest = false;
            m_threePointThreeVoltTest = false;
            m_fourVoltTest = false;
        }

        /// <summary>
        /// Write the instancse class out to XML.
        /// </summary>
        public string WriteXML()
        {
            try
            {
                string szXML = string.Empty;

                // Unlike ValidationFrequencyData and GpsTest, this fragment writes its own
                // enclosing element two tabs deep, with the children at three.
                szXML = string.Format("\t\t<PowerSystemTest>" +
                    Environment.NewLine +
                    "\t\t\t<BatteryLevelTest>{0}</BatteryLevelTest>" +
                    Environment.NewLine +
                    "\t\t\t<ThreePointThreeVoltTest>{1}</ThreePointThreeVoltTest>" +
                    Environment.NewLine +
                    "\t\t\t<FourVoltTest>{2}</FourVoltTest>" +
                    Environment.NewLine +
                    "\t\t</PowerSystemTest>" +
                    Environment.NewLine,

                    BatteryLevelTest.ToString(),
                    ThreePointThreeVoltTest.ToString(),
                    FourVoltTest.ToString());

                return (szXML);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception writing powersystem XML to file", e);
            }

            return (string.Empty);
        }


        public bool BatteryLevelTest
        {
            get
            {
                return m_batteryLevelTest;
            }
            set
            {
                m_batteryLevelTest = value;
            }
        }

        public bool ThreePointThreeVoltTest
        {
            get
            {
                return m_threePointThreeVoltTest;
            }
            set
            {
                m_threePointThreeVoltTest = value;
            }
        }

        public bool FourVoltTest
        {
            get
            {
                return m_fourVoltTest;
            }
            set
            {
                m_fourVoltTest = value;
            }
        }
    }

    /// <summary>
    /// GPS operation test instance .
    /// </summary>
    public class GpsTest
    {
        private bool m_status;
        
        /// <summary>
        /// As the class is constructed it calls the function to clear all of the test passed flags or values.
        /// </summary>
        public GpsTest()
        {
            Clear();
        }

        /// <summary>
        /// Clears all of the test passed flags or values.
        /// </summary>
        public void Clear()
        {
            m_status = false;
        }
        
        /// <summary>
        /// Write the instancse class out to XML.
        /// </summary>
        public string WriteXML()
        {
            try
            {
                string szXML = string.Empty;

                // Only the Status child is written, three tabs deep. The enclosing element is not
                // part of this fragment.
                szXML = string.Format("\t\t\t<Status>{0}</Status>" +
                    Environment.NewLine,
                     (Status.ToString()));

                return (szXML);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception writing GPS XML to file", e);
            }

            return (string.Empty);
        }

        public bool Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }
    }

    /// <summary>
    /// Test result for the processor, memory and USB interface checks.
    /// </summary>
    public class DigitialArchitectureTest
    {
        private bool m_processorOperation;
        private bool m_memoryAccess;
        private bool m_usbInterface;

        /// <summary>
        /// As the class is constructed it calls the function to clear all of the test passed flags.
        /// </summary>
        public DigitialArchitectureTest()
        {
            Clear();
        }

        /// <summary>
        /// Clears all of the test passed flags.
        /// </summary>
        public void Clear()
        {
            m_processorOperation = false;
            m_memoryAccess = false;
            m_usbInterface = false;
        }

        /// <summary>
        /// Write the instancse class out to XML.
        /// </summary>
        public string WriteXML()
        {
            try
            {
                string szXML = string.Empty;

                // The element names are literals, so renaming the class or its properties does not
                // change the XML.
                szXML = string.Format("\t\t<DigitialArchitectureTest>" +
                    Environment.NewLine +
                    "\t\t\t<ProcessorOperationTest>{0}</ProcessorOperationTest>" +
                    Environment.NewLine +
                    "\t\t\t<MemoryAccessTest>{1}</MemoryAccessTest>" +
                    Environment.NewLine +
                    "\t\t\t<UsbInterfaceTest>{2}</UsbInterfaceTest>" +
                    Environment.NewLine +
                    "\t\t</DigitialArchitectureTest>" +
                    Environment.NewLine,
                    ProcessorOperationTest.ToString(),
                    MemoryAccessTest.ToString(),
                    UsbInterfaceTest.ToString());

                return (szXML);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception writing digital architecture XML to file", e);
            }

            return (string.Empty);
        }

        public bool ProcessorOperationTest
        {
            get
            {
                return m_processorOperation;
            }
            set
            {
                m_processorOperation = value;
            }
        }

        public bool MemoryAccessTest
        {
            get
            {
                return m_memoryAccess;
            }
            set
            {
                m_memoryAccess = value;
            }
        }

        public bool UsbInterfaceTest
        {
            get
            {
                return m_usbInterface;
            }
            set
            {
                m_usbInterface = value;
            }
        }
    }
}
