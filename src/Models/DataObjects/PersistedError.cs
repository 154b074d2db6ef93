/*
 * Serializable record of one error occurrence, with its code, text, origin, timing and
 * application, plus a dictionary of extra named values.
 */
using System;
using System.Xml.Serialization;

namespace PelteVel.PCImage.DataObjects
{
    [Serializable]
    public class PersistedError
    {
        public string ErrorCode { get; set; }

        public string Description { get; set; }

        public short SourceType { get; set; }

        public DateTime DateOccurred { get; set; }

        public int AppId { get; set; }

        public SerializableDictionary<string, object> ExtendedProperties { get; set; }
    }
}
