// Stand-in for the maker's CommonLib.ImageUtil, over System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CommonLib
{
    public static class ImageUtil
    {
        /// <summary>The image as JPEG, Base64-encoded.</summary>
        public static string GetImageBase64String(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Jpeg);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
