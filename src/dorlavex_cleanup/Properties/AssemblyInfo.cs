using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Dorlavex-Cleanup")]
[assembly: AssemblyDescription("Updated for .Net 3.5")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Geodata Ltd")]
[assembly: AssemblyProduct("Dorlavex-Cleanup")]
[assembly: AssemblyCopyright("Copyright ©  2014")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("766baf4c-e74f-4258-bd30-5f696c761577")]
