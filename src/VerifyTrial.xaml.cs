/*
 * Runs the trial-license dialog. The caller shows the window and afterwards reads getActOpt to
 * learn whether it closed by cancel, by successful verification or by switching to activation.
 * m_ActOpt starts at Close, so any other way of closing reports a cancel. On OK, the entered text
 * must begin with the four-character program version held by
 * ZwAppAuthResources.ProgramVersionSring, which is filled only after that dictionary has been
 * constructed. An invalid field gets a shadow and a red border from the merged style dictionary,
 * and editing the text removes them once it is non-blank.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.Diagnostics;
using ZwAppAuthManagedWnd.Properties;

namespace ZwAppAuthManagedWnd
{
    /// <summary>
    /// VerifyTrial.xaml 的交互逻辑
    /// </summary>
    public partial class VerifyTrial : Window
    {
        #region 公共
        private enum ActOpt    //表示试用窗口点击了那个按钮进行关闭
        {
            Close   = 0,        //取消关闭
            Verify  = 1,        //验证成功关闭
            Active  = 2,        //点击激活进行关闭
        }
        private int m_ActOpt = (int)ActOpt.Close;
        #endregion
        #region 成员
        public VerifyTrial()
        {
            // Merged before InitializeComponent so that resources used by the XAML resolve, along
            // with those FindResource looks up later (ErrorBoxShadowEffect, ErrorBoxBorderBrush,
            // TextBoxBorder).
            this.Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());
            InitializeComponent();
            try
            {
                String Culture = Properties.ZwAppAuthResources.Culture.Name;
                // A Japanese culture switches the font to Arial. A null Culture throws here, and
                // the catch leaves the default font.
                if (Culture.ToLower() == "ja" || Culture.ToLower() == "ja-jp") this.FontFamily = new System.Windows.Media.FontFamily("Arial");
            }
            catch { }
            // 自定义资源  -- 更换 Logo
            try
            {
                ZwCustomRes zwCustomRes = new ZwCustomRes();
                // Asks for the OEM title icon at 24x24. A result that is not an ImageSource turns
                // into null through the as cast and clears the icon.
                object o = zwCustomRes.GetOEMIcon("IDI_ZALDELIX_OEM_TRIAL_TITLE_LOGO", new System.Drawing.Size(24, 24));
                if (o != null) this.Icon = o as ImageSource;
                o = zwCustomRes.GetOEMImage("IDI_ZALDELIX_OEM_TRIAL_DIALOG_LOGO");
                if (o != null) this.Trial_ImageBanner.Source = o as ImageSource;
            }
            catch { }
        }

        private void Hl_GetTrialLic_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Hands whatever the ZwGetTrial element's Tag holds to the shell; failures such as
                // a null Tag are ignored.
                System.Diagnostics.Process.Start(ZwGetTrial.Tag.ToString());
            }
            catch { }
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            m_ActOpt = (int)ActOpt.Close;
            this.Close();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Example: with version "V123", the input "V123XYZ" has the prefix "V123" and leaves
            // "XYZ" after the cut. Input shorter than four characters is highlighted without a
            // message.
            string inputTrial = tb_InputTrial.Text.Trim();
            string inputTrialProductVersion = "";
            if (inputTrial.Length >= 4)
            {
                inputTrialProductVersion = inputTrial.Substring(0, 4);
            }
            else
            {
                SetErrorBoxEffect(tb_InputTrial);
                return;
            }
            string versionString = ZwAppAuthResources.ProgramVersionSring;
            // The comparison is ordinal and case sensitive. On a mismatch, a modal message centred
            // on this window appears first, and the highlight follows after it closes.
            if (inputTrialProductVersion != versionString)
            {
                string message = Properties.ZwAppAuthResources.ID_TrialVerify_waringVer;
                Message w32 = new Message(message);
                w32.Owner = this;
                w32.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                w32.ShowDialog();
                SetErrorBoxEffect(tb_InputTrial);
            }
            else
            {
                //去掉申请试用码中强行插入的产品版本号
                inputTrial = inputTrial.Substring(4);

                bool validateTrialKey = false;
                if (validateTrialKey)
                {
                    m_ActOpt = (int)ActOpt.Verify;
                    this.Close();
                }
                else
                {
                    SetErrorBoxEffect(tb_InputTrial);
                }
            }
        }

        private void Hl_Active_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set before the file check, so the caller sees Active even when the license tool is
            // missing and only the message was shown.
            m_ActOpt = (int)ActOpt.Active;
            String ProcessFile = Process.GetCurrentProcess().MainModule.FileName;
            ProcessFile = System.IO.Path.GetDirectoryName(ProcessFile);
            // The tool is looked for only in the executable's own folder.
            String Tool_ExeName = ProcessFile + "\\ZwLicenseManager.exe";
            if (File.Exists(Tool_ExeName))
            {
                Process.Start(Tool_ExeName);
            }
            else
            {
                string message = Properties.ZwAppAuthResources.ID_Trial_CannotFindFile;
                Message messageBox = new Message(message);
                messageBox.Owner = this;
                messageBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                messageBox.ShowDialog();

            }
            // Closes the window in both branches.
            this.Close();
        }
        #endregion

        #region 实现
        public int getActOpt()
        {
            return m_ActOpt;
        }
        #region 辅助功能
        void SetErrorBoxEffect(object sender)
        {
            ((UIElement)(sender)).Effect = this.FindResource("ErrorBoxShadowEffect") as System.Windows.Media.Effects.DropShadowEffect;
            // The type test is exact, so a subclass of TextBox or ComboBox gets the shadow but
            // keeps its border.
            if (sender.GetType() == typeof(System.Windows.Controls.TextBox))
            {
                ((System.Windows.Controls.TextBox)(sender)).BorderBrush = this.FindResource("ErrorBoxBorderBrush") as System.Windows.Media.SolidColorBrush;
            }
            else if (sender.GetType() == typeof(ComboBox))
            {
                ((ComboBox)sender).BorderBrush = ((SolidColorBrush)this.FindResource("ErrorBoxBorderBrush"));
            }
        }
        /// <summary>
        /// //清除带有错误提示色的框的错误提示效果
        /// </summary>
        /// <param name="sender"></param>
        void ClearErrorBoxEffect(object sender)
        {
            ((UIElement)(sender)).Effect = null;
            if (sender.GetType() == typeof(System.Windows.Controls.TextBox))
            {
                ((System.Windows.Controls.TextBox)(sender)).BorderBrush = this.FindResource("TextBoxBorder") as System.Windows.Media.SolidColorBrush;
            }
            else if (sender.GetType() == typeof(ComboBox))
            {
                ((ComboBox)sender).BorderBrush = ((SolidColorBrush)this.FindResource("TextBoxBorder"));
            }
        }
        /// <summary>
        /// //清除带有错误提示色的框的错误提示效果
        /// </summary>
        /// <param name="sender"></param>
        void ErrorBoxNormalize(object sender)
        {
            // The brush is compared by reference with the resource, which works because
            // SetErrorBoxEffect assigned that same resource object. Whitespace-only text keeps the
            // highlight, and for a ComboBox index 0 counts as no choice.
            if (sender.GetType() == typeof(TextBox))
            {
                if (((TextBox)sender).BorderBrush == (SolidColorBrush)this.FindResource("ErrorBoxBorderBrush"))
                {
                    if (((TextBox)sender).Text.Trim() != "")
                    {
                        ClearErrorBoxEffect(sender);
                    }
                }
            }
            else if (sender.GetType() == typeof(ComboBox))
            {
                if (((ComboBox)sender).BorderBrush == (SolidColorBrush)this.FindResource("ErrorBoxBorderBrush"))
                {
                    if (((ComboBox)sender).SelectedIndex != 0)
                    {
                        ClearErrorBoxEffect(sender);
                    }
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Runs on every edit, so the highlight clears as soon as the text stops being blank.
        /// </summary>
        private void tb_InputTrial_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ErrorBoxNormalize(sender);
        }
    }
}
