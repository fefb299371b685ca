/*
 * Code-behind for the trial and license-expiry window. The constructor takes the remaining days,
 * an edition number, a trial flag and an optional license-manager sub folder. It uses them to pick
 * one of four panels, fill the two-digit day display and the localized texts, and build the
 * purchase address. When a custom resource file name is set, it also applies OEM text and images.
 * Buttons then start the license manager, accept the trial, open a purchase address through the
 * shell or open the trial-extension window. Callers show the window through ShowTrialDialog and
 * afterwards read GetAppExitCode and getTrialException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ZwAppAuthManagedWnd
{
    public partial class Trial : Window
    {
        /// <summary>
        /// Set to 1 by the trial button and by failures while starting the license manager or
        /// showing the dialog. Window_Closing resets it to 0 on each close.
        /// </summary>
        private int g_nTrialExitCode = 0;	// 退出代码
        private Edition g_nProduct = Edition.kPlatform;     // 产品标志
        /// <summary>
        /// Holds the last caught exception text, prefixed with where it was caught. The
        /// constructor, ShowTrialDialog and the activate button write it, and getTrialException
        /// reads it.
        /// </summary>
        private string m_sTrialException = String.Empty;    // 试用过程结果

        public string SelectedPanel
        {
            get
            {
                return (string)this.GetValue(SelectedPanelProperty);
            }
            set
            {
                this.SetValue(SelectedPanelProperty, value);
            }
        }

        /// <summary>
        /// Defaults to "Panel1". The constructor overwrites it with one of four panel names chosen
        /// from the trial flag and the day count.
        /// </summary>
        public static readonly DependencyProperty SelectedPanelProperty =
           DependencyProperty.Register("SelectedPanel", typeof(string), typeof(Trial),
           new PropertyMetadata("Panel1"));

        private string m_sInqueryUrl;
        /// <summary>
        /// Chooses between trial and license wording, panels, digit boxes and purchase addresses.
        /// </summary>
        private bool g_bTrail = true;
        private string g_sLicenseManagerSubPath = String.Empty;
        // 试用
        public Trial(int day, int productType, bool trail, string licenseManagerSubPath)
        {
            // These fields are assigned first because CreateInqueryUrl, called later in this
            // constructor, reads g_bTrail and g_nProduct.
            g_bTrail = trail;
            g_nProduct = (Edition)productType;
            g_sLicenseManagerSubPath = licenseManagerSubPath;
            // Merges the shared style before InitializeComponent, so its resources are already
            // present when the XAML loads.
            this.Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());
            InitializeComponent();

            // Lets the user drag the window by pressing the left button anywhere on it.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(Window_MouseLeftButtonDown);

            try
            {
                // Japanese cultures get Arial. If Culture is null the access throws, and the catch
                // records the text and keeps the default font.
                if(Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja"
                || Properties.ZwAppAuthResources.Culture.Name.ToLower() == "ja-jp")
                {
                    this.FontFamily = new FontFamily("Arial");
                }
            }
            catch (Exception e)
            {
                if (null != e)
                {
                    m_sTrialException = "TrialConstruct_" + e.ToString();
                }
            }

            // Four cases. A trial with days left shows Panel1 and an expired trial shows Panel2. A
            // license with days left shows Panel3, with the buy button relabelled to the extend
            // text. An expired license shows Panel4.
            if (trail == true && day > 0)
            {
                SelectedPanel = "Panel1";
            }
            else if (trail == true && day <= 0)
            {
                SelectedPanel = "Panel2";
                string sCulture = Properties.ZwAppAuthResources.Culture.Name;
                // The extend-trial button is shown only for the zh-cn culture, compared
                // case-insensitively.
                if(!string.IsNullOrEmpty(sCulture) && sCulture.ToLower() == "zh-cn")
                {
                    ExtendTrialBtn.Visibility = Visibility.Visible;
                }
            }
            else if (trail == false && day > 0)
            {
                SelectedPanel = "Panel3";
                BtnBuyText.Text = Properties.ZwAppAuthResources.ID_Trial_ButtonExtend;
            }
            else if (trail == false && day <= 0)
            {
                SelectedPanel = "Panel4";
            }

            // Splits the day count into two digit boxes: 7 gives "0" and "7", and 15 gives "1" and
            // "5". Any other string length leaves both boxes as the XAML sets them.
            string str = day.ToString().Trim();

            if (trail == true)
            {
                if (str.Length == 1)
                {
                    tb_day1.Text = "0";
                    tb_day2.Text = str;
                }
                else if (str.Length == 2)
                {
                    tb_day1.Text = str.Substring(0, 1);
                    tb_day2.Text = str.Substring(1, 1);
                }

                Title = string.Format(Properties.ZwAppAuthResources.ID_Trial_Title);
                tb_Title.Text = string.Format(Properties.ZwAppAuthResources.ID_Trial_tb_title,ZwAppAuthResources.ProgramVersionSring);

                // Splits the ended text around its first '{'. Part 1 gets the text before the
                // brace when the brace is not at the very start. Part 3 gets the text starting two
                // characters after the brace. Each part left empty is collapsed.
                string estr = Properties.ZwAppAuthResources.ID_Trial_ended;
                int nIndex = estr.IndexOf('{');
                string str1 = "";
                string str2 = "";
                if (nIndex > 0)
                {
                    str1 = estr.Substring(0, nIndex);
                    tb_outofdata_part1.Text = str1;
                }

                if (nIndex < estr.Length - 2)
                {
                    str2 = estr.Substring(nIndex + 2);
                    tb_outofdata_part3.Text = str2;
                }

                // The middle part is filled from a separate resource string, so it sits between
                // the two pieces cut from the ended text.
                tb_outofdata_part2.Text = Properties.ZwAppAuthResources.ID_Trial_30day;

                if (0 == str1.Length)
                {
                    tb_outofdata_part1.Visibility = Visibility.Collapsed;
                }

                if (0 == str2.Length)
                {
                    tb_outofdata_part3.Visibility = Visibility.Collapsed;

                }


                // Built once here so that BuyButton_Click can use it later.
                m_sInqueryUrl = CreateInqueryUrl(ZwAppAuthResources.ProgramVersionSring);
            }
            else
            {
                // Same two-digit split as above, but written to the remaining-days boxes used by
                // the license panels.
                if (1 == str.Length)
                {
                    tb_remainday1.Text = "0";
                    tb_remainday2.Text = str;
                }
                else if (2 == str.Length)
                {
                    tb_remainday1.Text = str.Substring(0, 1);
                    tb_remainday2.Text = str.Substring(1, 1);
                }

                Title = string.Format(Properties.ZwAppAuthResources.ID_Trial_Title);
                tb_Title.Text = string.Format(Properties.ZwAppAuthResources.ID_Trial_tb_title,ZwAppAuthResources.ProgramVersionSring);

                // Only the text starting two characters past the first '{' is used. In this branch
                // nothing before the brace is shown.
                string estr = Properties.ZwAppAuthResources.ID_Genuine_ended;
                int nIndex = estr.IndexOf('{');
                string str1 = "";
                if (nIndex < estr.Length - 2)
                {
                    str1 = estr.Substring(nIndex + 2);
                    tb_outofdata_part6.Text = str1;
                }

                if (0 == str1.Length)
                {
                    tb_outofdata_part6.Visibility = Visibility.Collapsed;
                }

                m_sInqueryUrl = CreateInqueryUrl(ZwAppAuthResources.ProgramVersionSring);
            }

            // OEM overrides apply only when a custom resource file name is set. Each value found
            // replaces the text or image set above, and each null or empty string keeps it.
            try
            {
                if (!string.IsNullOrEmpty(CyvovelAppAuthInfo.AppCustomResFileName))
        	    {
                    ZwCustomRes zwCustomRes = new ZwCustomRes();
                    // The lookup key is the enum member's integer value written as a decimal
                    // string.
                    string oStr = zwCustomRes.GetOEMString(Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZALDELIX_OEM_TRIAL_TITLE).ToString());
                	if(null != oStr && "" != oStr)
                {
                        Title = oStr;
                    }

                    string sStr = zwCustomRes.GetOEMString(Convert.ToInt32(ZwCustomRes.ZwOemRes.IDS_ZALDELIX_OEM_TRIAL_DIALOG_TIP).ToString());
                	if(null!=sStr && ""!=sStr)
                {
                        tb_Title.Text = sStr;
                    }

        		    // The window icon is requested at 24 by 24 and the title image at 32 by 32.
        		    // The 'as' cast yields null if the returned object is not an ImageSource.
        		    object oImageObj = zwCustomRes.GetOEMIcon("IDI_ZALDELIX_OEM_TRIAL_TITLE_LOGO", new System.Drawing.Size(24, 24));
                    if (null != oImageObj)
                        Icon = oImageObj as ImageSource;

                    object oImageObj1 = zwCustomRes.GetOEMIcon("IDI_ZALDELIX_OEM_RIBBON_APPMENU_LOGO", new System.Drawing.Size(32, 32));
                    if (null != oImageObj1)
                        Trial_ImageTitle.Source = oImageObj1 as ImageSource;
                }
            }
            catch (Exception e)
            {
                // Overwrites any text stored by the font step above.
                if (null != e)
                {
                    m_sTrialException = "TrialConstruct_" + e.ToString();
                }
            }
        }
        /// <summary>
        /// On .NET Framework these attributes let this method's catch also receive corrupted-state
        /// exceptions, which are otherwise not delivered to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private void ButtonActivate_Click(object sender, RoutedEventArgs e)
        {
            string sLicenseManagerExe;
            // The license manager is looked up in the running executable's folder, or under
            // g_sLicenseManagerSubPath inside it. For example, a sub path of Tools gives
            // dir\Tools\ZwLicenseManager.exe.
            string sAppPath = Process.GetCurrentProcess().MainModule.FileName;

            sAppPath = System.IO.Path.GetDirectoryName(sAppPath);
            if (!string.IsNullOrEmpty(g_sLicenseManagerSubPath))
            {
                sAppPath += "\\";
                sAppPath += g_sLicenseManagerSubPath;
            }

            sLicenseManagerExe = sAppPath + "\\ZwLicenseManager.exe";
            string sAuthProdConfigFile = sAppPath + "\\AuthProdConfig.dat";
            // Without AuthProdConfig.dat, nothing is started and no message is shown, but the
            // window still closes.
            if (System.IO.File.Exists(sAuthProdConfigFile))
            {
                if (System.IO.File.Exists(sLicenseManagerExe))
                {
                    try
                    {
                        m_sTrialException = String.Empty;
                        Process.Start(sLicenseManagerExe);
                    }
                    catch (Exception el)
                    {
                        g_nTrialExitCode = 1;
                        if (null != el)
                        {
                            m_sTrialException = "Activate Start ZwLicenseManager" + el.ToString();
                        }
                    }
                }
                else
                {
                    // The missing-executable notice is modal and centered on this window, so Close
                    // runs only after the user dismisses it.
                    string strInfomationText = Properties.ZwAppAuthResources.ID_Trial_CannotFindFile;
                    Message messageBox = new Message(strInfomationText);
                    messageBox.Owner = this;
                    messageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    messageBox.ShowDialog();
                }
            }
            // Closes in every branch, which runs Window_Closing.
            this.Close();
        }

        private void ButtonTrial_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, so this button
            // ends the dialog with a result of true.
            DialogResult = true;
            g_nTrialExitCode = 1;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Turns a null result from any other way of closing into false. A true set by the
            // trial button is kept.
            if (DialogResult == null)
            {
                DialogResult = false;
            }
            g_nTrialExitCode = 0;
        }

        public int GetAppExitCode()
        {
            return g_nTrialExitCode;
        }

        /// <summary>
        /// Wraps ShowDialog so that a failure becomes exit code 1 plus a prefixed message. Clearing
        /// the message first discards any text the constructor stored.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void ShowTrialDialog()
        {
            try
            {
                m_sTrialException = String.Empty;
                ShowDialog();
            }
            catch (Exception ex)
            {
                g_nTrialExitCode = 1;
                if (null != ex)
                {
                    m_sTrialException = "ShowTrialDialog_" + ex.ToString();
                }
            }
        }

        public string getTrialException()
        {
            return this.m_sTrialException;
        }

        /// <summary>
        /// Opens the address built from resources when it is non-empty. Only when it is null or
        /// empty does the code fall back to a fixed address chosen by edition. The fixed address's
        /// tracking tag differs between the trial case and the license case.
        /// </summary>
        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // 设置询价网址后尝试调用询价网址
            if (m_sInqueryUrl != null && m_sInqueryUrl != "")
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(m_sInqueryUrl);
                // Hands the address to the shell's registered handler instead of trying to run it
                // as an executable file name.
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
                return;
            }

            // 未设置时回退到带utm参数的硬编码询价网址
            string buyUrl = "";
            // Within each branch, editions not listed use the same address as kPlatform.
            if (g_bTrail)
            {
                if (Edition.kPlatform == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad?utm_source=client&utm_medium=inquiry&utm_campaign=cad-2026&utm_content=free-trial-popup";
                }
                else if (Edition.kMechEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-mechanical?utm_source=client&utm_medium=inquiry&utm_campaign=cad-mechanical-2026&utm_content=free-trial-popup";
                }
                else if (Edition.kArchEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-architecture?utm_source=client&utm_medium=inquiry&utm_campaign=cad-architecture-2026&utm_content=free-trial-popup";
                }
                else if (Edition.kGeoEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-geo?utm_source=client&utm_medium=inquiry&utm_campaign=cad-geo-2026&utm_content=free-trial-popup";
                }
                else
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad?utm_source=client&utm_medium=inquiry&utm_campaign=cad-2026&utm_content=free-trial-popup";
                }
            }
            else
            {
                if (Edition.kPlatform == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad?utm_source=client&utm_medium=inquiry&utm_campaign=cad-2026&utm_content=license-end-popup";
                }
                else if (Edition.kMechEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-mechanical?utm_source=client&utm_medium=inquiry&utm_campaign=cad-mechanical-2026&utm_content=license-end-popup";
                }
                else if (Edition.kArchEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-architecture?utm_source=client&utm_medium=inquiry&utm_campaign=cad-architecture-2026&utm_content=license-end-popup";
                }
                else if (Edition.kGeoEdition == g_nProduct)
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad-geo?utm_source=client&utm_medium=inquiry&utm_campaign=cad-geo-2026&utm_content=license-end-popup";
                }
                else
                {
                    buyUrl = "https://www.vendor.example/form/inquiry-cad?utm_source=client&utm_medium=inquiry&utm_campaign=cad-2026&utm_content=license-end-popup";
                }
            }

            ProcessStartInfo psi = new ProcessStartInfo(buyUrl);
            psi.UseShellExecute = true;
            Process.Start(psi);
            return;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MinButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// DragMove needs the left button held down, which is true here because this handler runs
        /// only on left-button-down.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
            this.Cursor = Cursors.Arrow;
        }

        private void ExtendTrialButton_Click(object sender, RoutedEventArgs e)
        {
            // The extension window is shown modally, and its result is not read here.
            VerifyTrial extendTrial = new VerifyTrial();
            extendTrial.ShowDialog();
        }

        /// <summary>
        /// Picks a resource format by trial flag and edition, treating editions not listed like
        /// kPlatform, then inserts ProductVersion at placeholder {0}. A format without placeholders
        /// comes back unchanged.
        /// </summary>
        private string CreateInqueryUrl(string ProductVersion)
        {
            string strInqueryUrlFormat = "";
            if (g_bTrail)
            {
                if (Edition.kPlatform == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_Trial_buywebsiteCad;
                }
                else if (Edition.kMechEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_Trial_buywebsiteCadM;
                }
                else if (Edition.kArchEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_Trial_buywebsiteCadA;
                }
                else if (Edition.kGeoEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_Trial_buywebsiteCadGeo;
                }
                else
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_Trial_buywebsiteCad;
                }
            }
            else
            {
                if (Edition.kPlatform == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_License_buywebsiteCad;
                }
                else if (Edition.kMechEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_License_buywebsiteCadM;
                }
                else if (Edition.kArchEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_License_buywebsiteCadA;
                }
                else if (Edition.kGeoEdition == g_nProduct)
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_License_buywebsiteCadGeo;
                }
                else
                {
                    strInqueryUrlFormat = Properties.ZwAppAuthResources.ID_License_buywebsiteCad;
                }
            }

            return string.Format(strInqueryUrlFormat,ProductVersion);
        }
    }
}
