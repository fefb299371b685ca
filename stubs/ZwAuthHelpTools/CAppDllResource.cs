// Stand-in for the ZwAuthHelpTools assembly (another assembly of the product that no registry serves):
// reads string, icon and PNG resources of native resource DLLs such as ZwCustomRes.dll through the Windows API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ZwAuthHelpTools
{
    public enum EnumAppResourceType
    {
        RT_String,
        RT_Icon,
        RT_Image
    }

    public class CAppDllResource
    {
        private const uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
        private const uint IMAGE_ICON = 1;

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibraryExW(string fileName, IntPtr file, uint flags);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindResourceW(IntPtr module, string name, string type);

        [DllImport("kernel32")]
        private static extern IntPtr LoadResource(IntPtr module, IntPtr resInfo);

        [DllImport("kernel32")]
        private static extern IntPtr LockResource(IntPtr resData);

        [DllImport("kernel32")]
        private static extern int SizeofResource(IntPtr module, IntPtr resInfo);

        [DllImport("user32", CharSet = CharSet.Unicode)]
        private static extern int LoadStringW(IntPtr module, uint id, StringBuilder buffer, int size);

        [DllImport("user32", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadImageW(IntPtr module, string name, uint type, int cx, int cy, uint load);

        [DllImport("user32")]
        private static extern bool DestroyIcon(IntPtr icon);

        private List<IntPtr> modules = new List<IntPtr>();

        /// <summary>
        /// 以数据文件载入资源dll；载入失败则不添加
        /// </summary>
        public void AddResourceFile(string path)
        {
            IntPtr module = LoadLibraryExW(path, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);
            if (module != IntPtr.Zero)
            {
                this.modules.Add(module);
            }
        }

        /// <summary>
        /// 在已添加的资源dll中查找资源：字符串找不到时返回""，图标、图像找不到时返回null
        /// </summary>
        public object GetResource(string id, EnumAppResourceType type, System.Drawing.Size size)
        {
            foreach (IntPtr module in this.modules)
            {
                if (type == EnumAppResourceType.RT_String)
                {
                    StringBuilder temp = new StringBuilder(1024);
                    if (LoadStringW(module, Convert.ToUInt32(id), temp, temp.Capacity) > 0)
                    {
                        return temp.ToString();
                    }
                }
                else if (type == EnumAppResourceType.RT_Icon)
                {
                    IntPtr icon = LoadImageW(module, id, IMAGE_ICON, size.Width, size.Height, 0);
                    if (icon != IntPtr.Zero)
                    {
                        BitmapSource image = Imaging.CreateBitmapSourceFromHIcon(icon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        DestroyIcon(icon);
                        return image;
                    }
                }
                else if (type == EnumAppResourceType.RT_Image)
                {
                    IntPtr resInfo = FindResourceW(module, id, "PNG");
                    if (resInfo != IntPtr.Zero)
                    {
                        byte[] data = new byte[SizeofResource(module, resInfo)];
                        Marshal.Copy(LockResource(LoadResource(module, resInfo)), data, 0, data.Length);
                        return BitmapFrame.Create(new MemoryStream(data), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                }
            }
            return type == EnumAppResourceType.RT_String ? "" : null;
        }
    }
}
