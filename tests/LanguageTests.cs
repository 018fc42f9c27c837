/*
 * Picks Russian in the language dialog. It then checks that the wizard's buttons, step titles and
 * file statuses come out in Russian, that an unknown text is returned unchanged, and that the
 * choice is saved.
 */
using System.Linq;
using System.Windows.Forms;
using CommonLibrary.Components.Steps;
using CommonLibrary.Forms;
using EasyPhotoResize.Components;
using Xunit;

namespace EasyPhotoResize.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ChosenLanguageTranslatesTheWizardAndLeavesUnknownTextsAsTheyAre()
        {
            using (LanguageForm dialog = new LanguageForm())
            {
                ListBox languages = Ui.Find<ListBox>(dialog, control => true);
                Assert.Equal(new[] { "English", "Russian" }, languages.Items.Cast<string>());
                languages.SelectedItem = "Russian";
                dialog.Show();
                Ui.Click(dialog, "OK");
            }
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    // Next is looked up by its translated text, so finding it shows that the
                    // wizard was translated.
                    Ui.Click(form, "&Далее >");
                    Assert.Equal("Шаг 1 из 5: Фотографии", form.Wizard.CurrentStep.StepTitle);
                }
                Assert.Equal("Ожидание", new ucProgressStep.FileItem().Status);
                Assert.Equal("No such text", StringTranslator.Translate("No such text"));
                Assert.Contains("<Language>Russian</Language>", Ui.ReadSaved("LanguageSettings.xml"));
            }
            finally
            {
                // Restores English even when an assertion fails, since the other tests find
                // buttons by their English text.
                StringTranslator.Language = StringTranslator.English;
            }
        }
    }
}
