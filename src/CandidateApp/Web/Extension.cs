/*
 * String extension helpers for file handling and text trimming. GetPhysicalFileName picks a file
 * name that does not yet exist in a directory. GenerateThumbnail writes a scaled JPEG beside a
 * source image. TakeToChar cuts a string to a length and adds a suffix, and TakeLastDigits returns
 * the tail of a string. Each helper works on its string argument alone and shares no state with
 * the others.
 */
using System;
using System.Web;
using System.IO;
namespace CandidateApp.Web
{
    public static class Extension
    {
        /** 
        * @param {FileName, Directory, Overwrite file if exit, replace char in ? } 
        * @purpose Saving File 
        * @return  
        */
        public static string GetPhysicalFileName(this string fileName, string directoryPath, bool overwrite = false, bool replaceInvalidChars = true)
        {
            if (replaceInvalidChars)
            {
                // Each invalid file-name character becomes an underscore, so "cv:final.pdf"
                // becomes "cv_final.pdf" on Windows.
                string chars = new string(Path.GetInvalidFileNameChars());
                foreach (char c in chars)
                    fileName = fileName.Replace(c.ToString(), "_");
            }

            string input = fileName;
            string output = fileName;
            // The search runs only when overwrite is false and the name is taken. The result is
            // the bare file name, not a full path.
            if (!overwrite && File.Exists(directoryPath + @"\" + input))
            {
                int i = 1;
                string file = Path.GetFileNameWithoutExtension(input);
                string ext = Path.GetExtension(input);
                while (true)
                {
                    // The counter goes straight before the extension with no separator: with
                    // "cv.pdf" and "cv1.pdf" present, the loop returns "cv2.pdf".
                    string temp = file + i + ext;
                    if (!File.Exists(directoryPath + @"\" + temp))
                    {
                        output = temp;
                        break;
                    }
                    i++;
                }
            }
            return output;
        }
        /** 
        * @param {FilePath, Height , Width, Prefix } 
        * @purpose Create thumbnail
        * @return  
        */
        public static bool GenerateThumbnail(this string orgFilePath, int width, int height, string thumbnailprefix, string fileName = "")
        {
            System.Drawing.Image fullsizeImage = null, newImage = null;
            try
            {
                string fileNameOnly= Path.GetFileName(orgFilePath);
                string fileNameToUse = fileName == "" ? fileNameOnly : fileName;
                // Removing the file name leaves the directory with its trailing separator, so the
                // thumbnail path is that directory plus prefix plus name.
                string path = orgFilePath.Replace(fileNameOnly, "");
                path = path + thumbnailprefix + fileNameToUse;
                fullsizeImage = System.Drawing.Image.FromFile(orgFilePath);
                // Two half-turns restore the original orientation but make GDI+ drop any embedded
                // thumbnail, so GetThumbnailImage scales the full image rather than returning a
                // low-resolution one.
                fullsizeImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                fullsizeImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);

                // The width is never scaled up past the source. For a 1200x800 source with a
                // 300x300 limit, newHeight = 800*300/1200 = 200, giving 300x200.
                if (fullsizeImage.Width <= width)
                {
                    width = fullsizeImage.Width;
                }

                int newHeight = fullsizeImage.Height * width / fullsizeImage.Width;
                // For an 800x1200 source, newHeight = 450 exceeds 300, so width = 800*300/1200 =
                // 200 and the result is 200x300; integer division truncates.
                if (newHeight > height)
                {
                    // Resize with height instead
                    width = fullsizeImage.Width * height / fullsizeImage.Height;
                    newHeight = height;
                }
                newImage = fullsizeImage.GetThumbnailImage(width, newHeight, null, IntPtr.Zero);
                // The image is always encoded as JPEG, whatever extension the target path has.
                newImage.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch
            {
                // Any failure, including a missing or unreadable source, yields false with nothing
                // logged.
                return false;
            }
            finally
            {
                // Both images are released on failure too, so the source file is not left open.
                if (newImage != null) newImage.Dispose();
                if (fullsizeImage != null) fullsizeImage.Dispose();
            }
            return true;
        }
        /** 
        * @param {Input String, Length , Append at last } 
        * @purpose Set Input String to Number of char in limited range
        * @return String
        */
        public static string TakeToChar(this string mainString, int lenght, string appendText = "")
        {
            string result = "";
            // The suffix defaults to " ..." and always starts with a space, so the result can be
            // longer than the requested length.
            appendText = (appendText == "") ? " ..." : " " + appendText;
            // For example, "Hello world" with length 5 gives "Hello ..."; strings no longer than
            // the limit come back unchanged with no suffix.
            if (mainString.Length > lenght)
            {
                result = mainString.Substring(0, lenght);
                result = result + appendText;
            }
            else
            {
                result = mainString;
            }
            return result;
        }
        /** 
        * @param {Input String, Number of last chars } 
        * @purpose Take the last chars of Input String
        * @return String
        */
        public static string TakeLastDigits(this string mainString, int lastDigits)
        {
            // "123456789" with 4 gives "6789"; strings shorter than the count come back whole.
            if (mainString.Length >= lastDigits)
            {
                return mainString.Substring(mainString.Length - lastDigits);
            }
            else
                return mainString;
        }
    }

}
