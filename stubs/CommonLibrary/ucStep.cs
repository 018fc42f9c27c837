// Stands in for CommonLibrary's wizard step, which can't be had: written from its callers in src/.
using System;
using System.Windows.Forms;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// A page of ucWizard. Next goes to the added step whose type is NextStep.
    /// </summary>
    public class ucStep : UserControl
    {
        public delegate void BeforeStepChangeEventHandler(ucStep step, bool next, ref bool cancel);
        public delegate void AfterStepChangeEventHandler(ucStep step, bool next);
        public delegate void OnLoadStepEventHandler(ucStep step);

        public event BeforeStepChangeEventHandler BeforeStepChange;
        public event AfterStepChangeEventHandler AfterStepChange;
        public event OnLoadStepEventHandler OnLoadStep;

        private string stepTitle = string.Empty;
        private string stepTitleDescription = string.Empty;
        private string stepBottomText = string.Empty;

        internal ucWizard Wizard { get; set; }

        public Type NextStep { get; set; }

        public string StepTitle
        {
            get { return stepTitle; }
            set { stepTitle = value; RefreshTexts(); }
        }

        public string StepTitleDescription
        {
            get { return stepTitleDescription; }
            set { stepTitleDescription = value; RefreshTexts(); }
        }

        public string StepBottomText
        {
            get { return stepBottomText; }
            set { stepBottomText = value; RefreshTexts(); }
        }

        /// <summary>
        /// Called by the wizard each time the step is shown, after OnLoadStep.
        /// </summary>
        public virtual void ShowStep()
        {
        }

        /// <summary>
        /// Enables or disables the wizard's Back and Next; false when the step is in no wizard.
        /// </summary>
        public bool BtnsEnableChange(bool back, bool next)
        {
            if (Wizard == null)
            {
                return false;
            }
            Wizard.EnableButtons(back, next);
            return true;
        }

        internal bool RaiseBeforeStepChange(bool next)
        {
            bool cancel = false;
            if (BeforeStepChange != null)
            {
                BeforeStepChange(this, next, ref cancel);
            }
            return !cancel;
        }

        internal void RaiseAfterStepChange(bool next)
        {
            if (AfterStepChange != null)
            {
                AfterStepChange(this, next);
            }
        }

        internal void RaiseOnLoadStep()
        {
            if (OnLoadStep != null)
            {
                OnLoadStep(this);
            }
        }

        private void RefreshTexts()
        {
            if (Wizard != null && Wizard.CurrentStep == this)
            {
                Wizard.ShowTexts(this);
            }
        }
    }
}
