/*
 * Wraps a persisted application-state data object, exposing its counters, collections and error
 * log while keeping its collections non-null. The constructor subscribes to
 * Logging.LogEntryWritten, so each later Error or Critical log entry is appended to a rolling
 * error list capped at MaxPersistedErrors. Errors are held twice, as wrappers in persistedErrors
 * and as data objects in state.PersistedErrors, and the handler and Clear change both lists
 * together. Cart and install lists are rebuilt from the data object on every read.
 */
using PelteVel.PCImage.Common;
using PelteVel.PCImage.DataObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using BEST = PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models
{
	/// <summary>Represents the state of the application each time it is run.</summary>
	public sealed class PersistedState
	{
		#region Fields (3) 

		/// <summary>
		/// Cap on stored errors; when a new error arrives with 20 already stored, the oldest is
		/// dropped first so the count stays at 20.
		/// </summary>
		private const int MaxPersistedErrors = 20;

		private readonly BEST.PersistedState state;
		private List<PersistedFavorite> persistedFavorites;
		private List<PersistedError> persistedErrors;

		#endregion Fields 

		#region Constructors (1) 

		public PersistedState(BEST.PersistedState state)
		{
			// The static event keeps a reference to this instance for as long as the subscription
			// lasts.
			Logging.LogEntryWritten += Logging_LogEntryWritten;
			this.state = state;
			// Ensures every collection on the data object exists, so the getters and the Set and
			// Clear methods below can use them without null checks.
			CreateObjectsIfNull();
		}

		#endregion Constructors 

		#region Properties (9) 

		public int ClientAppRunCount { get { return state.ClientAppRunCount; } set { state.ClientAppRunCount = value; } }
		public int PerDayFeedbackCount { get { return state.PerDayFeedbackCount; } set { state.PerDayFeedbackCount = value; } }
		public DateTime LastFeedbackSentDate { get { return state.LastFeedbackSentDate; } set { state.LastFeedbackSentDate = value; } }

		/// <summary>Gets all the errors that are persisted on the client.</summary>
		public List<PersistedError> PersistedErrors
		{
			get
			{
				// Built once from the data object; after that the log handler and Clear keep it in
				// step with state.PersistedErrors.
				if (persistedErrors == null)
				{
					persistedErrors = new List<PersistedError>();
					if (state.PersistedErrors != null)
					{
						foreach (BEST.PersistedError item in state.PersistedErrors)
							persistedErrors.Add(new PersistedError(item));
					}
					else
						state.PersistedErrors = new List<BEST.PersistedError>();
				}
				return persistedErrors;
			}
		}

		/// <summary>Gets all the cart items that are persisted on the client.</summary>
		public List<PersistedCartItem> PersistedCartItems
		{
			get
			{
				// A new list of new wrappers is built on every read, so adding to the returned
				// list does not change the stored cart; SetCart does that.
				var result = new List<PersistedCartItem>();
				foreach (BEST.PersistedCartItem item in state.PersistedCartItems)
					result.Add(new PersistedCartItem(item));
				return result;
			}
		}

		/// <summary>Gets all the install items that are persisted on the client.</summary>
		public List<PersistedCartItem> PersistedInstalls
		{
			get
			{
				var result = new List<PersistedCartItem>();
				foreach (BEST.PersistedCartItem item in state.PersistedInstalls)
					result.Add(new PersistedCartItem(item));
				return result;
			}
		}

		/// <summary>Gets all the favorites that are persisted on the client.</summary>
		public List<PersistedFavorite> PersistedFavorites
		{
			get
			{
				// Favorites exist only in this instance; nothing here loads them from or saves
				// them to the data object.
				if (persistedFavorites == null)
					persistedFavorites = new List<PersistedFavorite>();

				return persistedFavorites;
			}
		}

		/// <summary>Gets the sizes of all previously installed packages.</summary>
		public Dictionary<int, ulong> InstallSizes
		{
			get
			{
				if (state.InstallSizes == null)
					state.InstallSizes = new SerializableDictionary<int, ulong>();

				return state.InstallSizes;
			}
		}

		/// <summary>Gets all previous install durations.</summary>
		public Dictionary<int, TimeSpan> InstallDurations
		{
			get
			{
				if (state.InstallDurations == null)
					state.InstallDurations = new Dictionary<int, TimeSpan>();

				return state.InstallDurations;
			}
		}

		public BEST.PersistedState StateDataObject
		{
			get
			{
				// Re-run so the returned object has all its collections even if one was set to
				// null through the data object since construction.
				CreateObjectsIfNull();
				return state;
			}
		}

		#endregion Properties 

		public bool CanSaveState()
		{
			return PersistedCartItems != null || PersistedErrors != null || PersistedFavorites != null;
		}

		/// <summary>Serializes the specified cart item IDs into the state object.</summary>
		public void SetCart(List<string> cartItemIds)
		{
			// The stored list is cleared first and each ID is checked against a fresh read of it,
			// so duplicates in the input keep only their first occurrence: for IDs a, b, a the
			// state ends up holding a and b.
			state.PersistedCartItems.Clear();
			foreach (string item in cartItemIds)
			{
				var cartItem = new BEST.PersistedCartItem { Id = item };
				if (!PersistedCartItems.Any(ci => ci.Id == cartItem.Id))
					state.PersistedCartItems.Add(cartItem);
			}
		}

		/// <summary>Serializes the specified install item IDs into the state object.</summary>
		public void SetInstalls(List<string> installItemIds)
		{
			state.PersistedInstalls.Clear();
			foreach (string item in installItemIds)
			{
				var installItem = new BEST.PersistedCartItem { Id = item };
				if (!PersistedInstalls.Any(ii => ii.Id == installItem.Id))
					state.PersistedInstalls.Add(installItem);
			}
		}

		public bool GetIsInCart(string offeringId)
		{
			var pci = new BEST.PersistedCartItem { Id = offeringId };
			// The wrapper is a new object, so the result depends on how PersistedCartItem defines
			// equality.
			return PersistedCartItems.Contains(new PersistedCartItem(pci));
		}

		/// <summary>Clears out all the stored items.</summary>
		public void Clear()
		{
			// Both error lists are cleared together to keep them the same length; install sizes
			// and durations are not touched.
			PersistedFavorites.Clear();
			PersistedErrors.Clear();
			state.PersistedErrors.Clear();
			state.PersistedCartItems.Clear();
			state.PersistedInstalls.Clear();
			ClientAppRunCount = 0;
			PerDayFeedbackCount = 0;
			LastFeedbackSentDate = DateTime.MinValue;
		}

		/// <summary>
		/// Removes install duration and install size info for a specified application.
		/// </summary>
		/// <param name="feedbackOfferingId">
		/// Feedback offering ID of application install info should be removed for.
		/// </param>
		public void RemoveInstallationInfo(int feedbackOfferingId)
		{
			if (InstallDurations.ContainsKey(feedbackOfferingId))
				InstallDurations.Remove(feedbackOfferingId);

			if (InstallSizes.ContainsKey(feedbackOfferingId))
				InstallSizes.Remove(feedbackOfferingId);
		}

		private void Logging_LogEntryWritten(object sender, LogEntryWrittenEventArgs e)
		{
			if (e.Severity == TraceEventType.Critical || e.Severity == TraceEventType.Error)
			{
				// Stays 0 when the entry carries no FeedbackOfferingId property.
				int appId = 0;
				object offeringId;
				if (e.AdditionalProperties != null && e.AdditionalProperties.TryGetValue("FeedbackOfferingId", out offeringId))
					appId = Convert.ToInt32(offeringId);
				var persistedError = new BEST.PersistedError
				{
					DateOccurred = e.Timestamp,
					Description = e.Message,
					AppId = appId,
					ExtendedProperties = new SerializableDictionary<string, object>(e.AdditionalProperties)
				};
				// Removes index 0 from both lists in step, so with 20 errors stored the oldest
				// goes and the new one brings the count back to 20.
				while (this.PersistedErrors.Count >= MaxPersistedErrors)
				{
					this.PersistedErrors.RemoveAt(0);
					state.PersistedErrors.RemoveAt(0);
				}
				this.PersistedErrors.Add(new PersistedError(persistedError));
				state.PersistedErrors.Add(persistedError);
			}
		}

		private void CreateObjectsIfNull()
		{
			if (state.InstallDurations == null)
				state.InstallDurations = new Dictionary<int, TimeSpan>();
			if (state.InstallSizes == null)
				state.InstallSizes = new SerializableDictionary<int, ulong>();
			if (state.PersistedErrors == null)
				state.PersistedErrors = new List<BEST.PersistedError>();
			if (state.SerializedInstallDurations == null)
				state.SerializedInstallDurations = new SerializableDictionary<int, double>();
			if (state.PersistedInstalls == null)
				state.PersistedInstalls = new List<BEST.PersistedCartItem>();
			if (state.PersistedCartItems == null)
				state.PersistedCartItems = new List<BEST.PersistedCartItem>();
		}
	}
}
