namespace QBImportTable.Classes
{
    /// <summary>
    /// The explicit numbers keep Invoice at 0 and Estimate at 1.
    /// </summary>
    public enum TransactionType
    {
        Invoice = 0,
        Estimate = 1
    }

   /// <summary>
   /// Members after Contact count up implicitly, so CustomTable is 4. Inserting a member shifts
   /// every later number.
   /// </summary>
   public enum CRecordType
    {
        Contact=0,
        Group,
        Company,
        Opporunity,
        CustomTable
    }

   /// <summary>
   /// None is 0, so an unset value of this type reads as None.
   /// </summary>
   public enum PermissionEnum
   {
       None = 0,
       CreateTransaction = 1,
       EditTransaction = 2
   }

 

    /// <summary>
    /// Severity Levels for our errors.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// This mode is for specific testing items to identify and test/verify specific calls
        /// </summary>
        DEBUG,
        /// <summary>
        /// This is provided for just items you would like to track
        /// </summary>
        INFO,
        /// <summary>
        /// This is appropriate for error handling that doesn't produce a specific error
        /// </summary>
        WARNING,
        /// <summary>
        /// This is appropriate for error handling
        /// </summary>
        ERROR,
        /// <summary>
        /// This is appropriate for for situations where there is a failure resulting in exit
        /// </summary>
        FATAL
    }
}
