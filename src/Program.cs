/*
 * Starts the application: creates the ErrorsCather, sets debug logging and visual styles, asks for
 * a language on the first run and saves that the first run is over, then runs the main wizard
 * form.
 */
using System;
using System.Windows.Forms;
using CommonLibrary.GlobalException;
using CommonLibrary.Forms;
using CommonLibrary.BaseForms;

namespace EasyPhotoResize
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			ErrorsCather errorsCather = new ErrorsCather();

            Log.GetInstance().GetSettings().WriteLevel = Log.LogLevels.Debug;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

            BaseForm.showSplash = false;

			if(Settings.GetSettings().FirstStart)
			{
				using(LanguageForm languageForm = new LanguageForm())
				{
					languageForm.ShowDialog();
				}
				Settings.GetSettings().FirstStart = false;
				Settings.GetSettings().Save();
			}
            Application.Run(new MainForm());
        }
	}
}
