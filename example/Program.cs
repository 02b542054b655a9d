/*
 * Converts the image at the first argument, passing the second argument or an empty path, then
 * clears memory, printing each success flag and message.
 */
using System;
using PlusService;

namespace Example
{
    /// <summary>
    /// 用法: Example.exe IN [OUT]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            EndingBox box = ARVRImage.Change(args[0], args.Length > 1 ? args[1] : "");
            Console.WriteLine(box.Success + " " + box.Msg);

            box = ARVRMemeory.ClearMemory();
            Console.WriteLine(box.Success + " " + box.Msg);
        }
    }
}
