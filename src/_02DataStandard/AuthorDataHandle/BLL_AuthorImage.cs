/*
 * Handles author images: it keeps image records through the inherited data-access calls and keeps
 * the image files in remote folders. Every call sets fields on the shared MD model, including
 * CmdType, which selects the database command, so each method sets all of its inputs right before
 * the call. The constructor loads the two base directories, and the other methods build paths from
 * them. Listing builds public URLs under the normal directory. Upload, delete and rollback work on
 * the to-process directory, where files are grouped into folders by ranges of 10000 author IDs.
 */
using OBDAL._02DataStandard.AuthorDataHandle;
using OBModel._02DataStandard.AuthorDataHandle;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PELTEZO.Common;
using OBSystem2014.Core.Entity;

namespace PELTEZO._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// Business layer for author images, built on BLL_OB with MD_AuthorImage as the model and
    /// DAL_AuthorImage as the data-access layer.
    /// </summary>
    public class BLL_AuthorImage : BLL_OB<MD_AuthorImage, DAL_AuthorImage>
    {
        /// <summary>
        /// Lazily built table of 1000 author ID ranges that GetForlder fills on its first call and
        /// reuses afterwards.
        /// </summary>
        private DataTable DtAuthorIDRange;

        /// <summary>
        /// Base directory used for uploads and file deletion, read once in the constructor.
        /// </summary>
        public string DirAuthorImage_ToProcess { get; private set; }
        /// <summary>
        /// Base prefix for listed image paths, read once in the constructor; folder names are
        /// appended to it directly with no separator.
        /// </summary>
        public string DirAuthorImage_Normal { get; private set; }

        /// <summary>
        /// Reads the base directories at construction, so construction needs the data source to be
        /// reachable.
        /// </summary>
        public BLL_AuthorImage()
        {
            InitBaseInfo();
        }
        private void InitBaseInfo()
        {
            // Command 4 must return at least two tables with one row each; the first cell of each
            // table gives a directory, and a missing row throws here.
            MD.CmdType = 4;
            DataSet ds = GetDataSet(MD);

            DirAuthorImage_ToProcess = ds.Tables[0].Rows[0][0].ToString();
            DirAuthorImage_Normal = ds.Tables[1].Rows[0][0].ToString();
        }
        public List<string> GetAuthorImages(int AuthorID)
        {
            // Convenience overload that discards the author name.
            string AuthorName = "";
            return GetAuthorImages(AuthorID, out AuthorName);
        }
        /// <summary>
        /// Lists the image paths of one author and also returns the author name read from the same
        /// rows.
        /// </summary>
        public List<string> GetAuthorImages(int AuthorID, out string AuthorName)
        {
            List<string> result = new List<string>();
            // Stays empty when the author has no images; otherwise it ends as the name from the
            // last row.
            AuthorName = "";
            MD.AuthorID = AuthorID;
            MD.CmdType = 1;
            DataTable img = GetDataTable(MD);
            foreach (DataRow row in img.Rows)
            {
                AuthorName = row["AuthorName"].ToString();
                // Path is normal dir + folder + "/" + ImageID + ".jpg"; for example, folder
                // 20001_30000 and image 123 give Normal + "20001_30000/123.jpg".
                result.Add(string.Format(DirAuthorImage_Normal + "{0}/{1}", row["Folder"].ToString(), row["ImageID"].ToString() + ".jpg"));
            }
            return result;
        }
        public void DeleteImage(int ImageID)
        {
            // Public deletes always remove the remote file as well as the record.
            DeleteImage(ImageID, true);
        }
        /// <summary>
        /// With DeleteFile false only the record is removed, which UploadImage uses to roll back a
        /// failed upload.
        /// </summary>
        private void DeleteImage(int ImageID, Boolean DeleteFile)
        {
            MD.ImageID = ImageID;
            if (DeleteFile)
            {
                MD.CmdType = 7;
                DataTable dt = GetDataTable(MD);
                // The delete command is sent only when command 7 finds exactly one row for the
                // image; the record is deleted in every case.
                if (dt.Rows.Count == 1)
                {
                    string RemoteDir = DirAuthorImage_ToProcess.TrimEnd('/') + "/" + dt.Rows[0]["Folder"].ToString() + "/";
                    BLL_GlbFunc.SendDeleteImageFileCommand(RemoteDir, ImageID.ToString());
                }
            }
            MD.CmdType = 3;
            Delete(MD);
        }
        /// <summary>
        /// Deletes every image of an author, file and record, one at a time.
        /// </summary>
        public void DeleteImageAll(int AuthorID)
        {
            MD.AuthorID = AuthorID;
            MD.CmdType = 1;
            DataTable dt = GetDataTable(MD);
            foreach (DataRow row in dt.Rows)
            {
                // DeleteImage overwrites MD.ImageID and CmdType, so this loop reads each ID from
                // the row and never from MD.
                MD.ImageID = System.Convert.ToInt32(row["ImageID"]);
                DeleteImage(MD.ImageID, true);
            }
        }

        /// <summary>
        /// Returns true only when command 5 yields a nonzero ImageID and the FTP upload succeeds;
        /// on any other outcome the record is rolled back.
        /// </summary>
        public Boolean UploadImage(int AuthorID, string ImageFile)
        {
            Boolean result = false;
            MD.AuthorID = AuthorID;
            // The folder comes from the author's ID range, so images of authors 1 to 10000 share
            // folder 1_10000.
            MD.Folder = GetForlder(AuthorID);
            MD.CmdType = 5;
            DataTable dt = GetDataTable(MD);
            // Command 5 gives the ID used as the remote file name; an ID of 0 means no record, so
            // nothing is uploaded.
            MD.ImageID = System.Convert.ToInt32(dt.Rows[0]["ImageID"]);
            if (MD.ImageID == 0)
            {
                return false;
            }
            try
            {
                string RemoteDir = DirAuthorImage_ToProcess.TrimEnd('/') + "/" + MD.Folder + "/";
                BLL_FtpService.CreateSubDirectory(DirAuthorImage_ToProcess, MD.Folder, 1);
                // The file keeps its local extension, so a local "a.png" for image 57 becomes
                // "57.png" in the folder.
                result = BLL_FtpService.UploadFile(ImageFile, RemoteDir + MD.ImageID + Path.GetExtension(ImageFile), 1);
            }
            catch
            {
                // Any exception from creating the directory or uploading counts as a failed
                // upload.
                result = false;
            }

            if (!result)
            {
                // Removes the record created by command 5 without sending a file delete.
                DeleteImage(MD.ImageID, false);
            }
            return result;
        }
        /// <summary>
        /// Maps an author ID to the folder name "min_max" of its 10000-wide range, scanning the
        /// ranges linearly.
        /// </summary>
        private string GetForlder(int AuthorID)
        {
            if (DtAuthorIDRange == null)
            {
                DtAuthorIDRange = new DataTable();
                DtAuthorIDRange.Columns.Add(new DataColumn("minAuthorID", typeof(int)));
                DtAuthorIDRange.Columns.Add(new DataColumn("maxAuthorID", typeof(int)));
                for (int i = 0; i < 1000; i++)
                {
                    // Row i covers i*10000+1 through i*10000+10000, so the rows together cover IDs
                    // 1 to 10,000,000 with no gaps.
                    DtAuthorIDRange.Rows.Add(new object[] { i * 10000 + 1, i * 10000 + 10000 });
                }
            }

            foreach (DataRow row in DtAuthorIDRange.Rows)
            {
                if (AuthorID >= System.Convert.ToInt32(row["minAuthorID"]) && AuthorID <= System.Convert.ToInt32(row["maxAuthorID"]))
                {
                    // For example, AuthorID 25000 matches row 2 (20001 to 30000) and gives
                    // "20001_30000".
                    return string.Format("{0}_{1}", System.Convert.ToInt32(row["minAuthorID"]), System.Convert.ToInt32(row["maxAuthorID"]));
                }
            }
            // IDs of zero or less, or above 10,000,000, fall into folder "0_0".
            return "0_0";
        }

    }
}
