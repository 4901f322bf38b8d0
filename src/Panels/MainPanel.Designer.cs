namespace App.Panels
{
    partial class MainPanel
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定してください。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("全て");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("未分類");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MainSplit = new System.Windows.Forms.SplitContainer();
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.LeftSplit = new System.Windows.Forms.SplitContainer();
            this.CategoryList = new Common.UserControls.ListPanel();
            this.FolderView = new System.Windows.Forms.TreeView();
            this.TreeViewCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddFolderItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteFolderItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SortItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSplit = new System.Windows.Forms.SplitContainer();
            this.ItemList = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastUpdate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Favorite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailPanel = new System.Windows.Forms.Panel();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.SettingBtn = new System.Windows.Forms.Button();
            this.NewItemBtn = new System.Windows.Forms.Button();
            this.LockBtn = new System.Windows.Forms.Button();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.NewItemCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LoginItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WalletItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IdentityItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LockTimer = new System.Windows.Forms.Timer(this.components);
            this.SearchTxt = new System.Windows.Forms.TextBox();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.DetailCtl = new App.UserControls.DetailListControl();
            ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).BeginInit();
            this.MainSplit.Panel1.SuspendLayout();
            this.MainSplit.Panel2.SuspendLayout();
            this.MainSplit.SuspendLayout();
            this.LeftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftSplit)).BeginInit();
            this.LeftSplit.Panel1.SuspendLayout();
            this.LeftSplit.Panel2.SuspendLayout();
            this.LeftSplit.SuspendLayout();
            this.TreeViewCM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemSplit)).BeginInit();
            this.ItemSplit.Panel1.SuspendLayout();
            this.ItemSplit.Panel2.SuspendLayout();
            this.ItemSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemList)).BeginInit();
            this.DetailPanel.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.NewItemCM.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainSplit
            // 
            this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplit.Location = new System.Drawing.Point(0, 40);
            this.MainSplit.Name = "MainSplit";
            // 
            // MainSplit.Panel1
            // 
            this.MainSplit.Panel1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.MainSplit.Panel1.Controls.Add(this.LeftPanel);
            this.MainSplit.Panel1MinSize = 200;
            // 
            // MainSplit.Panel2
            // 
            this.MainSplit.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(187)))), ((int)(((byte)(255)))));
            this.MainSplit.Panel2.Controls.Add(this.ItemSplit);
            this.MainSplit.Panel2MinSize = 200;
            this.MainSplit.Size = new System.Drawing.Size(1008, 650);
            this.MainSplit.SplitterDistance = 200;
            this.MainSplit.SplitterWidth = 3;
            this.MainSplit.TabIndex = 2;
            // 
            // LeftPanel
            // 
            this.LeftPanel.Controls.Add(this.LeftSplit);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(200, 650);
            this.LeftPanel.TabIndex = 0;
            // 
            // LeftSplit
            // 
            this.LeftSplit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LeftSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.LeftSplit.IsSplitterFixed = true;
            this.LeftSplit.Location = new System.Drawing.Point(0, 0);
            this.LeftSplit.Name = "LeftSplit";
            this.LeftSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // LeftSplit.Panel1
            // 
            this.LeftSplit.Panel1.Controls.Add(this.CategoryList);
            // 
            // LeftSplit.Panel2
            // 
            this.LeftSplit.Panel2.Controls.Add(this.FolderView);
            this.LeftSplit.Size = new System.Drawing.Size(200, 650);
            this.LeftSplit.SplitterDistance = 124;
            this.LeftSplit.SplitterWidth = 3;
            this.LeftSplit.TabIndex = 0;
            // 
            // CategoryList
            // 
            this.CategoryList.AutoScroll = true;
            this.CategoryList.BackColor = System.Drawing.Color.White;
            this.CategoryList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CategoryList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CategoryList.Location = new System.Drawing.Point(0, 0);
            this.CategoryList.Name = "CategoryList";
            this.CategoryList.SelectedIndex = -1;
            this.CategoryList.SelectType = Common.UserControls.ItemSelectType.Single;
            this.CategoryList.Size = new System.Drawing.Size(198, 122);
            this.CategoryList.TabIndex = 0;
            this.CategoryList.SelectedIndexChanged += new Common.UserControls.ListPanel.SelectedIndexChangedDelegate(this.CategoryList_SelectedIndexChanged);
            // 
            // FolderView
            // 
            this.FolderView.AllowDrop = true;
            this.FolderView.ContextMenuStrip = this.TreeViewCM;
            this.FolderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FolderView.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FolderView.FullRowSelect = true;
            this.FolderView.HideSelection = false;
            this.FolderView.LabelEdit = true;
            this.FolderView.Location = new System.Drawing.Point(0, 0);
            this.FolderView.Name = "FolderView";
            treeNode1.Name = "All";
            treeNode1.Text = "全て";
            treeNode2.Name = "Unassigned";
            treeNode2.Text = "未分類";
            this.FolderView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.FolderView.ShowLines = false;
            this.FolderView.Size = new System.Drawing.Size(198, 521);
            this.FolderView.TabIndex = 0;
            this.FolderView.Visible = false;
            this.FolderView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FolderView_AfterSelect);
            this.FolderView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FolderView_MouseDown);
            // 
            // TreeViewCM
            // 
            this.TreeViewCM.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TreeViewCM.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TreeViewCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddFolderItem,
            this.DeleteFolderItem,
            this.SortItem});
            this.TreeViewCM.Name = "NewItemCM";
            this.TreeViewCM.Size = new System.Drawing.Size(193, 88);
            // 
            // AddFolderItem
            // 
            this.AddFolderItem.Name = "AddFolderItem";
            this.AddFolderItem.Size = new System.Drawing.Size(192, 28);
            this.AddFolderItem.Text = "フォルダを追加";
            this.AddFolderItem.Click += new System.EventHandler(this.AddFolderItem_Click);
            // 
            // DeleteFolderItem
            // 
            this.DeleteFolderItem.Name = "DeleteFolderItem";
            this.DeleteFolderItem.Size = new System.Drawing.Size(192, 28);
            this.DeleteFolderItem.Text = "フォルダを削除";
            this.DeleteFolderItem.Click += new System.EventHandler(this.DeleteFolderItem_Click);
            // 
            // SortItem
            // 
            this.SortItem.Name = "SortItem";
            this.SortItem.Size = new System.Drawing.Size(192, 28);
            this.SortItem.Text = "並び替え";
            this.SortItem.Click += new System.EventHandler(this.SortItem_Click);
            // 
            // ItemSplit
            // 
            this.ItemSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemSplit.Location = new System.Drawing.Point(0, 0);
            this.ItemSplit.Name = "ItemSplit";
            this.ItemSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ItemSplit.Panel1
            // 
            this.ItemSplit.Panel1.Controls.Add(this.ItemList);
            // 
            // ItemSplit.Panel2
            // 
            this.ItemSplit.Panel2.Controls.Add(this.DetailPanel);
            this.ItemSplit.Size = new System.Drawing.Size(805, 650);
            this.ItemSplit.SplitterDistance = 268;
            this.ItemSplit.SplitterWidth = 1;
            this.ItemSplit.TabIndex = 0;
            // 
            // ItemList
            // 
            this.ItemList.AllowUserToAddRows = false;
            this.ItemList.AllowUserToDeleteRows = false;
            this.ItemList.AllowUserToResizeRows = false;
            this.ItemList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ItemList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.Icon,
            this.Title,
            this.LastUpdate,
            this.Type,
            this.Favorite});
            this.ItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemList.Location = new System.Drawing.Point(0, 0);
            this.ItemList.MultiSelect = false;
            this.ItemList.Name = "ItemList";
            this.ItemList.ReadOnly = true;
            this.ItemList.RowHeadersVisible = false;
            this.ItemList.RowTemplate.Height = 21;
            this.ItemList.RowTemplate.ReadOnly = true;
            this.ItemList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ItemList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ItemList.Size = new System.Drawing.Size(805, 268);
            this.ItemList.TabIndex = 0;
            this.ItemList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ItemList_CellDoubleClick);
            this.ItemList.SelectionChanged += new System.EventHandler(this.ItemList_SelectionChanged);
            this.ItemList.Sorted += new System.EventHandler(this.ItemList_Sorted);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "id";
            this.ID.Frozen = true;
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // Icon
            // 
            this.Icon.DataPropertyName = "icon";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = null;
            this.Icon.DefaultCellStyle = dataGridViewCellStyle1;
            this.Icon.Frozen = true;
            this.Icon.HeaderText = "I";
            this.Icon.MinimumWidth = 20;
            this.Icon.Name = "Icon";
            this.Icon.ReadOnly = true;
            this.Icon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Icon.Width = 20;
            // 
            // Title
            // 
            this.Title.DataPropertyName = "title";
            this.Title.Frozen = true;
            this.Title.HeaderText = "タイトル";
            this.Title.MinimumWidth = 100;
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            this.Title.Width = 500;
            // 
            // LastUpdate
            // 
            this.LastUpdate.DataPropertyName = "lastupdate";
            this.LastUpdate.Frozen = true;
            this.LastUpdate.HeaderText = "最終更新日時";
            this.LastUpdate.MinimumWidth = 120;
            this.LastUpdate.Name = "LastUpdate";
            this.LastUpdate.ReadOnly = true;
            this.LastUpdate.Width = 120;
            // 
            // Type
            // 
            this.Type.DataPropertyName = "type";
            this.Type.Frozen = true;
            this.Type.HeaderText = "T";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Visible = false;
            // 
            // Favorite
            // 
            this.Favorite.DataPropertyName = "favorite";
            this.Favorite.Frozen = true;
            this.Favorite.HeaderText = "F";
            this.Favorite.Name = "Favorite";
            this.Favorite.ReadOnly = true;
            this.Favorite.Visible = false;
            // 
            // DetailPanel
            // 
            this.DetailPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.DetailPanel.Controls.Add(this.DetailCtl);
            this.DetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailPanel.Location = new System.Drawing.Point(0, 0);
            this.DetailPanel.Name = "DetailPanel";
            this.DetailPanel.Size = new System.Drawing.Size(805, 381);
            this.DetailPanel.TabIndex = 0;
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.TopPanel.Controls.Add(this.ClearBtn);
            this.TopPanel.Controls.Add(this.SearchTxt);
            this.TopPanel.Controls.Add(this.SettingBtn);
            this.TopPanel.Controls.Add(this.NewItemBtn);
            this.TopPanel.Controls.Add(this.LockBtn);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(1008, 40);
            this.TopPanel.TabIndex = 1;
            // 
            // SettingBtn
            // 
            this.SettingBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.SettingBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SettingBtn.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SettingBtn.Location = new System.Drawing.Point(300, 0);
            this.SettingBtn.Name = "SettingBtn";
            this.SettingBtn.Size = new System.Drawing.Size(150, 40);
            this.SettingBtn.TabIndex = 2;
            this.SettingBtn.TabStop = false;
            this.SettingBtn.Text = "設定";
            this.SettingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this.SettingBtn, "設定(Ctrl+P)");
            this.SettingBtn.UseVisualStyleBackColor = true;
            this.SettingBtn.Click += new System.EventHandler(this.SettingBtn_Click);
            // 
            // NewItemBtn
            // 
            this.NewItemBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.NewItemBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.NewItemBtn.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.NewItemBtn.Location = new System.Drawing.Point(150, 0);
            this.NewItemBtn.Name = "NewItemBtn";
            this.NewItemBtn.Size = new System.Drawing.Size(150, 40);
            this.NewItemBtn.TabIndex = 1;
            this.NewItemBtn.TabStop = false;
            this.NewItemBtn.Text = "新規作成";
            this.NewItemBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this.NewItemBtn, "新規作成(Ctrl+N)");
            this.NewItemBtn.UseVisualStyleBackColor = true;
            this.NewItemBtn.Click += new System.EventHandler(this.NewItemBtn_Click);
            // 
            // LockBtn
            // 
            this.LockBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.LockBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.LockBtn.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LockBtn.Location = new System.Drawing.Point(0, 0);
            this.LockBtn.Name = "LockBtn";
            this.LockBtn.Size = new System.Drawing.Size(150, 40);
            this.LockBtn.TabIndex = 0;
            this.LockBtn.TabStop = false;
            this.LockBtn.Text = "ロック";
            this.LockBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this.LockBtn, "ロック(Ctrl+L)");
            this.LockBtn.UseVisualStyleBackColor = true;
            this.LockBtn.Click += new System.EventHandler(this.LockBtn_Click);
            // 
            // NewItemCM
            // 
            this.NewItemCM.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.NewItemCM.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.NewItemCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoginItem,
            this.WalletItem,
            this.IdentityItem});
            this.NewItemCM.Name = "NewItemCM";
            this.NewItemCM.Size = new System.Drawing.Size(180, 100);
            // 
            // LoginItem
            // 
            this.LoginItem.Name = "LoginItem";
            this.LoginItem.Size = new System.Drawing.Size(179, 32);
            this.LoginItem.Text = "ログイン";
            this.LoginItem.Click += new System.EventHandler(this.LoginItem_Click);
            // 
            // WalletItem
            // 
            this.WalletItem.Name = "WalletItem";
            this.WalletItem.Size = new System.Drawing.Size(179, 32);
            this.WalletItem.Text = "ウォレット";
            this.WalletItem.Click += new System.EventHandler(this.WalletItem_Click);
            // 
            // IdentityItem
            // 
            this.IdentityItem.Name = "IdentityItem";
            this.IdentityItem.Size = new System.Drawing.Size(179, 32);
            this.IdentityItem.Text = "個人情報";
            this.IdentityItem.Click += new System.EventHandler(this.IdentityItem_Click);
            // 
            // LockTimer
            // 
            this.LockTimer.Tick += new System.EventHandler(this.LockTimer_Tick);
            // 
            // SearchTxt
            // 
            this.SearchTxt.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.SearchTxt.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SearchTxt.Location = new System.Drawing.Point(626, 3);
            this.SearchTxt.Name = "SearchTxt";
            this.SearchTxt.Size = new System.Drawing.Size(336, 36);
            this.SearchTxt.TabIndex = 3;
            this.SearchTxt.TextChanged += new System.EventHandler(this.SearchTxt_TextChanged);
            // 
            // ClearBtn
            // 
            this.ClearBtn.FlatAppearance.BorderSize = 0;
            this.ClearBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ClearBtn.Location = new System.Drawing.Point(968, 12);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(20, 20);
            this.ClearBtn.TabIndex = 4;
            this.ClearBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // DetailCtl
            // 
            this.DetailCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailCtl.Location = new System.Drawing.Point(0, 0);
            this.DetailCtl.Name = "DetailCtl";
            this.DetailCtl.Size = new System.Drawing.Size(805, 381);
            this.DetailCtl.TabIndex = 0;
            this.DetailCtl.FavoriteChanged += new App.UserControls.DetailListControl.FavoriteChangedDelegate(this.DetailCtl_FavoriteChanged);
            this.DetailCtl.EditBtnClicked += new System.EventHandler(this.DetailCtl_EditBtnClicked);
            this.DetailCtl.DeleteBtnClicked += new System.EventHandler(this.DetailCtl_DeleteBtnClicked);
            // 
            // MainPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackButtonVisible = false;
            this.Controls.Add(this.MainSplit);
            this.Controls.Add(this.TopPanel);
            this.Name = "MainPanel";
            this.Controls.SetChildIndex(this.TopPanel, 0);
            this.Controls.SetChildIndex(this.MainSplit, 0);
            this.Controls.SetChildIndex(this.BackBtn, 0);
            this.MainSplit.Panel1.ResumeLayout(false);
            this.MainSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainSplit)).EndInit();
            this.MainSplit.ResumeLayout(false);
            this.LeftPanel.ResumeLayout(false);
            this.LeftSplit.Panel1.ResumeLayout(false);
            this.LeftSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LeftSplit)).EndInit();
            this.LeftSplit.ResumeLayout(false);
            this.TreeViewCM.ResumeLayout(false);
            this.ItemSplit.Panel1.ResumeLayout(false);
            this.ItemSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ItemSplit)).EndInit();
            this.ItemSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ItemList)).EndInit();
            this.DetailPanel.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.NewItemCM.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected Common.Data.IntervalTimerInfo m_autolocktimer = new Common.Data.IntervalTimerInfo();
        private System.Windows.Forms.SplitContainer MainSplit;
        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Panel LeftPanel;
        private System.Windows.Forms.SplitContainer LeftSplit;
        private System.Windows.Forms.Button LockBtn;
        private System.Windows.Forms.Button NewItemBtn;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ContextMenuStrip NewItemCM;
        private System.Windows.Forms.ToolStripMenuItem LoginItem;
        private System.Windows.Forms.Button SettingBtn;
        private System.Windows.Forms.ToolStripMenuItem WalletItem;
        private System.Windows.Forms.ToolStripMenuItem IdentityItem;
        private Common.UserControls.ListPanel CategoryList;
        private System.Windows.Forms.SplitContainer ItemSplit;
        private System.Windows.Forms.DataGridView ItemList;
        private System.Windows.Forms.Panel DetailPanel;
        private App.UserControls.DetailListControl DetailCtl;
        private System.Windows.Forms.Timer LockTimer;
        private System.Windows.Forms.TreeView FolderView;
        private System.Windows.Forms.ContextMenuStrip TreeViewCM;
        private System.Windows.Forms.ToolStripMenuItem AddFolderItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteFolderItem;
        private System.Windows.Forms.ToolStripMenuItem SortItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewImageColumn Icon;
        private System.Windows.Forms.DataGridViewTextBoxColumn Title;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastUpdate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn Favorite;
        private System.Windows.Forms.TextBox SearchTxt;
        private System.Windows.Forms.Button ClearBtn;

        protected System.Windows.Forms.BindingSource m_bind = new System.Windows.Forms.BindingSource();
    }
}
