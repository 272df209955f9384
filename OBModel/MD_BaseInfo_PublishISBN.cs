/*
 * Adds a single ISBN text to the members inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_PublishISBN : MD_OB
    {
        public string isbn { get; set; }
    }
}
