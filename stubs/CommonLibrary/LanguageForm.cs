// Stands in for CommonLibrary's LanguageForm, which can't be had: written from its callers in src/.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonLibrary.Components.Steps;

namespace CommonLibrary.Forms
{
    /// <summary>
    /// Lists English and each language that a file in the Languages folder is shipped for; OK
    /// makes the chosen one StringTranslator's language.
    /// </summary>
    public class LanguageForm : Form
    {
        private ListBox lbLanguages;
        private Button btnOk;

        public LanguageForm()
        {
            InitializeComponent();

            lbLanguages.Items.Add(StringTranslator.English);
            if (Directory.Exists(StringTranslator.LanguagesFolder))
            {
                foreach (string file in Directory.GetFiles(StringTranslator.LanguagesFolder, "*.txt"))
                {
                    lbLanguages.Items.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            lbLanguages.SelectedItem = StringTranslator.Language;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lbLanguages.SelectedItem != null)
            {
                StringTranslator.Language = (string)lbLanguages.SelectedItem;
            }
        }

        private void InitializeComponent()
        {
            this.lbLanguages = new ListBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lbLanguages
            // 
            this.lbLanguages.Location = new Point(12, 12);
            this.lbLanguages.Size = new Size(200, 108);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(137, 128);
            this.btnOk.Size = new Size(75, 24);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // LanguageForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(224, 164);
            this.Controls.Add(this.lbLanguages);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Language";
            this.ResumeLayout(false);
        }
    }
}
