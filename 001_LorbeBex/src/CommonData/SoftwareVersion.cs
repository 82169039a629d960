using System;
using System.Reflection;
using System.Xml;

namespace LorbeBex.CommonData
{
    /// <summary>
    /// Product name and version of a program or of a firmware set on disk. A version file reads
    /// <SoftwareVersion><Product>name</Product><Major>n</Major><Minor>n</Minor></SoftwareVersion>;
    /// a file that cannot be read gives an empty version.
    /// </summary>
    public class SoftwareVersion
    {
        public string Product { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }

        public SoftwareVersion()
        {
            Clear();
        }

        /// <summary>
        /// The assembly's product attribute and the major and minor parts of its version.
        /// </summary>
        public SoftwareVersion(Assembly assembly)
        {
            Clear();
            if (assembly == null)
            {
                return;
            }

            AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            if (product != null && product.Product != null)
            {
                Product = product.Product;
            }

            Version version = assembly.GetName().Version;
            if (version != null)
            {
                Major = version.Major;
                Minor = version.Minor;
            }
        }

        /// <summary>
        /// The product and version held in a version XML file.
        /// </summary>
        public SoftwareVersion(string versionXmlPath)
        {
            Clear();
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(versionXmlPath);
                XmlNode product = document.SelectSingleNode("/SoftwareVersion/Product");
                XmlNode major = document.SelectSingleNode("/SoftwareVersion/Major");
                XmlNode minor = document.SelectSingleNode("/SoftwareVersion/Minor");
                int value;
                if (product != null)
                {
                    Product = product.InnerText.Trim();
                }
                if (major != null && int.TryParse(major.InnerText.Trim(), out value))
                {
                    Major = value;
                }
                if (minor != null && int.TryParse(minor.InnerText.Trim(), out value))
                {
                    Minor = value;
                }
            }
            catch (Exception e)
            {
                Clear();
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Unreadable version file " + versionXmlPath, e);
            }
        }

        public void Clear()
        {
            Product = string.Empty;
            Major = 0;
            Minor = 0;
        }
    }
}
