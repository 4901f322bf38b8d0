namespace Common.Data
{
    /// <summary>データ管理の基底クラス</summary>
    public class DataItemBase
    {
    }
}
