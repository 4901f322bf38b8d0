/*
 * Contract for items that name a table and produce a string for creating it.
 */
namespace App.Data.Database
{
    public interface IDBItem
    {
        string TableName { get; }
        string CreateTable();
    }
}
