using System;
namespace Update
{
    partial class UpdateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btn_Complete = new System.Windows.Forms.Button();
            this.lbl_CurrentSizeTitle = new System.Windows.Forms.Label();
            this.lbl_Percent = new System.Windows.Forms.Label();
            this.lbl_SizeTitle = new System.Windows.Forms.Label();
            this.lbl_Size = new System.Windows.Forms.Label();
            this.lbl_CurrentSize = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.lbl_FileNameTitle = new System.Windows.Forms.Label();
            this.file_name = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Complete
            // 
            this.btn_Complete.Enabled = false;
            this.btn_Complete.Location = new System.Drawing.Point(114, 191);
            this.btn_Complete.Name = "btn_Complete";
            this.btn_Complete.Size = new System.Drawing.Size(72, 30);
            this.btn_Complete.TabIndex = 2;
            this.btn_Complete.Text = "完成";
            this.btn_Complete.Click += new System.EventHandler(this.btn_Complete_Click);
            // 
            // lbl_CurrentSizeTitle
            // 
            this.lbl_CurrentSizeTitle.Location = new System.Drawing.Point(39, 124);
            this.lbl_CurrentSizeTitle.Name = "lbl_CurrentSizeTitle";
            this.lbl_CurrentSizeTitle.Size = new System.Drawing.Size(100, 20);
            this.lbl_CurrentSizeTitle.Text = "已下载：";
            // 
            // lbl_Percent
            // 
            this.lbl_Percent.Location = new System.Drawing.Point(233, 124);
            this.lbl_Percent.Name = "lbl_Percent";
            this.lbl_Percent.Size = new System.Drawing.Size(65, 20);
            this.lbl_Percent.Text = "0%";
            // 
            // lbl_SizeTitle
            // 
            this.lbl_SizeTitle.Location = new System.Drawing.Point(35, 92);
            this.lbl_SizeTitle.Name = "lbl_SizeTitle";
            this.lbl_SizeTitle.Size = new System.Drawing.Size(73, 20);
            this.lbl_SizeTitle.Text = "文件大小：";
            // 
            // lbl_Size
            // 
            this.lbl_Size.Location = new System.Drawing.Point(114, 92);
            this.lbl_Size.Name = "lbl_Size";
            this.lbl_Size.Size = new System.Drawing.Size(100, 20);
            // 
            // lbl_CurrentSize
            // 
            this.lbl_CurrentSize.Location = new System.Drawing.Point(114, 124);
            this.lbl_CurrentSize.Name = "lbl_CurrentSize";
            this.lbl_CurrentSize.Size = new System.Drawing.Size(100, 20);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(35, 25);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(246, 20);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Location = new System.Drawing.Point(39, 155);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(242, 20);
            // 
            // lbl_FileNameTitle
            // 
            this.lbl_FileNameTitle.Location = new System.Drawing.Point(39, 59);
            this.lbl_FileNameTitle.Name = "lbl_FileNameTitle";
            this.lbl_FileNameTitle.Size = new System.Drawing.Size(73, 20);
            this.lbl_FileNameTitle.Text = "文件名：";
            // 
            // file_name
            // 
            this.file_name.Location = new System.Drawing.Point(114, 59);
            this.file_name.Name = "file_name";
            this.file_name.Size = new System.Drawing.Size(167, 20);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(318, 270);
            this.ControlBox = false;
            this.Controls.Add(this.file_name);
            this.Controls.Add(this.lbl_FileNameTitle);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbl_CurrentSize);
            this.Controls.Add(this.lbl_Size);
            this.Controls.Add(this.lbl_SizeTitle);
            this.Controls.Add(this.lbl_Percent);
            this.Controls.Add(this.lbl_CurrentSizeTitle);
            this.Controls.Add(this.btn_Complete);
            this.Name = "UpdateForm";
            this.Text = "自动更新";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UpdateForm_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btn_Complete;
        private System.Windows.Forms.Label lbl_CurrentSizeTitle;
        private System.Windows.Forms.Label lbl_Percent;
        private System.Windows.Forms.Label lbl_SizeTitle;
        private System.Windows.Forms.Label lbl_Size;
        private System.Windows.Forms.Label lbl_CurrentSize;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.Label lbl_FileNameTitle;
        private System.Windows.Forms.Label file_name;
    }
}
