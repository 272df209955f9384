/*
 * Adds five fields to MD_OB: a numeric background-task ID plus a sender, user name, procedure
 * parameters and user ID, all held as text.
 */
namespace OBModel.CtlPanel
{
    public class MD_BackgroundTask : MD_OB
    {
        public int BackgroundTaskID { get; set; }
        public string Sender { get; set; }
        public string UserName { get; set; }
        public string ProcedureParams { get; set; }
        public string UserID { get; set; }
    }
}
