namespace EasyDirect.Tests.Database
{
  using System;
  using System.Data.Entity;
  using System.Data.Entity.Core.Common;
  using System.Data.Entity.Infrastructure;
  using System.Data.Entity.Infrastructure.DependencyResolution;
  using System.IO;
  using SqliteReplacement;
  using Xunit;

  /// <summary>
  /// Starts the test run on a new database file, wired as the service's App.config wires it: the
  /// SQLite replacement is the default connection factory (data folder TestData) and the provider of
  /// System.Data.SQLite. The tests run in the test host's own application domain (xunit.runner.json),
  /// where an entry assembly exists and the DAOs open a new context per call as in the service; that
  /// domain reads the test host's configuration file, so the same wiring is registered here in code.
  /// </summary>
  public sealed class FreshDatabase
  {
    public FreshDatabase()
    {
      var factory = new SqliteConnectionFactory("TestData");
      File.Delete(Path.Combine(factory.DataFolder, "EasyDirectpHDB.sqlite"));
      DbConfiguration.Loaded += (sender, args) =>
      {
        args.ReplaceService<IDbConnectionFactory>((service, key) => factory);
        args.AddDependencyResolver(new SingletonDependencyResolver<DbProviderServices>(SqliteProviderServices.Instance, SqliteProviderServices.ProviderInvariantName), true);
        args.AddDependencyResolver(SqliteProviderServices.Instance, true);
      };
    }
  }

  [CollectionDefinition("Database")]
  public sealed class DatabaseCollection : ICollectionFixture<FreshDatabase>
  {
  }
}
