namespace EasyDirect.Framework.PH.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class UpdateTwelve : IMigrationMetadata {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateTwelve));
        
        string IMigrationMetadata.Id {
            get { return "202105190356160_UpdateTwelve"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
