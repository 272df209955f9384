/*
 * Adds a numeric positive-except number and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_PositiveExcept : MD_OB
    {
        public int positiveExceptNum { get; set; }
        public string positiveExceptName { get; set; }
    }
}
