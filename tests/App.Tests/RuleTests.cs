/*
 * Tests for escaping a data-grid LIKE filter, saving and loading a password-protected vault item,
 * the interval timer's deadline and local settings kept in a file. Two tests first construct a
 * DataManagerDB and discard it, keeping only what its constructor does.
 */
using Xunit;

using System;

using Common.Data;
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
            // Single quotes are doubled and each of [, ], * and % is wrapped in brackets, so "[a]"
            // becomes "[[]a[]]" and "*" becomes "[*]".
            Assert.Equal("it''s [[]a[]][*][%]", Escape.DataGridViewLikeFilter("it's [a]*%"));
        }

        [Fact]
        public void ItemRoundTripsThroughEncryptionOnlyWithItsPassword()
        {
            new DataManagerDB();
            PasswordData data = new PasswordData() { ID = 7, Title = "mail", Type = PasswordData.ItemTypeEnum.Wallet, Favorite = true };
            data.DetailList.Add(new PasswordDetailData() { Title = "b", Value = "2", Order = 1, Type = PasswordDetailData.DataTypeEnum.Password });
            // This detail is added after the one with Order 1, so the later title check shows that
            // loading returns details sorted by Order, "a" before "b".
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

            // A wrong password yields null rather than an exception.
            Assert.Null(item.Load(saved, "other"));
        }

        [Fact]
        public void IntervalTimerPassesOnlyAtItsDeadline()
        {
            IntervalTimerInfo timer = new IntervalTimerInfo() { Interval = TimeSpan.FromSeconds(5) };
            DateTime now = DateTime.Now;
            // Before SetNextTime there is no deadline, so the check fails.
            Assert.False(timer.CheckTime(now));
            timer.SetNextTime(now);
            Assert.False(timer.CheckTime(now.AddSeconds(4)));
            // With a 5 s interval set at now, the deadline is now + 5 s: 4 s fails and exactly 5 s
            // passes.
            Assert.True(timer.CheckTime(now.AddSeconds(5)));
        }

        [Fact]
        public void LocalSettingsFileRoundTrips()
        {
            new DataManagerDB();
            LocalSystemDataItem saved = new LocalSystemDataItem() { FileName = "roundtrip.dat" };
            // Removing any leftover file makes the first Recycle report that nothing was read.
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "roundtrip.dat"));
            Assert.False(saved.Recycle());
            saved.SetData("自動ロック時間", 42.5M);
            saved.Freeze();

            // A fresh item with the same file name reads back what Freeze wrote.
            LocalSystemDataItem loaded = new LocalSystemDataItem() { FileName = "roundtrip.dat" };
            Assert.True(loaded.Recycle());
            Assert.Equal(42.5M, loaded.GetDecimalData("自動ロック時間"));
        }
    }
}
