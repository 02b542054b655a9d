/*
 * Frees memory by forcing a garbage collection in this process, then asking Windows, through the
 * psapi EmptyWorkingSet import, to trim the working set of each running process not named System
 * or Idle; the outcome is reported as an EndingBox.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PlusService
{
    public class ARVRMemeory
    {
        /// <summary>
        /// Dll类型的调用
        /// 2013 05 29
        /// </summary>
        [DllImport("psapi.dll", EntryPoint = "EmptyWorkingSet")]
        public static extern int EmptyWorkingSet(IntPtr hwProc);


        /// <summary>   
        /// 释放内存   
        /// C#中如果要运行时强制垃圾回收，则使用GC.Collect()方法就可以实现，这方法在System命名空间下面。   
        /// </summary>
        ///  
        public static EndingBox ClearMemory()
        {
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();

                //不查看指定进程的内存  
                foreach (Process pro in Process.GetProcesses())
                {
                    if (!((pro.ProcessName == "System") || (pro.ProcessName == "Idle")))
                    {
                        try
                        {
                            // Reading Handle throws for processes that cannot be opened, so the
                            // empty catch skips them and the loop goes on; the API's return value
                            // is ignored.
                            ARVRMemeory.EmptyWorkingSet(pro.Handle);
                        }
                        catch
                        {
                        }
                    }
                    pro.Dispose();
                }
            }
            catch(Exception ex)
            {
                return EndingBox.Show(ex);
            }
           
            return EndingBox.OK();
        }

    }
}
