/*
 * Matches cached contacts to cached accounting accounts and gathers unlinked companies into a
 * compact cache. MatchyMatch compares each CCache entry with the QBCache entries in order, keeps
 * the first account whose criterion matches, writes that account's data into the ContactTable row
 * at the same index, and logs the elapsed time. CompCacheActData reads the sorted companies, keeps
 * only those whose internal ID field is empty, and stores their criterion, name and id in
 * CompCache. CCache, QBCache and ContactTable must be filled beforehand, with ContactTable rows
 * lined up with CCache.
 */
using System;
using System.Diagnostics;
using Act.Framework.Companies;
using DevExpress.XtraEditors;

namespace QBImportTable
{
  public partial class ContactLink : XtraForm
  {
    public void MatchyMatch()
    {
      Int32 commaIndex;
      String beforeComma, afterComma;
      Stopwatch stopwatch = new Stopwatch();
      stopwatch.Start();

      // Reset so the count covers only this run.
      this.MatchCount = 0;

      try
      {
        // contactIndex is also the ContactTable row index, so the table must have at least as many
        // rows as CCache.
        for (Int32 contactIndex = 0; contactIndex < CCache.Length; contactIndex++)
        {
          for (Int32 accountIndex = 0; accountIndex < QBCache.Count; accountIndex++)
          {
            // Skipped and criterion-less accounts are logged once for every contact they are
            // passed over for, not once overall.
            if (QBCache[accountIndex].SkipMe)
            {
              LogMessage(GetLogger(), GetResourceString(21052));
              continue;
            }
            else if ((QBCache[accountIndex].MatchCrit == "") || (QBCache[accountIndex].MatchCrit == GetResourceString(1034)))
            {
              LogMessage(GetLogger(), GetResourceString(21086));
              continue;
            }
            try
            {
              // Null criteria count as empty, and upper-casing makes the comparison
              // case-insensitive.
              String contactCrit = (CCache[contactIndex].MatchCrit ?? "").ToUpper();
              String accountCrit = (QBCache[accountIndex].MatchCrit ?? "").ToUpper();
              // Two blank criteria are not treated as a match, though one blank side still goes on
              // to be compared.
              if (String.IsNullOrEmpty(contactCrit) && String.IsNullOrEmpty(accountCrit)) continue;
              // When this field option is chosen, the listed resource strings are removed from
              // both sides before comparing.
              if (cmb_ContactQBField.Text == GetResourceString(20882))
              {
                contactCrit = contactCrit.Replace(GetResourceString(21120), "").Replace(GetResourceString(21126), "").Replace(GetResourceString(21132), "").Replace(GetResourceString(1034), "");
                accountCrit = accountCrit.Replace(GetResourceString(21120), "").Replace(GetResourceString(21126), "").Replace(GetResourceString(21132), "").Replace(GetResourceString(1034), "");
              }
              // The break keeps the first matching account and stops the search for this contact.
              if (contactCrit == accountCrit)
              {
                this.ContactTable.Rows[contactIndex][3] = GetResourceString(1262);
                this.ContactTable.Rows[contactIndex][5] = QBCache[accountIndex].Fullname;
                this.ContactTable.Rows[contactIndex][4] = QBCache[accountIndex].Company;
                this.ContactTable.Rows[contactIndex][6] = QBCache[accountIndex].QBAccountNumber;
                this.ContactTable.Rows[contactIndex][7] = QBCache[accountIndex].ParentGuid;
                this.ContactTable.Rows[contactIndex][8] = QBCache[accountIndex].Type;

                this.MatchCount++;
                break;
              }

              try
              {
                afterComma = "";
                beforeComma = "";
                // A comma at index 0 or no comma skips the swapped-order test.
                commaIndex = accountCrit.IndexOf(',');
                if (commaIndex > 0)
                {
                  beforeComma = accountCrit.Substring(0, commaIndex);
                  beforeComma = beforeComma.Replace(GetResourceString(1028), "").Replace(GetResourceString(1034), "");
                  // afterComma starts at the comma itself, so for "SMITH,JOHN" it holds ",JOHN"
                  // before the removals.
                  afterComma = accountCrit.Substring(commaIndex, accountCrit.Length - commaIndex);
                  afterComma = afterComma.Replace(GetResourceString(1028), "").Replace(GetResourceString(1034), "");

                  // Tests whether the contact holds the account's two parts in reverse order,
                  // joined by resource 1034.
                  if (contactCrit == afterComma + GetResourceString(1034) + beforeComma)
                  {
                    ContactTable.Rows[contactIndex][3] = GetResourceString(1262);
                    ContactTable.Rows[contactIndex][5] = QBCache[accountIndex].Fullname;
                    ContactTable.Rows[contactIndex][4] = QBCache[accountIndex].Company;
                    ContactTable.Rows[contactIndex][6] = QBCache[accountIndex].QBAccountNumber;
                    ContactTable.Rows[contactIndex][7] = QBCache[accountIndex].ParentGuid;
                    ContactTable.Rows[contactIndex][8] = QBCache[accountIndex].Type;

                    MatchCount++;
                    break;
                  }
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
        }
      }
      catch
      {
      }

      // The time is still logged when the loops failed part way, since all errors are swallowed.
      stopwatch.Stop();
      LogMessage(GetLogger(), GetResourceString(21138) + stopwatch.ElapsedMilliseconds.ToString());
    }

    public void CompCacheActData()
    {
      Int32 j;
      Int32 count;
      Int32 c;
      CompanyList x;
      CompanyFieldDescriptor a;
      ContactCache[] i;
      // The descriptor is only read when the combo text is not resource 20432.
      a = (CompanyFieldDescriptor)FindCompanyFieldByName(cmb_CompanyActField.Text);
      x = (CompanyList)GetCompaniesSorted(GetFrameworkCompanies(GetActFramework(QBCore._act)), null);
      lbl_CompStatus.Text = GetResourceString(21198) + GetDataListCount(x).ToString();
      i = new ContactCache[GetDataListCount(x)];
      count = GetDataListCount(x);
      c = 0;
      for (j = 0; j < count; j++)
      {
        lbl_CompStatus.Text = String.Format(GetResourceString(21264), j, count);
        try
        {
          String u;

          // A non-empty value marks a company as already linked; a failed read leaves it empty and
          // so unlinked.
          u = GetPropertyValue(QBCore.fdC_QBInternalID, GetCompanyAt(x, j)).ToString();

          i[j].QBAccountNumber = u;
        }
        catch
        {
          i[j].QBAccountNumber = "";
        }
        // Linked companies skip the remaining reads and are not counted in c.
        if (i[j].QBAccountNumber != "")
        {
          continue;
        }
        try
        {
          bool s = (cmb_CompanyActField.Text == GetResourceString(20432));
          if (s)
          {
            i[j].MatchCrit = (String)GetActCompanyName(GetCompanyAt(x, j));
          }
          else
          {
            i[j].MatchCrit = GetPropertyValue(a, GetCompanyAt(x, j)).ToString();
          }
        }
        catch
        {
          i[j].MatchCrit = "";
        }
        // c counts unlinked companies and later sizes CompCache.
        c++;
        i[j].Guid = GetEntityId(GetCompanyAt(x, j)).ToString();
        try
        {
          i[j].Company = (String)GetActCompanyName(GetCompanyAt(x, j));
        }
        catch
        {

          i[j].Company = "";
        }
        try
        {

          i[j].Contact = "";
        }
        catch
        {

          i[j].Contact = "";
        }
      }
      // With five companies of which two are linked, c is 3 and CompCache gets three entries in
      // the original order.
      CompCache = new ContactCache[c];
      c = 0;
      for (j = 0; j < count; j++)
      {
        // Uses the same test as the first pass so exactly c entries are filled.
        if (i[j].QBAccountNumber != "")
          continue;

        CompCache[c].MatchCrit = i[j].MatchCrit;
        CompCache[c].QBAccountNumber = "";
        CompCache[c].Contact = "";
        CompCache[c].Company = i[j].Company;
        CompCache[c].Guid = i[j].Guid;
        c++;
      }
    }
  }
}
