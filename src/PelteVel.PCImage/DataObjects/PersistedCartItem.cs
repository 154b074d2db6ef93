/*
 * Serializable record that identifies one cart item by a string id.
 */
using System;
using PelteVel.PCImage.Models;

namespace PelteVel.PCImage.DataObjects
{
    [Serializable]
    public class PersistedCartItem
    {
        public string Id { get; set; }
    }
}
