/*
 * Checks that the team dialog changes the combo and config.xml only on OK, and that the saved
 * teams load again in a new window.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BOINCStatsScraper.Tests.Harness;

namespace BOINCStatsScraper.Tests
{
  public class TeamConfigTests
  {
    /// <summary>
    /// Fills the two text boxes and clicks add_button, the same path a user takes.
    /// </summary>
    static void Add(Form3 dialog, string name, string url)
    {
      Control<TextBox>(dialog, "name_text").Text = name;
      Control<TextBox>(dialog, "url_text").Text = url;
      Control<Button>(dialog, "add_button").PerformClick();
    }

    [Fact]
    public void Team_settings_edit_combo_and_config()
    {
      using (BOINCStateScraper form = Open("チームA", "http://127.0.0.1/a", "TeamB", "http://127.0.0.1/b")) {
        int emptyUrlCount = -1;
        var captions = WithDialogs(form, () => Item(form, "menu_teamconfig").PerformClick(), dialog => {
          ListView list = Control<ListView>(dialog, "team_list");
          Add(dialog, "チームC", "");
          // Read before the next Add: the empty URL was rejected, so the list still holds the two
          // original teams.
          emptyUrlCount = list.Items.Count;
          Add(dialog, "チームC", "http://127.0.0.1/c");
          // Deleting the first row, チームA, leaves TeamB and the added チームC.
          list.Items[0].Selected = true;
          Control<Button>(dialog, "delete_button").PerformClick();
          Control<Button>(dialog, "ok_button").PerformClick();
        });
        Assert.Equal(2, emptyUrlCount);
        Assert.Equal(new[] { "Error" }, captions);
        Assert.Equal(new[] { "TeamB", "チームC" }, Combo(form));

        string saved = File.ReadAllText("config.xml");
        WithDialogs(form, () => Item(form, "menu_teamconfig").PerformClick(), dialog => {
          Add(dialog, "チームD", "http://127.0.0.1/d");
          Control<Button>(dialog, "cancel_button").PerformClick();
        });
        // Cancel leaves both the saved file and the combo as they were.
        Assert.Equal(saved, File.ReadAllText("config.xml"));
        Assert.Equal(new[] { "TeamB", "チームC" }, Combo(form));

        // A new window in the same current directory reads the saved config.xml.
        using (BOINCStateScraper again = Reopen()) {
          Assert.Equal(new[] { "TeamB", "チームC" }, Combo(again));
          Assert.Equal(new[] { "http://127.0.0.1/b", "http://127.0.0.1/c" },
            again.teamItems.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }
      }
    }
  }
}
