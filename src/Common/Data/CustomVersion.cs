namespace Common.Data
{
    /// <summary>バージョン情報</summary>
    public class CustomVersion
    {
        protected System.Version m_version;

        /// <summary>
        /// version must not be null, because ToString dereferences it.
        /// </summary>
        public CustomVersion(System.Version version)
        {
            m_version = version;
        }

        public override string ToString()
        {
            return m_version.ToString();
        }
    }
}
