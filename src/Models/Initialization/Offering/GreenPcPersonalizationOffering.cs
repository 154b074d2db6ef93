using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This is the Green PC Personalization Optin class and is used to create the PC Energy Profile control.
    /// </summary>
    public sealed class GreenPcPersonalizationOffering : PersonalizationLinkOffering
    {
        #region Properties
        public string SpecialId
        {
            get
            {
                return BaseOffering.Id;
            }
        }
        #endregion

        #region Constructors

        public GreenPcPersonalizationOffering(Personalization offering)
            : base(offering)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Installs this instance.
        /// </summary>
        /// <returns><c>true</c> if installed; otherwise, <c>false</c>.</returns>
        public override bool Install(bool isSilentInstall)
        {
            PowerPlan.SetPowerPlan(PowerPlanType.BalancedPelteVel);
            return true;
        }

        /// <summary>
        /// Uninstalls this instance.
        /// </summary>
        public void Uninstall()
        {
            PowerPlan.SetPowerPlan(PowerPlanType.HighPerformancePBE);
        }
        #endregion
    }
}
