/*
 * Links an Act contact to a QuickBooks customer or vendor. It writes the QuickBooks internal ID,
 * parent ID, record type and name into custom contact fields, and stamps the ID onto the contact's
 * opportunities. When company linking is on, it also fills in the ID on the contact's company and
 * on all of that company's contacts. It can read the stored record type back and match contact
 * field descriptors against the display names in the mapping settings. All the work goes through
 * the shared singleton `instance`, which is built once in the static constructor.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Data;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using DorleTro.Shared.Customers;

using System.Windows.Forms;


namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// Runs once, before the class is first used. It assigns the three table names before it
        /// creates `instance`, so those names are already set while the instance constructor runs.
        /// </summary>
        static ActHelper()
        {
            QBSALESDATA_TABLE_NAME = "CstmQuickBooksSalesData";
            QBSALESITEMS_TABLE_NAME = "CstmQuickBooksSalesItems";
            QBSALESRECUR_TABLE_NAME = "CstmQuickBooksSalesRecur";
            instance = new ActHelper();
        }

        /// <summary>
        /// Works in two phases inside one outer catch-all. The first phase sets the primary flag,
        /// the QB fields and the opportunities for this contact. The second phase spreads the
        /// internal ID to the company or to the contact's list. An error in the first phase is
        /// shown to the user and the second phase still runs; errors in the second phase are
        /// swallowed.
        /// </summary>
        public void LinkContactToQbCustomer(Act.Framework.Contacts.Contact contact, Customer customer, bool isVendor)
        {
            string internalID = customer.InternalID;
            string type = customer.CustomerType;
            string parentQBID = customer.ParentRefListID;
            string customerName = customer.FullName;

            // The vendor flag takes priority over the customer's own type, and an empty type
            // becomes "CUSTOMER". For example, a customer with type "" and isVendor false is
            // stored as "CUSTOMER", while any type with isVendor true is stored as "VENDOR".
            if (isVendor)
            {
                type = "VENDOR";
            }
            else if (string.IsNullOrEmpty(type))
            {
                type = "CUSTOMER";
            }

            try
            {
                try
                {
                    // Finds the contacts that already carry this internal ID. If there are any,
                    // the user is asked to choose. Yes clears their primary flag and sets it on
                    // the new contact. No leaves every flag, including the new contact's,
                    // unchanged. With a null or empty result, the new contact becomes primary
                    // without a prompt.
                    var list = ActHelper.instance.GetContactsByQbId(internalID);

                    if (list != null && list.Count > 0)
                    {
                        if (MessageBox.Show(string.Format("There are {0} contacts with the same email for this customer.\r\nDo you want to make this the primary contact for this company?", list.Count), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            foreach (Act.Framework.Contacts.Contact linkedContact in list)
                            {
                                // Each existing contact is saved on its own, because clearing the
                                // flag only changes that one record.
                                ActHelper.instance.fd_PrimaryContact.SetValue(linkedContact, false);
                                linkedContact.Update();
                            }

                            // set primary contact to the new contact
                            ActHelper.instance.fd_PrimaryContact.SetValue(contact, true);
                        }
                    } else
                    {
                        // set primary contact to the new contact
                        ActHelper.instance.fd_PrimaryContact.SetValue(contact, true);
                    }


                    //set additional field values
                    ActHelper.instance.fd_QBInternalID.SetValue(contact, internalID);
                    // The QB fields are only set in memory here; the Update call below saves them,
                    // together with the primary flag, in one write.
                    ActHelper.instance.QB_ParentQBID.SetValue(contact, parentQBID);
                    ActHelper.instance.QB_RecordType.SetValue(contact, type);
                    ActHelper.instance.QB_CustomerName.SetValue(contact, customerName);

                    contact.Update();

                    // link all opps for a contact with the new QB ID
                    try
                    {
                        // Every opportunity linked to this contact gets the internal ID. A failure
                        // here is ignored, so the contact keeps its link even if an opportunity
                        // can't be updated.
                        var oppList = ActHelper.instance.ActFwk.Opportunities.GetOpportunitiesByContacts(ActHelper.instance.ActFwk.Contacts.GetContacts(contact), null, null);
                        for (int k = 0; k < oppList.Count; k++)
                        {
                            oppList[k].MutableFields.SetValue(ActHelper.instance.fdO_QBID, true, internalID);
                            oppList[k].Update();
                        }
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    // Any error from the lookup, the prompt or the field writes is shown as a
                    // message box, and the method goes on to the second phase.
                    MessageBox.Show(ex.Message);
                }


                try
                {
                    Act.Framework.Contacts.ContactList contacts;

                    // The preference sets the scope: when it is on, the company and all of its
                    // contacts get the ID; when it is off, only the contact list built from this
                    // one contact does.
                    if (ActHelper.instance.pref_CompanyLink)
                    {
                        // get the company from the newly created contact
                        Guid[] comGuid = new Guid[1];
                        // The company ID goes through a string into a Guid. GetCompanies takes an
                        // array, so a one-item array is passed, and [0] takes the single result.
                        comGuid[0] = new Guid(contact.CompanyID.ToString());
                        var com = ActHelper.instance.ActFwk.Companies.GetCompanies(null, comGuid)[0];
                        com.Update();


                        ActHelper.instance.fdC_QBInternalID.SetValue(com, internalID);
                        com.Update();

                        contacts = com.GetContacts(null);
                    }
                    else
                    {
                        contacts = ActHelper.instance.ActFwk.Contacts.GetContacts(contact);

                    }

                    // The customer name is not written in this loop, only the ID, parent ID and
                    // type. The parent ID and the type each have their own try, so a failure on
                    // one of them still lets the contact be saved with the rest.
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        contacts[i].Update();

                        ActHelper.instance.fd_QBInternalID.SetValue(contacts[i], internalID);

                        try
                        {
                            ActHelper.instance.QB_ParentQBID.SetValue(contacts[i], parentQBID);
                        }
                        catch { }

                        try
                        {
                            ActHelper.instance.QB_RecordType.SetValue(contacts[i], type);
                        }
                        catch { }

                        contacts[i].Update();

                        try
                        {
                            // This repeats the opportunity stamping for each contact in scope, so
                            // contacts brought in through the company also get their opportunities
                            // linked.
                            var oppList = ActHelper.instance.ActFwk.Opportunities.GetOpportunitiesByContacts(ActHelper.instance.ActFwk.Contacts.GetContacts(contacts[i]), null, null);
                            for (int k = 0; k < oppList.Count; k++)
                            {
                                oppList[k].MutableFields.SetValue(ActHelper.instance.fdO_QBID, true, internalID);
                                oppList[k].Update();
                            }
                        }
                        catch { }
                    }
                }
                catch
                {

                }
            }
            catch
            {

            }




        }


        /// <summary>
        /// Unlike LinkContactToQbCustomer, this writes only the internal ID and saves it at once,
        /// without touching the type, parent ID or primary flag.
        /// </summary>
        public void SetContactQbId(Act.Framework.Contacts.Contact contact, string value)
        {
            fd_QBInternalID.SetValue(contact, value);
            contact.Update();
        }

        /// <summary>
        /// Returns "" when reading the field throws, because the variable keeps its starting value;
        /// the error is logged. Returns null when the field value itself is null.
        /// </summary>
        public string GetContactType(Act.Framework.Contacts.Contact contact)
        {
            var qbObjectType = "";
            try
            {
                qbObjectType = ActHelper.instance.QB_RecordType.GetValue(contact)?.ToString();

            }
            catch (Exception ex)
            {
                ApiLogger.GetInstance.Log($"Exception caught at [SetContactQbId] error = {ex.ToString()}", ApiLogLevel.ERROR);
            }

            return qbObjectType;
        }
        /// <summary>
        /// The compare is case-insensitive, so the "VENDOR" written by LinkContactToQbCustomer
        /// gives true. A null value or an exception gives false.
        /// </summary>
        public bool IsContactVendor(Act.Framework.Contacts.Contact contact)
        {
            try
            {
                return ActHelper.instance.QB_RecordType.GetValue(contact)?.ToString()?.ToLower() == "vendor";

            }
            catch (Exception ex)
            {
                ApiLogger.GetInstance.Log($"Exception caught at [SetContactQbId] error = {ex.ToString()}", ApiLogLevel.ERROR);
            }

            return false;
        }

        /// <summary>
        /// The mapping settings are read again on every call. A null DisplayName gives null, which
        /// never equals the settings string, so the result is false. The remaining helpers follow
        /// the same pattern, each with a different mapped name.
        /// </summary>
        private bool IsPrimaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillAddress1.ToUpper();
        }

        private bool IsSecondaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillAddress2.ToUpper();
        }

        private bool IsTertiaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillAddress3.ToUpper();
        }

        private bool IsQuaternaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillAddress4.ToUpper();
        }

        private bool IsQuinaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillAddress5.ToUpper();
        }

        private bool IsSenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            // Compares against the mapped billing city name, without regard to case.
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillCity.ToUpper();
        }

        private bool IsSeptenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillState.ToUpper();
        }

        private bool IsOctonaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillZip.ToUpper();
        }

        private bool IsNonaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.BillCountry.ToUpper();
        }

        private bool IsDenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            // Compares against the mapped phone field name. Fax and the alternate phone have their
            // own helpers below.
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.Phone.ToUpper();
        }

        private bool IsUndenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.Fax.ToUpper();
        }

        private bool IsDuodenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.AltPhone.ToUpper();
        }

        private bool IsTredenaryContactFieldMatch(Act.Framework.Contacts.ContactFieldDescriptor fd)
        {
            // Compares against the mapped email field name; like the other helpers, it matches on
            // display name only.
            return fd.DisplayName?.ToUpper() == GetSettings().MappingSettings.Email.ToUpper();
        }
    }
}
