/*
 * Edits a copy of the owner window's team list, one name and URL per row, and writes it back only
 * when OK is clicked. Load copies each of the owner's teamItems into team_list. The add and delete
 * buttons change only that copy. The OK handler clears the owner's list and refills it from the
 * rows, while Cancel has no handler, so the owner's list stays as it was.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BOINCStatsScraper
{
  /// <summary>
  /// チーム設定ダイアログ。オーナーの teamItems を編集する。
  /// </summary>
  public class Form3 : System.Windows.Forms.Form
  {
    // コントロール -------------------------------------------------------------

    private System.Windows.Forms.ListView            team_list;
    private System.Windows.Forms.ColumnHeader        team_column;
    private System.Windows.Forms.ColumnHeader        url_column;
    private System.Windows.Forms.Label               nameLabel;
    private System.Windows.Forms.TextBox             name_text;
    private System.Windows.Forms.Label               urlLabel;
    private System.Windows.Forms.TextBox             url_text;
    private System.Windows.Forms.Button              add_button;
    private System.Windows.Forms.Button              delete_button;
    private System.Windows.Forms.Button              ok_button;
    private System.Windows.Forms.Button              cancel_button;

    // プロシージャ -------------------------------------------------------------

    #region コンストラクタ
    public Form3()
    {
      InitializeComponent();
    }
    #endregion

    #region フォームの読み込み
    private void Form3_Load(object sender, EventArgs e)
    {
      // Owner must be a BOINCStateScraper when the dialog is shown. New items are built here
      // instead of adding the owner's own, because a ListViewItem can belong to only one ListView
      // at a time.
      foreach (ListViewItem i in ((BOINCStateScraper)Owner).teamItems) {
        team_list.Items.Add(new ListViewItem(new string[] { i.Text, i.SubItems[1].Text }));
      }
    }
    #endregion

    #region 追加ボタンを押した
    private void add_button_Click(object sender, EventArgs e)
    {
      // Both fields are required, but a name that already exists in the list is accepted again.
      if (name_text.Text == "" || url_text.Text == "") {
        MessageBox.Show("チーム名とURLを入力してください。", "Error",
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return;
      }
      team_list.Items.Add(new ListViewItem(new string[] { name_text.Text, url_text.Text }));
    }
    #endregion

    #region 削除ボタンを押した
    private void delete_button_Click(object sender, EventArgs e)
    {
      // Removing an item changes SelectedItems, so the first selected item is removed repeatedly
      // until none remain.
      while (team_list.SelectedItems.Count > 0) {
        team_list.Items.Remove(team_list.SelectedItems[0]);
      }
    }
    #endregion

    #region OKボタンを押した
    private void ok_button_Click(object sender, EventArgs e)
    {
      ArrayList teamItems = ((BOINCStateScraper)Owner).teamItems;
      teamItems.Clear();
      foreach (ListViewItem i in team_list.Items) {
        teamItems.Add(new ListViewItem(new string[] { i.Text, i.SubItems[1].Text }));
      }
    }
    #endregion

    #region このコードは、Windows フォーム デザイナ サポートに必要な処理です。
    private void InitializeComponent()
    {
      this.team_list = new System.Windows.Forms.ListView();
      this.team_column = new System.Windows.Forms.ColumnHeader();
      this.url_column = new System.Windows.Forms.ColumnHeader();
      this.nameLabel = new System.Windows.Forms.Label();
      this.name_text = new System.Windows.Forms.TextBox();
      this.urlLabel = new System.Windows.Forms.Label();
      this.url_text = new System.Windows.Forms.TextBox();
      this.add_button = new System.Windows.Forms.Button();
      this.delete_button = new System.Windows.Forms.Button();
      this.ok_button = new System.Windows.Forms.Button();
      this.cancel_button = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // team_list
      // 
      this.team_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.team_column,
            this.url_column});
      this.team_list.FullRowSelect = true;
      this.team_list.GridLines = true;
      this.team_list.Location = new System.Drawing.Point(12, 12);
      this.team_list.Name = "team_list";
      this.team_list.Size = new System.Drawing.Size(416, 150);
      this.team_list.TabIndex = 0;
      this.team_list.UseCompatibleStateImageBehavior = false;
      this.team_list.View = System.Windows.Forms.View.Details;
      // 
      // team_column
      // 
      this.team_column.Text = "チーム名";
      this.team_column.Width = 120;
      // 
      // url_column
      // 
      this.url_column.Text = "URL";
      this.url_column.Width = 290;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(12, 175);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(47, 12);
      this.nameLabel.Text = "チーム名";
      // 
      // name_text
      // 
      this.name_text.Location = new System.Drawing.Point(65, 172);
      this.name_text.Name = "name_text";
      this.name_text.Size = new System.Drawing.Size(120, 19);
      this.name_text.TabIndex = 1;
      // 
      // urlLabel
      // 
      this.urlLabel.AutoSize = true;
      this.urlLabel.Location = new System.Drawing.Point(195, 175);
      this.urlLabel.Name = "urlLabel";
      this.urlLabel.Size = new System.Drawing.Size(27, 12);
      this.urlLabel.Text = "URL";
      // 
      // url_text
      // 
      this.url_text.Location = new System.Drawing.Point(228, 172);
      this.url_text.Name = "url_text";
      this.url_text.Size = new System.Drawing.Size(200, 19);
      this.url_text.TabIndex = 2;
      // 
      // add_button
      // 
      this.add_button.Location = new System.Drawing.Point(272, 200);
      this.add_button.Name = "add_button";
      this.add_button.Size = new System.Drawing.Size(75, 23);
      this.add_button.TabIndex = 3;
      this.add_button.Text = "追加";
      this.add_button.Click += new System.EventHandler(this.add_button_Click);
      // 
      // delete_button
      // 
      this.delete_button.Location = new System.Drawing.Point(353, 200);
      this.delete_button.Name = "delete_button";
      this.delete_button.Size = new System.Drawing.Size(75, 23);
      this.delete_button.TabIndex = 4;
      this.delete_button.Text = "削除";
      this.delete_button.Click += new System.EventHandler(this.delete_button_Click);
      // 
      // ok_button
      // 
      this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.ok_button.Location = new System.Drawing.Point(272, 240);
      this.ok_button.Name = "ok_button";
      this.ok_button.Size = new System.Drawing.Size(75, 23);
      this.ok_button.TabIndex = 5;
      this.ok_button.Text = "OK";
      this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
      // 
      // cancel_button
      // 
      this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancel_button.Location = new System.Drawing.Point(353, 240);
      this.cancel_button.Name = "cancel_button";
      this.cancel_button.Size = new System.Drawing.Size(75, 23);
      this.cancel_button.TabIndex = 6;
      this.cancel_button.Text = "キャンセル";
      // 
      // Form3
      // 
      this.AcceptButton = this.ok_button;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancel_button;
      this.ClientSize = new System.Drawing.Size(440, 275);
      this.Controls.Add(this.team_list);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.name_text);
      this.Controls.Add(this.urlLabel);
      this.Controls.Add(this.url_text);
      this.Controls.Add(this.add_button);
      this.Controls.Add(this.delete_button);
      this.Controls.Add(this.ok_button);
      this.Controls.Add(this.cancel_button);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form3";
      this.Text = "チーム設定";
      this.Load += new System.EventHandler(this.Form3_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
