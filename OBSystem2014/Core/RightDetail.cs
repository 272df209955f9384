namespace OBSystem2014.Core
{
    /// <summary>The rights of the logged-in user.</summary>
    public static class RightDetail
    {
        public static string CurrentUserName { get; set; }
    }
}
