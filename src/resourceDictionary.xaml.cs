/*
 * Code-behind for the shared style dictionary. Its constructor applies the host-supplied locale to
 * the generated Properties resources and copies the locale, product name and version into static
 * properties that dialogs read, such as the version check in VerifyTrial. The event handlers are
 * wired from the window template and drive a custom title bar: dragging, closing, minimizing, the
 * system menu, and a Japanese font fix on load. Two value converters serve one-way bindings, and
 * ZwAuthStyle loads the dictionary from the assembly's pack URI.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Resources;
using ZwAppAuthManagedWnd.Properties;


namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// resourceDictionary.xaml 的交互逻辑
    /// 
    /// </summary>

    public partial class ZwAppAuthResources : ResourceDictionary
    {
        #region 属性
        //设置字符标签(更方便代码中重用)
        public static string LocalIdString { get { return mLocalIdString; } set { mLocalIdString = value; } }               //本地化id
        public static string ProductNameString { get { return mProductNameString; } set { mProductNameString = value; } }  //产品名称
        /// <summary>
        /// Stays empty until a dictionary instance is constructed successfully; each later
        /// construction overwrites it.
        /// </summary>
        public static string ProgramVersionSring { get { return mProgramVersionSring; } set { mProgramVersionSring = value; } } //版本号

        protected static string mLocalIdString = string.Empty;                                                                    
        protected static string mProductNameString = string.Empty;                                                               
        protected static string mProgramVersionSring = string.Empty;
        #endregion
        #region 成员
        public ZwAppAuthResources()
        {
            // initialize ZwAppAuthInfo
            try
            {
                string localId = CyvovelAppAuthInfo.AppLocalIdString;
                // Culture is set first. If localId is null or unknown, CultureInfo throws, the
                // catch skips the three copies, and the static properties keep their previous
                // values.
                Properties.ZwAppAuthResources.Culture = new System.Globalization.CultureInfo(localId);
                LocalIdString = CyvovelAppAuthInfo.AppLocalIdString;
                ProductNameString = CyvovelAppAuthInfo.AppProductNameString;
                ProgramVersionSring = CyvovelAppAuthInfo.AppProgramVersionString;
            }
            catch
            {
            }
        }
        //window载入时修正日文字体
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //修正应用字体
            try
            {
                // The sender must be a Window; otherwise w is null, and the exception is swallowed
                // just as one from a null Culture would be.
                Window w = sender as Window;
                String Culture =Properties.ZwAppAuthResources.Culture.Name;
                if (Culture.ToLower() == "ja" || Culture.ToLower() == "ja-jp") w.FontFamily = new System.Windows.Media.FontFamily("Arial");
            }
            catch { }
        }

        void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Label lb = sender as Label;
            // The handlers reach the window through TemplatedParent, so they work only for
            // elements inside a Window's ControlTemplate. Anywhere else the cast gives null and
            // the call throws.
            Window w = lb.TemplatedParent as Window;
            // DragMove returns once the mouse button is released. The cursor is then reset to
            // Arrow, undoing the SizeAll set by the Move menu item.
            w.DragMove();
            w.Cursor = Cursors.Arrow;
         }
        void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            Window w = b.TemplatedParent as Window;
            w.Close();
        }
        void ButtonMin_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            Window w = b.TemplatedParent as Window;
            w.WindowState = WindowState.Minimized;
        }

        private void MenuItemClose_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            Window w = menuItem.TemplatedParent as Window;
            // Gives a ShowDialog caller false; WPF accepts setting DialogResult only on a window
            // that was shown modally.
            w.DialogResult = false;
            w.Close();
        }

        private void MenuItemMove_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            Window w = menuItem.TemplatedParent as Window;
            // Only changes the cursor; the window actually moves on the next title-bar drag.
            w.Cursor = Cursors.SizeAll;
        }
        #endregion
    }
    public class OpacityToVisibilityConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 0.3
            // becomes 0, 0.5 becomes 0 and 0.7 becomes 1. With parameter "0", opacity 0.3 gives
            // Collapsed and 1.0 gives Visible; a null value counts as 0.
            int opacity = System.Convert.ToInt32(value);
            int i = System.Convert.ToInt32(parameter);
            return opacity == i ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    public class BooleanOppositeConverter : IValueConverter//反置转换
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The target must be exactly bool, so a nullable bool target throws; a value that is
            // not a bool fails the cast.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both converters are one-way, so two-way bindings through them fail on write-back.
            throw new NotSupportedException();
        }

        #endregion
    }
    public class ZwAuthStyle
    {
        #region 定义
        public ZwAuthStyle()
        {
        }

        public static ResourceDictionary GetResource()
        {
            ResourceDictionary resourceDic = new ResourceDictionary();
            // An absolute pack URI into the ZwAppAuthManagedWnd assembly resolves the same from
            // any calling assembly. Each call builds and parses a new dictionary, so nothing is
            // shared between windows.
            Uri resoUri = new Uri("pack://application:,,,/ZwAppAuthManagedWnd;component/ZwAppAuthManagedWndResource.xaml", UriKind.Absolute);
            resourceDic.Source = resoUri;
            return resourceDic;
        }
        #endregion
    }
}
