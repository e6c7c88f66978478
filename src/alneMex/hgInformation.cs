/*
 * Holds the build label that frmVersionChecker appends to its title.
 */
namespace alneMex
{
	class hgInformation
	{
        public string strBuildNum = "Build_0310";
        public hgInformation()
        {
        }
    }
}
