namespace EasyDirect.Framework.PH.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    
    [ExcludeFromCodeCoverage]
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class UpdateThree : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateThree));
        
        string IMigrationMetadata.Id {
            get { return "201604290759136_UpdateThree"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
