namespace welmeTix
{
    /// <summary>
    /// The first distortion screen, of which only the graph windows' references remain
    /// (OLDfrmDistortionGraph clears them when it closes).
    /// </summary>
    public class OLDfrmDistortion1 : System.Windows.Forms.Form
    {
        public OLDfrmDistortionGraph pFrmLeftGraph, pFrmRightGraph;
    }
}
