using System.Xml.Linq;

namespace LorbeBex.LanguageData
{
    #region Documentation Tags
    /// <summary>
    /// The config file of a language folder: an XML file whose root holds a Language element
    /// with the language's name. Write changes only that name and keeps the rest of the file.
    /// </summary>
    #endregion
    public class LanguageXml
    {
        private XDocument mDocument;

        public LanguageXml()
        {
            this.mDocument = new XDocument(new XElement("LanguageConfig", new XElement("Language", string.Empty)));
        }

        public string Language
        {
            get { return (string)this.mDocument.Root.Element("Language") ?? string.Empty; }
            set { this.mDocument.Root.SetElementValue("Language", value ?? string.Empty); }
        }

        public bool Read(string path)
        {
            this.mDocument = XDocument.Load(path);
            return true;
        }

        public void Write(string path)
        {
            this.mDocument.Save(path);
        }
    }
}
