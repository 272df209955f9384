namespace OBModel
{
    public class OBSystemType
    {
        /// <summary>The version of the program this machine runs.</summary>
        public static string CurrVersion { get; set; }
    }
}
