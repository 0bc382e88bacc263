/*
 * Tests the web helper extensions for upload file names, image thumbnails, text cutting and visa
 * status codes. The file tests each work in their own new folder under the temp path, so files
 * left by one test cannot change another's result.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CandidateApp.Web;
using Xunit;

public class WebHelperTests
{
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Db.Unique("candidateapp-"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void PhysicalFileNameKeepsAFreeNameAndCountsATakenOne()
    {
        string folder = NewFolder();
        // A free name comes back unchanged, and a taken one gets a counter before the extension:
        // cv.pdf, then cv1.pdf, then cv2.pdf.
        Assert.Equal("cv.pdf", "cv.pdf".GetPhysicalFileName(folder));
        File.WriteAllText(Path.Combine(folder, "cv.pdf"), "");
        Assert.Equal("cv1.pdf", "cv.pdf".GetPhysicalFileName(folder));
        File.WriteAllText(Path.Combine(folder, "cv1.pdf"), "");
        Assert.Equal("cv2.pdf", "cv.pdf".GetPhysicalFileName(folder));
        // With overwrite the taken name is returned as is.
        Assert.Equal("cv.pdf", "cv.pdf".GetPhysicalFileName(folder, overwrite: true));
        // By default the slash is replaced with an underscore.
        Assert.Equal("my_cv.pdf", "my/cv.pdf".GetPhysicalFileName(folder));
        Assert.Equal("my/cv.pdf", "my/cv.pdf".GetPhysicalFileName(folder, replaceInvalidChars: false));
    }

    [Fact]
    public void ThumbnailKeepsTheRatioWithinTheBounds()
    {
        string folder = NewFolder(), original = Path.Combine(folder, "photo.png");
        using (var image = new Bitmap(800, 600))
            image.Save(original, ImageFormat.Png);

        // 800×600 into 200×100: the height bound wins, giving 100 high and 800 × 100 / 600 =
        // 133.3, so 133 wide.
        Assert.True(original.GenerateThumbnail(200, 100, "th_"));
        using (var thumbnail = Image.FromFile(Path.Combine(folder, "th_photo.png")))
        {
            Assert.Equal(new Size(133, 100), thumbnail.Size);
            // The thumbnail is written as JPEG even though its name keeps .png.
            Assert.Equal(ImageFormat.Jpeg.Guid, thumbnail.RawFormat.Guid);
        }
        // Bounds larger than the image leave it at 800×600, and the last argument gives the output
        // name behind the prefix.
        Assert.True(original.GenerateThumbnail(1000, 1000, "big_", "copy.jpg"));
        using (var thumbnail = Image.FromFile(Path.Combine(folder, "big_copy.jpg")))
            Assert.Equal(new Size(800, 600), thumbnail.Size);

        // A missing source file yields false rather than an exception.
        Assert.False(Path.Combine(folder, "missing.png").GenerateThumbnail(200, 100, "th_"));
    }

    [Fact]
    public void TextHelpersCutAndTakeTheEnd()
    {
        // Text longer than the limit is cut and followed by a space and the suffix, which defaults
        // to "..."; shorter text is returned whole.
        Assert.Equal("abc ...", "abcdef".TakeToChar(3));
        Assert.Equal("abc more", "abcdef".TakeToChar(3, "more"));
        Assert.Equal("abc", "abc".TakeToChar(3));
        Assert.Equal("45", "12345".TakeLastDigits(2));
        Assert.Equal("12", "12".TakeLastDigits(5));
    }

    [Fact]
    public void VisaStatusNamesTheFiveCodes()
    {
        // Only codes 1 to 5 have names; any other code or an empty one gives an empty string.
        Assert.Equal(new[] { "H1B", "USC", "GC", "OPT", "CPT", "", "" },
            new[] { "1", "2", "3", "4", "5", "6", "" }.Select(Utilities.GetVisaStatus).ToArray());
    }
}
