/*
 * Wraps a Favorite data object as an offering that installs by writing an internet shortcut file
 * into the user's Favorites folder, and detects installation by looking for that file. Install
 * parses Url into an absolute Uri and hands it to CreateFavorite, which writes the shortcut
 * through NativeMethods.WriteToFile. UpdateInstallationStatus rebuilds the same path through
 * GetFavoritePath. Both helpers strip the same character and force the same ".url" extension, so
 * detection looks for exactly the file that install wrote. Both paths record their outcome in the
 * inherited OfferingStatus and InstallationDate.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This is the FavoriteLinkOffering class and is used for all favorites / bookmarks to popular web sites.
    /// </summary>
    public sealed class FavoriteLinkOffering : Offering
    {
        #region Fields
        private readonly Favorite favoriteLink;
        #endregion

        #region Properties
        public string FavoriteName
        {
            get
            {
                return favoriteLink.ShortName;
            }
        }

        public string Url
        {
            get
            {
                return favoriteLink.Url;
            }
        }

        public string FavoriteLinkCategory
        {
            get
            {
                if (!string.IsNullOrEmpty(favoriteLink.FavoriteCategory))
                {
                    return favoriteLink.FavoriteCategory;
                }
                
                return null;
            }
        }
        #endregion

        #region Constructors
        public FavoriteLinkOffering(Favorite offering)
            : base(offering)
        {
            favoriteLink = offering;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Installs this instance.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if installed; otherwise, <c>false</c>.
        /// </returns>
        public override bool Install(bool isSilentInstall)
        {
            try
            {
                // A malformed or relative Url makes the Uri constructor throw, and a null Url
                // throws too; both land in the catch below and mark the offering Failed.
                var uri = new Uri(Url);
                var installed = CreateFavorite(FavoriteName, uri);
                // The date and Installed status are set only when the write succeeds; a false
                // result leaves OfferingStatus unchanged.
                if (installed)
                {
                    InstallationDate = DateTime.Now;
                    OfferingStatus = InstallationStatus.Installed;
                }

                return installed;
            }
            catch (Exception ex)
            {
                OfferingStatus = InstallationStatus.Failed;
                // Null names and URLs are replaced with empty strings so the log payload never
                // carries null values.
                var analyticsData = new Dictionary<string, object>
                                        {
                                            {"FeedbackOfferingId", FeedbackOfferingId}, 
                                            {"FavoriteName", FavoriteName ?? string.Empty}, 
                                            {"Url", Url ?? string.Empty}
                                        };

                Logging.WriteLogEntry("Favorite Link installation failed.", ex, System.Diagnostics.TraceEventType.Error, analyticsData);
                return false;
            }
        }

        /// <summary>
        /// Updates the installation status based on detection.
        /// </summary>
        /// <returns>The updated installation status.</returns>
        public override InstallationStatus UpdateInstallationStatus()
        {
            var favoritePath = GetFavoritePath(FavoriteName);
            if (File.Exists(favoritePath))
            {
                // The file's creation time is used as the install date, so a shortcut found on
                // disk reports when it was written rather than when it was detected.
                InstallationDate = File.GetCreationTime(favoritePath);
                OfferingStatus = InstallationStatus.Installed;
            }
            else
            {
                OfferingStatus = InstallationStatus.NotInstalled;
            }

            return OfferingStatus;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A null title throws from Replace; Install catches that and reports a failure.
        /// </summary>
        private static bool CreateFavorite(string title, Uri url)
        {
            // The star character is removed from the name to avoid rendering issues.
            title = title.Replace("\uE514", string.Empty);

            var favoritesPath = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            // ChangeExtension replaces any text after the last dot, so a title "Site.com" yields
            // "Site.url", not "Site.com.url".
            var favoritePath = Path.ChangeExtension(Path.Combine(favoritesPath, title), "url");
            return NativeMethods.WriteToFile("InternetShortcut", "URL", url.AbsoluteUri, favoritePath);
        }

        private static string GetFavoritePath(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                // An empty path makes File.Exists return false, so a nameless favorite always
                // reports NotInstalled.
                return string.Empty;
            }

            // The star character is removed from the name to avoid rendering issues.
            title = title.Replace("\uE514", string.Empty);

            var favoritesPath = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            return Path.ChangeExtension(Path.Combine(favoritesPath, title), "url");
        }
        #endregion
    }
}
