/*
 * Builds categories and offerings straight from service contracts. It checks how a category maps
 * each contract type to an offering class and when it counts as a favorite or antivirus category.
 * It also checks how offerings sort, read their install time, report status changes and find their
 * video.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PelteVel.PCImage.Models.PCImageServices;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// Wraps the given offerings in one group of one category, with the antivirus flag chosen
        /// by the caller.
        /// </summary>
        private static Category NewCategory(bool antivirus, params BaseOffering[] offerings)
        {
            return new Category(new OfferingCategory
            {
                Id = "category",
                IsAntivirusAntispywareCategory = antivirus,
                OfferingGroups = new[] { new PCImageServices.OfferingGroup { Id = "group", Offerings = offerings } }
            });
        }

        [Fact]
        public void CategoryBuildsEachOfferingOfItsContractsClassAndLeavesOutAnUnknownOne()
        {
            using (var log = new LogRecorder())
            {
                // Product, DesktopShortcut, Favorite and Personalization map to their offering
                // classes in order. The plain BaseOffering has no class, so it is left out and
                // logged.
                var category = NewCategory(
                    false,
                    new Product { Id = "p", FeedbackOfferingId = "1" },
                    new DesktopShortcut { Id = "d", FeedbackOfferingId = "2" },
                    new Favorite { Id = "f", FeedbackOfferingId = "3" },
                    new Personalization { Id = "z", FeedbackOfferingId = "4" },
                    new BaseOffering { Id = "unknown", FeedbackOfferingId = "5" });

                Assert.True(category.IsFavoriteCategory);
                var offerings = category.OfferingGroups.Single().Offerings;
                Assert.Equal(
                    new[] { typeof(ApplicationOffering), typeof(DesktopShortcutOffering), typeof(FavoriteLinkOffering), typeof(PersonalizationLinkOffering) },
                    offerings.Select(o => o.GetType()));
                // The error names the contract by its FeedbackOfferingId, 5, not by its Id.
                Assert.Contains(log.Entries, e => e.Severity == TraceEventType.Error && e.Message.Contains("Unknown offering type") && e.Message.Contains("Id: 5"));
            }
        }

        [Fact]
        public void CategoryWithoutFavoriteIsNoFavoriteCategory()
        {
            Assert.False(NewCategory(false, new Product { Id = "p", FeedbackOfferingId = "1" }).IsFavoriteCategory);
        }

        [Fact]
        public void AntivirusCategoryStaysVisibleWhereSecurityCenterFindsNoProduct()
        {
            using (var log = new LogRecorder())
            {
                // With no offerings and no product found through Security Center, the category
                // reports no antivirus yet stays visible and logs a warning.
                var category = NewCategory(true);

                Assert.False(category.HasAntiVirus);
                Assert.True(category.IsVisible);
                Assert.Contains(log.Entries, e => e.Severity == TraceEventType.Warning && e.Message.Contains("Security Center"));
            }
        }
    }

    public class OfferingRuleTests
    {
        private static Offering NewOffering(string id, int displayOrder = 0, string averageInstallationTime = null, string videoPath = null)
        {
            return new FavoriteLinkOffering(new Favorite { Id = id, FeedbackOfferingId = "1", DisplayOrder = displayOrder, AverageInstallationTime = averageInstallationTime, VideoPath = videoPath });
        }

        [Fact]
        public void OfferingsSortBySortOrderThenId()
        {
            // Display orders 2, 1 and 2 sort c first, then a before b by Id where the orders tie.
            var offerings = new List<Offering> { NewOffering("b", 2), NewOffering("c", 1), NewOffering("a", 2) };

            offerings.Sort();

            Assert.Equal(new[] { "c", "a", "b" }, offerings.Select(o => o.Id));
        }

        [Theory]
        [InlineData("90", 90)]
        [InlineData("ninety", 0)]
        public void AverageInstallTimeIsReadAsSeconds(string averageInstallationTime, int expectedSeconds)
        {
            // Text that isn't a whole number reads as zero seconds rather than failing.
            Assert.Equal(TimeSpan.FromSeconds(expectedSeconds), NewOffering("a", averageInstallationTime: averageInstallationTime).AverageInstallTime);
        }

        [Fact]
        public void InstallationStatusChangedIsRaisedOnlyOnAChange()
        {
            var offering = NewOffering("a");
            var raised = 0;
            offering.InstallationStatusChanged += (s, e) => raised++;

            // Neither setting the starting NotInstalled value nor repeating Installed raises
            // anything. A count of one therefore also shows that a new offering starts
            // NotInstalled.
            offering.OfferingStatus = InstallationStatus.NotInstalled;
            offering.OfferingStatus = InstallationStatus.Installed;
            offering.OfferingStatus = InstallationStatus.Installed;

            Assert.Equal(1, raised);
        }

        [Fact]
        public void VideoUriIsNullUnlessTheVideoFileExists()
        {
            var video = Path.Combine(TestSupport.NewTempFolder(), "intro.flv");

            // VideoUri is null while intro.flv is missing, and an offering built after the file is
            // written gives its file Uri.
            Assert.Null(NewOffering("a", videoPath: video).VideoUri);
            File.WriteAllText(video, "video");
            Assert.Equal(new Uri(video), NewOffering("a", videoPath: video).VideoUri);
            Directory.Delete(Path.GetDirectoryName(video), true);
        }
    }
}
