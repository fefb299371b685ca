/*
 * Loads OEM strings, icons and images from a custom resource DLL through
 * ZwAuthHelpTools.CAppDllResource. Each new instance recomputes the shared static Path and then
 * registers that file with its own loader. The file used therefore reflects the settings and
 * culture in effect when the instance is constructed. The getters pass a resource name and a
 * resource type; only the icon getter passes a real size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Resources;
using System.Diagnostics;
using ZwAppAuthManagedWnd.Properties;

namespace ZwAppAuthManagedWnd
{
    class ZwCustomRes
    {
        public enum ZwOemRes
        {
            //试用文本 400x
            IDS_ZALDELIX_OEM_TRIAL_TITLE               = 4001,
            IDS_ZALDELIX_OEM_TRIAL_DIALOG_TIP          = 4002,
            //关于文本 402x
            IDS_ZALDELIX_OEM_ABOUT_TITLE               = 4020,
            IDS_ZALDELIX_OEM_ABOUT_DIALOG_PRODUCT_TIP  = 4021 ,
            IDS_ZALDELIX_OEM_ABOUT_DIALOG_AUTHSTATEMENT= 4022,
            IDS_ZALDELIX_OEM_ABOUT_DIALOG_THIRDPARTYSTATEMENT = 4023,
            IDS_ZALDELIX_OEM_ABOUT_DIALOG_VERNUM       = 4024,
            IDS_ZALDELIX_OEM_ABOUT_DIALOG_AUTHSTATEMENT_RESERVED = 4025,
            //激活文本 408x
            IDS_ZALDELIX_OEM_AUTHDIALOG_LICSTATE_TITLE = 4080,
            IDS_ZALDELIX_OEM_AUTHDIALOG_ACTIVATION_TITLE   = 4081,
            IDS_ZALDELIX_OEM_AUTHDIALOG_RETURN_TITLE       = 4082,
            IDS_ZALDELIX_OEM_AUTHDIALOG_REPAIR_TITLE       = 4083,
            IDS_ZALDELIX_OEM_AUTHDIALOG_SUCCESS_THANKS     = 4084,
            IDS_ZALDELIX_OEM_AUTHDIALOG_SUCCESS_NOTICE     = 4086,
            IDS_ZALDELIX_OEM_AUTHDIALOG_FINISH_THANKS      = 4087,
            IDS_ZALDELIX_OEM_AUTHDIALOG_FINISH_NOTICE      = 4088,
            IDS_ZALDELIX_OEM_AUTHDIALOG_MESSAGE_TITLE      = 4089,
            IDS_ZALDELIX_OEM_AUTHDIALOG_LICSTATE_TIP       = 4090,
        }
        /// <summary>
        /// Static, so every new instance overwrites it. Earlier instances have already registered
        /// their file with their own loader, so the change does not affect them.
        /// </summary>
        private static string Path = "";

        ZwAuthHelpTools.CAppDllResource rs = new ZwAuthHelpTools.CAppDllResource();
        public ZwCustomRes()//构造函数，默认配置
        {
            setPath();//资源文件路径-共享无变化
            rs.AddResourceFile(Path);//添加资源
        }
        public string GetOEMString(string strID)//用于在本地资源文件中获取定制字符串资源
        {
            string str = rs.GetResource(strID, ZwAuthHelpTools.EnumAppResourceType.RT_String, new System.Drawing.Size(0, 0)).ToString();
            // Cuts at the first NUL character, so "Title\0\0" becomes "Title".
            int pos = str.IndexOf('\0');
            if (pos > -1) str = str.Substring(0, pos);//截断非法字符
            return str;
        }
        public object GetOEMIcon(string strID, System.Drawing.Size size)//用于在本地资源文件中获取定制图标资源
        {
            return rs.GetResource(strID, ZwAuthHelpTools.EnumAppResourceType.RT_Icon, size);
        }

        public object GetOEMImage(string strID)//用于在本地资源文件中获取定制图像资源
        {
            return rs.GetResource(strID, ZwAuthHelpTools.EnumAppResourceType.RT_Image, new System.Drawing.Size(0,0));
        }

        public void setPath()
        {
            String mAppCustomResFileName = CyvovelAppAuthInfo.AppCustomResFileName;
            // An explicit file name from CyvovelAppAuthInfo takes precedence over the automatic
            // lookup.
            if (String.IsNullOrEmpty(mAppCustomResFileName))//尝试自动寻找：如果没有赋值
            {
                //程序目录
                string s = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                s = System.IO.Path.GetDirectoryName(s);
                // The culture comes from the resource Culture that ZwAppAuthResources sets, or
                // else from the thread's culture. For example, "ja-JP" gives <program
                // folder>\ja-JP\ZwCustomRes.dll.
                if (Properties.ZwAppAuthResources.Culture != null)
                {
                    s = s + "\\" + Properties.ZwAppAuthResources.Culture.Name + "\\ZwCustomRes.dll";
                }
                else
                {
                    s = s + "\\" + System.Threading.Thread.CurrentThread.CurrentCulture.Name + "\\ZwCustomRes.dll";
                }
                mAppCustomResFileName = s;
            }
            Path = mAppCustomResFileName;
        }
    }
}
