/*
 * Single book line of an SkReturn, holding BookId as a string and ReturnId as its key.
 */
namespace Service.Models.AppDbContext;

public partial class SkReturnsBody
{
    public int Id { get; set; }

    public string BookId { get; set; } = null!;

    public int ReturnId { get; set; }

    public virtual SkReturn Return { get; set; } = null!;
}
