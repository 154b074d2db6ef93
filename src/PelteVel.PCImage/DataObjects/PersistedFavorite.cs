/*
 * Serializable record that identifies one favorite by an integer id.
 */
using System;
using PelteVel.PCImage.Models;

namespace PelteVel.PCImage.DataObjects
{
    [Serializable]
    public class PersistedFavorite
    {
        public int Id { get; set; }
    }
}
