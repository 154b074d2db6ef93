/*
 * Holds client state that is written to XML and read back: run and feedback counters, persisted
 * errors, cart items, installs, and per-install sizes and durations. Durations are TimeSpan values
 * in memory and pass through XML as seconds via a shadow property.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelteVel.PCImage.Models;

namespace PelteVel.PCImage.DataObjects
{
    public class PersistedState
    {
        public int ClientAppRunCount { get; set; }

        public List<PersistedError> PersistedErrors { get; set; }

        public List<PersistedCartItem> PersistedCartItems { get; set; }

        public List<PersistedCartItem> PersistedInstalls { get; set; }
        
        public SerializableDictionary<int, ulong> InstallSizes { get; set; }

        /// <summary>
        /// XmlSerializer does not handle Dictionary types, so this is excluded from XML and
        /// SerializedInstallDurations is written under the InstallDurations element name instead.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, TimeSpan> InstallDurations { get; set; }

        [XmlElement("InstallDurations")]
        public SerializableDictionary<int, double> SerializedInstallDurations
        {
            get
            {
                // Builds a fresh copy on every read, turning each TimeSpan into total seconds (1.5
                // minutes becomes 90). A null InstallDurations yields an empty dictionary.
                SerializableDictionary<int, double> serializableDictionary = new SerializableDictionary<int, double>();
                foreach (KeyValuePair<int, TimeSpan> pair in this.InstallDurations ?? new Dictionary<int, TimeSpan>())
                {
                    serializableDictionary.Add(pair.Key, pair.Value.TotalSeconds);
                }

                return serializableDictionary;
            }

            set
            {
                // Entries are added to any existing InstallDurations, so a key already present
                // makes Add throw.
                if(this.InstallDurations == null)
                {
                    this.InstallDurations = new Dictionary<int,TimeSpan>();
                }

                foreach (KeyValuePair<int, double> pair in value)
                {
                    this.InstallDurations.Add(pair.Key, TimeSpan.FromSeconds(pair.Value));
                }
            }
        }

        public int PerDayFeedbackCount { get; set; }

        public DateTime LastFeedbackSentDate { get; set; }
    }
}
