namespace Gardavik.EnergyLabelRegistration.Config
{
    /// <summary>
    /// The parent program that starts this tool (command line option -program).
    /// </summary>
    public enum GardavikProgramType
    {
        Epa,
        EnergyLabelWindows
    }
}
