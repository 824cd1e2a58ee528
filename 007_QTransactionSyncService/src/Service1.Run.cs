/*
 * Runs as a service whose one-minute timer compares the current time with a scheduled time kept in
 * the current user's registry, and starts a sync pass when the two match in a shared format. The
 * pass checks the install, sets up licensing, then walks each company profile subkey: it logs on
 * to Act, syncs descriptors, runs the sync through a fresh QBFC session and tears that session
 * down. A per-pass failure count and status text are held in fields and feed the notification
 * email sent at the end. The field helpers convert a string to a field's declared type before
 * storing it on an Act company or contact, and a query helper reads a parent list ID over a
 * session.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Net;
using System.Security.Permissions;
using System.Timers;
using System.Net.Mail;
using System.Runtime.InteropServices;
using QBImportTable.Classes;
using Microsoft.Win32;
using Act.Framework;
using Act.Shared.Collections;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using System.Runtime.CompilerServices;
using Keystroke.InteropQBFC8;
using System.Windows.Forms;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Compared against each response's Type value; only responses of this type have their
        /// Detail read as a customer list.
        /// </summary>
        private const int CustomerQueryResponseType = 1015;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStart(string[] args)
        {
            // Needs pollTimer already built by ConfigureTimer; if it is null, the exception is
            // caught here and only logged, and the service runs with no polling.
            try
            {
                pollTimer.Enabled = true;
                pollTimer.Start();

                logger.Log((string)LookupString(90));
            }
            catch (Exception ex)
            {
                // Only the message is logged, so the stack trace is not kept.
                logger.Log(ex.Message, LogLevel.ERROR);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStop()
        {
            // Only stops future ticks; a pass already running on a timer thread keeps going to its
            // end.
            pollTimer.Enabled = false;
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetQuickBooksPath()
        {
            RegistryKey rk;
            string installPath;
            rk = Registry.LocalMachine;
            // OpenSubKey returns null for an absent key and GetValue returns null for a missing
            // value, so either case throws a NullReferenceException here; the timer handler's
            // catch logs it and skips that run.
            rk = rk.OpenSubKey((string)LookupString(120));
            installPath = rk.GetValue((string)LookupString(168)).ToString();
            return installPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigureTimer()
        {
            pollTimer = new System.Timers.Timer();
            // 60000 ms gives one schedule check a minute. Elapsed fires on a thread-pool thread,
            // so a long pass can still be running when the next tick arrives.
            pollTimer.Interval = 60000;
            pollTimer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
            isSyncing = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerElapsed(object source, ElapsedEventArgs e)
        {
            string qbExecutablePath;

            try
            {
                // A tick that arrives while a pass is running only logs and leaves, so a second
                // pass is not started on top of the first.
                if (isSyncing)
                {
                    logger.Log((string)LookupString(194));
                    return;
                }

                // Set before any registry or file work, so ticks arriving at any point during the
                // pass are turned away.
                isSyncing = true;
                DateTime runTime = DateTime.Now;

                // Default schedule used when the registry holds no stored time; its Ticks value is
                // 630823140000000000.
                DateTime fileRunTime = new DateTime(2000, 1, 1, 9, 0, 0);

                //Fetch datetime from stored param
                RegistryKey registryVariable = Registry.CurrentUser;

                // If the subkey is absent, the default stands and nothing is written; if the
                // subkey exists but the value is missing or empty, the default's ticks are stored
                // as a long so later ticks read them back.
                if (registryVariable.OpenSubKey((string)LookupString(288)) != null)
                {
                    registryVariable = registryVariable.OpenSubKey((string)LookupString(288), true);
                    string stored = registryVariable.GetValue((string)LookupString(368))?.ToString();
                    if (string.IsNullOrEmpty(stored))
                    {
                        stored = fileRunTime.Ticks.ToString();
                        registryVariable.SetValue((string)LookupString(368), fileRunTime.Ticks);
                    }
                    else
                    {
                        // The stored value is a tick count, so the default's 630823140000000000
                        // round-trips to the same DateTime; a non-numeric value throws and is
                        // caught by the outer handler.
                        var ticks = Convert.ToInt64(stored);
                        fileRunTime = new DateTime(ticks);
                    }
                }

                logger.Log(LookupString(390) + fileRunTime.ToString((string)LookupString(418)));
                logger.Log(LookupString(438) + runTime.ToString((string)LookupString(418)));

                // Only the formatted text is compared, so the stored date part matters only if the
                // format includes it; with one tick a minute, how often a pass starts depends on
                // how fine that format is.
                if (runTime.ToString((string)LookupString(418)) == fileRunTime.ToString((string)LookupString(418)))
                {
                    try
                    {
                        RegenerateLogFile(logger);

                        qbExecutablePath = Path.Combine(GetQuickBooksPath(), (string)LookupString(452));
                        // GetVersionInfo throws FileNotFoundException when the executable is
                        // missing, which sends a missing install to the catch below before any
                        // sync starts.
                        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(qbExecutablePath);

                        InitializeLicenseManager(GetLicenseManagerInstance(), true);
                    }
                    catch (Exception ex)
                    {
                        logger.Log(ex.ToString(), LogLevel.ERROR);
                        logger.Log((string)LookupString(472), LogLevel.ERROR);
                        ExitApplication(0);
                    }

                    try
                    {
                        // Failures escaping the whole company pass are logged with their message
                        // only; isSyncing is cleared either way.
                        SyncCompanyFiles();
                    }
                    catch (Exception ex)
                    {
                        logger.Log(LookupString(558) + ex.Message, LogLevel.ERROR);
                    }
                    isSyncing = false;
                }
                else
                    isSyncing = false;
            }
            catch (Exception ex)
            {
                logger.Log(LookupString(608) + ex.Message, LogLevel.ERROR);
                isSyncing = false;
            }

            // Cleared again on every path that reaches here, so a thrown error cannot leave the
            // guard set.
            isSyncing = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string QueryFirstCustomerName(string customerListId, QBSessionManager SessionManager)
        {
            try
            {

                // OnError roeContinue lets the remaining requests in the set run after one of them
                // fails.
                var msgSet = (IMsgSetRequest)CreateMsgSetRequest2(SessionManager, 6);
                msgSet.Attributes.OnError = ENRqOnError.roeContinue;
                var custQ = msgSet.AppendCustomerQueryRq();

                // The query is filtered to the single list ID passed in.
                custQ.ORCustomerListQuery.ListIDList.Add(customerListId);

                custQ.OwnerIDList.Add((string)LookupString(662));

                var response = SessionManager.DoRequests(msgSet);

                var rs = response.ResponseList;

                // Scanning stops at the first response whose status message contains the looked-up
                // marker.
                for (int i = 0; i <= rs.Count - 1; i++)
                {
                    IResponse r = rs.GetAt(i);
                    if (r.StatusMessage.Contains((string)LookupString(668)))
                    {
                        break;
                    }
                    if (r.Detail != null)
                    {
                        if ((int)r.Type.GetValue() == CustomerQueryResponseType)
                        {
                            var custRetList = (ICustomerRetList)r.Detail;
                            for (int custRetItemCounter = 0; custRetItemCounter <= custRetList.Count - 1; custRetItemCounter++)
                            {
                                // Returns on the first customer: its ParentRef ListID, or an empty
                                // string when reading it throws, for example for a customer with
                                // no parent. An empty result therefore means no match, no parent
                                // or any failure alike.
                                var custRet = custRetList.GetAt(custRetItemCounter);
                                string parentListId = "";
                                try
                                {
                                    parentListId = custRet.ParentRef.ListID.GetValue().ToString();
                                    return parentListId;
                                }
                                catch
                                {
                                    return "";
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return "";
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncCompanyFiles()
        {
            Process[] pname;
            RegistryKey registryVariable;

            // Before the pass, kills each process of the current user whose lowercased name equals
            // the looked-up name, so the pass begins with none of them running.
            pname = Process.GetProcesses();
            foreach (Process process in pname)
            {
                string processUser = process.StartInfo.EnvironmentVariables[(string)LookupString(708)];
                string currentUser = Environment.UserName;

                if (process.ProcessName.ToLower() == (string)LookupString(728) && processUser == currentUser)
                {
                    process.Kill();
                    logger.Log(LookupString(742) + process.Id.ToString());
                }
            }

            registryVariable = Registry.CurrentUser;
            if (registryVariable.OpenSubKey((string)LookupString(794)) == null)
            {
                // A missing profile key ends the pass with no email sent, since
                // SendNotificationEmail runs only after the try below.
                return;
            }
            registryVariable = registryVariable.OpenSubKey((string)LookupString(794));
            // companyPaths keeps the subkey names in a field; the loop below re-reads the same key
            // and works from its own copy.
            companyPaths = registryVariable.GetSubKeyNames();

            try
            {
                registryVariable = Registry.CurrentUser;
                if (registryVariable.OpenSubKey((string)LookupString(794)) == null)
                {
                    return;
                }
                else
                    registryVariable = registryVariable.OpenSubKey((string)LookupString(794));

                string[] subKeyNames = registryVariable.GetSubKeyNames();

                // Reset for each pass; SendNotificationEmail reads these to decide whether to send
                // and which body to use.
                profilesStarted = 0;
                failedProfileCount = 0;
                statusLog = "";

                // The loop condition tests profilesStarted, not i; both start at 0 and rise together, so
                // each subkey is visited once. A `continue` still advances both, since profilesStarted
                // was already incremented above.
                for (int i = 0; profilesStarted < subKeyNames.Length; i++)
                {
                    // Each profile gets a new QBFC session manager, which the finally block below
                    // ends, closes and releases.
                    QBSessionManager SessionManager = new QBSessionManagerClass();
                    DateTime SQStartTime = DateTime.Now;
                    profilesStarted++;

                    // Runs before LogOnToAct, which reads the shared actFramework,
                    // actDatabaseFile, actUser and actPassword fields. For the second of three
                    // profiles named X, the log line gets 2, 3 and X.
                    LoadRegistrySettings(subKeyNames[i]);
                    logger.Log(string.Format((string)LookupString(878), i + 1, subKeyNames.Length, subKeyNames[i]));

                    string TxtMessage = "";

                    try
                    {
                        try
                        {
                            logger.Log((string)LookupString(948));
                            LogOnToAct(actFramework, actDatabaseFile, actUser, actPassword);

                            logger.Log((string)LookupString(978));
                            // A failed descriptor sync counts as a failed profile; continue still
                            // runs the finally, but skips the status text, LogOffAct and the pause
                            // for that profile.
                            if (!SyncDescriptors())
                            {
                                logger.Log((string)LookupString(1014), LogLevel.ERROR);

                                failedProfileCount++;
                                continue;
                            }

                            ProcessQuickBooksSync(SessionManager);

                            TxtMessage = string.Format((string)LookupString(1176), i + 1, subKeyNames.Length, subKeyNames[i]);

                            logger.Log(TxtMessage);
                        }
                        catch (Exception ex)
                        {
                            TxtMessage = LookupString(1280) + ex.Message;
                            logger.Log(TxtMessage);
                            // failedProfileCount counts failed companies; the email uses it to choose the
                            // failure body and to send even when success notices are off.
                            failedProfileCount++;
                        }
                    }
                    
                    finally
                    {
                        logger.Log((string)LookupString(1338));
                        if (SessionManager != null)
                            SessionManager.EndSession();
                        if (SessionManager != null)
                            SessionManager.CloseConnection();
                        // EndSession and CloseConnection run before the COM object is released;
                        // releasing first would leave calls on a dead reference.
                        // Only a COM object can be released (QBFC's is; a managed stand-in is not).
                        if (Marshal.IsComObject(SessionManager))
                            Marshal.ReleaseComObject(SessionManager);
                        SessionManager = null;
                        // Collect, wait for finalizers, then collect again, so objects freed by
                        // finalizers during the first collection are reclaimed too.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                        // The same process sweep as at the start runs after every profile, so the
                        // next profile starts with none of those processes left.
                        pname = Process.GetProcesses();
                        foreach (Process processSubSys in pname)
                        {
                            string processUser = processSubSys.StartInfo.EnvironmentVariables[(string)LookupString(708)];
                            string currentUser = Environment.UserName;
                            
                            if (processSubSys.ProcessName.ToLower() == (string)LookupString(728) && processUser == currentUser)
                            {
                                processSubSys.Kill();
                                logger.Log(LookupString(742) + processSubSys.Id.ToString());
                            }
                        }
                        logger.Log((string)LookupString(1386));
                    }

                    // This profile's success or error text is appended with no separator; the
                    // whole string becomes part of the email body.
                    statusLog = statusLog + TxtMessage;

                    LogOffAct(actFramework);

                    // Two-second pause between profiles.
                    Thread.Sleep(2000);
                }
            }
            catch(Exception ex)
            {
                // An exception outside the per-profile catch, for example from
                // LoadRegistrySettings or LogOffAct, ends the loop early; the email is still sent
                // with the counts gathered so far.
                logger.Log(LookupString(1432) + ex.ToString());
            }

            SendNotificationEmail();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendNotificationEmail()
        {
            string sendMail = "";
            string authMode = "";
            string notifyOnSuccess = "";
            string port = "";
            RegistryKey registryVariable = Registry.CurrentUser;
            // Same profile key as the sync pass; if it is missing, registryVariable is null and
            // the first GetValue throws, so the method returns without mail.
            registryVariable = registryVariable.OpenSubKey((string)LookupString(794));

            try
            {
                // These three values are required: a missing one makes ToString throw and the
                // method return quietly. The port read below is optional.
                sendMail = registryVariable.GetValue((string)LookupString(1476)).ToString();
                authMode = registryVariable.GetValue((string)LookupString(1490)).ToString();
                notifyOnSuccess = registryVariable.GetValue((string)LookupString(1502)).ToString();
            }
            catch
            {
                return;
            }

            try
            {
                port = registryVariable.GetValue((string)LookupString(1518)).ToString();
            }
            catch
            {
            }

            // Mail goes out only when sendMail equals the enable value exactly, and then only if
            // at least one profile failed or the success flag equals it too. For example, 0
            // failures with the success flag off sends nothing, while 1 failure sends mail.
            if (sendMail != (string)LookupString(1530))
            {
                return;
            }

            if (failedProfileCount == 0 && notifyOnSuccess != (string)LookupString(1530))
            {
                return;
            }

            try
            {
                SmtpClient smtpClient = new SmtpClient();
                // Explicit credentials set below replace the default credentials only when the
                // auth mode matches.
                // Mono has no default (Windows logon) credentials and throws NotImplementedException on
                // this setter; there the explicit credentials below are the only ones.
                try { smtpClient.UseDefaultCredentials = true; } catch (NotImplementedException) { }

                // The stored auth mode is upper-cased before the comparison, so it matches
                // regardless of case.
                if (authMode.ToUpper() == (string)LookupString(1542))
                    smtpClient.Credentials = new NetworkCredential(registryVariable.GetValue((string)LookupString(1554)).ToString(), registryVariable.GetValue((string)LookupString(1574)).ToString());

                smtpClient.Host = registryVariable.GetValue((string)LookupString(1596)).ToString();

                try
                {
                    // A missing or non-numeric port falls back to 25.
                    smtpClient.Port = Convert.ToInt32(registryVariable.GetValue((string)LookupString(1518)).ToString());
                }
                catch
                {
                    smtpClient.Port = 25;
                }

                try
                {
                    // A missing or unparsable SSL value leaves EnableSsl at its default of false.
                    smtpClient.EnableSsl = Convert.ToBoolean(registryVariable.GetValue((string)LookupString(1620)).ToString());
                }
                catch
                {
                }

                string body = "";
                // The failure body passes the failed count and the collected status text to the
                // format string.
                if (failedProfileCount == 0)
                    body = LookupString(1630) + statusLog;
                else
                    body = string.Format((string)LookupString(1710), failedProfileCount, statusLog);

                MailMessage message = new MailMessage(registryVariable.GetValue((string)LookupString(1798)).ToString(), registryVariable.GetValue((string)LookupString(1810)).ToString(), (string)LookupString(1818), body);

                try
                {
                    // CC and BCC are optional: a missing value or a malformed address is skipped
                    // and the mail is sent without it.
                    message.CC.Add(new MailAddress(registryVariable.GetValue((string)LookupString(1964)).ToString()));
                }
                catch
                {
                }

                try
                {
                    message.Bcc.Add(new MailAddress(registryVariable.GetValue((string)LookupString(1972)).ToString()));
                }
                catch
                {
                }

                // A 1 ms idle time makes the pooled SMTP connection close soon after sending
                // instead of lingering.
                // Mono's SmtpClient has no ServicePoint (NotImplementedException); it closes the
                // connection after sending anyway.
                try { smtpClient.ServicePoint.MaxIdleTime = 1; } catch (NotImplementedException) { }
                smtpClient.Send(message);
                message.Dispose();
            }
            catch (Exception)
            {
                // Any failure while building or sending the mail logs only a fixed message; the
                // exception detail is dropped.
                logger.Log((string)LookupString(1982), LogLevel.ERROR);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCompanyField(CompanyFieldDescriptor descriptor, Company company, string value, string fieldType)
        {
            try
            {
                // Dispatches on the type name: two names store the text as is, one converts to
                // DateTime, one to Int32 and two to Decimal; any other type name writes nothing.
                if (fieldType == (string)LookupString(2094) || fieldType == (string)LookupString(2116))
                {
                    try
                    {
                        descriptor.SetValue(company, value);
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2128))
                {
                    try
                    {
                        // Conversions follow the current culture. A value that fails to convert,
                        // such as 12.5 in the Int32 branch, throws and is swallowed, leaving the
                        // field as it was.
                        descriptor.SetValue(company, Convert.ToDateTime(value));
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2140))
                {
                    try
                    {
                        descriptor.SetValue(company, Convert.ToInt32(value));
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2156) || fieldType == (string)LookupString(2174))
                {
                    try
                    {
                        descriptor.SetValue(company, Convert.ToDecimal(value));
                    }
                    catch { }
                }
            }
            catch { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetContactField(ContactFieldDescriptor descriptor, Contact contact, string value, string fieldType)
        {
            try
            {
                // Same type dispatch and conversions as SetCompanyField, applied to a contact;
                // unknown types and failed conversions leave the field unchanged.
                if (fieldType == (string)LookupString(2094) || fieldType == (string)LookupString(2116))
                {
                    try
                    {
                        descriptor.SetValue(contact, value);
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2128))
                {
                    try
                    {
                        descriptor.SetValue(contact, Convert.ToDateTime(value));
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2140))
                {
                    try
                    {
                        descriptor.SetValue(contact, Convert.ToInt32(value));
                    }
                    catch { }
                }
                else if (fieldType == (string)LookupString(2156) || fieldType == (string)LookupString(2174))
                {
                    try
                    {
                        descriptor.SetValue(contact, Convert.ToDecimal(value));
                    }
                    catch { }
                }
            }
            catch { }
        }
    }

}
