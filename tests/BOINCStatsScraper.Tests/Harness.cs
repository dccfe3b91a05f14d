/*
 * Shared test helpers. Open writes a config.xml of name and URL pairs into a new temporary folder,
 * makes that folder the current directory and shows the main window. Item and Control look up
 * strip items and controls by name. WaitFor and WithDialogs pump the message loop so background
 * work and modal windows can finish. StatsPage serves one fixed table over HTTP from a background
 * thread. Tests run one at a time because the current directory and the open-form list are shared
 * by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BOINCStatsScraper.Tests
{
  /// <summary>
  /// Opens the main window as Program.Main does, in a temporary working folder holding ./config.xml.
  /// </summary>
  static class Harness
  {
    public static BOINCStateScraper Open(params string[] teams)
    {
      string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      Environment.CurrentDirectory = dir;
      StringBuilder xml = new StringBuilder("<Projects>");
      // teams holds name and URL pairs, so an odd count makes teams[i + 1] throw.
      for (int i = 0; i < teams.Length; i += 2)
        xml.Append("<Project><Name>" + teams[i] + "</Name><URL>" + teams[i + 1] + "</URL></Project>");
      File.WriteAllText("config.xml", xml.Append("</Projects>").ToString());
      return Reopen();
    }

    public static BOINCStateScraper Reopen()
    {
      BOINCStateScraper form = new BOINCStateScraper();
      form.Show();
      Application.DoEvents();
      return form;
    }

    public static ToolStripItem Item(Form form, string name)
    {
      // Single throws unless exactly one item has the name. All recurses into drop-down items, so
      // entries nested under a menu are found too.
      return form.Controls.OfType<ToolStrip>().SelectMany(s => All(s.Items)).Single(i => i.Name == name);
    }

    static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
    {
      return items.Cast<ToolStripItem>().SelectMany(i =>
        new[] { i }.Concat(i is ToolStripDropDownItem ? All(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
    }

    public static T Control<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true).Single();
    }

    public static string[] Combo(Form form)
    {
      return ((ToolStripComboBox)Item(form, "team_name")).Items.Cast<string>().ToArray();
    }

    public static void WaitFor(Func<bool> done)
    {
      // Gives up after 1000 rounds of 10 ms, about ten seconds, and then the assert fails the
      // test.
      for (int i = 0; i < 1000 && !done(); i++) {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      Assert.True(done());
    }

    /// <summary>
    /// Runs action while a timer hands every other open form (a dialog or message box) to handle;
    /// returns the captions of the message boxes it closed.
    /// </summary>
    public static List<string> WithDialogs(Form main, Action action, Action<Form3> dialog = null)
    {
      List<string> captions = new List<string>();
      bool driving = false;
      // A Windows Forms timer ticks on the UI thread, so it fires whenever action or a modal
      // window pumps messages. Each tick handles at most one form.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
      timer.Tick += delegate {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
          if (f == main || !f.Visible) continue;
          if (f is Form3) {
            // driving stays true while the handler runs, so later ticks don't start it a second
            // time on the same dialog.
            if (driving || dialog == null) continue;
            // Driven from the dialog's own message loop, so that the timer can close the message
            // boxes that the dialog opens meanwhile.
            driving = true;
            f.BeginInvoke((MethodInvoker)delegate { dialog((Form3)f); driving = false; });
          } else {
            captions.Add(f.Text);
            f.Close();
          }
          return;
        }
      };
      timer.Start();
      try {
        action();
      } finally {
        // Dispose stops the timer even when action throws.
        timer.Dispose();
      }
      return captions;
    }
  }

  /// <summary>
  /// Serves one stats page, encoded in Shift_JIS, at /team on 127.0.0.1; every other path is 404.
  /// </summary>
  sealed class StatsPage : IDisposable
  {
    private readonly HttpListener listener = new HttpListener();
    private readonly byte[] page;
    public readonly string Url;

    public StatsPage(params string[][] rows)
    {
      page = Encoding.GetEncoding("Shift_JIS").GetBytes("<html><table>\n" + string.Concat(rows.Select(r =>
        "<tr class=\"stats\"><td>" + string.Join("</td><td align=\"right\">", r) + "</td></tr>\n")) + "</table></html>");
      // Binding port 0 makes the system pick a free port, which is released and then used for the
      // HttpListener prefix.
      TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
      probe.Stop();
      listener.Prefixes.Add(root);
      listener.Start();
      Url = root + "team";
      new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
      // GetContext throws once Dispose closes the listener, and the empty catch then ends the
      // thread.
      try {
        while (true) {
          HttpListenerContext c = listener.GetContext();
          if (c.Request.Url.AbsolutePath == "/team") c.Response.OutputStream.Write(page, 0, page.Length);
          else c.Response.StatusCode = 404;
          c.Response.Close();
        }
      } catch {
      }
    }

    public void Dispose()
    {
      listener.Close();
    }
  }
}
