/*
 * Holds process-wide string settings in static fields that host code assigns before any dialog is
 * built. Other classes read these values: the resources dictionary copies the locale, product name
 * and version when it is constructed, and the custom resource loader reads the resource file name.
 * Nothing here checks or normalizes a value, so a property that was never set reads as null.
 */
namespace ZwAppAuthManagedWnd
{
    public static class CyvovelAppAuthInfo
    {
        private static string sAppLocalId;
        private static string sAppProductName;
        private static string sAppProgramVersion;
        private static string sAppLocalResDir;
        private static string sAppProgramDir;
        private static string sAppVernum;
        private static string sAppTitleProductName;
        private static string sAppTitleFull;
        private static string sAppCustomResFileName;

        public static string AppLocalIdString { get { return sAppLocalId; } set { sAppLocalId = value; } }              //语言
        public static string AppProductNameString { get { return sAppProductName; } set { sAppProductName = value; } } //产品名称
        public static string AppProgramVersionString { get { return sAppProgramVersion; } set { sAppProgramVersion = value; } }    //版本号
        public static string AppLocalResDir { get { return sAppLocalResDir; } set { sAppLocalResDir = value; } } //路径
        public static string AppProgramDir { get { return sAppProgramDir; } set { sAppProgramDir = value; } }   //路径
        public static string AppVernum { get { return sAppVernum; } set { sAppVernum = value; } }      //产品版本号   
        public static string AppTitleProductName { get { return sAppTitleProductName; } set { sAppTitleProductName = value; } }    //产品名称短  
        public static string AppTitleFull { get { return sAppTitleFull; } set { sAppTitleFull = value; } }    //产品名称长
        /// <summary>
        /// Full path of the custom resource DLL. When this is null or empty, ZwCustomRes.setPath
        /// builds the path from the program folder and the culture name instead.
        /// </summary>
        public static string AppCustomResFileName { get { return sAppCustomResFileName; } set { sAppCustomResFileName = value; } }
    }
}
