/*
 * Wraps a REST service behind a shared client. Configure sets the base address, key and
 * HttpClient. The public getters, the transaction calls and UpdateCustomer then build relative
 * paths from string-table entries and pass them to the private Get, Post or Put helpers. Those
 * helpers add the key as a header, block on each async call with .Result, and turn the response
 * body into the requested type with Json.NET. Every public request method rewraps failures through
 * FormatErrorMessage, so callers receive a plain Exception whatever went wrong underneath.
 * Configure must run before any request, because the HttpClient is null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using DorleTro.Shared.Items;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;
using DorleTro.Shared.Customers;
using QBImportTable.Classes;

namespace Import2
{
    /// <summary>
    /// One shared instance is built by the static constructor and returned by Instance. The public
    /// constructor still allows separate clients, each needing its own Configure call.
    /// </summary>
    internal sealed class SyncApiClient
    {
        /// <summary>
        /// Created once by the static constructor and never replaced, so every caller of Instance
        /// shares its configuration and HttpClient.
        /// </summary>
        private static readonly SyncApiClient instance;
        /// <summary>
        /// Holds a string but is typed as object, so the request helpers cast it back before
        /// prefixing relative paths.
        /// </summary>
        private object baseUrl;
        private Guid apiKey;
        /// <summary>
        /// Stays null until Configure runs; Get, Post and Put cast it and call SendAsync on it, so
        /// a request made earlier fails with a NullReferenceException.
        /// </summary>
        private object httpClient;

        /// <summary>
        /// Runs once before the type is first used. Warm-up is called here and again inside the
        /// constructor it invokes, so the first access runs it twice.
        /// </summary>
        static SyncApiClient()
        {
            EnsureInitialized();
            instance = new SyncApiClient();
        }

        /// <summary>
        /// Leaves the client unusable until Configure is called: an empty base address, an all-zero
        /// key and no HttpClient.
        /// </summary>
        public SyncApiClient()
        {
            EnsureInitialized();
            baseUrl = "";
            apiKey = Guid.Empty;
            httpClient = null;
        }

        public static SyncApiClient Instance()
        {
            return instance;
        }

        /// <summary>
        /// Can be called again to repoint the client; each call replaces the stored address, key
        /// and HttpClient with new ones.
        /// </summary>
        public void Configure(string url, Guid key)
        {
            baseUrl = url;
            apiKey = key;
            // Appends the string-table suffix only when the address lacks it, so relative paths
            // are concatenated straight after it and it is never doubled.
            if (!EndsWith2(baseUrl, LookupString(22586)))
                baseUrl = ConcatStrings(baseUrl, LookupString(22586));
            httpClient = new HttpClient();
        }

        /// <summary>
        /// Ignoring null JSON values leaves the target's existing property values in place instead
        /// of overwriting them with null.
        /// </summary>
        private T Deserialize<T>(string json)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        /// <summary>
        /// Sends body either as JSON or as a single multipart file, accepts 200, 201, 202 or 204,
        /// and parses the response text into T. A 401 raises UnauthorizedAccessException; any other
        /// status raises an Exception carrying the status and body.
        /// </summary>
        private T Post<T>(string relativeUrl, object body, string fileName, bool asJson = true)
        {
            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, (string)baseUrl + relativeUrl))
            {
                httpRequestMessage.Headers.Add(StringResources.StringTable.Lookup(96082), apiKey.ToString());
                // With these settings, null properties and properties holding their type's default
                // are left out of the JSON. For example, an int of 0 or a bool of false is not
                // sent at all.
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                };
                HttpResponseMessage httpResponseMessage;
                // In the multipart branch, body must be a byte array, and fileName serves as both
                // the form field name and the file name.
                if (asJson)
                    httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(body, jsonSerializerSettings), System.Text.Encoding.UTF8, StringResources.StringTable.Lookup(96096));
                else
                {
                    MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
                    // When body is null, no content is attached, so the request goes out with no
                    // body.
                    if (body != null)
                    {
                        StreamContent streamContent = new StreamContent(new MemoryStream(body as byte[]));
                        multipartFormDataContent.Add(streamContent, fileName, fileName);
                        httpRequestMessage.Content = multipartFormDataContent;
                    }
                }

                // Blocking on .Result means a transport failure surfaces as an AggregateException,
                // which FormatErrorMessage renders with its full ToString.
                httpResponseMessage = ((HttpClient)httpClient).SendAsync(httpRequestMessage).Result;
                // The negated chain is true for OK, Created or NoContent, and the second clause
                // adds Accepted. So 200, 201, 202 and 204 succeed, while 400, for example, falls
                // through to the checks below.
                if (!(httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK && httpResponseMessage.StatusCode != System.Net.HttpStatusCode.Created && httpResponseMessage.StatusCode != System.Net.HttpStatusCode.NoContent) || httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Accepted)
                {
                    string content = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    return this.Deserialize<T>(content);
                }
                if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // The response body becomes the exception message. The public callers then
                    // rewrap this as a plain Exception.
                    throw new UnauthorizedAccessException(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }

                throw new Exception(StringResources.StringTable.Lookup(96132) + httpResponseMessage.StatusCode.ToString() + StringResources.StringTable.Lookup(96272) + httpResponseMessage.Content.ReadAsStringAsync().Result);
            }
        }
        /// <summary>
        /// Identical to Post except for the PUT method: same header, serializer settings, success
        /// statuses and failures.
        /// </summary>
        private T Put<T>(string relativeUrl, object body, string fileName, bool asJson = true)
        {
            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Put, (string)baseUrl + relativeUrl))
            {
                httpRequestMessage.Headers.Add(StringResources.StringTable.Lookup(96082), apiKey.ToString());
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                };
                HttpResponseMessage httpResponseMessage;
                if (asJson)
                    httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(body, jsonSerializerSettings), System.Text.Encoding.UTF8, StringResources.StringTable.Lookup(96096));
                else
                {
                    MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
                    if (body != null)
                    {
                        StreamContent streamContent = new StreamContent(new MemoryStream(body as byte[]));
                        multipartFormDataContent.Add(streamContent, fileName, fileName);
                        httpRequestMessage.Content = multipartFormDataContent;
                    }
                }

                httpResponseMessage = ((HttpClient)httpClient).SendAsync(httpRequestMessage).Result;
                if (!(httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK && httpResponseMessage.StatusCode != System.Net.HttpStatusCode.Created && httpResponseMessage.StatusCode != System.Net.HttpStatusCode.NoContent) || httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Accepted)
                {
                    string content = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    return this.Deserialize<T>(content);
                }
                if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException(httpResponseMessage.Content.ReadAsStringAsync().Result);
                }

                throw new Exception(StringResources.StringTable.Lookup(96132) + httpResponseMessage.StatusCode.ToString() + StringResources.StringTable.Lookup(96272) + httpResponseMessage.Content.ReadAsStringAsync().Result);
            }
        }
        /// <summary>
        /// Unlike Post and Put, only 200 counts as success here, so 201, 202 and 204 fall into the
        /// error branch.
        /// </summary>
        private T Get<T>(string relativeUrl, bool asJson = true)
        {
            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, (string)baseUrl + relativeUrl))
            {
                httpRequestMessage.Headers.Add(StringResources.StringTable.Lookup(96082), apiKey.ToString());
                HttpResponseMessage httpResponseMessage = ((HttpClient)httpClient).SendAsync(httpRequestMessage).Result;
                if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string content = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    if (asJson)
                    {
                        return this.Deserialize<T>(content);
                    }
                    else
                    {
                        // With asJson false, the raw bytes are returned, which only works when T
                        // is byte[]. Any other T makes the cast throw InvalidCastException.
                        return (T)(object)httpResponseMessage.Content.ReadAsByteArrayAsync().Result;
                    }
                }
                else
                {
                    // Logs the failing relative path at error level before throwing, so the log
                    // records which request failed even after the message is rewrapped.
                    Logger.GetInstance.Log(StringResources.StringTable.Lookup(96308) + relativeUrl, LogLevel.ERROR);
                    throw new Exception(StringResources.StringTable.Lookup(96132) + httpResponseMessage.StatusCode.ToString() + StringResources.StringTable.Lookup(96272) + httpResponseMessage.Content.ReadAsStringAsync().Result);
                }

            }
        }
        /// <summary>
        /// Logs the start, then GETs a list from a fixed string-table path. Every failure,
        /// including the one Get throws itself, is rewrapped through FormatErrorMessage. The
        /// getters below follow the same pattern.
        /// </summary>
        public List<PaymentMethod> GetPaymentMethods()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96330));
                return this.Get<List<PaymentMethod>>(StringResources.StringTable.Lookup(96380), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<Class> GetClasses()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96440));
                return this.Get<List<Class>>(StringResources.StringTable.Lookup(96474), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<ArAccount> GetArAccounts()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96518));
                return this.Get<List<ArAccount>>(StringResources.StringTable.Lookup(96560), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<ItemSalesTax> GetItemSalesTaxes()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96612));
                return this.Get<List<ItemSalesTax>>(StringResources.StringTable.Lookup(96660), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<TaxCode> GetTaxCodes()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96612));
                return this.Get<List<TaxCode>>(StringResources.StringTable.Lookup(96722), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<SalesRep> GetSalesReps()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96770));
                return this.Get<List<SalesRep>>(StringResources.StringTable.Lookup(96808), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<QBTerm> GetTerms()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96846));
                return this.Get<List<QBTerm>>(StringResources.StringTable.Lookup(96876), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<CustomerMessage> GetCustomerMessages()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(96916));
                return this.Get<List<CustomerMessage>>(StringResources.StringTable.Lookup(96970), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        public List<TransactionItem> GetTransactionItems()
        {
            try
            {
                Logger.GetInstance.Log(StringResources.StringTable.Lookup(97034));
                return this.Get<List<TransactionItem>>(StringResources.StringTable.Lookup(97086), true);
            }
            catch (Exception ex)
            {
                throw new Exception(FormatErrorMessage(ex));
            }
        }
        /// <summary>
        /// The path is the string-table prefix followed directly by customerId. A null id adds
        /// nothing, so the request goes to the bare prefix.
        /// </summary>
        public Customer GetCustomer(string customerId)
        {
            try
            {
                return this.Get<Customer>((string)LookupString(97108) + customerId, true);
            }
            catch (Exception ex)
            {
                throw new Exception((string)ToErrorMessage(ex));
            }
        }
        /// <summary>
        /// Uses the same prefix as GetCustomer, followed by the id, a second string-table segment
        /// and the suffix. The PUT response is parsed as object and discarded.
        /// </summary>
        public void UpdateCustomer(Customer customer, string customerId, string suffix)
        {
            try
            {
                this.Put<object>((string)ConcatFour(LookupString(97108), customerId, LookupString(97146), suffix), customer, "", true);
            }
            catch (Exception ex)
            {
                throw new Exception((string)ToErrorMessage(ex));
            }
        }
        /// <summary>
        /// For an AggregateException, the full ToString is used, including inner exceptions. Any
        /// other error must be an Exception, formatted as prefix + Message + separator + type name,
        /// for example the prefix, the message and "System.Exception".
        /// </summary>
        internal static string FormatErrorMessage(object error)
        {
            string message;
            bool isAggregate = error is AggregateException;
            if (!isAggregate)
                message = (string)ConcatFour(LookupString(97178), GetExceptionMessage(error), LookupString(63606), GetExceptionType(error).ToString());
            else
                message = (string)ConcatStrings(LookupString(97178), error.ToString());
            return message;
        }
        /// <summary>
        /// Runs nine GETs one after another in initializer order. If any of them throws, the
        /// exception propagates and no partly filled item is returned.
        /// </summary>
        public MetadataConfigItem FetchMetadataConfig()
        {
            MetadataConfigItem metadataConfigItem = new MetadataConfigItem
            {
                PaymentMethods = GetPaymentMethods(),
                Classes = GetClasses(),
                ArAccounts = GetArAccounts(),
                TransactionItems = GetTransactionItems(),
                ItemSalesTaxes = GetItemSalesTaxes(),
                TaxCodes = GetTaxCodes(),
                SalesRep = GetSalesReps(),
                Terms = GetTerms(),
                CustomerMessages = GetCustomerMessages()
            };
            return metadataConfigItem;
        }
        /// <summary>
        /// The path is a fixed string-table segment plus the caller's path. The response body is
        /// parsed as JSON into a string, so the service is expected to answer with a JSON string
        /// value.
        /// </summary>
        public string CreateTransaction(string path, Transaction transaction)
        {
            try
            {
                return this.Post<string>((string)ConcatStrings(LookupString(97200), path), transaction, "", true);
            }
            catch (Exception ex)
            {
                throw new Exception((string)ToErrorMessage(ex));
            }
        }
        /// <summary>
        /// Reads a transaction from a string-table prefix followed by its id.
        /// </summary>
        public Transaction GetTransaction(string transactionId)
        {
            try
            {
                return this.Get<Transaction>((string)ConcatStrings(LookupString(97278), transactionId), true);
            }
            catch (Exception ex)
            {
                throw new Exception((string)ToErrorMessage(ex));
            }
        }
        /// <summary>
        /// Same as GetTransaction but with a different string-table prefix; both parse into
        /// Transaction.
        /// </summary>
        public Transaction GetTransactionDetails(string transactionId)
        {
            try
            {
                return this.Get<Transaction>((string)ConcatStrings(LookupString(97340), transactionId), true);
            }
            catch (Exception ex)
            {
                throw new Exception((string)ToErrorMessage(ex));
            }
        }

        /// <summary>
        /// Called by both constructors, so the warm-up step runs before the instance fields are
        /// set.
        /// </summary>
        internal static void EnsureInitialized()
        {
            Startup.Bootstrapper.WarmUp();
        }

        /// <summary>
        /// string.EndsWith(string) compares with the current culture, not ordinally.
        /// </summary>
        internal static bool EndsWith2(object text, object suffix)
        {
            return ((string)text).EndsWith((string)suffix);
        }

        internal static object LookupString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

        /// <summary>
        /// Casting to string and concatenating treats a null argument as empty, so
        /// ConcatStrings(null, "x") yields "x". ConcatFour behaves the same way.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        /// <summary>
        /// Passes straight through to FormatErrorMessage and returns the result as object, which
        /// callers cast back to string.
        /// </summary>
        internal static object ToErrorMessage(object error)
        {
            return FormatErrorMessage(error);
        }
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return (string)first + (string)second + (string)third + (string)fourth;
        }
        /// <summary>
        /// The cast requires an Exception instance; any other object throws InvalidCastException.
        /// </summary>
        internal static object GetExceptionMessage(object error)
        {
            return ((Exception)error).Message;
        }
        internal static Type GetExceptionType(object error)
        {
            return ((Exception)error).GetType();
        }
    }
}
