#region Namespace Inclusions
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#endregion
#region General Information
[assembly: AssemblyTitle( "RalnoTo.Common.Persistence.dll" )]
[assembly: AssemblyDescription( "Common Persistence" )]
[assembly: AssemblyConfiguration( "" )]
[assembly: AssemblyCompany( "Contoso Ltd." )]
[assembly: AssemblyProduct( "Common Persistence DLL" )]
[assembly: AssemblyCopyright( "Copyright 1998-2017 Contoso Ltd." )]
[assembly: AssemblyTrademark( "" )]
[assembly: AssemblyCulture( "" )]
#endregion
#region Comvisibility
[assembly: ComVisible( false )]
#endregion
#region Version Information
[assembly: AssemblyVersion( "26.1.0.94" )]
[assembly: AssemblyFileVersion( "26.1.0.94" )]
#pragma warning disable CS0436 // Type conflicts with imported type
[assembly: NeutralResourcesLanguageAttribute( "en" )]
#pragma warning restore CS0436 // Type conflicts with imported type
#endregion
