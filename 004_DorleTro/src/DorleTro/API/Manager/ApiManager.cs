using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using DorleTro.Shared;
using DorleTro.Shared.Constants;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Payments;

namespace DorleTro.API.Manager
{
    /// <summary>
    /// Client of the QuickBooks sync API (the service the log calls AccountsLive). One instance per
    /// process; Configure points it at the service and sets the key sent with every request.
    /// A record is asked for by its kind (CustomerType) and a transaction query by its
    /// TransactionType, each under its member name; the owner goes by its CustomerType name and
    /// the dates by the QueryFilter's. Transaction queries are paged: the iterator id sent in the
    /// iteratorID header picks the next page, and the one the service returns is kept in
    /// ReturnedIteratorId.
    /// </summary>
    public sealed class ApiManager
    {
        private static readonly ApiManager instance = new ApiManager();
        public static ApiManager GetInstance => instance;

        private string baseUrl;
        private Guid apiKey;
        private HttpClient httpClient;

        public string IteratorId { get; set; }
        public string ReturnedIteratorId { get; set; }

        private ApiManager()
        {
            baseUrl = "";
            apiKey = Guid.Empty;
            IteratorId = "";
            ReturnedIteratorId = "";
        }

        public void Configure(string url, Guid key)
        {
            baseUrl = url ?? "";
            apiKey = key;
            if (!baseUrl.EndsWith("/"))
                baseUrl = baseUrl + "/";
            httpClient = new HttpClient();
        }

        private T Deserialize<T>(string json)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private HttpResponseMessage Send(HttpMethod method, string relativeUrl, object body)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(method, baseUrl + relativeUrl))
            {
                request.Headers.Add(nameof(apiKey), apiKey.ToString());
                if (!string.IsNullOrEmpty(IteratorId))
                    request.Headers.Add(StringConstants.HEADER_ITERATORID, IteratorId);
                if (body != null)
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                    request.Content = new StringContent(JsonConvert.SerializeObject(body, settings), System.Text.Encoding.UTF8, "application/json");
                }
                // The returned iterator id is taken from every answer, so a query that is not
                // paged leaves it empty.
                HttpResponseMessage response = httpClient.SendAsync(request).Result;
                IEnumerable<string> values;
                ReturnedIteratorId = response.Headers.TryGetValues(StringConstants.HEADER_ITERATORID, out values) ? values.FirstOrDefault() ?? "" : "";
                return response;
            }
        }

        /// <summary>
        /// A record the service does not hold comes back as null; any other failure throws with
        /// the status and the body.
        /// </summary>
        private T Get<T>(string relativeUrl)
        {
            HttpResponseMessage response = Send(HttpMethod.Get, relativeUrl, null);
            string content = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
                return Deserialize<T>(content);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return default(T);
            ApiLogger.GetInstance.Log("Error response from the sync API for " + relativeUrl, ApiLogLevel.ERROR);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                throw new UnauthorizedAccessException(content);
            throw new Exception("Sync API error " + response.StatusCode.ToString() + ": " + content);
        }

        private T Post<T>(string relativeUrl, object body)
        {
            HttpResponseMessage response = Send(HttpMethod.Post, relativeUrl, body);
            string content = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.Accepted)
                return Deserialize<T>(content);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                throw new UnauthorizedAccessException(content);
            throw new Exception("Sync API error " + response.StatusCode.ToString() + ": " + content);
        }

        public Customer GetCustomer(string customerId)
        {
            ApiLogger.GetInstance.Log("Fetching customer " + customerId + " from AccountsLive");
            return Get<Customer>(CustomerType.Customer + "?id=" + Uri.EscapeDataString(customerId ?? ""));
        }

        public Customer GetVendor(string vendorId)
        {
            ApiLogger.GetInstance.Log("Fetching vendor " + vendorId + " from AccountsLive");
            return Get<Customer>(CustomerType.Vendor + "?id=" + Uri.EscapeDataString(vendorId ?? ""));
        }

        /// <summary>
        /// One page of the transactions of one kind for a customer or vendor; the filter's dates
        /// bound the transaction date.
        /// </summary>
        private List<Transaction> GetTransactions(TransactionType kind, CustomerType owner, string id, QueryFilter filter)
        {
            string query = kind + "?" + owner + "=" + Uri.EscapeDataString(id ?? "")
                + "&" + nameof(QueryFilter.FromDate) + "=" + filter.FromDate.ToString(StringConstants.DATE_FORMAT)
                + "&" + nameof(QueryFilter.EndDate) + "=" + filter.EndDate.ToString(StringConstants.DATE_FORMAT);
            return Get<List<Transaction>>(query);
        }

        public List<Transaction> GetInvoicesForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.Invoice, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetPaymentsForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.Payment, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetEstimatesForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.Estimate, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetCreditMemosForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.CreditMemo, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetSalesReceiptsForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.SalesReceipt, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetSalesOrdersForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.SalesOrder, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetChecksForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.Check, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetBillsForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.Bill, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetCreditCardChargesForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.CreditCardCharge, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetVendorCreditsForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.VendorCredit, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetPurchaseOrdersForCustomer(QueryFilter filter, string customerId) => GetTransactions(TransactionType.PurchaseOrder, CustomerType.Customer, customerId, filter);
        public List<Transaction> GetBillsForVendor(QueryFilter filter, string vendorId) => GetTransactions(TransactionType.Bill, CustomerType.Vendor, vendorId, filter);

        /// <summary>
        /// Creates an invoice for the customer and returns what the service answers (the new
        /// transaction's id).
        /// </summary>
        public string CreateInvoice(string customerId, Transaction transaction)
        {
            IteratorId = "";
            return Post<string>(TransactionType.Invoice + "?" + CustomerType.Customer + "=" + Uri.EscapeDataString(customerId ?? ""), transaction);
        }
    }
}
