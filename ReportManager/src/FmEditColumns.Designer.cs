using ReportManager.Properties;

namespace ReportManager
{
partial class FmEditColumns
{
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    
	private System.Windows.Forms.CheckedListBox checkedListBox_col;
	private System.Windows.Forms.Button button_ok;
	private System.Windows.Forms.Button button_cancel;
	private System.Windows.Forms.PropertyGrid propertyGrid_col;
	private System.Windows.Forms.Button button_up;
	private System.Windows.Forms.Button button_down;

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmEditColumns));
            this.checkedListBox_col = new System.Windows.Forms.CheckedListBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.propertyGrid_col = new System.Windows.Forms.PropertyGrid();
            this.button_up = new System.Windows.Forms.Button();
            this.button_down = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkedListBox_col
            // 
            this.checkedListBox_col.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBox_col, "checkedListBox_col");
            this.checkedListBox_col.Name = "checkedListBox_col";
            this.checkedListBox_col.SelectedIndexChanged += new System.EventHandler(this.checkedListBox_col_SelectedIndexChanged);
            this.checkedListBox_col.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_col_ItemCheck);
            // 
            // button_ok
            // 
            this.button_ok.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.button_ok.AllowDrop = true;
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.Name = "button_ok";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // propertyGrid_col
            // 
            resources.ApplyResources(this.propertyGrid_col, "propertyGrid_col");
            this.propertyGrid_col.Name = "propertyGrid_col";
            this.propertyGrid_col.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid_col.ToolbarVisible = false;
            this.propertyGrid_col.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_col_PropertyValueChanged);
            // 
            // button_up
            // 
            resources.ApplyResources(this.button_up, "button_up");
            this.button_up.BackgroundImage = global::ReportManager.Properties.Resources.up;
            this.button_up.Name = "button_up";
            this.button_up.UseVisualStyleBackColor = true;
            this.button_up.Click += new System.EventHandler(this.button_up_Click);
            // 
            // button_down
            // 
            this.button_down.BackgroundImage = global::ReportManager.Properties.Resources.down;
            resources.ApplyResources(this.button_down, "button_down");
            this.button_down.Name = "button_down";
            this.button_down.UseVisualStyleBackColor = true;
            this.button_down.Click += new System.EventHandler(this.button_down_Click);
            // 
            // FmEditColumns
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_down);
            this.Controls.Add(this.button_up);
            this.Controls.Add(this.propertyGrid_col);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.checkedListBox_col);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmEditColumns";
            this.Load += new System.EventHandler(this.FmEditColumns_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

    #endregion
}
}
