// Stands in for CommonLibrary's base forms, which can't be had: written from their callers in src/.
using System.Windows.Forms;
using CommonLibrary.Components.Steps;

namespace CommonLibrary.BaseForms
{
    public enum ProjectSettingsType
    {
        Global
    }

    public class BaseForm : Form
    {
        /// <summary>
        /// The program turns the splash off; this stand-in has none to show.
        /// </summary>
        public static bool showSplash = true;
    }

    /// <summary>
    /// A form filled by its wizard control.
    /// </summary>
    public class BaseWizardForm : BaseForm
    {
        public ucWizard Wizard { get; private set; }
        public ProjectSettingsType ProgrammSettigsType { get; set; }

        public BaseWizardForm()
        {
            this.Wizard = new ucWizard();
            this.Wizard.Dock = DockStyle.Fill;
            this.Controls.Add(this.Wizard);
        }
    }
}
