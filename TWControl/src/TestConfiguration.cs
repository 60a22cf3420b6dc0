/*
 * Settings object for XmlSerializer; every field is kept as a string.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace TWControl
{
    [Serializable]
    public class TestConfiguration
    {
        [XmlElement]
        public string TestDataPath { get; set; }

        [XmlElement]
        public string TestFileNames { get; set; }

        /// <summary>
        /// Text only, so numeric use needs parsing first.
        /// </summary>
        [XmlElement]
        public string TestModeDelayMS { get; set; }

        [XmlElement]
        public string TestDataHashFileName { get; set; }
    }
}
