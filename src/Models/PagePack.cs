/*
 * Pairs a list of items of type T with a total row count that is set separately from the list's
 * length.
 */
namespace Service.Models;

public class PagePack<T>
{
    public int TotalRowCount { get; set; }
    public List<T> Items { get; set; }
}
