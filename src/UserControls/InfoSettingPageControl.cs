/*
 * A settings page showing one label with the application name and, on the next line, its version,
 * both read from the DataManager when the page is built.
 */
using System.Windows.Forms;

using Common.Dialog;
using Common.Manager;

namespace App.UserControls
{
    /// <summary>プログラムの情報</summary>
    public class InfoSettingPageControl : SettingPageControl
    {
        public InfoSettingPageControl()
        {
            Text = "情報";

            DataManager dm = DataManager.GetInstance();
            Controls.Add(new Label()
            {
                Name = "InfoLbl",
                Text = string.Format("{0}\nバージョン {1}", dm.AppName, dm.AppVersion),
                Left = 10,
                Top = 10,
                AutoSize = true,
            });
        }
    }
}
