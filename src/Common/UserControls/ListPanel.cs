/*
 * Stacks child controls top to bottom as list items and tracks one selected index. Adding a
 * control positions it, stretches it across the panel and hooks its clicks. A click anywhere
 * inside an item sets SelectedIndex, which repaints the highlight and raises SelectedIndexChanged.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.UserControls
{
    public enum ItemSelectType
    {
        Single,
    }

    /// <summary>項目を上から順に並べて選択するリスト</summary>
    public class ListPanel : Panel
    {
        public delegate void SelectedIndexChangedDelegate(object sender, int changeindex);
        public event SelectedIndexChangedDelegate SelectedIndexChanged;

        public ItemSelectType SelectType { get; set; }

        public ControlCollection Items
        {
            get { return Controls; }
        }

        protected int m_selectedindex = -1;
        /// <summary>選択位置(-1は未選択)</summary>
        public int SelectedIndex
        {
            get { return m_selectedindex; }
            set
            {
                // Setting the same index again does nothing and raises no event.
                if (value == m_selectedindex)
                {
                    return;
                }
                m_selectedindex = value;
                for (int i = 0; i < Items.Count; ++i)
                {
                    // A value of -1 matches no item, so every highlight is cleared.
                    Items[i].BackColor = (i == value) ? SystemColors.Highlight : Color.Empty;
                }
                SelectedIndexChanged?.Invoke(this, value);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            Control item = e.Control;
            // The new item is already counted, so Count - 2 is the item just above it; for
            // example, the third item gets Top = Items[1].Bottom.
            item.Top = (Items.Count > 1) ? Items[Items.Count - 2].Bottom : 0;
            item.Width = ClientSize.Width;
            item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AddClick(item, item);
        }

        /// <summary>項目と子コントロールのクリックで選択</summary>
        protected void AddClick(Control control, Control item)
        {
            // The item's index is looked up at click time rather than stored. Only children
            // present at this moment get the handler.
            control.Click += (sender, e) => SelectedIndex = Items.IndexOf(item);
            foreach (Control child in control.Controls)
            {
                AddClick(child, item);
            }
        }
    }
}
