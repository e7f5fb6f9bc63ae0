using System;

/// <summary>
/// Flags enum; values can be combined, e.g. WARNING | ERROR = 12.
/// </summary>
[Flags]
public enum LogLevel
{
    NONE = 0,
    DEBUG = 1, // System.Diagnostics.Debug series of methods
    INFO = 2, // general debug info
    WARNING = 4,
    ERROR = 8,
    EXCEPT = 16,
    CRITICAL = 32, // for production
}
