namespace Eplan.EplAddin.Addin1.端子排列_国内
{
	partial class frm_Terminals
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.CB_PanelList = new System.Windows.Forms.ComboBox();
            this.lbl_sltPanel = new System.Windows.Forms.Label();
            this.lb_NotPlacedTerminalstrip = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_LeftTerminalstrip = new System.Windows.Forms.ListBox();
            this.lb_RightTerminalstrip = new System.Windows.Forms.ListBox();
            this.lb_CrossTerminalstrip1 = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_LeftAdd = new System.Windows.Forms.Button();
            this.btn_LeftRemove = new System.Windows.Forms.Button();
            this.btn_RightRemove = new System.Windows.Forms.Button();
            this.btn_RightAdd = new System.Windows.Forms.Button();
            this.btn_CrossRemove = new System.Windows.Forms.Button();
            this.btn_CrossAdd = new System.Windows.Forms.Button();
            this.btn_LeftMoveUp = new System.Windows.Forms.Button();
            this.btn_LeftMoveDown = new System.Windows.Forms.Button();
            this.btn_RightMoveDown = new System.Windows.Forms.Button();
            this.btn_RightMoveUp = new System.Windows.Forms.Button();
            this.btn_CrossMoveDown = new System.Windows.Forms.Button();
            this.btn_CrossMoveUp = new System.Windows.Forms.Button();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.btn_Reset = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.lbl_LeftHeigh = new System.Windows.Forms.Label();
            this.lbl_RightHeigh = new System.Windows.Forms.Label();
            this.lbl_CrossHeigh1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CB_PanelList
            // 
            this.CB_PanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_PanelList.FormattingEnabled = true;
            this.CB_PanelList.Location = new System.Drawing.Point(212, 34);
            this.CB_PanelList.Margin = new System.Windows.Forms.Padding(6);
            this.CB_PanelList.Name = "CB_PanelList";
            this.CB_PanelList.Size = new System.Drawing.Size(756, 32);
            this.CB_PanelList.TabIndex = 0;
            this.CB_PanelList.SelectedIndexChanged += new System.EventHandler(this.CB_PanelList_SelectedIndexChanged);
            // 
            // lbl_sltPanel
            // 
            this.lbl_sltPanel.AutoSize = true;
            this.lbl_sltPanel.Location = new System.Drawing.Point(94, 40);
            this.lbl_sltPanel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbl_sltPanel.Name = "lbl_sltPanel";
            this.lbl_sltPanel.Size = new System.Drawing.Size(106, 24);
            this.lbl_sltPanel.TabIndex = 1;
            this.lbl_sltPanel.Text = "选择屏柜";
            // 
            // lb_NotPlacedTerminalstrip
            // 
            this.lb_NotPlacedTerminalstrip.FormattingEnabled = true;
            this.lb_NotPlacedTerminalstrip.ItemHeight = 24;
            this.lb_NotPlacedTerminalstrip.Location = new System.Drawing.Point(98, 154);
            this.lb_NotPlacedTerminalstrip.Margin = new System.Windows.Forms.Padding(6);
            this.lb_NotPlacedTerminalstrip.Name = "lb_NotPlacedTerminalstrip";
            this.lb_NotPlacedTerminalstrip.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_NotPlacedTerminalstrip.Size = new System.Drawing.Size(162, 892);
            this.lb_NotPlacedTerminalstrip.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(98, 118);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 24);
            this.label1.TabIndex = 3;
            this.label1.Text = "未放置";
            // 
            // lb_LeftTerminalstrip
            // 
            this.lb_LeftTerminalstrip.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lb_LeftTerminalstrip.FormattingEnabled = true;
            this.lb_LeftTerminalstrip.ItemHeight = 12;
            this.lb_LeftTerminalstrip.Location = new System.Drawing.Point(406, 154);
            this.lb_LeftTerminalstrip.Margin = new System.Windows.Forms.Padding(6);
            this.lb_LeftTerminalstrip.Name = "lb_LeftTerminalstrip";
            this.lb_LeftTerminalstrip.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_LeftTerminalstrip.Size = new System.Drawing.Size(184, 556);
            this.lb_LeftTerminalstrip.TabIndex = 4;
            this.lb_LeftTerminalstrip.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_Terminalstrip_DrawItem);
            // 
            // lb_RightTerminalstrip
            // 
            this.lb_RightTerminalstrip.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lb_RightTerminalstrip.FormattingEnabled = true;
            this.lb_RightTerminalstrip.ItemHeight = 12;
            this.lb_RightTerminalstrip.Location = new System.Drawing.Point(712, 154);
            this.lb_RightTerminalstrip.Margin = new System.Windows.Forms.Padding(6);
            this.lb_RightTerminalstrip.Name = "lb_RightTerminalstrip";
            this.lb_RightTerminalstrip.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_RightTerminalstrip.Size = new System.Drawing.Size(192, 556);
            this.lb_RightTerminalstrip.TabIndex = 5;
            this.lb_RightTerminalstrip.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_Terminalstrip_DrawItem);
            // 
            // lb_CrossTerminalstrip1
            // 
            this.lb_CrossTerminalstrip1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lb_CrossTerminalstrip1.FormattingEnabled = true;
            this.lb_CrossTerminalstrip1.ItemHeight = 12;
            this.lb_CrossTerminalstrip1.Location = new System.Drawing.Point(406, 802);
            this.lb_CrossTerminalstrip1.Margin = new System.Windows.Forms.Padding(6);
            this.lb_CrossTerminalstrip1.Name = "lb_CrossTerminalstrip1";
            this.lb_CrossTerminalstrip1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_CrossTerminalstrip1.Size = new System.Drawing.Size(498, 244);
            this.lb_CrossTerminalstrip1.TabIndex = 6;
            this.lb_CrossTerminalstrip1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_Terminalstrip_DrawItem);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(402, 124);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 24);
            this.label2.TabIndex = 7;
            this.label2.Text = "左侧";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(708, 124);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 24);
            this.label3.TabIndex = 8;
            this.label3.Text = "右侧";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(402, 772);
            this.label4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 24);
            this.label4.TabIndex = 9;
            this.label4.Text = "横排1";
            // 
            // btn_LeftAdd
            // 
            this.btn_LeftAdd.Location = new System.Drawing.Point(322, 210);
            this.btn_LeftAdd.Margin = new System.Windows.Forms.Padding(6);
            this.btn_LeftAdd.Name = "btn_LeftAdd";
            this.btn_LeftAdd.Size = new System.Drawing.Size(72, 48);
            this.btn_LeftAdd.TabIndex = 10;
            this.btn_LeftAdd.Text = "→";
            this.btn_LeftAdd.UseVisualStyleBackColor = true;
            this.btn_LeftAdd.Click += new System.EventHandler(this.btn_LeftAdd_Click);
            // 
            // btn_LeftRemove
            // 
            this.btn_LeftRemove.Location = new System.Drawing.Point(322, 270);
            this.btn_LeftRemove.Margin = new System.Windows.Forms.Padding(6);
            this.btn_LeftRemove.Name = "btn_LeftRemove";
            this.btn_LeftRemove.Size = new System.Drawing.Size(72, 48);
            this.btn_LeftRemove.TabIndex = 11;
            this.btn_LeftRemove.Text = "←";
            this.btn_LeftRemove.UseVisualStyleBackColor = true;
            this.btn_LeftRemove.Click += new System.EventHandler(this.btn_LeftRemove_Click);
            // 
            // btn_RightRemove
            // 
            this.btn_RightRemove.Location = new System.Drawing.Point(628, 270);
            this.btn_RightRemove.Margin = new System.Windows.Forms.Padding(6);
            this.btn_RightRemove.Name = "btn_RightRemove";
            this.btn_RightRemove.Size = new System.Drawing.Size(72, 48);
            this.btn_RightRemove.TabIndex = 13;
            this.btn_RightRemove.Text = "←";
            this.btn_RightRemove.UseVisualStyleBackColor = true;
            this.btn_RightRemove.Click += new System.EventHandler(this.btn_RightRemove_Click);
            // 
            // btn_RightAdd
            // 
            this.btn_RightAdd.Location = new System.Drawing.Point(628, 210);
            this.btn_RightAdd.Margin = new System.Windows.Forms.Padding(6);
            this.btn_RightAdd.Name = "btn_RightAdd";
            this.btn_RightAdd.Size = new System.Drawing.Size(72, 48);
            this.btn_RightAdd.TabIndex = 12;
            this.btn_RightAdd.Text = "→";
            this.btn_RightAdd.UseVisualStyleBackColor = true;
            this.btn_RightAdd.Click += new System.EventHandler(this.btn_RightAdd_Click);
            // 
            // btn_CrossRemove
            // 
            this.btn_CrossRemove.Location = new System.Drawing.Point(322, 868);
            this.btn_CrossRemove.Margin = new System.Windows.Forms.Padding(6);
            this.btn_CrossRemove.Name = "btn_CrossRemove";
            this.btn_CrossRemove.Size = new System.Drawing.Size(72, 48);
            this.btn_CrossRemove.TabIndex = 15;
            this.btn_CrossRemove.Text = "←";
            this.btn_CrossRemove.UseVisualStyleBackColor = true;
            this.btn_CrossRemove.Click += new System.EventHandler(this.btn_CrossRemove_Click);
            // 
            // btn_CrossAdd
            // 
            this.btn_CrossAdd.Location = new System.Drawing.Point(322, 808);
            this.btn_CrossAdd.Margin = new System.Windows.Forms.Padding(6);
            this.btn_CrossAdd.Name = "btn_CrossAdd";
            this.btn_CrossAdd.Size = new System.Drawing.Size(72, 48);
            this.btn_CrossAdd.TabIndex = 14;
            this.btn_CrossAdd.Text = "→";
            this.btn_CrossAdd.UseVisualStyleBackColor = true;
            this.btn_CrossAdd.Click += new System.EventHandler(this.btn_CrossAdd_Click);
            // 
            // btn_LeftMoveUp
            // 
            this.btn_LeftMoveUp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_LeftMoveUp.Location = new System.Drawing.Point(322, 330);
            this.btn_LeftMoveUp.Margin = new System.Windows.Forms.Padding(6);
            this.btn_LeftMoveUp.Name = "btn_LeftMoveUp";
            this.btn_LeftMoveUp.Size = new System.Drawing.Size(72, 48);
            this.btn_LeftMoveUp.TabIndex = 16;
            this.btn_LeftMoveUp.Text = "↑";
            this.btn_LeftMoveUp.UseVisualStyleBackColor = true;
            this.btn_LeftMoveUp.Click += new System.EventHandler(this.btn_LeftMoveUp_Click);
            // 
            // btn_LeftMoveDown
            // 
            this.btn_LeftMoveDown.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_LeftMoveDown.Location = new System.Drawing.Point(322, 390);
            this.btn_LeftMoveDown.Margin = new System.Windows.Forms.Padding(6);
            this.btn_LeftMoveDown.Name = "btn_LeftMoveDown";
            this.btn_LeftMoveDown.Size = new System.Drawing.Size(72, 48);
            this.btn_LeftMoveDown.TabIndex = 17;
            this.btn_LeftMoveDown.Text = "↓";
            this.btn_LeftMoveDown.UseVisualStyleBackColor = true;
            this.btn_LeftMoveDown.Click += new System.EventHandler(this.btn_LeftMoveDown_Click);
            // 
            // btn_RightMoveDown
            // 
            this.btn_RightMoveDown.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_RightMoveDown.Location = new System.Drawing.Point(628, 390);
            this.btn_RightMoveDown.Margin = new System.Windows.Forms.Padding(6);
            this.btn_RightMoveDown.Name = "btn_RightMoveDown";
            this.btn_RightMoveDown.Size = new System.Drawing.Size(72, 48);
            this.btn_RightMoveDown.TabIndex = 19;
            this.btn_RightMoveDown.Text = "↓";
            this.btn_RightMoveDown.UseVisualStyleBackColor = true;
            this.btn_RightMoveDown.Click += new System.EventHandler(this.btn_RightMoveDown_Click);
            // 
            // btn_RightMoveUp
            // 
            this.btn_RightMoveUp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_RightMoveUp.Location = new System.Drawing.Point(628, 330);
            this.btn_RightMoveUp.Margin = new System.Windows.Forms.Padding(6);
            this.btn_RightMoveUp.Name = "btn_RightMoveUp";
            this.btn_RightMoveUp.Size = new System.Drawing.Size(72, 48);
            this.btn_RightMoveUp.TabIndex = 18;
            this.btn_RightMoveUp.Text = "↑";
            this.btn_RightMoveUp.UseVisualStyleBackColor = true;
            this.btn_RightMoveUp.Click += new System.EventHandler(this.btn_RightMoveUp_Click);
            // 
            // btn_CrossMoveDown
            // 
            this.btn_CrossMoveDown.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_CrossMoveDown.Location = new System.Drawing.Point(322, 988);
            this.btn_CrossMoveDown.Margin = new System.Windows.Forms.Padding(6);
            this.btn_CrossMoveDown.Name = "btn_CrossMoveDown";
            this.btn_CrossMoveDown.Size = new System.Drawing.Size(72, 48);
            this.btn_CrossMoveDown.TabIndex = 21;
            this.btn_CrossMoveDown.Text = "↓";
            this.btn_CrossMoveDown.UseVisualStyleBackColor = true;
            this.btn_CrossMoveDown.Click += new System.EventHandler(this.btn_CrossMoveDown_Click);
            // 
            // btn_CrossMoveUp
            // 
            this.btn_CrossMoveUp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_CrossMoveUp.Location = new System.Drawing.Point(322, 928);
            this.btn_CrossMoveUp.Margin = new System.Windows.Forms.Padding(6);
            this.btn_CrossMoveUp.Name = "btn_CrossMoveUp";
            this.btn_CrossMoveUp.Size = new System.Drawing.Size(72, 48);
            this.btn_CrossMoveUp.TabIndex = 20;
            this.btn_CrossMoveUp.Text = "↑";
            this.btn_CrossMoveUp.UseVisualStyleBackColor = true;
            this.btn_CrossMoveUp.Click += new System.EventHandler(this.btn_CrossMoveUp_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Refresh.Location = new System.Drawing.Point(406, 1062);
            this.btn_Refresh.Margin = new System.Windows.Forms.Padding(6);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(102, 48);
            this.btn_Refresh.TabIndex = 22;
            this.btn_Refresh.Text = "刷新";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Reset
            // 
            this.btn_Reset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Reset.Location = new System.Drawing.Point(98, 1062);
            this.btn_Reset.Margin = new System.Windows.Forms.Padding(6);
            this.btn_Reset.Name = "btn_Reset";
            this.btn_Reset.Size = new System.Drawing.Size(130, 48);
            this.btn_Reset.TabIndex = 23;
            this.btn_Reset.Text = "重置布置";
            this.btn_Reset.UseVisualStyleBackColor = true;
            this.btn_Reset.Click += new System.EventHandler(this.btn_Reset_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Save.Location = new System.Drawing.Point(762, 1062);
            this.btn_Save.Margin = new System.Windows.Forms.Padding(6);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(146, 48);
            this.btn_Save.TabIndex = 24;
            this.btn_Save.Text = "保存布置";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // lbl_LeftHeigh
            // 
            this.lbl_LeftHeigh.Location = new System.Drawing.Point(510, 124);
            this.lbl_LeftHeigh.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_LeftHeigh.Name = "lbl_LeftHeigh";
            this.lbl_LeftHeigh.Size = new System.Drawing.Size(58, 24);
            this.lbl_LeftHeigh.TabIndex = 25;
            this.lbl_LeftHeigh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_LeftHeigh.TextChanged += new System.EventHandler(this.lbl_TextChanged);
            // 
            // lbl_RightHeigh
            // 
            this.lbl_RightHeigh.Location = new System.Drawing.Point(816, 124);
            this.lbl_RightHeigh.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_RightHeigh.Name = "lbl_RightHeigh";
            this.lbl_RightHeigh.Size = new System.Drawing.Size(58, 24);
            this.lbl_RightHeigh.TabIndex = 26;
            this.lbl_RightHeigh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_RightHeigh.TextChanged += new System.EventHandler(this.lbl_TextChanged);
            // 
            // lbl_CrossHeigh1
            // 
            this.lbl_CrossHeigh1.Location = new System.Drawing.Point(510, 772);
            this.lbl_CrossHeigh1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_CrossHeigh1.Name = "lbl_CrossHeigh1";
            this.lbl_CrossHeigh1.Size = new System.Drawing.Size(58, 24);
            this.lbl_CrossHeigh1.TabIndex = 27;
            this.lbl_CrossHeigh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_CrossHeigh1.TextChanged += new System.EventHandler(this.lblCross_TextChanged);
            // 
            // frm_Terminals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1072, 1179);
            this.Controls.Add(this.lbl_CrossHeigh1);
            this.Controls.Add(this.lbl_RightHeigh);
            this.Controls.Add(this.lbl_LeftHeigh);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_Reset);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.btn_CrossMoveDown);
            this.Controls.Add(this.btn_CrossMoveUp);
            this.Controls.Add(this.btn_RightMoveDown);
            this.Controls.Add(this.btn_RightMoveUp);
            this.Controls.Add(this.btn_LeftMoveDown);
            this.Controls.Add(this.btn_LeftMoveUp);
            this.Controls.Add(this.btn_CrossRemove);
            this.Controls.Add(this.btn_CrossAdd);
            this.Controls.Add(this.btn_RightRemove);
            this.Controls.Add(this.btn_RightAdd);
            this.Controls.Add(this.btn_LeftRemove);
            this.Controls.Add(this.btn_LeftAdd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_CrossTerminalstrip1);
            this.Controls.Add(this.lb_RightTerminalstrip);
            this.Controls.Add(this.lb_LeftTerminalstrip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_NotPlacedTerminalstrip);
            this.Controls.Add(this.lbl_sltPanel);
            this.Controls.Add(this.CB_PanelList);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "frm_Terminals";
            this.Text = "端子排列窗口";
            this.Load += new System.EventHandler(this.frm_Terminals_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.ComboBox CB_PanelList;
		private System.Windows.Forms.Label lbl_sltPanel;
		private System.Windows.Forms.ListBox lb_NotPlacedTerminalstrip;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lb_LeftTerminalstrip;
		private System.Windows.Forms.ListBox lb_RightTerminalstrip;
		private System.Windows.Forms.ListBox lb_CrossTerminalstrip1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btn_LeftAdd;
		private System.Windows.Forms.Button btn_LeftRemove;
		private System.Windows.Forms.Button btn_RightRemove;
		private System.Windows.Forms.Button btn_RightAdd;
		private System.Windows.Forms.Button btn_CrossRemove;
		private System.Windows.Forms.Button btn_CrossAdd;
		private System.Windows.Forms.Button btn_LeftMoveUp;
		private System.Windows.Forms.Button btn_LeftMoveDown;
		private System.Windows.Forms.Button btn_RightMoveDown;
		private System.Windows.Forms.Button btn_RightMoveUp;
		private System.Windows.Forms.Button btn_CrossMoveDown;
		private System.Windows.Forms.Button btn_CrossMoveUp;
		private System.Windows.Forms.Button btn_Refresh;
		private System.Windows.Forms.Button btn_Reset;
		private System.Windows.Forms.Button btn_Save;
		private System.Windows.Forms.Label lbl_LeftHeigh;
		private System.Windows.Forms.Label lbl_RightHeigh;
		private System.Windows.Forms.Label lbl_CrossHeigh1;
	}
}
