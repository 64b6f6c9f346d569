// Stand-in for the PrinoVex licence server (not the real service): the server that
// activates full versions cannot be had here, so this stand-in refuses every request.
// Util.IsFullVersion() asks it; the program therefore runs as the demo version.
namespace PrinoVex.Gadgets
{
    internal static class LicenceServer
    {
        /// <summary>Asks the licence server whether this machine holds a full licence: always refused.</summary>
        internal static bool IsLicensed(string p_strMachineName)
        {
            return false;
        }
    }
}
