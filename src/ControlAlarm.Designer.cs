namespace ElriTor
{
    partial class ControlAlarm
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
            this.m_alarmList = new ElriTor.AlarmList();
            this.m_btHistory = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_alarmList
            // 
            this.m_alarmList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_alarmList.Name = "m_alarmList";
            this.m_alarmList.TabIndex = 0;
            this.m_alarmList.m_pbBack.Click += new System.EventHandler(this.m_pbBack_Click);
            // 
            // m_btHistory
            // 
            this.m_btHistory.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_btHistory.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btHistory.Name = "m_btHistory";
            this.m_btHistory.Size = new System.Drawing.Size(800, 45);
            this.m_btHistory.TabIndex = 1;
            this.m_btHistory.Text = "Alarm history";
            this.m_btHistory.UseVisualStyleBackColor = true;
            this.m_btHistory.Click += new System.EventHandler(this.m_btHistory_Click);
            // 
            // ControlAlarm
            // 
            this.Controls.Add(this.m_alarmList);
            this.Controls.Add(this.m_btHistory);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ControlAlarm";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);

        }

        #endregion

        private ElriTor.AlarmList m_alarmList;
        private System.Windows.Forms.Button m_btHistory;
    }
}
