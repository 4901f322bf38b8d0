/*
 * Tests the authentication-code generator directly and through the detail view, the password
 * generator's character sets, and the generate button in the item dialog. UI tests run inside
 * UI.Run, start from UI.StartNewVault and act on opened dialogs in the callbacks passed to UI.Do.
 * They check results both in the controls and in the stored data items.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using Common.Manager;

using App.Data;
using App.Forms;
using App.Manager;
using App.Panels;
using App.UserControls;

namespace App.Tests
{
    public class CodeTests
    {
        [Fact]
        public void AuthenticationCodeFollowsRfc6238()
        {
            // The RFC's SHA-1 secret "12345678901234567890" in Base32; its codes are the last six digits.
            string secret = "GEZDGNBVGY3TQOJQGEZDGNBVGY3TQOJQ";
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // At 59 s the counter is 1; at 1111111109 s it is 37037036, since 37037036 × 30 + 29 =
            // 1111111109.
            Assert.Equal("287082", DetailListControl.GetTotp(secret, epoch.AddSeconds(59)));
            Assert.Equal("081804", DetailListControl.GetTotp(secret, epoch.AddSeconds(1111111109)));
            // The '!' is outside the Base32 alphabet, so the result is empty.
            Assert.Equal("", DetailListControl.GetTotp("not base32!", epoch));
        }

        [Fact]
        public void DetailViewShowsTheCurrentAuthenticationCode()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = ItemTests.Panel(form);
                ItemTests.New(panel, "LoginItem", "mail", "2fa", "認証コード", "JBSWY3DPEHPK3PXP");
                ItemTests.Select(panel, 1, "mail");
                DataGridView fields = UI.Field<DataGridView>(ItemTests.Detail(panel), "m_list");
                // The value cell is blanked so the assertion shows a timer tick rewrote it; 1200
                // ms is longer than the 1000 ms interval.
                fields[1, 0].Value = "";
                UI.Wait(1200);
                Assert.Equal(DetailListControl.GetTotp("JBSWY3DPEHPK3PXP", DateTime.UtcNow), fields[1, 0].Value);
                form.Close();
            });
        }

        [Fact]
        public void GeneratedPasswordsUseOnlyTheSets()
        {
            new DataManagerDB();
            GeneratePasswordData sets = ((GeneratePasswordDataItem)DataManager.GetInstance().DataItem("パスワード生成データ管理")).Data;
            // The default character sets together hold 94 characters.
            Assert.Equal(94, sets.Chars.Count + sets.Digits.Count + sets.Symbols.Count);

            GeneratePasswordData small = new GeneratePasswordData();
            small.Chars.Add('a');
            small.Digits.Add('1');
            small.Symbols.Add('#');
            // With one character per set, a 300-character password must contain each of '#', '1'
            // and 'a' and nothing else. Sorted by character code they concatenate to "#1a".
            string password = small.Generate(300);
            Assert.Equal(300, password.Length);
            Assert.Equal("#1a", string.Concat(password.Distinct().OrderBy(c => c)));
        }

        [Fact]
        public void GenerateButtonPutsANewPasswordInTheSelectedField()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                string first = null, second = null;
                UI.Do(() => UI.Field<ToolStripMenuItem>(ItemTests.Panel(form), "LoginItem").PerformClick(), f =>
                {
                    DataGridView grid = UI.Find<DataGridView>(f, "DetailList");
                    Button generate = UI.Field<FlowLayoutPanel>(f, "m_buttons").Controls.OfType<Button>().Single(b => b.Text == "パスワード生成");
                    // A テキスト row with value "old" is added and made current so the generate button
                    // fills it.
                    grid.Rows.Add("pw", "テキスト", "old");
                    grid.CurrentCell = grid[0, 0];
                    generate.PerformClick();
                    first = (string)grid[2, 0].Value;
                    generate.PerformClick();
                    second = (string)grid[2, 0].Value;
                    UI.OK()(f);
                });
                // The second generated password is 16 characters long and differs from the first.
                // After OK it is the saved value, and the field's type has become Password.
                Assert.Equal(16, second.Length);
                Assert.NotEqual(first, second);
                PasswordDetailData saved = ((PasswordDataItem)DataManager.GetInstance().DataItem("パスワードデータ管理")).ItemList.Single().DetailList.Single();
                Assert.Equal(second, saved.Value);
                Assert.Equal(PasswordDetailData.DataTypeEnum.Password, saved.Type);
                form.Close();
            });
        }
    }
}
