/*
 * Carries the outcome of an import step as a numeric code plus message text, and lets a listener
 * hear each change. Every SetMessage overload funnels into the three-argument form, which stores
 * the code, builds the message and then raises EventMessage. Clear resets both fields without
 * raising the event.
 */
using System;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core
{
    /// <summary>
    /// Result holder: Code 0 is success and values above 2 are errors; each SetMessage raises
    /// EventMessage.
    /// </summary>
    public class Retv
    {
        public int Code;
        public string Message;

        public event delMessage EventMessage;

        public void SetMessage(int code, string desc)
        {
            this.SetMessage(code, desc, null);
        }

        public void SetMessage(int code, string desc, Exception ex)
        {
            this.Code = code;

            if (ex != null)
            {
                // With an exception, the description is bracketed and followed by the exception
                // text: desc "A" with message "B" gives "【A】：B".
                this.Message = string.Format("【{0}】：{1}", desc, ex.Message);
            }
            else
            {
                this.Message = desc;
            }

            if (this.EventMessage != null)
            {
                this.EventMessage(this.Message);
            }
        }

        /// <summary>
        /// Overloads without a code default to 1.
        /// </summary>
        public void SetMessage(string desc, Exception ex)
        {
            this.SetMessage(1, desc, ex);
        }

        public void SetMessage(string desc)
        {
            SetMessage(1, desc, null);
        }

        public void Clear()
        {
            this.Code = 0;
            this.Message = "";
        }

        public bool IsError
        {
            get
            {
                // Codes 1 and 2 report false here.
                return (this.Code > 2);
            }
        }
    }
}
