/*
 * Escapes user text so it can be placed in a DataView RowFilter LIKE pattern inside single quotes.
 */
using System.Text;

namespace Common.Util.Convert
{
    /// <summary>文字列のエスケープ</summary>
    public static class Escape
    {
        /// <summary>DataViewのRowFilterのLIKE '%…%'用</summary>
        public static string DataGridViewLikeFilter(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\'':
                        // A single quote is doubled so it stays inside the string literal; for
                        // example, it's becomes it''s.
                        builder.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        // Wildcards and brackets are wrapped in brackets so they match literally;
                        // for example, 50% becomes 50[%].
                        builder.Append('[').Append(c).Append(']');
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }
    }
}
