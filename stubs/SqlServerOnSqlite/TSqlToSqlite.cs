// Stand-in for SQL Server (not available here): rewrites the few T-SQL forms that LINQ to SQL and
// Entity Framework write and SQLite lacks.
using System.Text.RegularExpressions;

namespace SqlServerOnSqlite
{
    public static class TSqlToSqlite
    {
        public static string Rewrite(string sql)
        {
            sql = sql.Replace("\r", "").Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"^(\s*)insert\s+\[", "$1insert into [", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^(\s*)delete\s+\[", "$1delete from [", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // insert ... values (...) followed by the select of the new identity: two statements
            sql = Regex.Replace(sql, @"\)\s*\n\s*select ", ");\nselect ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Regex.Replace(sql, @"CONVERT\(Int,\s*SCOPE_IDENTITY\(\)\)|SCOPE_IDENTITY\(\)|@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, "@@ROWCOUNT", "changes()", RegexOptions.IgnoreCase);
            // SELECT TOP (n) ... becomes SELECT ... LIMIT n, at the end of that SELECT's parenthesis level.
            Match m;
            while ((m = Regex.Match(sql, @"SELECT\s+(?:DISTINCT\s+)?(TOP\s*\(\s*([^)]+?)\s*\)\s*)", RegexOptions.IgnoreCase)).Success)
            {
                Group top = m.Groups[1];
                int depth = 0, i = top.Index + top.Length;
                bool inString = false;
                for (; i < sql.Length; i++)
                {
                    char c = sql[i];
                    if (c == '\'') inString = !inString;
                    else if (!inString && c == '(') depth++;
                    else if (!inString && c == ')' && depth-- == 0) break;
                }
                sql = sql.Substring(0, i).TrimEnd() + " LIMIT " + m.Groups[2].Value + " " + sql.Substring(i);
                sql = sql.Remove(top.Index, top.Length);
            }
            return sql;
        }
    }
}
