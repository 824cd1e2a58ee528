/*
 * Declares five log levels, DEBUG through FATAL, numbered 0 to 4.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace QBImportTable.Classes
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum LogLevel { DEBUG, INFO, WARNING, ERROR, FATAL }
}
