// Stand-in for EntityFramework6.Npgsql (not served by NuGet here): an EF6 provider over
// Npgsql with a manifest for the store types of the site's model and SQL for the command
// trees that its repositories produce. Every value goes to PostgreSQL as a parameter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace Npgsql
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Gives a fixed token in this stub, whereas EntityFramework6.Npgsql reads the token
            // from the server version behind the connection.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            command.CommandText = new SqlWriter(command).Write(commandTree);
            return CreateCommandDefinition(command);
        }
    }

    public class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Lists only four store types in this stub, while the real manifest covers many more
        /// PostgreSQL types; here GetStoreType's First throws for any other kind.
        /// </summary>
        private const string Types = @"<ProviderManifest Namespace=""Npgsql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
<Type Name=""int4"" PrimitiveTypeKind=""Int32"" />
<Type Name=""float8"" PrimitiveTypeKind=""Double"" />
<Type Name=""timestamp"" PrimitiveTypeKind=""DateTime""><FacetDescriptions><Precision DefaultValue=""6"" Constant=""true"" /></FacetDescriptions></Type>
<Type Name=""text"" PrimitiveTypeKind=""String""><FacetDescriptions><MaxLength DefaultValue=""1073741823"" Constant=""true"" /><Unicode DefaultValue=""true"" Constant=""true"" /><FixedLength DefaultValue=""false"" Constant=""true"" /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public NpgsqlManifest() : base(XmlReader.Create(new StringReader(Types)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind == PrimitiveTypeKind.String)
                return TypeUsage.CreateStringTypeUsage(edmType, true, false);
            return TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(this.GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every information type in this stub, whereas the real provider returns
            // its store schema definition and mapping.
            throw new NotSupportedException(informationType);
        }
    }

    // Writes the SQL of one command tree into its command, adding the parameters.
    public class SqlWriter
    {
        private static readonly Dictionary<DbExpressionKind, string> operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" }, { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" }, { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" }, { DbExpressionKind.GreaterThanOrEquals, ">=" },
            { DbExpressionKind.And, "AND" }, { DbExpressionKind.Or, "OR" },
        };

        private NpgsqlCommand command;

        public SqlWriter(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Write(DbCommandTree tree)
        {
            foreach (var parameter in tree.Parameters)
                this.Parameter(parameter.Key, parameter.Value);
            var query = tree as DbQueryCommandTree;
            if (query != null)
                return this.Select((DbProjectExpression)query.Query);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>();
                return "INSERT INTO " + this.From(insert.Target) + " (" + string.Join(", ", sets.Select(s => Column(s.Property)))
                    + ") VALUES (" + string.Join(", ", sets.Select(s => this.Expression(s.Value))) + ")"
                    + (insert.Returning == null ? "" : " RETURNING " + this.Columns((DbNewInstanceExpression)insert.Returning));
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
                return "UPDATE " + this.From(update.Target) + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(s => Column(s.Property) + " = " + this.Expression(s.Value)))
                    + " WHERE " + this.Expression(update.Predicate);
            var delete = (DbDeleteCommandTree)tree;
            return "DELETE FROM " + this.From(delete.Target) + " WHERE " + this.Expression(delete.Predicate);
        }

        private string Select(DbProjectExpression project)
        {
            return "SELECT " + this.Columns((DbNewInstanceExpression)project.Projection) + " FROM " + this.From(project.Input);
        }

        private string Columns(DbNewInstanceExpression row)
        {
            var names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => this.Expression(a) + " AS " + Quote(names[i].Name)));
        }

        private string From(DbExpressionBinding binding)
        {
            return this.Relation(binding.Expression) + " AS " + Quote(binding.VariableName);
        }

        private string Relation(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    var set = ((DbScanExpression)e).Target;
                    return Quote(set.Schema ?? "public") + "." + Quote(set.Table ?? set.Name);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "(SELECT * FROM " + this.From(filter.Input) + " WHERE " + this.Expression(filter.Predicate) + ")";
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return "(SELECT * FROM " + this.Relation(limit.Argument) + " AS \"limit\" LIMIT " + this.Expression(limit.Limit) + ")";
                case DbExpressionKind.Project:
                    return "(" + this.Select((DbProjectExpression)e) + ")";
            }
            // Only scans, filters, limits and projections become SQL in this stub; the real
            // provider also translates joins, sorts and other relations instead of throwing.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private string Expression(DbExpression e)
        {
            string op;
            if (operators.TryGetValue(e.ExpressionKind, out op))
            {
                var binary = (DbBinaryExpression)e;
                return "(" + this.Expression(binary.Left) + " " + op + " " + this.Expression(binary.Right) + ")";
            }
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    return Quote(((DbVariableReferenceExpression)property.Instance).VariableName) + "." + Column(property);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    return "@" + this.Parameter("c" + this.command.Parameters.Count, e.ResultType, ((DbConstantExpression)e).Value);
                case DbExpressionKind.Null:
                    return "@" + this.Parameter("c" + this.command.Parameters.Count, e.ResultType, DBNull.Value);
                case DbExpressionKind.Not:
                    return "(NOT " + this.Expression(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + this.Expression(((DbIsNullExpression)e).Argument) + " IS NULL)";
            }
            // Other expression kinds, such as function calls and arithmetic, throw here, though
            // the real provider writes SQL for them.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private string Parameter(string name, TypeUsage type, object value = null)
        {
            var kind = ((PrimitiveType)type.EdmType).PrimitiveTypeKind;
            var parameter = this.command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = (DbType)Enum.Parse(typeof(DbType), kind.ToString());
            parameter.Value = value;
            this.command.Parameters.Add(parameter);
            return name;
        }

        private static string Column(DbExpression property)
        {
            return Quote(((DbPropertyExpression)property).Property.Name);
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
