/*
 * Runs the main window that fetches team statistics for a chosen project and shows them in a
 * ten-column list. Load reads name/URL pairs from ./config.xml into teamItems and the team combo
 * box, then creates the reader with reloadList as its callback. A fetch disables the controls and
 * runs the reader on a thread-pool thread. The reader then calls reloadList, or a failure goes to
 * showGetError; both marshal back to the UI thread and re-enable the controls. The loaded rows can
 * then be filtered by a credit threshold or turned into a text report on the clipboard, and the
 * team dialog rewrites config.xml.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Collections;

using BOINCStatsScraper.Properties;

namespace BOINCStatsScraper
{
  /// <summary>
  /// BOINCStateScraper の概要の説明です。
  /// </summary>
  public class BOINCStateScraper : System.Windows.Forms.Form
  {
    // フィールド ---------------------------------------------------------------

    private     BoincStatsReader  bsr;
    /// <summary>
    /// Each entry's Text is a team name and SubItems[1] its URL; Load fills it, getBoincStats looks
    /// up URLs in it, and the team dialog handler saves it back to config.xml.
    /// </summary>
    public      ArrayList         teamItems = new ArrayList();
    /// <summary>
    /// Bound to reloadList in Load and handed to the reader, which calls it on the worker thread
    /// after a successful fetch.
    /// </summary>
    private     ReloadListDelegate rld;

    // コントロール -------------------------------------------------------------

    private System.Windows.Forms.ToolStripMenuItem   Menu_File;
    private System.Windows.Forms.ToolStripMenuItem   Menu_Get;
    private System.Windows.Forms.ToolStripMenuItem   Menu_Quit;
    private System.Windows.Forms.ListView            boinc_list;
    private System.Windows.Forms.ColumnHeader        project;
    private System.Windows.Forms.ColumnHeader        last_month;
    private System.Windows.Forms.ColumnHeader        last_week;
    private System.Windows.Forms.ColumnHeader        last_day;
    private System.Windows.Forms.ColumnHeader        pos;
    private System.Windows.Forms.ColumnHeader        total_credit;
    private System.Windows.Forms.ColumnHeader        credit_week;
    private System.Windows.Forms.ColumnHeader        credit_month;
    private System.Windows.Forms.ColumnHeader        credit_day;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel;
    private System.Windows.Forms.ToolStripTextBox selectCregetNumber;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ColumnHeader credit_average;
    private System.Windows.Forms.ToolStripMenuItem menu_generate;
    private System.Windows.Forms.ToolStripMenuItem Menu_text_nippou;
    private System.Windows.Forms.ToolStripComboBox selectCregit;
    private System.Windows.Forms.ToolStripMenuItem menu_config;
    private System.Windows.Forms.ToolStripMenuItem menu_teamconfig;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripComboBox team_name;
    private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    private System.Windows.Forms.ToolStripLabel ToolButton_select;
    private System.Windows.Forms.ToolStripButton ToolButton_Get;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel statusImage;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
    private ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.MenuStrip menuStrip1;

    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    // プロシージャ -------------------------------------------------------------

    #region コンストラクタ
    public BOINCStateScraper()
    {
      InitializeComponent();
    }
    #endregion

    #region 取得ボタンの状態の更新
    /// <summary>
    /// Locks every control that can start a fetch, a filter or a report while a fetch is running,
    /// and shows the spinner; setGetCompleteControlStatus undoes it from both the success path and
    /// the error path.
    /// </summary>
    private void setGettingControlStatus()
    {
      statusLabel.Text          = "取得中";
      statusImage.Enabled       = true;
      team_name.Enabled         = false;
      selectCregit.Enabled      = false;
      selectCregetNumber.Enabled= false;
      ToolButton_Get.Enabled    = false;
      ToolButton_select.Enabled = false;
      Menu_text_nippou.Enabled  = false;
      Menu_Get.Enabled          = false;
    }
    #endregion

    #region 取得ボタンの状態の更新
    private void setGetCompleteControlStatus()
    {
      statusLabel.Text          = "完了";
      statusImage.Enabled       = false;
      team_name.Enabled         = true;
      selectCregit.Enabled      = true;
      selectCregetNumber.Enabled= true;
      ToolButton_Get.Enabled    = true;
      ToolButton_select.Enabled = true;
      Menu_text_nippou.Enabled  = true;
      Menu_Get.Enabled          = true;
    }
    #endregion

    #region リスト表示のリロード
    /// <summary>
    /// Called through the reader's delegate from the worker thread, so the list work is wrapped and
    /// sent with Invoke to the thread that owns the controls. Invoke is synchronous, so the worker
    /// waits until the list has been rebuilt. Each string[] row becomes one ListViewItem, one
    /// element per column, which also discards any filter applied earlier.
    /// </summary>
    private void reloadList()
    {
      MethodInvoker mi = delegate {
        boinc_list.Items.Clear();
        foreach ( string[] s in bsr.ListItems )
        {
          boinc_list.Items.Add(new ListViewItem(s));
        }
        setGetCompleteControlStatus();
      };

      if (this.InvokeRequired)
        this.Invoke(mi);
      else
      {
        mi();
      }
    }
    #endregion

    #region 取得エラーの表示
    /// <summary>
    /// Same marshalling as reloadList; the controls are re-enabled before the message box so the
    /// window is usable again once it is dismissed.
    /// </summary>
    private void showGetError(string message)
    {
      MethodInvoker mi = delegate {
        setGetCompleteControlStatus();
        MessageBox.Show(message, "ERROR",
          MessageBoxButtons.OKCancel,
          MessageBoxIcon.Exclamation);
      };

      if (this.InvokeRequired)
        this.Invoke(mi);
      else
      {
        mi();
      }
    }
    #endregion

    #region スレッドでのデータ取得
    /// <summary>
    /// Runs on a thread-pool thread; obj is the URL string passed to QueueUserWorkItem, and only
    /// the two exception types the reader throws are routed to the error dialog.
    /// </summary>
    private void threadGetStatsData(object obj)
    {
      string url = (string)obj;
      try {
        bsr.getStatsData(url);
      } catch (System.Net.WebException ex) {
        showGetError(ex.Message);
      } catch (BoincStatsException ex) {
        showGetError(ex.Message);
      }
    }
    #endregion

    #region BOINCStatsからの情報取得
    private void getBoincStats()
    {
      // The designer's placeholder text means no team is chosen, so nothing is fetched and the
      // controls stay enabled.
      if ( team_name.Text == "チーム名を選択" ) return;

      setGettingControlStatus();

      string url = "";
      // Linear scan over the configured teams; with duplicate names the last match wins, and with
      // no match url stays empty, so the reader's connection step fails and reports a WebException
      // through showGetError.
      foreach ( ListViewItem i in teamItems ) {
        if ( i.Text.Equals( team_name.Text ) ) url = i.SubItems[1].Text;
      }

      try {
        // QueueUserWorkItem returns at once, and errors from the fetch itself surface on the
        // worker thread in threadGetStatsData.
        ThreadPool.QueueUserWorkItem(new WaitCallback(threadGetStatsData), url);
      } catch (System.Net.WebException ex) {
        MessageBox.Show(ex.Message, "ERROR",
          MessageBoxButtons.OKCancel, 
          MessageBoxIcon.Exclamation);
      }
      catch (BoincStatsException ex) {
        MessageBox.Show(ex.Message, "ERROR",
          MessageBoxButtons.OKCancel, 
          MessageBoxIcon.Exclamation);
      }
      
    }
    #endregion

    #region 取得ボタン（メニュー）を押した
    private void Menu_Get_Click(object sender, EventArgs e)
    {
      getBoincStats();
    }
    #endregion

    #region 取得ボタンを押した
    private void ToolButton_Get_Click(object sender, EventArgs e)
    {
      getBoincStats();
    }
    #endregion

    #region 功績値が～以上のものを選び出す
    /// <summary>
    /// Filters the rows held by the reader rather than the rows on screen, so each filter starts
    /// again from the full fetched data.
    /// </summary>
    private void selectListData()
    {
      if ( bsr.isEmpty() ) return;

      // 抽出項目の選択
      if ( selectCregetNumber.Text != "" )
      {
        // Cleared before parsing, so on bad input the list stays empty until the next filter or
        // fetch.
        boinc_list.Items.Clear();

        try {
          int n;
          // n is an offset from column 5 in getListItems: total credit gives 5, per day 6, per
          // week 7 and per month 8, matching the column order set in InitializeComponent.
          if      ( selectCregit.Text == "功績値/月" ) n = 3;
          else if ( selectCregit.Text == "功績値/週" ) n = 2;
          else if ( selectCregit.Text == "功績値/日" ) n = 1;
          else                                        n = 0;

          // Example: threshold "1000" with "功績値/日" keeps rows whose column 6, such as "1,234",
          // parses to at least 1000. Input like "12.5" passes the key filter but makes ulong.Parse
          // throw, so the catch below runs.
          ArrayList a = bsr.getListItems(ulong.Parse(selectCregetNumber.Text), n);
          foreach ( string[] s in a )
          {
            boinc_list.Items.Add(new ListViewItem(s));
          }
        }
        catch {
          // An empty box skips filtering entirely, leaving the list as it was.
          selectCregetNumber.Text = "0";
          MessageBox.Show("数字を入力してください。", "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        }
      }
    }
    #endregion

    #region 抽出ボタンを押した
    private void ToolButton_select_Click(object sender, EventArgs e)
    {
      selectListData();
    }
    #endregion

    #region 抽出値の入力
    /// <summary>
    /// Enter applies the filter. Other keys are kept only if they are digits, backspace or '.', and
    /// setting Handled drops everything else.
    /// </summary>
    private void selectCregetNumber_KeyPress(object sender, KeyPressEventArgs e)
    {
      // エンターキーが押されたか調べる
      if (e.KeyChar == (char)Keys.Enter) {
        selectListData();
        return;
      }

      // 入力された文字が数字か制御文字（BackSpaceキーなど）か調べる
      if (!(e.KeyChar >= '0' && e.KeyChar <= '9') &&
          e.KeyChar != '\b'                       &&
          e.KeyChar != '.' )
      {
        //数字と制御文字以外は入力しない
        e.Handled = true;
    }
    }
    #endregion

    #region フォームのサイズ変更
    /// <summary>
    /// The list keeps its designer top position and fills the client width and whatever height the
    /// menu, tool and status strips leave.
    /// </summary>
    private void BOINCStateScraper_Resize(object sender, EventArgs e)
    {
      boinc_list.Width = ClientSize.Width;
      boinc_list.Height = ClientSize.Height - toolStrip1.Height - menuStrip1.Height - statusStrip1.Height;
    }
    #endregion

    #region テキスト日報の生成
    /// <summary>
    /// Builds a fixed-width text report: a header, row 0 labelled as the overall total, then one
    /// line per remaining row. Each line is name, padding, total credit with daily gain, padding,
    /// then rank and the values from columns 1–3. Padding uses full-width spaces, each counted as 2
    /// units, to reach about 32 units.
    /// </summary>
    private void menu_text_nippou_Click(object sender, EventArgs e)
    {
      // Row 0 is read unconditionally below, so an empty list must stop here.
      if (boinc_list.Items.Count == 0) return;

      String s;
      StringLength length = new StringLength();
      int i, j, k;

      s = "プロジェクト\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000総功績値(功績値/日)\u3000\u3000\u3000\u3000\u3000\u3000\u3000順位(月,週,日)\r\n";
      s += "----------------------------------------------------\r\n";
      s += "BOINC総合";
      // Example: StringWidth("BOINC総合") is 5 + 2×2 = 9, so (32 − 9) / 2 = 11 full-width spaces are
      // added, bringing the width to 31 units.
      for(j=0; j<(32-length.StringWidth("BOINC総合"))/2; j++) s += "　";
      s += boinc_list.Items[0].SubItems[5].Text + "(+" + boinc_list.Items[0].SubItems[6].Text + ")";
      for(j=0; j<(32-length.StringWidth(boinc_list.Items[0].SubItems[5].Text + "(+" + boinc_list.Items[0].SubItems[6].Text + ")"))/2; j++) s += "　";
      s += boinc_list.Items[0].SubItems[4].Text + "(" + boinc_list.Items[0].SubItems[1].Text + "," + boinc_list.Items[0].SubItems[2].Text + "," +  boinc_list.Items[0].SubItems[3].Text + ")\r\n";
      s += "---------------------------------------------------------\r\n";

      for (i = 1; i < boinc_list.Items.Count; i++)
      {
 	      s += boinc_list.Items[i].SubItems[0].Text;
	      for(j=0; j<(32-length.StringWidth(boinc_list.Items[i].SubItems[0].Text))/2; j++) s += "　";
          s += boinc_list.Items[i].SubItems[5].Text + "(+" + boinc_list.Items[i].SubItems[6].Text + ")";
          for(k=0; k<(32-length.StringWidth(boinc_list.Items[i].SubItems[5].Text + "(+" + boinc_list.Items[i].SubItems[6].Text + ")"))/2; k++) s += "　";
          s += boinc_list.Items[i].SubItems[4].Text + "(" + boinc_list.Items[i].SubItems[1].Text + "," + boinc_list.Items[i].SubItems[2].Text + "," +  boinc_list.Items[i].SubItems[3].Text + ")\r\n";
      }
      
      Clipboard.SetDataObject(s);
      MessageBox.Show("クリップボードにコピーしました。", "生成");
    }
    #endregion

    #region フォームの読み込み
    /// <summary>
    /// Repeats the resize sizing so the list fits before the first Resize event.
    /// </summary>
    private void BOINCStateScraper_Load(object sender, EventArgs e)
    {
      boinc_list.Width = ClientSize.Width;
      boinc_list.Height = ClientSize.Height - toolStrip1.Height - menuStrip1.Height - statusStrip1.Height;

      // XMLファイルの読み込み
      XmlTextReader reader = null;
      try
      {
        // Any failure (missing file, malformed XML) is swallowed by the empty catch below. Pairs
        // read before the error stay loaded.
        reader = new XmlTextReader("./config.xml");
        // With no resolver, external DTDs and entities referenced by the file are not fetched.
        reader.XmlResolver = null;
        string[] items = new string[2];

        while (reader.Read())
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (reader.LocalName.Equals("Name"))
            {
              // Name must precede URL within each project, because a pair is committed only when
              // URL is read. A URL with no Name before it reuses the previous Name.
              items[0] = reader.ReadString();
            }
            else if (reader.LocalName.Equals("URL"))
            {
              items[1] = reader.ReadString();
              teamItems.Add(new ListViewItem(items));
              team_name.Items.Add(items[0]);
            }
          }
        }
      }
      catch
      {
      }
      finally
      {
        if (reader != null) reader.Close();
      }

      // The reader exists only after Load, so every handler that touches bsr depends on Load
      // having run.
      rld = new ReloadListDelegate(reloadList);
      bsr = new BoincStatsReader(rld);

    }
    #endregion

    #region 終了
    private void Menu_Quit_Click(object sender, EventArgs e)
    {
      Dispose();
    }
    #endregion

    #region チーム設定
    /// <summary>
    /// After the dialog returns OK, the combo is rebuilt from teamItems and config.xml is rewritten
    /// as Projects &gt; Project &gt; Name, URL. That is the element order Load needs to pair names
    /// with URLs.
    /// </summary>
    private void menu_teamconfig_Click(object sender, EventArgs e)
    {
      Form3 fm3 = new Form3();
      if (fm3.ShowDialog(this) == DialogResult.OK) {
        // チーム名リストに反映
        team_name.Items.Clear();
        foreach (ListViewItem i in teamItems) {
          team_name.Items.Add(i.Text);
        }

        // XMLファイルに保存
        string filename = "./config.xml";
        XmlTextWriter writer = new XmlTextWriter(filename, null);
        // The writer is closed even if writing throws; the exception itself still propagates to
        // the caller.
        try
        {
          //開始タグを出力
          writer.WriteStartDocument();
          writer.WriteStartElement("Projects");

          //チーム情報を書き込む
          foreach (ListViewItem i in teamItems)
          {
            writer.WriteStartElement("Project");
            writer.WriteStartElement("Name");
            writer.WriteString(i.Text);
            writer.WriteEndElement();
            writer.WriteStartElement("URL");
            writer.WriteString(i.SubItems[1].Text);
            writer.WriteEndElement();
            writer.WriteEndElement();
          }

          //終了タグを出力
          writer.WriteEndElement();
          writer.WriteEndDocument();
        }
        finally
        {
          writer.Close();
        }
      }
    }
    #endregion

    #region このコードは、Windows フォーム デザイナ サポートに必要な処理です。
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
		
    /// <summary>
    /// The order of boinc_list's columns here fixes the indices 0–9 that the reader's rows, the
    /// filter offsets and the report all rely on.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BOINCStateScraper));
      this.Menu_File = new System.Windows.Forms.ToolStripMenuItem();
      this.Menu_Get = new System.Windows.Forms.ToolStripMenuItem();
      this.Menu_Quit = new System.Windows.Forms.ToolStripMenuItem();
      this.menu_generate = new System.Windows.Forms.ToolStripMenuItem();
      this.Menu_text_nippou = new System.Windows.Forms.ToolStripMenuItem();
      this.menu_config = new System.Windows.Forms.ToolStripMenuItem();
      this.menu_teamconfig = new System.Windows.Forms.ToolStripMenuItem();
      this.boinc_list = new System.Windows.Forms.ListView();
      this.project = new System.Windows.Forms.ColumnHeader();
      this.last_month = new System.Windows.Forms.ColumnHeader();
      this.last_week = new System.Windows.Forms.ColumnHeader();
      this.last_day = new System.Windows.Forms.ColumnHeader();
      this.pos = new System.Windows.Forms.ColumnHeader();
      this.total_credit = new System.Windows.Forms.ColumnHeader();
      this.credit_day = new System.Windows.Forms.ColumnHeader();
      this.credit_week = new System.Windows.Forms.ColumnHeader();
      this.credit_month = new System.Windows.Forms.ColumnHeader();
      this.credit_average = new System.Windows.Forms.ColumnHeader();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.team_name = new System.Windows.Forms.ToolStripComboBox();
      this.ToolButton_Get = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.selectCregit = new System.Windows.Forms.ToolStripComboBox();
      this.selectCregetNumber = new System.Windows.Forms.ToolStripTextBox();
      this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
      this.ToolButton_select = new System.Windows.Forms.ToolStripLabel();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.statusImage = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.toolStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // Menu_File
      // 
      this.Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Get,
            this.Menu_Quit});
      this.Menu_File.Name = "Menu_File";
      this.Menu_File.Size = new System.Drawing.Size(66, 20);
      this.Menu_File.Text = "ファイル(&F)";
      // 
      // Menu_Get
      // 
      this.Menu_Get.Name = "Menu_Get";
      this.Menu_Get.Size = new System.Drawing.Size(110, 22);
      this.Menu_Get.Text = "取得(&G)";
      this.Menu_Get.Click += new System.EventHandler(this.Menu_Get_Click);
      // 
      // Menu_Quit
      // 
      this.Menu_Quit.Name = "Menu_Quit";
      this.Menu_Quit.Size = new System.Drawing.Size(110, 22);
      this.Menu_Quit.Text = "終了(&Q)";
      this.Menu_Quit.Click += new System.EventHandler(this.Menu_Quit_Click);
      // 
      // menu_generate
      // 
      this.menu_generate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_text_nippou});
      this.menu_generate.Name = "menu_generate";
      this.menu_generate.Size = new System.Drawing.Size(57, 20);
      this.menu_generate.Text = "生成(&G)";
      // 
      // Menu_text_nippou
      // 
      this.Menu_text_nippou.Name = "Menu_text_nippou";
      this.Menu_text_nippou.Size = new System.Drawing.Size(152, 22);
      this.Menu_text_nippou.Text = "テキスト日報(&T)";
      this.Menu_text_nippou.Click += new System.EventHandler(this.menu_text_nippou_Click);
      // 
      // menu_config
      // 
      this.menu_config.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_teamconfig});
      this.menu_config.Name = "menu_config";
      this.menu_config.Size = new System.Drawing.Size(57, 20);
      this.menu_config.Text = "設定(&C)";
      // 
      // menu_teamconfig
      // 
      this.menu_teamconfig.Name = "menu_teamconfig";
      this.menu_teamconfig.Size = new System.Drawing.Size(138, 22);
      this.menu_teamconfig.Text = "チーム設定(&T)";
      this.menu_teamconfig.Click += new System.EventHandler(this.menu_teamconfig_Click);
      // 
      // boinc_list
      // 
      this.boinc_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.project,
            this.last_month,
            this.last_week,
            this.last_day,
            this.pos,
            this.total_credit,
            this.credit_day,
            this.credit_week,
            this.credit_month,
            this.credit_average});
      this.boinc_list.FullRowSelect = true;
      this.boinc_list.GridLines = true;
      this.boinc_list.Location = new System.Drawing.Point(0, 52);
      this.boinc_list.Name = "boinc_list";
      this.boinc_list.Size = new System.Drawing.Size(822, 384);
      this.boinc_list.TabIndex = 1;
      this.boinc_list.UseCompatibleStateImageBehavior = false;
      this.boinc_list.View = System.Windows.Forms.View.Details;
      // 
      // project
      // 
      this.project.Text = "プロジェクト名";
      this.project.Width = 117;
      // 
      // last_month
      // 
      this.last_month.Text = "昨月";
      this.last_month.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // last_week
      // 
      this.last_week.Text = "昨週";
      this.last_week.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // last_day
      // 
      this.last_day.Text = "昨日";
      this.last_day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // pos
      // 
      this.pos.Text = "順位";
      this.pos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // total_credit
      // 
      this.total_credit.Text = "功績値";
      this.total_credit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.total_credit.Width = 100;
      // 
      // credit_day
      // 
      this.credit_day.Text = "功績値/日";
      this.credit_day.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.credit_day.Width = 76;
      // 
      // credit_week
      // 
      this.credit_week.Text = "功績値/週";
      this.credit_week.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.credit_week.Width = 80;
      // 
      // credit_month
      // 
      this.credit_month.Text = "功績値/月";
      this.credit_month.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.credit_month.Width = 78;
      // 
      // credit_average
      // 
      this.credit_average.Text = "功績の平均増加量";
      this.credit_average.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.credit_average.Width = 109;
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.team_name,
            this.ToolButton_Get,
            this.toolStripSeparator1,
            this.toolStripLabel,
            this.selectCregit,
            this.selectCregetNumber,
            this.toolStripLabel2,
            this.ToolButton_select});
      this.toolStrip1.Location = new System.Drawing.Point(0, 24);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(822, 25);
      this.toolStrip1.TabIndex = 2;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(34, 22);
      this.toolStripLabel1.Text = "チーム";
      // 
      // team_name
      // 
      this.team_name.Name = "team_name";
      this.team_name.Size = new System.Drawing.Size(121, 25);
      this.team_name.Text = "チーム名を選択";
      // 
      // ToolButton_Get
      // 
      this.ToolButton_Get.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ToolButton_Get.Image = global::BOINCStatsScraper.Properties.Resources.get;
      this.ToolButton_Get.ImageTransparentColor = System.Drawing.Color.White;
      this.ToolButton_Get.Name = "ToolButton_Get";
      this.ToolButton_Get.Size = new System.Drawing.Size(23, 22);
      this.ToolButton_Get.Text = "取得";
      this.ToolButton_Get.ToolTipText = "BOINCStatsから情報を取得";
      this.ToolButton_Get.Click += new System.EventHandler(this.ToolButton_Get_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // toolStripLabel
      // 
      this.toolStripLabel.Name = "toolStripLabel";
      this.toolStripLabel.Size = new System.Drawing.Size(29, 22);
      this.toolStripLabel.Text = "抽出";
      // 
      // selectCregit
      // 
      this.selectCregit.Items.AddRange(new object[] {
            "功績値",
            "功績値/日",
            "功績値/週",
            "功績値/月"});
      this.selectCregit.Name = "selectCregit";
      this.selectCregit.Size = new System.Drawing.Size(75, 25);
      this.selectCregit.Text = "功績値";
      // 
      // selectCregetNumber
      // 
      this.selectCregetNumber.Name = "selectCregetNumber";
      this.selectCregetNumber.Size = new System.Drawing.Size(100, 25);
      this.selectCregetNumber.Text = "0";
      this.selectCregetNumber.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.selectCregetNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.selectCregetNumber_KeyPress);
      // 
      // toolStripLabel2
      // 
      this.toolStripLabel2.Name = "toolStripLabel2";
      this.toolStripLabel2.Size = new System.Drawing.Size(29, 22);
      this.toolStripLabel2.Text = "以上";
      // 
      // ToolButton_select
      // 
      this.ToolButton_select.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ToolButton_select.Image = ((System.Drawing.Image)(resources.GetObject("ToolButton_select.Image")));
      this.ToolButton_select.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ToolButton_select.Name = "ToolButton_select";
      this.ToolButton_select.Size = new System.Drawing.Size(16, 22);
      this.ToolButton_select.Text = "選択";
      this.ToolButton_select.ToolTipText = "功績値が～以上のものを選び出す";
      this.ToolButton_select.Click += new System.EventHandler(this.ToolButton_select_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusImage});
      this.statusStrip1.Location = new System.Drawing.Point(0, 383);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(822, 25);
      this.statusStrip1.TabIndex = 3;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // statusLabel
      // 
      this.statusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
      this.statusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
      this.statusLabel.Name = "statusLabel";
      this.statusLabel.Size = new System.Drawing.Size(787, 20);
      this.statusLabel.Spring = true;
      this.statusLabel.Text = "完了";
      this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // statusImage
      // 
      this.statusImage.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
      this.statusImage.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
      this.statusImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.statusImage.Enabled = false;
      this.statusImage.Image = global::BOINCStatsScraper.Properties.Resources.spin;
      this.statusImage.Name = "statusImage";
      this.statusImage.Size = new System.Drawing.Size(20, 20);
      // 
      // toolStripStatusLabel3
      // 
      this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
      this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 20);
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File,
            this.menu_generate,
            this.menu_config});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(822, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // BOINCStateScraper
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(822, 408);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.boinc_list);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "BOINCStateScraper";
      this.Text = "ぼいんく　すたっつ　すくれいぱぁ";
      this.Load += new System.EventHandler(this.BOINCStateScraper_Load);
      this.Resize += new System.EventHandler(this.BOINCStateScraper_Resize);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }

  /// <summary>
  /// Estimates display width in half-width units: each character from space through 'z' counts 1,
  /// any other character counts 2, and the total is truncated to int.
  /// </summary>
  class StringLength
  {
    public int StringWidth(string str)
    {
      double c = 0;
      for ( int i = 0; i < str.Length; i++ ) {
        if      ( str[i] >= '0' && str[i] <= 'z' ) c = c + 1;
        else if ( str[i] >= ' ' && str[i] <= '@' ) c = c + 1;
        else if ( str[i] >= 'A' && str[i] <= 'Z' ) c = c + 1.25;
        else                                       c = c + 2;
      }
      return (int)c;
    }
  }
}
