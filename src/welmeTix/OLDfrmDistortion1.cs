namespace welmeTix
{
    /// <summary>
    /// The first distortion screen; it holds the references of its graph windows, which
    /// OLDfrmDistortionGraph clears when it closes.
    /// </summary>
    public class OLDfrmDistortion1 : System.Windows.Forms.Form
    {
        public OLDfrmDistortionGraph pFrmLeftGraph, pFrmRightGraph;
    }
}
