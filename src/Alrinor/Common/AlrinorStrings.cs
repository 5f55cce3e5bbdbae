namespace Alrinor.Common
{
    /// <summary>
    /// Shared Strings.
    /// </summary>
    public class AlrinorStrings
    {
        ///<summary>
        /// CompanyName.
        /// </summary>
        public const string AssemblyCompany = "Example Instruments";

        /// <summary>
        /// Copyright.
        /// </summary>
        public const string AssemblyCopyright = "Copyright © Example Instruments 2014";
    }
}
