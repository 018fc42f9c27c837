// Stands in for CommonLibrary's wizard control, which can't be had: written from its callers in src/.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// Left splash, a header with the step's title and description, the step itself, and the
    /// step's bottom text beside Back, Next and Cancel. A step whose NextStep is null closes the
    /// form on Next.
    /// </summary>
    public class ucWizard : UserControl
    {
        private readonly List<ucStep> steps = new List<ucStep>();
        private readonly Stack<ucStep> history = new Stack<ucStep>();

        private Panel pnlLeft;
        private PictureBox pbLeftTop;
        private PictureBox pbLeftCenter;
        private Panel pnlHead;
        private Label lblTitle;
        private Label lblDescription;
        private Panel pnlHeadBorder;
        private Panel pnlStep;
        private Panel pnlBottom;
        private Label lblBottom;
        private Button btnBack;
        private Button btnNext;
        private Button btnCancel;

        public ucWizard()
        {
            InitializeComponent();
            btnBack.Text = StringTranslator.Translate("< &Back");
            btnNext.Text = StringTranslator.Translate("&Next >");
            btnCancel.Text = StringTranslator.Translate("&Cancel");
        }

        public ucStep CurrentStep { get; private set; }

        public Color LeftSplashTopBackGround
        {
            get { return pbLeftTop.BackColor; }
            set { pbLeftTop.BackColor = value; }
        }

        public Color LeftSplashBottomBackGround
        {
            get { return pnlLeft.BackColor; }
            set { pnlLeft.BackColor = value; }
        }

        public Image LeftSplashImageTop
        {
            get { return pbLeftTop.Image; }
            set { pbLeftTop.Image = value; }
        }

        public Image LeftSplashImageCenter
        {
            get { return pbLeftCenter.Image; }
            set { pbLeftCenter.Image = value; }
        }

        public Image StepHeadBackgroundImage
        {
            get { return pnlHead.BackgroundImage; }
            set { pnlHead.BackgroundImage = value; }
        }

        public Color StepHeadTextColor
        {
            get { return lblTitle.ForeColor; }
            set { lblTitle.ForeColor = value; lblDescription.ForeColor = value; }
        }

        public Color StepHeaderBorderColor
        {
            get { return pnlHeadBorder.BackColor; }
            set { pnlHeadBorder.BackColor = value; }
        }

        public Image StepControlBackgroundImage
        {
            get { return pnlStep.BackgroundImage; }
            set { pnlStep.BackgroundImage = value; }
        }

        /// <summary>
        /// Removes every step, so that new ones can be added; the first added is shown.
        /// </summary>
        public void Clear()
        {
            pnlStep.Controls.Clear();
            steps.Clear();
            history.Clear();
            CurrentStep = null;
        }

        public void AddStep(ucStep step)
        {
            step.Wizard = this;
            step.Dock = DockStyle.Fill;
            step.BackColor = Color.Transparent;
            steps.Add(step);
            if (CurrentStep == null)
            {
                ShowStep(step);
            }
        }

        internal void EnableButtons(bool back, bool next)
        {
            btnBack.Enabled = back;
            btnNext.Enabled = next;
        }

        internal void ShowTexts(ucStep step)
        {
            lblTitle.Text = step.StepTitle;
            lblDescription.Text = step.StepTitleDescription;
            lblBottom.Text = step.StepBottomText;
        }

        private void ShowStep(ucStep step)
        {
            pnlStep.Controls.Clear();
            CurrentStep = step;
            pnlStep.Controls.Add(step);
            ShowTexts(step);
            EnableButtons(history.Count > 0, true);
            step.RaiseOnLoadStep();
            step.ShowStep();
        }

        /// <summary>
        /// BeforeStepChange may keep the step; otherwise AfterStepChange follows.
        /// </summary>
        private bool LeaveStep(bool next)
        {
            if (!CurrentStep.RaiseBeforeStepChange(next))
            {
                return false;
            }
            CurrentStep.RaiseAfterStepChange(next);
            return true;
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (!LeaveStep(true))
            {
                return;
            }
            if (CurrentStep.NextStep == null)
            {
                FindForm().Close();
                return;
            }
            history.Push(CurrentStep);
            ShowStep(steps.Find(step => step.GetType() == CurrentStep.NextStep));
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            if (history.Count > 0 && LeaveStep(false))
            {
                ShowStep(history.Pop());
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            FindForm().Close();
        }

        private void InitializeComponent()
        {
            this.pnlLeft = new Panel();
            this.pbLeftTop = new PictureBox();
            this.pbLeftCenter = new PictureBox();
            this.pnlHead = new Panel();
            this.lblTitle = new Label();
            this.lblDescription = new Label();
            this.pnlHeadBorder = new Panel();
            this.pnlStep = new Panel();
            this.pnlBottom = new Panel();
            this.lblBottom = new Label();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.pbLeftCenter);
            this.pnlLeft.Controls.Add(this.pbLeftTop);
            this.pnlLeft.Dock = DockStyle.Left;
            this.pnlLeft.Width = 164;
            // 
            // pbLeftTop
            // 
            this.pbLeftTop.Dock = DockStyle.Top;
            this.pbLeftTop.Height = 164;
            this.pbLeftTop.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // pbLeftCenter
            // 
            this.pbLeftCenter.Dock = DockStyle.Fill;
            this.pbLeftCenter.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // pnlHead
            // 
            this.pnlHead.Controls.Add(this.lblDescription);
            this.pnlHead.Controls.Add(this.lblTitle);
            this.pnlHead.Controls.Add(this.pnlHeadBorder);
            this.pnlHead.Dock = DockStyle.Top;
            this.pnlHead.Size = new Size(620, 64);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 8);
            this.lblTitle.Size = new Size(590, 24);
            this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = Color.Transparent;
            this.lblDescription.Location = new Point(24, 34);
            this.lblDescription.Size = new Size(578, 24);
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // pnlHeadBorder
            // 
            this.pnlHeadBorder.Dock = DockStyle.Bottom;
            this.pnlHeadBorder.Height = 1;
            // 
            // pnlStep
            // 
            this.pnlStep.Dock = DockStyle.Fill;
            this.pnlStep.Padding = new Padding(10);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblBottom);
            this.pnlBottom.Controls.Add(this.btnBack);
            this.pnlBottom.Controls.Add(this.btnNext);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Size = new Size(620, 44);
            // 
            // lblBottom
            // 
            this.lblBottom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBottom.Location = new Point(12, 10);
            this.lblBottom.Size = new Size(346, 24);
            this.lblBottom.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBack.Location = new Point(364, 10);
            this.btnBack.Size = new Size(80, 24);
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Location = new Point(446, 10);
            this.btnNext.Size = new Size(80, 24);
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(536, 10);
            this.btnCancel.Size = new Size(80, 24);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ucWizard
            // 
            this.Controls.Add(this.pnlStep);
            this.Controls.Add(this.pnlHead);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlLeft);
            this.Size = new Size(784, 562);
            this.ResumeLayout(false);
        }
    }
}
