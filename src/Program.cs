/*
 * Runs the main BOINCStateScraper window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace BOINCStatsScraper
{
  static class Program
  {
    #region エントリポイント
    [STAThread]
    static void Main()
    {
      Application.Run(new BOINCStateScraper());
    }
    #endregion
  }
}
