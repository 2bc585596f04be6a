using System.Reflection;

[assembly: AssemblyTitle("Gardavik.EnergyLabelRegistration")]
[assembly: AssemblyProduct("Gardavik.EnergyLabelRegistration")]
[assembly: AssemblyCompany(AssetsEnergieVersion.AssemblyCompany)]
[assembly: AssemblyCopyright(AssetsEnergieVersion.AssemblyCopyright)]
[assembly: AssemblyTrademark(AssetsEnergieVersion.AssemblyTrademark)]
[assembly: AssemblyCulture(AssetsEnergieVersion.AssemblyCulture)]
[assembly: AssemblyVersion(AssetsEnergieVersion.ProductVersion)]
[assembly: AssemblyFileVersion(AssetsEnergieVersion.FileVersion)]
[assembly: AssemblyInformationalVersion(AssetsEnergieVersion.ProductVersion)]
