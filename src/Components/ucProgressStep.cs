/*
 * Resizes each selected photo and saves it as a JPEG, showing per-file status in a virtual list
 * view. ShowStep reads the settings, builds the JPEG encoder and its quality parameter, then
 * starts a BackgroundWorker whose DoWork walks Files and calls Resize for each item. Resize picks
 * a free output name with GetNewFileName and scales the picture with ResizeImage. The worker and
 * the UI share the FileItem objects, currentIndex and isCanceled: the worker updates status and
 * icon index and calls ReportProgress, and the UI thread repaints the list, label and progress bar
 * from those values. Pressing Stop sets isCanceled, which the loop checks before each file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CommonLibrary.BaseClasses;
using CommonLibrary.Components;
using CommonLibrary.Components.Steps;
using System.Drawing;

namespace EasyPhotoResize.Components
{
    /// <summary>
    /// Wizard step built on ucStep, which supplies ShowStep, StepBottomText and BtnsEnableChange;
    /// Files must be assigned before ShowStep runs, or no work is started.
    /// </summary>
    public class ucProgressStep : ucStep
    {
        /// <summary>
        /// ListBox with DoubleBuffered set, so it paints through an off-screen buffer.
        /// </summary>
        public class BufferedListBox : ListBox
        {
            public BufferedListBox()
            {
                this.DoubleBuffered = true;
            }
        }

        /// <summary>
        /// ImgIndex indexes statusImageList: 0 check (success), 1 forbidden (error), 2 clock
        /// (waiting), 3 clock_run (in progress).
        /// </summary>
        public class FileItem : FileRecordBase
        {
            /// <summary>
            /// Text shown in the Status column; when a file fails it holds the exception message.
            /// </summary>
            public string Status { get; set; }
            public Bitmap Preview { get; set; }
            public int ImgIndex { get; set; }

            /// <summary>
            /// Every new item starts as waiting, with the clock icon and no preview.
            /// </summary>
            public FileItem()
            {
                this.Status = StringTranslator.Translate("Wait");
                this.ImgIndex = 2;
                this.Preview = null;
            }
        }

        /// <summary>
        /// Runs the resize loop off the UI thread; its ProgressChanged and RunWorkerCompleted
        /// events come back on the thread that called RunWorkerAsync, where controls may be
        /// touched.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Set by the Stop button or by disposal and read by the worker before each file, so the
        /// file already in progress still finishes.
        /// </summary>
        private bool isCanceled = false;
        /// <summary>
        /// Number of files the worker has finished; the UI reads it for the label, the progress bar
        /// and the scroll position.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Built in ShowStep and passed to every save in Resize.
        /// </summary>
        private EncoderParameters encoderParameters;
        private ImageCodecInfo jpegEncoder;

        
        /// <summary>
        /// Folder of the most recent output name, with a trailing separator; read by the finish
        /// step when it loads.
        /// </summary>
        public string LastFolder { get; set; }
        public List<FileItem> Files { get; set; }

        string CloseConfirmationTitle = StringTranslator.Translate("Confirmation");
        string CloseConfirmationText = StringTranslator.Translate("Are you sure you want to stop progress?");

        public ucProgressStep()
        {
            InitializeComponent();

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            // Must be true, or every ReportProgress call in the worker throws.
            worker.WorkerReportsProgress = true;

            // In virtual mode the list holds no items of its own; it asks
            // lvProgress_RetrieveVirtualItem for each visible row, so a repaint always shows the
            // current FileItem state.
            lvProgress.VirtualMode = true;
            lvProgress.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(lvProgress_RetrieveVirtualItem);
            // Disposing the control raises the cancel flag so a running loop stops after the
            // current file.
            Disposed += new EventHandler(ucProgressStep_Disposed);
        }

        /// <summary>
        /// Builds one row on demand from Files; an index outside Files yields a row with four empty
        /// columns, the same column count as a filled row.
        /// </summary>
        void lvProgress_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem();

            FileItem currentItem = null;
            if (e.ItemIndex < Files.Count && e.ItemIndex >= 0)
            {
                lock (Files)
                {
                    currentItem = Files[e.ItemIndex];
                }
            }

            if (currentItem != null)
            {
                e.Item.Text = currentItem.Name;
                e.Item.SubItems.Add(currentItem.Path);
                e.Item.SubItems.Add(currentItem.Length.ToString());
                e.Item.SubItems.Add(currentItem.Status);
                e.Item.ImageIndex = currentItem.ImgIndex;

                // Index 3 is the in-progress icon, so the file being processed gets a light green
                // row.
                if (e.Item.ImageIndex == 3)
                {
                    e.Item.BackColor = Color.FromArgb(233, 255, 224);
                }
            }
            else
            {
                e.Item.Text = "";
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
            }
        }

        void ucProgressStep_Disposed(object sender, EventArgs e)
        {
            this.isCanceled = true;
        }

        /// <summary>
        /// Runs on the UI thread after each ReportProgress. Invalidate makes the virtual list
        /// request its visible rows again, so new status text and icons appear. Example: with 10
        /// files and currentIndex 4, the label reads 4 of 10 and the bar stands at 4 of its maximum
        /// 10.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Skips all UI updates once the control is no longer on a form.
            if (this.FindForm() != null)
            {
                // After the last file, currentIndex equals the row count, so there is no row left
                // to scroll to.
                if (currentIndex < lvProgress.VirtualListSize)
                    lvProgress.Items[currentIndex].EnsureVisible();

                lvProgress.Invalidate();

                lblProgress.Text = string.Format(StringTranslator.Translate("{0} of {1}"), currentIndex, Files.Count);
                pbProgress.Value = currentIndex;
            }
        }

        /// <summary>
        /// Called once the loop ends, whether it finished or broke on cancel; the panel with the
        /// bar and Stop button is hidden, and the bottom text picks its wording from isCanceled.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BtnsEnableChange(false, true);
            ucProgressPanel.Visible = false;

            if (this.isCanceled)
                this.StepBottomText = StringTranslator.Translate("Resizing is Cancelled. Click Next to continue...");
            else
                this.StepBottomText = StringTranslator.Translate("Resizing is Completed. Click Next to continue...");

        }

        /// <summary>
        /// Runs on the worker thread. Each file is marked in progress and the view refreshed before
        /// Resize runs. An exception escaping Resize, such as the IOException from GetNewFileName,
        /// marks that file failed and the loop goes on. When the flag is seen, that file is marked
        /// Canceled and the loop ends without advancing currentIndex, so later files keep their
        /// waiting status.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (FileItem file in Files)
            {
                try
                {
                    if (!isCanceled)
                    {
                        file.ImgIndex = 3;
                        file.Status = StringTranslator.Translate("In Process");
                        worker.ReportProgress(0);
                        Resize(file);
                    }
                    else
                    {
                        file.Status = StringTranslator.Translate("Canceled");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(ex, Log.LogLevels.Error);
                    file.Status = ex.Message;
                    file.ImgIndex = 1;
                }

                // Failed files count as done too, so the bar reaches its maximum once every file
                // has been tried.
                currentIndex++;
                worker.ReportProgress(0);
            }
        }

        public override void ShowStep()
        {
            // These values are reset every time the step is shown, so a changed Compression
            // setting takes effect on the next run and the count starts from the first file.
            isCanceled = false;
            currentIndex = 0;

            StepBottomText = StringTranslator.Translate("Please wait while resizing is performed");

            // The trailing ellipsis signals that clicking Stop will ask for confirmation first.
            btnCancel.Text = Settings.GetSettings().ConfirmProgressCancel ? StringTranslator.Translate("&Stop") + " ..." : StringTranslator.Translate("&Stop");

            encoderParameters = new EncoderParameters(1);
            // Compression is the JPEG quality value handed to the encoder; the setting defaults to
            // 80.
            encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Settings.GetSettings().Compression);
            // Looks up the codec whose format ID matches JPEG; stays null if none is found.
            jpegEncoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);

            // The worker starts only when BtnsEnableChange returns true and Files is set;
            // otherwise the step is shown with nothing running.
            if (BtnsEnableChange(false, false))
            {
                if (Files != null)
                {
                    // Tells the virtual list how many rows exist; the rows themselves are filled
                    // lazily by lvProgress_RetrieveVirtualItem.
                    lvProgress.VirtualListSize = Files.Count;

                    btnCancel.Enabled = true;
                    ucProgressPanel.Visible = true;
                    pbProgress.Maximum = Files.Count;
                    pbProgress.Value = 0;
                    worker.RunWorkerAsync();
                }
            }

            base.ShowStep();
        }

        /// <summary>
        /// Relays a progress event from another component to the worker, passing the sender as user
        /// state; ProgressChanged ignores that state and only refreshes the view.
        /// </summary>
        private void stretchColorLevels_progressChanged(object sender, EventArgs e)
        {
            worker.ReportProgress(0, sender);
        }

        

        /// <summary>
        /// Without ConfirmProgressCancel the flag is set at once; with it, only OK in the dialog
        /// sets it. Disabling the button prevents a second request while the current file finishes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!Settings.GetSettings().ConfirmProgressCancel || MessageBox.Show(this, CloseConfirmationText, CloseConfirmationTitle, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                isCanceled = true;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the output path in the file's own folder, unless saving to a target folder is on
        /// and a target folder is set. Example: for photo.jpg with extension .jpg the base name is
        /// photo, and the result is the folder plus photo.jpg, or the first free numbered variant.
        /// </summary>
        private string GetNewFileName(FileItem file)
        {
            string fileExt = file.Extension;
            string fileName = file.Name.Remove(file.Name.IndexOf(fileExt));
            string folder = string.Empty;
            if (!TargetFolderSettings.GetSettings().SaveInTarget || string.IsNullOrEmpty(TargetFolderSettings.GetSettings().TargetFolder))
            {
                folder = file.Path;
            }
            else
            {
                folder = TargetFolderSettings.GetSettings().TargetFolder;
            }

            // Adds a trailing separator so the folder and the file name join into one path.
            if (folder[folder.Length - 1] != Path.DirectorySeparatorChar)
                folder += Path.DirectorySeparatorChar;

            LastFolder = folder;

            int index = 1;
            string newfilename = string.Format("{0}{1}{2}", folder, fileName, fileExt);
            bool IsError = false;
            // Existing files are never overwritten. If "a.jpg" exists, "a_1.jpg", "a_2.jpg" and so
            // on are tried. Once "_1" to "_998" are all taken, the search stops and the file fails
            // with an error.
            while (File.Exists(newfilename))
            {
                newfilename = string.Format("{0}{1}_{2}{3}", folder, fileName, index, fileExt);
                index++;
                if (index == 1000)
                {
                    IsError = true;
                    break;
                }
            }

            if (IsError)
                throw new IOException(StringTranslator.Translate("Error: Can not create file. More than 1000 files with the same name."));

            return newfilename;
        }

        /// <summary>
        /// Computes the destination before loading, so a name conflict throws to worker_DoWork
        /// without opening the image. Load failures and resize or save failures are caught here and
        /// recorded on the item, so only naming errors escape.
        /// </summary>
        public void Resize(FileItem file)
        {
            string dest = GetNewFileName(file);
            Bitmap bmp = null;
            try
            {
                // The picture is copied into a new Bitmap so the image loaded from disk can be
                // disposed at once, which releases the source file.
                using (System.Drawing.Image source = System.Drawing.Image.FromFile(file.GetFullPath()))
                {
                    bmp = new Bitmap(source);
                }
            }
            catch(Exception ex)
            {
                Log.Write(ex);
                file.Status = ex.Message;
                file.ImgIndex = 1;
            }
            
            if (bmp != null)
            {
                try
                {
                    // Reports between stages so the list repaints while a large image is being
                    // processed.
                    worker.ReportProgress(0);
                    using (Bitmap resized = ResizeImage(bmp))
                    {
                        worker.ReportProgress(0);

                        resized.Save(dest, jpegEncoder, encoderParameters);
                    }
                    file.Status = StringTranslator.Translate("Success");
                    file.ImgIndex = 0;
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    file.Status = ex.Message;
                    file.ImgIndex = 1;
                }
                finally
                {
                    // The copy is disposed whether the save succeeded or failed.
                    bmp.Dispose();
                }
            }

            worker.ReportProgress(0);
        }

        /// <summary>
        /// With AbsoluteSize the longer side (width only when strictly wider) becomes MaxSize and
        /// the other side is scaled with rounding up; smaller images are enlarged as well. Example:
        /// 4000 by 3000 with MaxSize 800 gives 800 by (800*3000+3999)/4000 = 600. With Percentage
        /// both sides are scaled and truncated, so 4000 by 3000 at 25 gives 1000 by 750.
        /// </summary>
        public static Bitmap ResizeImage(System.Drawing.Image img)
        {
            Size newSize = img.Size;

            if (Settings.GetSettings().AbsoluteSize)
            {
                if (newSize.Width > newSize.Height)
                {
                    newSize.Width = Settings.GetSettings().MaxSize;
                    newSize.Height = (newSize.Width * img.Height + img.Width - 1) / img.Width;
                }
                else
                {
                    newSize.Height = Settings.GetSettings().MaxSize;
                    newSize.Width = (newSize.Height * img.Width + img.Height - 1) / img.Height;
                }
            }
            else
            {
                newSize.Width = newSize.Width * Settings.GetSettings().Percentage / 100;
                newSize.Height = newSize.Height * Settings.GetSettings().Percentage / 100;
            }            

            // Keeps each side at least 1 pixel; for example a 3 pixel side at 10 percent gives 0
            // above.
            newSize.Width = Math.Max(1, newSize.Width);
            newSize.Height = Math.Max(1, newSize.Height);

            Size imgSize = newSize;

            // With a border the output keeps the computed size, and the picture is shrunk by twice
            // the border in each dimension and drawn at offset border on a white fill. Example:
            // 800 by 600 with border 10 draws a 780 by 580 image at (10, 10).
            int border = Settings.GetSettings().Border;

            if (border > 0)
            {
                imgSize.Width -= border * 2;
                imgSize.Height -= border * 2;

                imgSize.Width = Math.Max(1, imgSize.Width);
                imgSize.Height = Math.Max(1, imgSize.Height);

                Bitmap bmp = new Bitmap(newSize.Width, newSize.Height);
                using (Graphics graph = Graphics.FromImage(bmp))
                using (System.Drawing.Image resized = img.Resize(imgSize.Width, imgSize.Height))
                {
                    graph.FillRectangle(Brushes.White, 0, 0, newSize.Width, newSize.Height);
                    graph.DrawImage(resized, border, border);
                }

                return bmp;
            }
            else
            {
                return img.Resize(newSize.Width, newSize.Height);
            }        
        }

        /// <summary>
        /// Scans the installed GDI+ decoders for one whose FormatID equals the format's Guid and
        /// returns the first match, or null when there is none.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which owns statusImageList, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the list fills the control, the progress panel is docked at the bottom,
        /// and statusImageList supplies the list's small icons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucProgressStep));
            this.ucProgressPanel = new ucBufferedPanel();
            this.pbProgress = new ProgressBar();
            this.lblProgress = new Label();
            this.btnCancel = new Button();
            this.lvProgress = new ucBuferedListView();
            this.clmName = new ColumnHeader();
            this.clmPath = new ColumnHeader();
            this.clmSize = new ColumnHeader();
            this.clmStatus = new ColumnHeader();
            this.statusImageList = new ImageList(this.components);
            this.ucProgressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucProgressPanel
            // 
            this.ucProgressPanel.Controls.Add(this.pbProgress);
            this.ucProgressPanel.Controls.Add(this.lblProgress);
            this.ucProgressPanel.Controls.Add(this.btnCancel);
            this.ucProgressPanel.Dock = DockStyle.Bottom;
            this.ucProgressPanel.Location = new Point(10, 394);
            this.ucProgressPanel.Name = "ucProgressPanel";
            this.ucProgressPanel.Size = new Size(737, 35);
            this.ucProgressPanel.TabIndex = 10;
            // 
            // pbProgress
            // 
            this.pbProgress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pbProgress.Location = new Point(0, 6);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new Size(400, 23);
            this.pbProgress.TabIndex = 12;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblProgress.Location = new Point(406, 6);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(208, 23);
            this.lblProgress.TabIndex = 11;
            this.lblProgress.Text = "...";
            this.lblProgress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCancel.Image = EasyPhotoResize.Properties.Resources.media_stop_red;
            this.btnCancel.Location = new Point(620, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(117, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "S&top...";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lvProgress
            // 
            this.lvProgress.BorderStyle = BorderStyle.FixedSingle;
            this.lvProgress.Columns.AddRange(new ColumnHeader[] {
            this.clmName,
            this.clmPath,
            this.clmSize,
            this.clmStatus});
            this.lvProgress.Dock = DockStyle.Fill;
            this.lvProgress.FullRowSelect = true;
            this.lvProgress.GridLines = true;
            this.lvProgress.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvProgress.Location = new Point(10, 10);
            this.lvProgress.Name = "lvProgress";
            this.lvProgress.Size = new Size(737, 384);
            this.lvProgress.SmallImageList = this.statusImageList;
            this.lvProgress.TabIndex = 12;
            this.lvProgress.UseCompatibleStateImageBehavior = false;
            this.lvProgress.View = View.Details;
            // 
            // clmName
            // 
            this.clmName.Text = "Name";
            this.clmName.Width = 200;
            // 
            // clmPath
            // 
            this.clmPath.Text = "Path";
            this.clmPath.Width = 160;
            // 
            // clmSize
            // 
            this.clmSize.Text = "Size";
            this.clmSize.Width = 100;
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            this.clmStatus.Width = 260;
            // 
            // statusImageList
            // 
            this.statusImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("statusImageList.ImageStream")));
            this.statusImageList.TransparentColor = Color.Transparent;
            this.statusImageList.Images.SetKeyName(0, "check.png");
            this.statusImageList.Images.SetKeyName(1, "forbidden.png");
            this.statusImageList.Images.SetKeyName(2, "clock.png");
            this.statusImageList.Images.SetKeyName(3, "clock_run.png");
            // 
            // ucProgressStep
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvProgress);
            this.Controls.Add(this.ucProgressPanel);
            this.Name = "ucProgressStep";
            this.Size = new Size(757, 434);
            this.ucProgressPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ucBufferedPanel ucProgressPanel;
        private Button btnCancel;
        private ucBuferedListView lvProgress;
        private ColumnHeader clmName;
        private ColumnHeader clmStatus;
        private ImageList statusImageList;
        private ColumnHeader clmSize;
        private ColumnHeader clmPath;
        private Label lblProgress;
        private ProgressBar pbProgress;
    }
}
