/*
 * Holds one set of firmware version numbers and a product name, filled either from an XML file by
 * Read or value by value from the device's version sector. Clear runs in the constructor and sets
 * the name to empty and every number to 0.
 */
using System;
using System.IO;
using System.Xml.XPath;
using LorbeBex.ExceptionLog;

namespace CatManager.FirmwareMessage
{
   /// <summary>
   /// Abstracts C-6747 Firmware Version information.
   /// </summary>
   public class C6747FirmwareVersion
   {
      #region Fields
      private string productName;
      private uint overallVersion;
      private uint catVersion;
      private uint usb1Version;
      private uint usb2Version;
      private uint bootloaderVersion;
      #endregion

      /// <summary>
      /// Constructor
      /// </summary>
      public C6747FirmwareVersion()
      {
         Clear();
      }

      /// <summary>
      /// Clear data.
      /// </summary>
      public void Clear()
      {
         this.productName = string.Empty;
         this.overallVersion = 0;
         this.catVersion = 0;
         this.usb1Version = 0;
         this.usb2Version = 0;
         this.bootloaderVersion = 0;
      }

      /// <summary>
      /// Read the version info from an XML file.
      /// </summary>
      /// <param name="szVersionXML"></param>
      public void Read(string szVersionXML)
      {
         // Read does not call Clear. Any exception is logged and swallowed, such as a missing
         // file, a missing node (its Value is read from a null result) or text that
         // Convert.ToUInt32 rejects. Values assigned before the failing line keep their new
         // contents, and later ones keep their old contents.
         try
         {
            XPathDocument xpathdoc;
            // The stream is closed before navigating, which works because XPathDocument has
            // already loaded the whole document into memory.
            using (FileStream fsxml = new FileStream(szVersionXML, FileMode.Open, FileAccess.Read))
            {
               xpathdoc = new XPathDocument(fsxml);
            }
            XPathNavigator nav = xpathdoc.CreateNavigator();

            // Each path joins dictionary tags with "/" from the root navigator. Product and
            // OverallVersion sit one level below the top tag, and the four component versions sit
            // two levels down under a shared middle tag.
            this.Product = nav.SelectSingleNode(string.Format(@"{0}/{1}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, ProductTagDictEnum.cb58c11ce625ebd83fc2d09352e8d52b8)).Value;
            // Convert.ToUInt32 accepts plain decimal text, so "12" gives 12. A negative number or
            // one above 4294967295 throws and ends the read at this line.
            this.OverallVersion = Convert.ToUInt32(nav.SelectSingleNode(string.Format(@"{0}/{1}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, VersionTagDictEnum.c0f5c6aafb53c8111bc65800a2cc65d06)).Value);
            this.CatVersion = Convert.ToUInt32(nav.SelectSingleNode(string.Format(@"{0}/{1}/{2}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, VersionTagDictEnum.c1c448cfd210835766d57121a3831a72f, CatTagDictEnum.c2c8cdc33832ecb42022c0e1d9061d703)).Value);
            this.USB1Version = Convert.ToUInt32(nav.SelectSingleNode(string.Format(@"{0}/{1}/{2}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, VersionTagDictEnum.c1c448cfd210835766d57121a3831a72f, USB1TagDictEnum.cd5739fb7a3703dc5bc74f91c84d7eadb)).Value);
            this.USB2Version = Convert.ToUInt32(nav.SelectSingleNode(string.Format(@"{0}/{1}/{2}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, VersionTagDictEnum.c1c448cfd210835766d57121a3831a72f, USB2TagDictEnum.c2b14716935abc3b6a20f6b98a415315a)).Value);
            this.BootloaderVersion = Convert.ToUInt32(nav.SelectSingleNode(string.Format(@"{0}/{1}/{2}", OverallTagDictEnum.caab8395048bb035b43240cdd6cb97d0e, VersionTagDictEnum.c1c448cfd210835766d57121a3831a72f, BootloaderTagDictEnum.c88c51fe4cb115e764f5275901864297b)).Value);
         }
         catch (Exception ex)
         {
            ExceptionLog.Instance.Write(CustomDictionary.Lookup(ExceptionsDocDictEnum.ca0555bbf0e2920b312f566882b41fe82), ex);
         }
      }


      /// <summary>
      /// Product type
      /// </summary>
      public string Product
      {
         get { return this.productName; }
         set { this.productName = value; }
      }

      /// <summary>
      /// Overall version.
      /// </summary>
      public uint OverallVersion
      {
         get { return this.overallVersion; }
         set { this.overallVersion = value; }
      }

      /// <summary>
      /// Cat version
      /// </summary>
      public uint CatVersion
      {
         get { return this.catVersion; }
         set { this.catVersion = value; }
      }

      /// <summary>
      /// USB1 version
      /// </summary>
      public uint USB1Version
      {
         get { return this.usb1Version; }
         set { this.usb1Version = value; }
      }

      /// <summary>
      /// USB2 version
      /// </summary>
      public uint USB2Version
      {
         get { return this.usb2Version; }
         set { this.usb2Version = value; }
      }

      /// <summary>
      /// Bootloader version
      /// </summary>
      public uint BootloaderVersion
      {
         get { return this.bootloaderVersion; }
         set { this.bootloaderVersion = value; }
      }
   }
}
