/*
 * Edits a password entry in a dialog. It has a title box, a grid of detail rows (name, type,
 * value), and buttons to cancel, accept, or fill a row with a generated password. The constructor
 * copies the entry into the controls, and Data builds a fresh PasswordData from them, carrying
 * over the fields the dialog does not edit. Edited compares that copy with the original, so the
 * entry passed in is never modified.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Common.Dialog;
using Common.Manager;

using App.Data;

namespace App.Dialog
{
    /// <summary>項目の作成、編集ダイアログ(編集時は元の項目を変更しない)</summary>
    public class ItemDialog : BaseDialog
    {
        /// <summary>
        /// The entry passed in; it is read only for display and comparison.
        /// </summary>
        protected PasswordData m_original;
        protected TextBox m_titletxt = new TextBox();
        protected DataGridView m_list = new DataGridView();
        protected ContextMenuStrip m_typemenu = new ContextMenuStrip();

        /// <summary>新規作成</summary>
        public ItemDialog(PasswordData.ItemTypeEnum type)
            : this(new PasswordData() { Type = type, Icon = DataManager.GetInstance().GetBitmapResource(type + ".png") })
        {
        }

        /// <summary>編集</summary>
        public ItemDialog(PasswordData data)
        {
            m_original = data;
            ClientSize = new Size(600, 400);
            // The label becomes a short caption above the title box instead of filling the dialog.
            m_message.Dock = DockStyle.Top;
            m_message.Height = 30;
            m_message.Padding = new Padding(3);
            Message = "タイトル";

            m_titletxt.Name = "TitleTxt";
            m_titletxt.Text = data.Title;
            AddContent(m_titletxt, DockStyle.Top);
            ActiveControl = m_titletxt;

            m_list.Name = "DetailList";
            m_list.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_list.Columns.Add("Title", "項目名");
            m_list.Columns.Add("Type", "種類");
            // Typing into the type cell is blocked; its label is set by the menu, by the initial
            // rows and by GeneratePassword.
            m_list.Columns[1].ReadOnly = true;
            // The type is chosen from a menu opened by clicking the type cell: Mono's grid does not
            // open a combo box cell's list.
            foreach (PasswordDetailData.DataTypeEnum value in Enum.GetValues(typeof(PasswordDetailData.DataTypeEnum)))
            {
                string text = PasswordDetailData.DataTypeEnumString.GetString(value);
                // Each menu item captures its own label and writes it into whichever row is
                // current when it is clicked.
                m_typemenu.Items.Add(text).Click += (sender, e) => m_list.CurrentRow.Cells[1].Value = text;
            }
            m_list.CellClick += (sender, e) =>
            {
                // Clicks on the header (row -1) or on the empty new row open no menu.
                if (e.ColumnIndex == 1 && e.RowIndex >= 0 && !m_list.Rows[e.RowIndex].IsNewRow)
                {
                    m_typemenu.Show(Cursor.Position);
                }
            };
            m_list.Columns.Add("Value", "値");
            foreach (PasswordDetailData detail in data.DetailList)
            {
                m_list.Rows.Add(detail.Title, PasswordDetailData.DataTypeEnumString.GetString(detail.Type), detail.Value);
            }
            AddContent(m_list, DockStyle.Fill);
            // The child order becomes list 0, title box 1, label 2, buttons 3. Docking from the
            // highest index down puts the buttons at the bottom, the label at the top, the title
            // box below it, and lets the list fill the rest.
            Controls.SetChildIndex(m_message, 2);

            AddButton("キャンセル", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
            // Buttons appear right to left in the order added: キャンセル, OK, then パスワード生成, whose
            // DialogResult.None leaves the dialog open.
            AddButton("パスワード生成", DialogResult.None).Click += (sender, e) => GeneratePassword();
        }

        /// <summary>入力内容の項目</summary>
        public PasswordData Data
        {
            get
            {
                // Commits a cell that is still being edited, so its text is included.
                m_list.EndEdit();

                PasswordData data = new PasswordData();
                data.ID = m_original.ID;
                data.Icon = m_original.Icon;
                data.Type = m_original.Type;
                data.Favorite = m_original.Favorite;
                // These fields are copied unchanged; LastUpdate is not refreshed here.
                data.LastUpdate = m_original.LastUpdate;
                data.Title = m_titletxt.Text;
                foreach (DataGridViewRow row in m_list.Rows)
                {
                    if (row.IsNewRow)
                    {
                        continue;
                    }
                    PasswordDetailData detail = new PasswordDetailData();
                    detail.ID = (ulong)row.Index;
                    // Details are renumbered from their grid position on every call; three rows
                    // get ID and Order 0, 1 and 2.
                    detail.Order = row.Index;
                    // Empty cells read as null and become empty strings; a missing type falls back
                    // to Text.
                    detail.Title = (row.Cells[0].Value as string) ?? string.Empty;
                    detail.Type = PasswordDetailData.DataTypeEnumString.GetEnum(
                        (row.Cells[1].Value as string) ?? PasswordDetailData.DataTypeEnumString.GetString(PasswordDetailData.DataTypeEnum.Text));
                    detail.Value = (row.Cells[2].Value as string) ?? string.Empty;
                    data.DetailList.Add(detail);
                }
                return data;
            }
        }

        /// <summary>元の項目から変更されたか</summary>
        public bool Edited
        {
            get
            {
                PasswordData data = Data;
                // Only the title and each detail's title, type and value count, in order.
                // Anonymous types compare member by member, and the renumbered ID and Order are
                // ignored.
                return data.Title != m_original.Title
                    || !data.DetailList.Select(detail => new { detail.Title, detail.Type, detail.Value })
                        .SequenceEqual(m_original.DetailList.Select(detail => new { detail.Title, detail.Type, detail.Value }));
            }
        }

        /// <summary>選択中の行(なければ新しい行)に生成したパスワードを入れる</summary>
        protected void GeneratePassword()
        {
            // The generator item must be registered under this name with AddItem; otherwise the
            // cast gives null.
            GeneratePasswordDataItem generator = DataManager.GetInstance().DataItem("パスワード生成データ管理") as GeneratePasswordDataItem;

            // Commits any pending edit before CurrentRow is read and its cells are written.
            m_list.EndEdit();
            DataGridViewRow row = m_list.CurrentRow;
            if (row == null || row.IsNewRow)
            {
                // Rows.Add returns the index of the row it adds.
                row = m_list.Rows[m_list.Rows.Add()];
            }
            row.Cells[1].Value = PasswordDetailData.DataTypeEnumString.GetString(PasswordDetailData.DataTypeEnum.Password);
            // Fills the value with a 16-character password from the stored character sets; the
            // row's title is left as it is.
            row.Cells[2].Value = generator.Data.Generate(16);
        }
    }
}
