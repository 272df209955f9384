namespace OBModel.Enum
{
    /// <summary>The resend flag of a failed send row: not to be resent, or to be resent.</summary>
    public enum ReSendType { NoReSend = 0, ReSend = 1 }
}
