using System;
using System.Runtime.CompilerServices;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using DevExpress.XtraEditors;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : XtraForm
    {
        /// <summary>
        /// The helpers the form calls that no other part held, in the style of the others: object in,
        /// cast at the point of use.
        /// </summary>
        internal static object DEBUGGER
        {
            get { return GetLogger(); }
        }

        internal static void LOG(object logger, object message, Act4Quote.LogLevel level)
        {
            WriteLog(logger, message, level);
        }

        internal static string GetString(int id)
        {
            return Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }

        /// <summary>
        /// The form's start, run by its Load handler: SetUpForm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeQuoteForm(object form)
        {
            ((FormQuoting)form).SetUpForm(form, EventArgs.Empty);
        }

        internal static void SetAttachment(object history, object attachment)
        {
            ((History)history).Attachment = (Attachment)attachment;
        }

        internal static void SetManagerId(object history, Guid userId)
        {
            ((History)history).ManageUserID = userId;
        }

        internal static void SetCreatorId(object history, Guid userId)
        {
            ((History)history).CreateUserID = userId;
        }

        internal static Guid GetUserId(object user)
        {
            return ((User)user).ID;
        }

        internal static void SetStartTime(object history, DateTime time)
        {
            ((History)history).StartTime = time;
        }

        internal static void SetEndTime(object history, DateTime time)
        {
            ((History)history).EndTime = time;
        }

        internal static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Writes the history, with its links and attachment, to the database.
        /// </summary>
        internal static void SaveHistory(object history)
        {
            ((History)history).Update();
        }
    }
}
