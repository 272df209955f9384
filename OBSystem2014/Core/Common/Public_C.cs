namespace OBSystem2014.Core.Common
{
    public static class Public_C
    {
        /// <summary>Edit commands (values of MD_OB.CmdType), apart from the numbered commands of a DAL.</summary>
        public static class ECmdEditType
        {
            public const int Insert = 101;
        }
    }
}
