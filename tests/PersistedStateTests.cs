/*
 * Checks PersistedState, a wrapper around the BEST.PersistedState data object. The first test
 * confirms that cart items, installs, install sizes and durations survive an XmlSerializer round
 * trip. The others confirm that log entries written through Logging after the wrapper is built are
 * captured as persisted errors. They expect only Error and Critical entries to be kept, the list
 * to be capped at twenty with the oldest dropped, and RemoveInstallationInfo and Clear to empty
 * what they cover in both the wrapper and its data object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PelteVel.PCImage.Common;
using Xunit;
using BEST = PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models.Tests
{
    public class PersistedStateTests
    {
        [Fact]
        public void StateKeepsCartInstallsSizesAndDurationsThroughXml()
        {
            var state = new PersistedState(new BEST.PersistedState());
            // Duplicate ids are given here; after the round trip the cart holds a and b once each
            // and the installs hold c once.
            state.SetCart(new[] { "a", "b", "a" }.ToList());
            state.SetInstalls(new[] { "c", "c" }.ToList());
            state.InstallSizes[1] = 1024;
            state.InstallDurations[1] = TimeSpan.FromSeconds(90);
            var serializer = new XmlSerializer(typeof(BEST.PersistedState));
            var xml = new StringWriter();

            serializer.Serialize(xml, state.StateDataObject);
            var restored = new PersistedState((BEST.PersistedState)serializer.Deserialize(new StringReader(xml.ToString())));

            // Durations are stored as seconds in a double, so 90 seconds appears as 90.
            Assert.Contains("<double>90</double>", xml.ToString());
            Assert.Equal(new[] { "a", "b" }, restored.PersistedCartItems.Select(i => i.Id));
            Assert.Equal(new[] { "c" }, restored.PersistedInstalls.Select(i => i.Id));
            Assert.Equal(1024UL, restored.InstallSizes[1]);
            Assert.Equal(TimeSpan.FromSeconds(90), restored.InstallDurations[1]);
            Assert.True(restored.GetIsInCart("b"));
            Assert.False(restored.GetIsInCart("c"));
        }

        [Fact]
        public void StateWhoseDurationsWereNeverSetIsSaved()
        {
            var xml = new StringWriter();

            // A data object with nothing set, durations included, must still serialize without
            // throwing.
            new XmlSerializer(typeof(BEST.PersistedState)).Serialize(xml, new BEST.PersistedState());

            Assert.Contains("<ClientAppRunCount>0</ClientAppRunCount>", xml.ToString());
        }

        [Theory]
        [InlineData(TraceEventType.Error, true)]
        [InlineData(TraceEventType.Critical, true)]
        [InlineData(TraceEventType.Information, false)]
        public void OnlyErrorAndCriticalEntriesArePersisted(TraceEventType severity, bool persisted)
        {
            var state = new PersistedState(new BEST.PersistedState());

            // The int 42 under FeedbackOfferingId is expected to become the persisted error's
            // AppId, and the exception's message to appear in its Description.
            Logging.WriteLogEntry("Install failed", new InvalidOperationException("disk full"), severity, new System.Collections.Generic.Dictionary<string, object> { { "FeedbackOfferingId", 42 } });
            var xml = new StringWriter();
            new XmlSerializer(typeof(BEST.PersistedState)).Serialize(xml, state.StateDataObject);

            Assert.Equal(persisted ? 1 : 0, state.PersistedErrors.Count);
            Assert.Equal(persisted, xml.ToString().Contains("disk full"));
            if (persisted)
            {
                Assert.Equal(42, state.PersistedErrors[0].AppId);
                Assert.Contains("disk full", state.PersistedErrors[0].Description);
            }
        }

        [Fact]
        public void NoMoreThanTwentyErrorsAreKept()
        {
            var state = new PersistedState(new BEST.PersistedState());

            // Twenty-five entries against a cap of twenty means the first five are dropped, so the
            // oldest kept is error 6, and with no FeedbackOfferingId its AppId is 0.
            for (var i = 1; i <= 25; i++)
            {
                Logging.WriteLogEntry("error " + i, TraceEventType.Error);
            }

            Assert.Equal(20, state.PersistedErrors.Count);
            Assert.Equal(20, state.StateDataObject.PersistedErrors.Count);
            Assert.Equal("error 6", state.PersistedErrors[0].Description);
            Assert.Equal(0, state.PersistedErrors[0].AppId);
        }

        [Fact]
        public void InstallationInfoIsRemovedAndStateCleared()
        {
            var state = new PersistedState(new BEST.PersistedState { ClientAppRunCount = 3 });
            state.SetCart(new[] { "a" }.ToList());
            state.InstallSizes[1] = 10;
            state.InstallSizes[2] = 20;
            state.InstallDurations[1] = TimeSpan.FromSeconds(5);
            Logging.WriteLogEntry("error", TraceEventType.Error);

            // Removing id 1 drops it from both the sizes and the durations, leaving key 2 and no
            // durations.
            state.RemoveInstallationInfo(1);
            Assert.Equal(new[] { 2 }, state.InstallSizes.Keys);
            Assert.Empty(state.InstallDurations);

            // Clear empties the cart and the errors, including the data object's error list, and
            // resets the run count from 3 to 0.
            state.Clear();
            Assert.Empty(state.PersistedCartItems);
            Assert.Empty(state.PersistedErrors);
            Assert.Empty(state.StateDataObject.PersistedErrors);
            Assert.Equal(0, state.ClientAppRunCount);
        }
    }
}
