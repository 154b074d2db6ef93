using System;
using System.Collections.Generic;
using Common = PelteVel.PCImage.Common;
using BEST = PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models
{
	/// <summary>Represents an error item that has been persisted to disk.</summary>
	public sealed class PersistedError
	{
		#region Fields (1) 

		private readonly BEST.PersistedError persistedError;

		#endregion Fields 

		#region Constructors (1) 

		public PersistedError(BEST.PersistedError error)
		{
			persistedError = error;
		}

		#endregion Constructors 

		#region Properties (6) 

		/// <summary>Gets the optional error code of this instance.</summary>
		public string ErrorCode
		{
			get { return persistedError.ErrorCode; }
		}
		/// <summary>Gets description of this instance.</summary>
		public string Description
		{
			get { return persistedError.Description; }
		}

		/// <summary>Gets the source type of this instance.</summary>
		public short SourceType { get { return persistedError.SourceType; } }

		/// <summary>Gets the date and time the error took place.</summary>
		public DateTime DateOccurred { get { return persistedError.DateOccurred; } }

		/// <summary>Gets the ID of the application being installed when the error occurred (if any).</summary>
		public int AppId { get { return persistedError.AppId; } }

		public Dictionary<string, object> ExtendedProperties { get { return persistedError.ExtendedProperties; } }

		#endregion Properties 
	}
}
