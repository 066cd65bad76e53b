/*
 * Loads up to twenty interface strings for one language from an XML file and serves them by slot
 * number. InitLanguage must run before any getter; until then every slot is null. It reads Root,
 * then the child element named after the language, then that element's Control children, and
 * places each text attribute in the slot its index attribute names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CommonAPI;

namespace LCDTest
{
    class CLanguage
    {
        private const int STRING_COUNT = 20;
        private String[] m_sStringShow = new String[STRING_COUNT];

        /// <summary>
        /// Indices outside 0 to 19 give "" instead of throwing.
        /// </summary>
        public String GetString(int iIndex)
        {
            if (iIndex >= STRING_COUNT || iIndex < 0) {
                return "";
            }

            return m_sStringShow[iIndex];
        }

        public String GetResultPass()
        {
            return m_sStringShow[0];
        }

        public String GetResultFail()
        {
            return m_sStringShow[1];
        }

        public String GetResultCancel()
        {
            return m_sStringShow[2];
        }

        public String GetLabelCommand()
        {
            return m_sStringShow[3];
        }

        public String GetLabelBrightness()
        {
            return m_sStringShow[4];
        }

        private XElement Select(string xmlPath, string elementName)
        {
            XDocument doc = XDocument.Load(xmlPath);
            return doc.Element(elementName);
        }

        /// <summary>
        /// A null or empty language falls back to the English element. A name with no matching
        /// element yields no Controls and raises no error, so the slots keep their previous values,
        /// which are null on a first call.
        /// </summary>
        public void InitLanguage(String sPath, String sLanguage)
        {
            String sLan = sLanguage;
            if (sLan == "" || sLan == null) {
                sLan = "English";
            }

            try
            {
                XElement xroot = Select(sPath, "Root");
                IEnumerable<XElement> xLanguage = xroot.Elements(sLan).Elements("Control");
                for (int i = 0; i < STRING_COUNT; i++) {
                    foreach (XElement x in xLanguage) {
                        // Each slot scans every Control, so the last Control with a given index
                        // wins. The comparison is by string, so "5" matches slot 5 but "05"
                        // matches nothing.
                        if (x.Attribute("index").Value == i.ToString()) {
                            m_sStringShow[i] = x.Attribute("text").Value.Replace("\\n", "\n");
                        }
                    }
                }
            }
            catch (Exception) {
                // On any failure, such as a missing file, missing Root or a Control lacking an
                // attribute, all twenty slots become empty strings.
                for (int i = 0; i < STRING_COUNT; i++) {
                    m_sStringShow[i] = "";
                }
            }
        }
    }
}
