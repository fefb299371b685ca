/*
 * Code-behind for a modal prompt that shows a message and records which button closed it. The
 * constructor merges the shared style and picks the message text. It then enlarges the window for
 * long text and applies an OEM icon when a custom resource file is named. The Retry and Skip
 * handlers store a choice and close the window, and the caller reads that choice through getActOpt
 * once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZwAppAuthManagedWnd
{
    public partial class Retry : Window
    {
        /// <summary>
        /// Stays Close (0) when the window is closed any way other than the Retry or Skip buttons.
        /// </summary>
        private int m_ActOpt = (int)ActOpt.Close;
        private enum ActOpt
        {
            Close = 0,
            Retry = 1,
            Skip = 2
        }

        public Retry(string strMsg)
        {
            this.Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());

            InitializeComponent();

            try
            {
                // A null Culture throws here, and the empty catch then keeps the default font.
                if(Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja"
                || Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch (Exception)
            {
            }

            MessageInfo.Text = Properties.ZwAppAuthResources.ID_Retry_Msg;
            if(!string.IsNullOrEmpty(strMsg))
            {
                MessageInfo.Text = strMsg;
            }

            // 重设窗口的大小：根据文本长度
            ResetWindow(MessageInfo.Text);

            try
            {
                // The icon is loaded only when a custom resource file name is set. Any failure is
                // swallowed, so the window keeps its XAML icon.
                if (!string.IsNullOrEmpty(CyvovelAppAuthInfo.AppCustomResFileName))
	            {
                    ZwCustomRes zwCustomRes = new ZwCustomRes();
		            object oImageObj = zwCustomRes.GetOEMIcon("IDI_ZALDELIX_OEM_AUTHDIALOG_TITLE_LOGO", new System.Drawing.Size(48,48));
                    if (oImageObj != null)
                                Icon = oImageObj as ImageSource;
	            }
            }
            catch (Exception)
        	{
	        }
        }

        private void ButtonSkip_Click(object sender, RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Skip;
            this.Close();
        }

        private void ButtonRetry_Click(object sender, RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Retry;
            this.Close();
        }

        public int getActOpt()
        {
            return m_ActOpt;
        }

        private void ResetWindow(string strMessage)
        {
            //不少于150字符的文字
            int nLenth = strMessage.Length;
            // Messages of 150 or more characters get a fixed size of 420 by 300. Shorter ones keep
            // the size set in XAML.
            if (nLenth >= 150)
            {
                this.Width = 420;
                this.Height = 300;
            }
        }
    }
}
