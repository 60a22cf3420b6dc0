/*
 * XmlSerializer type carrying one string element, KeyValuePairs, stored unparsed.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace TWControl
{
    [Serializable]
    public class TestDataHash
    {
        [XmlElement]
        public string KeyValuePairs { get; set; }
    }
}
