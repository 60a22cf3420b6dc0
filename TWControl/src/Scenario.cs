/*
 * XmlSerializer shape of a test file: a Tests root holding Scenario records, each naming an
 * element and value to act on and another to verify.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace TWControl
{
    [Serializable]
    [XmlRootAttribute("Tests")]
    public class Tests
    {
        /// <summary>
        /// Produces Tests/Test/Scenario nesting: one Test wrapper containing a Scenario child per
        /// array entry.
        /// </summary>
        [XmlArray("Test")]
        [XmlArrayItemAttribute("Scenario", typeof(Scenario))]
        public Scenario[] Scenario { get; set; }
    }

    [Serializable]    
    public class Scenario
    {
        [XmlElement]
        public string ActionElement { get; set; }

        [XmlElement]
        public string ActionValue { get; set; }

        [XmlElement]
        public string VerifyElement { get; set; }

        [XmlElement]
        public string VerifyValue { get; set; }
    }
}
