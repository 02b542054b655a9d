using System;
using System.IO;
using System.Drawing;

namespace PlusService
{
    public class ARVRImage
    {
        /// <summary>
        /// 将上传上来的图片存储到指定位置，同时移动缩略图到图片一个位置
        /// </summary>
        public static EndingBox Change(string inpath, string outpath = "")
        {
            #region 1 检查文件的区域开始
            ///
            /// 检查文件的区域开始
            /// 
            int index = inpath.LastIndexOf(".");

            //找不到点
            if (index <= 0)
            {
                // A path with no dot, or whose only dot is the first character, is rejected before
                // touching the disk.
                return EndingBox.Show("输入路径错误");
            }

            //文件不存在
            if (!File.Exists(inpath))
            {
                return EndingBox.Show("输入路径错误");
            }

            //图片类型
            string endwith = inpath.Substring(index);
            string outendwith = "";
         
            // The comparison is case-insensitive; ".tif" and every other extension fall through to
            // JPEG.
            if (endwith.ToLower() == ".tiff" || endwith.ToLower() == ".png")
            {
                outendwith = ".png";
            }

            else
            {
                outendwith = ".jpg";
            }

            ///
            /// （1结束）  
            /// 检查文件的区域结束
            /// 
            #endregion

            #region 2 检查文件的区域开始
            ///
            /// 检查文件的区域开始
            ///
            if (string.IsNullOrEmpty(outpath))
            {
                // The output sits beside the input with the extension swapped, so "a/b.png"
                // overwrites itself while "a/b.bmp" becomes "a/b.jpg".
                outpath = inpath.Substring(0, index) + outendwith;
            }


            // A bare file name has no directory part, so nothing is created and the current
            // directory is used.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(outpath)) || Directory.Exists(Path.GetDirectoryName(outpath)))
            {

            }

            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outpath));
            }

            ///
            /// （2结束）  
            /// 检查文件的区域结束
            /// 
            #endregion


            #region 3 文件的格式转换
            ///
            /// 文件的格式收入
            /// 
            // Read from a copy in memory, so the input file is not held open and may be the output.
            Image imageFile = Image.FromStream(new MemoryStream(File.ReadAllBytes(inpath)));


            // Only Save is guarded; a failure in reading the image escapes as an exception instead of
            // a Show result.
            try
            {
                // The encoder follows the chosen extension, not the extension of outpath when a
                // caller supplies one.
                imageFile.Save(outpath, (outendwith == ".png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);

                return EndingBox.OK();
            }
            catch
            {
                return EndingBox.Show("格式转换不成功");
            }
            finally
            {
                imageFile.Dispose();
            }
            ///
            /// （3结束）  
            /// 文件的格式收入
            /// 
            #endregion
        }

    }
}
