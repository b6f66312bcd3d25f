// Stand-in for SQL Server's dialect (T-SQL). The program's SQL is written for SQL Server; the
// database stand-in is MariaDB in MSSQL sql_mode (see stubs/db.sh). Translate rewrites, just
// before a command runs, the few T-SQL constructs that the program's SQL uses and that MariaDB
// reads differently, and leaves everything else as it is:
//   X..Y                              -> X.Y            (also [X]..Y)
//   ISNULL(                           -> IFNULL(
//   DATEDIFF(day, a, b)               -> DateDiffDay(a, b)  (a function that stubs/host-seed.sql
//                                                           creates in each database)
//   UPDATE a SET s FROM f [WHERE w]   -> UPDATE f SET s [WHERE w]  (a is an alias or table of f)
//   EXEC p args / EXECUTE p args      -> CALL p(args)   (at the start of a statement)
//   --comment                         -> -- comment     (MariaDB needs a space after --)
//   IDENTITY(seed, step)              -> AUTO_INCREMENT (a column definition's identity)
// String literals, quoted names and comments are never rewritten inside.
using System;
using System.Collections.Generic;
using System.Text;

namespace DG.DB
{
    internal static class TSql
    {
        private enum Kind
        {
            Space,
            LineComment,
            BlockComment,
            Literal,
            QuotedName,
            Word,
            Number,
            Symbol
        }

        private sealed class Token
        {
            internal Kind Kind;
            internal string Text;

            internal Token(Kind kind, string text)
            {
                Kind = kind;
                Text = text;
            }

            internal bool IsTrivia
            {
                get { return Kind == Kind.Space || Kind == Kind.LineComment || Kind == Kind.BlockComment; }
            }

            internal bool IsName
            {
                get { return Kind == Kind.Word || Kind == Kind.QuotedName; }
            }

            internal bool IsWord(string word)
            {
                return Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsSymbol(char symbol)
            {
                return Kind == Kind.Symbol && Text.Length == 1 && Text[0] == symbol;
            }
        }

        /// <summary>
        /// Returns the MariaDB form of a T-SQL command text (one statement or a batch of
        /// statements separated by semicolons).
        /// </summary>
        internal static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }

            List<Token> tokens = Tokenize(sql);

            FixLineComments(tokens);
            JoinDatabaseNames(tokens);
            ReplaceIsNull(tokens);
            ReplaceDateDiffDay(tokens);
            ReplaceIdentity(tokens);

            StringBuilder result = new StringBuilder(sql.Length + 32);
            int start = 0;
            int depth = 0;

            for (int i = 0; i <= tokens.Count; i++)
            {
                if (i < tokens.Count)
                {
                    Token token = tokens[i];

                    if (token.IsSymbol('('))
                    {
                        depth++;
                    }
                    else if (token.IsSymbol(')'))
                    {
                        depth--;
                    }

                    if (!(token.IsSymbol(';') && depth <= 0))
                    {
                        continue;
                    }
                }

                List<Token> statement = tokens.GetRange(start, i - start);
                Append(result, RewriteStatement(statement));

                if (i < tokens.Count)
                {
                    result.Append(tokens[i].Text);
                }

                start = i + 1;
            }

            return result.ToString();
        }

        #region Tokenizer

        private static List<Token> Tokenize(string sql)
        {
            List<Token> tokens = new List<Token>();
            int length = sql.Length;
            int i = 0;

            while (i < length)
            {
                char c = sql[i];
                int start = i;
                Kind kind;

                if (char.IsWhiteSpace(c))
                {
                    while (i < length && char.IsWhiteSpace(sql[i]))
                    {
                        i++;
                    }
                    kind = Kind.Space;
                }
                else if (c == '-' && i + 1 < length && sql[i + 1] == '-')
                {
                    while (i < length && sql[i] != '\n')
                    {
                        i++;
                    }
                    kind = Kind.LineComment;
                }
                else if (c == '/' && i + 1 < length && sql[i + 1] == '*')
                {
                    // T-SQL block comments nest.
                    int nesting = 0;

                    while (i < length)
                    {
                        if (sql[i] == '/' && i + 1 < length && sql[i + 1] == '*')
                        {
                            nesting++;
                            i += 2;
                        }
                        else if (sql[i] == '*' && i + 1 < length && sql[i + 1] == '/')
                        {
                            nesting--;
                            i += 2;
                            if (nesting == 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }
                    kind = Kind.BlockComment;
                }
                else if (c == '\'')
                {
                    i = SkipQuoted(sql, i, '\'');
                    kind = Kind.Literal;
                }
                else if (c == '[')
                {
                    i = SkipQuoted(sql, i, ']');
                    kind = Kind.QuotedName;
                }
                else if (c == '"' || c == '`')
                {
                    i = SkipQuoted(sql, i, c);
                    kind = Kind.QuotedName;
                }
                else if (IsWordStart(c))
                {
                    while (i < length && IsWordPart(sql[i]))
                    {
                        i++;
                    }
                    kind = Kind.Word;
                }
                else if (char.IsDigit(c))
                {
                    while (i < length && char.IsDigit(sql[i]))
                    {
                        i++;
                    }
                    if (i + 1 < length && sql[i] == '.' && char.IsDigit(sql[i + 1]))
                    {
                        i++;
                        while (i < length && char.IsDigit(sql[i]))
                        {
                            i++;
                        }
                    }
                    kind = Kind.Number;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }

                tokens.Add(new Token(kind, sql.Substring(start, i - start)));
            }

            return tokens;
        }

        // Returns the index just past a quoted run that starts at 'start'; a doubled closing
        // character stands for itself. An unclosed run ends at the end of the text.
        private static int SkipQuoted(string sql, int start, char close)
        {
            int i = start + 1;

            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }

            return sql.Length;
        }

        private static bool IsWordStart(char c)
        {
            return char.IsLetter(c) || c == '_' || c == '@' || c == '#';
        }

        private static bool IsWordPart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        }

        #endregion

        #region Token rewrites

        // MariaDB reads "--" as a comment only when whitespace follows it.
        private static void FixLineComments(List<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                if (token.Kind == Kind.LineComment && token.Text.Length > 2 && !char.IsWhiteSpace(token.Text[2]))
                {
                    token.Text = "-- " + token.Text.Substring(2);
                }
            }
        }

        // Database..Table (default schema) -> Database.Table
        private static void JoinDatabaseNames(List<Token> tokens)
        {
            for (int i = 1; i + 2 < tokens.Count; i++)
            {
                if (tokens[i].IsSymbol('.') && tokens[i + 1].IsSymbol('.')
                    && tokens[i - 1].IsName && tokens[i + 2].IsName)
                {
                    tokens.RemoveAt(i + 1);
                }
            }
        }

        private static void ReplaceIsNull(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].IsWord("ISNULL") && !FollowsDot(tokens, i))
                {
                    int next = NextSignificant(tokens, i + 1);

                    if (next < tokens.Count && tokens[next].IsSymbol('('))
                    {
                        tokens[i].Text = "IFNULL";
                    }
                }
            }
        }

        // DATEDIFF(day, a, b) -> DateDiffDay(a, b)
        private static void ReplaceDateDiffDay(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].IsWord("DATEDIFF") || FollowsDot(tokens, i))
                {
                    continue;
                }

                int open = NextSignificant(tokens, i + 1);
                if (open >= tokens.Count || !tokens[open].IsSymbol('('))
                {
                    continue;
                }

                // Only the word day is rewritten. DATEDIFF with any other datepart, such as month
                // or year, or with SQL Server's short forms of day (dd, d), reaches MariaDB
                // unchanged, although SQL Server accepts every one of these dateparts.
                int part = NextSignificant(tokens, open + 1);
                if (part >= tokens.Count || !tokens[part].IsWord("day"))
                {
                    continue;
                }

                int comma = NextSignificant(tokens, part + 1);
                if (comma >= tokens.Count || !tokens[comma].IsSymbol(','))
                {
                    continue;
                }

                tokens[i].Text = "DateDiffDay";
                tokens.RemoveRange(i + 1, comma - i);
                tokens.Insert(i + 1, new Token(Kind.Symbol, "("));
            }
        }

        // IDENTITY(seed, step) -> AUTO_INCREMENT
        private static void ReplaceIdentity(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                int open = NextSignificant(tokens, i + 1);
                if (!tokens[i].IsWord("IDENTITY") || open >= tokens.Count || !tokens[open].IsSymbol('('))
                {
                    continue;
                }

                int close = open;
                while (close < tokens.Count && !tokens[close].IsSymbol(')'))
                {
                    close++;
                }

                // The seed and step inside the parentheses are removed with them. A column that
                // SQL Server would number 100, 105, 110 under IDENTITY(100, 5) gets MariaDB's
                // AUTO_INCREMENT numbering instead.
                tokens[i].Text = "AUTO_INCREMENT";
                tokens.RemoveRange(i + 1, Math.Min(close, tokens.Count - 1) - i);
            }
        }

        private static bool FollowsDot(List<Token> tokens, int index)
        {
            int previous = PreviousSignificant(tokens, index - 1);
            return previous >= 0 && tokens[previous].IsSymbol('.');
        }

        private static int NextSignificant(List<Token> tokens, int index)
        {
            while (index < tokens.Count && tokens[index].IsTrivia)
            {
                index++;
            }
            return index;
        }

        private static int PreviousSignificant(List<Token> tokens, int index)
        {
            while (index >= 0 && tokens[index].IsTrivia)
            {
                index--;
            }
            return index;
        }

        #endregion

        #region Statement rewrites

        private static List<Token> RewriteStatement(List<Token> statement)
        {
            int first = NextSignificant(statement, 0);

            if (first >= statement.Count)
            {
                return statement;
            }

            if (statement[first].IsWord("EXEC") || statement[first].IsWord("EXECUTE"))
            {
                return RewriteExec(statement, first);
            }

            if (statement[first].IsWord("UPDATE"))
            {
                return RewriteUpdateFrom(statement, first);
            }

            return statement;
        }

        // EXEC p args -> CALL p(args)
        private static List<Token> RewriteExec(List<Token> statement, int exec)
        {
            int nameStart = NextSignificant(statement, exec + 1);

            // Forms that SQL Server runs but that have no plain procedure name here are returned
            // unchanged. Examples are EXEC @ret = p, EXEC @procName and EXEC ('...').
            if (nameStart >= statement.Count || !statement[nameStart].IsName || statement[nameStart].Text.StartsWith("@"))
            {
                return statement;
            }

            // The procedure name: names joined by dots.
            int nameEnd = nameStart + 1;
            while (nameEnd + 1 < statement.Count && statement[nameEnd].IsSymbol('.') && statement[nameEnd + 1].IsName)
            {
                nameEnd += 2;
            }

            List<Token> result = new List<Token>();
            result.AddRange(statement.GetRange(0, exec));
            result.Add(new Token(Kind.Word, "CALL"));
            result.Add(new Token(Kind.Space, " "));
            result.AddRange(statement.GetRange(nameStart, nameEnd - nameStart));
            result.Add(new Token(Kind.Symbol, "("));

            // The arguments are copied as written. A named argument such as @x = 1, which SQL
            // Server binds by parameter name, ends up inside CALL's parentheses as an expression,
            // and an OUTPUT marker stays after its argument.
            List<Token> args = statement.GetRange(nameEnd, statement.Count - nameEnd);
            List<Token> tail = TrimEnd(args);
            TrimStart(args);
            result.AddRange(args);
            if (args.Count > 0 && args[args.Count - 1].Kind == Kind.LineComment)
            {
                result.Add(new Token(Kind.Space, "\n"));
            }
            result.Add(new Token(Kind.Symbol, ")"));
            result.AddRange(tail);

            return result;
        }

        // UPDATE a SET s FROM f [WHERE w] -> UPDATE f SET s [WHERE w]
        // The keywords are found at the top level only (not inside parentheses, literals or
        // comments). The target a must be a single name that f itself names (as an alias or a
        // table); it is dropped.
        private static List<Token> RewriteUpdateFrom(List<Token> statement, int update)
        {
            int set = -1;
            int from = -1;
            int where = -1;
            int depth = 0;

            for (int i = update + 1; i < statement.Count; i++)
            {
                Token token = statement[i];

                if (token.IsSymbol('('))
                {
                    depth++;
                }
                else if (token.IsSymbol(')'))
                {
                    depth--;
                }
                else if (depth == 0 && token.Kind == Kind.Word)
                {
                    if (set < 0)
                    {
                        if (token.IsWord("SET"))
                        {
                            set = i;
                        }
                    }
                    else if (from < 0)
                    {
                        if (token.IsWord("FROM"))
                        {
                            from = i;
                        }
                    }
                    else if (where < 0 && token.IsWord("WHERE"))
                    {
                        where = i;
                    }
                }
            }

            if (set < 0 || from < 0)
            {
                return statement;
            }

            // The target must be exactly one name.
            int target = NextSignificant(statement, update + 1);
            // Only a bare target followed directly by SET is rewritten. A qualified target like
            // dbo.T, or a target with a table hint before SET, is left as written, although SQL
            // Server accepts both with FROM.
            if (target >= set || !statement[target].IsName || NextSignificant(statement, target + 1) != set)
            {
                return statement;
            }

            int fromEnd = where < 0 ? statement.Count : where;

            List<Token> setBody = statement.GetRange(set + 1, from - set - 1);
            List<Token> beforeFrom = TrimEnd(setBody);

            List<Token> fromBody = statement.GetRange(from + 1, fromEnd - from - 1);
            List<Token> beforeWhere = TrimEnd(fromBody);
            TrimStart(fromBody);

            List<Token> result = new List<Token>();
            result.AddRange(statement.GetRange(0, update + 1));
            result.Add(new Token(Kind.Space, " "));
            result.AddRange(fromBody);
            AddSeparator(result, beforeFrom);
            result.Add(statement[set]);
            result.AddRange(setBody);

            if (where < 0)
            {
                if (setBody.Count > 0 && setBody[setBody.Count - 1].Kind == Kind.LineComment)
                {
                    result.Add(new Token(Kind.Space, "\n"));
                }
                result.AddRange(beforeWhere);
            }
            else
            {
                AddSeparator(result, beforeWhere);
                result.AddRange(statement.GetRange(where, statement.Count - where));
            }

            return result;
        }

        // Adds the whitespace that stood between two parts, or one space when there was none, and
        // makes sure that a line comment at the end of the result is ended.
        private static void AddSeparator(List<Token> result, List<Token> space)
        {
            string text = Concat(space);

            if (result.Count > 0 && result[result.Count - 1].Kind == Kind.LineComment && text.IndexOf('\n') < 0)
            {
                text = "\n" + text;
            }

            if (text.Length == 0)
            {
                text = " ";
            }

            result.Add(new Token(Kind.Space, text));
        }

        // Removes the trailing whitespace tokens and returns them.
        private static List<Token> TrimEnd(List<Token> tokens)
        {
            int end = tokens.Count;

            while (end > 0 && tokens[end - 1].Kind == Kind.Space)
            {
                end--;
            }

            List<Token> removed = tokens.GetRange(end, tokens.Count - end);
            tokens.RemoveRange(end, tokens.Count - end);
            return removed;
        }

        private static void TrimStart(List<Token> tokens)
        {
            int start = 0;

            while (start < tokens.Count && tokens[start].Kind == Kind.Space)
            {
                start++;
            }

            tokens.RemoveRange(0, start);
        }

        private static string Concat(List<Token> tokens)
        {
            StringBuilder text = new StringBuilder();
            Append(text, tokens);
            return text.ToString();
        }

        private static void Append(StringBuilder text, List<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                text.Append(token.Text);
            }
        }

        #endregion
    }
}
