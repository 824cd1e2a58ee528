/*
 * Serializable plain object holding an exception message, a descriptive message and a nested
 * Error, letting a chain of causes travel as data.
 */
using System;
using Transactions = DorleTro.Shared.Transactions;

namespace DorleTro.API.Manager {
    [Serializable]
    public class Error {
        private string exceptionMessage;
        private string message;
        /// <summary>
        /// Null ends the chain, and each deeper level is an Error of its own.
        /// </summary>
        private Error innerException;

        public string ExceptionMessage {
            get { return this.exceptionMessage; }
            set { this.exceptionMessage = value; }
        }
        public string Message {
            get { return this.message; }
            set { this.message = value; }
        }
        public Error InnerException {
            get { return this.innerException; }
            set { this.innerException = value; }
        }
    }
}
