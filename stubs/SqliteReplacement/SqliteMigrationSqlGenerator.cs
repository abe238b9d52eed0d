// Stands in for SQL Server's migration SQL generator: turns the migration operations of the
// project's DbMigrations (and of Entity Framework's automatic migrations) into SQLite statements.

namespace SqliteReplacement
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Sql;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    #endregion

    /// <summary>
    /// Generates SQLite statements for the migration operations.
    /// </summary>
    /// <remarks>
    /// SQLite has no schemas (the "dbo." of a table name is dropped), keeps index names per database
    /// (an index name is prefixed with its table's name) and can neither add nor drop a constraint on
    /// an existing table. So a key that is not an identity column is kept as a unique index named
    /// after the key, which can be dropped and added like any index; foreign keys are not created
    /// (SQLite does not enforce them unless asked, and the project's code removes dependent rows
    /// itself). A column whose type changes is copied into a new column of that type.
    /// </remarks>
    public sealed class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        private readonly List<MigrationStatement> statements = new List<MigrationStatement>();

        /// <summary>
        /// Converts the operations to SQLite statements.
        /// </summary>
        /// <param name="migrationOperations">The operations.</param>
        /// <param name="providerManifestToken">The provider manifest token.</param>
        /// <returns>The statements, in the order of the operations.</returns>
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            statements.Clear();
            List<MigrationOperation> operations = migrationOperations.ToList();

            // A table that the differ creates and drops in one step under the same name (it could
            // not pair the old table with the new one) is replaced: the old one goes first.
            HashSet<string> replacedTables = new HashSet<string>(
                operations.OfType<CreateTableOperation>().Select(o => TableName(o.Name))
                    .Intersect(operations.OfType<DropTableOperation>().Select(o => TableName(o.Name))));

            foreach (MigrationOperation operation in operations)
            {
                if (operation is CreateTableOperation createTable)
                {
                    if (replacedTables.Contains(TableName(createTable.Name)))
                    {
                        Statement("DROP TABLE IF EXISTS " + Quote(TableName(createTable.Name)));
                    }

                    Generate(createTable);
                }
                else if (operation is DropTableOperation dropTable)
                {
                    if (!replacedTables.Contains(TableName(dropTable.Name)))
                    {
                        Statement("DROP TABLE " + Quote(TableName(dropTable.Name)));
                    }
                }
                else if (operation is AddColumnOperation addColumn)
                {
                    Statement("ALTER TABLE " + Quote(TableName(addColumn.Table)) + " ADD COLUMN " + ColumnDefinition(addColumn.Column, true));
                }
                else if (operation is DropColumnOperation dropColumn)
                {
                    Statement("ALTER TABLE " + Quote(TableName(dropColumn.Table)) + " DROP COLUMN " + Quote(dropColumn.Name));
                }
                else if (operation is AlterColumnOperation alterColumn)
                {
                    Generate(alterColumn);
                }
                else if (operation is CreateIndexOperation createIndex)
                {
                    Statement("CREATE " + (createIndex.IsUnique ? "UNIQUE " : string.Empty) + "INDEX " + Quote(IndexName(createIndex.Table, createIndex.Name))
                        + " ON " + Quote(TableName(createIndex.Table)) + " (" + string.Join(", ", createIndex.Columns.Select(Quote)) + ")");
                }
                else if (operation is DropIndexOperation dropIndex)
                {
                    Statement("DROP INDEX IF EXISTS " + Quote(IndexName(dropIndex.Table, dropIndex.Name)));
                }
                else if (operation is AddPrimaryKeyOperation addPrimaryKey)
                {
                    Statement("CREATE UNIQUE INDEX " + Quote(IndexName(addPrimaryKey.Table, addPrimaryKey.Name))
                        + " ON " + Quote(TableName(addPrimaryKey.Table)) + " (" + string.Join(", ", addPrimaryKey.Columns.Select(Quote)) + ")");
                }
                else if (operation is DropPrimaryKeyOperation dropPrimaryKey)
                {
                    Statement("DROP INDEX IF EXISTS " + Quote(IndexName(dropPrimaryKey.Table, dropPrimaryKey.Name)));
                }
                else if (operation is AddForeignKeyOperation || operation is DropForeignKeyOperation)
                {
                    // Foreign keys are not kept (see the class remarks).
                }
                else if (operation is HistoryOperation history)
                {
                    foreach (DbModificationCommandTree commandTree in history.CommandTrees)
                    {
                        Statement(HistoryStatement(commandTree));
                    }
                }
                else
                {
                    throw new NotSupportedException("The SQLite migration SQL generator does not support " + operation.GetType().Name + ".");
                }
            }

            return statements.ToList();
        }

        private void Generate(CreateTableOperation createTable)
        {
            string table = TableName(createTable.Name);
            AddPrimaryKeyOperation primaryKey = createTable.PrimaryKey;

            // An identity integer key becomes SQLite's own row id, which numbers new rows.
            ColumnModel rowIdKey = null;
            if (primaryKey != null && primaryKey.Columns.Count == 1)
            {
                ColumnModel keyColumn = createTable.Columns.Single(c => c.Name == primaryKey.Columns[0]);
                if (keyColumn.IsIdentity && keyColumn.Type == PrimitiveTypeKind.Int32)
                {
                    rowIdKey = keyColumn;
                }
            }

            List<string> columns = createTable.Columns
                .Select(c => c == rowIdKey ? Quote(c.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL" : ColumnDefinition(c, false))
                .ToList();
            Statement("CREATE TABLE " + Quote(table) + " (" + string.Join(", ", columns) + ")");

            if (primaryKey != null && rowIdKey == null)
            {
                Statement("CREATE UNIQUE INDEX " + Quote(IndexName(createTable.Name, primaryKey.Name))
                    + " ON " + Quote(table) + " (" + string.Join(", ", primaryKey.Columns.Select(Quote)) + ")");
            }
        }

        private void Generate(AlterColumnOperation alterColumn)
        {
            // The column is copied into a new column of the new type, which then takes the old name.
            string table = Quote(TableName(alterColumn.Table));
            string column = alterColumn.Column.Name;
            string previous = column + "_previous";
            Statement("ALTER TABLE " + table + " RENAME COLUMN " + Quote(column) + " TO " + Quote(previous));
            Statement("ALTER TABLE " + table + " ADD COLUMN " + ColumnDefinition(alterColumn.Column, true));
            Statement("UPDATE " + table + " SET " + Quote(column) + " = " + Quote(previous) + " WHERE " + Quote(previous) + " IS NOT NULL");
            Statement("ALTER TABLE " + table + " DROP COLUMN " + Quote(previous));
        }

        private string ColumnDefinition(ColumnModel column, bool addedToExistingTable)
        {
            StringBuilder definition = new StringBuilder(Quote(column.Name)).Append(' ').Append(StoreType(column));
            bool notNull = column.IsNullable == false;
            if (notNull)
            {
                definition.Append(" NOT NULL");
            }

            if (notNull && addedToExistingTable)
            {
                // Existing rows need a value for a new NOT NULL column: the type's default.
                definition.Append(" DEFAULT ").Append(Literal(column.ClrDefaultValue));
            }

            return definition.ToString();
        }

        private static string StoreType(ColumnModel column)
        {
            if (!string.IsNullOrEmpty(column.StoreType))
            {
                return column.StoreType;
            }

            switch (column.Type)
            {
                case PrimitiveTypeKind.Guid:
                    return "uniqueidentifier";
                case PrimitiveTypeKind.String:
                    return column.MaxLength.HasValue ? "nvarchar(" + column.MaxLength.Value + ")" : "nvarchar";
                case PrimitiveTypeKind.Binary:
                    return "blob";
                case PrimitiveTypeKind.Boolean:
                    return "bit";
                case PrimitiveTypeKind.Int32:
                    return "int";
                case PrimitiveTypeKind.DateTime:
                    return "datetime";
                default:
                    throw new NotSupportedException("The SQLite migration SQL generator has no column type for " + column.Type + ".");
            }
        }

        /// <summary>
        /// Writes the insert of a migration history row.
        /// </summary>
        private static string HistoryStatement(DbModificationCommandTree commandTree)
        {
            EntitySetBase historySet = ((DbScanExpression)commandTree.Target.Expression).Target;
            string table = Quote(historySet.Table ?? historySet.Name);

            if (commandTree is DbInsertCommandTree insert)
            {
                List<DbSetClause> setClauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + table + " (" + string.Join(", ", setClauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                    + ") VALUES (" + string.Join(", ", setClauses.Select(c => ValueOf(c.Value))) + ")";
            }

            throw new NotSupportedException("The SQLite migration SQL generator does not support " + commandTree.GetType().Name + ".");
        }

        private static string ValueOf(DbExpression expression)
        {
            if (expression is DbConstantExpression constant)
            {
                return Literal(constant.Value);
            }

            if (expression is DbNullExpression)
            {
                return "NULL";
            }

            throw new NotSupportedException("The SQLite migration SQL generator does not support the value " + expression.ExpressionKind + ".");
        }

        /// <summary>
        /// Writes a value as a SQLite literal, in the form System.Data.SQLite stores it (GUIDs as
        /// text, ISO 8601 dates).
        /// </summary>
        private static string Literal(object value)
        {
            switch (value)
            {
                case null:
                    return "NULL";
                case string text:
                    return "'" + text.Replace("'", "''") + "'";
                case bool flag:
                    return flag ? "1" : "0";
                case byte[] bytes:
                    return Blob(bytes);
                case Guid guid:
                    return "'" + guid.ToString() + "'";
                case DateTime dateTime:
                    return "'" + dateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "'";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static string Blob(byte[] bytes)
        {
            return "X'" + BitConverter.ToString(bytes).Replace("-", string.Empty) + "'";
        }

        private void Statement(string sql)
        {
            statements.Add(new MigrationStatement { Sql = sql, BatchTerminator = ";" });
        }

        private static string TableName(string name)
        {
            return name.StartsWith("dbo.", StringComparison.Ordinal) ? name.Substring(4) : name;
        }

        private static string IndexName(string table, string name)
        {
            return TableName(table) + "_" + name;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
