/*
 * A message window shows the given text and closes on OK; shared styles are merged before
 * InitializeComponent so the XAML can resolve them.
 */
using System.Windows;

namespace ZwAppAuthManagedWnd
{
    public partial class Message : Window
    {
        public Message(string strMsg)
        {
            this.Resources.MergedDictionaries.Add(ZwAuthStyle.GetResource());

            InitializeComponent();

            MessageInfo.Text = strMsg;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
