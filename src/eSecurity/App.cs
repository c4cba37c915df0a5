/*
 * Loads the UI language chosen in app.xml, allows only one running instance through a named mutex,
 * and shows unhandled UI-thread exceptions in a message dialog instead of letting them end the
 * process. AppParam reads and writes the default language in app.xml next to the executable, using
 * zh-CN when reading fails.
 */
using System;
using System.Windows;
using System.Threading;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.Dialog;

namespace eSecurity
{
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a field so the named mutex stays referenced for the whole life of the
        /// application.
        /// </summary>
        System.Threading.Mutex mutex;
        protected override void OnStartup(StartupEventArgs e)
        {
            // The language resources must be loaded before the instance check, so that
            // TryFindResource can find the texts for the warning box below.
            SelectLanguage.LoadLanguage(
                AppParam.DefaultLanguage, GaldaDex.IntelliControl.BusinessLogic.LanguageFileList.GetLangFileList());
            bool isRuning;
            // isRuning receives createdNew: it is true only when this call created the mutex, and
            // false when another process already holds the name.
            mutex = new System.Threading.Mutex(true, "WpfMutexForeSecurity", out isRuning);
            if (!isRuning)
            {
                System.Windows.MessageBox.Show(TryFindResource("softWareSoftWareRuning").ToString(),
                    TryFindResource("QUAREZONotice").ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // Ends the process before base.OnStartup runs, so no window of the second instance
                // opens.
                System.Environment.Exit(0);
            }
            Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(AppDispatcherUnhandledException);
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Current.DispatcherUnhandledException -= AppDispatcherUnhandledException;
            base.OnExit(e);
        }

        void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the dispatcher running after the dialog is
            // closed.
            e.Handled = true;
            FrmMessage winMsg = new FrmMessage();
            winMsg.MessageText = e.Exception.Message;
            winMsg.ShowDialog();
        }
    }

    class AppParam
    {
        public static string DefaultLanguage
        {
            get
            {
                // Passed by ref, so it stays zh-CN unless ReadConfig replaces it.
                string lang = "zh-CN";
                try
                {
                    OperateXmlFile.ReadConfig(AppDomain.CurrentDomain.BaseDirectory + "app.xml",
                        "config/DefaultLanguage", null, ref lang);
                }
                catch
                {
                    return "zh-CN";
                }
                return lang;
            }
            // Write failures are swallowed, so a failed save leaves the previous setting in place.
            set
            {
                try
                {
                    OperateXmlFile.WriteConfig(AppDomain.CurrentDomain.BaseDirectory + "app.xml",
                    "config/DefaultLanguage", null, value.ToString());
                }
                catch
                { }
            }
        }


    }
}
