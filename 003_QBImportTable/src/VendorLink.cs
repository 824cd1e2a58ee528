using Act.Framework.Companies;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
  public partial class VendorLink : XtraForm
  {
    /// <summary>
    /// Builds QBCache from one vendor query. The session is opened, the request is sent, and the
    /// session is closed before any response is read. The responses are then walked twice: first to
    /// count vendor records so the array can be sized exactly, then to fill it.
    /// </summary>
    public void CacheQBData()
    {
      SetControlText(this.lbl_status, GetLookupValue(55554));
      // Lets the status label repaint before the blocking session calls below.
      ProcessPendingEvents();
      QBSessionManager manager = new QBSessionManagerClass();
      OpenSessionConnection(manager, GetLookupValue(542), GetLookupValue(552));
      BeginQBSession(manager, "", ENOpenMode.omDontCare);
      var msgSetRequest = (IMsgSetRequest)CreateMsgSetRequest(manager, 6);
      // roeContinue asks the session to keep processing the remaining requests in the set after an
      // error instead of stopping.
      SetRequestOnError(GetRequestAttributes(msgSetRequest), ENRqOnError.roeContinue);
      var vendorQuery = (IVendorQuery)AppendVendorQuery(msgSetRequest);
      // Limits the vendor list to records modified from a stored, parsed date up to the current
      // time; both bounds are set on the filter of the same query.
      SetDateTimeValue(GetFromModifiedDate(GetVendorListFilter(GetVendorListQuery(vendorQuery))), ParseDateTime(GetLookupValue(20630)), true);
      SetDateTimeValue(GetToModifiedDate(GetVendorListFilter(GetVendorListQuery(vendorQuery))), GetCurrentDateTime(), false);
      // responses2 is a field, so the raw response set stays reachable after this method returns.
      responses2 = manager.DoRequests(msgSetRequest);
      var responseList = (IResponseList)GetResponseList(responses2);
      // The session is ended and the connection closed here; the loops below only read the list
      // that was already returned.
      EndQBSession(manager);
      CloseSessionConnection(manager);
      SetControlText(this.lbl_status, GetLookupValue(21414));
      ProcessPendingEvents();

      // First pass only counts vendor records. A response with no detail, or of another type,
      // contributes nothing.
      int vendorCount = 0;
      for (int responseIndex = 0; responseIndex <= GetResponseCount(responseList) - 1; ++responseIndex)
      {
        var response = (IResponse)GetResponseAt(responseList, responseIndex);
        if (GetResponseDetail(response) == null)
          continue;
        // Both passes apply the same two filters, so the second pass fills at most vendorCount
        // slots.
        if (GetResponseTypeCode(GetResponseType(response)) != VendorQueryResponseType)
          continue;
        var vendorRetList = (IVendorRetList)GetResponseDetail(response);
        for (int index = 0; index <= GetVendorRetCount(vendorRetList) - 1; ++index)
          ++vendorCount;
      }

      // Example: two vendor responses with 3 and 4 records give a seven-entry array, filled in
      // order by cacheIndex across both responses.
      this.QBCache = new QBAccountCache[vendorCount];
      int cacheIndex = 0;
      for (int responseIndex = 0; responseIndex <= GetResponseCount(responseList) - 1; ++responseIndex)
      {
        var response = (IResponse)GetResponseAt(responseList, responseIndex);
        if (GetResponseDetail(response) == null)
          continue;
        if (GetResponseTypeCode(GetResponseType(response)) != VendorQueryResponseType)
          continue;
        var vendorRetList = (IVendorRetList)GetResponseDetail(response);
        for (int index = 0; index <= GetVendorRetCount(vendorRetList) - 1; ++index)
        {
          var vendorRet = (IVendorRet)GetVendorRetAt(vendorRetList, index);
          try
          {
            string listId = (string)GetIdValue(GetVendorListId(vendorRet));
            // An empty list id, or a failure reading it, ends the scan of the current vendor list;
            // the outer loop then moves on to the next response.
            if (AreStringsEqual(listId, ""))
              break;
          }
          catch
          {
            break;
          }
          // Entries start with SkipMe false, so MatchyMatch considers them.
          this.QBCache[cacheIndex].SkipMe = false;
          try
          {
            // Each field is read in its own try, so a missing value falls back to "" without
            // losing the other fields.
            this.QBCache[cacheIndex].Company = (string)GetStringValue(GetVendorName(vendorRet));
          }
          catch
          {
            this.QBCache[cacheIndex].Company = "";
          }
          try
          {
            this.QBCache[cacheIndex].Fullname = (string)GetStringValue(GetVendorContact(vendorRet));
          }
          catch
          {
            this.QBCache[cacheIndex].Fullname = "";
          }
          try
          {
            // If reading fails, QBAccountNumber is left unchanged for this slot.
            this.QBCache[cacheIndex].QBAccountNumber = (string)GetIdValue(GetVendorListId(vendorRet));
          }
          catch
          {
          }
          try
          {
            // MatchCrit is taken from the vendor field chosen in cmb_ContactQBField. If the choice
            // equals none of the seven options, MatchCrit is left unset for this entry.
            object field = GetControlText(this.cmb_ContactQBField);
            if (AreStringsEqual(field, GetLookupValue(20812)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetIdValue(GetVendorListId(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(1192)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorName(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(1352)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorCompanyName(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(20830)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorContact(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(20850)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorAccountNumber(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(20882)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorPhone(vendorRet));
            else if (AreStringsEqual(field, GetLookupValue(20910)))
              this.QBCache[cacheIndex].MatchCrit = (string)GetStringValue(GetVendorEmail(vendorRet));
          }
          catch
          {
          }
          // Advanced only after an entry is filled, so slots follow the accepted vendor records
          // one to one.
          ++cacheIndex;
        }
      }
    }

    /// <summary>
    /// Compares every CCache entry with every non-skipped QBCache entry after upper-casing both.
    /// Each match is written into the grid row whose index equals the CCache index, so the grid
    /// rows must be in CCache order. A later match for the same row overwrites the earlier values.
    /// </summary>
    public void MatchyMatch()
    {
      try
      {
        for (int index1 = 0; index1 < this.CCache.Length; ++index1)
        {
          for (int index2 = 0; index2 < this.QBCache.Length; ++index2)
          {
            if (this.QBCache[index2].SkipMe)
              continue;
            // An exception for one pair is swallowed and skips only that pair; the outer try ends
            // the whole pass on a failure outside it.
            try
            {
              string strB = (string)ToUpperText(this.CCache[index1].MatchCrit);
              string strA = (string)ToUpperText(this.QBCache[index2].MatchCrit);
              // When the selected field is the option that CacheQBData maps to the vendor phone,
              // four substrings are removed from both sides first, so values differing only in
              // those characters still match.
              if (AreStringsEqual(GetControlText(this.cmb_ContactQBField), GetLookupValue(20882)))
              {
                strB = (string)ReplaceText(ReplaceText(ReplaceText(ReplaceText(strB, GetLookupValue(21120), ""), GetLookupValue(21126), ""), GetLookupValue(21132), ""), GetLookupValue(1034), "");
                strA = (string)ReplaceText(ReplaceText(ReplaceText(ReplaceText(strA, GetLookupValue(21120), ""), GetLookupValue(21126), ""), GetLookupValue(21132), ""), GetLookupValue(1034), "");
              }
              if (AreStringsEqual(strB, strA))
              {
                // Column 3 gets a fixed marker text, column 5 the Fullname, column 4 the Company
                // and column 6 the account number.
                SetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(this.grid_MatchData), index1)), 3), GetLookupValue(1262));
                SetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(this.grid_MatchData), index1)), 5), this.QBCache[index2].Fullname);
                SetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(this.grid_MatchData), index1)), 4), this.QBCache[index2].Company);
                SetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(this.grid_MatchData), index1)), 6), this.QBCache[index2].QBAccountNumber);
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
    }

    /// <summary>
    /// Builds CompCache from company records that have no stored account number. All companies go
    /// into a full-size temporary array, and linked ones are left out of the count. A second pass
    /// copies only the unlinked ones into an array sized by that count.
    /// </summary>
    public void CompCacheActData()
    {
      var fieldDescriptor = (CompanyFieldDescriptor)FindCompanyFieldByName(GetControlText(this.cmb_CompanyActField));
      var companyList = (CompanyList)FetchSortedCompanies(GetCompaniesManager(GetActFramework(QBCore._act)), null);
      SetControlText(this.lbl_CompStatus, ConcatStrings(GetLookupValue(21198), GetDataCount(companyList).ToString()));
      ProcessPendingEvents();
      var companyCache = new ContactCache[GetDataCount(companyList)];
      int length = GetDataCount(companyList);
      // accountDescriptor reads the stored account number that decides whether a company is
      // already linked.
      var accountDescriptor = (CompanyFieldDescriptor)FindCompanyFieldByName(GetLookupValue(9726));
      int unmatched = 0;
      for (int index = 0; index < length; ++index)
      {
        SetControlText(this.lbl_CompStatus, FormatText(GetLookupValue(21264), index, length));
        ProcessPendingEvents();
        try
        {
          // A failure reading the value yields "", which treats the company as unlinked.
          companyCache[index].QBAccountNumber = GetDescriptorValue(accountDescriptor, GetCompanyAt(companyList, index)).ToString();
        }
        catch
        {
          companyCache[index].QBAccountNumber = "";
        }
        // Companies already carrying an account number are skipped here and in the copy pass, so
        // only unlinked companies are counted in unmatched.
        if (AreStringsDifferent(companyCache[index].QBAccountNumber, ""))
          continue;
        try
        {
          // For the name option the company name is used directly; otherwise the descriptor chosen
          // in cmb_CompanyActField supplies the value.
          if (AreStringsEqual(GetControlText(this.cmb_CompanyActField), GetLookupValue(20432)))
            companyCache[index].MatchCrit = (string)GetCompanyName(GetCompanyAt(companyList, index));
          else
            companyCache[index].MatchCrit = GetDescriptorValue(fieldDescriptor, GetCompanyAt(companyList, index)).ToString();
        }
        catch
        {
          companyCache[index].MatchCrit = "";
        }
        ++unmatched;
        companyCache[index].Guid = GetEntityId(GetCompanyAt(companyList, index)).ToString();
        try
        {
          companyCache[index].Company = (string)GetCompanyName(GetCompanyAt(companyList, index));
        }
        catch
        {
          companyCache[index].Company = "";
        }
        try
        {
          companyCache[index].Contact = "";
        }
        catch
        {
          companyCache[index].Contact = "";
        }
      }

      // Example: 10 companies with 4 already linked give unmatched 6 and a six-entry CompCache,
      // filled in the original order.
      this.CompCache = new ContactCache[unmatched];
      int cacheIndex = 0;
      for (int index = 0; index < length; ++index)
      {
        // Uses the same test as the first loop, so exactly unmatched entries are copied and
        // cacheIndex stays within the array.
        if (AreStringsDifferent(companyCache[index].QBAccountNumber, ""))
          continue;
        this.CompCache[cacheIndex].MatchCrit = companyCache[index].MatchCrit;
        this.CompCache[cacheIndex].QBAccountNumber = "";
        this.CompCache[cacheIndex].Contact = "";
        this.CompCache[cacheIndex].Company = companyCache[index].Company;
        this.CompCache[cacheIndex].Guid = companyCache[index].Guid;
        ++cacheIndex;
      }
    }
  }
}
