namespace OBDAL
{
    /// <summary>The database a raw query runs on.</summary>
    public enum OBDbType { MainDb }
}
