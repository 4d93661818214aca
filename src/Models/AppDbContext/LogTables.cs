using Service.CoreCustomization.Logging;

namespace Service.Models.AppDbContext;

/// <summary>
/// The request-log tables, one per kind of caller; each row has the shape of an HttpCallLogEntry.
/// </summary>
public class LogCommon : HttpCallLogEntry { }

public class LogEasybookrfid : HttpCallLogEntry { }

public class LogGate : HttpCallLogEntry { }

public class LogLogin : HttpCallLogEntry { }

public class LogPatron : HttpCallLogEntry { }

public class LogSafekeeper : HttpCallLogEntry { }

public class LogSmartshelf : HttpCallLogEntry { }

public class LogStat : HttpCallLogEntry { }

public class LogStation : HttpCallLogEntry { }

public class LogUnknown : HttpCallLogEntry { }

public class LogUser : HttpCallLogEntry { }
