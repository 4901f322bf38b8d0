using Xunit;

using Common.Util.Convert;

using App.Data;
using App.Manager;

namespace App.Tests
{
    public class RuleTests
    {
        [Fact]
        public void LikeFilterEscapeQuotesAndBracketsWildcards()
        {
            Assert.Equal("it''s [[]a[]][*][%]", Escape.DataGridViewLikeFilter("it's [a]*%"));
        }

        [Fact]
        public void ItemRoundTripsThroughEncryptionOnlyWithItsPassword()
        {
            new DataManagerDB();
            PasswordData data = new PasswordData() { ID = 7, Title = "mail", Type = PasswordData.ItemTypeEnum.Wallet, Favorite = true };
            data.DetailList.Add(new PasswordDetailData() { Title = "b", Value = "2", Order = 1, Type = PasswordDetailData.DataTypeEnum.Password });
            data.DetailList.Add(new PasswordDetailData() { Title = "a", Value = "1", Order = 0 });
            PasswordDataItem item = new PasswordDataItem();
            byte[] saved = item.Save(data, "pw");

            PasswordData loaded = (PasswordData)item.Load(saved, "pw");
            Assert.Equal(7, loaded.ID);
            Assert.Equal("mail", loaded.Title);
            Assert.Equal(PasswordData.ItemTypeEnum.Wallet, loaded.Type);
            Assert.True(loaded.Favorite);
            Assert.Equal(new[] { "a", "b" }, loaded.DetailList.ConvertAll(d => d.Title));
            Assert.Equal(PasswordDetailData.DataTypeEnum.Password, loaded.DetailList[1].Type);

            Assert.Null(item.Load(saved, "other"));
        }
    }
}
