/*
 * Wraps a persisted favorite data object, exposing only its integer Id, and treats two wrappers as
 * equal when their Ids match.
 */
using System;
using BEST = PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models
{
	public sealed class PersistedFavorite : IEquatable<PersistedFavorite>
	{
		#region Fields (1) 

		private readonly BEST.PersistedFavorite persistedFavorite;

		#endregion Fields 

		#region Constructors (1) 

		public PersistedFavorite(BEST.PersistedFavorite favoriteItem)
		{
			persistedFavorite = favoriteItem;
		}

		#endregion Constructors 

		#region Properties (1) 

		public int Id
		{
			get { return persistedFavorite.Id; }
		}

		#endregion Properties 

		/// <summary>
		/// Equality ignores the wrapped objects themselves; only the Id values count.
		/// </summary>
		public bool Equals(PersistedFavorite other)
		{
			return Id == other.Id;
		}
	}
}
