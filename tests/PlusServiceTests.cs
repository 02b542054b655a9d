/*
 * Checks image conversion, memory clearing and their shared result box with xUnit. Image tests
 * convert a saved 3×2 bitmap in a fresh temporary folder, then decode the output to check its
 * format and size. The memory test promotes a finalizable object past generation 0 and uses a
 * static flag to check that clearing ran its finalizer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using PlusService;
using Xunit;

namespace PlusService.Tests
{
    public class ARVRImageTests
    {
        /// <summary>
        /// xUnit makes an instance per test, so each test gets its own uniquely named folder.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        private string MakeImage(string name, ImageFormat format)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bitmap = new Bitmap(3, 2))
            {
                bitmap.Save(path, format);
            }
            return path;
        }

        private static void AssertDecodes(string path, ImageFormat format)
        {
            using (Image image = Image.FromFile(path))
            {
                Assert.Equal(format.Guid, image.RawFormat.Guid);
                Assert.Equal(new Size(3, 2), image.Size);
            }
        }

        [Fact]
        public void BmpWithoutOutpathBecomesJpegBesideIt()
        {
            // With no output path the result lands beside the input, so a.bmp becomes a.jpg.
            EndingBox box = ARVRImage.Change(MakeImage("a.bmp", ImageFormat.Bmp));

            Assert.True(box.Success);
            AssertDecodes(Path.Combine(dir, "a.jpg"), ImageFormat.Jpeg);
        }

        [Fact]
        public void UpperCasePngGoesToOutpathInNewFolder()
        {
            string outpath = Path.Combine(dir, "new", "b.png");

            EndingBox box = ARVRImage.Change(MakeImage("b.PNG", ImageFormat.Png), outpath);

            Assert.True(box.Success);
            AssertDecodes(outpath, ImageFormat.Png);
        }

        [Fact]
        public void BadPathsAndFailedSaveAreReported()
        {
            // A name with no extension and a missing file both give the path error.
            Assert.Equal("输入路径错误", ARVRImage.Change(Path.Combine(dir, "nodot")).Msg);
            Assert.Equal("输入路径错误", ARVRImage.Change(Path.Combine(dir, "missing.bmp")).Msg);

            // The output path is an existing folder, so saving fails even though the input was
            // accepted.
            EndingBox box = ARVRImage.Change(MakeImage("c.bmp", ImageFormat.Bmp), Directory.CreateDirectory(Path.Combine(dir, "folder")).FullName);

            Assert.False(box.Success);
            Assert.Equal("格式转换不成功", box.Msg);
        }
    }

    public class ARVRMemeoryTests
    {
        private static bool finalized;

        private class Finalizable
        {
            ~Finalizable() { finalized = true; }
        }

        /// <summary>
        /// NoInlining keeps the local in this frame, so the object is unreachable once the method
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MakeGarbage()
        {
            // Survives a young collection, so only a full one frees it.
            Finalizable garbage = new Finalizable();
            GC.Collect(0);
            // Keeps the object alive across the generation-0 collection, so it is promoted instead
            // of freed.
            GC.KeepAlive(garbage);
        }

        [Fact]
        public void ClearMemoryRunsFinalizersOfUnreachableObjects()
        {
            MakeGarbage();

            // The test passes only if the finalizer has already run when this call returns.
            EndingBox box = ARVRMemeory.ClearMemory();

            Assert.True(box.Success);
            Assert.True(finalized);
        }
    }

    public class EndingBoxTests
    {
        [Fact]
        public void OkAndShowCarryTheArgumentText()
        {
            // OK stores its argument's text, so 42 gives "42"; Show stores the exception's text.
            EndingBox ok = EndingBox.OK(42);
            EndingBox shown = EndingBox.Show(new InvalidOperationException("boom"));

            Assert.True(ok.Success);
            Assert.Equal("42", ok.Msg);
            Assert.False(shown.Success);
            Assert.Contains("System.InvalidOperationException: boom", shown.Msg);
            Assert.Null(EndingBox.OK().Msg);
            Assert.Null(EndingBox.Show().Msg);
        }
    }
}
