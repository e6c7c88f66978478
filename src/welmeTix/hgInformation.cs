namespace welmeTix
{
    /// <summary>
    /// Declared in namespace welmeTix, so it does not clash with alneMex.hgInformation.
    /// </summary>
    class hgInformation
    {
        public string strBuildNum = "Build_0201";        
        public hgInformation()
        {
        }
    }
}
