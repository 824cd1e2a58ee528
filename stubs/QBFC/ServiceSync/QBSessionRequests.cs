// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the session's request calls.
// CreateMsgSetRequest starts a request set; DoRequests and DoRequestsFromXMLString answer it from
// the company file the session has open.
namespace Keystroke.InteropQBFC8
{
    public partial interface IQBSessionManager
    {
        IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion);
        IMsgSetResponse DoRequests(IMsgSetRequest request);
        IMsgSetResponse DoRequestsFromXMLString(string qbXMLRequest);
    }

    public partial class QBSessionManagerClass
    {
        public IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion)
        {
            return new IMsgSetRequest(country, qbXMLMajorVersion, qbXMLMinorVersion);
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            return QBQueryEngine.Answer(RequireCompany().Document, request.Requests);
        }

        public IMsgSetResponse DoRequestsFromXMLString(string qbXMLRequest)
        {
            return QBQueryEngine.AnswerXml(RequireCompany().Document, qbXMLRequest);
        }
    }
}
