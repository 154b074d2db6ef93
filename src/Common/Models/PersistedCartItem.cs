/*
 * Wraps a persisted cart item data object, exposing only its string Id, and treats two wrappers as
 * equal when their Ids match.
 */
using System;
using BEST = PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models
{
	public sealed class PersistedCartItem : IEquatable<PersistedCartItem>
	{
		#region Fields (1) 

		private readonly BEST.PersistedCartItem persistedCartItem;

		#endregion Fields 

		#region Constructors (1) 

		public PersistedCartItem(BEST.PersistedCartItem cartItem)
		{
			persistedCartItem = cartItem;
		}

		#endregion Constructors 

		#region Properties (1) 

		public string Id
		{
			get { return persistedCartItem.Id; }
		}

		#endregion Properties 

		/// <summary>
		/// String == compares by value, not by reference, so separate wrappers with the same Id
		/// text are equal.
		/// </summary>
		public bool Equals(PersistedCartItem other)
		{
			return Id == other.Id;
		}
	}
}
