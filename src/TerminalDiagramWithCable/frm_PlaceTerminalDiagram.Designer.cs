namespace Eplan.EplAddin.Addin1.TerminalDiagramWithCable
{
    partial class frm_PlaceTerminalDiagram
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_sltPanel = new System.Windows.Forms.Label();
            this.CB_PanelList = new System.Windows.Forms.ComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lst_NotPlacedDevices = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.tp_Rails = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btn_AddRail = new System.Windows.Forms.Button();
            this.btn_DeleteRail = new System.Windows.Forms.Button();
            this.btn_PlaceOnPage = new System.Windows.Forms.Button();
            this.btn_AutoDraw = new System.Windows.Forms.Button();
            this.tp_Columns = new System.Windows.Forms.TabPage();
            this.dgv_Properties = new System.Windows.Forms.DataGridView();
            this.col_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_IsShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_TextHeigh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Width = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_SaveSettings = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.tp_Rails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tp_Columns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_sltPanel
            // 
            this.lbl_sltPanel.AutoSize = true;
            this.lbl_sltPanel.Location = new System.Drawing.Point(17, 20);
            this.lbl_sltPanel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbl_sltPanel.Name = "lbl_sltPanel";
            this.lbl_sltPanel.Size = new System.Drawing.Size(130, 24);
            this.lbl_sltPanel.TabIndex = 3;
            this.lbl_sltPanel.Text = "选择屏柜：";
            // 
            // CB_PanelList
            // 
            this.CB_PanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_PanelList.FormattingEnabled = true;
            this.CB_PanelList.Location = new System.Drawing.Point(216, 12);
            this.CB_PanelList.Margin = new System.Windows.Forms.Padding(6);
            this.CB_PanelList.Name = "CB_PanelList";
            this.CB_PanelList.Size = new System.Drawing.Size(1300, 32);
            this.CB_PanelList.TabIndex = 2;
            this.CB_PanelList.SelectedIndexChanged += new System.EventHandler(this.CB_PanelList_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(13, 60);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lst_NotPlacedDevices);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1560, 1100);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 7;
            // 
            // lst_NotPlacedDevices
            // 
            this.lst_NotPlacedDevices.AllowDrop = true;
            this.lst_NotPlacedDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lst_NotPlacedDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lst_NotPlacedDevices.FullRowSelect = true;
            this.lst_NotPlacedDevices.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_NotPlacedDevices.HideSelection = false;
            this.lst_NotPlacedDevices.Margin = new System.Windows.Forms.Padding(4);
            this.lst_NotPlacedDevices.Name = "lst_NotPlacedDevices";
            this.lst_NotPlacedDevices.TabIndex = 7;
            this.lst_NotPlacedDevices.UseCompatibleStateImageBehavior = false;
            this.lst_NotPlacedDevices.View = System.Windows.Forms.View.List;
            this.lst_NotPlacedDevices.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lst_NotPlacedDevices_ItemDrag);
            this.lst_NotPlacedDevices.DragDrop += new System.Windows.Forms.DragEventHandler(this.lst_NotPlacedDevices_DragDrop);
            this.lst_NotPlacedDevices.DragEnter += new System.Windows.Forms.DragEventHandler(this.lst_NotPlacedDevices_DragEnter);
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.tp_Rails);
            this.TabControl1.Controls.Add(this.tp_Columns);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.ItemSize = new System.Drawing.Size(108, 35);
            this.TabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.TabIndex = 4;
            // 
            // tp_Rails
            // 
            this.tp_Rails.Controls.Add(this.splitContainer2);
            this.tp_Rails.Margin = new System.Windows.Forms.Padding(4);
            this.tp_Rails.Name = "tp_Rails";
            this.tp_Rails.Padding = new System.Windows.Forms.Padding(4);
            this.tp_Rails.TabIndex = 0;
            this.tp_Rails.Text = "导轨布置";
            this.tp_Rails.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.btn_AddRail);
            this.splitContainer2.Panel1.Controls.Add(this.btn_DeleteRail);
            this.splitContainer2.Panel1.Controls.Add(this.btn_PlaceOnPage);
            this.splitContainer2.Panel1.Controls.Add(this.btn_AutoDraw);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Size = new System.Drawing.Size(1170, 1040);
            this.splitContainer2.SplitterDistance = 60;
            this.splitContainer2.TabIndex = 0;
            // 
            // btn_AddRail
            // 
            this.btn_AddRail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_AddRail.Location = new System.Drawing.Point(24, 8);
            this.btn_AddRail.Margin = new System.Windows.Forms.Padding(6);
            this.btn_AddRail.Name = "btn_AddRail";
            this.btn_AddRail.Size = new System.Drawing.Size(112, 48);
            this.btn_AddRail.TabIndex = 25;
            this.btn_AddRail.Text = "增加导轨";
            this.btn_AddRail.UseVisualStyleBackColor = true;
            this.btn_AddRail.Click += new System.EventHandler(this.btn_AddRail_Click);
            // 
            // btn_DeleteRail
            // 
            this.btn_DeleteRail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_DeleteRail.Location = new System.Drawing.Point(144, 8);
            this.btn_DeleteRail.Margin = new System.Windows.Forms.Padding(6);
            this.btn_DeleteRail.Name = "btn_DeleteRail";
            this.btn_DeleteRail.Size = new System.Drawing.Size(184, 48);
            this.btn_DeleteRail.TabIndex = 26;
            this.btn_DeleteRail.Text = "删除未勾选导轨";
            this.btn_DeleteRail.UseVisualStyleBackColor = true;
            this.btn_DeleteRail.Click += new System.EventHandler(this.btn_DeleteRail_Click);
            // 
            // btn_PlaceOnPage
            // 
            this.btn_PlaceOnPage.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_PlaceOnPage.Location = new System.Drawing.Point(336, 8);
            this.btn_PlaceOnPage.Margin = new System.Windows.Forms.Padding(6);
            this.btn_PlaceOnPage.Name = "btn_PlaceOnPage";
            this.btn_PlaceOnPage.Size = new System.Drawing.Size(112, 48);
            this.btn_PlaceOnPage.TabIndex = 27;
            this.btn_PlaceOnPage.Text = "放置到页";
            this.btn_PlaceOnPage.UseVisualStyleBackColor = true;
            this.btn_PlaceOnPage.Click += new System.EventHandler(this.btn_PlaceOnPage_Click);
            // 
            // btn_AutoDraw
            // 
            this.btn_AutoDraw.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_AutoDraw.Location = new System.Drawing.Point(456, 8);
            this.btn_AutoDraw.Margin = new System.Windows.Forms.Padding(6);
            this.btn_AutoDraw.Name = "btn_AutoDraw";
            this.btn_AutoDraw.Size = new System.Drawing.Size(184, 48);
            this.btn_AutoDraw.TabIndex = 28;
            this.btn_AutoDraw.Text = "生成端子排图页";
            this.btn_AutoDraw.UseVisualStyleBackColor = true;
            this.btn_AutoDraw.Click += new System.EventHandler(this.btn_AutoDraw_Click);
            // 
            // tp_Columns
            // 
            this.tp_Columns.Controls.Add(this.dgv_Properties);
            this.tp_Columns.Controls.Add(this.btn_SaveSettings);
            this.tp_Columns.Margin = new System.Windows.Forms.Padding(4);
            this.tp_Columns.Name = "tp_Columns";
            this.tp_Columns.Padding = new System.Windows.Forms.Padding(4);
            this.tp_Columns.TabIndex = 1;
            this.tp_Columns.Text = "列设置";
            this.tp_Columns.UseVisualStyleBackColor = true;
            // 
            // dgv_Properties
            // 
            this.dgv_Properties.AllowUserToAddRows = false;
            this.dgv_Properties.AllowUserToDeleteRows = false;
            this.dgv_Properties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_Name,
            this.col_IsShow,
            this.col_TextHeigh,
            this.col_Width});
            this.dgv_Properties.Location = new System.Drawing.Point(24, 24);
            this.dgv_Properties.Name = "dgv_Properties";
            this.dgv_Properties.RowHeadersVisible = false;
            this.dgv_Properties.Size = new System.Drawing.Size(820, 300);
            this.dgv_Properties.TabIndex = 0;
            // 
            // col_Name
            // 
            this.col_Name.HeaderText = "列";
            this.col_Name.Name = "col_Name";
            this.col_Name.ReadOnly = true;
            this.col_Name.Width = 200;
            // 
            // col_IsShow
            // 
            this.col_IsShow.HeaderText = "显示";
            this.col_IsShow.Name = "col_IsShow";
            this.col_IsShow.Width = 120;
            // 
            // col_TextHeigh
            // 
            this.col_TextHeigh.HeaderText = "字高";
            this.col_TextHeigh.Name = "col_TextHeigh";
            this.col_TextHeigh.Width = 200;
            // 
            // col_Width
            // 
            this.col_Width.HeaderText = "宽度";
            this.col_Width.Name = "col_Width";
            this.col_Width.Width = 200;
            // 
            // btn_SaveSettings
            // 
            this.btn_SaveSettings.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_SaveSettings.Location = new System.Drawing.Point(24, 340);
            this.btn_SaveSettings.Margin = new System.Windows.Forms.Padding(6);
            this.btn_SaveSettings.Name = "btn_SaveSettings";
            this.btn_SaveSettings.Size = new System.Drawing.Size(154, 48);
            this.btn_SaveSettings.TabIndex = 1;
            this.btn_SaveSettings.Text = "保存设置";
            this.btn_SaveSettings.UseVisualStyleBackColor = true;
            this.btn_SaveSettings.Click += new System.EventHandler(this.btn_SaveSettings_Click);
            // 
            // frm_PlaceTerminalDiagram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1590, 1180);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.lbl_sltPanel);
            this.Controls.Add(this.CB_PanelList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frm_PlaceTerminalDiagram";
            this.Text = "端子排图";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_PlaceTerminalDiagram_FormClosed);
            this.Load += new System.EventHandler(this.frm_PlaceTerminalDiagram_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.TabControl1.ResumeLayout(false);
            this.tp_Rails.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tp_Columns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_sltPanel;
        private System.Windows.Forms.ComboBox CB_PanelList;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.ListView lst_NotPlacedDevices;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.TabControl TabControl1;
        private System.Windows.Forms.TabPage tp_Rails;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button btn_AddRail;
        private System.Windows.Forms.Button btn_DeleteRail;
        private System.Windows.Forms.Button btn_PlaceOnPage;
        private System.Windows.Forms.Button btn_AutoDraw;
        private System.Windows.Forms.TabPage tp_Columns;
        private System.Windows.Forms.DataGridView dgv_Properties;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_Name;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_IsShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_TextHeigh;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_Width;
        private System.Windows.Forms.Button btn_SaveSettings;
    }
}
