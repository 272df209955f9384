/*
 * Adds two texts to MD_OB: a publishMain code and its name.
 */
namespace OBModel
{
    public class MD_BaseInfo_PublishMain : MD_OB
    {
        public string publishMain { get; set; }
        public string publishMainName { get; set; }
    }
}
