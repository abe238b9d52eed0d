namespace EasyDirect.Service.PH.Dbutility
{
    /// <summary>
    /// To avoid some weird type marshaling issues, use only basic types when
    /// calling these methods from other assemblys.
    /// </summary>
    internal interface IDatabaseController
    {
        /// <summary>
        /// The create database.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        void CreateDatabase(string connectionString);

        /// <summary>
        /// The execute sql non query.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string. 
        /// </param>
        /// <param name="sqlquery">
        /// The query.
        /// </param>
        void ExecuteSqlNonQuery(string connectionString, string sqlquery);

        /// <summary>
        /// The back up and drop database.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        void BackUpAndDropDatabase(string connectionString);

        /// <summary>
        /// The back up database.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        void BackUpDatabase(string connectionString);

        /// <summary>
        /// The is database online.
        /// </summary>
        /// <param name="connString">
        /// The connection string.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsDatabaseOnline(string connString);
        
        /// <summary>
        /// The execute sql scalar.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <param name="sqlquery">
        /// The query.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        object ExecuteSqlScalar(string connectionString, string sqlquery);
    }
}
