/*
 * A colour entry made of an integer Id and an HTML colour string.
 */
namespace Service.Models.AppDbContext;

public class DirColor
{
    public int Id { get; set; }

    public string ColorHtml { get; set; } = null!;
}
