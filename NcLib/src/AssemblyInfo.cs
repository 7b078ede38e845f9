#pragma warning disable 1634, 1691

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[assembly: CompilationRelaxations(CompilationRelaxations.NoStringInterning), RuntimeCompatibility(WrapNonExceptionThrows = true)]
[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("1.0.*")]
[assembly: Guid("7f063125-5bf0-4877-9e90-ffda050922b1"), ComVisible(false)]
[assembly: SecurityPermission(SecurityAction.RequestMinimum, UnmanagedCode = true)]
