/*
 * Builds a wizard step where the user chooses how photos are resized: by percentage or by a
 * maximum side in pixels, plus a border width and a compression value. Values flow from Settings
 * into the controls when the step is shown, and back into Settings, which is then saved, before
 * the step changes. The two radio buttons decide which of the two size boxes is editable.
 */
namespace EasyPhotoResize.Components
{
    using System;
    using System.ComponentModel;

    using CommonLibrary.BaseClasses;
    using CommonLibrary.Components.Steps;

    using System.Drawing;
    using System.Windows.Forms;

    public class ucResizeSettingsStep : ucStep
    {
        private PictureBox pbPhotoResize;
        private NumericUpDown nudPercentage;
        private RadioButton rbPercentage;
        private Label lblPercentage;
        private RadioButton rbAbsoluteSize;
        private NumericUpDown nudMaxSize;
        private Label lblMaximumSide;
        private NumericUpDown nudBorder;
        private Label lblBorder;
        private IContainer components = null;
        private Label lblCompressionTitle;
        private NumericUpDown nudCompression;
        private Label lblCompressionDes;

        public ucResizeSettingsStep()
        {
            this.InitializeComponent();

            // Saving happens in this handler, so edits reach Settings only when the user leaves
            // the step.
            this.BeforeStepChange += this.ucResizeSettingsStep_BeforeStepChange;
            this.rbAbsoluteSize.CheckedChanged += this.rbSize_CheckedChanged;
            this.rbPercentage.CheckedChanged += this.rbSize_CheckedChanged;

            // Only these two labels are passed through the translator; the other captions keep
            // their designer text.
            this.lblCompressionDes.Text = StringTranslator.Translate(this.lblCompressionDes.Text);
            this.lblCompressionTitle.Text = StringTranslator.Translate(this.lblCompressionTitle.Text);
            this.LoadValuesFromSettings();
        }

        public override void ShowStep()
        {
            // NumericUpDown throws ArgumentOutOfRangeException when a stored value lies outside
            // its Minimum and Maximum, so stored values must fit each control's range.
            var settings = Settings.GetSettings();
            this.rbAbsoluteSize.Checked = settings.AbsoluteSize;
            this.nudBorder.Value = settings.Border;
            this.nudMaxSize.Value = settings.MaxSize;
            this.nudPercentage.Value = settings.Percentage;
            this.nudCompression.Value = settings.Compression;
            base.ShowStep();
        }

        /// <summary>
        /// Runs for both directions and never sets cancel, so leaving the step is not blocked.
        /// </summary>
        private void ucResizeSettingsStep_BeforeStepChange(ucStep step, bool next, ref bool cancel)
        {
            var settings = Settings.GetSettings();
            settings.AbsoluteSize = this.rbAbsoluteSize.Checked;
            settings.Border = (int)this.nudBorder.Value;
            settings.MaxSize = (int)this.nudMaxSize.Value;
            settings.Percentage = (int)this.nudPercentage.Value;
            // Clamps to 20..100. For example, 150 becomes Min(100,150)=100, then Max(20,100)=100.
            settings.Compression = Math.Max(20, Math.Min(100, (int)this.nudCompression.Value));
            settings.Save();
        }

        private void rbSize_CheckedChanged(object sender, EventArgs e)
        {
            this.SetEnable();
        }

        public void SetEnable()
        {
            // Exactly one size box is enabled at a time, matching the checked radio button.
            this.nudMaxSize.Enabled = this.rbAbsoluteSize.Checked;
            this.nudPercentage.Enabled = !this.rbAbsoluteSize.Checked;
        }

        public void LoadValuesFromSettings()
        {
            if (Settings.GetSettings().AbsoluteSize)
            {
                this.rbAbsoluteSize.Checked = true;
            }
            else
            {
                this.rbPercentage.Checked = true;
            }

            // Called directly because assigning a radio button the state it already has raises no
            // CheckedChanged event.
            this.SetEnable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nudPercentage = new System.Windows.Forms.NumericUpDown();
            this.rbPercentage = new System.Windows.Forms.RadioButton();
            this.lblPercentage = new System.Windows.Forms.Label();
            this.rbAbsoluteSize = new System.Windows.Forms.RadioButton();
            this.nudMaxSize = new System.Windows.Forms.NumericUpDown();
            this.lblMaximumSide = new System.Windows.Forms.Label();
            this.nudBorder = new System.Windows.Forms.NumericUpDown();
            this.lblBorder = new System.Windows.Forms.Label();
            this.pbPhotoResize = new System.Windows.Forms.PictureBox();
            this.lblCompressionTitle = new System.Windows.Forms.Label();
            this.nudCompression = new System.Windows.Forms.NumericUpDown();
            this.lblCompressionDes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoResize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCompression)).BeginInit();
            this.SuspendLayout();
            // 
            // nudPercentage
            // 
            this.nudPercentage.Location = new System.Drawing.Point(306, 36);
            this.nudPercentage.Name = "nudPercentage";
            this.nudPercentage.Size = new System.Drawing.Size(75, 20);
            this.nudPercentage.TabIndex = 1;
            this.nudPercentage.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // rbPercentage
            // 
            this.rbPercentage.AutoSize = true;
            this.rbPercentage.Location = new System.Drawing.Point(287, 13);
            this.rbPercentage.Name = "rbPercentage";
            this.rbPercentage.Size = new System.Drawing.Size(94, 17);
            this.rbPercentage.TabIndex = 2;
            this.rbPercentage.Text = "By percentage";
            this.rbPercentage.UseVisualStyleBackColor = true;
            // 
            // lblPercentage
            // 
            this.lblPercentage.AutoSize = true;
            this.lblPercentage.Location = new System.Drawing.Point(387, 38);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new System.Drawing.Size(15, 13);
            this.lblPercentage.TabIndex = 3;
            this.lblPercentage.Text = "%";
            // 
            // rbAbsoluteSize
            // 
            this.rbAbsoluteSize.AutoSize = true;
            this.rbAbsoluteSize.Checked = true;
            this.rbAbsoluteSize.Location = new System.Drawing.Point(287, 81);
            this.rbAbsoluteSize.Name = "rbAbsoluteSize";
            this.rbAbsoluteSize.Size = new System.Drawing.Size(101, 17);
            this.rbAbsoluteSize.TabIndex = 4;
            this.rbAbsoluteSize.TabStop = true;
            this.rbAbsoluteSize.Text = "By absolute size";
            this.rbAbsoluteSize.UseVisualStyleBackColor = true;
            // 
            // nudMaxSize
            // 
            this.nudMaxSize.Location = new System.Drawing.Point(306, 104);
            this.nudMaxSize.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudMaxSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMaxSize.Name = "nudMaxSize";
            this.nudMaxSize.Size = new System.Drawing.Size(75, 20);
            this.nudMaxSize.TabIndex = 6;
            this.nudMaxSize.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            // 
            // lblMaximumSide
            // 
            this.lblMaximumSide.AutoSize = true;
            this.lblMaximumSide.Location = new System.Drawing.Point(387, 106);
            this.lblMaximumSide.Name = "lblMaximumSide";
            this.lblMaximumSide.Size = new System.Drawing.Size(134, 13);
            this.lblMaximumSide.TabIndex = 7;
            this.lblMaximumSide.Text = "Maximum Side Size [Pixels]";
            // 
            // nudBorder
            // 
            this.nudBorder.Location = new System.Drawing.Point(306, 161);
            this.nudBorder.Name = "nudBorder";
            this.nudBorder.Size = new System.Drawing.Size(75, 20);
            this.nudBorder.TabIndex = 10;
            // 
            // lblBorder
            // 
            this.lblBorder.AutoSize = true;
            this.lblBorder.Location = new System.Drawing.Point(387, 163);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(102, 13);
            this.lblBorder.TabIndex = 11;
            this.lblBorder.Text = "Border width [Pixels]";
            // 
            // pbPhotoResize
            // 
            this.pbPhotoResize.Image = global::EasyPhotoResize.Properties.Resources.photoresize;
            this.pbPhotoResize.Location = new System.Drawing.Point(13, 13);
            this.pbPhotoResize.Name = "pbPhotoResize";
            this.pbPhotoResize.Size = new System.Drawing.Size(268, 372);
            this.pbPhotoResize.TabIndex = 0;
            this.pbPhotoResize.TabStop = false;
            // 
            // lblCompressionTitle
            // 
            this.lblCompressionTitle.AutoSize = true;
            this.lblCompressionTitle.Location = new System.Drawing.Point(284, 242);
            this.lblCompressionTitle.Name = "lblCompressionTitle";
            this.lblCompressionTitle.Size = new System.Drawing.Size(70, 13);
            this.lblCompressionTitle.TabIndex = 12;
            this.lblCompressionTitle.Text = "Compression:";
            // 
            // nudCompression
            // 
            this.nudCompression.Location = new System.Drawing.Point(306, 258);
            this.nudCompression.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudCompression.Name = "nudCompression";
            this.nudCompression.Size = new System.Drawing.Size(75, 20);
            this.nudCompression.TabIndex = 13;
            this.nudCompression.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // lblCompressionDes
            // 
            this.lblCompressionDes.AutoSize = true;
            this.lblCompressionDes.Location = new System.Drawing.Point(387, 260);
            this.lblCompressionDes.Name = "lblCompressionDes";
            this.lblCompressionDes.Size = new System.Drawing.Size(147, 13);
            this.lblCompressionDes.TabIndex = 14;
            this.lblCompressionDes.Text = "% (100 - without compression)";
            // 
            // ucResizeSettingsStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCompressionDes);
            this.Controls.Add(this.nudCompression);
            this.Controls.Add(this.lblCompressionTitle);
            this.Controls.Add(this.lblBorder);
            this.Controls.Add(this.nudBorder);
            this.Controls.Add(this.lblMaximumSide);
            this.Controls.Add(this.nudMaxSize);
            this.Controls.Add(this.rbAbsoluteSize);
            this.Controls.Add(this.lblPercentage);
            this.Controls.Add(this.rbPercentage);
            this.Controls.Add(this.nudPercentage);
            this.Controls.Add(this.pbPhotoResize);
            this.Name = "ucResizeSettingsStep";
            this.Size = new System.Drawing.Size(683, 404);
            ((System.ComponentModel.ISupportInitialize)(this.nudPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoResize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCompression)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
