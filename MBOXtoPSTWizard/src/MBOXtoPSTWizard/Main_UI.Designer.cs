namespace RalteVik
{
    partial class Main_UI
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_UI));
            this.MainPanel = new System.Windows.Forms.Panel();
            this.count_status_label = new System.Windows.Forms.Label();
            this.Select_Files_Dropdown_box_Clicked_panel_folder = new System.Windows.Forms.PictureBox();
            this.Select_Files_Dropdown_box_Clicked_panel_files = new System.Windows.Forms.PictureBox();
            this.Youtube_box = new System.Windows.Forms.PictureBox();
            this.Google_plus_box = new System.Windows.Forms.PictureBox();
            this.Twitter_Box = new System.Windows.Forms.PictureBox();
            this.Facebook_box = new System.Windows.Forms.PictureBox();
            this.Website_link_box = new System.Windows.Forms.PictureBox();
            this.Convert_Box = new System.Windows.Forms.PictureBox();
            this.Select_Files_Dropdown_box = new System.Windows.Forms.PictureBox();
            this.Select_Files_box = new System.Windows.Forms.PictureBox();
            this.Contact_Support_Box = new System.Windows.Forms.PictureBox();
            this.Select_Files_Dropdown_box_Clicked_panel = new System.Windows.Forms.PictureBox();
            this.Drag_and_Drop_files_box = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buymenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel_folder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel_files)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Youtube_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Google_plus_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Twitter_Box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Facebook_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Website_link_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Convert_Box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Contact_Support_Box)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Drag_and_Drop_files_box)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.count_status_label);
            this.MainPanel.Controls.Add(this.Select_Files_Dropdown_box_Clicked_panel_folder);
            this.MainPanel.Controls.Add(this.Select_Files_Dropdown_box_Clicked_panel_files);
            this.MainPanel.Controls.Add(this.Youtube_box);
            this.MainPanel.Controls.Add(this.Google_plus_box);
            this.MainPanel.Controls.Add(this.Twitter_Box);
            this.MainPanel.Controls.Add(this.Facebook_box);
            this.MainPanel.Controls.Add(this.Website_link_box);
            this.MainPanel.Controls.Add(this.Convert_Box);
            this.MainPanel.Controls.Add(this.Select_Files_Dropdown_box);
            this.MainPanel.Controls.Add(this.Select_Files_box);
            this.MainPanel.Controls.Add(this.Contact_Support_Box);
            this.MainPanel.Controls.Add(this.Select_Files_Dropdown_box_Clicked_panel);
            this.MainPanel.Controls.Add(this.Drag_and_Drop_files_box);
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Location = new System.Drawing.Point(0, 24);
            this.MainPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(800, 601);
            this.MainPanel.TabIndex = 18;
            // 
            // count_status_label
            // 
            this.count_status_label.AutoSize = true;
            this.count_status_label.BackColor = System.Drawing.Color.Transparent;
            this.count_status_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.count_status_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.count_status_label.Location = new System.Drawing.Point(636, 431);
            this.count_status_label.Name = "count_status_label";
            this.count_status_label.Size = new System.Drawing.Size(0, 13);
            this.count_status_label.TabIndex = 13;
            // 
            // Select_Files_Dropdown_box_Clicked_panel_folder
            // 
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.ErrorImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.InitialImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Location = new System.Drawing.Point(273, 409);
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Name = "Select_Files_Dropdown_box_Clicked_panel_folder";
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Size = new System.Drawing.Size(254, 46);
            this.Select_Files_Dropdown_box_Clicked_panel_folder.TabIndex = 12;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.TabStop = false;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
            this.Select_Files_Dropdown_box_Clicked_panel_folder.Click += new System.EventHandler(this.Select_Files_Dropdown_box_Clicked_panel_folder_Click);
            // 
            // Select_Files_Dropdown_box_Clicked_panel_files
            // 
            this.Select_Files_Dropdown_box_Clicked_panel_files.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select_Files_Dropdown_box_Clicked_panel_files.ErrorImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel_files.InitialImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel_files.Location = new System.Drawing.Point(274, 361);
            this.Select_Files_Dropdown_box_Clicked_panel_files.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Select_Files_Dropdown_box_Clicked_panel_files.Name = "Select_Files_Dropdown_box_Clicked_panel_files";
            this.Select_Files_Dropdown_box_Clicked_panel_files.Size = new System.Drawing.Size(253, 46);
            this.Select_Files_Dropdown_box_Clicked_panel_files.TabIndex = 11;
            this.Select_Files_Dropdown_box_Clicked_panel_files.TabStop = false;
            this.Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
            this.Select_Files_Dropdown_box_Clicked_panel_files.Click += new System.EventHandler(this.Select_Files_Dropdown_box_Clicked_panel_files_Click);
            // 
            // Youtube_box
            // 
            this.Youtube_box.BackColor = System.Drawing.Color.Transparent;
            this.Youtube_box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Youtube_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Youtube_box.ErrorImage = null;
            this.Youtube_box.InitialImage = null;
            this.Youtube_box.Location = new System.Drawing.Point(758, 557);
            this.Youtube_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Youtube_box.Name = "Youtube_box";
            this.Youtube_box.Size = new System.Drawing.Size(22, 22);
            this.Youtube_box.TabIndex = 9;
            this.Youtube_box.TabStop = false;
            this.Youtube_box.Click += new System.EventHandler(this.Youtube_box_Click);
            // 
            // Google_plus_box
            // 
            this.Google_plus_box.BackColor = System.Drawing.Color.Transparent;
            this.Google_plus_box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Google_plus_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Google_plus_box.ErrorImage = null;
            this.Google_plus_box.InitialImage = null;
            this.Google_plus_box.Location = new System.Drawing.Point(726, 557);
            this.Google_plus_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Google_plus_box.Name = "Google_plus_box";
            this.Google_plus_box.Size = new System.Drawing.Size(22, 22);
            this.Google_plus_box.TabIndex = 8;
            this.Google_plus_box.TabStop = false;
            this.Google_plus_box.Click += new System.EventHandler(this.Google_plus_box_Click);
            // 
            // Twitter_Box
            // 
            this.Twitter_Box.BackColor = System.Drawing.Color.Transparent;
            this.Twitter_Box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Twitter_Box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Twitter_Box.ErrorImage = null;
            this.Twitter_Box.InitialImage = null;
            this.Twitter_Box.Location = new System.Drawing.Point(694, 557);
            this.Twitter_Box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Twitter_Box.Name = "Twitter_Box";
            this.Twitter_Box.Size = new System.Drawing.Size(21, 22);
            this.Twitter_Box.TabIndex = 7;
            this.Twitter_Box.TabStop = false;
            this.Twitter_Box.Click += new System.EventHandler(this.Twitter_Box_Click);
            // 
            // Facebook_box
            // 
            this.Facebook_box.BackColor = System.Drawing.Color.Transparent;
            this.Facebook_box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Facebook_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Facebook_box.ErrorImage = null;
            this.Facebook_box.InitialImage = null;
            this.Facebook_box.Location = new System.Drawing.Point(660, 557);
            this.Facebook_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Facebook_box.Name = "Facebook_box";
            this.Facebook_box.Size = new System.Drawing.Size(21, 22);
            this.Facebook_box.TabIndex = 6;
            this.Facebook_box.TabStop = false;
            this.Facebook_box.Click += new System.EventHandler(this.Facebook_box_Click);
            // 
            // Website_link_box
            // 
            this.Website_link_box.BackColor = System.Drawing.Color.Transparent;
            this.Website_link_box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Website_link_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Website_link_box.ErrorImage = null;
            this.Website_link_box.InitialImage = null;
            this.Website_link_box.Location = new System.Drawing.Point(21, 560);
            this.Website_link_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Website_link_box.Name = "Website_link_box";
            this.Website_link_box.Size = new System.Drawing.Size(182, 14);
            this.Website_link_box.TabIndex = 5;
            this.Website_link_box.TabStop = false;
            this.Website_link_box.Click += new System.EventHandler(this.Website_link_box_Click);
            // 
            // Convert_Box
            // 
            this.Convert_Box.BackColor = System.Drawing.Color.Transparent;
            this.Convert_Box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Convert_Box.ErrorImage = null;
            this.Convert_Box.InitialImage = null;
            this.Convert_Box.Location = new System.Drawing.Point(297, 466);
            this.Convert_Box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Convert_Box.Name = "Convert_Box";
            this.Convert_Box.Size = new System.Drawing.Size(207, 42);
            this.Convert_Box.TabIndex = 4;
            this.Convert_Box.TabStop = false;
            this.Convert_Box.Click += new System.EventHandler(this.Convert_Box_Click);
            // 
            // Select_Files_Dropdown_box
            // 
            this.Select_Files_Dropdown_box.BackColor = System.Drawing.Color.Transparent;
            this.Select_Files_Dropdown_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select_Files_Dropdown_box.ErrorImage = null;
            this.Select_Files_Dropdown_box.InitialImage = null;
            this.Select_Files_Dropdown_box.Location = new System.Drawing.Point(496, 313);
            this.Select_Files_Dropdown_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Select_Files_Dropdown_box.Name = "Select_Files_Dropdown_box";
            this.Select_Files_Dropdown_box.Size = new System.Drawing.Size(35, 44);
            this.Select_Files_Dropdown_box.TabIndex = 3;
            this.Select_Files_Dropdown_box.TabStop = false;
            this.Select_Files_Dropdown_box.Click += new System.EventHandler(this.Select_Files_Dropdown_box_Click);
            // 
            // Select_Files_box
            // 
            this.Select_Files_box.BackColor = System.Drawing.Color.Transparent;
            this.Select_Files_box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select_Files_box.ErrorImage = null;
            this.Select_Files_box.InitialImage = null;
            this.Select_Files_box.Location = new System.Drawing.Point(270, 313);
            this.Select_Files_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Select_Files_box.Name = "Select_Files_box";
            this.Select_Files_box.Size = new System.Drawing.Size(223, 44);
            this.Select_Files_box.TabIndex = 2;
            this.Select_Files_box.TabStop = false;
            this.Select_Files_box.Click += new System.EventHandler(this.Select_Files_box_Click);
            // 
            // Contact_Support_Box
            // 
            this.Contact_Support_Box.BackColor = System.Drawing.Color.Transparent;
            this.Contact_Support_Box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Contact_Support_Box.ErrorImage = null;
            this.Contact_Support_Box.InitialImage = null;
            this.Contact_Support_Box.Location = new System.Drawing.Point(651, 22);
            this.Contact_Support_Box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Contact_Support_Box.Name = "Contact_Support_Box";
            this.Contact_Support_Box.Size = new System.Drawing.Size(126, 30);
            this.Contact_Support_Box.TabIndex = 0;
            this.Contact_Support_Box.TabStop = false;
            this.Contact_Support_Box.Click += new System.EventHandler(this.Contact_Support_Box_Click);
            // 
            // Select_Files_Dropdown_box_Clicked_panel
            // 
            this.Select_Files_Dropdown_box_Clicked_panel.BackColor = System.Drawing.Color.Transparent;
            this.Select_Files_Dropdown_box_Clicked_panel.ErrorImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel.InitialImage = null;
            this.Select_Files_Dropdown_box_Clicked_panel.Location = new System.Drawing.Point(270, 361);
            this.Select_Files_Dropdown_box_Clicked_panel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Select_Files_Dropdown_box_Clicked_panel.Name = "Select_Files_Dropdown_box_Clicked_panel";
            this.Select_Files_Dropdown_box_Clicked_panel.Size = new System.Drawing.Size(261, 102);
            this.Select_Files_Dropdown_box_Clicked_panel.TabIndex = 10;
            this.Select_Files_Dropdown_box_Clicked_panel.TabStop = false;
            this.Select_Files_Dropdown_box_Clicked_panel.Visible = false;
            // 
            // Drag_and_Drop_files_box
            // 
            this.Drag_and_Drop_files_box.BackColor = System.Drawing.Color.Transparent;
            this.Drag_and_Drop_files_box.Cursor = System.Windows.Forms.Cursors.NoMove2D;
            this.Drag_and_Drop_files_box.ErrorImage = null;
            this.Drag_and_Drop_files_box.InitialImage = null;
            this.Drag_and_Drop_files_box.Location = new System.Drawing.Point(23, 226);
            this.Drag_and_Drop_files_box.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Drag_and_Drop_files_box.Name = "Drag_and_Drop_files_box";
            this.Drag_and_Drop_files_box.Size = new System.Drawing.Size(754, 192);
            this.Drag_and_Drop_files_box.TabIndex = 1;
            this.Drag_and_Drop_files_box.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.buymenuitem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 17;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFilesToolStripMenuItem,
            this.openFolderToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openFilesToolStripMenuItem
            // 
            this.openFilesToolStripMenuItem.Image = RalteVik.Properties.Resources.file;
            this.openFilesToolStripMenuItem.Name = "openFilesToolStripMenuItem";
            this.openFilesToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.openFilesToolStripMenuItem.Text = "Open File(s)";
            this.openFilesToolStripMenuItem.Click += new System.EventHandler(this.openFilesToolStripMenuItem_Click_1);
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Image = RalteVik.Properties.Resources.folder;
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.openFolderToolStripMenuItem.Text = "Open Folder";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.exitToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // buymenuitem
            // 
            this.buymenuitem.Name = "buymenuitem";
            this.buymenuitem.Size = new System.Drawing.Size(37, 20);
            this.buymenuitem.Text = "Buy";
            this.buymenuitem.Click += new System.EventHandler(this.buymenuitem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpContentToolStripMenuItem
            // 
            this.helpContentToolStripMenuItem.Image = RalteVik.Properties.Resources.help_content;
            this.helpContentToolStripMenuItem.Name = "helpContentToolStripMenuItem";
            this.helpContentToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.helpContentToolStripMenuItem.Text = "Help Contents";
            this.helpContentToolStripMenuItem.Click += new System.EventHandler(this.helpContentToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = RalteVik.Properties.Resources.About_us;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = "About Us";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Main_UI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.menuStrip1);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Name = "Main_UI";
            this.Size = new System.Drawing.Size(800, 625);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Main_UI_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Main_UI_DragEnter);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel_folder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel_files)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Youtube_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Google_plus_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Twitter_Box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Facebook_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Website_link_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Convert_Box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Contact_Support_Box)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select_Files_Dropdown_box_Clicked_panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Drag_and_Drop_files_box)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
      
        #endregion

        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.PictureBox Select_Files_Dropdown_box_Clicked_panel_folder;
        private System.Windows.Forms.PictureBox Select_Files_Dropdown_box_Clicked_panel_files;
        private System.Windows.Forms.PictureBox Select_Files_Dropdown_box_Clicked_panel;
        private System.Windows.Forms.PictureBox Youtube_box;
        private System.Windows.Forms.PictureBox Google_plus_box;
        private System.Windows.Forms.PictureBox Twitter_Box;
        private System.Windows.Forms.PictureBox Facebook_box;
        private System.Windows.Forms.PictureBox Website_link_box;
        private System.Windows.Forms.PictureBox Convert_Box;
        private System.Windows.Forms.PictureBox Select_Files_Dropdown_box;
        private System.Windows.Forms.PictureBox Select_Files_box;
        private System.Windows.Forms.PictureBox Drag_and_Drop_files_box;
        private System.Windows.Forms.PictureBox Contact_Support_Box;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buymenuitem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label count_status_label;
        private System.Windows.Forms.ToolStripMenuItem helpContentToolStripMenuItem;
    }
}
