using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Common")]
[assembly: AssemblyProduct("Autodesk.Aec.Ifc.Common")]
[assembly: AssemblyCopyright(Autodesk.Aec.AssemblyInformation.Copyright)]
[assembly: AssemblyVersion(Autodesk.Aec.AssemblyInformation.Version)]
[assembly: AssemblyFileVersion(Autodesk.Aec.AssemblyInformation.Version)]
[assembly: ComVisible(false)]
