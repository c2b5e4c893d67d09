namespace Dalritor.Paro
{
    partial class DialogGingiva
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogGingiva));
            this.btnMM1 = new System.Windows.Forms.Button();
            this.btnMM2 = new System.Windows.Forms.Button();
            this.btnMM3 = new System.Windows.Forms.Button();
            this.btnMM4 = new System.Windows.Forms.Button();
            this.btnMM5 = new System.Windows.Forms.Button();
            this.btnMM10 = new System.Windows.Forms.Button();
            this.btnMM9 = new System.Windows.Forms.Button();
            this.btnMM8 = new System.Windows.Forms.Button();
            this.btnMM7 = new System.Windows.Forms.Button();
            this.btnMM6 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.txtOtherValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnMM1
            // 
            resources.ApplyResources(this.btnMM1, "btnMM1");
            this.btnMM1.Name = "btnMM1";
            this.btnMM1.Tag = "1";
            this.btnMM1.UseVisualStyleBackColor = true;
            this.btnMM1.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM2
            // 
            resources.ApplyResources(this.btnMM2, "btnMM2");
            this.btnMM2.Name = "btnMM2";
            this.btnMM2.Tag = "2";
            this.btnMM2.UseVisualStyleBackColor = true;
            this.btnMM2.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM3
            // 
            resources.ApplyResources(this.btnMM3, "btnMM3");
            this.btnMM3.Name = "btnMM3";
            this.btnMM3.Tag = "3";
            this.btnMM3.UseVisualStyleBackColor = true;
            this.btnMM3.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM4
            // 
            resources.ApplyResources(this.btnMM4, "btnMM4");
            this.btnMM4.Name = "btnMM4";
            this.btnMM4.Tag = "4";
            this.btnMM4.UseVisualStyleBackColor = true;
            this.btnMM4.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM5
            // 
            resources.ApplyResources(this.btnMM5, "btnMM5");
            this.btnMM5.Name = "btnMM5";
            this.btnMM5.Tag = "5";
            this.btnMM5.UseVisualStyleBackColor = true;
            this.btnMM5.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM10
            // 
            resources.ApplyResources(this.btnMM10, "btnMM10");
            this.btnMM10.Name = "btnMM10";
            this.btnMM10.Tag = "10";
            this.btnMM10.UseVisualStyleBackColor = true;
            this.btnMM10.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM9
            // 
            resources.ApplyResources(this.btnMM9, "btnMM9");
            this.btnMM9.Name = "btnMM9";
            this.btnMM9.Tag = "9";
            this.btnMM9.UseVisualStyleBackColor = true;
            this.btnMM9.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM8
            // 
            resources.ApplyResources(this.btnMM8, "btnMM8");
            this.btnMM8.Name = "btnMM8";
            this.btnMM8.Tag = "8";
            this.btnMM8.UseVisualStyleBackColor = true;
            this.btnMM8.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM7
            // 
            resources.ApplyResources(this.btnMM7, "btnMM7");
            this.btnMM7.Name = "btnMM7";
            this.btnMM7.Tag = "7";
            this.btnMM7.UseVisualStyleBackColor = true;
            this.btnMM7.Click += new System.EventHandler(this.Button_Click);
            // 
            // btnMM6
            // 
            resources.ApplyResources(this.btnMM6, "btnMM6");
            this.btnMM6.Name = "btnMM6";
            this.btnMM6.Tag = "6";
            this.btnMM6.UseVisualStyleBackColor = true;
            this.btnMM6.Click += new System.EventHandler(this.Button_Click);
            // 
            // button11
            // 
            resources.ApplyResources(this.button11, "button11");
            this.button11.Name = "button11";
            this.button11.Tag = "0";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.Button_Click);
            // 
            // txtOtherValue
            // 
            resources.ApplyResources(this.txtOtherValue, "txtOtherValue");
            this.txtOtherValue.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.txtOtherValue.Name = "txtOtherValue";
            this.txtOtherValue.Tag = "";
            this.txtOtherValue.Enter += new System.EventHandler(this.txtOtherValue_Enter);
            this.txtOtherValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOtherValue_KeyDown);
            this.txtOtherValue.Leave += new System.EventHandler(this.txtOtherValue_Leave);
            // 
            // DialogGingiva
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtOtherValue);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.btnMM10);
            this.Controls.Add(this.btnMM9);
            this.Controls.Add(this.btnMM8);
            this.Controls.Add(this.btnMM7);
            this.Controls.Add(this.btnMM6);
            this.Controls.Add(this.btnMM5);
            this.Controls.Add(this.btnMM4);
            this.Controls.Add(this.btnMM3);
            this.Controls.Add(this.btnMM2);
            this.Controls.Add(this.btnMM1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DialogGingiva";
            this.Deactivate += new System.EventHandler(this.DialogGingiva_Deactivate);
            this.Load += new System.EventHandler(this.DialogGingiva_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnMM1;
        private System.Windows.Forms.Button btnMM2;
        private System.Windows.Forms.Button btnMM3;
        private System.Windows.Forms.Button btnMM4;
        private System.Windows.Forms.Button btnMM5;
        private System.Windows.Forms.Button btnMM10;
        private System.Windows.Forms.Button btnMM9;
        private System.Windows.Forms.Button btnMM8;
        private System.Windows.Forms.Button btnMM7;
        private System.Windows.Forms.Button btnMM6;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.TextBox txtOtherValue;
    }
}
