using System.Text;

namespace Migrations.Recruitment
{
    public static class InsertQuery

    {
        /// <summary>
        /// Builds a single statement that adds IsFromWFRequest to dbo.ForeignerUser only when
        /// sys.columns has no such column, so rerunning it changes nothing; existing rows receive
        /// the default 0 because the column is NOT NULL.
        /// </summary>
        public static string GetQueryForeignerUserAddIsFromWFRequest()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(@"IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE name = 'IsFromWFRequest' AND object_id = OBJECT_ID('dbo.ForeignerUser'))
                   ALTER TABLE dbo.ForeignerUser ADD IsFromWFRequest bit Not NULL DEFAULT((0)); ");
            return builder.ToString();
        }

        /// <summary>
        /// Returns three guarded blocks that each add one nullable column to dbo.Rec_ApplyForJob
        /// only if it is absent; GO lines separate them into batches for tools such as sqlcmd.
        /// </summary>
        public static string InsertQueryAddColumApplyForJob()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine(@" IF NOT EXISTS ( SELECT 1   FROM sys.columns  WHERE Name = N'AiApprovalStatus'  AND Object_ID = Object_ID(N'dbo.Rec_ApplyForJob'))");
            builder.AppendLine(@" BEGIN");
            builder.AppendLine(@" ALTER TABLE dbo.Rec_ApplyForJob");
            builder.AppendLine(@" ADD AiApprovalStatus TINYINT NULL;");
            builder.AppendLine(@" END");
            builder.AppendLine(@" GO");

           
            builder.AppendLine(@" IF NOT EXISTS (  SELECT 1   FROM sys.columns   WHERE Name = N'MatchjobPercentage' AND Object_ID = Object_ID(N'dbo.Rec_ApplyForJob'))");
            builder.AppendLine(@" BEGIN");
            builder.AppendLine(@" ALTER TABLE dbo.Rec_ApplyForJob");
            builder.AppendLine(@" ADD MatchjobPercentage FLOAT NULL;");
            builder.AppendLine(@" END" );
            builder.AppendLine(@" GO");
           
            // The name in the existence check must match the added column exactly, or the check
            // never finds it and the ALTER runs again on a column that exists.
            builder.AppendLine(@" IF NOT EXISTS (  SELECT 1  FROM sys.columns  WHERE Name = N'SmurmyCV' AND Object_ID = Object_ID(N'dbo.Rec_ApplyForJob'))");
            builder.AppendLine(@" BEGIN");
            builder.AppendLine(@" ALTER TABLE dbo.Rec_ApplyForJob");
            builder.AppendLine(@" ADD SmurmyCV NVARCHAR(MAX) NULL;");
            builder.AppendLine(@" END" );
            builder.AppendLine(@" GO");
            return builder.ToString(); 
        }

    }
}
