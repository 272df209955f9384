/*
 * Adds ExceptNum and ExceptName, both strings, to the inherited members.
 */
namespace OBModel._02DataStandard.AuthorDataHandle
{
    public class MD_AuthorExcept : MD_OB
    {
        public string ExceptNum { get; set; }
        public string ExceptName { get; set; }
    }
}
