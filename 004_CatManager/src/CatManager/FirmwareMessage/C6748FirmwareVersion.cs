using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using LorbeBex.ExceptionLog;

namespace CatManager.FirmwareMessage
{
    /// <summary>
    /// Parses firmware version number from .xml
    /// </summary>
    public class C6748FirmwareVersion
    {
        public C6748FirmwareVersion()
        {
            // Starts the product name as an empty string instead of null.
            Clear();
        }

        /// <summary>
        /// Clears firmware version element values
        /// </summary>
        public void Clear()
        {
            _product = string.Empty;
            _overallVersion = 0;
            _catVersion = 0;
            _usbVersion1 = 0;
            _bootloaderVersion = 0;
            _usbVersion2 = 0;
            _reservedVersion = 0;
        }

        /// <summary>
        /// Reads .xml file and populated elements with Catalyst version numbers from .xml 
        /// </summary>
        /// <param name="szVersionXML"></param>
        public void Read(string szVersionXML)
        {
            try
            {
                // open xml file 
                using (FileStream fs = new System.IO.FileStream(szVersionXML, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // A file containing a DOCTYPE fails to load and no external resource is
                    // fetched. That failure is logged by the catch below like any other read
                    // error.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    XPathDocument document;
                    // XPathDocument loads the whole tree at construction, so the reader can be
                    // closed before navigating.
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                    {
                        document = new XPathDocument(reader);
                    }
                    XPathNavigator navigator = document.CreateNavigator();

                    // get the select nodes
                    this.Product = navigator.SelectSingleNode("/Firmware/Product").Value;
                    // Parses with the current culture. Non-numeric text throws FormatException; a
                    // negative value or one above 4294967295 throws OverflowException.
                    this.OverallVersion = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/OverallVersion").Value);
                    this.CatVersion = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/CatVersion").Value);
                    this.USB1Version = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/USB1Version").Value);
                    this.BootloaderVersion = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/BootloaderVersion").Value);
                    this.USB2Version = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/USB2Version").Value);
                    this.ReservedVersion = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/ReservedVersion").Value);
                    this.BleVersion = Convert.ToUInt32(navigator.SelectSingleNode("/Firmware/BleVersion").Value);
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and not rethrown, so callers get no signal that the read
                // failed and must judge by the property values.
                ExceptionLog.Instance.Write("Reading Version XML File: ", exc);
            }
        }

        #region Properties
        /// <summary>
        /// Product name of the device
        /// </summary>
        public string Product
        {
            get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// Full Catalyst firmware version number for the device
        /// </summary>
        public uint OverallVersion
        {
            get { return _overallVersion; }
            set { _overallVersion = value; }
        }

        /// <summary>
        /// Catalyst firmware version number for the device
        /// </summary>
        public uint CatVersion
        {
            get { return _catVersion; }
            set { _catVersion = value; }
        }

        /// <summary>
        /// USB device 1 firmware version number for the device
        /// </summary>
        public uint USB1Version
        {
            get { return _usbVersion1; }
            set { _usbVersion1 = value; }
        }

        /// <summary>
        /// USB device 2 firmware version number for the device
        /// </summary>
        public uint USB2Version
        {
            get { return _usbVersion2; }
            set { _usbVersion2 = value; }
        }

        /// <summary>
        /// Reserved/spare firmware version number for the device
        /// </summary>
        public uint ReservedVersion
        {
            get { return _reservedVersion; }
            set { _reservedVersion = value; }
        }

        /// <summary>
        /// Bootloader firmware version number for the device
        /// </summary>
        public uint BootloaderVersion
        {
            get { return _bootloaderVersion; }
            set { _bootloaderVersion = value; }
        }

        /// <summary>
        /// Bluetooth chipset firmware version number for the device
        /// </summary>
        public uint BluetoothVersion
        {
            get { return _bluetoothVersion; }
            set { _bluetoothVersion = value; }
        }
        #endregion

        // Members
        private string _product;          // product name
        private uint _overallVersion;     // full catalyst version number
        private uint _catVersion;         // catalyst module version number
        private uint _usbVersion1;        // usb device 1 version number
        private uint _usbVersion2;        // usb device 2 version number
        private uint _reservedVersion;    // reserved version number
        private uint _bootloaderVersion;  // bootloader version number
        private uint _bluetoothVersion;   // bluetooth chipset version number
        private uint _bleVersion;
        public uint BleVersion {
            get { return _bleVersion; }
            set { _bleVersion = value; }
        }
    }
}
