/*
 * Wraps a vendor data object and exposes its fields through read-only properties, ordering vendors
 * by SortOrder and matching them by Id.
 */
using System;
using PelteVel.PCImage.DataObjects;

namespace PelteVel.PCImage.Models
{
    public sealed class VendorInfo : IComparable<VendorInfo>
    {
        private readonly DataObjects.VendorInfo dataObject;

        public int SortOrder { get { return dataObject.SortOrder; } }

        /// <summary>
        /// Returns the same underlying Name value as the Name property.
        /// </summary>
        public string DefaultName { get { return dataObject.Name; } }

        public string Id { get { return dataObject.Id; } }

        public string Name { get { return dataObject.Name; } }

        public string Phone1 { get { return dataObject.Phone1; } }

        public string Phone2 { get { return dataObject.Phone2; } }

        public string Email { get { return dataObject.Email; } }

        public string Url { get { return dataObject.Url; } }

        /// <summary>
        /// Compares SortOrder only: vendors with SortOrder 2 and 2 compare as 0 even when their Ids
        /// differ.
        /// </summary>
        public int CompareTo(VendorInfo other)
        {
            return SortOrder.CompareTo(other.SortOrder);
        }

        public bool Equals(VendorInfo other)
        {
            return other != null && Id == other.Id;
        }

        /// <summary>
        /// Rejects null here so every property can read dataObject without its own check.
        /// </summary>
        public VendorInfo(DataObjects.VendorInfo infoDataObject)
        {
            if (infoDataObject == null)
            {
                throw new ArgumentNullException("infoDataObject");
            }

            dataObject = infoDataObject;
        }
    }
}
