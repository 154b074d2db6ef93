using PelteVel.PCImage.Models.PCImageServices;
using Common = PelteVel.PCImage.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteVel.PCImage.Models
{
	/// <summary>Represents a group of related offerings.</summary>
	public sealed class OfferingGroup
	{
		#region Fields (2) 

		private readonly Models.PCImageServices.OfferingGroup dataObject;
		private List<Offering> offerings = null;

		#endregion Fields 

		#region Constructors (1) 

		public OfferingGroup(Models.PCImageServices.OfferingGroup group)
		{
			if (group == null)
				throw new ArgumentNullException("group");
			this.dataObject = group;
		}

		#endregion Constructors 

		#region Properties (8) 

		public bool IsFavoriteGroup { get { return Offerings.Exists(o => o is FavoriteLinkOffering); } }

		/// <summary>Gets the offering group's globally unique identifier.</summary>
		public string Id { get { return dataObject.Id; } }

		/// <summary>Gets the path to the 32x32 image used to represent this offering group in the small icons view.</summary>
		public string SmallLogoPath { get { return dataObject.SmallLogo; } }

		/// <summary>Gets the path to the 150x150 image used to represent this offering group in full (card) view.</summary>
		public string LargeLogoPath { get { return dataObject.LargeLogo; } }

		/// <summary>Gets the name of the offering group.</summary>
		public string Name { get { return dataObject.Name; } }

		/// <summary>Gets the description or overview of the offering group.</summary>
		public string Description { get { return dataObject.Description; } }

		/// <summary>Gets a value indicating the visibility state of this offering group.</summary>
		public bool IsVisible { get; set; }

		/// <summary>Gets the offerings (applications, desktop shortcuts, etc) that belong to this group.</summary>
		public List<Offering> Offerings
		{
			get
			{
				if (offerings == null)
				{
					offerings = new List<Offering>();
					if (dataObject.Offerings != null)
					{
						foreach (BaseOffering item in dataObject.Offerings)
						{
							if (item is Product)
								offerings.Add(new ApplicationOffering((Product)item));
							else if (item is DesktopShortcut)
								offerings.Add(new DesktopShortcutOffering((DesktopShortcut)item));
							else if (item is Models.PCImageServices.Favorite)
							{
								offerings.Add(new FavoriteLinkOffering((Models.PCImageServices.Favorite)item));
							}
							else if (item is Models.PCImageServices.Personalization)
								offerings.Add(new PersonalizationLinkOffering((Models.PCImageServices.Personalization)item));
							else
								Common.Logging.WriteLogEntry(string.Format("Unknown offering type cannot be processed: {0}. Id: {1}", item.GetType(), item.FeedbackOfferingId), TraceEventType.Error);
						}
					}
				}
				return offerings;
			}
		}

		/// <summary>Gets the numeric order this offering group should appear in relation to other groups of offerings.</summary>
		public int SortOrder { get { return dataObject.DisplayOrder; } }

		#endregion Properties 
	}
}
