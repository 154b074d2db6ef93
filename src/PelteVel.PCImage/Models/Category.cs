using System;
using System.ServiceModel;
using System.Collections.ObjectModel;
using PelteVel.PCImage.Models.PCImageServices;
using System.Management;
using Microsoft.Win32;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This class encapsulates a PCImageServices.OfferingCategory DataContract and exposes
    /// it's contract as WPF-friendly properties prefereably ready for data-binding.
    /// </summary>
    public sealed class Category
    {
        readonly OfferingCategory dataObject;
        Collection<OfferingGroup> offeringGroups;
        

        /// <summary>
        /// Initializes a new instance of the <see cref="Category"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        public Category(OfferingCategory category)
        {
            if (category == null)
            {
                throw new ArgumentNullException("category", "Data object cannot be null");
            }
            this.dataObject = category;

            if (this.IsAntivirusAntispywareCategory)
            {
                this.HasAntiVirus = SecurityCenter.HasAntiVirus();
                this.HasAntiSpyware = SecurityCenter.HasAntiSpyware();
            }
        }

        /// <summary>
        /// Gets the description of this category.
        /// </summary>
        /// <value>
        /// Returns a string representation of the category description.
        /// </value>
        public string Description
        {
            get { return this.dataObject.Description; }
        }
        

        /// <summary>
        /// Gets a value indicating whether this instance has antispyware.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has antispyware; otherwise, <c>false</c>.
        /// </value>
        public bool HasAntiSpyware { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has antivirus.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has antivirus; otherwise, <c>false</c>.
        /// </value>
        public bool HasAntiVirus { get; set; }

        /// <summary>
        /// Gets the icon URI.
        /// </summary>
        /// <value>The icon URI.</value>
        public Uri IconUri
        {
            get
            {
                if (!string.IsNullOrEmpty(this.dataObject.IconPath))
                {
                    return new Uri(this.dataObject.IconPath);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the unique identifier of this category.
        /// </summary>
        /// <value>
        /// Returns a string representation representing a unique identifier for this category.
        /// </value>
        public string Id
        {
            get { return this.dataObject.Id; }
        }

        /// <summary>
        /// Indicates whether this category represents AntiVirus and AntiSpyware software.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is antivirus antispyware category; otherwise, <c>false</c>.
        /// </value>
        public bool IsAntivirusAntispywareCategory
        {
            get { return this.dataObject.IsAntivirusAntispywareCategory; }
        }

        /// <summary>
        /// Gets a value indicating whether this category is a bundle category.
        /// </summary>
        /// <value>
        /// <c>true</c> if this category is a bundle category; otherwise, <c>false</c>.
        /// </value>
        public bool IsBundleCategory { get; set; }

        /// <summary>
        /// Gets a value indicating whether contained offering groups has favorite group.
        /// </summary>
        /// <value>
        /// <c>true</c> if contained offering groups has favorite group; otherwise, <c>false</c>.
        /// </value>
        public bool IsFavoriteCategory
        {
            get
            {
                foreach (OfferingGroup group in this.OfferingGroups)
                {
                    if (group.IsFavoriteGroup)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether this category represents Special OfferingCategory software.
        /// </summary>
        /// <value>
        /// <c>true</c> if this category represents Special OfferingCategory software otherwise, <c>false</c>.
        /// </value>
        public bool IsSpecialOfferingCategory
        {
            get { return this.dataObject.IsSpecialOfferingCategory; }
        }

        /// <summary>
        /// Gets a value indicating whether this category should be visible to the user.
        /// </summary>
        /// <value>
        /// <c>true</c> if this category should be visible to the user; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get { return !this.IsAntivirusAntispywareCategory || (!this.HasAntiVirus || !this.HasAntiSpyware); }
        }

        /// <summary>
        /// Gets the maximum number of items of this category can be placed into the cart.
        /// </summary>
        /// <value>
        /// Returns an Int32 representing the maximum number of items of this category can be placed into the cart.
        /// </value>
        public int MaxItemsInCart
        {
            get { return this.dataObject.MaxItemsInCart; }
        }

        /// <summary>
        /// Gets the name of this category.
        /// </summary>
        /// <value>
        /// Returns a string representation of the name of this category.
        /// </value>
        public string Name
        {
            get { return this.dataObject.Name; }
        }

        /// <summary>
        /// Gets a collection of offering groups registered under this category.
        /// </summary>
        /// <value>
        /// Returns an Collection of the OfferingGroup objects that belongs to this offering category.
        /// </value>
        public Collection<OfferingGroup> OfferingGroups
        {
            get
            {
                if (this.offeringGroups == null)
                {
                    this.offeringGroups = new Collection<OfferingGroup>();
                    if (this.dataObject.OfferingGroups != null)
                    {
                        foreach (PelteVel.PCImage.Models.PCImageServices.OfferingGroup dtOfferingGroup in this.dataObject.OfferingGroups)
                        {
                            this.offeringGroups.Add(new OfferingGroup(dtOfferingGroup));
                        }
                    }
                }
                return this.offeringGroups;
            }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        /// <value>
        /// Returns an int value indicating the sort order .
        /// </value>
        public int SortOrder
        {
            get { return this.dataObject.DisplayOrder; }
        }
    }
}
