// Stands in for CommonLibrary's ErrorsCather, which can't be had: written from its callers in src/.
using System;
using System.Threading;
using System.Windows.Forms;
using CommonLibrary.Components.Steps;

namespace CommonLibrary.GlobalException
{
    /// <summary>
    /// From its creation on, an unhandled exception of the UI thread or of the domain is logged and
    /// shown to the user; one of the UI thread leaves the program running.
    /// </summary>
    public class ErrorsCather
    {
        public ErrorsCather()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Report(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Report((Exception)e.ExceptionObject);
        }

        private static void Report(Exception ex)
        {
            Log.Write(ex, Log.LogLevels.Error);
            MessageBox.Show(ex.Message, StringTranslator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
