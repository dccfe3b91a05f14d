// A stand-in for the stats web site: it serves each team's statistics page, built from a data file
// that the user writes, so that 取得 can be tried on a machine that cannot reach the real site.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace StatsSite
{
  static class Program
  {
    #region エントリポイント
    /// <summary>
    /// Arguments: the port, and the folder that holds NAME.txt for each team; GET /team/NAME answers
    /// with NAME's page, encoded in Shift_JIS, and a team with no data file gets 404.
    /// </summary>
    static void Main(string[] args)
    {
      HttpListener listener = new HttpListener();
      listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
      listener.Start();
      Console.WriteLine("http://127.0.0.1:" + args[0] + "/team/NAME で " + args[1] + " の NAME.txt を配信します。");

      while (true)
      {
        HttpListenerContext c = listener.GetContext();
        string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
        string file = Path.Combine(args[1], Path.GetFileName(path) + ".txt");
        if (path.StartsWith("/team/") && File.Exists(file))
        {
          byte[] page = Encoding.GetEncoding("Shift_JIS").GetBytes(Page(File.ReadAllLines(file)));
          c.Response.ContentType = "text/html; charset=Shift_JIS";
          c.Response.OutputStream.Write(page, 0, page.Length);
        }
        else
        {
          c.Response.StatusCode = 404;
        }
        c.Response.Close();
      }
    }
    #endregion

    #region ページの生成
    /// <summary>
    /// Each tab-separated line becomes one stats row of ten cells: the name as a link, three rank
    /// changes as arrows, the rank, then the credits with thousands separators; empty values show "-".
    /// </summary>
    static string Page(string[] lines)
    {
      StringBuilder html = new StringBuilder("<html><body><table>\n");
      foreach (string line in lines)
      {
        if (line.Trim() == "") continue;
        string[] v = line.Split('\t');
        html.Append("<tr class=\"stats\"><td><a href=\"/project/" + Uri.EscapeDataString(v[0]) + "\">" + v[0] + "</a></td>");
        for (int i = 1; i < 10; i++)
        {
          string s = i < v.Length ? v[i].Trim() : "";
          if (s == "") s = "-";
          else if (i <= 3)
          {
            int change = int.Parse(s);
            s = "<img src=\"/graphics/" + (change > 0 ? "up" : change < 0 ? "down" : "equal") + ".gif\">&nbsp;" + Math.Abs(change);
          }
          else if (i >= 5) s = decimal.Parse(s, CultureInfo.InvariantCulture).ToString("N0", CultureInfo.InvariantCulture);
          html.Append("<td>" + s + "</td>");
        }
        html.Append("</tr>\n");
      }
      return html.Append("</table></body></html>\n").ToString();
    }
    #endregion
  }
}
