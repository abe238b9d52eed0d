namespace EasyDirect.Framework.Common.Configuration
{
	#region References

	using System.Data.Entity;
	using System.Data.Entity.SqlServer;

	#endregion References

	/// <summary>
	/// Class to supplement DbConfiguration details
	/// </summary>
	public class SqlDatabaseConfiguration : DbConfiguration
	{
		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="SqlDatabaseConfiguration"/> class.
		/// </summary>
		public SqlDatabaseConfiguration()
			: base()
		{
			// Registers the SQL Server provider in code, so Entity Framework does not need it
			// listed in the application config file.
			this.SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
		}
	}
}
