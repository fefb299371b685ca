// A host's part: sets CyvovelAppAuthInfo, creates the WPF Application, opens the dialog named on the command line.
// ZwAppAuthExample trial DAYS PRODUCT TRIAL [LOCALE] | verify | retry [MESSAGE]
using System;
using System.Windows;
using ZwAppAuthManagedWnd;

namespace ZwAppAuthExample
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The locale comes from the fifth argument, so "trial 30 1 true zh-CN" gives zh-CN,
            // and any shorter command line falls back to en-US; these three values are set before
            // any dialog object is created.
            CyvovelAppAuthInfo.AppLocalIdString = args.Length > 4 ? args[4] : "en-US";
            CyvovelAppAuthInfo.AppProductNameString = "CAD";
            CyvovelAppAuthInfo.AppProgramVersionString = "2026";
            new Application();  // 注册 pack: URI，对话框由此载入样式

            // With no arguments the name is "", which matches no branch and reaches the usage
            // line.
            string dialog = args.Length > 0 ? args[0] : "";
            if (dialog == "trial")
            {
                // This branch reads args[1] to args[3] without a length check, so fewer than four
                // arguments throws IndexOutOfRangeException; text such as "abc" or "yes" makes
                // Convert throw FormatException.
                Trial trial = new Trial(Convert.ToInt32(args[1]), Convert.ToInt32(args[2]), Convert.ToBoolean(args[3]), "");
                trial.ShowTrialDialog();
                // The exit code and the exception text are printed only after ShowTrialDialog
                // returns.
                Console.WriteLine(trial.GetAppExitCode());
                Console.WriteLine(trial.getTrialException());
            }
            else if (dialog == "verify")
            {
                VerifyTrial verifyTrial = new VerifyTrial();
                verifyTrial.ShowDialog();
                Console.WriteLine(verifyTrial.getActOpt());
            }
            else if (dialog == "retry")
            {
                // The message is optional: without a second argument an empty string is passed.
                Retry retry = new Retry(args.Length > 1 ? args[1] : "");
                retry.ShowDialog();
                Console.WriteLine(retry.getActOpt());
            }
            else
            {
                Console.WriteLine("ZwAppAuthExample trial DAYS PRODUCT TRIAL [LOCALE] | verify | retry [MESSAGE]");
            }
        }
    }
}
