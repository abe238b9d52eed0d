namespace EasyDirect.Framework.PH.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class UpdateThirteen : IMigrationMetadata {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateThirteen));
        
        string IMigrationMetadata.Id {
            get { return "202108051849424_UpdateThirteen"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
