/*
 * Process-wide thread-safe map from task id to latest snapshot, written by the background import
 * and read by the socket; Get returns null for unknown ids.
 */
using System.Collections.Concurrent;

namespace Service.Controllers.Web.Librarian.Models;

public static class ImportProgressStore
{
  private static readonly ConcurrentDictionary<string, ImportProgressDTO> _progress = new();

    public static void Set(string id, ImportProgressDTO dto) => _progress[id] = dto;

    public static ImportProgressDTO Get(string id) => _progress.TryGetValue(id, out var dto) ? dto : null;

    public static void Remove(string id) => _progress.TryRemove(id, out _);
}
