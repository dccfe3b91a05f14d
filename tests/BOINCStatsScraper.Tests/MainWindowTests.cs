/*
 * End-to-end tests of the main window against a local StatsPage. Site always supplies a total row
 * followed by two project rows, plus any extra rows. Rank changes are written as arrow images and
 * credits use thousands separators. Fetched opens the window with one team pointing at that page,
 * clicks the get button and waits for it to be enabled again, which marks the end of the fetch.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BOINCStatsScraper.Tests.Harness;

namespace BOINCStatsScraper.Tests
{
  public class MainWindowTests
  {
    const string Up = "<img src=\"/graphics/up.gif\">&nbsp;", Down = "<img src=\"/graphics/down.gif\">&nbsp;",
      Equal = "<img src=\"/graphics/equal.gif\">&nbsp;";

    static StatsPage Site(params string[][] more)
    {
      return new StatsPage(new[] {
        new[] { "<a href=\"/t\">合計</a>", Up + "1", Down + "2", Equal + "0", "10", "1,234,567", "1,000", "7,000", "30,000", "950" },
        new[] { "<a href=\"/p/1\">Rosetta</a>", Up + "5", Equal + "0", Equal + "0", "12", "800,000", "-", "0", "25,000", "800" },
        new[] { "<a href=\"/p/2\">ワールド</a>", Down + "3", Up + "4", Equal + "0", "3", "434,567", "500", "3,500", "5,000", "450" } }.Concat(more).ToArray());
    }

    static BOINCStateScraper Fetched(StatsPage site)
    {
      BOINCStateScraper form = Open("チームA", site.Url);
      ((ToolStripComboBox)Item(form, "team_name")).Text = "チームA";
      Item(form, "ToolButton_Get").PerformClick();
      WaitFor(() => Item(form, "ToolButton_Get").Enabled);
      return form;
    }

    static string[][] Rows(Form form)
    {
      return Control<ListView>(form, "boinc_list").Items.Cast<ListViewItem>()
        .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
    }

    [Fact]
    public void Load_fills_team_combo_from_config()
    {
      using (BOINCStateScraper form = Open("チームA", "http://127.0.0.1/a", "TeamB", "http://127.0.0.1/b"))
        Assert.Equal(new[] { "チームA", "TeamB" }, Combo(form));
    }

    [Fact]
    public void Get_fills_list_with_scraped_rows()
    {
      using (StatsPage site = Site())
      using (BOINCStateScraper form = Fetched(site)) {
        string[][] rows = Rows(form);
        Assert.Equal(3, rows.Length);
        // Link markup is stripped, arrow images become ↑, ↓ and →, and the numbers keep their
        // separators.
        Assert.Equal(new[] { "ワールド", "↓3", "↑4", "→0", "3", "434,567", "500", "3,500", "5,000", "450" }, rows[2]);
        Assert.Equal("完了", Item(form, "statusLabel").Text);
      }
    }

    [Fact]
    public void Get_from_missing_page_shows_error_and_enables_controls()
    {
      using (StatsPage site = Site())
      using (BOINCStateScraper form = Open("チームA", site.Url + "/missing")) {
        ((ToolStripComboBox)Item(form, "team_name")).Text = "チームA";
        var captions = WithDialogs(form, () => {
          Item(form, "Menu_Get").PerformClick();
          // Menu_Get is disabled right after the click, so the fetch runs while the UI keeps
          // pumping messages.
          Assert.False(Item(form, "Menu_Get").Enabled);
          WaitFor(() => Item(form, "Menu_Get").Enabled);
        });
        // A 404 shows exactly one message box, captioned ERROR, and leaves the list empty.
        Assert.Equal(new[] { "ERROR" }, captions);
        Assert.True(Item(form, "ToolButton_Get").Enabled);
        Assert.Empty(Rows(form));
      }
    }

    [Fact]
    public void Select_keeps_rows_at_or_above_number_in_chosen_column()
    {
      // The last row has only six cells, so its per-day and later columns are empty.
      using (StatsPage site = Site(new[] { "Short", Up + "1", Equal + "0", Equal + "0", "4", "900" }))
      using (BOINCStateScraper form = Fetched(site)) {
        ToolStripItem column = Item(form, "selectCregit"), number = Item(form, "selectCregetNumber");
        column.Text = "功績値/日";
        number.Text = "0";
        // Per day is the seventh cell. 合計 with 1,000 and ワールド with 500 pass the threshold of 0,
        // while Rosetta's "-" and Short's empty cell are dropped rather than taken as zero. No
        // message box appears.
        Assert.Empty(WithDialogs(form, () => Item(form, "ToolButton_select").PerformClick()));
        Assert.Equal(new[] { "合計", "ワールド" }, Rows(form).Select(r => r[0]));

        column.Text = "功績値/月";
        number.Text = "20000";
        Item(form, "ToolButton_select").PerformClick();
        // Rosetta, removed by the previous filter, comes back, so each selection starts from all
        // fetched rows. Monthly 30,000 and 25,000 pass 20000, but ワールド's 5,000 does not.
        Assert.Equal(new[] { "合計", "Rosetta" }, Rows(form).Select(r => r[0]));

        number.Text = "1.5";
        var captions = WithDialogs(form, () => Item(form, "ToolButton_select").PerformClick());
        // A number that isn't an integer shows a box captioned Error and resets the field to 0.
        Assert.Equal(new[] { "Error" }, captions);
        Assert.Equal("0", number.Text);
      }
    }

    [Fact]
    public void Text_report_is_copied_to_clipboard()
    {
      using (StatsPage site = Site())
      using (BOINCStateScraper form = Fetched(site)) {
        var captions = WithDialogs(form, () => Item(form, "Menu_text_nippou").PerformClick());
        Assert.Equal(new[] { "生成" }, captions);
        string[] lines = Clipboard.GetText().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
        // The report ends with CRLF, so splitting yields an empty seventh element.
        Assert.Equal(7, lines.Length);
        // Each name and credit text is padded with (32 - width) / 2 full-width spaces: BOINC総合 is
        // 9 wide, 1,234,567(+1,000) 17, Rosetta 7, 800,000(+-) 11, ワールド 8, 434,567(+500) 13.
        Assert.Equal("BOINC総合" + Pad(11) + "1,234,567(+1,000)" + Pad(7) + "10(↑1,↓2,→0)", lines[2]);
        Assert.Equal("Rosetta" + Pad(12) + "800,000(+-)" + Pad(10) + "12(↑5,→0,→0)", lines[4]);
        Assert.Equal("ワールド" + Pad(12) + "434,567(+500)" + Pad(9) + "3(↓3,↑4,→0)", lines[5]);
        Assert.Equal("", lines[6]);
      }
    }

    static string Pad(int n)
    {
      return new string('\u3000', n);
    }

    [Fact]
    public void Resize_fills_client_area_between_strips()
    {
      using (BOINCStateScraper form = Open()) {
        form.ClientSize = new Size(600, 300);
        Application.DoEvents();
        int strips = new[] { "menuStrip1", "toolStrip1", "statusStrip1" }.Sum(n => Control<Control>(form, n).Height);
        // The list takes the full width and the height left after the menu, tool and status
        // strips.
        Assert.Equal(new Size(600, 300 - strips), Control<ListView>(form, "boinc_list").Size);
      }
    }

    [Fact]
    public void Quit_closes_window()
    {
      BOINCStateScraper form = Open();
      Item(form, "Menu_Quit").PerformClick();
      // Menu_Quit closes and disposes the form, which is why there is no using block here.
      Assert.True(form.IsDisposed);
    }
  }
}
