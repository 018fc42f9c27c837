// Stands in for CommonLibrary's welcome step, which can't be had: written from its callers in src/.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// The first page: the program's name and its description (AssemblyDescription of the exe).
    /// </summary>
    public class ucWelcomeStep : ucStep
    {
        private Label lblText;

        public ucWelcomeStep()
        {
            InitializeComponent();

            Assembly program = Assembly.GetEntryAssembly();
            AssemblyDescriptionAttribute description = program == null ? null
                : (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyDescriptionAttribute));

            StepTitle = string.Format(StringTranslator.Translate("Welcome to {0}"), Application.ProductName);
            lblText.Text = (description == null ? string.Empty : StringTranslator.Translate(description.Description) + Environment.NewLine + Environment.NewLine)
                + StringTranslator.Translate("Click Next to begin.");
            StepBottomText = StringTranslator.Translate("Click Next to continue...");
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.BackColor = Color.Transparent;
            this.lblText.Dock = DockStyle.Fill;
            this.lblText.Padding = new Padding(10);
            // 
            // ucWelcomeStep
            // 
            this.Controls.Add(this.lblText);
            this.Name = "ucWelcomeStep";
            this.ResumeLayout(false);
        }
    }
}
