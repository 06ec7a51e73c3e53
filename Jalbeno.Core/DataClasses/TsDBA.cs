/*
 * Wraps one Npgsql connection and runs SQL on it with positional parameters. Every command is
 * built by CreateCommand, which attaches the current transaction, and all calls take one lock, so
 * threads sharing the object use the connection one at a time. Transactions nest by a depth
 * counter: StartTransaction begins a real transaction only at depth zero, and EndTransaction
 * commits only when the depth falls back to zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalbeno.DataClasses.Connection;
using Npgsql;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The open connection to the database and the commands run on it.
    /// </summary>
    public class TsDBA : IDisposable
    {
        private readonly NpgsqlConnection m_connection;
        private readonly object m_lock = new object();
        private NpgsqlTransaction m_transaction;
        /// <summary>
        /// Open StartTransaction calls not yet matched by EndTransaction.
        /// </summary>
        private int m_transactionDepth;
        private int m_transactionId;

        /// <summary>
        /// Opens the connection at once, so a wrong password or an unknown database throws here.
        /// </summary>
        public TsDBA(ConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
            var builder = new NpgsqlConnectionStringBuilder
            {
                Database = connectionInfo.DatabaseName,
                Pooling = false
            };
            // A numeric suffix after the last colon is the port, e.g. "dbhost:5433" gives host
            // dbhost and port 5433; otherwise, or with the colon first, the whole name is the
            // host.
            var server = connectionInfo.ServerName ?? string.Empty;
            var colon = server.LastIndexOf(':');
            if (colon > 0 && int.TryParse(server.Substring(colon + 1), out var port))
            {
                builder.Host = server.Substring(0, colon);
                builder.Port = port;
            }
            else
            {
                builder.Host = server;
            }
            if (connectionInfo.UseIntegratedSecurity)
            {
                builder.IntegratedSecurity = true;
                // The operating system account name stands in when no user name is given.
                builder.Username = connectionInfo.UserName ?? Environment.UserName;
            }
            else
            {
                builder.Username = connectionInfo.UserName;
                builder.Password = connectionInfo.Password;
            }
            m_connection = new NpgsqlConnection(builder.ConnectionString);
            m_connection.Open();
        }

        public ConnectionInfo ConnectionInfo { get; }

        public string HostName => ConnectionInfo.ServerName;

        public string DBName => ConnectionInfo.DatabaseName;

        /// <summary>
        /// Asked from the server on each read, so it gives the session's role rather than the
        /// configured name.
        /// </summary>
        public string UserName => (string)ExecuteScalar("select current_user");

        public DataTable ExecuteQuery(string sql, params object[] parameters)
        {
            lock (m_lock)
            {
                using (var command = CreateCommand(sql, parameters))
                using (var reader = command.ExecuteReader())
                {
                    var table = new DataTable();
                    // Load reads every row before the reader closes, so the table outlives the
                    // command.
                    table.Load(reader);
                    return table;
                }
            }
        }

        public object ExecuteScalar(string sql, params object[] parameters)
        {
            lock (m_lock)
            {
                using (var command = CreateCommand(sql, parameters))
                {
                    var result = command.ExecuteScalar();
                    // DBNull, like an empty result, comes back as null.
                    return result == DBNull.Value ? null : result;
                }
            }
        }

        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            lock (m_lock)
            {
                using (var command = CreateCommand(sql, parameters))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Parameters are named @p0, @p1, ... in the order given.
        /// </summary>
        private NpgsqlCommand CreateCommand(string sql, object[] parameters)
        {
            var command = new NpgsqlCommand(sql, m_connection, m_transaction);
            for (int i = 0; i < parameters.Length; i++)
            {
                // Null arguments go in as DBNull; e.g. arguments (5, null) give @p0 = 5 and @p1 =
                // NULL.
                command.Parameters.AddWithValue("p" + i, parameters[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Records the login of the current user with this machine and its update settings.
        /// </summary>
        public void LogLastLogin(bool enableAutoUpdate, string updateUrl)
        {
            // One row per user and machine: a repeated login updates it instead of inserting,
            // which needs a unique key on username and hostname.
            ExecuteNonQuery("insert into ts_lastlogin (username, hostname, logintime, autoupdate, updateurl) values (current_user, @p0, now(), @p1, @p2) " +
                            "on conflict (username, hostname) do update set logintime = excluded.logintime, autoupdate = excluded.autoupdate, updateurl = excluded.updateurl",
                            Environment.MachineName, enableAutoUpdate, updateUrl);
        }

        /// <summary>
        /// Begins a transaction; nested calls join the running one.
        /// </summary>
        public void StartTransaction()
        {
            lock (m_lock)
            {
                // Post-increment: only the call finding depth 0 begins; two starts give depth 2
                // and one transaction.
                if (m_transactionDepth++ == 0)
                {
                    m_transaction = m_connection.BeginTransaction();
                }
            }
        }

        /// <summary>
        /// Commits the transaction when the outermost call ends it; gives the transaction's number.
        /// </summary>
        public int EndTransaction()
        {
            lock (m_lock)
            {
                // Only the call bringing depth back to 0 commits; an unmatched end changes
                // nothing.
                if (m_transactionDepth > 0 && --m_transactionDepth == 0)
                {
                    m_transaction.Commit();
                    m_transaction.Dispose();
                    m_transaction = null;
                    return ++m_transactionId;
                }
                // Inner ends give the number the coming commit will take: after one commit, a
                // nested end returns 2, as the outer end then does.
                return m_transactionId + 1;
            }
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }
    }
}
