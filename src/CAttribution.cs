/*
 * Loads up to thirty display strings from the Attribution section of an XML file in the
 * constructor, then hands them out by slot number. Each Control element's index attribute picks
 * the slot and its text attribute fills it, with each literal backslash-n pair turned into a real
 * line break. Any failure while loading leaves every slot as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CommonAPI;

namespace LCDTest
{
    class CAttribution
    {
        private const int STRING_COUNT = 30;
        /// <summary>
        /// Slot i holds the text of the Control whose index equals i. A slot with no matching
        /// Control stays null, so callers can get null as well as "".
        /// </summary>
        private String[] m_sStringShow = new String[STRING_COUNT];

        /// <summary>
        /// Indices outside 0 to 29 give "" rather than throwing; in-range slots come back exactly
        /// as loaded.
        /// </summary>
        public String GetAttribution(int iIndex)
        {
            if (iIndex >= STRING_COUNT || iIndex < 0) {
                return "";
            }

            return m_sStringShow[iIndex];
        }

        public String GetColor()
        {
            return m_sStringShow[0];
        }

        public String GetLanguage()
        {
            return m_sStringShow[1];
        }

        public String GetTimeout()
        {
            return m_sStringShow[2];
        }

        public String GetWaitingTime()
        {
            return m_sStringShow[3];
        }

        public String GetBrightnessTime()
        {
            return m_sStringShow[4];
        }

        public String GetPicture()
        {
            return m_sStringShow[5];
        }

        private XElement Select(string xmlPath, string elementName)
        {
            XDocument doc = XDocument.Load(xmlPath);
            return doc.Element(elementName);
        }

        /// <summary>
        /// Each of the 30 slots scans every Control, so when two Controls share an index the later
        /// one in document order wins. A missing file, a missing Root, or a Control without an
        /// index or text attribute throws and lands in the catch below.
        /// </summary>
        public CAttribution(String sPath)
        {
            try{
                XElement xroot = Select(sPath, "Root");
                IEnumerable<XElement> xAttr = xroot.Elements("Attribution").Elements("Control");
                for (int i=0; i<STRING_COUNT; i++) {
                    foreach (XElement x in xAttr) {
                        // Matching compares strings, so an index written as "05" never equals "5"
                        // and fills no slot.
                        if(x.Attribute("index").Value == i.ToString()) {
                            m_sStringShow[i] = x.Attribute("text").Value.Replace("\\n", "\n");
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Clears every slot, including ones already filled before the failure.
                for (int i = 0; i < STRING_COUNT; i++) {
                    m_sStringShow[i] = "";
                }

                ex.ToString();
            }
        }
    }
}
