/*
 * Packs non-null ids into bytes, four big-endian bytes per id, in input order; empty or all-null
 * input yields an empty array.
 */
using System.Runtime.CompilerServices;

namespace Service.Utils.Converters;

public static class CameraIdsConverter
{
    public static byte[] ConvertToVarbinary(IEnumerable<int?> ids)
    {
        var validIds = ids.Where(id => id.HasValue).Select(id => id.Value);
        var bytes = new byte[validIds.Count() * 4];
        var offset = 0;

        foreach (var id in validIds)
        {
            var idBytes = BitConverter.GetBytes(id);
            // Reversing on little-endian machines makes the output big-endian: id 258 becomes 00
            // 00 01 02.
            if (BitConverter.IsLittleEndian) Array.Reverse(idBytes);

            Buffer.BlockCopy(idBytes, 0, bytes, offset * 4, 4);
            offset++;
        }

        return bytes;
    }
}
