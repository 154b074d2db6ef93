namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// The power plans that <see cref="PowerPlan"/> can switch to.
    /// </summary>
    public enum PowerPlanType
    {
        OnePercentSavingsMode,
        BalancedMode,
        BalancedPelteVel,
        HighPerformancePBE
    }
}
