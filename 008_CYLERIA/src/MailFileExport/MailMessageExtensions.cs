/*
 * Writes a mail message into a file by driving non-public framework members through reflection. It
 * opens the file, may write a UTF-8 header line, builds an internal writer type over the stream,
 * has the message write itself into that writer, then calls a parameterless method on the writer.
 * Each helper below wraps one framework call behind object-typed parameters and casts, so a wrong
 * argument type fails only at run time with InvalidCastException.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Net.Mail;
using System.IO;

namespace MailFileExport
{
    internal static class MailMessageExtensions
    {
        public static void SaveToFile(this object message, object fileName, bool writeHeader = true)
        {
            object mailWriter = null;
            // FileMode.Create truncates an existing file, so saving to the same path again
            // replaces the old content.
            FileStream stream = (FileStream)OpenFileStream(fileName, FileMode.Create);

            try
            {
                // The header is resource 9128 plus Environment.NewLine, encoded as UTF-8.
                // BinaryWriter.Write(byte[]) adds no length prefix, so the file starts with
                // exactly that text.
                if (writeHeader)
                    WriteBytes(new BinaryWriter(stream), 
                                EncodeText(GetUtf8Encoding(), 
                                ConcatStrings(GetResourceString(9128), 
                                GetNewLine())));

                // Finds a type by the name in resource 9154, looking in the assembly that defines
                // SmtpClient. It then invokes that type's non-public constructor that takes a
                // single Stream, passing the open file stream.
                mailWriter = InvokeConstructor(GetTypeByName(GetTypeFromRuntimeHandle(typeof(SmtpClient).TypeHandle).Assembly, GetResourceString(9154)).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, (Binder)null, new Type[1] { GetTypeFromRuntimeHandle(typeof(Stream).TypeHandle) }, (ParameterModifier[])null), new object[1] { stream });
                // Calls the non-public MailMessage method named by resource 9210 with the writer
                // and two true flags. So message must really be a MailMessage, even though the
                // parameter is typed object.
                InvokeMethod(GetTypeFromRuntimeHandle(typeof(MailMessage).TypeHandle).GetMethod((string)GetResourceString(9210), BindingFlags.Instance | BindingFlags.NonPublic), message, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[3]
                {
                    mailWriter,
                    true,
                    true
                }, null);
                // This call must come after the message has written itself and before the stream
                // is disposed.
                InvokeMethod(mailWriter.GetType().GetMethod((string)GetResourceString(9222), BindingFlags.Instance | BindingFlags.NonPublic), mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[0], null);
            }
            finally
            {
                // Disposes the stream even when a reflection call throws, which can leave a
                // partially written file at the path.
                if (stream != null)
                {
                    DisposeObject(stream);
                }
            }
        }
        internal static object OpenFileStream(object path, FileMode mode)
        {
            return System.IO.File.Open(((string)path), mode);
        }
        internal static object GetUtf8Encoding()
        {
            return System.Text.Encoding.UTF8;
        }
        /// <summary>
        /// Returns the decrypted text typed as object, and callers cast it to string.
        /// </summary>
        internal static object GetResourceString(int id)
        {
            return Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }
        internal static object GetNewLine()
        {
            return System.Environment.NewLine;
        }
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat(((string)first), ((string)second));
        }
        internal static object EncodeText(object encoding, object text)
        {
            return ((System.Text.Encoding)encoding).GetBytes(((string)text));
        }
        internal static void WriteBytes(object writer, object bytes)
        {
            ((System.IO.BinaryWriter)writer).Write(((byte[])bytes));
        }
        internal static System.Type GetTypeFromRuntimeHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
        /// <summary>
        /// Returns null instead of throwing when the assembly has no type with that name.
        /// </summary>
        internal static System.Type GetTypeByName(object assembly, object typeName)
        {
            return ((System.Reflection.Assembly)assembly).GetType(((string)typeName));
        }
        internal static object InvokeConstructor(object constructor, object arguments)
        {
            return ((System.Reflection.ConstructorInfo)constructor).Invoke(((object[])arguments));
        }
        /// <summary>
        /// An exception thrown inside the invoked member arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static object InvokeMethod(object method, object target, BindingFlags flags, object binder, object arguments, object culture)
        {
            return ((System.Reflection.MethodBase)method).Invoke(target, flags, (Binder)binder, ((object[])arguments), (System.Globalization.CultureInfo)culture);
        }
        internal static void DisposeObject(object disposable)
        {
            ((System.IDisposable)disposable).Dispose();
        }
    }
}
