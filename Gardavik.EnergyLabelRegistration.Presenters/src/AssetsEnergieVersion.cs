/// <summary>
/// Defines assembly metadata as compile-time constants, joining both public version strings from
/// the private base, revision and build parts.
/// </summary>
internal static class AssetsEnergieVersion {
  public const string AssemblyCompany = "Calvavio Gardavik B.V.";
  public const string AssemblyCopyright = "Calvavio Gardavik © B.V.";
  public const string AssemblyTrademark = "";
  public const string AssemblyCulture = "";
  private const string VersionBase = "12.0";
  private const string VersionRevision = "26148";
  private const string VersionBuild = "4";
  private const string VersionBugfix = "0";
  public const string ProductVersion = VersionBase + ".0." + VersionBuild; // Toont het Gardavik-versienummer
  /// <summary>
  /// Evaluates to "12.0.26148.4", carrying the revision in the third segment.
  /// </summary>
  public const string FileVersion = VersionBase + "." + VersionRevision + "." + VersionBuild; // Toont het SVN (TFS) build versienummer
}
