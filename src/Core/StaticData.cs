/*
 * Exposes the attachment size pool [50, 150, 300] to REST output through JsStatic.
 */
namespace Service.Core;

public class StaticData
{
    [JsStatic]
    public static int[] AttachSizePool = [50, 150, 300];
}
