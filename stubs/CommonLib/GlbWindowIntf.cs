// Stand-in for the maker's CommonLib.GlbWindowIntf: the Windows Forms dialogs the BLL opens.
using System.Windows.Forms;

namespace CommonLib
{
    public static class GlbWindowIntf
    {
        /// <summary>The picture file the user picks in an open-file dialog, or "" when cancelled.</summary>
        public static string SelectPicFile()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif", Title = "选择图片" })
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : "";
        }
    }
}
