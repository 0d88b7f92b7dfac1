namespace ElriTor
{
    partial class ControlAlarmHistory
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AlarmHistory = new ElriTor.AlarmList();
            this.SuspendLayout();
            // 
            // AlarmHistory
            // 
            this.AlarmHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlarmHistory.Name = "AlarmHistory";
            this.AlarmHistory.TabIndex = 0;
            // 
            // ControlAlarmHistory
            // 
            this.Controls.Add(this.AlarmHistory);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ControlAlarmHistory";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }

        #endregion

        public ElriTor.AlarmList AlarmHistory;
    }
}
