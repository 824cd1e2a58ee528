/*
 * Static helpers that check whether the current user may start a process, look up pick-list
 * entries and read an install directory from the registry. The three launch checks share one
 * pattern. Each finds the active user whose ID equals the ID of the current user's own contact
 * record, then tests that user's role name. They differ in which roles pass, whether a subscriber
 * database is refused, and whether a message box explains a refusal. No state is kept between
 * calls; each call queries the framework again.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Act;
using Act.Framework;
using Act.Framework.Synchronization;
using Act.Framework.PickLists;
using Act.Framework.Users;
using Act.Framework.Contacts;



namespace DorleTro.API.Manager
{
    public class SharedFunctions
    {

        /// <summary>
        /// Accepts either of two role names and does not check synchronization. A current user who
        /// is not among the active users is refused without a message.
        /// </summary>
        public static Boolean AllowLaunch(ActFramework ActApp)
        {
            Contact myContact = ActApp.Contacts.GetMyRecord();


            User[] ActiveUserIDs = ActApp.Users.ActiveUsers;
            // -1 means "not found". The loop does not stop at a match, so if several users match,
            // the last one wins.
            int LaunchUserIndex = -1;
            for (int i = 0; i < ActiveUserIDs.Length; i++)
            {
                if (ActiveUserIDs[i].ID == myContact.ID)
                {
                    LaunchUserIndex = i;
                }
            }

            if (LaunchUserIndex == -1)
            {
                { return false; };
            }
            else
            {
                // A user is refused only when both comparisons are unequal, so either role name
                // passes. The comparison is exact and case-sensitive.
                if (ActiveUserIDs[LaunchUserIndex].Role.Name != "Authorized Role" && ActiveUserIDs[LaunchUserIndex].Role.Name != "Quality Assurance")
                {
                    MessageBox.Show("This process can only be initiated by a QA Administrator. Log off and log back in as one or select a different role.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stricter than AllowLaunch: only one role passes, and only on a database that is not a
        /// synchronization subscriber.
        /// </summary>
        public static Boolean AllowLaunchAdmin(ActFramework ActApp)
        {
            Contact myContact = ActApp.Contacts.GetMyRecord();

            User[] ActiveUserIDs = ActApp.Users.ActiveUsers;
            int LaunchUserIndex = -1;
            for (int i = 0; i < ActiveUserIDs.Length; i++)
            {
                if (ActiveUserIDs[i].ID == myContact.ID)
                {
                    LaunchUserIndex = i;
                }
            }

            if (LaunchUserIndex == -1)
            {
                return false;
            }
            else
            {
                if (ActiveUserIDs[LaunchUserIndex].Role.Name != "Quality Assurance")
                {
                    MessageBox.Show("This process can only be initiated by a QA Administrator. Log off and log back in as one or select a different role.");
                    return false;
                }
                else
                {
                    // This is checked only after the role passes, so a user with the wrong role
                    // sees only the role message.
                    if (ActApp.SynchronizationManager.IsSubscriberDB)
                    {
                        MessageBox.Show("This process can only be run on the main Dorletro instance. Please contact you Administrator for assistance.");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Makes the same tests in the same order as AllowLaunchAdmin, but refuses without showing
        /// any message box.
        /// </summary>
        public static Boolean AllowLaunchAdminSilent(ActFramework ActApp)
        {
            Contact myContact = ActApp.Contacts.GetMyRecord();

            User[] ActiveUserIDs = ActApp.Users.ActiveUsers;
            int LaunchUserIndex = -1;
            for (int i = 0; i < ActiveUserIDs.Length; i++)
            {
                if (ActiveUserIDs[i].ID == myContact.ID)
                {
                    LaunchUserIndex = i;
                }
            }

            if (LaunchUserIndex == -1)
            {
                { return false; };
            }
            else
            {
                if (ActiveUserIDs[LaunchUserIndex].Role.Name != "Quality Assurance")
                {
                    return false;
                }
                else
                {
                    if (ActApp.SynchronizationManager.IsSubscriberDB)
                    {

                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Returns a three-way code. It gives -1 if fetching the pick list throws any exception, 1
        /// at the first item whose string form equals SearchItem exactly, and 0 otherwise. For
        /// example, items "A" and "B" searched for "b" give 0.
        /// </summary>
        public static int ExistsInList(ActFramework ActApp, string DropDownString, string SearchItem)
        {
            Act.Framework.PickLists.PickList pickList;
            try
            {
                pickList = ActApp.PickLists.GetPickList(DropDownString);
            }
            catch
            {
                return -1;
            }

            for (int i = 0; i < pickList.Items.Count; i++)
            {
                if (pickList.Items[i].ToString() == SearchItem)
                {
                    return 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Reads the BaseDir value under the local-machine subkey and returns it as a string.
        /// </summary>
        public static string act_path()
        {
            RegistryKey key =
            Registry.LocalMachine.OpenSubKey(@"Software\Act-Labs");



            return key.GetValue("BaseDir").ToString();
        }


    }
}
