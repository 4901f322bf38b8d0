/*
 * A 30-pixel-high list row with an icon docked left, a right-aligned count docked right and the
 * name filling the rest. The Count setter keeps the stored number and the label text in step, so
 * callers only assign Count.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.UserControls
{
    /// <summary>カテゴリ一覧の項目(アイコン、名前、件数)</summary>
    public class CategoryListItem : UserControl
    {
        protected Label m_countlabel = new Label();

        protected int m_count = 0;
        public int Count
        {
            get { return m_count; }
            set
            {
                m_count = value;
                m_countlabel.Text = value.ToString();
            }
        }

        public CategoryListItem(string name, int count, Image icon)
        {
            Height = 30;

            Label namelabel = new Label() { Text = name, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            m_countlabel.Dock = DockStyle.Right;
            m_countlabel.Width = 40;
            m_countlabel.TextAlign = ContentAlignment.MiddleRight;
            PictureBox picture = new PictureBox() { Image = icon, Dock = DockStyle.Left, Width = 30, SizeMode = PictureBoxSizeMode.Zoom };

            // WinForms docks the last-added control first, so the picture and count take their
            // edges before the Fill name label gets the remaining space.
            Controls.Add(namelabel);
            Controls.Add(m_countlabel);
            Controls.Add(picture);

            Count = count;
        }
    }
}
