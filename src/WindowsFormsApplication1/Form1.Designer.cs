namespace WindowsFormsApplication1
{
    partial class Form1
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.comboBoxStandart = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDv = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxL = new System.Windows.Forms.TextBox();
            this.radioButtonQ = new System.Windows.Forms.RadioButton();
            this.radioButtonV = new System.Windows.Forms.RadioButton();
            this.radioButtonh = new System.Windows.Forms.RadioButton();
            this.textBoxQ = new System.Windows.Forms.TextBox();
            this.textBoxV = new System.Windows.Forms.TextBox();
            this.textBoxh = new System.Windows.Forms.TextBox();
            this.comboBoxQdim = new System.Windows.Forms.ComboBox();
            this.comboBoxVdim = new System.Windows.Forms.ComboBox();
            this.comboBoxHdim = new System.Windows.Forms.ComboBox();
            this.checkBoxOld = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxFormula = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxFo = new System.Windows.Forms.ComboBox();
            this.comboBoxHodim = new System.Windows.Forms.ComboBox();
            this.comboBoxQdim1 = new System.Windows.Forms.ComboBox();
            this.textBoxQo = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxVo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxHo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxDo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxMu = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxT = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxStandart
            // 
            this.comboBoxStandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStandart.FormattingEnabled = true;
            this.comboBoxStandart.Location = new System.Drawing.Point(6, 18);
            this.comboBoxStandart.Name = "comboBoxStandart";
            this.comboBoxStandart.Size = new System.Drawing.Size(439, 21);
            this.comboBoxStandart.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Стандарт";
            // 
            // textBoxDv
            // 
            this.textBoxDv.Location = new System.Drawing.Point(121, 98);
            this.textBoxDv.Name = "textBoxDv";
            this.textBoxDv.Size = new System.Drawing.Size(60, 20);
            this.textBoxDv.TabIndex = 3;
            this.textBoxDv.Text = "100";
            this.textBoxDv.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Диаметр внутр.(мм):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Длина, (м):";
            // 
            // textBoxL
            // 
            this.textBoxL.Location = new System.Drawing.Point(121, 122);
            this.textBoxL.Name = "textBoxL";
            this.textBoxL.Size = new System.Drawing.Size(60, 20);
            this.textBoxL.TabIndex = 6;
            this.textBoxL.Text = "100";
            this.textBoxL.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // radioButtonQ
            // 
            this.radioButtonQ.AutoSize = true;
            this.radioButtonQ.Checked = true;
            this.radioButtonQ.Location = new System.Drawing.Point(202, 97);
            this.radioButtonQ.Name = "radioButtonQ";
            this.radioButtonQ.Size = new System.Drawing.Size(64, 17);
            this.radioButtonQ.TabIndex = 7;
            this.radioButtonQ.TabStop = true;
            this.radioButtonQ.Text = "Расход:";
            this.radioButtonQ.UseVisualStyleBackColor = true;
            this.radioButtonQ.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButtonV
            // 
            this.radioButtonV.AutoSize = true;
            this.radioButtonV.Location = new System.Drawing.Point(202, 123);
            this.radioButtonV.Name = "radioButtonV";
            this.radioButtonV.Size = new System.Drawing.Size(76, 17);
            this.radioButtonV.TabIndex = 8;
            this.radioButtonV.Text = "Скорость:";
            this.radioButtonV.UseVisualStyleBackColor = true;
            this.radioButtonV.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButtonh
            // 
            this.radioButtonh.AutoSize = true;
            this.radioButtonh.Location = new System.Drawing.Point(202, 149);
            this.radioButtonh.Name = "radioButtonh";
            this.radioButtonh.Size = new System.Drawing.Size(104, 17);
            this.radioButtonh.TabIndex = 9;
            this.radioButtonh.Text = "Потеря напора:";
            this.radioButtonh.UseVisualStyleBackColor = true;
            this.radioButtonh.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // textBoxQ
            // 
            this.textBoxQ.Location = new System.Drawing.Point(312, 96);
            this.textBoxQ.Name = "textBoxQ";
            this.textBoxQ.Size = new System.Drawing.Size(60, 20);
            this.textBoxQ.TabIndex = 10;
            this.textBoxQ.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // textBoxV
            // 
            this.textBoxV.Enabled = false;
            this.textBoxV.Location = new System.Drawing.Point(312, 122);
            this.textBoxV.Name = "textBoxV";
            this.textBoxV.Size = new System.Drawing.Size(60, 20);
            this.textBoxV.TabIndex = 11;
            this.textBoxV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // textBoxh
            // 
            this.textBoxh.Enabled = false;
            this.textBoxh.Location = new System.Drawing.Point(312, 148);
            this.textBoxh.Name = "textBoxh";
            this.textBoxh.Size = new System.Drawing.Size(60, 20);
            this.textBoxh.TabIndex = 12;
            this.textBoxh.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // comboBoxQdim
            // 
            this.comboBoxQdim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQdim.FormattingEnabled = true;
            this.comboBoxQdim.ItemHeight = 13;
            this.comboBoxQdim.Location = new System.Drawing.Point(378, 95);
            this.comboBoxQdim.Name = "comboBoxQdim";
            this.comboBoxQdim.Size = new System.Drawing.Size(67, 21);
            this.comboBoxQdim.TabIndex = 13;
            this.comboBoxQdim.SelectedIndexChanged += new System.EventHandler(this.comboBoxQdim_SelectedIndexChanged);
            // 
            // comboBoxVdim
            // 
            this.comboBoxVdim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVdim.FormattingEnabled = true;
            this.comboBoxVdim.Location = new System.Drawing.Point(378, 121);
            this.comboBoxVdim.Name = "comboBoxVdim";
            this.comboBoxVdim.Size = new System.Drawing.Size(67, 21);
            this.comboBoxVdim.TabIndex = 14;
            // 
            // comboBoxHdim
            // 
            this.comboBoxHdim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHdim.FormattingEnabled = true;
            this.comboBoxHdim.Location = new System.Drawing.Point(378, 147);
            this.comboBoxHdim.Name = "comboBoxHdim";
            this.comboBoxHdim.Size = new System.Drawing.Size(67, 21);
            this.comboBoxHdim.TabIndex = 15;
            this.comboBoxHdim.SelectedIndexChanged += new System.EventHandler(this.comboBoxHdim_SelectedIndexChanged);
            // 
            // checkBoxOld
            // 
            this.checkBoxOld.AutoSize = true;
            this.checkBoxOld.Location = new System.Drawing.Point(6, 74);
            this.checkBoxOld.Name = "checkBoxOld";
            this.checkBoxOld.Size = new System.Drawing.Size(131, 17);
            this.checkBoxOld.TabIndex = 16;
            this.checkBoxOld.Text = "Старый трубопровод";
            this.checkBoxOld.UseVisualStyleBackColor = true;
            this.checkBoxOld.CheckedChanged += new System.EventHandler(this.checkBoxOld_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 205);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(406, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Организация Пример, 2022";
            // 
            // comboBoxFormula
            // 
            this.comboBoxFormula.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormula.FormattingEnabled = true;
            this.comboBoxFormula.Location = new System.Drawing.Point(120, 45);
            this.comboBoxFormula.Name = "comboBoxFormula";
            this.comboBoxFormula.Size = new System.Drawing.Size(324, 21);
            this.comboBoxFormula.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(115, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Расчетная методика:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(4, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(458, 197);
            this.tabControl1.TabIndex = 20;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.comboBoxStandart);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.comboBoxFormula);
            this.tabPage1.Controls.Add(this.textBoxDv);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.checkBoxOld);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.comboBoxHdim);
            this.tabPage1.Controls.Add(this.textBoxT);
            this.tabPage1.Controls.Add(this.textBoxL);
            this.tabPage1.Controls.Add(this.comboBoxVdim);
            this.tabPage1.Controls.Add(this.radioButtonQ);
            this.tabPage1.Controls.Add(this.comboBoxQdim);
            this.tabPage1.Controls.Add(this.radioButtonV);
            this.tabPage1.Controls.Add(this.textBoxh);
            this.tabPage1.Controls.Add(this.radioButtonh);
            this.tabPage1.Controls.Add(this.textBoxV);
            this.tabPage1.Controls.Add(this.textBoxQ);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(450, 171);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Потеря напора";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.comboBoxFo);
            this.tabPage2.Controls.Add(this.comboBoxHodim);
            this.tabPage2.Controls.Add(this.comboBoxQdim1);
            this.tabPage2.Controls.Add(this.textBoxQo);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.textBoxVo);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.textBoxHo);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.textBoxDo);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.textBoxMu);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(450, 171);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Излив";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(111, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Расчетная формула:";
            // 
            // comboBoxFo
            // 
            this.comboBoxFo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFo.FormattingEnabled = true;
            this.comboBoxFo.Location = new System.Drawing.Point(120, 6);
            this.comboBoxFo.Name = "comboBoxFo";
            this.comboBoxFo.Size = new System.Drawing.Size(324, 21);
            this.comboBoxFo.TabIndex = 12;
            this.comboBoxFo.SelectedIndexChanged += new System.EventHandler(this.comboBoxFo_SelectedIndexChanged);
            // 
            // comboBoxHodim
            // 
            this.comboBoxHodim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHodim.FormattingEnabled = true;
            this.comboBoxHodim.Location = new System.Drawing.Point(377, 33);
            this.comboBoxHodim.Name = "comboBoxHodim";
            this.comboBoxHodim.Size = new System.Drawing.Size(67, 21);
            this.comboBoxHodim.TabIndex = 11;
            this.comboBoxHodim.SelectedIndexChanged += new System.EventHandler(this.comboBoxHodim_SelectedIndexChanged);
            // 
            // comboBoxQdim1
            // 
            this.comboBoxQdim1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQdim1.FormattingEnabled = true;
            this.comboBoxQdim1.Location = new System.Drawing.Point(377, 85);
            this.comboBoxQdim1.Name = "comboBoxQdim1";
            this.comboBoxQdim1.Size = new System.Drawing.Size(67, 21);
            this.comboBoxQdim1.TabIndex = 10;
            this.comboBoxQdim1.SelectedIndexChanged += new System.EventHandler(this.comboBoxQdim1_SelectedIndexChanged);
            // 
            // textBoxQo
            // 
            this.textBoxQo.Location = new System.Drawing.Point(311, 85);
            this.textBoxQo.Name = "textBoxQo";
            this.textBoxQo.ReadOnly = true;
            this.textBoxQo.Size = new System.Drawing.Size(60, 20);
            this.textBoxQo.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(216, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "Скорость. (м/с):";
            // 
            // textBoxVo
            // 
            this.textBoxVo.Location = new System.Drawing.Point(311, 59);
            this.textBoxVo.Name = "textBoxVo";
            this.textBoxVo.ReadOnly = true;
            this.textBoxVo.Size = new System.Drawing.Size(60, 20);
            this.textBoxVo.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(216, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Расход:";
            // 
            // textBoxHo
            // 
            this.textBoxHo.Location = new System.Drawing.Point(311, 33);
            this.textBoxHo.Name = "textBoxHo";
            this.textBoxHo.Size = new System.Drawing.Size(60, 20);
            this.textBoxHo.TabIndex = 5;
            this.textBoxHo.Text = "10";
            this.textBoxHo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(216, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Напор:";
            // 
            // textBoxDo
            // 
            this.textBoxDo.Location = new System.Drawing.Point(150, 59);
            this.textBoxDo.Name = "textBoxDo";
            this.textBoxDo.Size = new System.Drawing.Size(60, 20);
            this.textBoxDo.TabIndex = 3;
            this.textBoxDo.Text = "100";
            this.textBoxDo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(139, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Диаметр отверстия. (мм):";
            // 
            // textBoxMu
            // 
            this.textBoxMu.Location = new System.Drawing.Point(150, 33);
            this.textBoxMu.Name = "textBoxMu";
            this.textBoxMu.Size = new System.Drawing.Size(60, 20);
            this.textBoxMu.TabIndex = 1;
            this.textBoxMu.Text = "0,64";
            this.textBoxMu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Коэф.расхода отверстия:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 150);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Температура, (°C):";
            // 
            // textBoxT
            // 
            this.textBoxT.Location = new System.Drawing.Point(120, 146);
            this.textBoxT.Name = "textBoxT";
            this.textBoxT.Size = new System.Drawing.Size(60, 20);
            this.textBoxT.TabIndex = 6;
            this.textBoxT.Text = "10";
            this.textBoxT.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 224);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Расчет трубы";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboBoxStandart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDv;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxL;
        private System.Windows.Forms.RadioButton radioButtonQ;
        private System.Windows.Forms.RadioButton radioButtonV;
        private System.Windows.Forms.RadioButton radioButtonh;
        private System.Windows.Forms.TextBox textBoxQ;
        private System.Windows.Forms.TextBox textBoxV;
        private System.Windows.Forms.TextBox textBoxh;
        private System.Windows.Forms.ComboBox comboBoxQdim;
        private System.Windows.Forms.ComboBox comboBoxVdim;
        private System.Windows.Forms.ComboBox comboBoxHdim;
        private System.Windows.Forms.CheckBox checkBoxOld;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxFormula;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxMu;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxDo;
        private System.Windows.Forms.TextBox textBoxHo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxQo;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxVo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxQdim1;
        private System.Windows.Forms.ComboBox comboBoxHodim;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBoxFo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxT;
    }
}
