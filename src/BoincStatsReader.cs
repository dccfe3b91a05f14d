/*
 * Downloads a stats page by URL, decodes it as Shift_JIS and extracts table rows into ten-string
 * arrays held in listItems. It then calls the delegate supplied at construction so the caller can
 * redraw. A connection failure becomes a WebException and a read or parse failure a
 * BoincStatsException, each with a fixed message. getListItems filters the stored rows by a
 * numeric threshold on one column.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Net;


namespace BOINCStatsScraper
{
  #region class BoincStatsException
  public class BoincStatsException : Exception
  {
    public BoincStatsException() : base()
    {
    }
    
    public BoincStatsException(string message) : base(message)
    {
    }
    
    public BoincStatsException(string message, System.Exception inner) : base(message)
    {
    }
  }
  #endregion

  #region class BoincStatsReader
  public class BoincStatsReader
  {
    // フィールド ---------------------------------------------------------------
    
    private ArrayList listItems;
    /// <summary>
    /// Invoked on whatever thread ran getStatsData, and only after a fetch completed without an
    /// exception.
    /// </summary>
    private ReloadListDelegate rld;


    // プロパティ ---------------------------------------------------------------
    public ArrayList ListItems
    {
      get { return listItems; }
    }


    // プロシージャ -------------------------------------------------------------

    #region コンストラクタ
    public BoincStatsReader(ReloadListDelegate rld)
    {
      this.rld = rld;
      listItems = new ArrayList();
    }
    #endregion

    public bool isEmpty()
    {
      if ( listItems.Count == 0 ) return true;
      else                        return false;
    }

    /// <summary>
    /// Keeps rows whose column 5+n is at least Creget once the thousands commas are removed; rows
    /// showing "-" or nothing are skipped. Any other column that is not a number makes Parse throw.
    /// </summary>
    public ArrayList getListItems(ulong Creget, int n)
    {
      ArrayList a = new ArrayList();
      foreach ( string[] s in listItems ) {
        // Rows always have 10 entries, so n must lie between 0 and 4 for the index to stay in
        // range.
        if ( s[5+n] != "-" && s[5+n] != "" ) {
          if (ulong.Parse(s[5+n].Replace(",", "")) >= Creget) {
            a.Add(s);
          }
        }
      }
      return a;
    }

    public void getStatsData(string url)
    {
      HttpWebRequest request = null;
      HttpWebResponse response = null;

      // BOINC STATSへの接続
      try {
        // Every failure in this step, including a bad URL, is replaced by a WebException with a
        // fixed message, and the original details are dropped.
        request  = WebRequest.Create(url) as HttpWebRequest;
        response = request.GetResponse() as HttpWebResponse;
      } catch {
        throw new WebException("BOINC statsから応答がありませんでした。");
      }

      // BOINC STATSからデータを取得する
      try 
      {
        StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("Shift_JIS"));
        StatsScraper statsScraper = new StatsScraper(sr.ReadToEnd());
        // Cleared only after the whole body has been read, so a failed download or read leaves the
        // previous rows in place.
        listItems.Clear();

        string[] columns;
        
        // スクレイピング
        while ((columns = statsScraper.GetNextData()) != null)
        {
          listItems.Add(columns);
        }

        // Stream を閉じる
        sr.Close();
      } 
      catch 
      {
        throw new BoincStatsException("BOINC statsから情報を取得できませんでした。");
      }
      finally
      {
        // Runs on both the success and failure paths, so the response is released even when
        // parsing fails.
        response.Close();
      }
      
      rld();
    }
  }
  #endregion

  // 補助クラス ---------------------------------------------------------------

  #region class StatsScraper

  class StatsScraper
  {
    public Match m;
    
    /// <summary>
    /// Matches the first &lt;tr class="stats…"&gt; row; GetNextData then walks the following
    /// matches. Without RegexOptions.Singleline '.' does not cross line breaks, so a row split over
    /// several lines is not matched.
    /// </summary>
    public StatsScraper(string buf)
    {
      // <tr class="stats *">～</tr> をスクレイピングする
      Regex regex1 = new Regex("<tr class=\"stats.*?>(?<dat>.*?)</tr>");
      
      m = regex1.Match(buf);
    }

    /// <summary>
    /// Returns null once no row match remains. Otherwise it returns the first ten &lt;td&gt; cells
    /// of the current row with &amp;nbsp; removed, arrow images replaced by arrow characters and
    /// links replaced by their text, and then advances to the next row.
    /// </summary>
    public string[] GetNextData()
    {
      if (!m.Success)
        return null;

      // 現在の行の中身を対象とする
      string buf = m.Groups["dat"].Value;
      
      //td, URL, &nbsp; の除去
      Regex regex2 = new Regex("<td.*?>(?<dat>.*?)</td>");
      Match mm;
      Regex iReg = new Regex("<a .*?>(?<a>.*?)</a>");

      mm = regex2.Match(buf);
      string[] ss = new string[10];
      for ( int i = 0; i < 10; i++ ) {
        ss[i] = mm.Groups["dat"].Value.Replace("&nbsp;","");
        ss[i] = ss[i].Replace("&nbsp","");
        ss[i] = ss[i].Replace("<img src=\"/graphics/up.gif\">", "↑");
        ss[i] = ss[i].Replace("<img src=\"/graphics/down.gif\">", "↓");
        ss[i] = ss[i].Replace("<img src=\"/graphics/equal.gif\">", "→");
        
        // Only the inner text of the first anchor is kept, and any text outside that anchor in the
        // cell is dropped.
        Match im = iReg.Match(ss[i]);  
        if (im.Success) {
          ss[i] = im.Groups["a"].Value;
        }

        mm = mm.NextMatch();
      }

      // 次の行へ進む
      m = m.NextMatch();
      
      return ss;
    }
  }
  #endregion

  public delegate void ReloadListDelegate();
}
