using System.Data.SqlClient;

namespace ConnectionProvider
{
    /// <summary>
    /// Builds the connection to the SQL Server database behind an Act! session: the Act! instance
    /// (ACT7) on the session's host, the session's database, Windows sign-in.
    /// </summary>
    public class ConnectionFactory
    {
        public object CreateConnection(string host, string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = host + "\\ACT7";
            builder.InitialCatalog = database;
            builder.IntegratedSecurity = true;
            return new SqlConnection(builder.ConnectionString);
        }
    }
}
