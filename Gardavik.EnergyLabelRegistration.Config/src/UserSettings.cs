namespace Gardavik.EnergyLabelRegistration.Config
{
    /// <summary>
    /// What the command line of this run asks for.
    /// </summary>
    public class UserSettings
    {
        /// <summary>
        /// The folder of monitoring files (-directory).
        /// </summary>
        public string Directory { get; set; }

        public GardavikProgramType ParentProgram { get; set; }

        public bool TailoredAdvice { get; set; }

        /// <summary>
        /// True when -debug is given; the host then is DebugApiHostUrl, which may be null.
        /// </summary>
        public bool Debug { get; set; }

        public string DebugApiHostUrl { get; set; }
    }
}
